// Stand-in for the camera rig plug-in (com.ootii.Cameras): the anchor and the motors the levels switch.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace com.ootii.Cameras
{
    public class CameraController : MonoBehaviour
    {
        public Transform Anchor;
        public List<CameraMotor> Motors = new List<CameraMotor>();

        public T GetMotor<T>() where T : CameraMotor
        {
            return Motors.OfType<T>().FirstOrDefault();
        }
    }

    public class CameraMotor
    {
        public bool IsActive;

        /// <summary>Makes this motor the active one in place of oldMotor.</summary>
        public virtual void Activate(CameraMotor oldMotor)
        {
            if (oldMotor != null)
            {
                oldMotor.IsActive = false;
            }
            IsActive = true;
        }
    }

    public class SplineMotor : CameraMotor { }

    public class OrbitFollowMotor : CameraMotor { }
}
