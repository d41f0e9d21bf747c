using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 翻页滚动视图: the children of the ScrollRect's content are the pages, page i of n at
/// horizontalNormalizedPosition i/(n-1).
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class PageView : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public float smooting = 4;
    public float sensitivity = 0;
    public Action<int> OnPageChanged;

    private ScrollRect rect;
    private float targetHorizontal;
    private float startDragHorizontal;
    private bool stopMove = true;
    private int currentPageIndex;

    void Awake()
    {
        rect = GetComponent<ScrollRect>();
    }

    void Update()
    {
        if (stopMove)
            return;
        // Glides toward the target page and stops there when close.
        rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, targetHorizontal, smooting * Time.deltaTime);
        if (Mathf.Abs(rect.horizontalNormalizedPosition - targetHorizontal) < 0.001f)
        {
            rect.horizontalNormalizedPosition = targetHorizontal;
            stopMove = true;
        }
    }

    private int PageCount
    {
        get { return rect.content.childCount; }
    }

    public void pageTo(int index)
    {
        // An index outside the pages moves nothing.
        if (index >= 0 && index < PageCount)
            SetPage(index);
    }

    private void SetPage(int index)
    {
        targetHorizontal = PageCount > 1 ? (float)index / (PageCount - 1) : 0;
        stopMove = false;
        if (index != currentPageIndex)
        {
            currentPageIndex = index;
            if (OnPageChanged != null)
                OnPageChanged(index);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        stopMove = true;
        startDragHorizontal = rect.horizontalNormalizedPosition;
    }

    // To the page nearest to where the drag ended, pushed along the drag by sensitivity.
    public void OnEndDrag(PointerEventData eventData)
    {
        float posX = rect.horizontalNormalizedPosition;
        posX += (posX - startDragHorizontal) * sensitivity;
        SetPage(Mathf.Clamp(Mathf.RoundToInt(posX * (PageCount - 1)), 0, PageCount - 1));
    }

    // One page in the drag's direction.
    public void OnEndDrags(PointerEventData eventData)
    {
        float offset = rect.horizontalNormalizedPosition - startDragHorizontal;
        int index = currentPageIndex + (offset > 0 ? 1 : offset < 0 ? -1 : 0);
        SetPage(Mathf.Clamp(index, 0, PageCount - 1));
    }
}
