/*
 * Flattens ground pieces tagged otherTag under the roller by lowering their y scale by speed on
 * every physics step they stay in the trigger.
 */
using UnityEngine;
using DG.Tweening;

public class Roller : MonoBehaviour
{
    public string otherTag = "GroundCubes";
    Transform trans;
    public float minsize = .2f;
    public float speed = .1f;
    Vector3 size;
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag(otherTag))
        {
            trans = other.transform;
            if (trans.localScale.y > minsize)
            {
                size = trans.localScale;
                size.y -= speed;
                trans.localScale = size;                
            }
            else if (trans.localScale.y <= minsize)
            {
                // Untagging the piece and removing its collider makes it count once. From a y
                // scale of 1 with speed 0.1 and minsize 0.2, this takes about eight or nine steps,
                // depending on float rounding.
                other.tag = "Untagged";
                other.GetComponent<MeshCollider>().enabled = false;
                GameManager.instance.Percentage();                
            }
        }
    }
}
