/*
 * Checks the Lua wraps of Manager and UnityEngine.Handheld. It covers equality and tostring on
 * components, each Handheld call's console log and return value with optional arguments left out,
 * and the messages that wrong arguments, a bad cast or indexing a type produce under pcall.
 */
using System;
using LuaInterface;
using UnityEngine;
using Xunit;

public class WrapTests
{
    [Fact]
    public void LuaComparesAndPrintsManagers()
    {
        LuaState lua = Host.Start();
        lua["m1"] = new GameObject("m1").AddComponent<Manager>();
        lua["m2"] = new GameObject("m2").AddComponent<Manager>();
        object[] r = lua.DoString("return m1 == m1, m1 == m2, tostring(m1)");
        // The same component compares equal, a different one doesn't, and tostring gives the
        // object name followed by the type in parentheses.
        Assert.Equal(new object[] { true, false, "m1 (Manager)" }, r);
    }

    [Fact]
    public void LuaCallsHandheld()
    {
        LuaState lua = Host.Start();
        object[] r = null;
        // Host.Log captures what the Handheld calls write to the console while the chunk runs.
        string log = Host.Log(() => r = lua.DoString(@"local H = UnityEngine.Handheld
            H.Vibrate() H.StartActivityIndicator() H.StopActivityIndicator() H.ClearShaderCache()
            return H.PlayFullScreenMovie('a.mp4'), H.PlayFullScreenMovie('b.mp4', {r=1,g=0,b=0,a=1}),
                H.PlayFullScreenMovie('c.mp4', {r=0,g=1,b=0,a=1}, 3), H.PlayFullScreenMovie('', {r=0,g=0,b=1,a=1}, 1, 3),
                math.type(H.GetActivityIndicatorStyle()), tostring(H.New())"));
        // The movie with an empty name returns false, and the indicator style comes back as a Lua
        // integer.
        Assert.Equal(new object[] { true, true, true, false, "integer", "UnityEngine.Handheld" }, r);
        // The defaults are black with alpha 1, Full and AspectFit. A color argument replaces the
        // color, a third argument of 3 gives Hidden, and 1 and 3 give Minimal and Fill.
        Assert.Contains("PlayFullScreenMovie(a.mp4, RGBA(0.000, 0.000, 0.000, 1.000), Full, AspectFit)", log);
        Assert.Contains("PlayFullScreenMovie(b.mp4, RGBA(1.000, 0.000, 0.000, 1.000), Full, AspectFit)", log);
        Assert.Contains("PlayFullScreenMovie(c.mp4, RGBA(0.000, 1.000, 0.000, 1.000), Hidden, AspectFit)", log);
        Assert.Contains("PlayFullScreenMovie(, RGBA(0.000, 0.000, 1.000, 1.000), Minimal, Fill)", log);
        foreach (string call in new[] { "Vibrate", "StartActivityIndicator", "StopActivityIndicator", "GetActivityIndicatorStyle", "ClearShaderCache" })
            Assert.Contains("Handheld." + call + "()", log);
        r = lua.DoString(@"local H = UnityEngine.Handheld
            return select(2, pcall(H.PlayFullScreenMovie)), select(2, pcall(H.PlayFullScreenMovie, 'a', {}, 0, 0, 0)),
                pcall(H.Vibrate, 1)");
        // The range keeps the first three values, since pcall on Vibrate returns an error message
        // after its false.
        Assert.Equal(new object[] { "invalid arguments to method: UnityEngine.Handheld.PlayFullScreenMovie",
            "invalid arguments to method: UnityEngine.Handheld.PlayFullScreenMovie", false }, r[..3]);
    }

    // The error paths that every wrap rests on come back to Lua as errors that pcall catches.
    [Fact]
    public void WrapErrorsReachLua()
    {
        LuaState lua = Host.Start();
        lua["m1"] = new GameObject("m1").AddComponent<Manager>();
        object[] r = lua.DoString(@"local H = UnityEngine.Handheld
            local function fails(f, ...) local ok, e = pcall(f, ...) return not ok and e end
            return fails(H.ClearShaderCache, 1), fails(H.PlayFullScreenMovie, {}),
                fails(function() return m1 == H.New() end), fails(function() return PanCamera.canMove end),
                H.PlayFullScreenMovie('after.mp4')");
        // A surplus argument to a call that takes none is reported as a count mismatch.
        Assert.Equal("no overload for method takes '1' arguments", r[0]);
        Assert.Equal("bad argument #1 (string expected, got table)", r[1]);
        // Comparing a Manager with a Handheld fails with a cast error.
        Assert.Contains("Unable to cast", (string)r[2]);
        // canMove read through the PanCamera type, with no instance, fails as an index on nil.
        Assert.Contains("attempt to index canMove on a nil value", (string)r[3]);
        // After the caught errors, a normal call still succeeds.
        Assert.Equal(true, r[4]);
        // An error that no pcall catches surfaces in C# as a LuaException.
        Assert.Throws<LuaException>(() => lua.DoString("error('from Lua')"));
    }
}
