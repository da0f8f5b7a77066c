/*
 * Raises OnTouched with the world position of a click or touch that lands on this object's
 * collider, at most once per lockTime seconds. Desktop clicks come through OnMouseDown and touches
 * through polling in Update; both go through TouchDown, which enforces the lock. Without
 * multiTouchEnabled, frames with two or more touches are ignored.
 */
using UnityEngine;

public class TouchEventHandler : MonoBehaviour {

    public float lockTime;
    protected float timer;

    public delegate void Touched(Vector3 touchPosition);
    public event Touched OnTouched;

    public Collider2D myCollider2D;
    public Camera cam;

    protected bool mobile;
    public bool multiTouchEnabled;

    void Awake()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            mobile = true;
        }
        if (cam == null)
        {
            cam = Camera.main;
        }
        if (myCollider2D == null)
        {
            myCollider2D = GetComponent<Collider2D>();
        }
        // The timer starts at lockTime, so the first touch passes as soon as any frame time has
        // been added.
        timer = lockTime;
    }

    void OnMouseDown()
    {
        if(mobile)
        {
            return;
        }
        TouchDown(Input.mousePosition);
    }

    void TouchDown(Vector3 touchPosition)
    {
        if(timer > lockTime)
        {
            // The reported position keeps the touch's world x and y but uses this object's z.
            OnTouched(new Vector3(cam.ScreenToWorldPoint(touchPosition).x, cam.ScreenToWorldPoint(touchPosition).y, transform.position.z));
            timer = 0;
        }
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (Input.touchCount > 0)
        {
            if ((!multiTouchEnabled && Input.touchCount >1))
            {
                return;
            }
            foreach (Touch t in Input.touches)
            {
                if (myCollider2D == Physics2D.OverlapPoint(cam.ScreenToWorldPoint(t.position)))
                {
                    if (t.phase == TouchPhase.Began)
                    {
                        TouchDown(t.position);
                    }
                }
            }
        }
    }
}
