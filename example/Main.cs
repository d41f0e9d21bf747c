// The start: the host's part that Unity plays for these scripts. Starts Lua as the framework
// does, builds a small scene, hands its objects to a Lua script, runs about a second of frames
// with a short pointer sequence, and prints what each component then shows.
using System;
using System.Collections.Generic;
using System.IO;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// A button of the scene: says when it is clicked.
public class Button : MonoBehaviour, IPointerClickHandler
{
    public int clicks;

    public void OnPointerClick(PointerEventData eventData)
    {
        clicks++;
        Debug.Log(name + " clicked");
    }
}

public static class Example
{
    // An object loaded from a scene: its fields are set before it wakes.
    public static T Load<T>(string name, Action<T> serialized, params Type[] types) where T : Component
    {
        GameObject go = new GameObject(name, types);
        go.SetActive(false);
        T component = go.AddComponent<T>();
        serialized(component);
        go.SetActive(true);
        return component;
    }

    // Lua as the framework starts it: the wraps registered, then the dictionary module.
    public static LuaState StartLua()
    {
        LuaState lua = new LuaState();
        LuaBinder.Bind(lua);
        lua.DoFile(Path.Combine(AppContext.BaseDirectory, "Lua", "DictManager.lua"));
        return lua;
    }

    // A horizontal page view over a ScrollRect whose content holds the pages.
    public static PageView Pages(int count)
    {
        RectTransform content = (RectTransform)new GameObject("Content", typeof(RectTransform)).transform;
        for (int i = 0; i < count; i++) new GameObject("Page" + i).transform.parent = content;
        return Load<PageView>("PageView", c => c.GetComponent<ScrollRect>().content = content, typeof(ScrollRect));
    }

    // A notice bar of the given width, its text a child of it.
    public static NoticeController NoticeBar(float width, float speed)
    {
        GameObject text = new GameObject("NoticeText", typeof(RectTransform), typeof(Text));
        NoticeController bar = Load<NoticeController>("NoticeBar", c => { c.noticeText = text.GetComponent<Text>(); c.speed = speed; }, typeof(RectTransform));
        ((RectTransform)bar.transform).rect = new Rect(0, 680, width, 40);
        text.transform.parent = bar.transform;
        return bar;
    }

    // A click as the event system sends it: to the topmost graphic under the pointer or its parents.
    public static void Click(Vector2 position)
    {
        PointerEventData data = new PointerEventData(EventSystem.current) { position = position };
        List<RaycastResult> hits = new List<RaycastResult>();
        EventSystem.current.RaycastAll(data, hits);
        if (hits.Count > 0) ExecuteEvents.ExecuteHierarchy(hits[0].gameObject, data, ExecuteEvents.pointerClickHandler);
    }

    public static void Main(string[] args)
    {
        LuaState lua = StartLua();

        GameObject mainCamera = new GameObject("Main Camera", typeof(Camera));
        mainCamera.transform.eulerAngles = new Vector3(30, 0, 0);
        lua["panCamera"] = mainCamera.AddComponent<PanCamera>();
        LocalizeText title = Load<LocalizeText>("Title", c => c.UIKey = "title", typeof(RectTransform), typeof(Text));
        lua["titleText"] = title;
        Text languageText = Load<LocalizatioLanguage>("StartLabel", c => c.KeyString = "start", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        lua["language"] = languageText.GetComponent<LocalizatioLanguage>();
        RawImage sheet = Load<RawImageAnimation>("Sheet", c => c.Fps = 24, typeof(RectTransform), typeof(RawImage)).GetComponent<RawImage>();
        lua["gameManager"] = new GameObject("GameManager").AddComponent<Manager>();
        lua["soundManager"] = new GameObject("SoundManager").AddComponent<Manager>();
        Transform hero = new GameObject("Hero").transform;
        Transform head = new GameObject("Head").transform;
        head.position = new Vector3(0, 2, 0);
        Billboard3DUIFollow nameplate = Load<Billboard3DUIFollow>("Nameplate", c => c.transform.parent = head);
        CustomInputField nameField = Load<CustomInputField>("NameField", c => { c.characterLimit = 5; c.text = "ab中文cd"; });
        InputField chatField = new GameObject("ChatField", typeof(InputField)).GetComponent<InputField>();
        Load<InputLimit>("ChatLimit", c => c.inputField = chatField);
        InputEventTrigger trigger = Load<InputEventTrigger>("Trigger", c => { });
        Button guideButton = Load<Button>("GuideButton", c => ((RectTransform)c.transform).rect = new Rect(590, 335, 100, 50), typeof(RectTransform), typeof(RawImage));
        PageView pageView = Pages(4);
        lua["pageView"] = pageView;
        ScrollRect scroll = pageView.GetComponent<ScrollRect>();
        NoticeController notice = NoticeBar(300, 800);
        lua["notice"] = notice;
        GuideEventFilter guide = Load<GuideEventFilter>("Guide", c => ((RectTransform)c.transform).rect = new Rect(0, 0, Screen.width, Screen.height), typeof(RectTransform));

        lua.DoFile(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "main.lua"));

        nameplate.SetRoot(hero);
        nameplate.Tween(0, 0, 1, 0.5f, 0.5f);
        nameField.CheckLimit();
        foreach (char c in "你好世界和平安宁abc")
        {
            char typed = chatField.onValidateInput(chatField.text, chatField.text.Length, c);
            if (typed != '\0') chatField.text += typed;
        }
        // The handlers that the script defines.
        foreach (var (evt, func) in new[] { (EventTriggerType.PointerDown, "OnPointerDown"), (EventTriggerType.Drag, "OnDrag"),
            (EventTriggerType.PointerClick, "OnClick"), (EventTriggerType.Scroll, "OnScroll") })
            if (lua.GetFunction(func) != null) trigger.AddEvent((int)evt, lua.GetFunction(func));
        guide.SetEventTarget(guideButton.gameObject);
        guide.SetEventTargetHandler(lua.GetFunction("OnGuideTarget"));

        // About a second of frames. The pointer presses at frame 5, drags 100 pixels right, releases
        // at frame 16, clicks the guide's button at frames 25 and 26, and scrolls at frame 35.
        for (int frame = 0; frame < 60; frame++)
        {
            if (frame == 5 || frame == 25) Input.SetMouseButton(0, true);
            if (frame == 16 || frame == 26) Input.SetMouseButton(0, false);
            // The drag also scrolls the page view, as its ScrollRect and the event system would.
            if (frame == 5) pageView.OnBeginDrag(new PointerEventData(EventSystem.current));
            if (frame > 5 && frame < 16) scroll.horizontalNormalizedPosition -= 10f / (Screen.width * 3);
            if (frame == 16) pageView.OnEndDrag(new PointerEventData(EventSystem.current));
            Input.mousePosition = frame < 25 ? new Vector3(200 + 10 * Math.Clamp(frame - 5, 0, 10), 300, 0) : new Vector3(640, 360, 0);
            if (frame == 26) Click(Input.mousePosition);
            if (frame == 35) Input.mouseScrollDelta = new Vector2(0, 1);
            if (frame == 40) head.position = new Vector3(5, 2, 0);
            Engine.Frame(1f / 60);
            if (frame % 15 == 0) Console.WriteLine("NoticeController shows \"" + notice.noticeText.text + "\" at x " + notice.noticeText.rectTransform.anchoredPosition.x.ToString("F0"));
        }

        Console.WriteLine("LocalizeText: " + title.GetComponent<Text>().text);
        Console.WriteLine("LocalizatioLanguage: " + languageText.text);
        Console.WriteLine("RawImageAnimation uvRect at " + Time.time.ToString("F2") + " s: " + sheet.uvRect);
        Console.WriteLine("Billboard3DUIFollow: at " + nameplate.transform.position + ", facing " + nameplate.transform.eulerAngles + ", offset (" + nameplate.X + ", " + nameplate.Y + ")");
        Console.WriteLine("CustomInputField (limit 5): " + nameField.text);
        Console.WriteLine("InputLimit (12): " + chatField.text);
        Console.WriteLine("PanCamera: the camera is at " + mainCamera.transform.position);
        Console.WriteLine("PageView: at " + scroll.horizontalNormalizedPosition.ToString("F2"));
        Console.WriteLine("NoticeController: shows \"" + notice.noticeText.text + "\" once both notices have passed");
        Console.WriteLine("GuideEventFilter: " + guideButton.name + " clicked " + guideButton.clicks + " time(s)");
    }
}
