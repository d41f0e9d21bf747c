/*
 * Queues two messages from Lua on a bar set up with Example.NoticeBar(100, 100). It then steps 0.1
 * s frames and checks which message shows and where its x position is.
 */
using LuaInterface;
using UnityEngine.UI;
using Xunit;

public class NoticeControllerTests
{
    [Fact]
    public void MessagesScrollThroughTheBarOneAfterAnother()
    {
        LuaState lua = Host.Start();
        NoticeController notice = Example.NoticeBar(100, 100);
        Text text = notice.noticeText;
        lua["notice"] = notice;
        lua.DoString("notice:Init() notice:AddMessage('a') notice:AddMessage('b')");
        Assert.Equal(("a", 100f), (text.text, text.rectTransform.anchoredPosition.x));
        Host.Frames(1, 0.1f);
        // 10 pixels in a 0.1 s frame.
        Assert.Equal(("a", 90f), (text.text, text.rectTransform.anchoredPosition.x));
        // 'a' is 7 pixels wide: it has passed the left edge after 11 frames.
        Host.Frames(10, 0.1f);
        // After 11 frames 'a' is at 100 − 110 = −10, past its 7-pixel width, so 'b' starts again
        // at x 100.
        Assert.Equal(("b", 100f), (text.text, text.rectTransform.anchoredPosition.x));
        Host.Frames(11, 0.1f);
        // Once the queue is empty the text is cleared.
        Assert.Equal("", text.text);
        Assert.Equal(false, lua.DoString("return pcall(notice.AddMessage, notice, {})")[0]);
    }
}
