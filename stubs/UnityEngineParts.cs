// Stand-in for the rest of the Unity engine (UnityEngine): values, renderers and texts, assets with
// blank placeholders for the missing art, Resources, PlayerPrefs in a file, time, screen and input
// set by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1f, 1f, 1f); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    /// <summary>
    /// identity is a default struct with no components here, whereas Unity's identity is the
    /// rotation (0, 0, 0, 1).
    /// </summary>
    public struct Quaternion
    {
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }
    }

    public struct Rect
    {
        /// <summary>
        /// The arguments are dropped, so this Rect carries no position or size, unlike Unity's
        /// Rect, which stores them.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f);
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class Animator : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Ignores its texture, rect and pivot and gives an empty sprite, where Unity builds the
        /// sprite from that region of the texture.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }

    public class AudioClip : Object
    {
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class TextAsset : Object
    {
        public string text;

        public override string ToString()
        {
            return text;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Gives a blank texture for any picture path.
    /// </summary>
    public class WWW
    {
        public Texture2D texture;

        public WWW(string url)
        {
            texture = new Texture2D(1, 1);
        }
    }

    public class AsyncOperation
    {
        public string scene;
        public bool allowSceneActivation = true;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    /// <summary>
    /// The host holds the mouse button with mouseHeld; down and up last one frame each.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        internal static bool wasHeld;

        /// <summary>
        /// The button number is ignored here, so every button reads as the one held mouse button;
        /// Unity reports each button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return mouseHeld && !wasHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return !mouseHeld && wasHeld;
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static string dataPath = AppContext.BaseDirectory;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.pendingLoad = new AsyncOperation();
            Engine.pendingLoad.scene = name;
            return Engine.pendingLoad;
        }
    }

    /// <summary>
    /// Text assets from the Resources folder copied beside the build, prefabs from the host's
    /// builders, blank sprites and clips named after the path; anything else is null.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            if (files.Length > 0)
            {
                TextAsset asset = new TextAsset();
                asset.name = Path.GetFileName(path);
                asset.text = File.ReadAllText(files[0]);
                return asset;
            }
            return Engine.Prefab(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            Object placeholder = null;
            // Any Sprite or AudioClip path gives a new placeholder even when no asset exists,
            // whereas Unity's Resources.Load returns null for a missing asset.
            if (typeof(T) == typeof(Sprite))
            {
                placeholder = new Sprite();
            }
            else if (typeof(T) == typeof(AudioClip))
            {
                placeholder = new AudioClip();
            }
            if (placeholder != null)
            {
                placeholder.name = Path.GetFileName(path);
                return (T)placeholder;
            }
            return Load(path) as T;
        }
    }

    public static class PlayerPrefs
    {
        public static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllText(file, JsonSerializer.Serialize(Values));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        /// <summary>
        /// NextDouble stays below one, so max is never returned here, while Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }
}
