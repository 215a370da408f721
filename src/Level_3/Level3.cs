/*
 * Opens the first briefing at Start. Five seconds later it hands the vehicle to the player, sets
 * prog_size to 3, shows the controls and switches the sky to rain.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using EasyMobile;

namespace Level_3
{
    public class Level3 : MonoBehaviour
    {
        public static Level3 instance;
        public string[] Missions;
        public GameObject Controls;
        public RCC_CarControllerV3 vehicle;
        public Material rainSkyBox;
        // Use this for initialization
        void Start()
        {
            instance = this;
            MissionStatement.instance.btnOpenBriefingDontAutoclose(Missions[0]);
            // Invoke calls LateStart by name, so the method must keep that name.
            Invoke("LateStart", 5);
        }

        public void LateStart()
        {
            vehicle.canControl = true;
            GameManager.instance.prog_size = 3;
            Controls.SetActive(true);
            RenderSettings.skybox = rainSkyBox;
        }

    }
}
