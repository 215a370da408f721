/*
 * Calls Level4.Parked when the Player enters, then deactivates itself so the sequence runs once.
 */
using UnityEngine;
using DG.Tweening;

namespace Level_4
{
    public class Parking : MonoBehaviour
    {
        void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {                
                Level4.instance.Parked();
                gameObject.SetActive(false);
            }
        }
    }
}
