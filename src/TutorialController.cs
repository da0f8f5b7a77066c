/*
 * Shows the tutorial once per device. On Start, if the saved flag is unset or 1, it sets the flag
 * to 0 and plays the tutorial after delay seconds. StartTutorial pauses the game by setting
 * timeScale to 0, and CloseTutorial hides this object and sets it back to 1. debugTutorial plays
 * it on every start.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    public Animator tutorialAnimator;

    public bool debugTutorial;

    public string playerPrefsString = "Tutorial";
    public string tutorialAnimatorString = "Tutorial";

    public bool autoCheckOnStart = true;
    public float delay = 1;

    void Start()
    {
        if (tutorialAnimator == null)
        {
            tutorialAnimator = GetComponent<Animator>();
        }
        if (autoCheckOnStart)
        {
            if (PlayerPrefs.GetInt(playerPrefsString, 1) == 1)
            {
                PlayerPrefs.SetInt(playerPrefsString, 0);
                Invoke("StartTutorial", delay);
            }
        }
        if (debugTutorial)
        {
            Invoke("StartTutorial", delay);
        }
    }

    public void StartTutorial()
    {
        tutorialAnimator.SetTrigger(tutorialAnimatorString);
        Time.timeScale = 0;
    }

    public void CloseTutorial()
    {
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }
}
