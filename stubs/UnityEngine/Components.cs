// Stand-in for the Unity engine's built-in components: animator, 2D physics, renderers, camera,
// canvas group and audio. Nothing is drawn or heard; the host lists what is shown and what plays.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Integer parameters, which go back to 0 when the object is activated again. The scene tells
    /// it which method its clips call as an animation event, and when; the call comes on the next frame.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly List<KeyValuePair<string, string>> events = new List<KeyValuePair<string, string>>();
        List<KeyValuePair<string, int>> pending = new List<KeyValuePair<string, int>>();

        public void SetInteger(string name, int value)
        {
            ints[name] = value;
            Queue(name + "=" + value);
        }

        public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }

        /// <summary>Host: the method that a clip calls when the parameter takes the value; a null parameter means when the object is enabled.</summary>
        public void AddEvent(string parameter, int value, string method)
        {
            events.Add(new KeyValuePair<string, string>(parameter == null ? "enabled" : parameter + "=" + value, method));
        }

        void Queue(string when)
        {
            foreach (KeyValuePair<string, string> e in events)
                if (e.Key == when) pending.Add(new KeyValuePair<string, int>(e.Value, Time.frameCount));
        }

        internal override void OnActivated()
        {
            ints.Clear();
            pending.Clear();
            Queue("enabled");
        }

        internal void FireEvents()
        {
            List<KeyValuePair<string, int>> due = pending.FindAll(p => p.Value < Time.frameCount);
            pending.RemoveAll(p => p.Value < Time.frameCount);
            foreach (KeyValuePair<string, int> p in due) EngineHost.SendToObject(gameObject, p.Key);
        }

        public override string ToString()
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, int> p in ints) parts.Add(p.Key + "=" + p.Value);
            return "{" + string.Join(", ", parts) + "}";
        }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic }

    /// <summary>Dynamic bodies integrate gravity, forces and torques each fixed step; there is no collision solver.</summary>
    public class Rigidbody2D : Component
    {
        Vector2 force;
        float torque;

        public RigidbodyType2D bodyType { get; set; }
        public Vector2 velocity { get; set; }
        /// <summary>Degrees per second.</summary>
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float inertia { get; set; } = 1f;
        public float gravityScale { get; set; } = 1f;

        public void AddForce(Vector2 f) { force = force + f; }
        public void AddTorque(float t) { torque += t; }

        public void MovePosition(Vector2 p) { transform.position = new Vector3(p.x, p.y, transform.position.z); }

        internal void Step(float dt)
        {
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                velocity = velocity + (force * (1f / mass) + new Vector2(0f, -9.81f * gravityScale)) * dt;
                angularVelocity += torque / inertia * dt * 57.29578f;
                Vector3 p = transform.position;
                transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
                transform.angle += angularVelocity * dt;
            }
            force = new Vector2(0f, 0f);
            torque = 0f;
        }
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public GameObject gameObject { get; private set; }
        internal Collision2D(GameObject other) { gameObject = other; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public enum CameraClearFlags { Color, Depth }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags { get; set; }
        public float orthographicSize { get; set; } = 5f;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    /// <summary>A blank clip: a name and a length.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Plays in unscaled time; a clip that does not loop ends after its length.</summary>
    public class AudioSource : Behaviour
    {
        bool playing, paused;
        float startedAt, playedBefore;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }

        public bool isPlaying
        {
            get { return playing && !paused && (loop || playedBefore + Time.unscaledTime - startedAt < clip.length); }
        }

        public void Play()
        {
            playing = true;
            paused = false;
            playedBefore = 0f;
            startedAt = Time.unscaledTime;
        }

        public void Stop() { playing = paused = false; }

        public void Pause()
        {
            if (!isPlaying) return;
            playedBefore += Time.unscaledTime - startedAt;
            paused = true;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            startedAt = Time.unscaledTime;
        }
    }
}
