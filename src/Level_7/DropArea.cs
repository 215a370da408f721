/*
 * Shows objects tagged OtherTag when particles hit them and grows them from zero to finalSize over
 * 2 seconds, counting each with Percentage.
 */
using UnityEngine;
using DG.Tweening;

namespace Level_7
{
    public class DropArea : MonoBehaviour
    {
        public string OtherTag = "GroundCubes";
        public Vector3 finalSize;

        void OnParticleCollision(GameObject other)
        {
            if (other.CompareTag(OtherTag))
            {

                // With its box collider off, the object takes no further particle hits and counts
                // only once.
                other.GetComponent<BoxCollider>().enabled = false;
                Transform trans = other.transform;
                // A zero-length tween snaps the scale to zero before the renderer is shown;
                // Percentage below runs at once, not after the growth.
                trans.DOScale(0, 0).OnComplete(() =>
                {
                    other.GetComponent<MeshRenderer>().enabled = true;
                    trans.DOScale(finalSize, 2);
                });                
                GameManager.instance.Percentage();
            }

        }
    }
}
