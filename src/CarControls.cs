using UnityEngine;

public class CarControls : MonoBehaviour
{
    public static CarControls instance;
    public RCC_CarControllerV3[] vehicles;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Finds every vehicle in the level and keeps them for the on-screen controls.
    /// </summary>
    public void GetVehicles()
    {
        vehicles = FindObjectsOfType<RCC_CarControllerV3>();
    }
}
