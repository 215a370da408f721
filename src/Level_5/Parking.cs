/*
 * When the Player enters, turns off its own box collider so it fires once, then has Level5 move
 * the next cube.
 */
using UnityEngine;
using DG.Tweening;

namespace Level_5
{
    public class Parking : MonoBehaviour
    {
        void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                GetComponent<BoxCollider>().enabled = false;
                Level5.instance.Objective1Completed();
            }
        }
    }
}
