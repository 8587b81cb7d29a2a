// Stand-in for the Unity player loop (engine not available here); the stand-in's own API, used by stubs/Player
// and the tests: boot, frames in fixed steps, scene loads, and input fed as a player would (click, press, keys).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public static float FrameStep = 1f / 30f;
        public static bool QuitRequested;

        static string[] sceneNames = new string[0];
        static readonly List<Object> destroys = new List<Object>();
        static int pendingScene = -1;
        static AsyncOperation pendingLoad;
        static bool inFrame;
        static double fixedTime;

        // Scene roots, those kept by DontDestroyOnLoad included.
        public static IEnumerable<GameObject> Roots =>
            GameObject.sceneObjects.Where(g => g.transform.parentT is null && !g.isAsset).ToList();

        public static void Boot(string[] scenes, string dataPath = null, params Assembly[] assemblies)
        {
            Reset();
            sceneNames = scenes;
            Application.persistentDataPath = dataPath ?? Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CarFootball");
            Directory.CreateDirectory(Application.persistentDataPath);
            foreach (MethodInfo m in assemblies.SelectMany(a => a.GetTypes())
                         .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                         .Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))))
                m.Invoke(null, null);
            LoadNow(0);
            Frame();
        }

        // Destroys every object without callbacks and puts clocks, input and scenes back to their start.
        public static void Reset()
        {
            foreach (GameObject g in GameObject.sceneObjects.ToList())
            {
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
            }
            GameObject.sceneObjects.Clear();
            Coroutine.running.Clear();
            destroys.Clear();
            Resources.Reset();
            SceneManager.ClearSubscribers();
            Time.Reset();
            Input.Reset();
            Random.InitState(Environment.TickCount); // per launch, as Unity seeds it
            pendingScene = -1;
            pendingLoad = null;
            inFrame = false;
            fixedTime = 0;
            QuitRequested = false;
            Application.loadedLevel = -1;
            Application.loadedLevelName = "";
        }

        // One frame: Start, fixed steps, Update, coroutines, LateUpdate, end-of-frame destroys, a pending load.
        public static void Frame()
        {
            inFrame = true;
            Time.Advance();
            Input.BeginFrame();
            RunStarts();
            fixedTime += Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Call("FixedUpdate");
                Rigidbody.StepAll(Time.fixedDeltaTime);
                Collider.ContactAll();
                Time.inFixedStep = false;
            }
            RunStarts();
            Call("Update");
            Coroutine.Tick();
            Call("LateUpdate");
            // Those that a destroyed script's OnDestroy asks for go at the end of the next frame.
            List<Object> due = destroys.ToList();
            destroys.Clear();
            foreach (Object obj in due) Object.DestroyImmediate(obj);
            if (pendingScene >= 0) LoadNow(pendingScene);
            RunStarts(); // a loaded scene's, so nothing sees it before them; a load they ask for waits for the next frame's end
            inFrame = false;
            Input.EndFrame();
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n && !QuitRequested; i++) Frame();
        }

        public static void RunSeconds(float unscaledSeconds) => RunFrames((int)Math.Ceiling(unscaledSeconds / FrameStep - 1e-4));

        static IEnumerable<MonoBehaviour> Scripts() =>
            GameObject.sceneObjects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Scripts())
                if (mb.awoken && !mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Messages.Send(mb, "Start");
                }
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour mb in Scripts())
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Messages.Send(mb, message);
        }

        internal static void ScheduleDestroy(Object obj) => destroys.Add(obj);

        internal static int SceneIndex(string name)
        {
            int index = Array.IndexOf(sceneNames, name);
            if (index < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build.");
            return index;
        }

        // Carried out at the end of the current frame, or at once outside a frame.
        internal static AsyncOperation RequestLoad(int index)
        {
            var op = new AsyncOperation();
            if (index < 0 || index >= sceneNames.Length) return op;
            pendingScene = index;
            pendingLoad = op;
            if (!inFrame) LoadNow(index);
            return op;
        }

        static void LoadNow(int index)
        {
            AsyncOperation op = pendingLoad;
            pendingScene = -1;
            pendingLoad = null;
            foreach (GameObject root in Roots)
                if (!root.keepOnLoad) Object.DestroyImmediate(root);
            Application.loadedLevel = index;
            Application.loadedLevelName = sceneNames[index];
            if (op is not null) op.isDone = true;
            SceneManager.RaiseLoaded(new Scene { name = sceneNames[index] });
        }

        // An active object whose path ends with the given "a/b" path; the first found breadth-first from the roots,
        // or with "path#k" the k-th (from 0), for copies that share a name.
        public static GameObject Find(string path)
        {
            int hash = path.LastIndexOf('#'), skip = 0;
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out skip)) path = path.Substring(0, hash);
            string[] parts = path.Split('/');
            var queue = new Queue<GameObject>(Roots.Where(g => g.activeInHierarchy));
            while (queue.Count > 0)
            {
                GameObject g = queue.Dequeue();
                if (Matches(g.transform, parts) && skip-- == 0) return g;
                foreach (Transform child in g.transform.children) if (child.gameObject.activeInHierarchy) queue.Enqueue(child.gameObject);
            }
            return null;
        }

        static bool Matches(Transform t, string[] parts)
        {
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parentT)
                if (t is null || t.name != parts[i]) return false;
            return true;
        }

        // Input is handled inside a frame, as NGUI does in Update, so a load it asks for waits for all its handlers.
        // A click on an object, as NGUI gives it; false when not found or when its collider is disabled.
        public static bool Click(string path)
        {
            GameObject g = Find(path);
            if (g is null || g.Lookup(typeof(Collider)) is Collider c && !c.enabled) return false;
            inFrame = true;
            g.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Frame();
            return true;
        }

        public static bool Press(string path) => Send(path, "OnPress", true);
        public static bool Release(string path) => Send(path, "OnPress", false);

        public static bool Drag(string path, float dx)
        {
            GameObject g = Find(path);
            if (g is null) return false;
            inFrame = true;
            g.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
            g.SendMessage("OnDrag", new Vector2(dx, 0f), SendMessageOptions.DontRequireReceiver);
            g.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
            Frame();
            return true;
        }

        static bool Send(string path, string message, object value)
        {
            GameObject g = Find(path);
            if (g is null) return false;
            inFrame = true;
            g.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            Frame();
            return true;
        }

        public static void KeyDown(KeyCode key) => Input.PressKey(key);
        public static void SetAxis(string name, float value) => Input.SetAxis(name, value);
    }
}
