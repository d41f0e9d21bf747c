/*
 * Turns polling of the left mouse button and the wheel into Lua callbacks registered per
 * EventTriggerType, with evt ints cast straight to the enum. Update reports PointerDown with the
 * press position. It reports Drag with the per-frame movement once the pointer has moved past a
 * small threshold. It reports PointerClick on release when no drag happened, and Scroll with the
 * wheel's y delta.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;
using LuaInterface;

public class InputEventTrigger : MonoBehaviour
{
    private Vector2 beginPos = Vector2.zero;
    private Vector2 lastPos = Vector2.zero;
    private Vector2 currPos = Vector2.zero;

    private bool dragging;
    private bool pressed;
    private float pressTime;

    private Dictionary<EventTriggerType, List<LuaFunction>> dictEventFunc = new Dictionary<EventTriggerType, List<LuaFunction>>();

    public void AddEvent(int evt, LuaFunction func)
    {
        var type = (EventTriggerType)evt;

        if (!dictEventFunc.ContainsKey(type))
        {
            var funclist = new List<LuaFunction>();
            dictEventFunc.Add(type, funclist);
        }

        var list = dictEventFunc[type];
        // A function is kept at most once per type, and a second add only logs an error.
        if (list.Contains(func))
        {
            Debug.LogError("Event Func Allready Exist, EventType = " + type.ToString());
            return;
        }
        list.Add(func);
    }

    public void RemoveEvent(int evt, LuaFunction func)
    {
        var type = (EventTriggerType)evt;
        if (!dictEventFunc.ContainsKey(type))
        {
            return;
        }

        List<LuaFunction> list = dictEventFunc[type];

        if (!list.Contains(func))
        {
            return;
        }

        list.Remove(func);
    }

    void DispatchEvent<T1>(EventTriggerType e, T1 p1)
    {
        List<LuaFunction> list = null;
        // A type with no handlers is dispatched to no one.
        dictEventFunc.TryGetValue(e, out list);

        if(list != null)
        {
            // A handler may add or remove handlers; this event still goes to each one that was there.
            list = new List<LuaFunction>(list);
            for(int i = 0; i < list.Count; i++)
            {
                list[i].Call(p1);
            }
        }
    }

    void DispatchEvent<T1, T2>(EventTriggerType e, T1 p1, T2 p2)
    {
        List<LuaFunction> list = null;
        dictEventFunc.TryGetValue(e, out list);
        if (list != null)
        {
            // A handler may add or remove handlers; this event still goes to each one that was there.
            list = new List<LuaFunction>(list);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Call(p1, p2);
            }
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            lastPos = Input.mousePosition;
            beginPos = Input.mousePosition;
            DispatchEvent(EventTriggerType.PointerDown, lastPos.x, lastPos.y);
        }

        if (Input.GetMouseButton(0))
        {
            currPos = Input.mousePosition;
            if (!dragging)
            {
                // The threshold is a squared distance of 0.4, about 0.63 pixels. So a move of one
                // pixel, where (1,0) gives 1, starts a drag.
                if ((currPos - beginPos).sqrMagnitude > 0.4f)
                    dragging = true;
            }

            if (dragging) {
                // The delta is taken from the previous frame's position, not from the press.
                var delta = currPos - lastPos;
                DispatchEvent(EventTriggerType.Drag, delta.x, delta.y);
            }

            lastPos = currPos;
        }

        if (Input.GetMouseButtonUp(0))
        {
            pressed = false;
            if (!dragging)
            {
                // On the release frame GetMouseButton is false, so this is the position from the
                // last frame the button was held.
                DispatchEvent(EventTriggerType.PointerClick, lastPos.x, lastPos.y);
            }
            pressed = false;
            dragging = false;

            lastPos = Vector2.zero;
            currPos = Vector2.zero;
        }

        if(Input.mouseScrollDelta != Vector2.zero)
        {
            // Only the vertical wheel delta is passed on.
            DispatchEvent(EventTriggerType.Scroll, Input.mouseScrollDelta.y);
        }
    }
}
