/*
 * Moves a four-page view from Lua with pageTo and with drag events. After each move it lets 60
 * frames pass so the smoothed scroll settles. It then checks the horizontal normalized position
 * and the page that OnPageChanged received.
 */
using LuaInterface;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PageViewTests
{
    [Fact]
    public void LuaTurnsPagesAndDragsGoToPages()
    {
        LuaState lua = Host.Start();
        PageView view = Example.Pages(4);
        ScrollRect scroll = view.GetComponent<ScrollRect>();
        lua["pageView"] = view;
        lua["eventData"] = new PointerEventData(EventSystem.current);
        lua.DoString("pageView.OnPageChanged = function(page) changed = page end pageView.smooting = 10 pageView:pageTo(2)");
        Host.Frames(60);
        // Four pages give three equal steps, so page 2 sits at 2/3.
        Assert.Equal(2 / 3f, scroll.horizontalNormalizedPosition, 3);
        Assert.Equal(2.0, lua["changed"]);

        lua.DoString("pageView:pageTo(0)");
        Host.Frames(60);
        lua.DoString("pageView:OnBeginDrag(eventData)");
        scroll.horizontalNormalizedPosition = 0.3f;
        // With sensitivity 0, a drag ending at 0.3 settles on page 1 at 1/3, the page nearest to
        // 0.3.
        lua.DoString("pageView.sensitivity = 0 pageView:OnEndDrag(eventData)");
        Host.Frames(60);
        Assert.Equal(1 / 3f, scroll.horizontalNormalizedPosition, 3);
        Assert.Equal(1.0, lua["changed"]);

        lua.DoString("pageView:OnBeginDrag(eventData)");
        scroll.horizontalNormalizedPosition = 0.3f;
        // pageTo(9) asks for a page past the last one; the view still ends at 0 and reports page
        // 0.
        lua.DoString("pageView:OnEndDrags(eventData) pageView:pageTo(9)");
        Host.Frames(60);
        Assert.Equal(0f, scroll.horizontalNormalizedPosition, 3);
        Assert.Equal(0.0, lua["changed"]);
        // pageTo without a page number fails under pcall.
        Assert.Equal(false, lua.DoString("return pcall(function() pageView:pageTo() end)")[0]);
    }
}
