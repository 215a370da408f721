/*
 * Calls Percentage each time a collider tagged Stone enters this area, re-entries included.
 */
using UnityEngine;
using DG.Tweening;

namespace Level_3
{
    public class DropArea : MonoBehaviour
    {

        void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Stone"))
            {
                GameManager.instance.Percentage();               
            }
        }

    }
}
