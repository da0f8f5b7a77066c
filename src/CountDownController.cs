/*
 * Drives a countdown Animator: StartCountdown sets playback speed and fires the count trigger,
 * StartGo fires the go trigger, and AnimationEnded raises onCountDownFinished for listeners.
 */
using UnityEngine;

public class CountdownController : MonoBehaviour
{
    public Animator animator;
    public string countdownAnimatorCount = "Count";
    public string countdownAnimatorGo = "Go";

    public delegate void OnCountDownFinished ();
    public event OnCountDownFinished onCountDownFinished;
    
    void Start ()
    {
        if (animator == null)
            animator = GetComponent<Animator>();
    }

    public void StartCountdown (float speed)
    {
        animator.speed = speed;
        animator.SetTrigger(countdownAnimatorCount);
    }

    /// <summary>
    /// Raises onCountDownFinished only when a handler is attached; with no subscribers the call
    /// does nothing.
    /// </summary>
    public void AnimationEnded () 
    {
        if (onCountDownFinished != null)
            onCountDownFinished();
    }

    public void StartGo ()
    {
        animator.SetTrigger(countdownAnimatorGo);
    }
}
