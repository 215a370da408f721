/*
 * When particles hit an object named objectname, the object is renamed and its collider switched
 * off. Its first child is then shown and flattened to a y scale of 0.25 over 2 seconds.
 */
using UnityEngine;
using DG.Tweening;

namespace Level_2
{
    public class DustParticle : MonoBehaviour
    {
        public string objectname;
        public string newname;
        Vector3 scale;
        public float newsize;
        public float maxsize;
        public Transform source;
        public Transform destination;
        public Loader loader;
        public Level2 level;
        #region ParticleCollision
        void OnParticleCollision(GameObject other)
        {
            if (other.name == objectname)
            {
                // The new name stops later particle hits from matching again, as long as newname
                // differs from objectname.
                other.name = newname;
                other.GetComponent<BoxCollider>().enabled = false;
                other.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
                Scale(other.transform.GetChild(0));
            }
        }
        #endregion

        public void Scale(Transform trans)
        {
            trans.name = newname;
            trans.transform.DOScale(new Vector3(1, .25f, 1), 2).SetEase(Ease.Linear).OnComplete(() =>
            {
            }).WaitForCompletion();

        }
    }
}
