// Stand-in for DOTween: linear tweens that the host advances once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear
    }

    public class Tweener(CanvasGroup p_target, float p_to, float p_duration)
    {
        private float _remainingTime = p_duration;
        private Action _onComplete;

        internal CanvasGroup Target => p_target;

        /// <summary>
        /// Ignores the ease here, unlike DOTween; fades stay linear.
        /// </summary>
        public Tweener SetEase(Ease p_ease) => this;

        public Tweener OnComplete(Action p_action)
        {
            _onComplete = p_action;
            return this;
        }

        internal bool Update(float p_deltaTime)
        {
            p_target.alpha += (p_to - p_target.alpha) * Math.Min(p_deltaTime / _remainingTime, 1);
            _remainingTime -= p_deltaTime;
            if (_remainingTime <= 0)
            {
                _onComplete?.Invoke();
            }

            return _remainingTime <= 0;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tweener> _tweens = new();

        public static Tweener DOFade(this CanvasGroup p_target, float p_endValue, float p_duration)
        {
            _tweens.Add(new Tweener(p_target, p_endValue, p_duration));
            return _tweens[^1];
        }

        public static void DOKill(this Component p_target) => _tweens.RemoveAll(p_tween => p_tween.Target == p_target);

        /// <summary>
        /// Here advances every tween and ignores unscaled time; DOTween advances only manual-update
        /// tweens.
        /// </summary>
        public static void ManualUpdate(float p_deltaTime, float p_unscaledDeltaTime)
        {
            foreach (Tweener tween in _tweens.ToArray())
            {
                if (tween.Update(p_deltaTime))
                {
                    _tweens.Remove(tween);
                }
            }
        }
    }
}
