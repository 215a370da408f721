/*
 * Opens the first briefing at Start. Five seconds later, LateStart, invoked by name, sets
 * prog_size to 8 and shows the controls.
 */
using UnityEngine;
using DG.Tweening;

namespace Level_6
{
    public class Level6 : MonoBehaviour
    {
        public static Level6 instance;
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
           
            GameManager.instance.prog_size = 8;

            Controls.SetActive(true);
        }        
    }
   
}
