using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 跑马灯公告: messages scroll through the bar from right to left, one after another.
/// </summary>
public class NoticeController : MonoBehaviour
{
    // The scrolling text, a child of the bar, and its speed in pixels a second.
    public Text noticeText;
    public float speed = 100f;

    private Queue<string> messages = new Queue<string>();
    private bool scrolling;

    public void Init()
    {
        messages.Clear();
        noticeText.text = string.Empty;
    }

    public void AddMessage(string msg)
    {
        messages.Enqueue(msg);
        if (!scrolling)
            StartCoroutine(Scrolling());
    }

    public IEnumerator Scrolling()
    {
        scrolling = true;
        RectTransform textTrans = noticeText.rectTransform;
        float barWidth = ((RectTransform)transform).rect.width;
        while (messages.Count > 0)
        {
            // From the right edge until it has passed the left edge by its own width.
            noticeText.text = messages.Dequeue();
            textTrans.anchoredPosition = new Vector2(barWidth, textTrans.anchoredPosition.y);
            while (textTrans.anchoredPosition.x > -noticeText.preferredWidth)
            {
                yield return null;
                textTrans.anchoredPosition -= new Vector2(speed * Time.deltaTime, 0);
            }
        }
        noticeText.text = string.Empty;
        scrolling = false;
    }
}
