/*
 * Plays the wall-building step once the vehicle parks. Parking calls Parked, which freezes the
 * vehicle and hides the controls, then Animation flies every pillar and stone onto its slot with
 * staggered starts. AnimationCompleted fades to black, swaps the loose pieces for the finished
 * wall and fades back, then makes one Percentage call, matching prog_size 1.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Level_4
{
    public class Level4 : MonoBehaviour
    {
        public static Level4 instance;
        public string[] Missions;
        public GameObject Controls;
        public GameObject actualwall;
        public RCC_CarControllerV3 vehicle;
        public Image black;
        public Transform[] pillarspos;
        public Transform[] stonespos;
        public Transform[] pillars;
        public Transform[] stones;

        // Use this for initialization
        void Start()
        {
            instance = this;
            MissionStatement.instance.btnOpenBriefingDontAutoclose(Missions[0]);            
            Invoke("LateStart", 5);
        }

        public void LateStart()
        {
            
            GameManager.instance.prog_size = 1;

            Controls.SetActive(true);
        }

        public void Parked()
        {
            vehicle.canControl = false;
            // A kinematic body keeps physics from moving the parked vehicle during the animation.
            vehicle.GetComponent<Rigidbody>().isKinematic = true;
            Controls.SetActive(false);
            Animation();
        }

        private float time = 1;
        private float add = .05f;

        /// <summary>
        /// delay is never reset, so it would carry over into another run of Animation; Parking
        /// deactivates itself after its one call.
        /// </summary>
        private float delay;

        private Vector3[] path = new Vector3[2];
        public void Animation()
        {
            for (int i = pillarspos.Length -1; i >= 0; i--)
            {
                PathAnimation(pillars[i], pillarspos[i]);
                delay += add;
            }
            for (int i = stonespos.Length-1; i >=  0; i--)
            {
                PathAnimation(stones[i], stonespos[i]);
                delay += add;
            }

            // With three pillars and four stones, the starts run from 0 to 0.3 s and delay ends at
            // 0.35. AnimationCompleted therefore runs at 1.35 s, after the last tween ends at 1.3
            // s.
            Invoke("AnimationCompleted", time + delay);
        }

        /// <summary>
        /// The parameter transform shadows the component's own transform, so here it is the piece
        /// being moved. The path is read after reparenting, so both points are in the slot parent's
        /// space and the piece lifts 5 units before landing.
        /// </summary>
        public void PathAnimation(Transform transform, Transform pos)
        {
            transform.SetParent(pos.parent);
            path[0] = transform.localPosition;
            path[0].y += 5;
            path[1] = pos.localPosition;

            transform.DOLocalPath(path, time, PathType.CatmullRom).SetDelay(delay);

            transform.DOLocalRotate(pos.localEulerAngles, time).SetDelay(delay);
            transform.DOScale(pos.localScale, time).SetDelay(delay);
        }

        public void AnimationCompleted()
        {
            black.DOFade(1, .5f).OnComplete(() =>
            {
                actualwall.SetActive(true);
                // The slots' parents now hold the moved pieces, so hiding them removes those
                // pieces along with the slots.
                pillarspos[0].parent.gameObject.SetActive(false);
                stonespos[0].parent.gameObject.SetActive(false);
                black.DOFade(0, .5f).OnComplete(() =>
                {
                    GameManager.instance.Percentage();
                });
            });
        }
    }
}
