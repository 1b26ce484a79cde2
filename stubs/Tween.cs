// Stand-in for the tween library (DigitalRuby.Tween): tweens of floats and vectors on a game
// object, advanced each frame; a new tween with the same key on the same object replaces the old.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using DigitalRuby.Tween;

namespace DigitalRuby.Tween
{
    public static class TweenScaleFunctions
    {
        public static readonly Func<float, float> Linear = t => t;
        public static readonly Func<float, float> CubicEaseIn = t => t * t * t;
    }

    public sealed class Tween<T>
    {
        internal GameObject Owner;
        internal object Key;
        internal float Elapsed, Duration;
        internal Func<float, T> Value;
        internal Action<Tween<T>> Progress, Completion;
        public T CurrentValue { get; private set; }

        /// <summary>
        /// False once the tween has ended.
        /// </summary>
        internal bool Step()
        {
            Elapsed += Time.deltaTime;
            var t = Duration <= 0 ? 1f : Math.Min(1f, Elapsed / Duration);
            CurrentValue = Value(t);
            Progress?.Invoke(this);
            if (t < 1f)
            {
                return true;
            }
            Completion?.Invoke(this);
            return false;
        }
    }

    /// <summary>
    /// Kept across scenes; advances every tween once a frame, dropping those whose object is gone.
    /// </summary>
    internal class TweenDriver : MonoBehaviour
    {
        static TweenDriver _instance;
        readonly List<(GameObject owner, object key, Func<bool> step)> _tweens = new List<(GameObject, object, Func<bool>)>();

        internal static Tween<T> Add<T>(Tween<T> tween, Func<Tween<T>, bool> step)
        {
            if (_instance == null)
            {
                var go = new GameObject("Tweens");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<TweenDriver>();
            }
            _instance._tweens.RemoveAll(t => t.owner == tween.Owner && Equals(t.key, tween.Key));
            _instance._tweens.Add((tween.Owner, tween.Key, () => step(tween)));
            return tween;
        }

        void Update()
        {
            foreach (var tween in _tweens.ToList())
            {
                if (_tweens.Contains(tween) && (tween.owner == null || !tween.step()))
                {
                    _tweens.Remove(tween);
                }
            }
        }
    }
}

/// <summary>
/// Outside the library's namespace, so any script with a game object can start a tween.
/// </summary>
public static class GameObjectTweenExtensions
{
    public static Tween<float> Tween(this GameObject obj, object key, float start, float end, float duration, Func<float, float> scaleFunc,
        Action<Tween<float>> progress, Action<Tween<float>> completion = null) =>
        TweenDriver.Add(new Tween<float> { Owner = obj, Key = key, Duration = duration, Value = t => start + (end - start) * scaleFunc(t), Progress = progress, Completion = completion }, s => s.Step());

    public static Tween<Vector3> Tween(this GameObject obj, object key, Vector3 start, Vector3 end, float duration, Func<float, float> scaleFunc,
        Action<Tween<Vector3>> progress, Action<Tween<Vector3>> completion = null) =>
        TweenDriver.Add(new Tween<Vector3> { Owner = obj, Key = key, Duration = duration, Value = t => start + (end - start) * scaleFunc(t), Progress = progress, Completion = completion }, s => s.Step());
}
