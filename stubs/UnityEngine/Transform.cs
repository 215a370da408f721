// Stand-in for the Unity engine (UnityEngine): transforms and the components the level scripts
// touch. A plain hierarchy: a world position is the parent's world position plus the local one, and
// world angles add likewise; parents' rotation and scale are not applied.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>
        /// Angles are added and read back as stored, not wrapped into 0 to 360 as Unity reports
        /// them: a local -90 reads back as -90, not 270.
        /// </summary>
        public Vector3 eulerAngles
        {
            get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
        }

        /// <summary>Keeps the world position and angles, as Unity does by default.</summary>
        public void SetParent(Transform parent)
        {
            Vector3 worldPosition = position;
            Vector3 worldAngles = eulerAngles;
            if (this.parent != null)
            {
                this.parent.children.Remove(this);
            }
            this.parent = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            position = worldPosition;
            eulerAngles = worldAngles;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider { }

    public class SphereCollider : Collider { }

    public class MeshCollider : Collider { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshRenderer : Renderer { }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    public class ParticleSystem : Component
    {
        public int particleCount { get; private set; }

        /// <summary>
        /// Only counts: particles here never move, collide or expire, so particleCount only grows,
        /// while Unity's particles die after their lifetime.
        /// </summary>
        public void Emit(int count)
        {
            particleCount += count;
        }
    }

    public class Material : Object { }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public static class LayerMask
    {
        // Unity's built-in layers; any other name gets the next free user layer, from 8 on, once.
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };

        /// <summary>
        /// Unity gives -1 for a name not defined in the project; here the first new name gets 8 and
        /// the next 9.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.ContainsKey(layerName))
            {
                layers[layerName] = 8 + layers.Count - 5;
            }
            return layers[layerName];
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * System.Math.Clamp(t, 0, 1);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }
}
