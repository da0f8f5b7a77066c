/*
 * Drives the scene-loading components through the test engine. Each test registers level builders,
 * loads one, then steps fixed 1/60 s frames and checks Application.loadedLevel, which objects
 * survive, and what the transition animators and cameras do. Helpers build either a SceneManager
 * with a transition animator per level, or a TransitionManager whose two TransitionLerp components
 * slide a camera. The static camera field is reassigned each time such a level is built, so it
 * names the camera of the most recently built scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J7 scene loading, J8 level transitions, J9 objects across loads.</summary>
public class SceneTests : SceneTest
{
    /// <summary>
    /// Builds the animator that SceneManager fades through, with a TransitionController on the same
    /// object.
    /// </summary>
    static Animator Transition()
    {
        GameObject go = new GameObject("Transition");
        go.AddComponent<TransitionController>();
        return go.AddComponent<Animator>();
    }

    /// <summary>
    /// Registers count levels, each with one SceneManager and one transition. It then loads level 0
    /// and runs one frame so the components have started. The lambda fills transitions[level]
    /// whenever that level is built, so a slot is replaced on every reload. kept adds
    /// DontDestroyOnLoad to the manager.
    /// </summary>
    static Animator[] SceneManagerLevels(int count, bool kept = false)
    {
        Animator[] transitions = new Animator[count];
        for (int i = 0; i < count; i++)
        {
            // Copies the loop index so each lambda builds its own level rather than reading the
            // final value of i.
            int level = i;
            Engine.SetScene(level, () =>
            {
                GameObject manager = new GameObject("SceneManager");
                manager.AddComponent<SceneManager>();
                if (kept) manager.AddComponent<DontDestroyOnLoad>();
                transitions[level] = Transition();
            });
        }
        Engine.LoadLevel(0);
        Frames(1);
        return transitions;
    }

    [Fact]
    public void LoadNextSceneFadesOutThenLoads()
    {
        Animator[] transitions = SceneManagerLevels(3);
        SceneManager.GetInstance().LoadNextScene();
        Assert.True(transitions[0].GetBool("FadeOut"));
        // At 1/60 s per frame the load lands on the 30th frame, about half a second after the fade
        // began. The level is still 0 after 29 frames and 1 after one more.
        Frames(29);
        Assert.Equal(0, Application.loadedLevel);
        Frames(1);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void RelativeLoadsWrapBothWaysAndReloadRebuilds()
    {
        SceneManagerLevels(3);
        // With three levels, previous from 0 wraps to 2 and +1 from 2 wraps back to 0. Stepping 31
        // frames clears the 30-frame fade each time.
        SceneManager.GetInstance().LoadPreviousScene();
        Frames(31);
        Assert.Equal(2, Application.loadedLevel);
        SceneManager.GetInstance().LoadSceneRelative(1);
        Frames(31);
        Assert.Equal(0, Application.loadedLevel);
        SceneManager first = SceneManager.GetInstance();
        first.ReLoadScene();
        Frames(31);
        Assert.Equal(0, Application.loadedLevel);
        // Unity's bool conversion is false for a destroyed object, so this checks that the reload
        // replaced the manager instead of keeping it.
        Assert.False(first);
        Assert.True(SceneManager.GetInstance());
    }

    [Fact]
    public void OneInstanceKeptAcrossLoadsFadesWithTheNewSceneTransition()
    {
        Animator[] transitions = SceneManagerLevels(2, true);
        SceneManager kept = SceneManager.GetInstance();
        kept.LoadScene(1);
        Frames(31);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Same(kept, SceneManager.GetInstance());
        // Level 1 builds its own kept manager too, so a single instance means the incoming copy is
        // discarded and the one already kept stays.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<SceneManager>());

        kept.LoadScene(0);
        // The kept manager now fades with the animator built by level 1, and the load waits for
        // that fade.
        Assert.True(transitions[1].GetBool("FadeOut"));
        Frames(1);
        Assert.Equal(1, Application.loadedLevel);
    }

    /// <summary>
    /// Reassigned by TransitionLevel whenever a level is built, so after a load it points at the
    /// new scene's camera.
    /// </summary>
    static Camera camera;

    /// <summary>
    /// Builds a camera and a TransitionManager with one TransitionLerp for entering and one for
    /// leaving. Both lerps slide with the child placed at x 20 and move the same camera. The in and
    /// out lists pair a scene code with each of those transitions.
    /// </summary>
    static void TransitionLevel()
    {
        camera = MainCamera();
        GameObject managerObject = new GameObject("TransitionManager");
        GameObject slide = new GameObject("Slide");
        slide.transform.parent = managerObject.transform;
        slide.transform.position = new Vector3(20, 0, 0);
        TransitionLerp lerpIn = managerObject.AddComponent<TransitionLerp>();
        TransitionLerp lerpOut = managerObject.AddComponent<TransitionLerp>();
        lerpIn.slideType = lerpOut.slideType = slide.transform;
        lerpIn.camerasToTransition = lerpOut.camerasToTransition = new[] { camera };
        TransitionManager manager = managerObject.AddComponent<TransitionManager>();
        manager.scenesIn = new[] { -1 };
        manager.transitionsIn = new Transition[] { lerpIn };
        manager.scenesOut = new[] { -2 };
        manager.transitionsOut = new Transition[] { lerpOut };
    }

    static void StartTransitionLevels()
    {
        Engine.SetScene(0, TransitionLevel);
        Engine.SetScene(1, TransitionLevel);
        Engine.LoadLevel(0);
        Frames(1);
    }

    [Fact]
    public void TransitionManagerSlidesTheCamerasOutAndIn()
    {
        StartTransitionLevels();
        Camera oldCamera = camera;
        TransitionManager oldManager = UnityEngine.Object.FindObjectOfType<TransitionManager>();
        oldManager.loadLevel(1);
        // Two frames after the request, level 1 is loaded. The old camera is parked near x 1000
        // and the new one starts near x -20. Over the next 70 frames the new camera slides to 0
        // and the old scene's objects are destroyed.
        Frames(2);
        Assert.Equal(1, Application.loadedLevel);
        Assert.InRange(oldCamera.transform.position.x, 1000, 1001);
        Assert.InRange(camera.transform.position.x, -20, -19);

        Frames(70);
        Assert.False(oldCamera);
        Assert.False(oldManager);
        Assert.Equal(0, camera.transform.position.x, 3);
        Assert.Equal(0, UnityEngine.Object.FindObjectOfType<TransitionManager>().previousLevel);
    }

    [Fact]
    public void LoadSceneCodesResolveAgainstTheLoadedLevel()
    {
        Engine.SetScene(0, () => { });
        Engine.SetScene(2, () => { });
        // Each pair is a scene code and the level expected after running it from level 1: -1 ends
        // on 0, -2 on 2, and -4 and -5 stay on 1. Levels 0 and 2 are empty builders. Do is called
        // only if the action is still enabled after the level loads.
        foreach (int[] codeAndLevel in new[] { new[] { -1, 0 }, new[] { -2, 2 }, new[] { -4, 1 }, new[] { -5, 1 } })
        {
            ActionLoadScene action = null;
            Engine.SetScene(1, () => { action = Make<ActionLoadScene>("Load"); action.scene = codeAndLevel[0]; });
            Engine.LoadLevel(1);
            if (action.enabled) action.Do();
            Frames(1);
            Assert.Equal(codeAndLevel[1], Application.loadedLevel);
        }
        // At least one of the codes logs this message.
        Assert.Contains(logs, l => l.Contains("Wrong scene to load"));
    }

    [Fact]
    public void LoadSceneGoesThroughTheManagerOrTheLoadingObject()
    {
        StartTransitionLevels();
        UnityEngine.Object.FindObjectOfType<TransitionManager>().loadLevel(1);
        Frames(80);
        ActionLoadScene action = Make<ActionLoadScene>("Load");
        // After the transition to level 1, code -3 loads level 0 again.
        action.scene = -3;
        action.Do();
        Frames(1);
        Assert.Equal(0, Application.loadedLevel);

        // Second case, with no TransitionManager. The root is kept across the load, so the action,
        // its inactive loading object and its slider all survive. With loadingDelay 0, level 1 is
        // loaded and the loading object shown after one frame, and the slider reads 1 one frame
        // later.
        Engine.Reset();
        Engine.SetScene(1, () => { });
        Scene(() =>
        {
            GameObject root = new GameObject("Root");
            root.AddComponent<DontDestroyOnLoad>();
            action = root.AddComponent<ActionLoadScene>();
            action.scene = 1;
            action.loadingDelay = 0;
            action.loadingGameObject = new GameObject("Loading");
            action.loadingGameObject.transform.parent = root.transform;
            action.loadingGameObject.SetActive(false);
            action.loadingSlider = action.loadingGameObject.AddComponent<Slider>();
        });
        action.Do();
        Frames(1);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(action.loadingGameObject.activeSelf);
        Frames(1);
        Assert.Equal(1, action.loadingSlider.value);
    }

    [Fact]
    public void KeptObjectsAndMusicSurviveLoads()
    {
        // A 60-second mono clip at 44100 Hz, long enough to keep playing through every frame of
        // the test.
        AudioClip song = AudioClip.Create("Song", 44100 * 60, 1, 44100, false);
        GameObject kept = null, afterLoad = null;
        Action music = () =>
        {
            GameObject go = new GameObject("Music");
            go.AddComponent<AudioSource>();
            go.AddComponent<MusicController>().song = song;
        };
        Engine.SetScene(1, music);
        Scene(() =>
        {
            music();
            kept = new GameObject("Kept");
            kept.AddComponent<DontDestroyOnLoad>();
            afterLoad = new GameObject("AfterLoad");
            afterLoad.AddComponent<DestroyAfterLoad>();
        });
        Frames(1);
        MusicController player = MusicController.GetInstance();
        AudioSource source = player.GetComponent<AudioSource>();
        Assert.True(source.isPlaying && source.loop);

        // Reloading level 0 keeps the DestroyAfterLoad object. It is gone only after the following
        // load of level 1, while the kept object stays.
        Application.LoadLevel(0);
        Frames(2);
        Assert.True(afterLoad);
        Application.LoadLevel(1);
        Frames(2);
        Assert.True(kept);
        Assert.False(afterLoad);
        // Both levels build a Music object, yet the first MusicController remains the only one and
        // keeps playing.
        Assert.Same(player, MusicController.GetInstance());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<MusicController>());
        Assert.True(source.isPlaying);
    }
}
