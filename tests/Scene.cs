using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh play session for each test, as the example host builds it: the engine and the ad bridge
/// start clean, and what the stand-ins print is kept in output.
/// </summary>
public abstract class Scene : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected Scene()
    {
        Engine.Reset();
        Screen.width = 1280;
        MopubAirpush.isInitialized = MopubAirpush.bannerad = false;
        AdHandler.ins = null;
        MopubAirpush.banner = MopubAirpush.banner2 = MopubAirpush.instertitial = null;
        new AndroidJavaClass("com.unity3d.player.UnityPlayer").SetStatic("currentActivity", new AndroidJavaObject("android.app.Activity"));
        Console.SetOut(output);
    }

    protected static T Make<T>(string name, float x = 0, float y = 0) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        return go.AddComponent<T>();
    }

    protected static PointerEventData At(float x, float y)
    {
        return new PointerEventData { position = new Vector2(x, y) };
    }

    protected string Take()
    {
        var text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
