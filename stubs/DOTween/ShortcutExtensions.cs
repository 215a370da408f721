// Stand-in for DOTween (DG.Tweening): the shortcuts the level scripts call on transforms and images.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static readonly System.Random random = new System.Random();

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(() => target.position, v => target.position = v, endValue, duration);
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(() => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return To(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);
        }

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return To(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(() => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// pathType is ignored and every path is Catmull-Rom, with the current position as the
        /// first point. Each segment gets an equal share of the duration whatever its length, where
        /// DOTween moves at an even speed along the path's length.
        /// </summary>
        public static Tween DOPath(this Transform target, Vector3[] path, float duration, PathType pathType)
        {
            return Path(() => target.position, v => target.position = v, path, duration);
        }

        public static Tween DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType)
        {
            return Path(() => target.localPosition, v => target.localPosition = v, path, duration);
        }

        /// <summary>Random offsets of at most strength around the start, vibrato a second; ends on the start.</summary>
        public static Tween DOShakePosition(this Transform target, float duration, float strength, int vibrato)
        {
            Vector3 start = Vector3.zero;
            int shake = -1;
            return new Tween(duration, () => start = target.position, t =>
            {
                if (t >= 1)
                {
                    target.position = start;
                }
                else if ((int)(t * duration * vibrato) != shake)
                {
                    shake = (int)(t * duration * vibrato);
                    Vector3 offset;
                    do
                    {
                        offset = new Vector3(Next(), Next(), Next());
                    }
                    while (offset.x * offset.x + offset.y * offset.y + offset.z * offset.z > 1);
                    target.position = start + offset * strength;
                }
            }).SetEase(Ease.Linear);
        }

        public static Tween DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return To(() => new Vector3(target.anchoredPosition.y, 0, 0),
                v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v.x), new Vector3(endValue, 0, 0), duration);
        }

        /// <summary>Tweens the alpha of the image's color.</summary>
        public static Tween DOFade(this Image target, float endValue, float duration)
        {
            return To(() => new Vector3(target.color.a, 0, 0),
                v => target.color = new Color(target.color.r, target.color.g, target.color.b, v.x), new Vector3(endValue, 0, 0), duration);
        }

        static Tween To(Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tween(duration, () => start = get(), t => set(t >= 1 ? endValue : Vector3.Lerp(start, endValue, t)));
        }

        // The waypoints are copied now, so the caller may reuse its array for the next tween.
        static Tween Path(Func<Vector3> get, Action<Vector3> set, Vector3[] path, float duration)
        {
            Vector3[] points = new Vector3[path.Length + 1];
            path.CopyTo(points, 1);
            return new Tween(duration, () => points[0] = get(), t => set(CatmullRom(points, t)));
        }

        /// <summary>The point at share t of a Catmull-Rom curve through every point, one segment a pair.</summary>
        static Vector3 CatmullRom(Vector3[] points, float t)
        {
            int last = points.Length - 1;
            if (t >= 1)
            {
                return points[last];
            }
            int i = (int)(t * last);
            float u = t * last - i;
            Vector3 p1 = points[i], p2 = points[i + 1];
            Vector3 p0 = i > 0 ? points[i - 1] : p1 + (p1 - p2);
            Vector3 p3 = i + 2 <= last ? points[i + 2] : p2 + (p2 - p1);
            return (p1 * 2 + (p2 - p0) * u + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (u * u) + (p1 * 3 - p0 - p2 * 3 + p3) * (u * u * u)) * .5f;
        }

        static float Next()
        {
            return (float)(random.NextDouble() * 2 - 1);
        }
    }
}
