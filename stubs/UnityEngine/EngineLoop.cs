// Stand-in for the Unity player's frame loop (the engine's main loop inside UnityEngine.dll): the API the start and the tests drive.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 30f;

        static readonly List<GameObject> sceneObjects = new List<GameObject>();
        static readonly HashSet<GameObject> sceneSet = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<(Object obj, float due)> pendingDestroys = new List<(Object, float)>();
        internal static readonly Dictionary<string, Type[]> prefabScripts = new Dictionary<string, Type[]>();
        internal static readonly Dictionary<(Type, string), object> fieldValues = new Dictionary<(Type, string), object>();
        internal static readonly Dictionary<string, Type[]> childScripts = new Dictionary<string, Type[]>();
        internal static readonly Dictionary<string, List<string>> placements = new Dictionary<string, List<string>>();
        internal static readonly Dictionary<string, int> listLengths = new Dictionary<string, int>();
        internal static readonly Dictionary<string, string[]> listNames = new Dictionary<string, string[]>();
        internal static readonly Dictionary<string, string> holders = new Dictionary<string, string>();
        internal static readonly HashSet<(Type, string)> ownObjectFields = new HashSet<(Type, string)>();
        internal static readonly HashSet<(Type, string)> emptyFields = new HashSet<(Type, string)>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> frameKeys = new HashSet<KeyCode>();
        internal static bool creatingAsset;
        internal static bool inEndOfFrame;

        internal static string ResourcesPath { get; private set; } = "";

        public static bool QuitRequested { get; internal set; }

        public static Action<string> LogSink { get; set; } = Console.WriteLine;

        public static IEnumerable<GameObject> Roots
        {
            get
            {
                List<GameObject> res = new List<GameObject>();
                foreach (GameObject go in sceneObjects)
                    if (!go.destroyed && go.transform.parentTransform == null) res.Add(go);
                return res;
            }
        }

        public static void Setup(string dataPath, string persistentDataPath, string streamingAssetsPath, string resourcesPath)
        {
            Application.dataPath = dataPath;
            Application.persistentDataPath = persistentDataPath;
            Application.streamingAssetsPath = streamingAssetsPath;
            ResourcesPath = resourcesPath;
            PlayerPrefs.Unload();
        }

        // A prefab that Resources.Load finds by its last path segment: a placeholder holding those scripts.
        public static void RegisterPrefab(string name, params Type[] scripts)
        {
            prefabScripts[name] = scripts ?? new Type[0];
            prefabs.Remove(name);
        }

        // Prefab data the placeholders lack: a placeholder child (or holder) of this name, a part of a window, holds these scripts.
        public static void RegisterChildScripts(string child, params Type[] scripts)
        {
            childScripts[child] = scripts;
        }

        // Prefab data the placeholders lack: a placeholder child of this name belongs under its sibling of that name
        // (one of several names, for windows that name the sibling differently).
        public static void RegisterPlacement(string child, string parentSibling)
        {
            if (!placements.TryGetValue(child, out List<string> siblings)) placements[child] = siblings = new List<string>();
            siblings.Add(parentSibling);
        }

        // Prefab data the placeholders lack: a placeholder child of this name sits in an object of that name that no field
        // names (e.g. a notice count label on its red dot, which the scripts show and hide through transform.parent).
        public static void RegisterHolder(string child, string holder)
        {
            holders[child] = holder;
        }

        // Prefab data the placeholders lack: this field of this script is a component of the script's own object (e.g. an
        // item's button sprite on the item itself), not a child.
        public static void RegisterOwnObjectField(Type script, string field)
        {
            ownObjectFields.Add((script, field));
        }

        // Prefab data the placeholders lack: this field of this script is empty in the prefab (the code sets it at run time).
        public static void RegisterEmptyField(Type script, string field)
        {
            emptyFields.Add((script, field));
        }

        // Prefab data the placeholders lack: this field of this script (or of a script derived from it) has this value.
        public static void RegisterFieldValue(Type script, string field, object value)
        {
            fieldValues[(script, field)] = value;
        }

        // Prefab data the placeholders lack: a list or array field of this name holds that many placeholders.
        public static void RegisterListLength(string field, int length)
        {
            listLengths[field] = length;
        }

        // Prefab data the placeholders lack: a list or array field of this name holds placeholders of these names.
        public static void RegisterListNames(string field, params string[] names)
        {
            listNames[field] = names;
            listLengths[field] = names.Length;
        }

        internal static GameObject Prefab(string name)
        {
            if (prefabs.TryGetValue(name, out GameObject go) && !go.destroyed) return go;
            if (!prefabScripts.TryGetValue(name, out Type[] scripts)) return null;
            bool was = creatingAsset;
            creatingAsset = true;
            try
            {
                go = new GameObject(name, true, false);
                go.isPlaceholder = true;
                foreach (Type t in scripts) go.AddComponent(t);
            }
            finally
            {
                creatingAsset = was;
            }
            prefabs[name] = go;
            return go;
        }

        internal static void AddSceneObject(GameObject go)
        {
            if (sceneSet.Add(go)) sceneObjects.Add(go);
        }

        internal static void RemoveSceneObject(GameObject go)
        {
            if (sceneSet.Remove(go)) sceneObjects.Remove(go);
        }

        internal static List<GameObject> SceneObjects() { return sceneObjects; }

        internal static void AddBehaviour(MonoBehaviour mb) { behaviours.Add(mb); }

        internal static void AddCoroutine(Coroutine c) { coroutines.Add(c); }

        internal static void AddInvoke(Invocation inv) { invocations.Add(inv); }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add((obj, Time.time + Mathf.Max(0f, delay)));
        }

        public static void PressKey(KeyCode key)
        {
            pendingKeys.Add(key);
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabledFlag && mb.go != null && mb.go.activeInHierarchy;
        }

        static void Pass(string callback)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.startCalled && Runs(mb) && Lifecycle.Has(mb, callback)) Lifecycle.Call(mb, callback);
        }

        // One frame: Start for new scripts, FixedUpdate, Update, invokes and coroutines due, LateUpdate, end-of-frame coroutines, pending destroys.
        public static void RunFrame()
        {
            if (Time.frameCount > 0) Time.time += FrameTime;
            Time.frameCount++;
            Time.deltaTime = FrameTime;
            frameKeys.Clear();
            frameKeys.UnionWith(pendingKeys);
            pendingKeys.Clear();

            StartPass();
            Pass("FixedUpdate");
            Pass("Update");
            InvokePass();
            CoroutinePass(false);
            Pass("LateUpdate");
            inEndOfFrame = true;
            try { CoroutinePass(true); }
            finally { inEndOfFrame = false; }
            DestroyPass();
            frameKeys.Clear();
        }

        static void StartPass()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.startCalled || !mb.awakeCalled || !Runs(mb)) continue;
                mb.startCalled = true;
                Lifecycle.Call(mb, "Start");
            }
        }

        static void InvokePass()
        {
            foreach (Invocation inv in invocations.ToArray())
            {
                if (inv.cancelled || inv.owner.destroyed) { invocations.Remove(inv); continue; }
                if (Time.time < inv.due - 0.0001f) continue;
                if (inv.rate > 0f) inv.due += inv.rate;
                else
                {
                    inv.cancelled = true;
                    invocations.Remove(inv);
                    inv.owner.invokes.Remove(inv);
                }
                MonoBehaviour mb = inv.owner;
                System.Reflection.MethodInfo m = Messages.FindMethod(mb.GetType(), inv.methodName, null);
                if (m == null || m.GetParameters().Length != 0)
                {
                    Debug.LogEngineError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.methodName + " couldn't be called.");
                    continue;
                }
                try
                {
                    m.Invoke(mb, null);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    Debug.LogEngineException(e.InnerException ?? e, mb);
                }
            }
        }

        static void CoroutinePass(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.owner.destroyed) { c.done = true; continue; }
                if (c.Ready(endOfFrame)) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void DestroyPass()
        {
            List<(Object obj, float due)> due = pendingDestroys.FindAll(p => Time.time >= p.due - 0.0001f);
            pendingDestroys.RemoveAll(p => Time.time >= p.due - 0.0001f);
            foreach ((Object obj, float _) in due)
                if (!obj.destroyed) obj.DestroyNow();
            behaviours.RemoveAll(mb => mb.destroyed);
        }

        // Frames until that much game time has passed.
        public static void RunSeconds(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 0.001));
            for (int i = 0; i < frames && !QuitRequested; i++) RunFrame();
        }

        // OnApplicationQuit to every script; PlayerPrefs are written.
        public static void Quit()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.go != null && mb.go.activeInHierarchy) Lifecycle.Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // A fresh engine: every scene object destroyed, prefabs, PlayerPrefs cache, time, coroutines and invokes cleared.
        public static void Reset()
        {
            foreach (GameObject go in Roots) Lifecycle.DestroyGameObject(go);
            foreach (GameObject go in sceneObjects.ToArray()) Lifecycle.DestroyGameObject(go);
            sceneObjects.Clear();
            sceneSet.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invocations.Clear();
            pendingDestroys.Clear();
            foreach (GameObject p in prefabs.Values) Lifecycle.DestroyGameObject(p);
            prefabs.Clear();
            prefabScripts.Clear();
            childScripts.Clear();
            fieldValues.Clear();
            placements.Clear();
            listLengths.Clear();
            listNames.Clear();
            holders.Clear();
            ownObjectFields.Clear();
            emptyFields.Clear();
            pendingKeys.Clear();
            frameKeys.Clear();
            PlayerPrefs.Unload();
            Time.ResetTime();
            Random.InitState(12345);
            QuitRequested = false;
            Debug.ResetLogger();
            Application.ResetState();
        }
    }
}
