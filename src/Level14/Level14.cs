/*
 * Runs a level that waits for an object tagged Picked to reach this trigger, then detaches it and
 * flies the base plates and boundaries into their slots. LateStart, invoked by name 7 seconds
 * after Start, puts the camera on Vehicle1 and shows the controls. The trigger's own Percentage
 * call plus one per Animation call makes three calls, matching prog_size 3.
 */
using UnityEngine;
using DG.Tweening;

namespace Level14
{
    public class Level14 : MonoBehaviour
    {
        public static Level14 instance;
        public string[] Missions;
        public UnityStandardAssets.Cameras.FreeLookCam cam;
        public com.ootii.Cameras.CameraController camera1;
        public Transform cam_path;
        public GameObject Vehicle1;
        public GameObject Controls;
        public float anlge;
        public RectTransform progressbar;
        public GameObject pointer1;
        public GameObject pointer2;
        public GameObject arrows;
        public GameObject pillarsplace;
        string pickedstone;
        bool one;
        bool two;
        public AttachOnCollision_QR2 MCrane1;
        public Transform[] basepos;
        public Transform[] boundriespos;
        public Transform[] base_plates;
        public Transform[] boundries;

        private float time = 1;
        private float add = .1f;

        private float delay;

        void Start()
        {
            instance = this;
            MissionStatement.instance.btnOpenBriefingDontAutoclose(Missions[0]);
            Invoke("LateStart", 7);
        }

        public void LateStart()
        {
            CarControls.instance.GetVehicles();
            camera1.Anchor = Vehicle1.transform;
            GameManager.instance.prog_size = 3;
            Controls.SetActive(true);
            progressbar.DOAnchorPosY(-50, 1);
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Picked"))
            {
                // Turning the collider off first makes this whole sequence run only once.
                GetComponent<BoxCollider>().enabled = false;
                Controls.SetActive(false);
                camera1.Anchor = basepos[0].transform.parent;
                pointer1.SetActive(false);
                MCrane1.Detach();
                GameManager.instance.Percentage();
                Animation(basepos,base_plates);
                Animation(boundriespos, boundries);
            }
        }

        /// <summary>
        /// Moves source[i] under the parent of pos[i] and tweens it onto that slot's local position
        /// and rotation, each piece starting add seconds after the previous one; source needs at
        /// least as many entries as pos.
        /// </summary>
        public void Animation(Transform[] pos, Transform[] source)
        {
            delay = 0;
            for (int i = 0; i < pos.Length; i++)
            {
                source[i].SetParent(pos[i].parent);
                source[i].DOLocalMove(pos[i].localPosition, time).SetDelay(delay);
                source[i].DOLocalRotate(pos[i].localEulerAngles, time).SetDelay(delay);
                delay += add;
            }

            // A scale tween to the current scale works as a timer. With four slots the pieces
            // start at 0 to 0.3 s, delay ends at 0.4, and the timer fires after 1.4 s, just after
            // the last 1 s tween ends at 1.3 s.
            transform.DOScale(transform.localScale, time + delay).OnComplete(() =>
            {
                GameManager.instance.Percentage();
            });
        }
    }
}
