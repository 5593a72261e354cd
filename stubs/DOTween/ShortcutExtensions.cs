// Stand-in for DOTween (DG.Tweening): the DO... shortcuts on Transform, RectTransform, Material,
// Graphic, SpriteRenderer and Text, and DOKill on a target.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Unlike DOTween's DOMove, which also takes a snapping argument, this stub has no snapping
        /// option.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.position, v => target.position = v, endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale, v => target.localScale = v, endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration,
                (a, b, p) => a + new Vector3(Turn(a.x, b.x), Turn(a.y, b.y), Turn(a.z, b.z)) * p);
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return DOTween.To(target, () => target.rotation, v => target.rotation = v, endValue, duration, Quaternion.Slerp);
        }

        /// <summary>
        /// The pathMode and gizmoColor arguments are ignored in this stub; resolution is used only
        /// for CatmullRom paths, as the number of points sampled per segment.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            List<Vector3> points = null;
            return DOTween.To(target, () =>
            {
                points = Sample(target.position, path, pathType, resolution);
                return target.position;
            }, v => target.position = v, path[path.Length - 1], duration, (a, b, p) => PointAt(points, p));
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.To(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, Vector2.Lerp);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.To(target, () => target.color, c => target.color = c, endValue, duration, Color.Lerp);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.To(target, () => target.color, c => target.color = c, endValue, duration, Color.Lerp);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return DOTween.To(target, () => target.color, c => target.color = c, endValue, duration, Color.Lerp);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        /// <summary>
        /// The richTextEnabled, scrambleMode and scrambleChars arguments are ignored in this stub,
        /// whereas DOTween uses them while typing the text out.
        /// </summary>
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            return DOTween.To(target, () => target.text, s => target.text = s, endValue, duration, (a, b, p) => b.Substring(0, (int)(b.Length * p)));
        }

        /// <summary>
        /// This stub returns nothing and has no complete argument; DOTween's DOKill can complete
        /// the tweens before killing them and returns how many it killed.
        /// </summary>
        public static void DOKill(this Component target)
        {
            DOTween.Kill(target);
        }

        public static void DOKill(this Material target)
        {
            DOTween.Kill(target);
        }

        static Tweener Fade(UnityEngine.Object target, Func<Color> get, Action<Color> set, float endValue, float duration)
        {
            return DOTween.To(target, () => get().a, a =>
            {
                Color c = get();
                c.a = a;
                set(c);
            }, endValue, duration, Mathf.Lerp);
        }

        static float Turn(float from, float to)
        {
            return ((to - from) % 360 + 540) % 360 - 180;
        }

        static List<Vector3> Sample(Vector3 start, Vector3[] path, PathType pathType, int resolution)
        {
            List<Vector3> w = new List<Vector3> { start };
            w.AddRange(path);
            if (pathType == PathType.Linear)
                return w;
            List<Vector3> points = new List<Vector3>();
            for (int i = 0; i < w.Count - 1; i++)
            {
                Vector3 p0 = w[Math.Max(i - 1, 0)], p1 = w[i], p2 = w[i + 1], p3 = w[Math.Min(i + 2, w.Count - 1)];
                for (int k = 0; k < resolution; k++)
                {
                    float t = (float)k / resolution, t2 = t * t, t3 = t2 * t;
                    points.Add((p1 * 2 + (p2 - p0) * t + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * t2 + (p1 * 3 - p0 - p2 * 3 + p3) * t3) * 0.5f);
                }
            }
            points.Add(w[w.Count - 1]);
            return points;
        }

        static Vector3 PointAt(List<Vector3> points, float p)
        {
            float d = 0;
            for (int i = 0; i < points.Count - 1; i++)
                d += Vector3.Distance(points[i], points[i + 1]);
            d *= p;
            for (int i = 0; i < points.Count - 1; i++)
            {
                float l = Vector3.Distance(points[i], points[i + 1]);
                if (l > 0 && d <= l)
                    return points[i] + (points[i + 1] - points[i]) * (d / l);
                d -= l;
            }
            return points[points.Count - 1];
        }
    }
}
