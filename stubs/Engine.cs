// The host's part of the engine stand-in: what the Unity player does around the scripts. It runs frames
// (lifecycle messages, coroutines, invokes, destroys, scene loads), presses keys and resets everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60;

        /// <summary>Scene names by build index, as the build settings list them.</summary>
        public static string[] BuildScenes = new string[0];
        /// <summary>Set by Application.Quit: the host's loop ends.</summary>
        public static bool QuitRequested;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour target, string method, double at, int frame)> invokes = new List<(MonoBehaviour, string, double, int)>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysPressed = new HashSet<KeyCode>();
        internal static double time, unscaledTime, fixedTime;
        internal static int frame, sceneIndex;
        internal static int? sceneToLoad;
        internal static bool inFixedUpdate;

        public static void PressKey(KeyCode key) => keysPressed.Add(key);

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime) && !QuitRequested; i++) Frame();
        }

        /// <summary>
        /// Every frame advances time by exactly FrameTime, that is 1/60 s, scaled by
        /// Time.timeScale. In the Unity player, by contrast, frame time follows real elapsed time.
        /// </summary>
        public static void Frame()
        {
            frame++;
            unscaledTime += FrameTime;
            time += FrameTime * Time.timeScale;
            keysDown.Clear();
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();

            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            inFixedUpdate = true;
            // FixedUpdate steps run until fixed time catches up, with no per-frame limit like
            // Unity's Time.maximumDeltaTime. For example, timeScale 4 gives about four fixed steps
            // per frame at the default 0.02 s fixed step.
            while (fixedTime + Time.fixedDeltaTime <= time + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                foreach (var behaviour in Behaviours()) Call(behaviour, "FixedUpdate");
            }
            inFixedUpdate = false;
            foreach (var behaviour in Behaviours()) Call(behaviour, "Update");
            foreach (var co in coroutines.ToArray())
                if (!co.done && co.ready()) Step(co);
            foreach (var due in invokes.Where(i => i.frame < frame && i.at <= time + 1e-6).ToArray())
            {
                invokes.Remove(due);
                if (due.target) Call(due.target, due.method);
            }
            foreach (var behaviour in Behaviours()) Call(behaviour, "LateUpdate");
            foreach (var obj in destroyQueue.ToArray()) DestroyNow(obj);
            destroyQueue.Clear();
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                foreach (var go in objects.Where(go => go.transform.parent == null && !go.keepOnLoad).ToArray()) DestroyNow(go);
                sceneIndex = index;
                SceneManager.RaiseSceneLoaded(new Scene(index));
            }
        }

        public static void Reset()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var component in go.components) component.destroyed = true;
            }
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            keysDown.Clear();
            keysPressed.Clear();
            time = unscaledTime = fixedTime = 0;
            frame = sceneIndex = 0;
            sceneToLoad = null;
            QuitRequested = false;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            PlayerPrefs.DeleteAll();
            SceneManager.ResetHandlers();
            EventSystems.EventSystem.current = null;
            Random.InitState(0);
            Firebase.Analytics.FirebaseAnalytics.Reset();
            Advertisements.Advertisement.Result = Advertisements.ShowResult.Finished;
            ConsoliAds.Reset();
            org.roid.sharp.ILBridge.mediaFlag = 1;
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.onEnabledCalled && b.gameObject.activeInHierarchy).ToList();

        internal static void Refresh(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (go.activeInHierarchy && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
                bool on = go.activeInHierarchy && behaviour.enabled && !behaviour.destroyed;
                if (on && !behaviour.onEnabledCalled)
                {
                    behaviour.onEnabledCalled = true;
                    Call(behaviour, "OnEnable");
                }
                else if (!on && behaviour.onEnabledCalled)
                {
                    behaviour.onEnabledCalled = false;
                    Call(behaviour, "OnDisable");
                }
                if (!go.activeInHierarchy) StopCoroutines(co => co.owner == behaviour);
            }
            foreach (Transform child in go.transform) Refresh(child.gameObject);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (var component in go.components.ToArray()) DestroyNow(component);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component component && !(component is Transform))
            {
                if (component is MonoBehaviour behaviour)
                {
                    if (behaviour.onEnabledCalled) Call(behaviour, "OnDisable");
                    behaviour.onEnabledCalled = false;
                    Call(behaviour, "OnDestroy");
                    StopCoroutines(co => co.owner == behaviour);
                }
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || co.done)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            int started = frame;
            switch (co.routine.Current)
            {
                case WaitForSeconds wait:
                    double at = time + wait.seconds;
                    co.ready = () => frame > started && time + 1e-6 >= at;
                    break;
                case WaitForSecondsRealtime wait:
                    double realAt = unscaledTime + wait.seconds;
                    co.ready = () => frame > started && unscaledTime + 1e-6 >= realAt;
                    break;
                // Any other yielded value resumes on the next frame here. This includes a nested
                // IEnumerator, a Coroutine, WaitForEndOfFrame, WaitForFixedUpdate and WaitUntil.
                // Unity instead waits for the nested routine to finish, for the end of the same
                // frame, for the fixed step, or for the condition to hold.
                default:
                    co.ready = () => frame > started;
                    break;
            }
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (var co in coroutines.Where(which).ToArray())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Finds a message method by name, private ones included, as Unity does; looked up once a type.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argumentCount)
        {
            var key = (type, name, argumentCount);
            if (!methodCache.TryGetValue(key, out MethodInfo found)) methodCache[key] = found = LookUpMethod(type, name, argumentCount);
            return found;
        }

        static MethodInfo LookUpMethod(Type type, string name, int argumentCount)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (; type != null; type = type.BaseType)
            {
                var methods = type.GetMethods(flags).Where(m => m.Name == name).ToArray();
                var method = methods.FirstOrDefault(m => m.GetParameters().Length == argumentCount)
                             ?? methods.FirstOrDefault(m => m.GetParameters().Length == 0);
                if (method != null) return method;
            }
            return null;
        }

        internal static void Call(MonoBehaviour behaviour, string name, params object[] args)
        {
            var method = FindMethod(behaviour.GetType(), name, args.Length);
            if (method == null) return;
            try
            {
                object result = method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
                // Only a Start that returns an IEnumerator is run as a coroutine here. Unity also
                // runs some other messages as coroutines when they return one.
                if (result is IEnumerator routine && name == "Start") behaviour.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>What Unity's serializer gives a newly added component's fields.</summary>
        internal static void SetSerializedDefaults(Component component)
        {
            foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!(field.IsPublic || field.IsDefined(typeof(SerializeField), true)) || (field.Attributes & FieldAttributes.NotSerialized) != 0 || field.GetValue(component) != null) continue;
                Type type = field.FieldType;
                if (type == typeof(string)) field.SetValue(component, "");
                else if (type.IsArray) field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsClass && (type.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                    field.SetValue(component, Activator.CreateInstance(type));
            }
        }
    }
}
