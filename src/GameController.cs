/*
 * Runs a match as a chain of coroutines: GameMainCoroutine plays maxRounds rounds, adds one
 * sudden-death round on a tie, then saves the winner and changes scene. Each round starts the
 * countdown and waits on a flag that the CountdownController event clears. It then lets players
 * act early for a random delay and, unless someone clicked early, triggers Go and waits on a flag
 * that player1's collision event clears. Scores change through AddPoints, and the on* events
 * report rounds, points and click times to listeners.
 */
using System.Collections;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public int round = 0;
    public PlayerController player1;
    public PlayerController player2;
    public CountdownController countdownController;
    public bool waitingForCountdown = false;
    public bool clickedEarly = false;
    public bool waitingForCollision = false;
    public GameObject collisionAnimationPrefab;
    protected GameObject collisionAnimation;
    public Transform collisionAnimationParent;
    /// <summary>
    /// Set in Start to 1 or 2, because the int Random.Range excludes its maximum. It offsets
    /// player2's particle index by 6 or 12 per round, so round 3 with modifier 2 uses index 15.
    /// </summary>
    public int player2particlesModelModifier = 0;

    public int maxRounds = 6;
    protected int playersCount = 2;
    public int difficulty = 2;

    public string playersCountPlayerPrefsString = "playersCount";
    public string difficultyPlayerPrefsString = "difficulty";

    public float timeBeforeGame = 1.5f;
    public float minRandomWaitTime = 0.5f;
    public float maxRandomWaitTime = 1.5f;
    public float timeAfterRounds = 1.5f;

    public string winnerPlayerPrefsString = "winner";

    public delegate void OnPointsChanged(int player);
    public event OnPointsChanged onPointsChanged;

    public delegate void OnRoundChanged(int newRound);
    public event OnRoundChanged onRoundChanged;

    public delegate void OnClickedTime(int player, float time);
    public event OnClickedTime onClickedTime;

    public delegate void OnClickedEarly(int player);
    public event OnClickedEarly onClickedEarly;

    void Awake ()
    {
        if (countdownController == null)
            countdownController = FindObjectOfType<CountdownController>();
    }

	void Start ()
    {
        // A stored count of 0 makes both players CPU, 1 makes only player2 CPU, and the default of
        // 2 makes neither CPU.
        playersCount = PlayerPrefs.GetInt(playersCountPlayerPrefsString, 2);
        player1.isCPU = playersCount < 1;
        player2.isCPU = playersCount < 2;
        // Difficulty is used both as the countdown animator speed and as a multiplier on the
        // longest random wait before Go.
        difficulty = PlayerPrefs.GetInt(difficultyPlayerPrefsString, 3);

        player2particlesModelModifier = Random.Range(1, 3);

        StartCoroutine(GameMainCoroutine());
    }

    public IEnumerator GameMainCoroutine()
    {
        Debug.Log("Starting Game Main Coroutine");

        yield return new WaitForSeconds(timeBeforeGame);

        // Each round coroutine is awaited in turn, so round runs from 0 to maxRounds - 1 with one
        // round active at a time.
        for (round = 0; round < maxRounds; round++)
        {
            yield return StartCoroutine(GameRoundCoroutine());
        }

        // Only one sudden-death round is played; if the score is still tied afterwards, SaveWinner
        // records player 2.
        if (player1.points == player2.points)
        {
            round = maxRounds;
            yield return StartCoroutine(GameRoundCoroutine(true));
        }

        StartCoroutine(GameOverCoroutine());
    }

    public IEnumerator GameRoundCoroutine(bool suddenDeath = false)
    {
        Debug.Log("Starting Game Round Coroutine " + round);

        if (onRoundChanged != null)
            onRoundChanged(round);

        countdownController.StartCountdown(difficulty);
        // The handler is removed once the flag clears, so it does not pile up across rounds.
        countdownController.onCountDownFinished += CountDownFinished;
        waitingForCountdown = true;

        clickedEarly = false;

        if (!suddenDeath)
        {
            player1.InstantiateParticle(round);
            player2.InstantiateParticle(round + player2particlesModelModifier * 6);
        }
        else
        {
            // Sudden death uses the fixed particle indices 18 and 19 instead of the per-round
            // ones.
            player1.InstantiateParticle(18);
            player2.InstantiateParticle(19);
        }

        while (waitingForCountdown)
        {
            yield return 0;
        }

        countdownController.onCountDownFinished -= CountDownFinished;

        // Players may act during the random delay; an early action reaches ClickedEarly, which
        // sets clickedEarly and skips the Go phase.
        player1.StartEarly();
        player2.StartEarly();

        // The delay is drawn between minRandomWaitTime and maxRandomWaitTime times difficulty, so
        // the defaults with difficulty 3 give 0.5 to 4.5 seconds.
        yield return new WaitForSeconds(Random.Range(minRandomWaitTime, maxRandomWaitTime * difficulty));

        player1.StopCoroutines();
        player2.StopCoroutines();

        yield return 0;

        if (!clickedEarly)
        {
            countdownController.StartGo();

            player1.StartGame();
            player2.StartGame();
            // Only player1's collision event is subscribed, and CollisionHappened unsubscribes
            // itself after the first call.
            player1.onCollision += CollisionHappened;

            waitingForCollision = true;

            while (waitingForCollision)
            {
                yield return 0;
            }

            player1.StopCoroutines();
            player2.StopCoroutines();
        }

        player1.DestroyParticle();
        player2.DestroyParticle();

        yield return new WaitForSeconds(timeAfterRounds);

        yield return 0;
    }

    public void CountDownFinished ()
    {
        waitingForCountdown = false;
    }

    public void CollisionHappened (Vector2 point)
    {
        waitingForCollision = false;
        player1.onCollision -= CollisionHappened;

        collisionAnimation = (GameObject)Instantiate(collisionAnimationPrefab, collisionAnimationParent.transform.position, collisionAnimationParent.transform.rotation);
        collisionAnimation.transform.SetParent(collisionAnimationParent, false);
        // The effect is placed at the collision's x while keeping the parent's y and a z of 0.
        collisionAnimation.transform.position = new Vector3(point.x, collisionAnimationParent.transform.position.y, 0);

        // A collision at x of 0 or more scores for player1, and anything to the left scores for
        // player2.
        if (point.x >= 0)
        {
            AddPoints(player1, 1);
        }
        else
        {
            AddPoints(player2, 2);
        }
    }

    /// <summary>
    /// The early clicker's opponent gets the point, and the listener is told which player clicked
    /// early.
    /// </summary>
    public void ClickedEarly (PlayerController playerController)
    {
        clickedEarly = true;

        if (playerController == player1)
        {
            AddPoints(player2, 2);

            if (onClickedEarly != null)
                onClickedEarly(1);
        }
        else
        {
            AddPoints(player1, 1);

            if (onClickedEarly != null)
                onClickedEarly(2);
        }

        player1.StopCoroutines();
        player2.StopCoroutines();
    }

    public void AddPoints (PlayerController player, int playerID)
    {
        // playerID is only forwarded to onPointsChanged, so callers must pass the number that
        // matches the player.
        player.points += 1;

        if (onPointsChanged != null)
            onPointsChanged(playerID);
    }

    public void Clicked(PlayerController playerController, float time)
    {
        // Any controller other than player1 is reported as player 2.
        if (playerController == player1)
        {
            if (onClickedTime != null)
                onClickedTime(1, time);
        }
        else
        {
            if (onClickedTime != null)
                onClickedTime(2, time);
        }
    }

    public IEnumerator GameOverCoroutine()
    {
        Debug.Log("Starting Game Over Coroutine");

        // Passing maxRounds + 1 tells round listeners that the match is over, one past the
        // sudden-death round number.
        if (onRoundChanged != null)
            onRoundChanged(maxRounds + 1);

        SaveWinner();

        SceneManager.GetInstance().LoadSceneRelative(1);

        yield return 0;
    }

    public void SaveWinner()
    {
        // A tie falls to the else branch and records player 2 as the winner.
        if (player1.points > player2.points)
        {
            PlayerPrefs.SetInt(winnerPlayerPrefsString, 1);
        }
        else
        {
            PlayerPrefs.SetInt(winnerPlayerPrefsString, 2);
        }
    }
}
