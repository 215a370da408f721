// Stand-in for the rope plug-in's AttachOnCollision_QR2, the crane's rope end: it holds the first
// Pickable object it touches, tagged Picked, until Detach.
using UnityEngine;

public class AttachOnCollision_QR2 : MonoBehaviour
{
    Transform held;

    void OnTriggerEnter(Collider other)
    {
        if (held == null && other.CompareTag("Pickable"))
        {
            held = other.transform;
            held.SetParent(transform);
            other.tag = "Picked";
        }
    }

    /// <summary>Lets go: the held object leaves its parent and keeps its place.</summary>
    public void Detach()
    {
        if (held != null)
        {
            held.SetParent(null);
            held = null;
        }
    }
}
