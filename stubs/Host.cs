// Stand-in for the Unity player's host: reads one command a line from the input and runs the
// frames (shared/engine.md, "The host's part"). `show` stands in for the screen.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Runs the commands until the input ends or a quit goes through.
        /// </summary>
        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (line.Trim() != "" && !Command(line.TrimEnd('\r'), output)) return;
            }
        }

        /// <summary>
        /// Runs one command; false once the program has ended.
        /// </summary>
        public static bool Command(string line, TextWriter output)
        {
            string[] words = line.TrimStart().Split(new[] { ' ' }, 2);
            string rest = words.Length > 1 ? words[1] : "";
            string[] args = rest.Trim().Split(' ');
            int eq = rest.IndexOf(" =");
            string path = (eq < 0 ? rest : rest.Substring(0, eq)).Trim();
            string value = eq < 0 ? "" : rest.Substring(eq + (rest.Length > eq + 2 && rest[eq + 2] == ' ' ? 3 : 2)).Replace("\\n", "\n");
            EventSystem es = EventSystem.current;
            switch (words[0])
            {
                case "mouse":
                    return Engine.Frame(() => Input.mousePosition = new Vector3(float.Parse(args[0]), float.Parse(args[1]), 0));
                case "press":
                    return Engine.Frame(() => Input.Press(int.Parse(args[0])));
                case "release":
                    return Engine.Frame(() => Input.Release(int.Parse(args[0])));
                case "key":
                    KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), args[0]);
                    bool running = Engine.Frame(() => Input.Press(key));
                    Input.Release(key);
                    return running;
                case "hold":
                    return Engine.Frame(() => Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), args[0])));
                case "free":
                    return Engine.Frame(() => Input.Release((KeyCode)Enum.Parse(typeof(KeyCode), args[0])));
                case "click":
                    return Engine.Frame(() =>
                    {
                        GameObject go = Find(path);
                        es.SetSelectedGameObject(go);
                        // onClick is invoked directly, skipping the active and interactable checks
                        // that Unity's Button makes before it reacts to a click.
                        go.GetComponent<Button>()?.onClick.Invoke();
                        Toggle toggle = go.GetComponent<Toggle>();
                        // A toggle in a group is never switched off by a click here, whereas Unity
                        // switches it off when the group allows switching off.
                        if (toggle != null && !(toggle.isOn && toggle.group)) toggle.isOn = !toggle.isOn;
                    });
                case "type":
                    return Engine.Frame(() =>
                    {
                        GameObject go = Find(path);
                        es.SetSelectedGameObject(go);
                        InputField field = go.GetComponent<InputField>();
                        field.text = value;
                        field.caretPosition = value.Length;
                    });
                case "deselect":
                    return Engine.Frame(() => es.SetSelectedGameObject(null));
                case "set":
                    return Engine.Frame(() =>
                    {
                        GameObject go = Find(path);
                        Slider slider = go.GetComponent<Slider>();
                        if (slider != null) slider.value = float.Parse(value);
                        else go.GetComponent<Dropdown>().value = int.Parse(value);
                    });
                case "frames":
                    for (int i = 0; i < int.Parse(args[0]); i++)
                        if (!Engine.Frame()) return false;
                    return true;
                case "wait":
                    return Command("frames " + Math.Max(1, (int)Math.Ceiling(float.Parse(args[0]) * 60)), output);
                case "screen":
                    return Engine.Frame(() =>
                    {
                        Screen.width = int.Parse(args[0]);
                        Screen.height = int.Parse(args[1]);
                    });
                case "show":
                    return Engine.Frame(() =>
                    {
                        var sb = new StringBuilder();
                        foreach (GameObject root in path == "" ? Engine.roots.ToList() : new[] { Find(path) }.ToList())
                            Show(root, 0, sb);
                        output.Write(sb.ToString());
                        output.Flush();
                    });
                case "quit":
                    return Engine.Frame(Application.Quit);
                default:
                    throw new ArgumentException("unknown command: " + line);
            }
        }

        /// <summary>
        /// Names from a root joined by '/'; each step takes the first active child of that name,
        /// else the first; #N is the child at sibling index N.
        /// </summary>
        public static GameObject Find(string path)
        {
            GameObject[] level = Engine.roots.ToArray();
            GameObject found = null;
            foreach (string step in path.Split('/'))
            {
                found = step.StartsWith("#") ? level[int.Parse(step.Substring(1))]
                    : level.Where(g => g.name == step).OrderBy(g => g.activeSelf ? 0 : 1).FirstOrDefault();
                if (found == null) throw new ArgumentException("no object at " + path);
                level = found.transform.children.Select(t => t.gameObject).ToArray();
            }
            return found;
        }

        static void Show(GameObject go, int depth, StringBuilder sb)
        {
            if (!go.activeSelf) return;
            var rt = (RectTransform)go.transform;
            sb.Append(new string(' ', depth * 2)).Append(go.name);
            if (go.tag != "Untagged") sb.Append(" [").Append(go.tag).Append(']');
            if (rt.anchoredPosition != Vector2.zero || rt.sizeDelta != Vector2.zero) sb.Append(" pos=").Append(rt.anchoredPosition).Append(" size=").Append(rt.sizeDelta);
            Text text = go.GetComponent<Text>();
            InputField field = go.GetComponent<InputField>();
            if (text != null || field != null) sb.Append(" text=\"").Append((field != null ? field.text : text.text).Replace("\n", "\\n")).Append('"');
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null) sb.Append(toggle.isOn ? " on" : " off");
            Slider slider = go.GetComponent<Slider>();
            Dropdown dropdown = go.GetComponent<Dropdown>();
            if (slider != null || dropdown != null) sb.Append(" value=").Append(slider != null ? slider.value : dropdown.value);
            Graphic graphic = go.GetComponent<Graphic>();
            if (graphic != null) sb.Append(" color=").Append(graphic.color).Append(graphic.enabled ? "" : " hidden");
            sb.Append('\n');
            foreach (Transform child in go.transform.children) Show(child.gameObject, depth + 1, sb);
        }
    }
}
