// Stand-in for the Unity engine (not the real engine): PlayerPrefs kept in a file, Application,
// scene loading, Debug, Gizmos, WWW, the Android bridge (it records the calls it gets; there is no
// Java side here) and the attributes the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer, Android }

    public enum SystemLanguage
    {
        Chinese, English, French, German, Japanese, Korean, Russian, Spanish, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        internal static string persistentPath;

        /// <summary>The game's target: the first-run level data copy runs through it.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// Fixed at false in this stub; Unity gives true while running inside the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }

        public static string persistentDataPath
        {
            get
            {
                if (persistentPath == null)
                {
                    persistentPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                        ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GamesGraphicsMedia", "Platformer");
                    Directory.CreateDirectory(persistentPath);
                }
                return persistentPath;
            }
        }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Unity reads the device's language setting; this stub reads LC_ALL, or LANG when
                // LC_ALL is unset or empty, so zh_TW.UTF-8 in the environment gives
                // ChineseTraditional.
                string lang = (Environment.GetEnvironmentVariable("LC_ALL") is string all && all.Length > 0 ? all : Environment.GetEnvironmentVariable("LANG")) ?? "";
                lang = lang.Replace('-', '_');
                if (lang.StartsWith("zh_CN") || lang.StartsWith("zh_SG") || lang.StartsWith("zh_Hans")) return SystemLanguage.ChineseSimplified;
                if (lang.StartsWith("zh_TW") || lang.StartsWith("zh_HK") || lang.StartsWith("zh_Hant")) return SystemLanguage.ChineseTraditional;
                if (lang.StartsWith("zh")) return SystemLanguage.Chinese;
                if (lang.StartsWith("en")) return SystemLanguage.English;
                if (lang.StartsWith("fr")) return SystemLanguage.French;
                if (lang.StartsWith("de")) return SystemLanguage.German;
                if (lang.StartsWith("ja")) return SystemLanguage.Japanese;
                if (lang.StartsWith("ko")) return SystemLanguage.Korean;
                if (lang.StartsWith("ru")) return SystemLanguage.Russian;
                if (lang.StartsWith("es")) return SystemLanguage.Spanish;
                return SystemLanguage.Unknown;
            }
        }

        /// <summary>There is no browser here: the address is logged.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string loadedFrom;

        /// <summary>
        /// Unity keeps these values in platform storage; this stub keeps them as key=value lines in
        /// one text file under persistentDataPath, reloaded whenever that path changes.
        /// </summary>
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    values = new Dictionary<string, string>();
                    loadedFrom = path;
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
            // Unity keeps a set value in memory until Save or quit; here SetInt rewrites the file
            // every time.
            Save();
        }

        /// <summary>Every change is written at once, so a later start sees it.</summary>
        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }

        internal static void Forget()
        {
            values = null;
            loadedFrom = null;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Debug
    {
        internal static readonly List<string> messages = new List<string>();

        public static void Log(object message) { Write("", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception e) { Write("Exception: ", e); }

        private static void Write(string prefix, object message)
        {
            string text = prefix + message;
            messages.Add(text);
            // Unlike Unity, every message is also kept in messages, and the console gets it only
            // when Host.Echo is set.
            if (Host.Echo) Console.WriteLine(text);
        }
    }

    /// <summary>Editor-only drawing: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    /// <summary>Reads the file its url names.</summary>
    public class WWW : CustomYieldInstruction
    {
        public readonly string url;
        public string text { get; }
        public string error { get; }
        public override bool keepWaiting { get { return false; } }

        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            try
            {
                text = File.ReadAllText(path);
            }
            catch (Exception e)
            {
                text = "";
                error = e.Message;
            }
        }
    }

    /// <summary>A call that reached the Android side.</summary>
    public sealed class AndroidCall
    {
        public string className;
        public string method;
        public object[] args;
        public override string ToString() { return className + "." + method + "(" + string.Join(", ", args) + ")"; }
    }

    /// <summary>No Java here: every call is recorded for the host; results are defaults.</summary>
    public class AndroidJavaObject : IDisposable
    {
        internal static readonly List<AndroidCall> calls = new List<AndroidCall>();
        public readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Record("<init>", args);
        }

        protected void Record(string method, object[] args)
        {
            calls.Add(new AndroidCall { className = className, method = method, args = args ?? new object[0] });
        }

        public void Call(string methodName, params object[] args) { Record(methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            Record(fieldName, null);
            // Asking for an AndroidJavaObject field gives a new object named class.field, so the
            // calls made on it are recorded under that name.
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
            return default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>The scripts name this namespace and call nothing in it.</summary>
    internal static class NamespaceHolder { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>A load happens at the end of the frame; the host's builder makes the scene.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }

        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Engine.pendingScene = sceneName;
            Engine.pendingOperations.Add(op);
            return op;
        }
    }
}
