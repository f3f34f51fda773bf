// A stand-in for the Unity engine: time, input, animation, rendering and sound state, saved
// preferences, resources, scene loading, the navigation agent and the UI parts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static float timeScale = 1;
    }

    public enum KeyCode { Keypad1 = 257, Keypad2 = 258, Keypad3 = 259 }

    public struct Touch { public Vector2 position; }

    public static class Input
    {
        /// <summary>Set by the host: the pointer, a press of button 0 for the next frame, held keys, touches.</summary>
        public static Vector3 mousePosition;
        public static bool mouseButtonDown;
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Touch[] touches = new Touch[0];

        /// <summary>
        /// Buttons other than 0 always read false here, unlike Unity, which also reports buttons 1
        /// and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>Set by the host.</summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static void Quit() { Engine.quit = true; }
    }

    public class RuntimeAnimatorController : Object { }

    /// <summary>Holds its parameters only: no clips play, so animation events are sent by the host.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public float speed = 1;
        public RuntimeAnimatorController runtimeAnimatorController;
        public string playing;

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool b) && b; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float f) ? f : 0; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public void Play(string stateName, int layer, float normalizedTime) { playing = stateName; }
        public void StopPlayback() { playing = null; }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        /// <summary>
        /// The property name is ignored and the main color is always set, whereas Unity sets only
        /// the named property.
        /// </summary>
        public void SetColor(string name, Color value) { color = value; }
    }

    public class Renderer : Component
    {
        Material m_material;
        public Material material { get { return m_material ?? (m_material = new Material()); } set { m_material = value; } }
        public Material[] materials { get { return new[] { material }; } }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }

    public class Light : Behaviour { public float intensity = 1; }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class Sprite : Object { internal Vector2 size; }

    public class AudioClip : Object { public float length = 1; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        double end = -1;
        void Awake() { if (clip != null) Play(); }
        /// <summary>
        /// Playback lasts clip.length seconds of unscaled time whatever the pitch, whereas in Unity
        /// the pitch changes how long a clip plays.
        /// </summary>
        public void Play() { end = clip == null ? -1 : Engine.realTime + clip.length; }
        public bool isPlaying { get { return Engine.realTime < end; } }
    }

    public class AudioListener : Behaviour { public static float volume = 1; }

    /// <summary>Whole numbers kept in a file that Save writes and the first read loads.</summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> data;

        static Dictionary<string, int> Data()
        {
            if (data != null) return data;
            data = new Dictionary<string, int>();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.LastIndexOf('\t');
                    if (tab > 0) data[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
                }
            return data;
        }
        public static int GetInt(string key) { return Data().TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { Data()[key] = value; }
        public static bool HasKey(string key) { return Data().ContainsKey(key); }
        public static void Save() { File.WriteAllLines(path, Data().Select(p => p.Key + "\t" + p.Value)); }
        internal static void Clear() { data = null; File.Delete(path); }
    }

    public static class Resources
    {
        static Dictionary<string, Sprite> loaded = new Dictionary<string, Sprite>();

        /// <summary>The PNG at Resources/path.png beside the program, else null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            // The type is ignored and only a PNG becomes a Sprite, whereas Unity loads an asset of
            // the requested type.
            if (loaded.TryGetValue(path, out Sprite s)) return s;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file)) return null;
            byte[] png = File.ReadAllBytes(file);
            int w = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], h = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
            return loaded[path] = new Sprite { name = path, size = new Vector2(w, h) };
        }
        public static void UnloadUnusedAssets() { }
    }

    public class AsyncOperation
    {
        internal int scene;
        /// <summary>
        /// The progress value stays at 0.9 even after isDone is set, whereas Unity's rises to 1.
        /// </summary>
        public float progress = 0.9f;
        public bool allowSceneActivation = true;
        public bool isDone;
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            /// <summary>Raised with the build index once the old scene is gone; the host builds the new one.</summary>
            public static event Action<int> sceneLoaded;
            internal static void Loaded(int scene) { sceneLoaded?.Invoke(scene); }

            public static void LoadScene(int sceneBuildIndex) { Engine.nextScene = sceneBuildIndex; }
            public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
            {
                return Engine.pending = new AsyncOperation { scene = sceneBuildIndex };
            }
        }
    }

    namespace AI
    {
        /// <summary>Moves its object straight toward the destination and turns its yaw that way.</summary>
        public class NavMeshAgent : Behaviour
        {
            public float speed = 3.5f;
            Vector3 destination;
            bool moving, stopped;

            public bool SetDestination(Vector3 target) { destination = target; moving = true; return true; }
            public void Stop() { stopped = true; }
            public void Resume() { stopped = false; }

            internal void Move()
            {
                if (!moving || stopped) return;
                Vector3 p = transform.position, d = new Vector3(destination.x - p.x, 0, destination.z - p.z);
                float step = speed * Time.deltaTime, dist = d.magnitude;
                if (dist < 1e-4f) return;
                transform.position = dist <= step ? new Vector3(destination.x, p.y, destination.z) : p + d / dist * step;
                transform.eulerAngles = new Vector3(0, Mathf.Atan2(d.x, d.z) * 180 / Mathf.PI, 0);
            }
        }
    }

    namespace UI
    {
        public class Image : Behaviour
        {
            public Sprite sprite;
            public Color color = new Color(1, 1, 1, 1);
            public float fillAmount = 1;
            public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
            public void SetNativeSize() { if (sprite != null) rectTransform.sizeDelta = sprite.size; }
        }

        public class Text : Behaviour
        {
            public string text;
            public Color color = new Color(0, 0, 0, 1);
        }

        public class Button : Behaviour { public bool interactable = true; }
    }
}
