// Stand-in for UnityEngine.UI (uGUI): the components keep their state and raise their events; nothing is
// drawn and nothing raycasts. Clicks and drags reach them through their handler methods.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;

        public void SetNativeSize()
        {
            // Unlike uGUI, which also sets anchorMax to anchorMin, this stub copies the sprite's
            // pixel size into sizeDelta and leaves the anchors alone; with no sprite it does
            // nothing.
            if (sprite) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue, maxValue = 1;
        float m_Value;

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        float m_Size = 0.2f;

        public float size
        {
            get { return m_Size; }
            set { m_Size = Mathf.Clamp01(value); }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
    }

    // Normalized positions: content anchored at the viewport's top left; horizontal 0 = left edge shown,
    // vertical 1 = top edge shown.
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IDragHandler
    {
        public RectTransform content;
        public bool horizontal = true, vertical = true, inertia = true;

        Rect View
        {
            get { return GetComponent<RectTransform>().rect; }
        }

        static float Norm(float pos, float range)
        {
            return range > 0 ? pos / range : 0;
        }

        public float horizontalNormalizedPosition
        {
            get { return Norm(-content.anchoredPosition.x, content.rect.width - View.width); }
            set { content.anchoredPosition = new Vector2(-value * (content.rect.width - View.width), content.anchoredPosition.y); }
        }

        public float verticalNormalizedPosition
        {
            get { return 1 - Norm(content.anchoredPosition.y, content.rect.height - View.height); }
            set { content.anchoredPosition = new Vector2(content.anchoredPosition.x, (1 - value) * (content.rect.height - View.height)); }
        }

        /// <summary>
        /// Unlike uGUI, which moves content by the pointer's offset from where the drag began and
        /// lets it pass the edges only elastically, this stub adds each raw delta with no limit and
        /// ignores inertia.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!IsActive()) return;
            Vector2 p = content.anchoredPosition;
            if (horizontal) p.x += eventData.delta.x;
            if (vertical) p.y += eventData.delta.y;
            content.anchoredPosition = p;
        }
    }
}
