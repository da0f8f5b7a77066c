/*
 * Moves this object's position, rotation and/or scale onto a destination transform when the action
 * runs, choosing which ones with three flags. Without smooth, Do copies the chosen values at once.
 * With smooth, Do only starts lerping and resets the timer, and Update eases toward the
 * destination each frame. Update reads destination every frame, so it follows a destination that
 * moves during the transition.
 */
using UnityEngine;

public class ActionChangeTransform : IAction {

    public Transform destination;
    public bool position;
    public bool rotation;
    public bool scale;
    public bool smooth;
    protected bool lerping;

    public float speed = 10;
    public float transitionTime = 1;
    protected float lerpTime;

    void Awake()
    {
        if (destination == null)
        {
            Debug.Log("Action is missing the destination");
        }
    }

    public override void Do()
    {
        if (!smooth)
        {
            if (position)
            {
                transform.position = destination.position;
            }
            if (rotation)
            {
                transform.rotation = destination.rotation;
            }
            if (scale)
            {
                transform.localScale = destination.localScale;
            }
        }
        else
        {
            lerping = true;
            lerpTime = 0;
        }
    }

    void Update()
    {
        if (smooth)
        {
            if (lerping)
            {
                if (position)
                {
                    // Each frame closes a deltaTime*speed share of the remaining gap. With speed
                    // 10 and 0.02 s frames that is 20% per frame, so the value only approaches the
                    // destination.
                    transform.position = Vector3.Lerp(transform.position, destination.position, Time.deltaTime * speed);
                }
                if (rotation)
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation, destination.rotation, Time.deltaTime * speed);
                }
                if (scale)
                {
                    transform.localScale = Vector3.Lerp(transform.localScale, destination.localScale, Time.deltaTime * speed);
                }
                lerpTime += Time.deltaTime;
            }
            // Once more than transitionTime seconds have built up, the chosen values are set
            // exactly to the destination, because the easing alone never lands on it.
            if(lerpTime > transitionTime)
            {
                if (position)
                {
                    transform.position = destination.position;
                }
                if (rotation)
                {
                    transform.rotation = destination.rotation;
                }
                if (scale)
                {
                    transform.localScale = destination.localScale;
                }
                lerping = false;
                lerpTime = 0;
            }
        }
    }
}
