// Stand-in for the person at the screen: the headless player's typed commands (click, drag, type, wait, show, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Headless
{
    public static class Commands
    {
        const int DragFrames = 5; // a 1/6-s drag: PlayDogManger.OnGUI tests a swipe every 0.1 s of dragging, so it switches once

        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            while ((line = input.ReadLine()) != null && Execute(line, output)) { }
            Player.Quit();
        }

        public static bool Execute(string line, TextWriter output)
        {
            line = line.Trim();
            if (line.Length == 0 || line[0] == '#') return true;
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            GameObject a, b;
            string[] two;
            switch (command)
            {
                case "quit":
                    return false;
                case "wait":
                    float seconds;
                    if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Player.Wait(seconds);
                    else output.WriteLine("wait: not a number: " + rest);
                    break;
                case "show":
                    if (rest.Length == 0)
                        foreach (GameObject root in Player.Roots) Show(root, 0, output);
                    else if ((a = Live(command, rest, output)) != null) Show(a, 0, output);
                    break;
                case "click":
                    if ((a = Live(command, rest, output)) != null) Click(a);
                    break;
                case "drag":
                    two = Split(rest);
                    if ((a = Live(command, two[0], output)) != null && (b = Live(command, two[1], output)) != null) Drag(a, b);
                    break;
                case "type":
                    two = Split(rest);
                    if ((a = Live(command, two[0], output)) == null) break;
                    InputField field;
                    if (!a.TryGetComponent(out field)) output.WriteLine("type: no input field on " + two[0]);
                    else { field.text = two[1]; Player.Frame(); }
                    break;
                default:
                    output.WriteLine("unknown command: " + command);
                    break;
            }
            return true;
        }

        static GameObject Live(string command, string path, TextWriter output)
        {
            GameObject go = path.Length == 0 ? null : Player.Walk(Player.Roots, path, true);
            if (go != null) return go;
            output.WriteLine(command + ": no active object " + path);
            return null;
        }

        // "PATH REST": names may hold spaces, so the path ends at the first space where the left part names an object.
        static string[] Split(string rest)
        {
            for (int i = rest.IndexOf(' '); i > 0; i = rest.IndexOf(' ', i + 1))
                if (Player.Find(rest.Substring(0, i)) != null) return new[] { rest.Substring(0, i), rest.Substring(i + 1).Trim() };
            int j = rest.IndexOf(' ');
            return j < 0 ? new[] { rest, "" } : new[] { rest.Substring(0, j), rest.Substring(j + 1).Trim() };
        }

        // ---- show: one line per active object, two spaces a depth ----

        static void Show(GameObject go, int depth, TextWriter output)
        {
            if (!go.activeSelf) return;
            StringBuilder line = new StringBuilder(new string(' ', 2 * depth)).Append(go.name);
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Text) line.Append(" \"").Append(OneLine(((Text)c).text)).Append('"');
                if (c is Image && ((Image)c).fillAmount != 1) line.Append(" fill=").Append(((Image)c).fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                if (c is Slider) line.Append(" value=").Append(Number(((Slider)c).value)).Append('/').Append(Number(((Slider)c).maxValue));
                if (c is Button && !((Button)c).interactable) line.Append(" [off]");
                if (c is InputField) line.Append(" text=\"").Append(OneLine(((InputField)c).text)).Append('"');
            }
            output.WriteLine(line);
            foreach (Transform child in go.transform) Show(child.gameObject, depth + 1, output);
        }

        static string OneLine(string s) { return s == null ? "" : s.Replace("\r", "").Replace("\n", "\\n"); }
        static string Number(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

        // ---- the pointer: a tap is press (one frame), release (one frame), then one frame to settle ----

        static void Click(GameObject go)
        {
            PointerEventData e = Press(go);
            Player.Frame();
            Player.PointerDown = Player.PointerHeld = false;
            Player.PointerUp = true;
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(e));
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(e));
            Lift();
        }

        // Press on the first object, move over a few frames (the last one over the second object),
        // then release: pointer-up, drop, end-drag, in Unity's order.
        static void Drag(GameObject from, GameObject to)
        {
            PointerEventData e = Press(from);
            Player.Frame();
            Player.PointerDown = false;
            GameObject dragged = Target<IDragHandler>(from);
            e.pointerDrag = dragged;
            e.dragging = true;
            // Unlike Unity's input module, no initialize-potential-drag message is sent and no
            // drag threshold is checked: begin-drag always follows the press frame.
            Call<IBeginDragHandler>(dragged, h => h.OnBeginDrag(e));
            Vector3 start = from.transform.position, end = to.transform.position;
            for (int i = 1; i <= DragFrames; i++)
            {
                Vector3 p = start + (end - start) * ((float)i / DragFrames);
                if (i == DragFrames) Over(e, to, p);
                e.delta = p - Player.PointerPosition;
                e.position = p;
                Player.PointerPosition = p;
                Call<IDragHandler>(dragged, h => h.OnDrag(e));
                Player.Frame();
            }
            Player.PointerHeld = false;
            Player.PointerUp = true;
            Send<IPointerUpHandler>(from, h => h.OnPointerUp(e));
            if (dragged != null) Send<IDropHandler>(to, h => h.OnDrop(e));
            Call<IEndDragHandler>(dragged, h => h.OnEndDrag(e));
            Lift();
        }

        static PointerEventData Press(GameObject go)
        {
            Vector3 p = go.transform.position;
            PointerEventData e = new PointerEventData(EventSystem.current) { pressPosition = p, clickCount = 1 };
            Over(e, go, p);
            e.pointerPressRaycast = e.pointerCurrentRaycast;
            e.position = p;
            Player.PointerPosition = p;
            Player.PointerDown = Player.PointerHeld = true;
            // When no pointer-down handler is found, Unity's input module takes the nearest click
            // handler as pointerPress; here pointerPress stays null then.
            e.pointerPress = Send<IPointerDownHandler>(go, h => h.OnPointerDown(e));
            return e;
        }

        // The pointer is now over go: raycasts (EventSystem, Physics) and the event data report it.
        static void Over(PointerEventData e, GameObject go, Vector3 p)
        {
            Player.PointerTarget = go;
            // Unity would also send pointer-enter here, and pointer-exit to the object left; this
            // stub only records the target and sends neither.
            e.pointerEnter = go;
            e.pointerCurrentRaycast = new RaycastResult { gameObject = go, screenPosition = p, worldPosition = p };
        }

        // The release frame runs with PointerUp set; then the pointer leaves and one frame settles the result.
        static void Lift()
        {
            Player.Frame();
            Player.PointerUp = false;
            Player.PointerTarget = null;
            Player.Frame();
        }

        // ---- handlers, found as Unity's ExecuteEvents does: the nearest object, from go up, with an active one ----

        static GameObject Target<T>(GameObject go) where T : class
        {
            for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
            return null;
        }

        static List<T> Handlers<T>(GameObject go) where T : class
        {
            List<T> found = new List<T>();
            foreach (Component c in go.GetComponents<Component>())
            {
                Behaviour b = c as Behaviour;
                if (c is T && (b == null || b.isActiveAndEnabled)) found.Add(c as T);
            }
            return found;
        }

        static void Call<T>(GameObject go, Action<T> call) where T : class
        {
            if (go == null) return;
            // As Unity's ExecuteEvents: an exception in a handler is logged and the run goes on.
            foreach (T h in Handlers<T>(go)) try { call(h); } catch (Exception e) { Debug.LogException(e); }
        }

        static GameObject Send<T>(GameObject go, Action<T> call) where T : class
        {
            GameObject target = Target<T>(go);
            Call(target, call);
            return target;
        }
    }
}
