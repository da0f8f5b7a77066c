/*
 * Checks UI helpers, dragging, gestures, sliders, layout followers and the sleep setting by
 * building objects with Make and Child, injecting mouse or touch input and stepping frames. In
 * these asserts the camera from MainCamera maps screen point 400,300 to the world origin, and 60
 * pixels to one world unit. DragScene builds a shared drag scene into instance fields that the two
 * drag tests then read.
 */
using UnityEngine;
using Xunit;

/// <summary>J22 UI helpers, J23 dragging, J24 gestures and touches, J25 sliding, J26 layout and
/// following, J27 screen sleep.</summary>
public class InputTests : SceneTest
{
    /// <summary>
    /// Creates the component, parents it and sets its local y only; x and z stay 0.
    /// </summary>
    static T Child<T>(string name, Transform parent, float y = 0) where T : Component, new()
    {
        T c = Make<T>(name);
        c.transform.parent = parent;
        c.transform.localPosition = new Vector3(0, y, 0);
        return c;
    }

    [Fact]
    public void TableBookmarkSortAndViewport()
    {
        MainCamera();
        UITable table = Make<UITable>("Table");
        // R0 starts at y 5 and R1 is hidden, so the reposition skips R1: R0 moves to 0 and R2 sits
        // directly below it at -1.
        Transform[] rows = { Child<UILabel>("R0", table.transform, 5).transform, Child<UILabel>("R1", table.transform).transform, Child<UILabel>("R2", table.transform).transform };
        rows[1].gameObject.SetActive(false);
        table.gameObject.AddComponent<ActionRepositionTable>().Do();
        Assert.Equal(0, rows[0].localPosition.y);
        Assert.Equal(-1, rows[2].localPosition.y);

        UIPanel panel = Make<UIPanel>("Panel");
        panel.gameObject.AddComponent<UICenterOnChild>();
        ActionSetScrollViewBookmark bookmark = Child<ActionSetScrollViewBookmark>("Bookmarks", panel.transform);
        bookmark.gameObject.AddComponent<ScrollViewController>();
        bookmark.bookmarkTransform = Child<UILabel>("Mark", panel.transform, -3).transform;
        // With UICenterOnChild present, the bookmark moves the panel so the mark reaches world y 0
        // within two seconds. This holds for a mark below the centre at -3 and for one above it at
        // 4.
        bookmark.Do();
        Frames(120);
        Assert.Equal(0, bookmark.bookmarkTransform.position.y, 2);
        bookmark.bookmarkTransform = Child<UILabel>("Mark2", panel.transform, 4).transform;
        bookmark.Do();
        Frames(120);
        Assert.Equal(0, bookmark.bookmarkTransform.position.y, 2);

        // Here the centerer is removed and the scroll view can only move vertically. The mark sits
        // at 2,-5 with offset 1,1, so y ends at 5 + 1 = 6 while x stays 0.
        Object.Destroy(panel.GetComponent<UICenterOnChild>());
        Frames(1);
        panel.clipping = UIDrawCall.Clipping.SoftClip;
        panel.gameObject.AddComponent<UIScrollView>().canMoveHorizontally = false;
        bookmark.offset = new Vector3(1, 1, 0);
        bookmark.bookmarkTransform.localPosition = new Vector3(2, -5, 0);
        bookmark.Do();
        Frames(120);
        Assert.Equal(0, panel.transform.localPosition.x, 2);
        Assert.Equal(6, panel.transform.localPosition.y, 2);

        UISortBehaviour sort = Make<Renderer>("Quad").gameObject.AddComponent<UISortBehaviour>();
        sort.widgetInFrontOfMe = rows[0].GetComponent<UILabel>();
        sort.widgetInFrontOfMe.drawCall = new UIDrawCall { renderQueue = 3000 };
        UIViewport viewport = Make<Camera>("Viewport").gameObject.AddComponent<UIViewport>();
        viewport.topLeft = Make<Transform>("TL").transform;
        viewport.topLeft.position = new Vector3(-2, 2, 0);
        viewport.bottomRight = Make<Transform>("BR").transform;
        viewport.bottomRight.position = new Vector3(2, -2, 0);
        Frames(2);
        // The quad is sorted one queue below the widget's draw call: 3000 - 1 = 2999.
        Assert.Equal(2999, sort.GetComponent<Renderer>().materials[0].renderQueue);
        Camera cam = viewport.GetComponent<Camera>();
        // The corners at ±2 units span 240 by 240 pixels around 400,300, so x is 280 / 800 = 0.35,
        // y is 180 / 600 = 0.3, width is 240 / 800 = 0.3 and height is 240 / 600 = 0.4.
        Assert.Equal(new Rect(0.35f, 0.3f, 0.3f, 0.4f), cam.rect);
        Assert.Equal(0.4f, cam.orthographicSize, 4);
    }

    /// <summary>
    /// Filled by DragScene; the three counters count the handler's start, move and end events.
    /// </summary>
    Drag drag;
    DragEventHandler handler;
    int starts, moves, ends;

    void DragScene()
    {
        Scene(() =>
        {
            MainCamera();
            drag = Make<Drag>("Drag");
            drag.gameObject.AddComponent<Collider2D>();
            // dragY 0 limits the drag to x, and the handler's dragX 0 limits it to y.
            drag.dragY = 0;
            drag.actionsBegin = new IAction[] { drag.gameObject.AddComponent<Counter>() };
            drag.actionsEnd = new IAction[] { drag.gameObject.AddComponent<Counter>() };
            handler = Make<DragEventHandler>("Handler");
            handler.transform.position = new Vector3(0, -3, 0);
            handler.gameObject.AddComponent<Collider2D>();
            handler.dragX = 0;
            handler.OnDragStart += () => starts++;
            handler.OnDragMove += p => moves++;
            handler.OnDragEnd += () => ends++;
        });
    }

    [Fact]
    public void DragFollowsTheMouseMovementOnItsAxes()
    {
        DragScene();
        // The press lands 10 pixels right of the centre and moves by 60,30. Only the x part moves
        // the drag, by one unit. JustDragged is still set right after the release and clears
        // within 20 frames.
        Mouse(410, 300, true);
        Mouse(470, 330, true);
        Mouse(470, 330, false);
        Frames(1);
        Near(new Vector3(1, 0, 0), drag.transform.position);
        Assert.Equal(1, ((Counter)drag.actionsBegin[0]).count);
        Assert.Equal(1, ((Counter)drag.actionsEnd[0]).count);
        Assert.True(drag.JustDragged);
        Frames(20);
        Assert.False(drag.JustDragged);

        // The handler at world y -3 is pressed at screen y 120 and moved by 60,30. Only y follows,
        // by 30 / 60 = 0.5 unit, to -2.5.
        Mouse(400, 120, true);
        Mouse(460, 150, true);
        Mouse(460, 150, false);
        Near(new Vector3(0, -2.5f, 0), handler.transform.position);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { starts, moves, ends });
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void DragFollowsOneFingerOnMobile()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        DragScene();
        Frames(1);
        // Only finger 3 drives the first drag, and finger 4 moving elsewhere has no effect. The
        // Canceled phase ends the handler's drag just as Ended would.
        Touches(Finger(400, 300, TouchPhase.Began, 3));
        Touches(Finger(460, 330, TouchPhase.Moved, 3), Finger(100, 100, TouchPhase.Moved, 4));
        Touches(Finger(460, 330, TouchPhase.Ended, 3));
        Touches(Finger(400, 120, TouchPhase.Began, 5));
        Touches(Finger(460, 150, TouchPhase.Stationary, 5));
        Touches(Finger(460, 150, TouchPhase.Canceled, 5));
        Near(new Vector3(1, 0, 0), drag.transform.position);
        Assert.Equal(1, ((Counter)drag.actionsEnd[0]).count);
        Near(new Vector3(0, -2.5f, 0), handler.transform.position);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { starts, moves, ends });
    }

    [Fact]
    public void GesturesReportWorldPositionsAndEndOutsideTheBounds()
    {
        GestureEventHandler gestures = null;
        TouchEventHandler touch = null;
        System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
        Scene(() =>
        {
            MainCamera();
            gestures = Make<GestureEventHandler>("Gestures");
            gestures.bounds = gestures.gameObject.AddComponent<Collider2D>();
            gestures.bounds.size = new Vector2(4, 4);
            gestures.OnDragStart += p => seen.Add("start " + System.Math.Round(p.x, 2));
            gestures.OnDragMove += p => seen.Add("move " + System.Math.Round(p.x, 2));
            gestures.OnDragEnd += p => seen.Add("end " + System.Math.Round(p.x, 2));
            touch = Make<TouchEventHandler>("Touch");
            touch.transform.position = new Vector3(1, 0, -1);
            touch.gameObject.AddComponent<Collider2D>();
            touch.OnTouched += p => seen.Add("touched " + p.x + " " + p.z);
        });
        // The mouse tap at 460 pixels (x 1) gives start, move and end. The touched entry reports
        // the TouchEventHandler's x 1 and z -1. The move to 580 pixels (x 3) leaves the 4-unit
        // bounds and ends the gesture, so the final empty touch list adds nothing. The
        // mousePosition change has no effect on this touch sequence.
        Mouse(460, 300, true);
        Mouse(460, 300, false);
        Touches(Finger(460, 300, TouchPhase.Began));
        Touches(Finger(460, 300, TouchPhase.Began), Finger(400, 300, TouchPhase.Moved, 1));
        Input.mousePosition = new Vector3(400, 300, 0);
        Touches(Finger(580, 300, TouchPhase.Moved));
        Touches();
        Assert.Equal(new[] { "start 1", "move 1", "end 1", "start 1", "touched 1 -1", "start 1", "end 3" }, seen);
    }

    [Fact]
    public void SlidersArePulledBackInsideTheirLimits()
    {
        DragSlider slider = null;
        DragSliderConstrainer constrained = null;
        Scene(() =>
        {
            Camera cam = MainCamera();
            slider = Make<DragSlider>("Slider");
            slider.gameObject.AddComponent<Collider2D>();
            slider.cam = cam;
            slider.myRigidBody = slider.gameObject.AddComponent<Rigidbody2D>();
            slider.limitLeft = slider.limitDown = new GameObject("LeftDown");
            slider.limitLeft.transform.position = new Vector3(-5, -5, 0);
            slider.limitRight = slider.limitUp = new GameObject("RightUp");
            slider.limitRight.transform.position = new Vector3(5, 5, 0);
            slider.dragY = 0;
            Camera far = Make<Camera>("Far");
            far.transform.position = new Vector3(100, 0, -10);
            constrained = Make<DragSliderConstrainer>("Constrained");
            constrained.transform.position = new Vector3(110, 0, 0);
            constrained.cam = far;
            constrained.myRigidBody = constrained.gameObject.AddComponent<Rigidbody2D>();
            constrained.maxX = 5;
        });
        // While held, the slider follows only x, one unit for 60 pixels. After release it keeps a
        // rightward velocity and settles at the right limit of 5. The constrainer ends at 105, its
        // maxX of 5 from its camera's x of 100.
        Mouse(400, 300, true);
        Mouse(460, 360, true);
        Near(new Vector3(1, 0, 0), slider.transform.position);
        Mouse(460, 360, false);
        Frames(1);
        Assert.True(slider.myRigidBody.velocity.x > 0);
        Frames(60);
        Assert.InRange(slider.transform.position.x, 4.9f, 5.1f);
        Assert.InRange(constrained.transform.position.x, 104.9f, 105.1f);
    }

    [Fact]
    public void LayoutAndFollowersTrackTheirTargets()
    {
        GameObject target = null, mirror = null;
        FixedTransformRotation fixedRotation = null;
        AutoLayerSlide slide = null;
        AutomaticScreenPosition edge = null;
        FollowTransform follower = null;
        FollowGameObject followGo = null;
        SetSleepTime sleep = null;
        Scene(() =>
        {
            Camera cam = MainCamera();
            slide = Make<AutoLayerSlide>("Slide");
            slide.cam = cam;
            slide.option = 3;
            edge = Make<AutomaticScreenPosition>("Edge");
            edge.offsetX = 1;
            target = new GameObject("Target");
            target.transform.position = new Vector3(3, 4, 0);
            target.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
            followGo = Make<FollowGameObject>("FollowGo");
            followGo.go = target;
            follower = Make<FollowTransform>("Follow");
            follower.normal = target.transform;
            follower.followNonActive = false;
            fixedRotation = Make<FixedTransformRotation>("Fixed");
            fixedRotation.transform.rotation = target.transform.rotation;
            mirror = Make<CopyActiveState>("Mirror").gameObject;
            mirror.GetComponent<CopyActiveState>().otherGo = target;
            sleep = Make<SetSleepTime>("Sleep");
            sleep.sleepType = SetSleepTime.SleepType.neverSleep;
        });
        Frames(1);
        // With option 3 the slide sits at twice the left screen edge, 2 × (-400 / 60). The edge
        // object sits one offsetX unit right of the left edge.
        Assert.Equal(-400 / 60f * 2, slide.transform.position.x, 3);
        Assert.Equal(-400 / 60f + 1, edge.transform.position.x, 3);
        Assert.Equal(90, fixedRotation.transform.rotation.eulerAngles.z, 2);
        Assert.Equal(target.transform.position, followGo.transform.position);
        Assert.Equal(90, follower.transform.rotation.eulerAngles.z, 2);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);

        // Once the target is deactivated and moved, the mirror copies its inactive state, while
        // the follower (followNonActive false) stays at the old 3,4.
        target.SetActive(false);
        target.transform.position = Vector3.zero;
        Frames(1);
        Assert.False(mirror.activeSelf);
        Assert.Equal(new Vector3(3, 4, 0), follower.transform.position);
    }
}
