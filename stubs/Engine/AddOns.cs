// Stand-ins for the engine add-ons the program uses: MaterialUI dialogs and toasts, the UMP video player, ArabicSupport, the OneP infinity scroll view and samples, and EasyTween.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using UnityEngine;
using UnityEngine.Events;

namespace MaterialUI
{
    public enum MaterialIconEnum { EXIT_TO_APP, MOVIE, QUESTION_ANSWER, SETTINGS, ERROR, INFO, CHECK, DELETE, WARNING }

    public class ImageData { public string name; }

    public static class MaterialIconHelper
    {
        public static ImageData GetIcon(MaterialIconEnum icon) { return new ImageData { name = icon.ToString() }; }
    }

    /// <summary>An open dialog: its texts, buttons and prompt fields. Closing destroys it.</summary>
    public class DialogAlert : MonoBehaviour
    {
        public string title;
        public string body;
        public readonly List<string> fields = new List<string>();
        internal readonly List<(string text, Action<string[]> action)> buttons = new List<(string, Action<string[]>)>();

        public IEnumerable<string> ButtonTexts { get { return buttons.Select(b => b.text); } }

        public override string ToString()
        {
            return "Dialog: " + title + " | " + body + (fields.Count > 0 ? " | fields: " + string.Join(", ", fields) : "")
                + " | buttons: " + string.Join(", ", buttons.Select(b => b.text));
        }

        /// <summary>Presses the button with this text (any case), with the prompt's values.</summary>
        public bool Answer(string buttonText, params string[] values)
        {
            var button = buttons.FirstOrDefault(b => string.Equals(b.text, buttonText, StringComparison.OrdinalIgnoreCase));
            if (button.text == null) return false;
            DialogManager.open.Remove(this);
            Destroy(gameObject);
            button.action?.Invoke(values);
            return true;
        }

        /// <summary>Fills the prompt's fields and presses its first (affirmative) button.</summary>
        public void Prompt(params string[] values)
        {
            var padded = values.Concat(Enumerable.Repeat("", 3)).Take(Math.Max(fields.Count, 1)).ToArray();
            Answer(buttons[0].text, padded);
        }
    }

    public static class DialogManager
    {
        internal static readonly List<DialogAlert> open = new List<DialogAlert>();

        /// <summary>The dialog on top, if one is open.</summary>
        public static DialogAlert Current
        {
            get { open.RemoveAll(d => !d); return open.LastOrDefault(); }
        }

        static DialogAlert Open(string title, string body, string[] fields, params (string, Action<string[]>)[] buttons)
        {
            var alert = new GameObject("Dialog").AddComponent<DialogAlert>();
            alert.title = title;
            alert.body = body;
            alert.fields.AddRange(fields);
            foreach (var b in buttons) if (b.Item1 != null) alert.buttons.Add(b);
            open.Add(alert);
            Output.Line(alert.ToString());
            return alert;
        }

        /// <summary>
        /// The icon is ignored here and the dialog is only printed and kept in open, whereas
        /// MaterialUI draws an on-screen dialog.
        /// </summary>
        public static DialogAlert ShowAlert(string bodyText, Action onAffirmativeButtonClicked, string affirmativeButtonText, string titleText,
            ImageData icon, Action onDismissiveButtonClicked, string dismissiveButtonText)
        {
            return Open(titleText, bodyText, new string[0], (affirmativeButtonText, v => onAffirmativeButtonClicked?.Invoke()),
                (dismissiveButtonText, v => onDismissiveButtonClicked?.Invoke()));
        }

        public static DialogAlert ShowPrompt(string firstFieldName, Action<string> onAffirmativeButtonClicked, string affirmativeButtonText,
            string titleText, ImageData icon, Action onDismissiveButtonClicked, string dismissiveButtonText)
        {
            return Open(titleText, "", new[] { firstFieldName }, (affirmativeButtonText, v => onAffirmativeButtonClicked?.Invoke(v[0])),
                (dismissiveButtonText, v => onDismissiveButtonClicked?.Invoke()));
        }

        public static DialogAlert ShowPrompt(string firstFieldName, string secondFieldName, Action<string, string> onAffirmativeButtonClicked,
            string affirmativeButtonText, string titleText, ImageData icon, Action onDismissiveButtonClicked, string dismissiveButtonText)
        {
            return Open(titleText, "", new[] { firstFieldName, secondFieldName }, (affirmativeButtonText, v => onAffirmativeButtonClicked?.Invoke(v[0], v[1])),
                (dismissiveButtonText, v => onDismissiveButtonClicked?.Invoke()));
        }

        public static DialogAlert ShowPrompt(string firstFieldName, string secondFieldName, string thirdFieldName, Action<string, string, string> onAffirmativeButtonClicked,
            string affirmativeButtonText, string titleText, ImageData icon, Action onDismissiveButtonClicked, string dismissiveButtonText)
        {
            return Open(titleText, "", new[] { firstFieldName, secondFieldName, thirdFieldName },
                (affirmativeButtonText, v => onAffirmativeButtonClicked?.Invoke(v[0], v[1], v[2])), (dismissiveButtonText, v => onDismissiveButtonClicked?.Invoke()));
        }
    }

    public static class ToastManager
    {
        /// <summary>Toasts shown since the host last read them.</summary>
        public static readonly List<string> Shown = new List<string>();

        /// <summary>
        /// This stub records and prints the text and ignores duration, colours, font size and
        /// parent; MaterialUI shows an on-screen toast that fades after the duration.
        /// </summary>
        public static void Show(string content, float duration, Color panelColor, Color textColor, int fontSize, Transform parent = null)
        {
            Shown.Add(content);
            Output.Line("Toast: " + content);
        }
    }
}

namespace UMP
{
    public class MediaTrackInfo
    {
        public int Id { get; private set; }
        public string Name { get; private set; }
        public MediaTrackInfo(int id, string name) { Id = id; Name = name; }
        public override string ToString() { return Name; }
    }

    /// <summary>
    /// A video player without video: Play asks for the path over HTTP and reads the small media descriptor the
    /// provider stand-in answers with (length in ms, audio and subtitle track names); time runs while playing.
    /// </summary>
    public class UniversalMediaPlayer : MonoBehaviour
    {
        static readonly HttpClient http = new HttpClient();
        public int intCounter, MS1intCounter, MS2intCounter, MS3intCounter, MS4intCounter;
        string loadedPath;
        int version;
        double time;
        readonly UnityEvent playing = new UnityEvent();
        readonly UnityEvent error = new UnityEvent();
        readonly UnityEvent<long> timeChanged = new UnityEvent<long>();

        public string Path { get; set; }
        /// <summary>stopped, opening, playing, paused, ended or error.</summary>
        public string State { get; private set; } = "stopped";
        public bool IsPlaying { get { return State == "playing"; } }
        public long Length { get; private set; }
        public long Time
        {
            get { return (long)time; }
            set { time = Math.Max(0, Length > 0 ? Math.Min(value, Length) : value); }
        }
        public MediaTrackInfo[] AudioTracks { get; private set; } = new MediaTrackInfo[0];
        public MediaTrackInfo[] SpuTracks { get; private set; } = new MediaTrackInfo[0];
        public MediaTrackInfo AudioTrack { get; set; }
        public MediaTrackInfo SpuTrack { get; set; }

        public void AddPlayingEvent(UnityAction action) { playing.AddListener(action); }
        public void AddEncounteredErrorEvent(UnityAction action) { error.AddListener(action); }
        public void AddTimeChangedEvent(UnityAction<long> action) { timeChanged.AddListener(action); }

        /// <summary>
        /// Unlike UMP, which opens the path in its native player and decodes video, this stub
        /// fetches the path over HTTP and reads only a text descriptor, producing no frames.
        /// </summary>
        public void Play()
        {
            if (string.IsNullOrEmpty(Path)) return;
            if (State == "paused" && loadedPath == Path)
            {
                State = "playing";
                playing.Invoke();
                return;
            }
            loadedPath = Path;
            State = "opening";
            Length = 0;
            time = 0;
            Load(Path, ++version);
        }

        async void Load(string path, int request)
        {
            string descriptor = null;
            try
            {
                var response = await http.GetAsync(path);
                if (response.IsSuccessStatusCode) descriptor = await response.Content.ReadAsStringAsync();
            }
            catch (Exception) { }
            if (request != version) return;
            if (descriptor == null || !descriptor.StartsWith("MEDIA"))
            {
                State = "error";
                error.Invoke();
                return;
            }
            var values = descriptor.Split('\n').Select(l => l.Trim().Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
            Length = values.TryGetValue("length", out var length) ? long.Parse(length) : 0;
            AudioTracks = Tracks(values, "audio");
            SpuTracks = Tracks(values, "subtitle");
            AudioTrack = AudioTracks.FirstOrDefault();
            SpuTrack = SpuTracks.FirstOrDefault();
            State = "playing";
            playing.Invoke();
        }

        static MediaTrackInfo[] Tracks(Dictionary<string, string> values, string key)
        {
            if (!values.TryGetValue(key, out var names) || names == "") return new MediaTrackInfo[0];
            return names.Split('|').Select((n, i) => new MediaTrackInfo(i, n)).ToArray();
        }

        public void Pause() { if (State == "playing") State = "paused"; }

        public void Stop()
        {
            version++;
            if (State != "stopped") State = "stopped";
            time = 0;
        }

        void Update()
        {
            if (State != "playing") return;
            time += UnityEngine.Time.deltaTime * 1000.0;
            if (Length > 0 && time >= Length) { time = Length; State = "ended"; }
            timeChanged.Invoke(Time);
        }
    }
}

namespace ArabicSupport
{
    /// <summary>Plain stand-in: runs of Arabic letters come back in right-to-left display order; other text is unchanged.</summary>
    public static class ArabicFixer
    {
        static bool Arabic(char c) { return (c >= '\u0600' && c <= '\u06FF') || (c >= '\u0750' && c <= '\u077F') || (c >= '\uFB50' && c <= '\uFEFF'); }

        public static string Fix(string text) { return Fix(text, false, false); }
        /// <summary>
        /// showTashkeel is ignored and Arabic runs are only reversed, never joined into the
        /// connected presentation forms the ArabicSupport fixer produces.
        /// </summary>
        public static string Fix(string text, bool showTashkeel, bool useHinduNumbers)
        {
            if (string.IsNullOrEmpty(text) || !text.Any(Arabic)) return text;
            var result = new StringBuilder();
            int i = 0;
            while (i < text.Length)
            {
                if (!Arabic(text[i])) { result.Append(useHinduNumbers && char.IsDigit(text[i]) ? (char)('\u0660' + text[i] - '0') : text[i]); i++; continue; }
                int end = i;
                while (end + 1 < text.Length && (Arabic(text[end + 1]) || (text[end + 1] == ' ' && end + 2 < text.Length && Arabic(text[end + 2])))) end++;
                result.Append(text.Substring(i, end - i + 1).Reverse().ToArray());
                i = end + 1;
            }
            return result.ToString();
        }
    }
}

namespace OneP.InfinityScrollView
{
    public class InfinityBaseItem : MonoBehaviour
    {
        public int Index { get; private set; }
        public virtual void Reload(InfinityScrollView infinity, int index) { Index = index; }
    }

    /// <summary>A list view: Setup makes one copy of the row prefab per row under it and loads each.</summary>
    public class InfinityScrollView : MonoBehaviour
    {
        public GameObject rowPrefab;
        readonly List<InfinityBaseItem> rows = new List<InfinityBaseItem>();

        /// <summary>
        /// Makes one row object per item, whereas the OneP view keeps only enough rows to fill the
        /// visible area and reuses them while scrolling.
        /// </summary>
        public void Setup(int count)
        {
            foreach (var row in rows) Destroy(row.gameObject);
            rows.Clear();
            for (int i = 0; i < count; i++) rows.Add(Instantiate(rowPrefab, transform).GetComponent<InfinityBaseItem>());
            InternalReload();
        }

        public void InternalReload()
        {
            for (int i = 0; i < rows.Count; i++) rows[i].Reload(this, i);
        }
    }
}

namespace OneP.Samples
{
    public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T current;
        public static T Instance { get { if (!current) current = FindObjectOfType<T>(); return current; } }
        public static T instance { get { return Instance; } }
    }

    public class Sample1 : SingletonMono<Sample1> { public void OnClickItem(int index) { Debug.Log("Sample1: item " + index + " clicked"); } }
    public class Sample2 : SingletonMono<Sample2> { public void OnClickItem(int index) { Debug.Log("Sample2: item " + index + " clicked"); } }
    public class Sample3 : SingletonMono<Sample3> { public void OnClickSkipItem(string skipName) { Debug.Log("Sample3: " + skipName + " clicked"); } }
}

/// <summary>Opens or closes its target: here that is activating or deactivating it.</summary>
public class EasyTween : MonoBehaviour
{
    public GameObject target;
    /// <summary>
    /// Toggles activation at once, where EasyTween plays an open or close animation.
    /// </summary>
    public void OpenCloseObjectAnimation() { if (target) target.SetActive(!target.activeSelf); }
}
