// Stand-in for UnityEngine.GUI (immediate-mode GUI in OnGUI): labels are kept for the host; a button
// returns true once, in the OnGUI pass of the frame after the host clicked its caption.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class GUI
    {
        internal static readonly List<string> labels = new List<string>();
        internal static string clicked;
        static string pressed;

        static GUI()
        {
            EngineHost.Resetting += () =>
            {
                labels.Clear();
                clicked = pressed = null;
            };
        }

        internal static void BeginFrame()
        {
            labels.Clear();
            pressed = clicked;
            clicked = null;
        }

        public static void Label(Rect position, string text)
        {
            labels.Add(text);
        }

        public static bool Button(Rect position, string text)
        {
            if (text != pressed) return false;
            pressed = null;
            return true;
        }
    }

    public static partial class EngineHost
    {
        public static IReadOnlyList<string> GUILabels
        {
            get { return GUI.labels; }
        }

        public static void ClickGUIButton(string caption)
        {
            GUI.clicked = caption;
        }

        // A tap on a UI object: pointer down, up and click to its enabled handlers.
        public static void ClickUI(GameObject go)
        {
            var e = new PointerEventData(null);
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(e));
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(e));
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(e));
        }

        // A drag on a UI object by delta (screen pixels) in one frame: begin, drag, end.
        public static void DragUI(GameObject go, Vector2 delta)
        {
            var e = new PointerEventData(null) { delta = delta };
            Send<IBeginDragHandler>(go, h => h.OnBeginDrag(e));
            Send<IDragHandler>(go, h => h.OnDrag(e));
            Send<IEndDragHandler>(go, h => h.OnEndDrag(e));
        }

        static void Send<T>(GameObject go, System.Action<T> call)
        {
            foreach (T h in go.GetComponents<T>())
                if (((Behaviour)(object)h).isActiveAndEnabled) call(h);
        }
    }
}
