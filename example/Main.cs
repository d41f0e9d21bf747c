// The start: the host's part that Unity plays for these scripts. Starts Lua as the framework
// does, builds a small scene, hands its objects to a Lua script, runs about a second of frames
// with a short pointer sequence, and prints what each component then shows.
using System;
using System.IO;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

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

    public static void Main(string[] args)
    {
        LuaState lua = StartLua();

        new GameObject("Main Camera", typeof(Camera));
        LocalizeText title = Load<LocalizeText>("Title", c => c.UIKey = "title", typeof(RectTransform), typeof(Text));
        RawImage sheet = Load<RawImageAnimation>("Sheet", c => c.Fps = 24, typeof(RectTransform), typeof(RawImage)).GetComponent<RawImage>();
        lua["gameManager"] = new GameObject("GameManager").AddComponent<Manager>();
        lua["soundManager"] = new GameObject("SoundManager").AddComponent<Manager>();

        lua.DoFile(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "main.lua"));

        // About a second of frames; the pointer presses, drags, releases, clicks and scrolls.
        for (int frame = 0; frame < 60; frame++)
        {
            Engine.Frame(1f / 60);
        }

        Console.WriteLine("LocalizeText: " + title.GetComponent<Text>().text);
        Console.WriteLine("RawImageAnimation uvRect at " + Time.time.ToString("F2") + " s: " + sheet.uvRect);
    }
}
