// Stand-in for UnityEngine.SceneManagement: scenes are built by the host's builder for their name,
// loads and unloads take effect at the end of the frame, and new objects go into the active scene.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal class SceneData
    {
        public string name;
        public bool loaded;
        public bool single;
    }

    public struct Scene
    {
        internal SceneData data;
        public string name { get { return data == null ? null : data.name; } }
        public bool isLoaded { get { return data != null && data.loaded; } }
    }

    public static class SceneManager
    {
        internal static readonly SceneData dontDestroyOnLoad = new SceneData { name = "DontDestroyOnLoad", loaded = true };
        static readonly List<SceneData> scenes = new List<SceneData>();
        static readonly List<SceneData> pendingLoads = new List<SceneData>();
        static readonly List<KeyValuePair<SceneData, AsyncOperation>> pendingUnloads = new List<KeyValuePair<SceneData, AsyncOperation>>();
        static SceneData active, building;

        internal static void Reset()
        {
            scenes.Clear();
            pendingLoads.Clear();
            pendingUnloads.Clear();
            active = building = null;
        }

        internal static SceneData NewObjectScene() { return building ?? active ?? dontDestroyOnLoad; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            SceneData data = new SceneData { name = sceneName, single = mode == LoadSceneMode.Single };
            scenes.Add(data);
            pendingLoads.Add(data);
        }

        /// <summary>Destroys the scene's objects at the end of the frame; the operation is done then.</summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            SceneData data = scenes.FindLast(s => s.name == sceneName && s.loaded);
            // Even the only loaded scene is found and queued here, while Unity refuses to unload
            // the last loaded scene and returns null.
            if (data == null) return null;
            AsyncOperation op = new AsyncOperation();
            pendingUnloads.Add(new KeyValuePair<SceneData, AsyncOperation>(data, op));
            return op;
        }

        public static Scene GetSceneByName(string sceneName)
        {
            return new Scene { data = scenes.FindLast(s => s.name == sceneName) };
        }

        public static Scene GetActiveScene() { return new Scene { data = active }; }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            active = scene.data;
            return true;
        }

        internal static void ProcessPending()
        {
            foreach (KeyValuePair<SceneData, AsyncOperation> unload in pendingUnloads.ToArray())
            {
                Unload(unload.Key);
                unload.Value.isDone = true;
            }
            pendingUnloads.Clear();
            foreach (SceneData data in pendingLoads.ToArray())
            {
                if (data.single)
                    foreach (SceneData other in scenes.ToArray())
                        if (other != data && other.loaded) Unload(other);
                Build(data);
            }
            pendingLoads.Clear();
        }

        static void Unload(SceneData data)
        {
            data.loaded = false;
            scenes.Remove(data);
            foreach (GameObject go in EngineHost.objects.ToArray())
                if (go.transform.parent == null && go.scene == data) EngineHost.DestroyNow(go);
            if (active == data) active = scenes.Find(s => s.loaded);
        }

        /// <summary>Every object is built and its fields set before any Awake; then Awake and OnEnable run in creation order.</summary>
        static void Build(SceneData data)
        {
            building = data;
            try { EngineHost.SceneBuilder(data.name); }
            finally { building = null; }
            data.loaded = true;
            if (active == null || data.single) active = data;
            foreach (GameObject go in EngineHost.objects.ToArray())
                if (go.transform.root.gameObject.scene == data && go.activeInHierarchy) EngineHost.Wake(go);
        }
    }
}
