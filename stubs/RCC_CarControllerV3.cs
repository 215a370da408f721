// Stand-in for the vehicle controller plug-in's RCC_CarControllerV3: only the switch the levels turn.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
}
