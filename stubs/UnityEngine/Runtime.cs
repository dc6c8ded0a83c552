/*
 * Stand-in for the Unity engine (UnityEngine): time and the frame loop, logging, resources, JSON,
 * player prefs, the application, asset bundles and the few components that only hold values.
 * Time.Frame is the stand-in's own call: it advances one frame, as the engine's player loop does.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static readonly List<(MonoBehaviour owner, string method, float due)> s_Invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();

        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        /// <summary>
        /// Advances one frame of the given length: pending loads finish, Start runs before a
        /// script's first Update, then Update, due Invokes, coroutines and tweens.
        /// </summary>
        public static void Frame(float seconds)
        {
            frameCount++;
            deltaTime = seconds;
            time += seconds;
            AsyncOperation.FinishPending();

            MonoBehaviour.s_All.RemoveAll(behaviour => behaviour.m_Destroyed);
            MonoBehaviour[] all = MonoBehaviour.s_All.ToArray();
            foreach (MonoBehaviour behaviour in all)
            {
                if (!behaviour.m_Started && behaviour.m_Awoken && behaviour.isActiveAndEnabled)
                {
                    behaviour.m_Started = true;
                    behaviour.Send("Start", null);
                }
            }
            foreach (MonoBehaviour behaviour in all)
            {
                if (behaviour.m_Started && behaviour.isActiveAndEnabled)
                {
                    behaviour.Send("Update", null);
                }
            }

            foreach (var invoke in s_Invokes.Where(i => i.due <= time).ToArray())
            {
                s_Invokes.Remove(invoke);
                if (!invoke.owner.m_Destroyed)
                {
                    invoke.owner.Send(invoke.method, null);
                }
            }

            foreach (Coroutine coroutine in s_Coroutines.ToArray())
            {
                if (coroutine.m_Owner.m_Destroyed || !coroutine.m_Owner.gameObject.activeInHierarchy)
                {
                    s_Coroutines.Remove(coroutine);
                }
                else if (frameCount >= coroutine.m_ResumeFrame && time >= coroutine.m_ResumeAt && !coroutine.Step())
                {
                    s_Coroutines.Remove(coroutine);
                }
            }

            DG.Tweening.DOTween.Step(seconds);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class Sprite : Object
    {
        internal Vector2 m_Size;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// No sound device here: Play prints the clip it plays.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public void Play()
        {
            Console.WriteLine("AudioSource: playing " + (clip == null ? "nothing" : clip.name));
        }
    }

    public class Camera : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class AssetBundleManifest : Object
    {
    }

    /// <summary>
    /// Physics is not rebuilt: a plain holder of what was hit.
    /// </summary>
    public class Collision2D
    {
        public Transform transform { get; set; }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The screen point less the rect's position.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    /// <summary>
    /// Reads the files under Resources/ beside the assembly: text for .json and .txt, a sprite for an
    /// image, a clip for a sound. The same path gives the same object.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static Object Load(string path)
        {
            if (s_Loaded.TryGetValue(path, out Object loaded))
            {
                return loaded;
            }
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            loaded = file == null ? null : FromFile(file, File.ReadAllBytes(file));
            if (loaded != null)
            {
                s_Loaded[path] = loaded;
            }
            return loaded;
        }

        internal static Object FromFile(string file, byte[] bytes)
        {
            Object asset = null;
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".json":
                case ".txt":
                    asset = new TextAsset(System.Text.Encoding.UTF8.GetString(bytes));
                    break;
                case ".png":
                    // A PNG's width and height stand big-endian at bytes 16 and 20.
                    Sprite sprite = new Sprite();
                    if (bytes.Length >= 24)
                    {
                        sprite.m_Size = new Vector2(System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)), System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20)));
                    }
                    asset = sprite;
                    break;
                case ".wav":
                    asset = new AudioClip();
                    break;
            }
            if (asset != null)
            {
                asset.name = Path.GetFileNameWithoutExtension(file);
            }
            return asset;
        }
    }

    /// <summary>
    /// Hands on to System.Text.Json: public fields, enums as numbers.
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, s_Options);
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
        }
    }

    /// <summary>
    /// Keeps its values in one file under Application.persistentDataPath.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                }
                return s_Values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        OSXEditor,
        WindowsPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android,
        WebGLPlayer
    }

    /// <summary>
    /// The platform is Android, the game's build target. There is no browser: OpenURL prints the
    /// address and keeps the last one in openedURL.
    /// </summary>
    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string persistentDataPath => Path.Combine(AppContext.BaseDirectory, "PersistentData");
        public static string openedURL { get; private set; }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
            openedURL = url;
        }
    }

    /// <summary>
    /// Done on the frame after it was made.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        static readonly List<AsyncOperation> s_Pending = new List<AsyncOperation>();
        readonly int m_Frame = Time.frameCount;

        public bool isDone { get; private set; }
        public float progress => isDone ? 1 : 0;

        internal AsyncOperation()
        {
            s_Pending.Add(this);
        }

        internal static void FinishPending()
        {
            foreach (AsyncOperation operation in s_Pending.Where(o => o.m_Frame < Time.frameCount).ToArray())
            {
                operation.isDone = true;
                s_Pending.Remove(operation);
            }
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    /// <summary>
    /// A bundle is a zip file; an asset is the entry of that name (with or without its extension).
    /// </summary>
    public class AssetBundle : Object
    {
        readonly string m_Path;

        AssetBundle(string path)
        {
            m_Path = path;
            name = Path.GetFileName(path);
        }

        /// <summary>
        /// A zip holds no main asset.
        /// </summary>
        public Object mainAsset => null;

        public static AssetBundle LoadFromFile(string path)
        {
            return File.Exists(path) ? new AssetBundle(path) : null;
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            using (ZipArchive zip = ZipFile.OpenRead(m_Path))
            {
                ZipArchiveEntry entry = zip.Entries.FirstOrDefault(e => e.FullName == name || Path.GetFileNameWithoutExtension(e.FullName) == name);
                if (entry == null)
                {
                    return null;
                }
                using (Stream stream = entry.Open())
                using (MemoryStream memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    return Resources.FromFile(entry.FullName, memory.ToArray()) as T;
                }
            }
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            return new AssetBundleRequest { asset = LoadAsset<T>(name) };
        }
    }
}
