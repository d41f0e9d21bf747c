/*
 * Exercises scene components one at a time on a freshly started host: localized labels, a
 * sprite-sheet animation, a camera-facing label, input fields, a pointer event trigger and a guide
 * filter. Most are driven from C# and advance by engine frames. The trigger and the guide filter
 * call Lua functions as their handlers.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class SceneComponentTests
{
    [Fact]
    public void LocalizeTextShowsTheKeysTextAtStart()
    {
        Host.Start();
        Text title = Example.Load<LocalizeText>("Title", c => c.UIKey = "title", typeof(Text)).GetComponent<Text>();
        Text start = Example.Load<LocalizeText>("Start", c => c.UIKey = "start", typeof(Text)).GetComponent<Text>();
        Text authored = Example.Load<LocalizeText>("Authored", c => { }, typeof(Text)).GetComponent<Text>();
        // A LocalizeText with no UIKey leaves its text as set after the first frame.
        authored.text = "authored";
        Host.Frames(1);
        Assert.Equal("主菜单", title.text);
        Assert.Equal("开始游戏", start.text);
        Assert.Equal("authored", authored.text);
    }

    [Fact]
    public void RawImageAnimationStepsTheSheetWithTime()
    {
        Host.Start();
        RawImage image = Example.Load<RawImageAnimation>("Sheet", c => { }, typeof(RawImage)).GetComponent<RawImage>();
        Host.Frames(1, 0.22f);
        // Each cell of the sheet is a quarter of the texture in each direction, so the sheet is 4
        // by 4; after 0.22 s it shows the cell at (0.25, 0.5).
        Assert.Equal(new Rect(0.25f, 0.5f, 0.25f, 0.25f), image.uvRect);
        Host.Frames(1, 0.5f);
        // After 0.72 s in total it has moved one row, to (0.25, 0.75).
        Assert.Equal(new Rect(0.25f, 0.75f, 0.25f, 0.25f), image.uvRect);
    }

    [Fact]
    public void BillboardFollowsItsRootFacesTheCameraAndTweens()
    {
        Host.Start();
        new GameObject("Main Camera", typeof(Camera)).transform.eulerAngles = new Vector3(30, 20, 0);
        Transform root = new GameObject("Root").transform;
        Transform head = new GameObject("Head").transform;
        head.position = new Vector3(0, 2, 0);
        Billboard3DUIFollow label = Example.Load<Billboard3DUIFollow>("Label", c => c.transform.parent = head);
        label.SetRoot(root);
        Assert.Equal(new Vector3(0, 2, 0), label.transform.position);
        // SetRoot turns the label to the camera's pitch negated and the camera's yaw plus 180, so
        // its face points at the camera.
        Assert.Equal(new Vector3(-30, 200, 0), label.transform.eulerAngles);

        head.position = new Vector3(10, 2, 0);
        Host.Frames(1);
        Assert.Equal(2f, label.transform.position.x, 4);

        label.Tween(0, 0, 2, 1, 0.5f);
        // 40 frames are about 0.67 s, past the 0.5 s tween. The label then sits 2 units along its
        // own right axis and 1 up from the head at (10, 2, 0).
        Host.Frames(40);
        Vector3 right = label.transform.right;
        // A yaw of 200 degrees gives right.x = −cos 20°.
        Assert.Equal(-MathF.Cos(20 * Mathf.Deg2Rad), right.x, 4);
        Assert.Equal(10 + 2 * right.x, label.transform.position.x, 2);
        Assert.Equal(3f, label.transform.position.y, 3);

        label.TweenY(1, -1, 0.25f);
        // 20 frames pass the 0.25 s tween, so Y ends at −1 and the label is 1 below the head's
        // height of 2.
        Host.Frames(20);
        Assert.Equal((2f, -1f), (label.X, label.Y));
        Assert.Equal(1f, label.transform.position.y, 3);
    }

    [Fact]
    public void CustomInputFieldCutsTextByItsRule()
    {
        Host.Start();
        CustomInputField field = Example.Load<CustomInputField>("Field", c => c.characterLimit = 3);
        // Sets the text, then asks GetSplitName for the part kept under the given rule, with
        // characterLimit 3.
        string Cut(string text, int type) { field.text = text; return field.GetSplitName(type); }
        // Under rule 4, "ab中" keeps "ab" and "éab" keeps "éa". Rule 3 keeps all of "éab", and rule
        // 1 keeps "a中" from "a中b".
        Assert.Equal("ab", Cut("ab中", 4));
        Assert.Equal("éa", Cut("éab", 4));
        Assert.Equal("éab", Cut("éab", 3));
        Assert.Equal("a中", Cut("a中b", 1));
        Assert.Equal("ab", Cut("ab", 1));
        // The runtime's default encoding is UTF-8: a character outside ASCII counts 2.
        Assert.Equal("éa", Cut("éab", 2));
        Assert.Equal("", Cut("ab", 5));
        field.text = "abcdef";
        // CheckLimit trims the text to characterLimit, keeping "abc".
        field.CheckLimit();
        Assert.Equal("abc", field.text);
        // A characterLimit of 0 means no limit.
        field.characterLimit = 0;
        field.CheckLimit();
        Assert.Equal("abc", field.text);
    }

    [Fact]
    public void InputLimitDropsACharacterPastMaxLimit()
    {
        Host.Start();
        InputField field = new GameObject("Field", typeof(InputField)).GetComponent<InputField>();
        Example.Load<InputLimit>("Limit", c => c.inputField = field);
        // The four cases fit a weighted length where 中 counts 2 and an ASCII letter 1. A total of
        // 12 lets the character in, and 13 returns '\0' to drop it: 10 + 2 and 11 + 1 pass, 12 + 1
        // and 11 + 2 don't.
        Assert.Equal('中', field.onValidateInput("中中中中中", 5, '中'));
        Assert.Equal('\0', field.onValidateInput("中中中中中中", 6, 'a'));
        Assert.Equal('l', field.onValidateInput("abcdefghijk", 11, 'l'));
        Assert.Equal('\0', field.onValidateInput("abcdefghijk", 11, '中'));
    }

    [Fact]
    public void InputEventTriggerCallsLuaHandlers()
    {
        LuaState lua = Host.Start();
        // Each handler records its name and then each argument formatted with %g.
        lua.DoString(@"calls = {}
            local function record(name) return function(...) calls[#calls + 1] = name .. string.format(string.rep(' %g', select('#', ...)), ...) end end
            down, drag, click, scroll = record('down'), record('drag'), record('click'), record('scroll')");
        InputEventTrigger trigger = Example.Load<InputEventTrigger>("Trigger", c => { });
        trigger.AddEvent(2, lua.GetFunction("down"));
        trigger.AddEvent(4, lua.GetFunction("click"));
        trigger.AddEvent(7, lua.GetFunction("scroll"));
        // Adding the same function for the same event again only logs a message; click is still
        // recorded once per click.
        Assert.Contains("Event Func Allready Exist", Host.Log(() => trigger.AddEvent(4, lua.GetFunction("click"))));
        // A Drag handler before "drag" that removes itself at its first call: "drag" still gets that drag.
        lua.BeginClass(typeof(Host), null, "Host");
        // Exposes RemoveOnce to Lua under the name Host, so 'once' can remove itself while the
        // drag is being dispatched.
        lua.RegFunction("RemoveOnce", L => { trigger.RemoveEvent(5, lua.GetFunction("once")); return 0; });
        lua.EndClass();
        lua.DoString("function once() calls[#calls + 1] = 'once' Host.RemoveOnce() end");
        trigger.AddEvent(5, lua.GetFunction("once"));
        trigger.AddEvent(5, lua.GetFunction("drag"));

        void Frame(float x, bool pressed, float scroll = 0)
        {
            Input.mousePosition = new Vector3(x, 50, 0);
            Input.SetMouseButton(0, pressed);
            Input.mouseScrollDelta = new Vector2(0, scroll);
            Host.Frames(1);
        }
        // A press and release at the same x give down and then click.
        Frame(10, true); Frame(10, false);
        // Down at 20, then drag deltas of 10 and 5. 'once' runs only on the first drag, and the
        // release after moving gives no click.
        Frame(20, true); Frame(30, true); Frame(35, true); Frame(35, false);
        // A scroll delta of 2 reaches the scroll handler.
        Frame(35, false, 2);
        trigger.RemoveEvent(5, lua.GetFunction("drag"));
        // With drag removed, this drag records only its down, and no click follows because the
        // pointer moved.
        Frame(40, true); Frame(60, true); Frame(60, false);
        Assert.Equal("down 10 50;click 10 50;down 20 50;once;drag 10 0;drag 5 0;scroll 2;down 40 50",
            lua.DoString("return table.concat(calls, ';')")[0]);
    }

    [Fact]
    public void GuideEventFilterLetsOnlyTheTargetThrough()
    {
        LuaState lua = Host.Start();
        lua.DoString("guided = 0 function onGuide() guided = guided + 1 end");
        GameObject panel = new GameObject("Panel", typeof(RectTransform), typeof(RawImage));
        ((RectTransform)panel.transform).rect = new Rect(0, 0, 100, 100);
        Button item = Example.Load<Button>("Item", c => ((RectTransform)c.transform).rect = new Rect(10, 10, 50, 50), typeof(RectTransform), typeof(RawImage));
        item.transform.parent = panel.transform;
        Button target = Example.Load<Button>("Target", c => ((RectTransform)c.transform).rect = new Rect(200, 200, 100, 50), typeof(RectTransform), typeof(RawImage));
        GameObject label = new GameObject("Label", typeof(RectTransform), typeof(RawImage));
        ((RectTransform)label.transform).rect = new Rect(210, 210, 20, 20);
        label.transform.parent = target.transform;
        GuideEventFilter filter = Example.Load<GuideEventFilter>("Guide", c => ((RectTransform)c.transform).rect = new Rect(0, 0, 1280, 720), typeof(RectTransform));
        filter.SetEventTarget(target.gameObject);
        filter.SetEventTargetHandler(lua.GetFunction("onGuide"));
        filter.AddIgnoreGameObject(panel);

        // A point inside the target is valid. A point on the ignored panel's item is not, unless
        // SetRaycastLocationValid(true) forces it.
        Assert.True(filter.IsRaycastLocationValid(new Vector2(250, 220), null));
        Assert.False(filter.IsRaycastLocationValid(new Vector2(20, 20), null));
        filter.SetRaycastLocationValid(true);
        Assert.True(filter.IsRaycastLocationValid(new Vector2(20, 20), null));
        filter.SetRaycastLocationValid(false);

        void Click(float x, float y) { filter.OnPointerClick(new PointerEventData(EventSystem.current) { position = new Vector2(x, y) }); }
        // A click on the ignored panel reaches the item's button.
        Click(20, 20);
        Assert.Equal(1, item.clicks);
        Click(215, 215);
        Click(250, 240);
        // Clicks on the target's child label and on the target both count as target clicks, but
        // onGuide runs once over the two.
        Assert.Equal((2, 1.0), (target.clicks, (double)lua["guided"]));
        // A click on neither the target nor an ignored object only logs a message.
        Assert.Contains("Target not Found", Host.Log(() => Click(600, 600)));
    }
}
