using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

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

    protected static Camera MainCamera()
    {
        Camera cam = Make<Camera>("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }
}
