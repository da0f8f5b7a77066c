/*
 * Tests action components on an actor object. Each test builds the actor with an Animator, adds
 * actions with Add, sets their fields, calls Do, and then checks the animator, scene objects,
 * transforms, sprites, time scale or captured log lines. Scene runs the setup code for a test, and
 * Frames steps the given number of frames. Tests call Frames before they check destruction,
 * spawned copies and smooth changes. The go and animator fields carry the actor between Build, Add
 * and the test body.
 */
using UnityEngine;
using Xunit;

/// <summary>J19 animator actions, J20 object actions, J21 look and time actions.</summary>
public class ActionTests : SceneTest
{
    /// <summary>
    /// The actor that Add puts components on. Build sets it, or a test's own Scene callback does.
    /// </summary>
    GameObject go;
    Animator animator;

    /// <summary>
    /// Creates the actor inside the Scene setup. Tests that must add actions during setup repeat
    /// these two lines in their own callback instead.
    /// </summary>
    void Build()
    {
        Scene(() =>
        {
            go = new GameObject("Actor");
            animator = go.AddComponent<Animator>();
        });
    }

    /// <summary>
    /// Needs go to be set first, because every component is added to the current actor.
    /// </summary>
    T Add<T>() where T : Component, new()
    {
        return go.AddComponent<T>();
    }

    [Fact]
    public void AnimatorActionsSetTheirParameters()
    {
        ActionSetAnimatorsTrigger triggers = null;
        Scene(() =>
        {
            go = new GameObject("Actor");
            animator = go.AddComponent<Animator>();
            triggers = Add<ActionSetAnimatorsTrigger>();
            // The list of animators is left empty, yet the check below still expects Wave to be
            // set on the actor's own animator.
            triggers.animators = new Animator[0];
            triggers.triggerName = "Wave";
        });
        ActionSetAnimatorBool toggle = Add<ActionSetAnimatorBool>();
        toggle.booleanName = "Open";
        // With the toggle flag set, each Do flips the bool, so it reads true after the first call
        // and false after the second.
        toggle.toogle = true;
        toggle.Do();
        Assert.True(animator.GetBool("Open"));
        toggle.Do();
        Assert.False(animator.GetBool("Open"));

        ActionSetAnimatorInt integer = Add<ActionSetAnimatorInt>();
        integer.integerName = "Level";
        integer.integerValue = 3;
        integer.Do();
        ActionSetAnimatorFloat real = Add<ActionSetAnimatorFloat>();
        real.floatName = "Speed";
        real.floatValue = 0.5f;
        real.Do();
        ActionSetAnimatorTrigger trigger = Add<ActionSetAnimatorTrigger>();
        trigger.triggerName = "Jump";
        trigger.Do();
        triggers.Do();
        Assert.True(animator.GetBool("Wave"));
        Assert.Equal(3, animator.GetInteger("Level"));
        Assert.Equal(0.5f, animator.GetFloat("Speed"));
        Assert.True(animator.GetBool("Jump"));

        ActionAnimatorInitializer initializer = Add<ActionAnimatorInitializer>();
        // Expected to be disabled straight after AddComponent, before any Do.
        Assert.False(initializer.enabled);
        initializer.animBools = new[] { "A", "B" };
        initializer.Do();
        Assert.True(animator.GetBool("A") && animator.GetBool("B"));

        ActionEnableAnimator enable = Add<ActionEnableAnimator>();
        enable.anim = animator;
        enable.targetValue = false;
        enable.Do();
        Assert.False(animator.enabled);
    }

    [Fact]
    public void AnimationsPlayByClipAndInSequence()
    {
        ActionPlayAnimation play = null, missing = null;
        ActionPlayAnimationSequence sequence = null;
        Scene(() =>
        {
            go = new GameObject("Actor");
            animator = go.AddComponent<Animator>();
            play = Add<ActionPlayAnimation>();
            play.animClip = new AnimationClip { name = "Wave" };
            play.layer = 1;
            missing = Add<ActionPlayAnimation>();
            sequence = Add<ActionPlayAnimationSequence>();
            sequence.animTriggers = new[] { "First", "Second" };
        });
        // One frame runs before the checks, and after it the action that was given no clip is
        // expected to be disabled.
        Frames(1);
        play.Do();
        Assert.True(animator.GetCurrentAnimatorStateInfo(1).IsName("Wave"));
        Assert.False(missing.enabled);
        // Each Do sets the next trigger in order, First and then Second. After the last one the
        // sequence is expected to disable itself.
        sequence.Do();
        Assert.True(animator.GetBool("First") && !animator.GetBool("Second"));
        Assert.True(sequence.enabled);
        sequence.Do();
        Assert.True(animator.GetBool("Second"));
        Assert.False(sequence.enabled);
    }

    [Fact]
    public void ObjectActionsEnableSwitchParentAndDestroy()
    {
        Build();
        GameObject a = new GameObject("A"), b = new GameObject("B"), c = new GameObject("C");
        ActionEnableGameObject enable = Add<ActionEnableGameObject>();
        enable.go = a;
        // Disables A, and the switcher below turns it back on.
        enable.targetValue = false;
        enable.Do();
        Assert.False(a.activeSelf);

        ActionSwitchGameObjects switcher = Add<ActionSwitchGameObjects>();
        switcher.gameObjects = new[] { a, b };
        switcher.gameObjectOn = a;
        // Turns on gameObjectOn (A) and turns off the other listed object (B).
        switcher.Do();
        Assert.True(a.activeSelf);
        Assert.False(b.activeSelf);

        ActionSetParent parent = Add<ActionSetParent>();
        parent.go = c;
        parent.newParent = a;
        parent.Do();
        Assert.Same(a.transform, c.transform.parent);
        parent.newParent = null;
        // A null newParent is expected to detach C back to the root.
        parent.Do();
        Assert.Null(c.transform.parent);

        c.tag = "Enemy";
        ActionDestroyGameObjects destroy = Add<ActionDestroyGameObjects>();
        destroy.targetTag = "Enemy";
        // The first Do destroys only C, the one Enemy. After one frame, C tests false while the
        // actor still tests true.
        destroy.Do();
        Frames(1);
        Assert.False(c);
        Assert.True(go);
        // With no Enemy left, a second Do is expected to destroy the actor itself.
        destroy.Do();
        Frames(1);
        Assert.False(go);
    }

    [Fact]
    public void SpawnedCopiesAreParentedAndComponentsSwitchedByType()
    {
        Build();
        MainCamera();
        // The prefab's own EventTime0 is not among the two copies found below, so only spawned
        // copies are counted.
        GameObject prefab = Engine.Prefab("Prefab");
        GameObject child = new GameObject("Child");
        child.transform.parent = prefab.transform;
        EventTime0 prefabEvent = prefab.AddComponent<EventTime0>();
        prefabEvent.actions = new IAction[] { prefab.AddComponent<Counter>() };

        ActionSpawnPrefab spawn = Add<ActionSpawnPrefab>();
        spawn.prefab = prefab;
        spawn.offset = new Vector3(1, 0, 0);
        // First spawn: the actor's position (2,2,0) plus the offset (1,0,0) gives (3,2,0), which
        // is checked on copies[0].
        go.transform.position = new Vector3(2, 2, 0);
        spawn.Do();
        spawn.spawnOnMouse = true;
        // The pointer is 60 pixels right of the centre of the default 800x600 screen. The copy
        // spawned there is expected at world x 2, to 3 decimal places.
        Input.mousePosition = new Vector3(400 + 60, 300, 0);
        spawn.Do();
        Frames(2);
        EventTime0[] copies = Object.FindObjectsOfType<EventTime0>();
        Assert.Equal(2, copies.Length);
        Assert.Equal(new Vector3(3, 2, 0), copies[0].transform.position);
        Assert.Equal(2, copies[1].transform.position.x, 3);
        Assert.Same(go.transform, copies[0].transform.parent);
        // The copy's Counter ran once over the two frames and belongs to the copy rather than the
        // prefab, while the prefab's own Counter stays at 0.
        Assert.Equal(1, ((Counter)copies[0].actions[0]).count);
        Assert.NotSame(prefab, ((Counter)copies[0].actions[0]).gameObject);
        Assert.Equal(0, ((Counter)prefabEvent.actions[0]).count);

        ActionSetComponentEnabled disable = Add<ActionSetComponentEnabled>();
        // Given one component instance, the action is expected to disable every component of that
        // type, so both copies end disabled.
        disable.allOfOneType = copies[0];
        disable.Do();
        Assert.False(copies[0].enabled || copies[1].enabled);
    }

    [Fact]
    public void TransformAndScaleChangeAtOnceOrSmoothly()
    {
        Build();
        Transform destination = new GameObject("Destination").transform;
        destination.position = new Vector3(4, 0, 0);
        destination.localScale = new Vector3(2, 2, 2);
        ActionChangeTransform move = Add<ActionChangeTransform>();
        move.destination = destination;
        move.position = move.scale = move.smooth = true;
        move.Do();
        Frames(5);
        // After 5 of the frames the smooth move is partway along, with x between 1 and 3.9. After
        // 60 more frames position and scale match the destination exactly.
        Assert.InRange(go.transform.position.x, 1, 3.9f);
        Frames(60);
        Assert.Equal(destination.position, go.transform.position);
        Assert.Equal(destination.localScale, go.transform.localScale);

        GameObject shadow = new GameObject("Shadow");
        shadow.tag = "Shadow";
        // No target is set here, and the Shadow-tagged object is expected to change: at once the
        // scale goes from 1 to 2.
        ActionChangeScale scale = Add<ActionChangeScale>();
        scale.scaleMultiplier = 2;
        scale.Do();
        Assert.Equal(new Vector3(2, 2, 2), shadow.transform.localScale);
        scale.smooth = true;
        // Two smooth doublings, each given 70 frames to settle, take the scale from 2 to 4 and
        // then to 8.
        scale.Do();
        Frames(70);
        scale.Do();
        Frames(70);
        Assert.Equal(new Vector3(8, 8, 8), shadow.transform.localScale);
    }

    [Fact]
    public void LookTimeAndLogActions()
    {
        Build();
        SpriteRenderer sprite = Add<SpriteRenderer>();
        // Tagged Paintable. The tag-based colour action below is given no renderer and is expected
        // to reach this sprite.
        sprite.tag = "Paintable";
        ActionSetSprite setSprite = Add<ActionSetSprite>();
        setSprite.spriteRenderer = sprite;
        setSprite.sprite = new Sprite();
        setSprite.Do();
        Assert.Same(setSprite.sprite, sprite.sprite);
        ActionSetSpriteColor color = Add<ActionSetSpriteColor>();
        color.sprites = new[] { sprite };
        // No colour is set on this action, yet the sprite is expected to turn black.
        color.Do();
        Assert.Equal(Color.black, sprite.color);
        ActionSetSpriteColorTag colorTag = Add<ActionSetSpriteColorTag>();
        colorTag.color = Color.white;
        colorTag.smooth = true;
        colorTag.Do();
        Frames(3);
        // After 3 frames the smooth change from black to white is partway, with red between 0.1
        // and 0.9. After 60 more frames it is exactly white.
        Assert.InRange(sprite.color.r, 0.1f, 0.9f);
        Frames(60);
        Assert.Equal(Color.white, sprite.color);

        ParticleSystem particles = Add<ParticleSystem>();
        ActionPlayParticles play = Add<ActionPlayParticles>();
        play.color = Color.black;
        // The particle action is expected to start the actor's ParticleSystem and set its start
        // colour.
        play.Do();
        Assert.True(particles.isPlaying);
        Assert.Equal(Color.black, particles.startColor);

        ActionSetTimeScale timeScale = Add<ActionSetTimeScale>();
        timeScale.value = 0;
        // With scale 0, Time.Advance yields a zero deltaTime. This comes after all the smooth
        // changes, since no later Frames call could move one.
        timeScale.Do();
        Assert.Equal(0, Time.timeScale);

        ActionDebug debug = Add<ActionDebug>();
        debug.logMessage = "checked";
        debug.logType = ActionDebug.LogType.Warning;
        debug.Do();
        debug.logType = ActionDebug.LogType.Exception;
        // The Exception log type is expected to log a UnityException that carries the message.
        debug.Do();
        ActionLoadURL url = Add<ActionLoadURL>();
        url.url = "http://example.test/a'b";
        url.Do();
        // Each entry reads "type: condition". The Exception line holds the exception's type name
        // and message, and the apostrophe in the URL comes back escaped with a backslash inside
        // the single-quoted script.
        Assert.Equal(new[] { "Warning: checked", "Exception: UnityException: checked", "Log: Wrong URL to load", "Log: ExternalEval: window.open('http://example.test/a\\'b','_blank')" }, logs);
    }
}
