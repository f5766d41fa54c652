// Stand-in for the Unity player loop (Host: the player's side, which registers scenes, sets the pointer
// and runs frames) and for the engine's services the scripts call: Time, Input, Camera, Application,
// PlayerPrefs, Debug and SceneManager. Printing stands in for the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        sealed class Timer
        {
            internal float left;
            internal Action run;
        }

        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<(string name, Action build)> _scenes = new List<(string, Action)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> _coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly List<Timer> _timers = new List<Timer>();
        static readonly HashSet<GameObject> _dying = new HashSet<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        static int _nextScene = -1;
        static bool _loading;

        public static void AddScene(string name, Action build) => _scenes.Add((name, build));

        public static void SetPointer(Vector3 position, bool down)
        {
            Input.mousePosition = position;
            Input.down = down;
        }

        public static void Prefab(GameObject go)
        {
            foreach (var t in Tree(go.transform))
            {
                t.gameObject.asset = true;
                _objects.Remove(t.gameObject);
            }
        }

        public static void Reset()
        {
            foreach (var go in _objects) go.destroyed = true;
            _objects.Clear();
            _scenes.Clear();
            _coroutines.Clear();
            _timers.Clear();
            _dying.Clear();
            _nextScene = -1;
            LeanTween.cancelAll();
            Time.timeScale = 1;
            SetPointer(Vector3.zero, false);
        }

        public static void Frame(float dt)
        {
            var scaledDt = dt * Time.timeScale;
            var routines = _coroutines.ToList();
            var live = _objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.awake && Running(b)).ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in live.Where(Running)) Call(b, "Update");
            foreach (var c in routines)
                if (_coroutines.Contains(c) && (!Running(c.owner) || !c.routine.MoveNext())) _coroutines.Remove(c);
            foreach (var timer in _timers.ToList())
                if ((timer.left -= scaledDt) <= 0 && _timers.Remove(timer)) timer.run();
            LeanTween.Update(scaledDt, dt);
            Physics2D.Step(scaledDt);
            foreach (var go in _dying.ToList()) Remove(go);
            _dying.Clear();
            if (_nextScene >= 0) SwitchScene();
        }

        static bool Running(MonoBehaviour b) => b.alive && b.enabled && b.gameObject.activeInHierarchy;

        static void SwitchScene()
        {
            var (name, build) = _scenes[_nextScene];
            _nextScene = -1;
            foreach (var go in _objects.Where(go => go.transform.parent == null && !go.kept).ToList()) Remove(go);
            var first = _objects.Count;
            _loading = true;
            build();
            _loading = false;
            Console.WriteLine("scene: " + name);
            Wake(_objects.Skip(first).ToList());
        }

        internal static void Load(int index) => _nextScene = index;
        internal static void Load(string name) => _nextScene = _scenes.FindIndex(s => s.name == name);

        internal static void Created(GameObject go) => _objects.Add(go);

        internal static void Attach(GameObject go, Component component)
        {
            component.gameObject = go;
            go.components.Add(component);
        }

        internal static void Added(Component component)
        {
            if (component.gameObject.activeInHierarchy) Enable(component, true);
        }

        internal static void Activate(GameObject go, bool on)
        {
            foreach (var c in go.components.ToList()) Enable(c, on);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.active) Activate(child.gameObject, on);
        }

        static void Enable(Component component, bool on)
        {
            if (!(component is MonoBehaviour b) || b.gameObject.asset || _loading || !on && !b.awake) return;
            if (on && !b.awake)
            {
                b.awake = true;
                Call(b, "Awake");
            }
            Call(b, on ? "OnEnable" : "OnDisable");
        }

        static void Wake(IEnumerable<GameObject> objects)
        {
            foreach (var go in objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToList()) Enable(c, true);
        }

        static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.children.ToList().SelectMany(Tree));

        internal static void Destroy(GameObject go, float t)
        {
            if (t <= 0) _dying.Add(go);
            else _timers.Add(new Timer { left = t, run = () => _dying.Add(go) });
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) Activate(go, false);
            foreach (var t in Tree(go.transform))
            {
                t.gameObject.destroyed = true;
                _objects.Remove(t.gameObject);
            }
            go.transform.parent?.children.Remove(go.transform);
        }

        internal static Object[] Find(Type type)
        {
            var found = _objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
            var array = Array.CreateInstance(type, found.Length);
            Array.Copy(found, array, found.Length);
            return (Object[])array;
        }

        internal static GameObject Clone(GameObject original, Transform parent, Vector3? position)
        {
            var map = new Dictionary<object, object>();
            var copy = Copy(original, map);
            copy.name += "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            copy.transform.Link(parent);
            if (position.HasValue) copy.transform.position = position.Value;
            Wake(Tree(copy.transform).Select(t => t.gameObject).ToList());
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> map)
        {
            var types = original.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes;
            var go = new GameObject(original.name, types) { layer = original.layer, tag = original.tag, active = original.active };
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (var c in original.components.Skip(1))
            {
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(go, component);
                map[c] = component;
            }
            foreach (var child in original.transform.children) Copy(child.gameObject, map).transform.Link(go.transform);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(all).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))))
                {
                    var value = f.GetValue(from);
                    f.SetValue(to, value != null && map.TryGetValue(value, out var copy) ? copy : value);
                }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) _coroutines.Add((owner, routine));
        }

        internal static void StopCoroutine(IEnumerator routine) => _coroutines.RemoveAll(c => c.routine == routine);

        internal static void Invoke(MonoBehaviour owner, string method, float time) =>
            _timers.Add(new Timer { left = time, run = () => { if (owner.alive) Call(owner, method, null); } });

        internal static void Send(IEnumerable<GameObject> targets, string method, object value)
        {
            var receivers = targets.SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => Method(b.GetType(), method) != null).ToList();
            if (receivers.Count == 0) Console.WriteLine($"SendMessage {method} has no receiver!");
            foreach (var b in receivers) Call(b, method, value);
        }

        internal static void Call(Component target, string method, object arg = null)
        {
            var m = Method(target.GetType(), method);
            if (m == null) return;
            var args = m.GetParameters().Select((p, i) => i == 0 && arg != null ? Convert(arg, p.ParameterType) : p.HasDefaultValue ? p.DefaultValue : null);
            m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args.ToArray(), null);
        }

        static object Convert(object arg, Type type) =>
            arg is string s && type != typeof(string) ? System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture) : arg;

        static MethodInfo Method(Type type, string name)
        {
            if (_methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return _methods[(type, name)] = m;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Input
    {
        internal static bool down;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is tracked here, and every other button always reads false. Unity reports
        /// all mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && down;
    }

    public class Camera
    {
        /// <summary>
        /// A single fixed instance here. Unity's Camera.main gives the first enabled camera tagged
        /// MainCamera, or null.
        /// </summary>
        public static Camera main { get; } = new Camera();
        /// <summary>
        /// Returns the point unchanged, so screen and world coordinates coincide. Unity maps the
        /// point through the camera's projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Application
    {
        static string _path;

        public static string persistentDataPath
        {
            // Here this is a save folder under the program's directory, created on each read and
            // settable. In Unity it is read-only and chosen by the platform.
            get => Directory.CreateDirectory(_path ?? Path.Combine(AppContext.BaseDirectory, "save")).FullName;
            set => _path = value;
        }

        /// <summary>
        /// Quit and OpenURL only print. Unity closes the player and opens the link.
        /// </summary>
        public static void Quit() => Console.WriteLine("quit");
        public static void OpenURL(string url) => Console.WriteLine("open: " + url);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Holds only integers, kept in memory and lost when the process ends. Unity's PlayerPrefs
        /// also hold floats and strings and persist between runs.
        /// </summary>
        static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => _ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => _ints[key] = value;
        public static void DeleteAll() => _ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Prints the two points and ignores colour and duration. Unity draws the line in the scene
        /// view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) => Console.WriteLine($"line: {start} {end}");
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.Load(sceneBuildIndex);
        /// <summary>
        /// An unknown name leaves nothing pending, so no scene loads and no message appears. Unity
        /// logs an error instead.
        /// </summary>
        public static void LoadScene(string sceneName) => Host.Load(sceneName);
    }
}
