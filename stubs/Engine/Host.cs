// Stand-in for the engine's player: runs the frames and takes text commands in place of a screen, a mouse and a keyboard.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MaterialUI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Host
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public bool Quit { get { return Application.QuitRequested; } }

        public Host() { Application.QuitRequested = false; }

        /// <summary>Reads commands (one a line) until quit or the end of the input; returns the exit code.</summary>
        public int Run(TextReader input)
        {
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            while (!Quit)
            {
                if (lines.TryTake(out var line)) { Execute(line); continue; }
                if (lines.IsCompleted) break;
                Frame();
            }
            return 0;
        }

        /// <summary>One frame, paced to the target frame rate.</summary>
        public void Frame()
        {
            var started = DateTime.UtcNow;
            Scene.Frame();
            // A rate of zero or below is paced at 30 frames a second here, while Unity's default
            // of -1 leaves the rate to the platform, and a desktop player then runs as fast as it
            // can unless vSync limits it.
            int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
            var rest = TimeSpan.FromSeconds(1.0 / rate) - (DateTime.UtcNow - started);
            if (rest > TimeSpan.Zero) Thread.Sleep(rest);
        }

        public void Wait(float seconds)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            do Frame(); while (DateTime.UtcNow < end && !Quit);
        }

        /// <summary>Runs frames until the condition holds or the time is up; tells whether it held.</summary>
        public bool WaitUntil(Func<bool> condition, float seconds = 10f)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end || Quit) return false;
                Frame();
            }
            return true;
        }

        /// <summary>Runs one command and returns what it printed.</summary>
        public string Execute(string line)
        {
            Scene.UseContext();
            int from;
            lock (Output.Lines) from = Output.Lines.Count;
            try { Command(line.Trim()); }
            catch (Exception e) { Output.Line("Error: " + (e is TargetInvocationException t ? t.InnerException : e).Message); }
            lock (Output.Lines) return string.Join("\n", Output.Lines.Skip(from));
        }

        void Command(string line)
        {
            if (line == "" || line.StartsWith("#")) return;
            var parts = line.Split(new[] { ' ' }, 2);
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "show": Output.Line(Show()); break;
                case "quit": Application.Quit(); break;
                case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                case "key":
                    Input.Press(rest.Split('+').Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k.Trim(), true)).ToArray());
                    Frame();
                    break;
                case "set":
                    var set = rest.Split(new[] { ' ' }, 2);
                    SetValue(Resolve(set[0]), set.Length > 1 ? set[1] : "");
                    break;
                case "click":
                    var target = Resolve(rest);
                    // A click flips the toggle or fires onClick directly, even on an inactive or
                    // non-interactable control, while a real click in Unity reaches neither.
                    var toggle = target as Toggle ?? AsGameObject(target).GetComponent<Toggle>();
                    if (toggle != null) toggle.isOn = !toggle.isOn;
                    else AsGameObject(target).GetComponent<Button>().onClick.Invoke();
                    break;
                case "call": CallMethod(rest); break;
                case "pointer": Pointer(rest); break;
                case "dialog":
                    if (DialogManager.Current == null || !DialogManager.Current.Answer(rest)) Output.Line("Error: no dialog button " + rest);
                    break;
                case "prompt":
                    if (DialogManager.Current == null) Output.Line("Error: no open dialog");
                    else DialogManager.Current.Prompt(Arguments(rest));
                    break;
                default: Output.Line("Error: unknown command " + parts[0]); break;
            }
        }

        static string[] Arguments(string text)
        {
            return Regex.Matches(text, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
        }

        static void SetValue(object target, string value)
        {
            switch (target)
            {
                case InputField input: input.text = value; break;
                case Toggle toggle: toggle.isOn = value == "on" || value == "true" || value == "1"; break;
                case Dropdown dropdown: dropdown.value = int.Parse(value); break;
                case Slider slider: slider.value = float.Parse(value, CultureInfo.InvariantCulture); break;
                default: throw new ArgumentException("cannot set " + target);
            }
        }

        void CallMethod(string text)
        {
            var words = Arguments(text);
            int dot = words[0].LastIndexOf('.');
            var target = Resolve(words[0].Substring(0, dot));
            string name = words[0].Substring(dot + 1);
            var args = words.Skip(1).ToArray();
            var candidates = target is GameObject g ? g.components.Cast<object>() : new[] { target };
            foreach (var c in candidates)
            {
                var m = c.GetType().GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                if (m == null) continue;
                var values = m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                var result = m.Invoke(c, values);
                if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
                return;
            }
            throw new MissingMethodException(words[0]);
        }

        void Pointer(string text)
        {
            var words = text.Split(new[] { ' ' }, 2);
            var data = new PointerEventData(EventSystem.current);
            // Each handler on the named object gets the event, with no pointer position, while
            // Unity's event system picks the target by raycast and passes events up to parent
            // objects.
            foreach (var c in AsGameObject(Resolve(words[1])).components.ToList())
                switch (words[0])
                {
                    case "enter": (c as IPointerEnterHandler)?.OnPointerEnter(data); break;
                    case "exit": (c as IPointerExitHandler)?.OnPointerExit(data); break;
                    case "down": (c as IPointerDownHandler)?.OnPointerDown(data); break;
                    case "up": (c as IPointerUpHandler)?.OnPointerUp(data); break;
                }
        }

        static GameObject AsGameObject(object o) { return o as GameObject ?? ((Component)o).gameObject; }

        /// <summary>
        /// Finds what an address names: Component.field[i]..., a component type (the one in the scene),
        /// Type#n (the n-th active one) or a GameObject name.
        /// </summary>
        public object Resolve(string address)
        {
            var parts = address.Split('.');
            object current = null;
            var nth = Regex.Match(parts[0], @"^(\w+)#(\d+)$");
            if (nth.Success)
                current = Scene.AllComponents().Where(c => c.GetType().Name == nth.Groups[1].Value && c.gameObject.activeInHierarchy)
                    .ElementAtOrDefault(int.Parse(nth.Groups[2].Value));
            else
            {
                var ofType = Scene.AllComponents().Where(c => c.GetType().Name == parts[0]).ToList();
                current = ofType.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? ofType.FirstOrDefault();
                if (current == null)
                    current = (object)GameObject.Find(address) ?? Scene.Objects.FirstOrDefault(o => o.name == address);
                if (current is GameObject) return current;
            }
            if (current == null) throw new ArgumentException("nothing at " + address);
            foreach (var part in parts.Skip(1))
            {
                var m = Regex.Match(part, @"^(\w+)(?:\[(\d+)\])?$");
                var field = Scene.FindField(current.GetType(), m.Groups[1].Value);
                current = field.GetValue(current);
                if (m.Groups[2].Success) current = ((IList)current)[int.Parse(m.Groups[2].Value)];
            }
            return current;
        }

        public T Get<T>(string address) { return (T)Resolve(address); }

        static string Address(GameObject g) { return g.address ?? g.name; }

        /// <summary>What a user would see: active panels, texts, controls, players, list rows, the dialog and the new toasts.</summary>
        public string Show()
        {
            var s = new StringBuilder();
            var objects = Scene.Tree().Where(g => g.activeInHierarchy).ToList();
            var scene = objects.Where(g => !g.isClone && g.address != null).ToList();
            s.AppendLine("panels: " + string.Join(", ", scene.Where(g => g.components.Count == 1).Select(Address)));
            foreach (var g in scene)
                foreach (var c in g.components)
                    switch (c)
                    {
                        case Text t when t.text != "": s.AppendLine("text " + Address(g) + ": " + t.text); break;
                        case InputField i:
                            bool focused = EventSystem.current != null && EventSystem.current.currentSelectedGameObject == g;
                            s.AppendLine("input " + Address(g) + (focused ? " (focused)" : "") + ": " + i.text); break;
                        case Toggle t: s.AppendLine("toggle " + Address(g) + ": " + (t.isOn ? "on" : "off")); break;
                        case Dropdown d: s.AppendLine("dropdown " + Address(g) + ": " + d.value); break;
                        case Slider sl: s.AppendLine("slider " + Address(g) + ": " + sl.value.ToString(CultureInfo.InvariantCulture)); break;
                        case UMP.UniversalMediaPlayer p when !string.IsNullOrEmpty(p.Path):
                            s.AppendLine("player " + Address(g) + ": " + p.State + " " + p.Path + " " + p.Time + "/" + p.Length + " ms" + (p.SpuTrack != null ? " subtitle " + p.SpuTrack : "") + (p.AudioTrack != null ? " audio " + p.AudioTrack : "")); break;
                    }
            var counts = new Dictionary<string, int>();
            foreach (var g in objects.Where(o => o.isClone && (o.transform.parent == null || !o.transform.parent.gameObject.isClone)))
            {
                var row = g.components.FirstOrDefault(c => c.GetType().Assembly != typeof(Host).Assembly);
                if (row == null) continue;
                string type = row.GetType().Name;
                counts[type] = counts.TryGetValue(type, out int n) ? n + 1 : 1;
                var texts = g.GetComponentsInChildren<Text>().Where(t => t.text != "").Select(t => t.text);
                s.AppendLine("row " + type + "#" + (counts[type] - 1) + ": " + string.Join(" | ", texts));
            }
            if (DialogManager.Current != null) s.AppendLine(DialogManager.Current.ToString());
            foreach (var toast in ToastManager.Shown) s.AppendLine("toast: " + toast);
            ToastManager.Shown.Clear();
            return s.ToString().TrimEnd();
        }
    }
}
