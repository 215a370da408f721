/*
 * Drives a bridge level in stages, each reported once through Percentage: the first trigger entry,
 * Picked, Animation, and the timer at the end of PlatformsAnimation. Those four calls match
 * prog_size 4. LateStart, invoked by name 5 seconds after Start, puts the camera on the vehicle
 * and shows the controls. Animation freezes the vehicle, moves the camera to camfocus and flies
 * the planks and fence pieces onto the bridge.
 */
using UnityEngine;
using DG.Tweening;
using UnityStandardAssets.Cameras;
using UnityEngine.UI;
namespace level_12
{
    public class Level12 : MonoBehaviour
    {
        public static Level12 instance;
        public string[] Missions;
        public com.ootii.Cameras.CameraController cam;
        public FreeLookCam Freecam;
        public Transform cam_path;
        public GameObject Vehicle;
        public GameObject Controls;
        public GameObject ForkLifterControls;
        public float anlge;
        public RectTransform progressbar;
        public GameObject pointer;
        public GameObject arrows;
        public GameObject droparea;
        string pickedstone;
        bool one;
        bool two;
        public Transform bridgeParent;
        public Transform camfocus;
        public Transform[] woodPlankspos;
        public Transform[] woodplanks;
        public Transform[] fencepos;
        public Transform[] fence;

        private float time = .5f;
        private float add = .05f;

        private com.ootii.Cameras.SplineMotor cam_motor;

        private Vector3[] path = new Vector3[3];
        private float delay;

        void Start()
        {           
            instance = this;
            MissionStatement.instance.btnOpenBriefingDontAutoclose(Missions[0]);
            Invoke("LateStart", 5);
        }

        public void LateStart()
        {
            CarControls.instance.GetVehicles();
            cam.Anchor = Vehicle.transform;
            GameManager.instance.prog_size = 4;
            Controls.SetActive(true);
            progressbar.DOAnchorPosY(-50, 1);
        }

        void OnTriggerEnter(Collider other)
        {
            // The handler does not check what entered; turning the sphere collider off makes it
            // run only once.
            GetComponent<SphereCollider>().enabled = false;
            MissionStatement.instance.btnOpenBriefingDontAutoclose(Missions[1]);
            arrows.SetActive(false);
            pointer.SetActive(true);
            GameManager.instance.Percentage();
        }

        public void Picked()
        {
            MissionStatement.instance.btnOpenBriefingDontAutoclose(Missions[2]);
            pointer.SetActive(false);
            arrows.SetActive(true);
            GameManager.instance.Percentage();
            droparea.SetActive(true);
        }

        public void Animation()
        {
            droparea.SetActive(false);
            Controls.SetActive(false);
            Vehicle.GetComponent<RCC_CarControllerV3>().canControl = false;

            cam_motor = cam.GetMotor<com.ootii.Cameras.SplineMotor>();
            cam_motor.Activate(cam.GetMotor<com.ootii.Cameras.OrbitFollowMotor>());
            cam.Anchor = camfocus;
            PlatformsAnimation();
            GameManager.instance.Percentage();
        }

        public void PlatformsAnimation()
        {
            delay = 0;
            for (int i = 0; i < woodPlankspos.Length; i++)
            {               
                woodplanks[i].SetParent(bridgeParent);
                path[0] = woodplanks[i].position;
                path[0].y += 5;
                path[1] = woodPlankspos[i].position;
                path[1].y += 5;
                path[2] = woodPlankspos[i].position;
                PathAnimation(woodplanks[i], path, woodPlankspos[i], time, delay);

                delay += add;
            }
            // Resetting delay lets the fence pieces, taken last to first, start alongside the
            // planks rather than after them.
            delay = 0;
            for (int i = fencepos.Length - 1; i >= 0; i--)
            {
                fence[i].SetParent(bridgeParent);
                path[0] = fence[i].position;
                path[0].y += 5;
                path[1] = fencepos[i].position;
                path[1].y += 5;
                path[2] = fencepos[i].position;
                PathAnimation(fence[i], path, fencepos[i], time, delay);

                delay += add;
            }
            // A scale tween to the current scale serves as a timer. Its length uses only the fence
            // loop's delay, so four fence pieces give 0.5 + 0.2 = 0.7 s.
            transform.DOScale(transform.localScale, time + delay).OnComplete(() =>
            {
                GameManager.instance.Percentage();
            });
        }

        /// <summary>
        /// The time and delay parameters shadow the fields. Rotation comes from the slot's world
        /// rotation and scale from its local scale.
        /// </summary>
        public void PathAnimation(Transform trans, Vector3[] path, Transform source, float time, float delay)
        {
            trans.DOPath(path, time, PathType.CatmullRom).SetDelay(delay).OnStart(() =>
            {                                
            });

            trans.DORotate(source.eulerAngles, time).SetDelay(delay);
            trans.DOScale(source.localScale, time).SetDelay(delay);
        }
    }
}
