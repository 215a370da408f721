/*
 * Runs a loading level in which each parking trigger moves one cube from the vehicle onto a stack
 * slot. StartAnimation slides the cube to the trailer point, reparents it and tweens it onto the
 * slot's first child. Animate then reveals the slot's other children one by one, and Percentage is
 * invoked half a second later.
 */
using UnityEngine;
using DG.Tweening;

namespace Level_5
{
    public class Level5 : MonoBehaviour
    {
        public static Level5 instance;
        public string[] Missions;
        public GameObject Vehicle;
        public GameObject Controls;

        public Transform[] cubespos;
        public Transform[] cubesparent;

        public Transform[] totalcubes;
        public Transform trailer_localPOs;
        int count;
        int inversecount;
        Transform go;
        Vector3 position;
        Vector3 rot;
        Vector3 scale;
        int loop;
        Vector3[] path = new Vector3[3];
        // Use this for initialization
        void Start()
        {
            instance = this;
            MissionStatement.instance.btnOpenBriefingDontAutoclose(Missions[0]);

            Invoke("LateStart", 5);
            
        }

        public void LateStart()
        {
            GameManager.instance.prog_size = 122;

            Controls.SetActive(true);
            count = 0;
            // With five cubes, the first call pairs cubespos[0] with totalcubes[4], the next call
            // pairs cubespos[1] with totalcubes[3], and so on.
            inversecount = totalcubes.Length - 1;
        }

        public void Objective1Completed()
        {
            // Must run after LateStart, which sets inversecount; before that, inversecount is 0
            // and totalcubes[0] would be picked.
            StartAnimation(cubespos[count], cubesparent[count], totalcubes[inversecount]);
            count++;
            inversecount--;
        }

        public void StartAnimation(Transform pos, Transform parent, Transform cube)
        {            
            delay = 0;
            // This first move is in the space of the cube's current parent, toward the local
            // position of trailer_localPOs. Only then is the cube reparented and moved in world
            // space onto the slot's first child.
            cube.DOLocalMove(trailer_localPOs.transform.localPosition, .25f).OnComplete(() =>
            {
                cube.SetParent(parent);                              
                cube.DOMove(pos.GetChild(0).position, time).SetDelay(delay);
                cube.DORotate(pos.GetChild(0).eulerAngles, time).SetDelay(delay);
                cube.DOScale(pos.GetChild(0).localScale, time).SetDelay(delay).OnComplete(() =>
                {
                    Animate(1, pos, .5f, 0);
                    // delay is 0 here, so Percentage runs 0.5 s after the cube lands while Animate
                    // is still revealing children.
                    Invoke("Percentage", delay + time);
                });
            });


        }

        private float time = .5f;
        private float add = .1f;

        private float delay;
        /// <summary>
        /// Shows child count, starting at the previous sibling's position with zero scale, and
        /// grows it to its own transform, then the next child until the last. Each next child
        /// takes 0.01 s less: 0.5, 0.49, 0.48. The parameters shadow the time and delay fields.
        /// </summary>
        public void Animate(int count, Transform parent, float time, float delay)
        {
            Vector3 position;
            Vector3 rotation;
            Vector3 scale;

            Transform go;
            go = parent.GetChild(count);
            position = parent.GetChild(count).localPosition;
            rotation = parent.GetChild(count).localEulerAngles;
            scale = parent.GetChild(count).localScale;
            go.localScale = zero;
            go.transform.localPosition = parent.GetChild(count - 1).localPosition;
            go.gameObject.SetActive(true);

            // SetUpdate(true) runs these tweens on unscaled time, so they keep going when
            // Time.timeScale changes.
            go.DOLocalMove(position, time).SetUpdate(true);
            go.DOLocalRotate(rotation, time).SetUpdate(true);
            go.DOScale(scale, time).SetUpdate(true).OnComplete(() =>
            {
                // Recursion stops at the last child. Child k takes 0.5 - 0.01(k-1) s, so a slot
                // with 51 children would give its last child 0 s.
                if (count + 1 < parent.childCount)
                {
                    Animate(count + 1, parent, time - .01f, delay);
                }
            });

        }

        /// <summary>
        /// Tweens the cube to startpos's local position in 0.5 s. It then shows the cube and, after
        /// delay, moves, turns and scales it to the given local values over time.
        /// </summary>
        public void AnimationStack(Vector3 position, Vector3 rotation, Vector3 scale, Transform cube, Transform startpos, float time, float delay)
        {
            cube.DOLocalMove(startpos.localPosition, .5f).OnComplete(() =>
            {
                cube.gameObject.SetActive(true);
                cube.transform.DOLocalMove(position, time).SetDelay(delay);
                cube.transform.DOLocalRotate(rotation, time).SetDelay(delay);
                cube.transform.DOScale(scale, time).SetDelay(delay);
            });
        }

        private Vector3 zero = Vector3.zero;

        public void Percentage()
        {
            GameManager.instance.Percentage();
        }
    }
}
