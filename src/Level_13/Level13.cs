/*
 * Runs a two-crane pillar level. LateStart, invoked by name 7 seconds after Start, gives the
 * camera to Vehicle1 and shows the crane controls while Vehicle3 stays frozen. When LoadPillars
 * fills its last slot it calls PillarPlaced, which counts the step and hands driving to Vehicle2
 * once. When the Player then reaches this trigger, control passes to Vehicle3's crane and the
 * pillars become pickable again, with pointers marking the first pillar and the drop place.
 */
using UnityEngine;
using DG.Tweening;
namespace Level_13
{
    public class Level13 : MonoBehaviour
    {
        public static Level13 instance;
        public string[] Missions;
        public UnityStandardAssets.Cameras.FreeLookCam cam;
        public com.ootii.Cameras.CameraController camera1;
        public Transform cam_path;
        public GameObject Vehicle1;
        public GameObject Vehicle2;
        public GameObject Vehicle3;
        public GameObject Controls;
        public GameObject MCraneControls;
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
        public AttachOnCollision_QR2 MCrane2;
        public Transform[] pillars;
        bool loaded;
        Vector3 pos;
        // Use this for initialization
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
            GameManager.instance.prog_size = 10;
            MCraneControls.SetActive(true);
            progressbar.DOAnchorPosY(-50, 1);
            Vehicle3.GetComponent<RCC_CarControllerV3>().canControl = false;
            Vehicle3.GetComponent<MobileCrane>().enabled = false;
        }

        /// <summary>
        /// LoadPillars calls this once every pillar slot is filled.
        /// </summary>
        public void PillarPlaced()
        {          
            GameManager.instance.Percentage();
            arrows.SetActive(true);
            Loaded();
        }

        public void Loaded()
        {
            // The loaded flag makes the hand-over from Vehicle1 to Vehicle2 happen only once,
            // while the crane controls are hidden on every call.
            if (!loaded)
            {
                Vehicle1.GetComponent<RCC_CarControllerV3>().canControl = false;
                Vehicle1.GetComponent<MobileCrane>().enabled = false;
                camera1.Anchor = Vehicle2.transform;
                Vehicle2.GetComponent<RCC_CarControllerV3>().canControl = true;
                Controls.SetActive(true);
                loaded = true;
            }
            MCraneControls.SetActive(false);
            
        }
        void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                MCraneControls.SetActive(true);
                Controls.SetActive(false);
                arrows.SetActive(false);
                camera1.Anchor = Vehicle3.transform;
                Vehicle2.GetComponent<RCC_CarControllerV3>().canControl = false;
                Vehicle3.GetComponent<MobileCrane>().enabled = true;
                Vehicle3.GetComponent<RCC_CarControllerV3>().canControl = true;
                pointer1.SetActive(true);
                // Retags each pillar as Pickable on the Stones layer with a trigger collider, so
                // the pillars can be found by that tag again.
                for (int i = 0; i < pillars.Length; i++)
                {
                    pillars[i].tag = "Pickable";
                    pillars[i].gameObject.layer = LayerMask.NameToLayer("Stones");
                    pillars[i].GetComponent<BoxCollider>().isTrigger = true;
                }
                // This needs an object tagged Pickable, which the loop above supplies when pillars
                // is not empty. The pointer floats 3 units above the first one found.
                pos = GameObject.FindGameObjectWithTag("Pickable").transform.position;
                pos.y += 3;
                pointer1.transform.position = pos;
                pointer2.transform.position = pillarsplace.transform.position;
            }
        }
    }    
}
