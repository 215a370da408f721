using UnityEngine;

/// <summary>
/// The crane of a vehicle. Level13 turns it on for the vehicle whose crane is in use.
/// </summary>
public class MobileCrane : MonoBehaviour
{
}
