using System;
using System.IO;
using LuaInterface;
using UnityEngine;
using Xunit;

// The engine stand-in's state (time, input, scene) is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part, as the example plays it, on an empty scene.
static class Host
{
    public static LuaState Start()
    {
        Engine.Reset();
        return Example.StartLua();
    }

    public static void Frames(int count, float deltaTime = 1f / 60)
    {
        for (int i = 0; i < count; i++) Engine.Frame(deltaTime);
    }

    // What the action logs.
    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }
}
