/*
 * Breaks ground pieces tagged othertag when the drill touches them. Each piece shakes for half a
 * second, then bursts into 200 particles at its spot, disappears and is counted once by
 * Percentage.
 */
using UnityEngine;
using DG.Tweening;

namespace Level_2
{    
    public class Driller : MonoBehaviour
    {
        public string tag;
        public string othertag = "GroundCubes";
        public ParticleSystem particle;
        Vector3 zero = Vector3.zero;
        void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag(othertag))
            {
                // Turning off the mesh collider first keeps the same piece from starting a second
                // shake.
                other.GetComponent<MeshCollider>().enabled = false;
                Shake(other.transform);              
            }

        }

        public void Shake(Transform trans)
        {          
            trans.DOShakePosition(.5f, 1, 20).OnComplete(() =>
            {
                particle.transform.position = trans.position;
                particle.Emit(200);
                trans.gameObject.SetActive(false);
                GameManager.instance.Percentage();

            });
        }
    }
}
