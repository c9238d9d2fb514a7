// Stand-in for the Unity engine: the player loop and the host's side of it. The host (example/,
// tests/) loads scenes by name, runs frames of 1/60 s and delivers taps, contacts, keys, clicks,
// swipes and app pauses. Messages are found by name on the most derived class that declares them.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static float fixedTime;
        static bool away;

        /// <summary>Builds the objects of the scene with this name; it sets their fields, and no message runs until it returns.</summary>
        public static Action<string> SceneBuilder;
        public static bool Quit { get; internal set; }

        /// <summary>Ends the game that runs, as a phone ends the app, and starts it from the scene with its saved data in the folder.</summary>
        public static void Start(Action<string> builder, string scene, string dataPath)
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            coroutines.Clear();
            destroyQueue.Clear();
            SceneManager.Reset();
            Time.Reset();
            fixedTime = 0f;
            Quit = false;
            away = false;
            Screen.width = Display.main.systemWidth;
            Screen.height = Display.main.systemHeight;
            Application.persistentDataPath = dataPath;
            PlayerPrefs.Load();
            SceneBuilder = builder;
            SceneManager.LoadScene(scene);
            SceneManager.ProcessPending();
            PlayerPrefs.Flush();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.frameTime);
            for (int i = 0; i < frames && !Quit; i++) Frame();
        }

        /// <summary>One frame; none runs after Quit or while the app is away.</summary>
        public static void Frame()
        {
            if (Quit || away) return;
            Time.Advance();
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
            fixedTime += Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTime -= Time.fixedDeltaTime;
                foreach (MonoBehaviour b in Behaviours()) if (Live(b)) Send(b, "FixedUpdate");
                foreach (Rigidbody2D body in ComponentsOf<Rigidbody2D>()) body.Step(Time.fixedDeltaTime);
            }
            // No LateUpdate message is sent here, unlike Unity, which calls LateUpdate on every
            // live behaviour after Update each frame.
            foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Send(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.finished && c.Ready) c.Step();
            coroutines.RemoveAll(c => c.finished);
            foreach (Animator a in ComponentsOf<Animator>()) a.FireEvents();
            foreach (Object obj in destroyQueue.ToArray()) DestroyNow(obj);
            destroyQueue.Clear();
            SceneManager.ProcessPending();
            PlayerPrefs.Flush();
        }

        // ---- input from the host, delivered between frames ----

        public static void Tap(GameObject go) { SendToObject(go, "OnMouseDown"); }

        public static void Collide(GameObject a, GameObject b)
        {
            // Neither object needs a collider or a Rigidbody2D here, unlike Unity, where a contact
            // happens only between colliders and at least one body; this Collision2D carries only
            // the other object.
            SendToObject(a, "OnCollisionEnter2D", new Collision2D(b));
            SendToObject(b, "OnCollisionEnter2D", new Collision2D(a));
        }

        public static void Trigger(GameObject a, GameObject b, bool enter)
        {
            string message = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
            SendToObject(a, message, b.GetComponent<Collider2D>());
            SendToObject(b, message, a.GetComponent<Collider2D>());
        }

        /// <summary>Clicks a button as Unity's does: only when it is active in the hierarchy and interactable, and no graphic covers the screen.</summary>
        public static bool Click(GameObject go)
        {
            Button button = go.GetComponent<Button>();
            bool clicked = button != null && go.activeInHierarchy && button.interactable && !ScreenCovered();
            if (clicked) button.onClick.Invoke();
            return clicked;
        }

        /// <summary>Whether an active graphic over the whole screen takes every click.</summary>
        public static bool ScreenCovered()
        {
            return ComponentsOf<Graphic>().Exists(g => g.coversScreen && g.enabled);
        }

        /// <summary>The key is down for one frame.</summary>
        public static void Key(KeyCode key)
        {
            Input.pressed = key;
            Frame();
            Input.pressed = null;
        }

        public static void PauseApp(bool paused)
        {
            away = paused;
            foreach (MonoBehaviour b in Behaviours()) if (Live(b)) Send(b, "OnApplicationPause", paused);
            PlayerPrefs.Flush();
        }

        /// <summary>The live object with this path, else one whose path ends with it; active ones first.</summary>
        public static GameObject Find(string path)
        {
            GameObject found = null;
            int rank = 0;
            foreach (GameObject go in objects)
            {
                string full = PathOf(go);
                int r = (full == path ? 2 : full.EndsWith("/" + path) ? 0 : -4) + (go.activeInHierarchy ? 2 : 1);
                if (r > rank) { found = go; rank = r; }
            }
            return found;
        }

        static string PathOf(GameObject go)
        {
            Transform parent = go.transform.parent;
            return parent == null ? go.name : PathOf(parent.gameObject) + "/" + go.name;
        }

        /// <summary>
        /// The active objects as an indented tree, with texts, buttons, animator parameters, where bodies
        /// and tweened strips are; then the sounds playing and the time scale.
        /// </summary>
        public static string Describe()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject go in objects)
                if (go.transform.parent == null && go.activeInHierarchy) Describe(go, 0, sb);
            sb.Append("Sounds:");
            foreach (AudioSource source in ComponentsOf<AudioSource>())
                if (source.isPlaying) sb.Append(" " + source.clip.name + (source.mute ? " (muted)" : ""));
            sb.AppendLine();
            sb.AppendLine("timeScale: " + Time.timeScale);
            return sb.ToString();
        }

        static void Describe(GameObject go, int depth, StringBuilder sb)
        {
            sb.Append(new string(' ', depth * 2)).Append(go.name);
            foreach (Component c in go.components)
            {
                if (c is Text) sb.Append(" \"" + ((Text)c).text.Replace("\n", "\\n") + "\"");
                if (c is TextMesh) sb.Append(" \"" + ((TextMesh)c).text + "\"");
                if (c is Button) sb.Append(((Button)c).interactable ? " [button]" : " [button, disabled]");
                if (c is Animator) sb.Append(" " + c);
                if (c is iTween) sb.AppendFormat(" at x {0:0.##}", go.transform.position.x);
                if (c is Rigidbody2D)
                {
                    Vector3 p = go.transform.position;
                    sb.AppendFormat(" at ({0:0.##}, {1:0.##}) rotation {2:0.#}", p.x, p.y, go.transform.worldAngle);
                }
            }
            sb.AppendLine();
            foreach (Transform child in go.transform.children)
                if (child.gameObject.activeSelf) Describe(child.gameObject, depth + 1, sb);
        }

        // ---- the engine's rules ----

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Behaviours() { return ComponentsOf<MonoBehaviour>(); }

        /// <summary>Components of objects active in the hierarchy of loaded scenes, in creation order.</summary>
        internal static List<T> ComponentsOf<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in objects)
                if (go.activeInHierarchy && go.transform.root.gameObject.scene.loaded)
                    foreach (Component c in go.components)
                        if (c is T) found.Add((T)c);
            return found;
        }

        internal static void SendToObject(GameObject go, string message, params object[] args)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour) Send((MonoBehaviour)c, message, args);
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            // Only a method with exactly as many parameters as there are arguments is found. A
            // parameterless OnCollisionEnter2D is therefore never called when Collide passes a
            // Collision2D, though Unity calls such methods too.
            MethodInfo m = FindMethod(b.GetType(), message, args.Length);
            if (m == null) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            string key = type.FullName + ":" + name + ":" + argc;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length == argc) { found = m; break; }
            methods[key] = found;
            return found;
        }

        internal static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (nowActive) Activate(go);
            else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            if (!go.transform.root.gameObject.scene.loaded) return;
            Wake(go);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        /// <summary>Awake once, the first time the object is active; OnEnable on each activation.</summary>
        internal static void Wake(GameObject go)
        {
            if (go.woken) return;
            go.woken = true;
            foreach (Component c in go.components.ToArray())
                if (!(c is MonoBehaviour)) c.OnActivated();
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null) continue;
                if (!go.activeInHierarchy) return;
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                if (!b.onEnabled && !b.destroyed && go.activeInHierarchy) { b.onEnabled = true; Send(b, "OnEnable"); }
            }
        }

        /// <summary>OnDisable, and the object's coroutines stop.</summary>
        static void Deactivate(GameObject go)
        {
            if (!go.woken) return;
            go.woken = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null) continue;
                StopCoroutines(b);
                if (b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || !c.gameObject.woken) return;
            b.awoken = true;
            Send(b, "Awake");
            if (!b.destroyed && c.gameObject.activeInHierarchy) { b.onEnabled = true; Send(b, "OnEnable"); }
        }

        static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine c in coroutines) if (c.owner == b) c.finished = true;
        }

        /// <summary>
        /// No OnDestroy message is ever sent here, unlike Unity, which sends it to each behaviour
        /// of a destroyed object or to a destroyed behaviour. An object gets only OnDisable,
        /// through Deactivate.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                // A behaviour destroyed on its own gets no OnDisable here; Unity sends OnDisable
                // to an enabled behaviour before destroying it.
                Component c = (Component)obj;
                if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            Deactivate(go);
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            go.transform.SetParent(null);
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
            }
            objects.Remove(go);
        }
    }
}
