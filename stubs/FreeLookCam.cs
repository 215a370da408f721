// Stand-in for the standard assets' free-look camera: the levels hold one and call nothing on it.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class FreeLookCam : MonoBehaviour { }
}
