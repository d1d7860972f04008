// A small replacement of DOTween (not its code): the two tweens the game calls move the value from
// where it is to the target, linearly over the duration, on the engine stand-in's frames.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            Engine.StartCoroutine(Tween(duration, k => target.localScale = from + (endValue - from) * k));
        }

        public static void DOMoveX(this Transform target, float endValue, float duration)
        {
            float from = target.position.x;
            Engine.StartCoroutine(Tween(duration, k =>
            {
                Vector3 p = target.position;
                target.position = new Vector3(from + (endValue - from) * k, p.y, p.z);
            }));
        }

        static IEnumerator Tween(float duration, Action<float> apply)
        {
            float start = Time.time;
            for (float k = 0; k < 1;)
            {
                yield return null;
                k = Math.Min(1, (Time.time - start) / duration);
                apply(k);
            }
        }
    }
}
