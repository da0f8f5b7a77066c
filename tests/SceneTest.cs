using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>An action that counts the times it ran.</summary>
public class Counter : IAction
{
    public int count;

    public override void Do() { count++; }
}

/// <summary>Each test starts from a cleared engine; a scene is a builder loaded as level 0.</summary>
public abstract class SceneTest
{
    protected readonly List<string> logs = new List<string>();

    protected SceneTest()
    {
        Engine.Reset();
        Application.logMessageReceived += (condition, stack, type) => logs.Add(type + ": " + condition);
    }

    protected static void Scene(Action build)
    {
        Engine.SetScene(0, build);
        Engine.LoadLevel(0);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step(1f / 60);
    }

    protected static T Make<T>(string name = "Object") where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>Whether an active object of that name is in the scene.</summary>
    protected static bool Shown(string name)
    {
        return Array.Exists(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == name);
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);
    }

    protected static Counter Count(IEvent e)
    {
        Counter counter = e.gameObject.AddComponent<Counter>();
        e.actions = new IAction[] { counter };
        return counter;
    }

    /// <summary>Moves the pointer to a screen point, sets the button and runs a frame.</summary>
    protected static void Mouse(float x, float y, bool held)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.SetMouseButton(held);
        Frames(1);
    }

    protected static void Touches(params Touch[] touches)
    {
        Input.touches = touches;
        Frames(1);
    }

    protected static Touch Finger(float x, float y, TouchPhase phase, int id = 0)
    {
        return new Touch { position = new Vector2(x, y), phase = phase, fingerId = id };
    }

    protected static Camera MainCamera()
    {
        Camera cam = Make<Camera>("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }
}
