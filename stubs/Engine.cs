// Stand-in for the Unity engine, which is not rebuilt here: the frame loop that the host drives,
// coroutines, physics without collisions, scene loading and the engine's small services. There is
// no sound device or renderer, so audio and animation keep their state only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop: new scripts get Start, then FixedUpdate and the physics step on the fixed 0.02 s
    /// step, Update, coroutines and invokes, LateUpdate, end-of-frame coroutines, delayed destroys and
    /// a pending scene load. The host calls Frame or Run and sets SceneBuilder.
    /// </summary>
    public static class Engine
    {
        internal const float Step = 0.02f;
        public static Action<string> SceneBuilder;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int frame;
        static bool endOfFrame;
        static string pendingScene;
        static AsyncOperation pendingOperation;

        internal static float time { get { return frame * Step; } }

        /// <summary>Destroys every object of the current scene and has SceneBuilder make the named one.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var obj in objects.Where(o => o.transform.parent == null).ToList())
                DestroyNow(obj);
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            SceneBuilder(sceneName);
        }

        public static void Run(float seconds)
        {
            for (var i = 0; i < (int)Math.Round(seconds / Step); i++)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            for (var fresh = Scripts(false); fresh.Length > 0; fresh = Scripts(false))
                foreach (var script in fresh)
                {
                    started.Add(script);
                    Call(script, "Start");
                }
            Call("FixedUpdate");
            foreach (var body in components.OfType<Rigidbody>().Where(b => b.gameObject.activeInHierarchy).ToList())
                body.Step(Step);
            Call("Update");
            Resume(false);
            foreach (var invoke in invokes.ToList())
                if (time + 1e-4f >= invoke.next && !invoke.owner.destroyed)
                {
                    invoke.next += invoke.rate;
                    Call(invoke.owner, invoke.method);
                }
            invokes.RemoveAll(i => i.owner.destroyed);
            Call("LateUpdate");
            endOfFrame = true;
            Resume(true);
            endOfFrame = false;
            foreach (var due in destroyQueue.Where(d => d.Value <= time + 1e-4f).ToList())
            {
                destroyQueue.Remove(due);
                DestroyNow(due.Key);
            }
            if (pendingScene != null)
            {
                var sceneName = pendingScene;
                pendingScene = null;
                LoadScene(sceneName);
                // The new scene is built within this one Frame call, so progress jumps straight
                // from 0 to 1. Unity loads over several frames.
                pendingOperation.progress = 1f;
                pendingOperation.isDone = true;
            }
        }

        internal static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pendingScene = sceneName;
            return pendingOperation = new AsyncOperation();
        }

        /// <summary>Runs a coroutine up to its next yield and notes what it waits for.</summary>
        internal static void Advance(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            coroutines.Remove(coroutine);
            if (!more)
                return;
            var wait = coroutine.routine.Current;
            coroutine.frame = frame;
            coroutine.atEndOfFrame = wait is WaitForEndOfFrame;
            coroutine.setAtEndOfFrame = endOfFrame;
            coroutine.wakeTime = wait is WaitForSeconds seconds ? time + seconds.seconds : 0;
            coroutines.Add(coroutine);
        }

        static void Resume(bool atEndOfFrame)
        {
            foreach (var coroutine in coroutines.ToList())
            {
                if (coroutine.owner.destroyed)
                    coroutines.Remove(coroutine);
                else if (coroutine.atEndOfFrame == atEndOfFrame && coroutines.Contains(coroutine)
                         && (atEndOfFrame ? coroutine.frame < frame || !coroutine.setAtEndOfFrame : coroutine.frame < frame && time + 1e-4f >= coroutine.wakeTime))
                    Advance(coroutine);
            }
        }

        static MonoBehaviour[] Scripts(bool running)
        {
            return components.OfType<MonoBehaviour>()
                .Where(s => s.enabled && s.gameObject.activeInHierarchy && started.Contains(s) == running).ToArray();
        }

        static void Call(string method)
        {
            foreach (var script in Scripts(true))
                if (!script.destroyed && script.gameObject.activeInHierarchy)
                    Call(script, method);
        }

        static void Call(MonoBehaviour script, string name)
        {
            var type = script.GetType();
            var key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                // A Start, Update or other method declared as an IEnumerator is only invoked here,
                // and its iterator is never advanced, so none of its body runs. Unity instead runs
                // such a Start as a coroutine.
                method?.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        static void Report(Exception e)
        {
            Console.Error.WriteLine(e);
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null || obj.destroyed)
                return;
            // No OnDisable or OnDestroy is ever called on the scripts of a destroyed object,
            // unlike Unity, which calls both.
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                foreach (var child in gameObject.transform.children.ToList())
                    DestroyNow(child.gameObject);
                gameObject.transform.SetParent(null, false);
                objects.Remove(gameObject);
                foreach (var component in gameObject.components)
                    Forget(component);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                Forget(component);
            }
        }

        static void Forget(Component component)
        {
            component.destroyed = true;
            components.Remove(component);
            started.Remove(component);
        }

        internal sealed class Invoke
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly float rate;
            internal float next;

            internal Invoke(MonoBehaviour owner, string method, float next, float rate)
            {
                this.owner = owner;
                this.method = method;
                this.next = next;
                this.rate = rate;
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Always 0.02 here, the fixed step, unlike Unity, where deltaTime inside Update is the
        /// measured length of the frame.
        /// </summary>
        public static float deltaTime { get { return Engine.Step; } }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal int frame;
        internal float wakeTime;
        internal bool atEndOfFrame;
        internal bool setAtEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePosition = 14
    }

    /// <summary>Gravity, forces and spin on the fixed step; no collisions.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public RigidbodyConstraints constraints;
        [NonSerialized] Vector3 force;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        /// <summary>A continuous force, applied over the next physics step.</summary>
        public void AddForce(Vector3 force)
        {
            this.force += force;
        }

        internal void Step(float step)
        {
            if (constraints == RigidbodyConstraints.FreezePosition)
                velocity = Vector3.zero;
            else
            {
                // Every body gets the fixed gravity of -9.81 on y, and no useGravity or
                // isKinematic check exists. In Unity such bodies get no gravity.
                velocity += (force / MathF.Max(mass, 1e-7f) + new Vector3(0, -9.81f, 0)) * step;
                transform.position += velocity * step;
            }
            force = Vector3.zero;
            if (angularVelocity.magnitude > 0)
                transform.rotation = Quaternion.Euler(angularVelocity * (step * 180f / MathF.PI)) * transform.rotation;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }
    }

    /// <summary>Kept in memory for the run of the program.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out var value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    /// <summary>Public fields, enums as numbers.</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            // System.Text.Json also writes public properties and skips private [SerializeField]
            // fields. Unity's JsonUtility does neither.
            return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true, WriteIndented = prettyPrint });
        }

        public static T FromJson<T>(string json)
        {
            return string.IsNullOrEmpty(json) ? default(T) : JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public class TextAsset : Object
    {
        readonly string text;

        public TextAsset(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        /// <summary>The file Resources/&lt;path&gt;.* beside the program, as text; null when there is none.</summary>
        public static Object Load(string path)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public sealed class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame the current scene goes and Engine.SceneBuilder makes the named one.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.LoadSceneAsync(sceneName);
        }
    }
}
