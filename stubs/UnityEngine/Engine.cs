// Stand-in for the Unity engine (not Unity's code): the frame loop, behaviours' messages,
// coroutines, Invoke, scene loading, time, input and the application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        /// <summary>
        /// Returns nothing here, unlike Unity, which returns a Coroutine; the first step runs at
        /// once, as in Unity.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var running = new Engine.Routine { owner = this, body = routine };
            if (Engine.Advance(running)) Engine.routines.Add(running);
        }
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
        public bool IsInvoking(string methodName) => Engine.invokes.Any(i => i.owner == this && i.method == methodName);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// What the host program uses to drive the scripts: it runs frames, and builds a scene when one
    /// is loaded (scenes are engine data).
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame advances by this fixed step times timeScale, so one second is 64 frames; in
        /// Unity, deltaTime is the measured time of the frame.
        /// </summary>
        public const float Step = 1f / 64;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static Action<int> sceneBuilder;
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float at; public int frame; }
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static int sceneToLoad = -1;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a behaviour's message by name, private ones too, and logs what it throws.</summary>
        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try { method.Invoke(target, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }

        /// <summary>The components of type T on active objects.</summary>
        internal static IEnumerable<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());

        internal static bool Advance(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext()) return false;
            }
            catch (Exception e) { Console.WriteLine(e); return false; }
            routine.at = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            routine.frame = Time.frameCount;
            return true;
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy).ToList())
            {
                b.started = true;
                Send(b, "Start");
            }
            Physics2D.Simulate();
            foreach (var b in behaviours)
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (var routine in routines.ToList())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (routine.frame < Time.frameCount && Time.time >= routine.at && !Advance(routine)) routines.Remove(routine);
            }
            foreach (var call in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (!call.owner.destroyed) Send(call.owner, call.method);
            }
            foreach (var agent in Active<AI.NavMeshAgent>().ToList())
                if (agent.enabled) agent.Move();
            Input.down.Clear();
            foreach (var o in destroying) Kill(o);
            destroying.Clear();
            if (sceneToLoad >= 0)
            {
                foreach (var o in objects.ToList())
                    if (!o.transform.root.gameObject.dontDestroy) Kill(o);
                SceneManagement.SceneManager.active = sceneToLoad;
                sceneToLoad = -1;
                sceneBuilder?.Invoke(SceneManagement.SceneManager.active);
            }
        }

        static void Kill(GameObject o)
        {
            if (o.destroyed) return;
            o.destroyed = true;
            foreach (var c in o.components) c.destroyed = true;
            objects.Remove(o);
            foreach (var child in objects.Where(x => ReferenceEquals(x.transform.parent, o.transform)).ToList()) Kill(child);
        }

        /// <summary>A restart of the program: no objects, time from zero, PlayerPrefs read anew.</summary>
        public static void Reset()
        {
            foreach (var o in objects.ToList()) Kill(o);
            routines.Clear();
            invokes.Clear();
            destroying.Clear();
            Physics2D.touching.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            sceneToLoad = -1;
            Input.mousePosition = default;
            Application.isQuitting = false;
            PlayerPrefs.values = null;
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
        public static int frameCount;
    }

    /// <summary>
    /// Only these three keys exist here, while Unity has the full set, so any other key name is
    /// rejected by the host.
    /// </summary>
    public enum KeyCode { F, Q, Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>For the host: the key counts as pressed during the next frame.</summary>
        public static void Press(KeyCode key) => down.Add(key);
    }

    public class Camera
    {
        public static readonly Camera main = new Camera();
        /// <summary>
        /// Returns the position unchanged; Unity converts screen pixels through the camera's
        /// projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Application
    {
        public static bool isQuitting;
        public static void Quit() => isQuitting = true;
        /// <summary>
        /// Only prints the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Screen
    {
        public static bool fullScreen;
        public static int width, height;
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing in this stub; Unity draws the line in the editor's scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int active;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };
        /// <summary>Loads at the end of the frame: all but DontDestroyOnLoad objects go.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}
