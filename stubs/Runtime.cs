// Stand-in for the Unity engine's runtime services (Time, Input, Screen, Application, Debug,
// Resources, Camera, Physics, SceneManager, HOTween): not Unity. Setters marked "stand-in only" are
// for the host that plays the engine's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Time
    {
        public static float realtimeSinceStartup => (float)Engine.now;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static bool buttonDown;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) { return button == 0 && buttonDown; }

        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

        /// <summary>Stand-in only: where the touch is and whether it is down.</summary>
        public static void SetMouse(Vector3 position, bool down) { mousePosition = position; buttonDown = down; }

        /// <summary>Stand-in only: a key pressed in this frame.</summary>
        public static void PressKey(KeyCode key) { pressed.Add(key); }

        internal static void EndFrame() { pressed.Clear(); }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 480;
        public static int height { get; private set; } = 800;

        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        /// <summary>Set by the host or a test; the working folder by default.</summary>
        public static string dataPath { get; set; } = Directory.GetCurrentDirectory();
        public static string persistentDataPath { get; set; } = Directory.GetCurrentDirectory();

        public static event Action quitting;

        public static void Quit() { quitting?.Invoke(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object { }
    public class Material : Object { }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }

    /// <summary>The game's text files come from the Resources folder beside the program; other assets are registered by the host.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Stand-in only: an asset (a prefab, say) under a path; a GameObject leaves the scene.</summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go) { go.asset = true; Engine.objects.Remove(go); }
            assets[path] = asset;
        }

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out var asset)) return asset;
            var dir = Path.GetDirectoryName(Path.Combine(Root, path));
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : Text(file);
        }

        /// <summary>What the project lacks (art, sound) comes back as a blank placeholder of the asked type.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            return Load(path) as T ?? new T { name = path };
        }

        public static Object[] LoadAll(string path)
        {
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal).Select(Text).ToArray();
        }

        static Object Text(string file)
        {
            return new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
        }
    }

    /// <summary>An orthographic camera without rotation: screen pixels map linearly to world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float UnitsPerPixel => 2f * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>The nearest active sphere collider that the ray meets.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float best = float.MaxValue;
            foreach (var go in Engine.objects.Where(o => o.activeInHierarchy).ToArray())
            {
                var s = go.GetComponent<SphereCollider>();
                if (s == null || !s.enabled) continue;
                var oc = ray.origin - go.transform.position;
                float r = s.radius * go.transform.localScale.x;
                float b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - r * r;
                float disc = b * b - c;
                if (disc < 0) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0) t = -b + (float)Math.Sqrt(disc);
                if (t >= 0 && t < best) { best = t; hit.collider = s; }
            }
            return hit.collider != null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        /// <summary>The host builds the new scene's objects here.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        /// <summary>Like Unity, the load happens at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            Engine.pendingLoad = (sceneName, op);
            return op;
        }

        internal static void Load()
        {
            var (name, op) = Engine.pendingLoad.Value;
            Engine.pendingLoad = null;
            foreach (var go in Engine.objects.ToArray())
            {
                if (!go.kept && go.transform.parent == null) Object.Destroy(go);
            }
            active = new Scene { name = name };
            Engine.Build(() => sceneLoaded?.Invoke(active, LoadSceneMode.Single));
            op.isDone = true;
        }
    }
}

namespace Holoville.HOTween
{
    /// <summary>Stand-in for the HOTween tween library: the game starts no tween, so none is kept.</summary>
    public static class HOTween
    {
        static readonly Dictionary<object, List<Action>> tweens = new Dictionary<object, List<Action>>();

        /// <summary>Completes the tweens kept under the id and returns how many there were.</summary>
        public static int Complete(object id)
        {
            if (!tweens.TryGetValue(id, out var list)) return 0;
            tweens.Remove(id);
            foreach (var complete in list) complete();
            return list.Count;
        }
    }
}
