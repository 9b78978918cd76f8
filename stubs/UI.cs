// Stand-in for Unity's UI (UnityEngine.UI), its events and its event system: the controls keep
// their state in serialised fields, so Instantiate copies them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var l in listeners.ToList())
            {
                try
                {
                    l();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
        /// <summary>
        /// The line count here is the number of newline-separated parts, so "a\nb" gives 2 and long
        /// lines never wrap; Unity's generator counts lines after wrapping to the rect.
        /// </summary>
        public TextGenerator cachedTextGenerator => new TextGenerator() { lineCount = (text ?? "").Split('\n').Length };
    }

    public class TextGenerator
    {
        public int lineCount;
    }

    public class InputField : MonoBehaviour
    {
        [SerializeField] string content = "";
        int caret;
        public UnityEvent onValueChanged = new UnityEvent();
        public UnityEvent onEndEdit = new UnityEvent();

        public string text
        {
            get { return content; }
            set
            {
                value = value ?? "";
                if (value == content) return;
                content = value;
                onValueChanged.Invoke();
            }
        }

        public int caretPosition
        {
            get { return Math.Min(caret, content.Length); }
            set { caret = Math.Max(0, Math.Min(value, content.Length)); }
        }

        /// <summary>
        /// Each read builds a new Text holding the current content; Unity returns the one Text
        /// component assigned to the field.
        /// </summary>
        public Text textComponent => new Text() { text = content };
    }

    public class Toggle : MonoBehaviour
    {
        [SerializeField] bool on;
        public ToggleGroup group;
        public UnityEvent onValueChanged = new UnityEvent();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (value == on) return;
                on = value;
                if (value && group)
                {
                    foreach (var other in Engine.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Toggle>()).ToList())
                        if (other != this && other.group == group) other.isOn = false;
                }
                onValueChanged.Invoke();
            }
        }
    }

    public class ToggleGroup : MonoBehaviour { }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        [SerializeField] float current;
        public float minValue;
        public float maxValue = 1;
        public UnityEvent onValueChanged = new UnityEvent();

        public float value
        {
            get { return current; }
            set
            {
                value = Math.Max(minValue, Math.Min(maxValue, value));
                if (value == current) return;
                current = value;
                onValueChanged.Invoke();
            }
        }
    }

    public class Dropdown : MonoBehaviour
    {
        [SerializeField] int current;
        public UnityEvent onValueChanged = new UnityEvent();

        public int value
        {
            get { return current; }
            set
            {
                // Any int is stored here, negative or past the options included; Unity's Dropdown
                // clamps the value to the range of its options.
                if (value == current) return;
                current = value;
                onValueChanged.Invoke();
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public bool vertical = true;
        public bool horizontal = true;
        public float scrollSensitivity = 1;
    }

    public class CanvasScaler : MonoBehaviour
    {
        public float scaleFactor = 1;
    }

    /// <summary>
    /// Places the active children one after another from the top-left corner by their sizes, once
    /// a frame, as Unity's layout does before it draws.
    /// </summary>
    public abstract class HorizontalOrVerticalLayoutGroup : MonoBehaviour
    {
        internal abstract bool vertical { get; }

        /// <summary>
        /// Children are laid edge to edge from the top-left with no padding, spacing, alignment or
        /// size control; Unity's layout groups apply all of those.
        /// </summary>
        internal void Place()
        {
            float at = 0;
            foreach (RectTransform child in transform)
            {
                if (!child.gameObject.activeSelf) continue;
                Vector2 size = child.sizeDelta;
                child.anchoredPosition = vertical ? new Vector2(child.pivot.x * size.x, -at - (1 - child.pivot.y) * size.y)
                    : new Vector2(at + child.pivot.x * size.x, -(1 - child.pivot.y) * size.y);
                at += vertical ? size.y : size.x;
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        internal override bool vertical => false;
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        internal override bool vertical => true;
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Empty here, so nothing is queued; Unity marks the rect's layout to be rebuilt before the
        /// next draw.
        /// </summary>
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject { get; private set; }
        HashSet<GameObject> hovered = new HashSet<GameObject>();

        void OnEnable()
        {
            current = this;
        }

        /// <summary>
        /// Every enabled Graphic on an active object whose screen rectangle holds the point,
        /// topmost first.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> results)
        {
            results.AddRange(Engine.All().Where(g => g.activeInHierarchy
                    && g.components.OfType<Graphic>().Any(x => x.enabled)
                    && ((RectTransform)g.transform).Contains(eventData.position))
                .Reverse().Select(g => new RaycastResult() { gameObject = g }));
        }

        /// <summary>
        /// Selects go; an InputField selected before ends its edit.
        /// </summary>
        public void SetSelectedGameObject(GameObject go)
        {
            var before = currentSelectedGameObject;
            currentSelectedGameObject = go;
            if (before && before != go) before.GetComponent<InputField>()?.onEndEdit.Invoke();
        }

        internal void Hover()
        {
            var hits = new List<RaycastResult>();
            RaycastAll(new PointerEventData(this) { position = Input.mousePosition }, hits);
            var now = new HashSet<GameObject>();
            for (Transform t = hits.Count > 0 ? hits[0].gameObject.transform : null; t != null; t = t.parent) now.Add(t.gameObject);
            foreach (var g in hovered.Where(g => !now.Contains(g) && g).ToList())
                foreach (var h in g.components.OfType<IPointerExitHandler>().ToList()) h.OnPointerExit(null);
            foreach (var g in now.Where(g => !hovered.Contains(g)).ToList())
                foreach (var h in g.components.OfType<IPointerEnterHandler>().ToList()) h.OnPointerEnter(null);
            hovered = now;
        }
    }
}
