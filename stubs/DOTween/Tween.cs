// Stand-in for DOTween (DG.Tweening): a small tweener, written from the calls in src/, that plays on
// the stand-in engine's frames. Not DOTween's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad }

    public enum PathType { CatmullRom }

    public class Tween
    {
        internal static readonly List<Tween> running = new List<Tween>();

        readonly float duration;
        readonly Action begin;
        readonly Action<float> apply;
        float delay;
        Ease ease = Ease.OutQuad;
        TweenCallback onStart, onComplete;
        int frames;
        bool started, completed;

        /// <summary>begin reads the start value; apply sets the value at an eased share of the way, 1 at the end.</summary>
        internal Tween(float duration, Action begin, Action<float> apply)
        {
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
            running.Add(this);
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>The engine stand-in has no time scale, so scaled and unscaled time run alike.</summary>
        public Tween SetUpdate(bool isIndependentUpdate)
        {
            return this;
        }

        public Tween OnStart(TweenCallback action)
        {
            onStart = action;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>For a coroutine: yields until the tween has completed.</summary>
        public IEnumerator WaitForCompletion()
        {
            while (!completed)
            {
                yield return null;
            }
        }

        /// <summary>One engine frame for every running tween; tweens made meanwhile wait for the next.</summary>
        internal static void Step()
        {
            foreach (Tween tween in running.ToList())
            {
                tween.Advance();
            }
            running.RemoveAll(t => t.completed);
        }

        void Advance()
        {
            double elapsed = ++frames * Engine.frameTime - delay;
            if (elapsed < -1e-4)
            {
                return;
            }
            if (!started)
            {
                started = true;
                begin();
                Call(onStart);
            }
            float t = elapsed >= duration - 1e-4 ? 1 : (float)(elapsed / duration);
            apply(ease == Ease.Linear || t >= 1 ? t : t * (2 - t));
            if (t >= 1)
            {
                completed = true;
                Call(onComplete);
            }
        }

        // As DOTween's safe mode: an error in a callback is written as a warning and the tween ends.
        static void Call(TweenCallback callback)
        {
            try
            {
                callback?.Invoke();
            }
            catch (Exception e)
            {
                Console.WriteLine("Warning: a tween callback threw " + e.GetType().Name + ": " + e.Message);
            }
        }
    }
}
