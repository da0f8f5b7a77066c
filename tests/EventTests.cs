using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>J14 life-cycle events, J28 shuffle.</summary>
public class EventTests : SceneTest
{
    static ActionSetPlayerPrefs SetPref(GameObject go, string key, float delay = 0)
    {
        ActionSetPlayerPrefs action = go.AddComponent<ActionSetPlayerPrefs>();
        action.key = key;
        action.valueType = ActionSetPlayerPrefs.ValueType.intValue;
        action.intValue = 7;
        action.delay = delay;
        return action;
    }

    [Fact]
    public void OnAwakeTriggersItsActionAfterTheDelay()
    {
        Scene(() =>
        {
            GameObject go = new GameObject("Event");
            ActionSetPlayerPrefs action = SetPref(go, "written", 0.5f);
            go.AddComponent<EventOnAwake>().actions = new IAction[] { action };
        });
        Frames(29);
        Assert.False(PlayerPrefs.HasKey("written"));
        Frames(1);
        Assert.Equal(7, PlayerPrefs.GetInt("written"));
    }

    [Fact]
    public void EnableDisableAndStartEventsFireOnTheirMessages()
    {
        GameObject target = null;
        Scene(() =>
        {
            target = new GameObject("Target");
            target.AddComponent<EventOnEnable>().actions = new IAction[] { SetPref(target, "enabled") };
            GameObject other = new GameObject("Other");
            other.AddComponent<EventOnDisable>().actions = new IAction[] { SetPref(other, "disabled") };
            other.AddComponent<EventTime0>().actions = new IAction[] { SetPref(other, "started") };
            other.transform.parent = target.transform;
        });
        Frames(2);
        Assert.True(PlayerPrefs.HasKey("enabled"));
        Assert.True(PlayerPrefs.HasKey("started"));
        Assert.False(PlayerPrefs.HasKey("disabled"));

        PlayerPrefs.DeleteAll();
        target.SetActive(false);
        target.SetActive(true);
        Frames(1);
        // The parent's deactivation reached the child's OnDisable; Start does not run again.
        Assert.True(PlayerPrefs.HasKey("enabled"));
        Assert.True(PlayerPrefs.HasKey("disabled"));
        Assert.False(PlayerPrefs.HasKey("started"));
    }

    [Fact]
    public void AppStartFiresOnceAcrossLoads()
    {
        EventOnAppStart.notified = false;
        Engine.SetScene(1, () =>
        {
            GameObject go = new GameObject("Start");
            go.AddComponent<EventOnAppStart>().actions = new IAction[] { SetPref(go, "appStart") };
        });
        Engine.LoadLevel(1);
        Frames(2);
        Assert.True(PlayerPrefs.HasKey("appStart"));
        PlayerPrefs.DeleteAll();
        Application.LoadLevel(1);
        Frames(3);
        Assert.False(PlayerPrefs.HasKey("appStart"));
    }

    [Fact]
    public void BlockedEventsAndEmptySlots()
    {
        EventTime0 blocked = null;
        Scene(() =>
        {
            GameObject go = new GameObject("Event");
            blocked = go.AddComponent<EventTime0>();
            blocked.actions = new IAction[] { SetPref(go, "blocked") };
            blocked.blocked = true;
            go.AddComponent<EventTime0>().actions = new IAction[] { null, SetPref(go, "afterEmpty") };
        });
        Frames(2);
        Assert.False(PlayerPrefs.HasKey("blocked"));
        Assert.True(PlayerPrefs.HasKey("afterEmpty"));
        Assert.Contains(logs, l => l.Contains("There is an event with an empty action"));
    }

    [Fact]
    public void DelayedActionIsSkippedWhenDisabledMeanwhile()
    {
        ActionSetPlayerPrefs action = null;
        Scene(() =>
        {
            GameObject go = new GameObject("Event");
            action = SetPref(go, "skipped", 0.5f);
            go.AddComponent<EventOnAwake>().actions = new IAction[] { action };
        });
        action.enabled = false;
        Frames(40);
        Assert.False(PlayerPrefs.HasKey("skipped"));
    }

    [Fact]
    public void ShuffleKeepsTheElementsAndReordersInPlace()
    {
        Random.InitState(3);
        List<int> list = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8 };
        bool moved = false;
        for (int i = 0; i < 5; i++)
        {
            IList result = UtilLists.ShuffleList(list);
            Assert.Same(list, result);
            moved |= !list.SequenceEqual(new[] { 1, 2, 3, 4, 5, 6, 7, 8 });
        }
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, list.OrderBy(x => x));
        Assert.True(moved);
    }
}
