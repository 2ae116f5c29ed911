// Stand-in for Unity's UI, events and input interfaces: only what src/ calls. The player reads
// these to show the screen and to deliver touches.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        /// <summary>
        /// What a graphic draws with until it is given a material, as in Unity.
        /// </summary>
        static Material default_material = new Material { name = "Default UI Material" };

        Material assigned;
        public Color color = Color.white;

        public Material material
        {
            get { return assigned ?? default_material; }
            set { assigned = value; }
        }
    }

    public class Image : Graphic
    {
        public enum Type
        {
            Simple,
            Sliced
        }

        public Sprite sprite;
        public Type type;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public Font font;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize;
        public int resizeTextMaxSize;
        public TextAnchor alignment;
    }

    /// <summary>
    /// Holds state only: nothing here raises onClick but the player's touch, which also checks
    /// interactable, while Unity's Button handles the click itself.
    /// </summary>
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
        public Image image;
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasRenderer : Component
    {
    }

    public class Mask : Behaviour
    {
        public bool showMaskGraphic = true;
    }

    public class Scrollbar : Behaviour
    {
        public enum Direction
        {
            TopToBottom
        }

        public Direction direction;
        public Graphic targetGraphic;
        public RectTransform handleRect;
    }

    /// <summary>
    /// Implements none of the drag interfaces, so a touch or drag never scrolls the content, unlike
    /// Unity's scroll view.
    /// </summary>
    public class ScrollRect : MonoBehaviour
    {
        public enum ScrollbarVisibility
        {
            AutoHideAndExpandViewport
        }

        public ScrollbarVisibility horizontalScrollbarVisibility;
        public RectTransform viewport;
        public RectTransform content;
        public bool horizontal = true;
        public Scrollbar verticalScrollbar;

        /// <summary>
        /// As Unity's scroll view does after each frame, moves a content taller than its viewport
        /// back so that it leaves no gap at the viewport's top or bottom.
        /// </summary>
        void LateUpdate()
        {
            float content_top = content.position.y + (1f - content.pivot.y) * content.sizeDelta.y;
            float view_top = viewport.position.y + (1f - viewport.pivot.y) * viewport.sizeDelta.y;
            float gap_top = view_top - content_top;
            float gap_bottom = (content_top - content.sizeDelta.y) - (view_top - viewport.sizeDelta.y);
            if (content.sizeDelta.y > viewport.sizeDelta.y && (gap_top > 0f || gap_bottom > 0f))
            {
                // Moves back at once in a single step, where Unity's default elastic movement
                // eases back over several frames.
                content.position = content.position + new Vector3(0f, gap_top > 0f ? gap_top : -gap_bottom);
            }
        }
    }
}
