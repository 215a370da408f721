// Stand-in for the Unity engine's player loop and physics messages (not part of Unity's API): the
// host calls that the example and the tests make to play frames and report contacts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds a frame.</summary>
        internal const double frameTime = .02;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour target, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        static int frame;

        /// <summary>Engine time: the frames played so far, in seconds.</summary>
        static double time { get { return frame * frameTime; } }

        /// <summary>Plays frames of 0.02 s: pending Starts, then Updates and tweens, then the Invokes due.</summary>
        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / frameTime); frames > 0; frames--)
            {
                foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started).ToList())
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
                foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started).ToList())
                {
                    Send(behaviour, "Update");
                }
                DG.Tweening.Tween.Step();
                var due = invokes.Where(i => i.time <= time + 1e-4).OrderBy(i => i.time).ToList();
                invokes.RemoveAll(due.Contains);
                foreach (var invoke in due)
                {
                    Send(invoke.target, invoke.method);
                }
                frame++;
            }
        }

        /// <summary>A contact, as physics reports it: OnTriggerEnter to the behaviours of both objects.</summary>
        public static void Touch(Collider a, Collider b)
        {
            Contact(a, b, "OnTriggerEnter");
        }

        /// <summary>One physics step of a lasting contact: OnTriggerStay to the behaviours of both objects.</summary>
        public static void Stay(Collider a, Collider b)
        {
            Contact(a, b, "OnTriggerStay");
        }

        /// <summary>Particles of p hitting a collider: OnParticleCollision to the behaviours of p's object.</summary>
        public static void ParticleHit(ParticleSystem p, Collider hit)
        {
            if (hit.enabled && hit.gameObject.activeInHierarchy)
            {
                foreach (MonoBehaviour behaviour in Receivers(p))
                {
                    Send(behaviour, "OnParticleCollision", hit.gameObject);
                }
            }
        }

        /// <summary>Drops every object, pending Invoke and running tween, and sets the clock to 0.</summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in objects)
            {
                gameObject.destroyed = true;
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            invokes.Clear();
            DG.Tweening.Tween.running.Clear();
            frame = 0;
        }

        static void Contact(Collider a, Collider b, string message)
        {
            if (a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
            {
                List<MonoBehaviour> toA = Receivers(a), toB = Receivers(b);
                toA.ForEach(behaviour => Send(behaviour, message, b));
                toB.ForEach(behaviour => Send(behaviour, message, a));
            }
        }

        static List<MonoBehaviour> Receivers(Component component)
        {
            return component.gameObject.components.OfType<MonoBehaviour>().ToList();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled);
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay)
        {
            invokes.Add((target, method, time + delay));
        }

        /// <summary>Calls a message method by name, public or not, with the arguments it takes.</summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
            }
        }
    }
}
