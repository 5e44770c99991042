// Stand-in for the Unity engine's services and value types: Time, Debug, Application, PlayerPrefs, Screen, Input, Color, vectors, Sprite, Texture2D, Font, TextMesh and WWW.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double start, now;
        public static int frameCount { get; private set; }
        public static double timeAsDouble { get { return now; } }
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; private set; }
        internal static void Reset() { start = clock.Elapsed.TotalSeconds; now = 0; frameCount = 0; }
        internal static void Advance()
        {
            double t = clock.Elapsed.TotalSeconds - start;
            deltaTime = (float)(t - now);
            now = t;
            frameCount++;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Output.Line(message?.ToString()); }
        public static void LogWarning(object message) { Output.Line("Warning: " + message); }
        public static void LogError(object message) { Output.Line("Error: " + message); }
        public static void LogException(Exception e) { Output.Line("Exception: " + e); }
    }

    /// <summary>Where everything the program prints goes: standard output, and a copy for the host's callers.</summary>
    public static class Output
    {
        public static readonly List<string> Lines = new List<string>();
        public static bool Echo = true;
        public static void Line(string text)
        {
            lock (Lines) Lines.Add(text);
            if (Echo) Console.WriteLine(text);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The data folder can be replaced through the setter on persistentDataPath, unlike Unity,
        /// where that property is read-only; the getter creates whichever folder is current.
        /// </summary>
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".iptv-client");
        public static int targetFrameRate = 30;
        /// <summary>The data folder; the start sets it from its setting.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }
        public static bool QuitRequested { get; internal set; }
        /// <summary>
        /// Quit only raises QuitRequested for the host to poll, unlike Unity, where the player
        /// closes.
        /// </summary>
        public static void Quit() { QuitRequested = true; }
        /// <summary>
        /// OpenURL only prints the address, unlike Unity, which opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Output.Line("Open URL: " + url); }
    }

    /// <summary>Preferences kept in a file in the data folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Reload()
        {
            values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                : new Dictionary<string, JsonElement>();
        }
        /// <summary>
        /// Every set writes the whole file at once, and Save is empty, unlike Unity, which keeps
        /// changes in memory until Save or quit.
        /// </summary>
        static void Put(string key, object value)
        {
            values[key] = JsonSerializer.SerializeToElement(value);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
        public static void SetInt(string key, int value) { Put(key, value); }
        public static void SetFloat(string key, float value) { Put(key, value); }
        public static void SetString(string key, string value) { Put(key, value ?? ""); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (values.Remove(key)) File.WriteAllText(FilePath, JsonSerializer.Serialize(values)); }
        public static void DeleteAll() { values.Clear(); File.WriteAllText(FilePath, "{}"); }
        public static void Save() { }
    }

    public static class Mathf
    {
        public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
    }

    public struct Resolution { public int width; public int height; }

    public static class Screen
    {
        public static int width = 1100;
        public static int height = 650;
        public static bool fullScreen;
        public static int sleepTimeout;
        /// <summary>
        /// The display resolution is always 1920x1080 here, unlike Unity, which reports the real
        /// display, and SetResolution only stores the numbers.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete, UpArrow, DownArrow, RightArrow, LeftArrow,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt, F1, F2, F3, F4, F5,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    /// <summary>Keys come from the host: pressed keys are down and held for one frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        /// <summary>
        /// A pressed key counts as held only until the frame ends, so GetKey is true for one frame,
        /// unlike Unity, where it stays true until the key is released.
        /// </summary>
        public static void Press(params KeyCode[] keys) { foreach (var k in keys) { held.Add(k); down.Add(k); } }
        internal static void EndFrame() { held.Clear(); down.Clear(); }
        internal static void Reset() { EndFrame(); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }
        /// <summary>
        /// Colours compare exactly here, unlike Unity, whose == allows a tiny difference.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && c == this; }
        public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
        public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
        public static implicit operator Color32(Color c)
        {
            // Channels are not clamped to 0..1 before the byte cast, unlike Unity, which clamps
            // them first.
            return new Color32((byte)Math.Round(c.r * 255), (byte)Math.Round(c.g * 255), (byte)Math.Round(c.b * 255), (byte)Math.Round(c.a * 255));
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 one { get { return new Vector2(1, 1); } }
        /// <summary>
        /// Vectors compare exactly here, unlike Unity, whose == allows a tiny difference.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override bool Equals(object o) { return o is Vector2 v && v == this; }
        public override int GetHashCode() { return (x, y).GetHashCode(); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return (x, y, z).GetHashCode(); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Font : Object { }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// The rect and pivot are ignored.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = texture?.name }; }
    }

    /// <summary>An image kept as its PNG bytes; the size is read from the PNG header.</summary>
    public class Texture2D : Object
    {
        byte[] png;
        public int width { get; private set; }
        public int height { get; private set; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public bool LoadImage(byte[] data)
        {
            // Only PNG data is accepted and no pixels are decoded, unlike Unity, which also loads
            // JPG.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            png = data;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
        public void Apply(bool updateMipmaps = true) { }
        /// <summary>
        /// The loaded bytes come back unchanged, or an empty array if nothing was loaded, unlike
        /// Unity, which encodes the current pixels.
        /// </summary>
        public byte[] EncodeToPNG() { return png ?? new byte[0]; }
    }

    public class TextMesh : Component { public string text; }

    /// <summary>A real HTTP GET, done when the answer has come.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        volatile bool done;
        public string url { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return done; } }
        public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(8, 8) { name = url };
                if (bytes != null) t.LoadImage(bytes);
                return t;
            }
        }

        public WWW(string url)
        {
            this.url = url;
            System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    var response = await http.GetAsync(url);
                    bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; }
                done = true;
            });
        }
        public void Dispose() { }
    }
}

// The engine's video and networking namespaces: the code names them and uses nothing in them (a namespace exists only with a type).
namespace UnityEngine.Video { public class VideoPlayer : Behaviour { } }
namespace UnityEngine.Networking { public class UnityWebRequest { } }
