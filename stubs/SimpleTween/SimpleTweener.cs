// Stand-in for SimpleTween's core (src/SimpleTween/ExtraTweens.cs holds its tween types): tweens
// advance on unscaled time, so they run while the game is paused at timeScale 0, and call their
// callback once at the end.
using System.Collections.Generic;
using UnityEngine;

namespace SimpleTween
{
    public delegate void Callback();
    public delegate void Setter<T>(T val);
    public delegate T Getter<T>();

    public abstract class Tween
    {
        float duration, delay, elapsed;
        Callback completed;

        public Tween() { }
        public Tween(float duration) { this.duration = duration; }

        protected abstract void SetValue(float blend);

        public Tween OnCompleted(Callback callback) { completed = callback; return this; }
        public Tween Delay(float seconds) { delay = seconds; return this; }

        /// <summary>True once the tween has ended and called its callback.</summary>
        internal bool Advance(float dt)
        {
            if (delay > 0f) { delay -= dt; return false; }
            elapsed += dt;
            float blend = elapsed >= duration ? 1f : elapsed / duration;
            SetValue(blend);
            if (blend < 1f) return false;
            if (completed != null) completed();
            return true;
        }
    }

    public class SimpleTweener : MonoBehaviour
    {
        static SimpleTweener instance;
        readonly List<Tween> tweens = new List<Tween>();

        public static Tween AddTween<T>(Getter<T> getter, Setter<T> setter, T end, float duration)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("SimpleTweener");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<SimpleTweener>();
            }
            object set = setter, start = getter(), to = end;
            Tween tween;
            if (start is float) tween = new TweenFloat((Setter<float>)set, (float)start, (float)to, duration);
            else if (start is int) tween = new TweenInt((Setter<int>)set, (int)start, (int)to, duration);
            else if (start is Vector2) tween = new TweenVector2((Setter<Vector2>)set, (Vector2)start, (Vector2)to, duration);
            else if (start is Vector3) tween = new TweenVector3((Setter<Vector3>)set, (Vector3)start, (Vector3)to, duration);
            else tween = new TweenColor((Setter<Color>)set, (Color)start, (Color)to, duration);
            instance.tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
                if (tween.Advance(Time.unscaledDeltaTime)) tweens.Remove(tween);
        }
    }
}
