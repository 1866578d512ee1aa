// Stand-in for Unity's engine (UnityEngine): application, device, input, settings, logging, WWW and the
// attributes that src/ uses. The player sets the device's input; WWW is a real HTTP GET.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, WindowsEditor, Android }

    public enum SystemLanguage { English, French, German, Italian, Portuguese, Russian, Spanish, Turkish, Unknown }

    public class AsyncOperation
    {
        public float progress;
    }

    public static class Application
    {
        /// <summary>
        /// A settable field that stays Android unless changed, unlike Unity, where platform is
        /// read-only and reports the player it runs on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        /// <summary>The last address opened, and whether the game asked to quit.</summary>
        public static string openedURL;
        public static bool quitRequested;

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "it": return SystemLanguage.Italian;
                    case "pt": return SystemLanguage.Portuguese;
                    case "ru": return SystemLanguage.Russian;
                    case "es": return SystemLanguage.Spanish;
                    case "tr": return SystemLanguage.Turkish;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static void OpenURL(string url)
        {
            // Only records and prints the address, unlike Unity, which opens it in the browser.
            openedURL = url;
            Console.WriteLine("open " + url);
        }

        public static void Quit()
        {
            quitRequested = true;
            Console.WriteLine("quit");
        }

        /// <summary>Switches at the end of this frame.</summary>
        public static void LoadLevel(string name) { Engine.RequestLoad(name, 0, null); }

        public static void LoadLevel(int index) { LoadLevel(index == 0 ? "main" : index.ToString()); }

        /// <summary>Loads in the background: done at the next frame, which switches the scene at its end.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation async = new AsyncOperation();
            Engine.RequestLoad(name, 1, async);
            return async;
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step that code may set, unlike Unity, where deltaTime is read-only and measured
        /// each frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { Space }

    public static class Input
    {
        public static readonly List<Touch> touches = new List<Touch>();
        public static Vector3 acceleration;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this run, unlike Unity's PlayerPrefs, which are saved on
        /// the device.
        /// </summary>
        static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>(StringComparer.Ordinal);
        public static int GetInt(string key, int defaultValue = 0) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
        public static IEnumerable<KeyValuePair<string, int>> All { get { return ints; } }
    }

    public static class QualitySettings
    {
        static int level;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
    }

    public static class SystemInfo
    {
        /// <summary>A stable id of this machine.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>A GET of the address, done when made (the yield that waits for it resumes on the next frame).</summary>
    public class WWW
    {
        public string text { get; private set; } = "";
        public string error { get; private set; }
        byte[] bytes = new byte[0];

        /// <summary>
        /// Blocks in the constructor until the response or the 5-second timeout, unlike Unity's
        /// WWW, which downloads in the background.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                // The usual proxy setting points the fixed addresses in src at a server on this machine.
                string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
                HttpClientHandler handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
                if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
                using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(5) })
                using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
                {
                    bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    text = Encoding.UTF8.GetString(bytes);
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>Width and height from the PNG header; 0 x 0 for anything else.</summary>
        public Texture2D texture
        {
            get
            {
                // Only the size is read and no pixels are decoded, unlike Unity, which loads the
                // image itself.
                bool png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
                return png ? new Texture2D(BigEndian(16), BigEndian(20)) : new Texture2D(0, 0);
            }
        }

        int BigEndian(int at) { return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    public class ExecuteInEditMode : Attribute { }
}
