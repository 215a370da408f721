/*
 * Fills a row of slots, one per arrival and in pos order, with objects tagged otherTag as they
 * enter this trigger. Each arrival is detached from the rope, reparented under its slot's parent
 * and flown onto the slot, then reported to Percentage. After the last slot the trigger turns off
 * and Level13.PillarPlaced takes over.
 */
using UnityEngine;
using DG.Tweening;

namespace Level_13
{
    public class LoadPillars : MonoBehaviour
    {
        public string otherTag = "Picked";
        public Transform[] pos;
        int count;
        public GameObject pickarrow;
        public GameObject droparrow;
        Vector3 arrowpos;
        GameObject pickable;
        public AttachOnCollision_QR2 rope;
        Vector3[] path = new Vector3[2];

        void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag(otherTag))
            {
                droparrow.SetActive(false);
                pickable = null;
                pickable = GameObject.FindGameObjectWithTag("Pickable");
                if (pickable)
                {
                    pickarrow.SetActive(true);
                    arrowpos = pickable.transform.position;
                    // The pick arrow moves to float 2 units above the next object still tagged
                    // Pickable, if one exists.
                    arrowpos.y += 2;
                    pickarrow.transform.position = arrowpos;
                }
               

                rope.Detach();
                print(rope.name);
                other.transform.SetParent(pos[count].parent);
                // The path tween starts from the object's current local position, rises to 3 units
                // above the slot, then lands on it.
                path[0] = pos[count].localPosition;
                path[0].y += 3;
                path[1] = pos[count].localPosition;
                other.transform.DOLocalPath(path, .5f, PathType.CatmullRom);
                other.transform.DOLocalRotate(pos[count].localEulerAngles, .5f);
                count++;
                GameManager.instance.Percentage();
                // With three slots, the third arrival makes count 3 and turns the trigger off, so
                // pos[count] is never read past the end.
                if (count >= pos.Length)
                {
                    GetComponent<BoxCollider>().enabled = false;
                    Level13.instance.PillarPlaced();
                }
            }
        }
    }
}
