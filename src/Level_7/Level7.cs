/*
 * Opens the first briefing at Start. Five seconds later, LateStart, which Invoke calls by name,
 * sets prog_size to 19 and shows the controls.
 */
using UnityEngine;
using DG.Tweening;

namespace Level_7
{
    public class Level7 : MonoBehaviour
    {
        public static Level7 instance;
        public string[] Missions;
        public GameObject Vehicle;
        public GameObject Controls;

        // Use this for initialization
        void Start()
        {
            instance = this;
            MissionStatement.instance.btnOpenBriefingDontAutoclose(Missions[0]);
           
            Invoke("LateStart", 5);
 
        }

        public void LateStart()
        {
          
            GameManager.instance.prog_size = 19;
            Controls.SetActive(true);
        }
    }
}
