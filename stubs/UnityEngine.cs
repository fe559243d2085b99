// Stand-in for the Unity engine (namespace UnityEngine): only the members that the scripts call,
// and Engine, the frame loop that the start runs in the engine's place. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>
        /// Does nothing here, so the object stays in Engine.Objects and keeps getting messages;
        /// Unity removes it at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) { }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            if (Engine.Step(coroutine))
                Engine.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.Objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            // No Awake is sent here. Unity calls Awake as soon as a component is added to an
            // active object, so in this stub components added after Engine.Load never get one.
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public IEnumerable<Component> GetComponents() => components;

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    /// <summary>
    /// Plays the engine's part: Awake on load, Start before a component's first Update, then each
    /// frame Update, the coroutines and OnPostRender; OnApplicationQuit on quit.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        public static bool QuitRequested;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static UI.InputField selected, focused;
        static readonly HashSet<Component> started = new HashSet<Component>();

        public static void Reset()
        {
            Objects.Clear();
            Keys.Clear();
            coroutines.Clear();
            started.Clear();
            selected = focused = null;
            QuitRequested = false;
        }

        public static void Load()
        {
            PlayerPrefs.Load();
            // Components on inactive objects get Awake here too; Unity waits until such an object
            // first becomes active.
            foreach (Component component in Components(false))
                Send(component, "Awake");
        }

        public static void Frame()
        {
            focused = selected;
            foreach (Component component in Components(true))
            {
                if (started.Add(component))
                    Send(component, "Start");
                Send(component, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.routine.Current is AsyncOperation operation && !operation.isDone)
                    continue;
                if (!Step(coroutine))
                    coroutines.Remove(coroutine);
            }
            foreach (GameObject camera in Objects.Where(o => o.activeSelf && o.GetComponent<Camera>() != null).ToList())
                foreach (Component component in camera.components.ToList())
                    Send(component, "OnPostRender");
            Keys.Clear();
        }

        public static void Quit()
        {
            foreach (Component component in Components(false))
                Send(component, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Advances a coroutine once; false when it ended or threw, as Unity logs and ends it.</summary>
        internal static bool Step(Coroutine coroutine)
        {
            try
            {
                return coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return false;
            }
        }

        static List<Component> Components(bool activeOnly) =>
            Objects.Where(o => !activeOnly || o.activeSelf).SelectMany(o => o.components).ToList();

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        static void Send(Component component, string message)
        {
            (Type, string) key = (component.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
                messages[key] = method = key.Item1.GetMethod(message,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                method?.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// A fixed value here, while Unity returns the version set in the project.
        /// </summary>
        public static string version => "1.0";

        /// <summary>The folder named by the LOTTERY_DATA setting ("data" by default).</summary>
        public static string dataPath =>
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("LOTTERY_DATA") ?? "data").FullName;

        public static void Quit() => Engine.QuitRequested = true;
    }

    /// <summary>Kept in prefs.json in the folder named by the LOTTERY_PREFS setting ("prefs" by default).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();

        static string FilePath =>
            Path.Combine(Directory.CreateDirectory(Environment.GetEnvironmentVariable("LOTTERY_PREFS") ?? "prefs").FullName, "prefs.json");

        internal static void Load() =>
            values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                : new Dictionary<string, JsonElement>();

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(values));

        public static string GetString(string key, string defaultValue = "") =>
            values.TryGetValue(key, out JsonElement value) && value.ValueKind == JsonValueKind.String ? value.GetString() : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out JsonElement value) && value.ValueKind == JsonValueKind.Number ? value.GetInt32() : defaultValue;

        public static void SetString(string key, string value) => Set(key, JsonSerializer.SerializeToElement(value));

        public static void SetInt(string key, int value) => Set(key, JsonSerializer.SerializeToElement(value));

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Set(string key, JsonElement value)
        {
            values[key] = value;
            // Each change writes the file at once here; Unity holds changes until Save is called
            // or the application quits.
            Save();
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// With IncludeFields, System.Text.Json also fills public properties and skips private
        /// fields marked SerializeField. Unity's JsonUtility does neither: it fills only serialized
        /// fields.
        /// </summary>
        public static T FromJson<T>(string json) =>
            JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public enum KeyCode { Tab, UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.Keys.Contains(key);
    }

    public class AsyncOperation
    {
        internal Task task;

        public bool isDone => task == null || task.IsCompleted;
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public class WWW : AsyncOperation
    {
        public string error;

        public WWW(string url) => task = Fetch(url);

        async Task Fetch(string url)
        {
            try
            {
                using HttpClient client = new HttpClient();
                (await client.GetAsync(url)).EnsureSuccessStatusCode();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f);
        public static Color yellow => new Color(1f, 0.92f, 0.016f);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public enum TextureFormat { ARGB32 }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
    }

    public class RenderTexture
    {
        public int width, height;

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) =>
            new RenderTexture { width = width, height = height };

        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public class Texture2D : Object
    {
        public readonly int width, height;

        public Texture2D(int width, int height, TextureFormat textureFormat = TextureFormat.ARGB32, bool mipChain = true)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Nothing is ever drawn, so the pixels stay blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        /// <summary>A PNG of the blank (transparent) pixels: 8-bit RGBA, no filtering.</summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            MemoryStream image = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(image, CompressionLevel.Optimal, true))
                for (int row = 0; row < height; row++)
                    zlib.Write(new byte[1 + width * 4]);
            Chunk(png, "IDAT", image.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] chunk = new byte[data.Length + 12];
            BigEndian(chunk, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++)
                chunk[4 + i] = (byte)type[i];
            data.CopyTo(chunk, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < chunk.Length - 4; i++)
            {
                crc ^= chunk[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(chunk, chunk.Length - 4, ~crc);
            png.Write(chunk);
        }

        static void BigEndian(byte[] buffer, int offset, uint value)
        {
            for (int i = 0; i < 4; i++)
                buffer[offset + i] = (byte)(value >> (24 - 8 * i));
        }
    }
}
