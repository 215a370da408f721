/*
 * Sets up the drilling level. Five seconds after Start, LateStart opens the first briefing, sets
 * prog_size to 35 and shows both the drill and driving controls.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using EasyMobile;

namespace Level_2
{
    public class Level2 : MonoBehaviour
    {
        public static Level2 instance;
        public string[] Missions;
        public GameObject Controls;
        public GameObject drillcontrols;

        // Use this for initialization
        void Start()
        {
            instance = this;
            // Invoke finds LateStart by name, so renaming that method stops the level from
            // starting.
            Invoke("LateStart", 5)    ;
        }

        public void LateStart()
        {
            MissionStatement.instance.btnOpenBriefingDontAutoclose(Missions[0]);
            GameManager.instance.prog_size = 35;

            drillcontrols.SetActive(true);
            Controls.SetActive(true);
        }
    }
}
