/*
 * Reports touch or left-mouse gestures anywhere on screen as world-space start, move and end
 * events, whatever object lies under the pointer. Each frame, Update first checks the pointer
 * position through IsPositionValid; an invalid position can raise an end event, and then
 * processing stops for that frame. Touches are used whenever any touch is present, otherwise the
 * mouse. Touch moves and ends follow one tracked finger, while mouse events come from the button's
 * state. Setting Blocked stops all polling.
 */
using UnityEngine;

public class GestureEventHandler : MonoBehaviour {

    public delegate void DragStart(Vector3 position);
    public event DragStart OnDragStart;

    public delegate void DragMove(Vector3 position);
    public event DragMove OnDragMove;

    public delegate void DragEnd(Vector3 position);
    public event DragEnd OnDragEnd;

    public Camera cam;

    protected RaycastHit2D hit;
    protected Touch touch;
    /// <summary>
    /// Finger whose moves and end are reported; set to -1 once that finger ends.
    /// </summary>
    protected int touchID;
    protected Vector3 wp;
    protected Vector2 touchPos;

    protected bool blocked = false;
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
    public Collider2D bounds;
    /// <summary>
    /// When true, an invalid position raises OnDragEnd on every frame it stays invalid. In the
    /// mouse path this happens even with no button held.
    /// </summary>
    public bool dragEndOutsideBounds = true;
    /// <summary>
    /// When true, any collider under the pointer makes the position invalid; IsPositionValid gives
    /// the exact rule.
    /// </summary>
    public bool blockedByColliders = false;

    protected bool validPos;

    void Awake()
    {
        if (cam == null)
        {
            cam = Camera.main;
        }
    }

    void Update()
    {
        if (!blocked)
        {
            if (Input.touchCount > 0)
            {
                foreach (Touch t in Input.touches)
                {
                    if (!IsPositionValid(t.position))
                    {
                        if(OnDragEnd != null && dragEndOutsideBounds)
                        {
                            OnDragEnd(cam.ScreenToWorldPoint(t.position));
                        }
                        // Returning leaves Update, so touches after this one in Input.touches are
                        // not handled this frame.
                        return;
                    }
                    switch (t.phase)
                    {
                        case TouchPhase.Began:
                            // Every Began takes over tracking, so a newer finger replaces the one
                            // tracked before.
                            touchID = t.fingerId;
                            if (OnDragStart != null)
                            {
                                OnDragStart(cam.ScreenToWorldPoint(t.position));
                            }
                            break;
                        case TouchPhase.Moved:
                            if (t.fingerId == touchID)
                            {
                                if (OnDragMove != null)
                                {
                                    OnDragMove(cam.ScreenToWorldPoint(t.position));
                                }
                            }
                            break;
                        // Stationary is reported as a move too, so OnDragMove fires on every frame
                        // the tracked finger is down.
                        case TouchPhase.Stationary:
                            if (t.fingerId == touchID)
                            {
                                if (OnDragMove != null)
                                {
                                    OnDragMove(cam.ScreenToWorldPoint(t.position));
                                }
                            }
                            break;
                        case TouchPhase.Ended:
                            if (t.fingerId == touchID)
                            {
                                touchID = -1;
                                if (OnDragEnd != null)
                                {
                                    OnDragEnd(cam.ScreenToWorldPoint(t.position));
                                }
                            }
                            break;
                        case TouchPhase.Canceled:
                            if (t.fingerId == touchID)
                            {
                                touchID = -1;
                                if (OnDragEnd != null)
                                {
                                    OnDragEnd(cam.ScreenToWorldPoint(t.position));
                                }
                            }
                            break;
                    }
                }
            }
            else
            {
                if (!IsPositionValid(Input.mousePosition))
                {
                    if (OnDragEnd != null && dragEndOutsideBounds)
                    {
                        OnDragEnd(cam.ScreenToWorldPoint(Input.mousePosition));
                    }
                    return;
                }
                if (Input.GetMouseButtonDown(0))
                {
                    if (OnDragStart != null)
                    {
                        OnDragStart(cam.ScreenToWorldPoint(Input.mousePosition));
                    }
                }
                // GetMouseButton is also true on the press frame, so that frame raises both
                // OnDragStart and OnDragMove.
                if (Input.GetMouseButton(0))
                {
                    if (OnDragMove != null)
                    {
                        OnDragMove(cam.ScreenToWorldPoint(Input.mousePosition));
                    }
                }
                if (Input.GetMouseButtonUp(0))
                {
                    if (OnDragEnd != null)
                    {
                        OnDragEnd(cam.ScreenToWorldPoint(Input.mousePosition));
                    }
                }
            }
        }
    }

    /// <summary>
    /// A position is invalid if it falls outside bounds, or, with blockedByColliders, if a 3D ray
    /// from the camera hits anything or 2D colliders lie at the point. When bounds is set, one 2D
    /// overlap is allowed, since a point inside the bounds collider overlaps that collider itself.
    /// Example: a point over both the bounds and one button gives two overlaps and is invalid. With
    /// bounds null, any 2D collider blocks.
    /// </summary>
    protected bool IsPositionValid(Vector3 screenPosition)
    {
        // validPos is reset on every call, so earlier results do not carry over.
        validPos = true;
        if (bounds != null)
        {
            Bounds b = bounds.bounds;
            // z is replaced by the bounds' own z, so only x and y decide containment.
            if (!b.Contains(new Vector3(cam.ScreenToWorldPoint(screenPosition).x, cam.ScreenToWorldPoint(screenPosition).y, bounds.transform.position.z)))
            {
                validPos = false;
            }
        }
        if (blockedByColliders)
        {
            if (Physics.RaycastAll(cam.ScreenPointToRay(screenPosition)).Length > 0)
            {
                validPos = false;
            }
            if(bounds != null)
            {
                if (Physics2D.OverlapPointAll(cam.ScreenToWorldPoint(screenPosition)).Length > 1)
                {
                    validPos = false;
                }
            }
            else if (Physics2D.OverlapPointAll(cam.ScreenToWorldPoint(screenPosition)).Length > 0)
            {
                validPos = false;
            }
        }
        return validPos;
    }
}
