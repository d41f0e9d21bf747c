/*
 * An invisible Graphic that lays over the UI to catch pointer clicks and pass them on. While
 * raycastLocationValid is true, it catches the pointer everywhere. While it is false, it catches
 * only inside evtTarget's rect, so clicks elsewhere reach what lies beneath. On a caught click,
 * PassEvent raycasts everything under the pointer. A hit inside an ignored object's hierarchy is
 * offered the click first. Otherwise the click goes to evtTarget when a hit lies inside it, and
 * the Lua handler fires once and is cleared.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using LuaInterface;  

public class GuideEventFilter : Graphic, ICanvasRaycastFilter, IPointerClickHandler
{
    /// <summary>
    /// A static list shared by every instance. GetEventChain clears and refills it on each use.
    /// </summary>
    private static readonly List<Transform> s_InternalTransformList = new List<Transform>(30);

    private Dictionary<GameObject, bool> dictIgnoreGameObject = new Dictionary<GameObject, bool>();

    private bool raycastLocationValid;

    private GameObject evtTarget;

    private LuaFunction evtHandler;

    /// <summary>
    /// Rebuilds are skipped and the mesh is left empty, so nothing is drawn while the graphic still
    /// takes raycasts.
    /// </summary>
    public override void SetMaterialDirty()
    {

    }

    public override void SetVerticesDirty()
    {

    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        dictIgnoreGameObject.Clear();
    }

    public void SetRaycastLocationValid(bool valid)
    {
        raycastLocationValid = valid;
    }

    public void SetEventTarget(GameObject target)
    {
        evtTarget = target;
    }

    public void SetEventTargetHandler(LuaFunction func)
    {
        evtHandler = func;
    }

    public void AddIgnoreGameObject(GameObject go)
    {
        if(go == null || dictIgnoreGameObject.ContainsKey(go))
        {
            return;
        }

        dictIgnoreGameObject.Add(go, true);
    }

    public void RemoveIgnoreGameObject(GameObject go)
    {
        if (go == null || !dictIgnoreGameObject.ContainsKey(go))
        {
            return;
        }

        dictIgnoreGameObject.Remove(go);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.pointerClickHandler); 
    }


    void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> handler) where T : IEventSystemHandler
    {
        // The results include this filter itself.
        List<RaycastResult> list = new List<RaycastResult>();
        EventSystem.current.RaycastAll(data, list);
        for (int i = 0; i < list.Count; i++)
        {
            GameObject goTarget = list[i].gameObject;
            //检测是否需要剔除
            for (Transform trans = goTarget.transform; trans != null; trans = trans.parent)
            {
                // ExecuteHierarchy sends the click to the nearest handler from the hit upward. If
                // none takes it, the walk goes on and tries the same hit again at each further
                // ignored ancestor.
                if (dictIgnoreGameObject.ContainsKey(trans.gameObject))
                {
                    //需要剔除
                    if (ExecuteEvents.ExecuteHierarchy(goTarget, data, handler))
                    {
                        //不继续向下传递消息
                        return;
                    }
                }
            }
        }

        if (evtTarget == null)
            return;

        //如果为自身则直接执行
        if (evtTarget == gameObject)
        {
            if (evtHandler != null)
            {
                // The handler is cleared before Call, so it fires once, and a handler set again
                // from inside Call is kept.
                LuaFunction tmp = evtHandler;
                evtHandler = null;
                tmp.Call();
            }
            return;
        }

        for (int i = 0; i < list.Count; i++)
        {
            if ( list[i].gameObject ==  gameObject)
            {
                continue;
            }

            GetEventChain(list[i].gameObject, s_InternalTransformList);

            //父子关系的话
            if (s_InternalTransformList.IndexOf(evtTarget.transform) != -1)
            {
                GameObject goTarget =  evtTarget;

                Debug.Log("====>> Target Handled：" + evtTarget.ToString());

                if (evtHandler != null)
                {
                    LuaFunction tmp = evtHandler;
                    evtHandler = null;
                    tmp.Call();
                }
                ExecuteEvents.Execute(goTarget, data, handler);
                return;
            }
        }

        Debug.LogWarning("====>> GuideEventFilter Target not Found!");
    }

    private static void GetEventChain(GameObject root, IList<Transform> eventChain)
    {
        eventChain.Clear();
        if (root == null)
            return;

        var t = root.transform;
        while (t != null)
        {
            eventChain.Add(t);
            t = t.parent;
        }
    }

    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        //如果检测到引导对象
        if (raycastLocationValid == false && evtTarget != null &&
            RectTransformUtility.RectangleContainsScreenPoint(evtTarget.GetComponent<RectTransform>(), screenPoint, eventCamera))
        {
            return true;
        }

        return raycastLocationValid;
    }
}
