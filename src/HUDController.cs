/*
 * Keeps a two-player HUD in step with a GameController. While enabled, it listens to the
 * controller's points, round, click-time and early-click events and responds by updating labels
 * and firing animator parameters. Listening starts in OnEnable and stops in OnDisable, so a
 * disabled HUD receives nothing. Each handler treats player 1 as the first set of widgets and any
 * other value as the second.
 */
using UnityEngine;

public class HUDController : MonoBehaviour
{

    public UILabel labelPoints1;
    public Animator animatorPoints1;
    public UILabel labelPoints2;
    public Animator animatorPoints2;

    public Animator roundsAnimator;

    public UILabel labelTime1;
    public Animator animatorTime1;
    public UILabel labelTime2;
    public Animator animatorTime2;

    public Animator animatorEarly1;
    public Animator animatorEarly2;

    public GameController gameController;

    public string animatorPointsString = "PointsUp";
    public string roundsAnimatorString = "Round";
    public string messageAnimatorString = "Appear";

    void OnEnable()
    {
        if (gameController == null)
        {
            gameController = FindObjectOfType<GameController>();
        }
        // If no GameController is found, nothing is subscribed and the HUD never changes.
        if (gameController != null)
        {
            gameController.onPointsChanged += UpdatePoints;
            gameController.onRoundChanged += UpdateRound;
            gameController.onClickedTime += ShowTime;
            gameController.onClickedEarly += ShowEarly;
        }
    }

    void OnDisable()
    {
        if (gameController != null)
        {
            gameController.onPointsChanged -= UpdatePoints;
            gameController.onRoundChanged -= UpdateRound;
            gameController.onClickedTime -= ShowTime;
            gameController.onClickedEarly -= ShowEarly;
        }
    }


    public void UpdatePoints(int player)
    {
        if (player == 1)
        {
            // The score is read from gameController's player objects rather than passed in, so the
            // controller must update it before raising onPointsChanged.
            labelPoints1.text = gameController.player1.points.ToString();
            animatorPoints1.SetTrigger(animatorPointsString);
        }
        else
        {
            labelPoints2.text = gameController.player2.points.ToString();
            animatorPoints2.SetTrigger(animatorPointsString);
        }
    }

    public void UpdateRound(int round)
    {
        print(round);
        // The animator receives round + 1; for example, round 0 sets the parameter to 1.
        roundsAnimator.SetInteger(roundsAnimatorString, round + 1);
    }

    public void ShowTime(int player, float time)
    {
        if (player == 1)
        {
            // time is in seconds; multiplied by 1000 and shown with two decimals, 0.25 becomes
            // "250.00 MS!".
            labelTime1.text = (time * 1000).ToString("f2") + " MS!";
            animatorTime1.SetTrigger(messageAnimatorString);
        }
        else
        {
            labelTime2.text = (time * 1000).ToString("f2") + " MS!";
            animatorTime2.SetTrigger(messageAnimatorString);
        }
    }

    public void ShowEarly(int player)
    {
        if (player == 1)
        {
            animatorEarly1.SetTrigger(messageAnimatorString);
        }
        else
        {
            animatorEarly2.SetTrigger(messageAnimatorString);
        }
    }
}
