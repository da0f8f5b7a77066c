/*
 * Exercises the event and action components by building small scenes, wiring IAction arrays into
 * event components and then detecting which actions ran. ActionSetPlayerPrefs writing a
 * PlayerPrefs key serves as the detector in some tests, and Counter components in others. Scene,
 * Frames, Make, Count and the input helpers come from SceneTest. Frame counts in these asserts
 * match delays at 60 frames per second: a 0.5 s delay has not fired after 29 frames and has fired
 * by the 30th. The remaining classes cover timers, pointer events, saved values and action
 * composition with the same helpers.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>J14 life-cycle events, J28 shuffle.</summary>
public class EventTests : SceneTest
{
    /// <summary>
    /// Builds an action that writes the int 7 under key once delay seconds have passed, so a test
    /// can tell that it ran by checking the key. The default delay of 0 fires it at once.
    /// </summary>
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
        // A 0.5 s delay is 30 frames: the key is still missing after 29 frames and present after
        // the 30th.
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
            // Making other a child of target lets activating and deactivating target reach other's
            // enable and disable events.
            other.transform.parent = target.transform;
        });
        // After start-up, the enable and start events have fired, but nothing has been disabled
        // yet.
        Frames(2);
        Assert.True(PlayerPrefs.HasKey("enabled"));
        Assert.True(PlayerPrefs.HasKey("started"));
        Assert.False(PlayerPrefs.HasKey("disabled"));

        // Clearing every key leaves only what the toggle below causes visible.
        PlayerPrefs.DeleteAll();
        target.SetActive(false);
        target.SetActive(true);
        // A single frame is enough because OnEnable and OnDisable run during the SetActive calls
        // themselves.
        Frames(1);
        // The parent's deactivation reached the child's OnDisable; Start does not run again.
        Assert.True(PlayerPrefs.HasKey("enabled"));
        Assert.True(PlayerPrefs.HasKey("disabled"));
        Assert.False(PlayerPrefs.HasKey("started"));
    }

    [Fact]
    public void AppStartFiresOnceAcrossLoads()
    {
        // The static flag outlives scenes and tests, so it is reset here to give this test a first
        // app start.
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
        // Loading the same level a second time creates the EventOnAppStart again, but the key must
        // stay unwritten, so it fired only on the first load.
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
            // The second event's first slot is null. The blocked event must fire nothing, while
            // the null slot is logged and the action after it still runs.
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
        // The action is disabled after the scene is built but before its 0.5 s delay ends. The 40
        // frames run past that delay, and the key must stay unwritten.
        action.enabled = false;
        Frames(40);
        Assert.False(PlayerPrefs.HasKey("skipped"));
    }

    [Fact]
    public void ShuffleKeepsTheElementsAndReordersInPlace()
    {
        // A fixed seed makes the shuffle results the same on every run, so the moved check cannot
        // fail by chance.
        Random.InitState(3);
        List<int> list = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8 };
        bool moved = false;
        for (int i = 0; i < 5; i++)
        {
            // ShuffleList must return the very list it was given, reordered in place rather than
            // copied.
            IList result = UtilLists.ShuffleList(list);
            Assert.Same(list, result);
            moved |= !list.SequenceEqual(new[] { 1, 2, 3, 4, 5, 6, 7, 8 });
        }
        // Sorting shows that no element was lost or duplicated, and moved shows that at least one
        // of the five shuffles changed the order.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, list.OrderBy(x => x));
        Assert.True(moved);
    }
}

/// <summary>J15 timers, J16 pointer events.</summary>
public class TimerAndPointerTests : SceneTest
{
    [Fact]
    public void EventTimeIsDrivenByItsActions()
    {
        EventTime timer = null;
        Counter counter = null;
        Scene(() =>
        {
            timer = Make<EventTime>("Timer");
            timer.initialWaitTime = 0.5f;
            timer.repeatTime = 0.2f;
            counter = Count(timer);
        });
        // The initial wait of 0.5 s is 30 frames: no firing after 29 frames and one firing by
        // frame 32.
        Frames(29);
        Assert.Equal(0, counter.count);
        Frames(3);
        Assert.Equal(1, counter.count);

        GameObject go = timer.gameObject;
        ActionStartEventTime start = go.AddComponent<ActionStartEventTime>();
        ActionStopEventTime stop = go.AddComponent<ActionStopEventTime>();
        ActionToggleEventTime toggle = go.AddComponent<ActionToggleEventTime>();
        ActionResetEventTime reset = go.AddComponent<ActionResetEventTime>();
        start.eventTime = stop.eventTime = toggle.eventTime = reset.eventTime = timer;
        // After start, 14 more frames must add exactly one firing; with repeatTime 0.2 s that is
        // 12 frames.
        start.Do();
        Frames(14);
        Assert.Equal(2, counter.count);
        // Reset, then toggle, then stop, in this order, leave the timer stopped: a full second
        // passes with no firing.
        reset.Do();
        toggle.Do();
        stop.Do();
        Frames(60);
        Assert.Equal(2, counter.count);
        // Toggling it back on waits the initial 0.5 s again: no firing after 29 frames and one
        // more by 32.
        toggle.Do();
        Frames(29);
        Assert.Equal(2, counter.count);
        Frames(3);
        Assert.Equal(3, counter.count);
    }

    [Fact]
    public void RandomTimerAndIdlePlayerWaitTheirTime()
    {
        Counter random = null, idle = null;
        Scene(() =>
        {
            EventTimeRandom timer = Make<EventTimeRandom>("Random");
            timer.minTime = timer.maxTime = 1;
            random = Count(timer);
            EventIdlePlayer player = Make<EventIdlePlayer>("Idle");
            player.idleTime = 0.5f;
            player.repeat = false;
            idle = Count(player);
        });
        // The mouse is held for 59 frames, so the idle player sees input; the 1 s random timer
        // (minTime equals maxTime) has not fired yet either.
        Input.SetMouseButton(true);
        Frames(59);
        Assert.Equal(0, random.count);
        Assert.Equal(0, idle.count);
        // After release the random timer fires by frame 62. The idle event then needs another 0.5
        // s without input, checked after 60 frames, and fires once because repeat is false.
        Input.SetMouseButton(false);
        Frames(3);
        Assert.Equal(1, random.count);
        Frames(60);
        Assert.Equal(1, idle.count);
    }

    /// <summary>
    /// The added Collider2D gives the pointer something to hit.
    /// </summary>
    static T Target<T>(string name = "Target") where T : Component, new()
    {
        T target = Make<T>(name);
        target.gameObject.AddComponent<Collider2D>();
        return target;
    }

    [Fact]
    public void TapFiresOnAReleaseThatDidNotDrag()
    {
        Counter tap = null;
        Scene(() => { MainCamera(); tap = Count(Target<EventTap>()); });
        // A press and release at the same point is a tap. In the second sequence the press moves
        // 60 pixels before release, which counts as a drag and adds nothing.
        Mouse(400, 300, true);
        Mouse(400, 300, false);
        Frames(1);
        Assert.Equal(1, tap.count);
        Mouse(400, 300, true);
        Mouse(460, 300, true);
        Mouse(400, 300, false);
        Frames(1);
        Assert.Equal(1, tap.count);
    }

    [Fact]
    public void MouseEventsAreIgnoredOnMobile()
    {
        // The platform is set before the scene is built. On Android the mouse press fires neither
        // component, and only a finger reaches the touch event.
        Application.platform = RuntimePlatform.Android;
        Counter tap = null, touch = null;
        Scene(() => { MainCamera(); tap = Count(Target<EventTap>()); touch = Count(Target<EventTouch>("Touch")); });
        Mouse(400, 300, true);
        Mouse(400, 300, false);
        Frames(1);
        Assert.Equal(0, tap.count + touch.count);
        Touches(Finger(400, 300, TouchPhase.Began));
        Touches();
        Assert.Equal(1, touch.count);
    }

    [Fact]
    public void TouchAndTouchUpFireOnPressAndReleaseWithinTheirLock()
    {
        EventTouch touch = null;
        Counter down = null, up = null;
        Scene(() =>
        {
            MainCamera();
            touch = Target<EventTouch>();
            touch.lockTime = 1;
            down = Count(touch);
            up = Count(touch.gameObject.AddComponent<EventTouchUp>());
        });
        // Waits past the 1 s lockTime before the first touch. The second Began falls inside the
        // lock and does not count, while the release at 600,300 still fires touch-up.
        Frames(61);
        Touches(Finger(400, 300, TouchPhase.Began));
        Touches(Finger(600, 300, TouchPhase.Ended));
        Touches(Finger(400, 300, TouchPhase.Began));
        Touches();
        Assert.Equal(1, down.count);
        Assert.Equal(1, up.count);
        // The mouse press right after is still within the lock for touch-down, yet its release
        // fires touch-up a second time.
        Mouse(400, 300, true);
        Mouse(400, 300, false);
        Frames(1);
        Assert.Equal(1, down.count);
        Assert.Equal(2, up.count);
    }

    [Fact]
    public void LongPressFiresOnceForEachStillHold()
    {
        EventLock hold = null;
        Counter counter = null;
        Scene(() =>
        {
            MainCamera();
            hold = Target<EventLock>();
            hold.unLockTime = 0.5f;
            hold.lockSprite = new GameObject("Lock");
            counter = Count(hold);
        });
        // The press shows lockSprite at once. Holding for 1.5 s, past unLockTime 0.5, fires only
        // once, and the release hides the sprite.
        Mouse(400, 300, true);
        Assert.True(hold.lockSprite.activeSelf);
        Frames(90);
        Assert.Equal(1, counter.count);
        Mouse(400, 300, false);
        Assert.False(hold.lockSprite.activeSelf);

        // Here the press moves 50 pixels before the hold ends, so the hold fires nothing.
        Mouse(400, 300, true);
        Mouse(450, 300, true);
        Frames(60);
        Mouse(450, 300, false);
        Assert.Equal(1, counter.count);
    }

    [Fact]
    public void TriggerAndForwardedMouseMessages()
    {
        EventTrigger trigger = null;
        Counter fired = null, forwarded = null;
        OnMouseEventsToParent rootForwarder = null;
        Scene(() =>
        {
            MainCamera();
            trigger = Make<EventTrigger>("Trigger");
            trigger.lockTime = 0.5f;
            fired = Count(trigger);
            EventTouch parent = Make<EventTouch>("Parent");
            forwarded = Count(parent);
            OnMouseEventsToParent child = Target<OnMouseEventsToParent>("Child");
            child.down = true;
            child.transform.parent = parent.transform;
            rootForwarder = Make<OnMouseEventsToParent>("Root");
        });
        // 31 frames pass the 0.5 s lockTime. Two FireTrigger messages in a row count once because
        // the second falls inside the lock.
        Frames(31);
        trigger.gameObject.SendMessage("FireTrigger");
        trigger.gameObject.SendMessage("FireTrigger");
        // The press hits Child, whose down flag forwards it to Parent's EventTouch. Root has no
        // parent and ends up disabled.
        Mouse(400, 300, true);
        Assert.Equal(1, fired.count);
        Assert.Equal(1, forwarded.count);
        Assert.False(rootForwarder.enabled);
    }
}

/// <summary>J17 saved values, J18 composition.</summary>
public class SavedValueAndCompositionTests : SceneTest
{
    [Fact]
    public void ConditionalTriggersTheOptionOfTheSavedValue()
    {
        EventPlayerPrefsConditional conditional = null;
        Counter zero = null, five = null;
        ActionSetPlayerPrefs set = null;
        ActionTriggerPlayerPrefsConditional check = null;
        Scene(() =>
        {
            conditional = Make<EventPlayerPrefsConditional>("Score");
            conditional.key = "score";
            conditional.valueType = EventPlayerPrefsConditional.ValueType.intValue;
            zero = conditional.gameObject.AddComponent<Counter>();
            five = conditional.gameObject.AddComponent<Counter>();
            conditional.options = new[]
            {
                new Option { intValue = 0, actions = new IAction[] { zero } },
                new Option { intValue = 5, actions = new IAction[] { five } },
            };
            set = conditional.gameObject.AddComponent<ActionSetPlayerPrefs>();
            set.key = "score";
            set.valueType = ActionSetPlayerPrefs.ValueType.intValue;
            set.intValue = 5;
            check = conditional.gameObject.AddComponent<ActionTriggerPlayerPrefsConditional>();
        });
        // With no saved value yet, the 0 option fires once at start.
        Frames(1);
        Assert.Equal(1, zero.count);
        // After writing 5 and triggering the check again, only the 5 option fires.
        set.Do();
        check.Do();
        Frames(1);
        Assert.Equal(1, zero.count);
        Assert.Equal(1, five.count);

        // Both sides switch to bool; a saved true now matches option 0, whose boolValue is true.
        conditional.valueType = EventPlayerPrefsConditional.ValueType.boolValue;
        conditional.options[0].boolValue = true;
        set.valueType = ActionSetPlayerPrefs.ValueType.boolValue;
        set.boolValue = true;
        set.Do();
        check.Do();
        Frames(1);
        Assert.Equal(2, zero.count);
        Assert.Equal(1, five.count);
    }

    [Fact]
    public void HasKeyFiresWhenTheKeyAppearsAndRearmsAfterDelete()
    {
        Counter counter = null;
        ActionSetPlayerPrefs set = null;
        Scene(() =>
        {
            EventPlayerPrefsHasKey hasKey = Make<EventPlayerPrefsHasKey>("HasKey");
            hasKey.key = "name";
            counter = Count(hasKey);
            set = hasKey.gameObject.AddComponent<ActionSetPlayerPrefs>();
            set.key = "name";
            set.valueType = ActionSetPlayerPrefs.ValueType.stringValue;
            set.stringValue = "Ann";
        });
        // While the key is absent nothing fires. After set, the event fires once within three
        // frames.
        Frames(2);
        Assert.Equal(0, counter.count);
        set.Do();
        Frames(3);
        Assert.Equal(1, counter.count);
        Assert.Equal("Ann", PlayerPrefs.GetString("name"));
        // Deleting the key rearms the event, so writing a float under the same key fires it a
        // second time whatever the value type.
        set.valueType = ActionSetPlayerPrefs.ValueType.deleteKey;
        set.Do();
        Frames(1);
        set.valueType = ActionSetPlayerPrefs.ValueType.floatValue;
        set.floatValue = 1.5f;
        set.Do();
        Frames(2);
        Assert.Equal(2, counter.count);
        Assert.Equal(1.5f, PlayerPrefs.GetFloat("name"));
        // deleteAll removes the key at once, without stepping a frame.
        set.valueType = ActionSetPlayerPrefs.ValueType.deleteAll;
        set.Do();
        Assert.False(PlayerPrefs.HasKey("name"));
    }

    static Counter[] Counters(GameObject go, int n)
    {
        Counter[] counters = new Counter[n];
        // Each Counter is its own component, so several of them on one object count separately.
        for (int i = 0; i < n; i++) counters[i] = go.AddComponent<Counter>();
        return counters;
    }

    [Fact]
    public void SetSequenceAndRandomTriggerTheirActions()
    {
        GameObject go = null;
        Scene(() => go = new GameObject("Actions"));
        Counter[] all = Counters(go, 3);
        ActionTriggerActionsSet set = go.AddComponent<ActionTriggerActionsSet>();
        set.actions = all;
        // A set fires every one of its actions once per Do.
        set.Do();
        Frames(1);
        Assert.All(all, c => Assert.Equal(1, c.count));

        Counter[] steps = Counters(go, 2);
        ActionTriggerActionsSequence sequence = go.AddComponent<ActionTriggerActionsSequence>();
        // Each Do advances one slot, and the null slot still takes a turn. Without loop, five
        // calls run each counter once. With loop, three more calls reach the first counter again.
        sequence.actions = new IAction[] { steps[0], null, steps[1] };
        for (int i = 0; i < 5; i++) sequence.Do();
        Frames(1);
        Assert.Equal(1, steps[0].count);
        Assert.Equal(1, steps[1].count);
        sequence.loop = true;
        for (int i = 0; i < 3; i++) sequence.Do();
        Frames(1);
        Assert.Equal(2, steps[0].count);

        Counter[] picks = Counters(go, 4);
        ActionTriggerActionsRandom random = go.AddComponent<ActionTriggerActionsRandom>();
        // picks[3] appears in two slots. Asking for three must leave exactly three counters at 1,
        // so no counter is fired twice.
        random.actions = new IAction[] { picks[0], picks[1], picks[2], picks[3], picks[3] };
        random.numberOfActionsToTrigger = 3;
        random.Do();
        Frames(1);
        Assert.Equal(3, System.Array.FindAll(picks, c => c.count == 1).Length);
        // Asking for nine from three slots, with picks[1] twice, raises the total only from 3 to
        // 5, so two distinct actions fire.
        random.numberOfActionsToTrigger = 9;
        random.actions = new IAction[] { picks[0], picks[1], picks[1] };
        random.Do();
        Frames(1);
        Assert.Equal(5, picks[0].count + picks[1].count + picks[2].count + picks[3].count);
    }

    [Fact]
    public void RandomEventChainAndBlocks()
    {
        EventRandomAction random = null;
        EventTime0 chained = null;
        Drag drag = null;
        Counter[] picks = null;
        Counter chainedCounter = null;
        Scene(() =>
        {
            random = Make<EventRandomAction>("Random");
            picks = Counters(random.gameObject, 2);
            random.actions = new IAction[] { picks[0], picks[1], picks[0] };
            random.numberOfActionsToTrigger = 5;
            chained = Make<EventTime0>("Chained");
            chained.enabled = false;
            chainedCounter = Count(chained);
            drag = Make<Drag>("Drag");
        });
        Frames(1);
        // Asking for five from three slots, with picks[0] twice, yields two firings in total.
        random.notify();
        Frames(1);
        Assert.Equal(2, picks[0].count + picks[1].count);

        GameObject go = random.gameObject;
        ActionChainEvent chain = go.AddComponent<ActionChainEvent>();
        chain.eventToChain = chained;
        ActionBlockEvent block = go.AddComponent<ActionBlockEvent>();
        block.eventToBlock = chained;
        // Chaining fires the disabled event once. Blocking with the default targetValue stops the
        // chain, and a block with targetValue false lets it fire again.
        chain.Do();
        Frames(1);
        Assert.Equal(1, chainedCounter.count);
        block.Do();
        chain.Do();
        Frames(1);
        Assert.Equal(1, chainedCounter.count);
        block.targetValue = false;
        block.Do();
        chain.Do();
        Frames(1);
        Assert.Equal(2, chainedCounter.count);

        // Blocking the random event itself makes notify fire nothing.
        block.eventToBlock = random;
        block.targetValue = true;
        block.Do();
        random.notify();
        Frames(1);
        Assert.Equal(2, picks[0].count + picks[1].count);

        ActionBlockDrag blockDrag = drag.gameObject.AddComponent<ActionBlockDrag>();
        // The block takes effect at once, without a frame.
        blockDrag.Do();
        Assert.True(drag.Blocked);
    }
}
