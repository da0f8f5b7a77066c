/*
 * Lets the player drag this object with the mouse on desktop or with a finger on Android and iOS,
 * and raises start, move and end events. Mouse input comes through Unity's OnMouseDown,
 * OnMouseDrag and OnMouseUp callbacks and is ignored on mobile or while any touch is active. Touch
 * input is polled in Update. Both paths store the press point and the gap between the object and
 * the pointer's world position at press, then place the object at the scaled pointer position plus
 * that gap. After a drag ends, JustDragged stays true for maxTimeSinceDrag seconds, so other code
 * can tell a drag release from a plain click.
 */
using UnityEngine;

public class DragEventHandler : MonoBehaviour {
	

    public delegate void DragStart();
    public event DragStart OnDragStart;

    public delegate void DragMove(Vector3 position);
    public event DragMove OnDragMove;

    public delegate void DragEnd();
    public event DragEnd OnDragEnd;

    /// <summary>
    /// Pointer screen position at press, with z taken from the object's world z. Later moves are
    /// measured from this point and reuse its z for ScreenToWorldPoint.
    /// </summary>
    private Vector3 screenPoint;
    /// <summary>
    /// Object position minus the pointer's world position at press. It is added back on every move
    /// so the object keeps its grab point instead of jumping to the pointer.
    /// </summary>
    private Vector3 offset;
    public Camera cam;

    /// <summary>
    /// Collider a touch must land on to start a drag on mobile.
    /// </summary>
    public Collider2D myCollider2D;

    protected float posY;
    protected float posX;

    /// <summary>
    /// Multipliers on the pointer's movement since the press. A value of 0 holds that axis where
    /// it was.
    /// </summary>
    public int dragX = 1;
    public int dragY = 1;

    protected RaycastHit2D hit;
    protected Touch touch;
    /// <summary>
    /// Finger that owns the current touch drag; set to -1 when that drag ends.
    /// </summary>
    protected int touchID;
    protected Vector3 curScreenPoint;
    protected Vector3 curPosition;

    public bool centerWhenClicked;

    protected Vector3 wp;
    protected Vector2 touchPos;

    protected bool mobile;

    public bool multiDragEnabled;
    /// <summary>
    /// Every DragEventHandler present at Start. On mobile it is used to refuse a new touch drag
    /// while another handler is dragging; handlers created after Start are not in it.
    /// </summary>
    protected DragEventHandler[] drags;

    protected bool dragging = false;
    protected bool canDrag;
    /// <summary>
    /// Checked by both input paths; Blocked reads and writes this same field.
    /// </summary>
    public bool blocked;
    public bool Dragging
    {
        get
        {
            return dragging;
        }
        set
        {
            dragging = value;
        }
    }

    /// <summary>
    /// True from a drag's release until maxTimeSinceDrag seconds have passed.
    /// </summary>
    protected bool justDragged;
    public bool JustDragged
    {
        get
        {
            return justDragged;
        }
        set
        {
            justDragged = value;
        }
    }

    public bool Blocked
    {
        get
        {
            return blocked;
        }
        set
        {
            blocked = value;
        }
    }

    /// <summary>
    /// Starts at 1, above the default 0.3 window, so no drag counts as recent when the object
    /// loads.
    /// </summary>
    protected float timeSinceDrag = 1.0f;
    public float maxTimeSinceDrag = 0.3f;

    void Awake()
    {
        if (cam == null)
        {
            cam = Camera.main;
        }
        if (myCollider2D == null)
        {
            myCollider2D = GetComponent<Collider2D>();
        }
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            mobile = true;
        }
    }

    void Start()
    {
        drags = FindObjectsOfType<DragEventHandler>();
    }

    void OnMouseDown()
    {
        // The cursor is hidden on every press on the collider, even when the drag is refused
        // below, and shown again in OnMouseUp.
        Cursor.visible = false;

        // The mouse path needs a non-mobile platform and no active touches, so a touch cannot also
        // drive this path.
        if(!mobile && Input.touchCount == 0 && enabled && !blocked)
        {
            screenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z);
            offset = gameObject.transform.position - cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
            if(centerWhenClicked)
            {
                // Keeping only the z part of the gap puts the object's x and y right under the
                // pointer.
                offset = new Vector3(0f, 0f, offset.z);
            }
            dragging = true;
            justDragged = false;
            OnDragStart();
        }
    }

    void OnMouseDrag()
    {
        if (!mobile && Input.touchCount == 0 && dragging && enabled && !blocked)
        {
            // Only the movement since the press is scaled. Example: press at x=100, pointer now at
            // 140; dragX 1 gives 140, dragX 0 gives 100 so that axis stays put, and dragX 2 gives
            // 180.
            curScreenPoint = new Vector3(screenPoint.x + (Input.mousePosition.x - screenPoint.x) * dragX, screenPoint.y + (Input.mousePosition.y - screenPoint.y) * dragY, screenPoint.z);
            curPosition = cam.ScreenToWorldPoint(curScreenPoint) + offset;
            transform.position = curPosition;
            OnDragMove(Input.mousePosition);
        }
    }

    void OnMouseUp()
    {
        Cursor.visible = true;
        if (!mobile && Input.touchCount == 0 && dragging && enabled && !blocked)
        {
            dragging = false;
            // Resetting the timer starts the JustDragged window that Update closes.
            timeSinceDrag = 0;
            justDragged = true;
            OnDragEnd();
        }
    }

    void Update()
    {
        if (mobile)
        {
            // canDrag becomes false if any other handler is dragging. multiDragEnabled skips this
            // check, so different fingers can drag several objects at once.
            canDrag = true;
            foreach (DragEventHandler g in drags)
            {
                if (g != this)
                {
                    if (g.Dragging)
                    {
                        canDrag = false;
                    }
                }
            }
            if(multiDragEnabled || canDrag)
            {
                if (Input.touchCount > 0)
                {
                    foreach (Touch t in Input.touches)
                    {
                        switch (t.phase)
                        {
                            case TouchPhase.Began:
                                // A touch starts a drag only if this object is idle and not
                                // blocked, and the collider OverlapPoint returns at the touch's
                                // world point is this one. OverlapPoint returns a single collider,
                                // so when several overlap the point only that one can start a
                                // drag.
                                if (!dragging && !blocked && myCollider2D == Physics2D.OverlapPoint(cam.ScreenToWorldPoint(t.position)))
                                {
                                    screenPoint = new Vector3(t.position.x, t.position.y, transform.position.z);
                                    offset = gameObject.transform.position - cam.ScreenToWorldPoint(new Vector3(t.position.x, t.position.y, screenPoint.z));
                                    if (centerWhenClicked)
                                    {
                                        offset = new Vector3(0f, 0f, offset.z);
                                    }
                                    touchID = t.fingerId;
                                    dragging = true;
                                    justDragged = false;
                                    OnDragStart();
                                }
                                break;
                            case TouchPhase.Moved:
                                if (dragging && !blocked)
                                {
                                    // Only the finger that started the drag moves the object;
                                    // other fingers are ignored.
                                    if (t.fingerId == touchID)
                                    {
                                        curScreenPoint = new Vector3(screenPoint.x + (t.position.x - screenPoint.x) * dragX, screenPoint.y + (t.position.y - screenPoint.y) * dragY, screenPoint.z);
                                        curPosition = cam.ScreenToWorldPoint(curScreenPoint) + offset;
                                        transform.position = curPosition;
                                        OnDragMove(t.position);
                                    }
                                }
                                break;
                            // Stationary repeats the Moved step, so OnDragMove is raised on every
                            // frame the owning finger is down, whether it moves or not.
                            case TouchPhase.Stationary:
                                if (dragging && !blocked)
                                {
                                    if (t.fingerId == touchID)
                                    {
                                        curScreenPoint = new Vector3(screenPoint.x + (t.position.x - screenPoint.x) * dragX, screenPoint.y + (t.position.y - screenPoint.y) * dragY, screenPoint.z);
                                        curPosition = cam.ScreenToWorldPoint(curScreenPoint) + offset;
                                        transform.position = curPosition;
                                        OnDragMove(t.position);
                                    }
                                }
                                break;
                            case TouchPhase.Ended:
                                // Unlike the mouse release, ending a touch drag is not gated on
                                // blocked, so a drag can still end while blocked. Ended and
                                // Canceled do the same thing.
                                if (dragging)
                                {
                                    if (t.fingerId == touchID)
                                    {
                                        dragging = false;
                                        touchID = -1;
                                        timeSinceDrag = 0;
                                        justDragged = true;
                                        OnDragEnd();
                                    }
                                }
                                break;
                            case TouchPhase.Canceled:
                                if (dragging)
                                {
                                    if (t.fingerId == touchID)
                                    {
                                        dragging = false;
                                        touchID = -1;
                                        timeSinceDrag = 0;
                                        justDragged = true;
                                        OnDragEnd();
                                    }
                                }
                                break;
                        }
                    }
                }
            }
        }
        // Runs on every platform. Example: with maxTimeSinceDrag 0.3, JustDragged is cleared on
        // the first idle frame where the time added up since release goes past 0.3 s.
        if(!dragging)
        {
            timeSinceDrag += Time.deltaTime;
            if (timeSinceDrag > maxTimeSinceDrag)
            {
                justDragged = false;
            }
        }           
    }
}
