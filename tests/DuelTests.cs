/*
 * Drives the duel scenes through the engine one frame at a time and checks the game's rules
 * through GameController, HUDController, named animators and PlayerPrefs. Most tests first call
 * StartDuel, which registers the scenes, writes the preferences the game reads, loads level 0 and
 * stores the GameController in the game field. The tests then advance time with RunUntil or Frames
 * and assert on the resulting state. Level 1 is the winner screen, so a match counts as finished
 * once Application.loadedLevel becomes 1.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>J1-J6: the duel, through the example's scenes.</summary>
public class DuelTests : SceneTest
{
    /// <summary>
    /// Set only by StartDuel and null before it runs, so any test that reads it must call StartDuel
    /// first.
    /// </summary>
    GameController game;

    /// <summary>
    /// The preferences are written before LoadLevel(0) so the loaded scene already sees them.
    /// PlayersCountChoosesTheCpuSides shows that players is the number of human sides.
    /// </summary>
    void StartDuel(int players, int difficulty = 3)
    {
        DuelScenes.Register();
        PlayerPrefs.SetInt("playersCount", players);
        PlayerPrefs.SetInt("difficulty", difficulty);
        PlayerPrefs.SetInt("Tutorial", 0);
        Engine.LoadLevel(0);
        game = UnityEngine.Object.FindObjectOfType<GameController>();
    }

    /// <summary>
    /// Advances in fixed 1/60 s steps until done holds or maxFrames runs out; the default of 60 *
    /// 300 frames is 300 simulated seconds. The closing assert fails the test on timeout, so later
    /// asserts never read a half-run match.
    /// </summary>
    static void RunUntil(Func<bool> done, int maxFrames = 60 * 300)
    {
        for (int i = 0; i < maxFrames && !done(); i++) Engine.Step(1f / 60);
        Assert.True(done());
    }

    static Animator AnimatorOf(string name)
    {
        // Returns the first Animator whose object has the given name, or null when none matches.
        return Array.Find(UnityEngine.Object.FindObjectsOfType<Animator>(), a => a.name == name);
    }

    [Fact]
    public void CpuMatchEndsOnTheWinnerScreen()
    {
        StartDuel(0);
        HUDController hud = UnityEngine.Object.FindObjectOfType<HUDController>();
        int pointEvents = 0;
        float lastTime = -1;
        // Counts each points event and keeps the last reported click time, so both can be compared
        // with the final score.
        game.onPointsChanged += player => pointEvents++;
        game.onClickedTime += (player, time) => lastTime = time;
        RunUntil(() => Application.loadedLevel == 1);
        // One extra frame lets the winner scene set up before it is inspected.
        Frames(1);

        int p1 = game.player1.points, p2 = game.player2.points;
        // Each point scored must have raised exactly one event.
        Assert.Equal(pointEvents, p1 + p2);
        Assert.True(p1 + p2 >= game.maxRounds);
        // With difficulty 3 and both sides run by the CPU, the last click time must lie between
        // 0.75 / 3 and 1 / 3, about 0.25 to 0.333 s.
        Assert.InRange(lastTime, 0.75f / 3, 1.0f / 3);
        Assert.EndsWith(" MS!", hud.labelTime1.text);
        // A tie counts as player 2 here.
        int winner = p1 > p2 ? 1 : 2;
        Assert.Equal((winner == 1 ? p1 : p2).ToString(), (winner == 1 ? hud.labelPoints1 : hud.labelPoints2).text);
        Assert.Equal(winner, PlayerPrefs.GetInt("winner"));
        Assert.Equal(winner == 1, Shown("Player1Wins"));
        Assert.Equal(winner == 2, Shown("Player2Wins"));
    }

    [Fact]
    public void EarlyPressGivesTheOtherPlayerThePointAndSkipsTheGo()
    {
        StartDuel(1, 2);
        RunUntil(() => game.waitingForCountdown);
        // The countdown animator runs at the difficulty as its speed, 2 in this test.
        Assert.Equal(2, AnimatorOf("Countdown").speed);
        RunUntil(() => !game.waitingForCountdown);
        // The press lands two frames after the countdown flag clears, before the go, so it counts
        // as early and the point goes to player 2.
        Frames(2);
        Input.SetAxis("Click1", 1);
        Frames(1);
        Input.SetAxis("Click1", 0);
        Assert.True(game.clickedEarly);
        Assert.Equal(1, game.player2.points);
        Assert.True(AnimatorOf("Early1").GetBool("Appear"));

        // In the next round the go flag stays unset and both scores are unchanged.
        RunUntil(() => game.round == 1);
        Assert.False(AnimatorOf("Countdown").GetBool("Go"));
        Assert.Equal(0, game.player1.points);
        Assert.Equal(1, game.player2.points);

        // The next round answers a press after the go signal.
        RunUntil(() => game.waitingForCollision);
        Input.SetAxis("Click1", 1);
        Frames(1);
        Input.SetAxis("Click1", 0);
        Assert.EndsWith(" MS!", UnityEngine.Object.FindObjectOfType<HUDController>().labelTime1.text);
    }

    [Fact]
    public void ParticleWithoutSpriteFieldTakesItsOwnSprite()
    {
        StartDuel(0);
        // With the prefab's sprite field cleared, every spawned particle must still end up with a
        // sprite; a non-empty name label marks that spawning happened, within 10 seconds.
        game.player1.particleControllerPrefab.spriteRenderer = null;
        RunUntil(() => game.player1.nameLabel.text.Length > 0, 60 * 10);
        ParticleController[] particles = UnityEngine.Object.FindObjectsOfType<ParticleController>();
        Assert.Equal(2, particles.Length);
        Assert.All(particles, p => Assert.NotNull(p.GetComponent<UI2DSprite>().sprite2D));
    }

    [Fact]
    public void PlayersCountChoosesTheCpuSides()
    {
        foreach (int players in new[] { 0, 1, 2 })
        {
            // Reset before each pass so each player count starts from a fresh engine.
            Engine.Reset();
            StartDuel(players);
            Frames(1);
            // 0 players makes both sides CPU, 1 makes only player 2 CPU, and 2 makes neither.
            Assert.Equal(players < 1, game.player1.isCPU);
            Assert.Equal(players < 2, game.player2.isCPU);
        }
    }

    [Fact]
    public void LevelPointsGiveOneSuddenDeathRound()
    {
        StartDuel(0);
        // With maxRounds at 0 the match ends after one round, so exactly one point is scored in
        // total.
        game.maxRounds = 0;
        RunUntil(() => game.player1.nameLabel.text.Length > 0);
        Assert.Equal("Particle 18", game.player1.nameLabel.text);
        Assert.Equal("Particle 19", game.player2.nameLabel.text);
        RunUntil(() => Application.loadedLevel == 1);
        Assert.Equal(1, game.player1.points + game.player2.points);
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(2, false)]
    [InlineData(0, false)]
    public void WinnerScreenShowsTheStoredWinner(int stored, bool player1Shown)
    {
        DuelScenes.Register();
        // For stored 0 no key is written, and the screen then shows player 2.
        if (stored != 0) PlayerPrefs.SetInt("winner", stored);
        Engine.LoadLevel(1);
        Frames(1);
        Assert.Equal(player1Shown, Shown("Player1Wins"));
        Assert.Equal(!player1Shown, Shown("Player2Wins"));
    }

    [Fact]
    public void TutorialShowsOnTheFirstRunWithTimeFrozen()
    {
        TutorialController tutorial = null;
        // The Animator is added after the scene is built. After 61 frames the tutorial is showing,
        // time is frozen and the Tutorial pref reads 0.
        Scene(() => tutorial = Make<TutorialController>("Tutorial"));
        Animator animator = tutorial.gameObject.AddComponent<Animator>();
        Frames(61);
        Assert.True(animator.GetBool("Tutorial"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
        tutorial.CloseTutorial();
        Assert.False(tutorial.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // Later runs show it only with debugTutorial.
        Scene(() => tutorial = Make<TutorialController>("Tutorial"));
        animator = tutorial.gameObject.AddComponent<Animator>();
        Frames(70);
        Assert.False(animator.GetBool("Tutorial"));
        Scene(() => { tutorial = Make<TutorialController>("Tutorial"); tutorial.debugTutorial = true; });
        animator = tutorial.gameObject.AddComponent<Animator>();
        Frames(70);
        Assert.True(animator.GetBool("Tutorial"));
    }
}
