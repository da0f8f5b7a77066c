// The host's part for the duel game: its two scenes, built from the project's classes as the
// engine's scenes would hold them, for the engine stand-in in stubs/.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the duel's two scenes as builders that Engine calls by level index, and hooks the
/// countdown animation into Engine's trigger event. Each builder first adds the shared objects from
/// Common, then wires the project's components together by assigning their fields. Builders run
/// inside Engine.LoadNow while it holds back messages, so Awake and OnEnable reach these components
/// only once the whole scene exists.
/// </summary>
public static class DuelScenes
{
    /// <summary>
    /// Sets both the sprite count of the particle prefab and the name count of each player, so the
    /// two lists have the same length, 20.
    /// </summary>
    public const int ParticleModels = 20;
    /// <summary>
    /// At 44100 Hz, 44100 * 90 samples give a clip length of 90 seconds in AudioClip.Create; being
    /// static, one clip serves every load of either scene.
    /// </summary>
    static readonly AudioClip song = AudioClip.Create("Song", 44100 * 90, 2, 44100, false);

    /// <summary>Registers level 0 (the duel) and level 1 (the winner screen).</summary>
    public static void Register()
    {
        Engine.SetScene(0, BuildDuel);
        Engine.SetScene(1, BuildWinner);
        // The countdown animation's event: AnimationEnded once the "Count" animation has played.
        Engine.TriggerSet += (animator, trigger) =>
        {
            CountdownController countdown = animator.GetComponent<CountdownController>();
            // Runs for every trigger on any animator; only an animator sharing its object with a
            // CountdownController, fired with that controller's countdownAnimatorCount trigger,
            // schedules AnimationEnded, 3 seconds later at speed 1 and 1.5 at speed 2.
            if (countdown != null && trigger == countdown.countdownAnimatorCount)
                countdown.Invoke("AnimationEnded", 3 / animator.speed);
        };
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Adds a child named name under parent and returns its new component; it makes labels,
    /// animators and audio sources alike.
    /// </summary>
    static T Label<T>(string name, Transform parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Both builders call this first; the camera is tagged MainCamera because Camera.main finds it
    /// by that tag, and Engine's mouse messages stop early without it.
    /// </summary>
    static void Common()
    {
        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        Make("SceneManager").AddComponent<SceneManager>();
        GameObject transition = Make("Transition");
        transition.AddComponent<TransitionController>();
        transition.AddComponent<Animator>();
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicController>().song = song;
    }

    static void BuildDuel()
    {
        Common();
        // The prefab stays out of the scene; each Engine.Instantiate copy remaps constantForce and
        // spriteRenderer to its own components, while the sprites list is rebuilt holding the same
        // Sprite objects.
        GameObject particle = Engine.Prefab("Particle");
        particle.AddComponent<Rigidbody2D>();
        particle.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
        ParticleController particleController = particle.AddComponent<ParticleController>();
        particleController.constantForce = particle.AddComponent<ConstantForce2D>();
        particleController.spriteRenderer = particle.AddComponent<UI2DSprite>();
        particleController.sprites = new List<Sprite>();
        for (int i = 0; i < ParticleModels; i++) particleController.sprites.Add(new Sprite { name = "Sprite" + i });

        GameObject countdown = Make("Countdown");
        countdown.AddComponent<Animator>();
        GameController game = Make("GameController").AddComponent<GameController>();
        game.countdownController = countdown.AddComponent<CountdownController>();
        game.collisionAnimationPrefab = Engine.Prefab("CollisionAnimation");
        game.collisionAnimationParent = Make("Collisions", null, 0, -1).transform;
        // Player 1 stands at x -2 with direction +1 and player 2 at x 2 with -1, so each particle
        // force points along x toward the other player.
        game.player1 = Player("Player1", "Click1", -2, 1, particleController, game);
        game.player2 = Player("Player2", "Click2", 2, -1, particleController, game);

        GameObject hudObject = Make("HUD");
        HUDController hud = hudObject.AddComponent<HUDController>();
        hud.gameController = game;
        hud.labelPoints1 = Label<UILabel>("Points1", hudObject.transform);
        hud.animatorPoints1 = hud.labelPoints1.gameObject.AddComponent<Animator>();
        hud.labelPoints2 = Label<UILabel>("Points2", hudObject.transform);
        hud.animatorPoints2 = hud.labelPoints2.gameObject.AddComponent<Animator>();
        hud.roundsAnimator = Label<Animator>("Rounds", hudObject.transform);
        hud.labelTime1 = Label<UILabel>("Time1", hudObject.transform);
        hud.animatorTime1 = hud.labelTime1.gameObject.AddComponent<Animator>();
        hud.labelTime2 = Label<UILabel>("Time2", hudObject.transform);
        hud.animatorTime2 = hud.labelTime2.gameObject.AddComponent<Animator>();
        hud.animatorEarly1 = Label<Animator>("Early1", hudObject.transform);
        hud.animatorEarly2 = Label<Animator>("Early2", hudObject.transform);

        GameObject tutorial = Make("Tutorial");
        tutorial.AddComponent<TutorialController>().tutorialAnimator = tutorial.AddComponent<Animator>();
    }

    /// <summary>
    /// Each player gets its own shot and early clips of 22050 samples at 44100 Hz, half a second
    /// each, and a spawn child at its own x.
    /// </summary>
    static PlayerController Player(string name, string axis, float x, float direction, ParticleController prefab, GameController game)
    {
        GameObject go = Make(name, null, x);
        PlayerController player = go.AddComponent<PlayerController>();
        player.gameController = game;
        player.axisClick = axis;
        player.spawnTransform = Make(name + "Spawn", go.transform, x).transform;
        player.particleForce = new Vector2(direction, 0);
        player.particleControllerPrefab = prefab;
        player.audioSourceNormal = Label<AudioSource>(name + "Normal", go.transform);
        player.audioSourceNormal.clip = AudioClip.Create("Shot", 22050, 1, 44100, false);
        player.audioSourceEarly = Label<AudioSource>(name + "Early", go.transform);
        player.audioSourceEarly.clip = AudioClip.Create("Early", 22050, 1, 44100, false);
        player.nameLabel = Label<UILabel>(name + "Name", go.transform);
        player.particleNames = new List<string>();
        for (int i = 0; i < ParticleModels; i++) player.particleNames.Add("Particle " + i);
        return player;
    }

    /// <summary>
    /// Each list holds one marker object, under the names Program looks up after the game.
    /// </summary>
    static void BuildWinner()
    {
        Common();
        WinnerController winner = Make("Winner").AddComponent<WinnerController>();
        winner.player1 = new List<GameObject> { Make("Player1Wins") };
        winner.player2 = new List<GameObject> { Make("Player2Wins") };
    }
}
