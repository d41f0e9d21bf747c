// Stand-in for Unity's UI and event system: graphics with a rect in screen pixels, the event
// system's hit test over them, and the calls of event handlers. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            // The camera is ignored and rect is taken as screen pixels, unlike Unity, which maps
            // the point through the camera into the transform's local rect.
            return rect.rect.Contains(screenPoint);
        }
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        public void Clear() { }
    }

    public class Graphic : UIBehaviour
    {
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public virtual void SetMaterialDirty() { }
        public virtual void SetVerticesDirty() { }
        protected virtual void OnPopulateMesh(VertexHelper vh) { }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;

        // An estimate: half the font size a character.
        public float preferredWidth { get { return text.Length * fontSize * 0.5f; } }
    }

    public class RawImage : Graphic
    {
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class InputField : MonoBehaviour
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        public OnValidateInput onValidateInput;
        public int characterLimit;
        public string text { get; set; } = "";
    }

    // The content's position is set by the host during a drag, as a ScrollRect would.
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public float horizontalNormalizedPosition;
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4, Drag = 5, Drop = 6,
        Scroll = 7, UpdateSelected = 8, Select = 9, Deselect = 10, Move = 11, InitializePotentialDrag = 12,
        BeginDrag = 13, EndDrag = 14, Submit = 15, Cancel = 16
    }

    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnDestroy() { }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        // The active graphics under the pointer, topmost (last created) first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            // Order is only creation order, whereas Unity sorts hits by canvas sorting and depth.
            for (int i = GameObject.scene.Count - 1; i >= 0; i--)
            {
                GameObject go = GameObject.scene[i];
                Graphic graphic = go.GetComponent<Graphic>();
                if (!go.activeSelf || graphic == null || graphic.rectTransform == null || !graphic.rectTransform.rect.Contains(eventData.position))
                    continue;
                ICanvasRaycastFilter filter = graphic as ICanvasRaycastFilter;
                if (filter == null || filter.IsRaycastLocationValid(eventData.position, null))
                    raycastResults.Add(new RaycastResult { gameObject = go });
            }
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (handler, data) => handler.OnPointerClick((PointerEventData)data);

        // Calls the handlers on target; whether there was one.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            bool handled = false;
            // Calls every matching component even on an inactive object, whereas Unity skips
            // behaviours that are not active and enabled.
            foreach (Component c in target.components.ToArray())
                if (c is T) { functor((T)(object)c, eventData); handled = true; }
            return handled;
        }

        // Calls the handlers on the nearest of root and its parents that has one; that object.
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            for (Transform t = root.transform; t != null; t = t.parent)
                if (Execute(t.gameObject, eventData, callbackFunction)) return t.gameObject;
            return null;
        }
    }
}
