// Stands in for UnityEngine.Application, Time, Screen, SystemInfo, Debug and the scene manager (UnityEngine.SceneManagement).
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13,
        LinuxEditor = 16, WebGLPlayer = 17, WP8Player = 18, WSAPlayerX86 = 19, WSAPlayerX64 = 20, WSAPlayerARM = 21
    }
    public enum SystemLanguage { English = 10, Portuguese = 28, Spanish = 34, Unknown = 42 }

    public static class Application
    {
        static RuntimePlatform? platformSet;
        /// <summary>
        /// Read-only in Unity; here it can be set, and otherwise comes from the PLATFORM setting or
        /// the host OS.
        /// </summary>
        public static RuntimePlatform platform
        {
            get { return platformSet ?? PlatformSetting() ?? (OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer); }
            set { platformSet = value; }
        }
        internal static void ResetPlatform() => platformSet = null;
        /// The setting PLATFORM (e.g. Android) runs the game as that device.
        static RuntimePlatform? PlatformSetting() =>
            Enum.TryParse(Environment.GetEnvironmentVariable("PLATFORM"), true, out RuntimePlatform p) ? p : (RuntimePlatform?)null;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static bool isEditor => false;
        public static bool isPlaying => true;

        /// From the OS culture: LANG (or the current culture) pt -> Portuguese, es -> Spanish, else English.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LC_ALL");
                if (string.IsNullOrEmpty(lang)) lang = Environment.GetEnvironmentVariable("LANG");
                if (string.IsNullOrEmpty(lang) || lang == "C" || lang.StartsWith("C.") || lang == "POSIX") lang = CultureInfo.CurrentUICulture.Name;
                lang = lang.ToLowerInvariant();
                if (lang.StartsWith("pt")) return SystemLanguage.Portuguese;
                if (lang.StartsWith("es")) return SystemLanguage.Spanish;
                return SystemLanguage.English;
            }
        }

        /// <summary>
        /// Nothing is opened or written: both calls only print a line, whereas Unity opens the link
        /// or saves an image file.
        /// </summary>
        public static void OpenURL(string url) => Engine.Print("OpenURL: " + url);
        public static void CaptureScreenshot(string filename) => Engine.Print("Screenshot: " + filename);
        public static void CaptureScreenshot(string filename, int superSize) => CaptureScreenshot(filename);
        public static void LoadLevel(string name) => Engine.LoadScene(name);
        public static void Quit() => Engine.QuitRequested = true;
        public static string loadedLevelName => Engine.activeScene;
        public static string persistentDataPath => System.IO.Path.GetTempPath();
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Advances only in Time.Advance steps, unlike Unity, where it reads the real clock.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt; unscaledTime += dt;
            deltaTime = dt * timeScale; time += deltaTime;
        }
        internal static void ResetClock() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0; frameCount = 0; timeScale = 1; fixedDeltaTime = 0.02f; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi => 96;
        public static int sleepTimeout { get; set; }
        public static bool fullScreen { get; set; }
    }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class SystemInfo
    {
        /// Stable per machine: a hash of the machine name and user.
        public static string deviceUniqueIdentifier
        {
            get
            {
                // A DEVICE_ID setting is returned as it is; otherwise /etc/machine-id, where
                // readable, is also hashed in, and the SHA-1 comes back as lowercase hex.
                string id = Environment.GetEnvironmentVariable("DEVICE_ID");
                if (!string.IsNullOrEmpty(id)) return id;
                string seed = Environment.MachineName + "/" + Environment.UserName;
                try { if (System.IO.File.Exists("/etc/machine-id")) seed += "/" + System.IO.File.ReadAllText("/etc/machine-id").Trim(); } catch (Exception) { }
                var h = SHA1.HashData(Encoding.UTF8.GetBytes(seed));
                return Convert.ToHexString(h).ToLowerInvariant();
            }
        }
        public static string deviceModel => "PC";
        public static string operatingSystem => Environment.OSVersion.ToString();
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("Log: " + message);
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Engine.Print("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Engine.Print("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception ex) => Engine.LogException(ex);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded => true;
    }
    public enum LoadSceneMode { Single = 0, Additive = 1 }
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        /// <summary>
        /// The mode is ignored, so Additive goes the same way as Single, whereas Unity keeps
        /// already loaded scenes for Additive.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.LoadScene(sceneName);
    }
}
