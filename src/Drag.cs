/* TOOLTIP for the rename ____________________________________________________
 * 
 * Script que permite arrastrar objetos con el ratón si están en modo Editor 
 *  y con el dedo si están en modo Retail (Móvil).
 * Para robustecer NO usar el multitouch. Así es posible habilitar el multitouch
 * en casos en los que sea necesario.
 * 
 * 
 * ___________________________________________________________________________
 */

using UnityEngine;

/// <summary>
/// Drags the object with the mouse on desktop or with one finger on Android and iOS.
/// </summary>
public class Drag : MonoBehaviour 
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public Camera cam;
	public Collider2D myCollider2D;
	
	protected float posY;
	protected float posX;
	
	/// <summary>
	/// These scale the pointer's movement since the press; 0 holds that axis where it was.
	/// </summary>
	public int dragX = 1;
	public int dragY = 1;

	protected RaycastHit2D hit;
	protected Touch touch;
	protected int touchID;

	protected Vector3 curScreenPoint;
	protected Vector3 curPosition;
	
	public bool centerWhenClicked;
	
	protected Vector3 wp;
	protected Vector2 touchPos;
	protected bool mobile;

	public bool multiDragEnabled;
	protected Drag[] drags;
	
	protected bool dragging;
	protected bool canDrag;

	public bool blocked;
	
	/// <summary>
	/// Set when a drag ends and cleared maxTimeSinceDrag seconds later.
	/// </summary>
	protected bool justDragged; // usefull to know when the player is going to move/swipe or just drag
	protected float timeSinceDrag = 1;
	public float maxTimeSinceDrag = 0.3f;

	public IAction[] actionsBegin;
	public IAction[] actionsEnd;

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

		// Mouse callbacks are ignored on these platforms; Update handles touches instead.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			mobile = true;
		}
	}

	void Start() 
	{
		// The Drag list is taken once at start, so later Drags are not checked.
		drags = FindObjectsOfType<Drag>();
	}
	
	void OnMouseDown()
	{
		if (! mobile && enabled == true && blocked == false)
		{
			// The depth is the object's z, used as the distance for ScreenToWorldPoint.
			screenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z);
			// Storing the grab offset stops the object from jumping so its centre meets the
			// cursor.
			offset = gameObject.transform.position - cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
			
			if (centerWhenClicked == true) 
			{
				// Dropping x and y of the offset snaps the object centre to the pointer.
				offset = new Vector3(0,0,offset.z);
			}
			dragging = true;
			
			justDragged = false;

			foreach (IAction ac in actionsBegin)
			{
				// This check skips empty slots and destroyed actions.
				if (ac)
				{
					ac.Trigger();
				}
			}
		}
	}
	
	void OnMouseDrag()
	{
		if (! mobile && dragging == true && enabled == true && blocked == false)
		{
			curScreenPoint = new Vector3(screenPoint.x + (Input.mousePosition.x - screenPoint.x) * dragX, screenPoint.y + (Input.mousePosition.y - screenPoint.y) * dragY, screenPoint.z);
			curPosition = cam.ScreenToWorldPoint(curScreenPoint) + offset;
			transform.position = curPosition;
		}
	}
	
	void OnMouseUp()
	{
		if (! mobile && dragging == true && enabled == true && blocked == false)
		{
			dragging = false;
			// Starts the justDragged window.
			timeSinceDrag = 0;
			
			justDragged = true;

			foreach (IAction ac in actionsEnd)
			{
				if (ac)
				{
					ac.Trigger();
				}
			}
		}
	}

	void Update() 
	{
		if(mobile && blocked == false) 
		{
			canDrag = true;
			
			// check if any other objects are being dragged
			foreach (Drag d in drags)
			{
				// Any other Drag in progress stops this one from starting a touch drag unless
				// multiDragEnabled.
				if (d != this && d.Dragging == true)
				{
					canDrag = false;
				}
			}

			// only drag this object if there isn't one in drag mode
			if (multiDragEnabled == true || canDrag == true)
			{
				// if there is at least one touch
				if (Input.touchCount > 0)
				{
					// cycle between the different touches
					foreach (Touch t in Input.touches) 
					{
						switch (t.phase)
						{
							case TouchPhase.Began: // first touch
							
							// check if the touch hits the object's collider
							if(!dragging && myCollider2D == Physics2D.OverlapPoint(cam.ScreenToWorldPoint(t.position)))
							{
								screenPoint = new Vector3(t.position.x, t.position.y, transform.position.z);
								offset = gameObject.transform.position - cam.ScreenToWorldPoint(new Vector3(t.position.x, t.position.y, screenPoint.z));
								
								if (centerWhenClicked == true) 
								{
									offset = new Vector3(0,0,offset.z);
								}

								// Later phases only follow this finger, so other touches are
								// ignored.
								touchID = t.fingerId;
								dragging = true;
								
								justDragged = false;
								
								foreach (IAction ac in actionsBegin)
								{
									if (ac)
									{
										ac.Trigger();
									}
								}
							}
							break;

							case TouchPhase.Moved: // finger moved on the screen
							
							if(dragging == true && t.fingerId == touchID) 
							{
								curScreenPoint = new Vector3(screenPoint.x + (t.position.x - screenPoint.x) * dragX, screenPoint.y + (t.position.y - screenPoint.y) * dragY, screenPoint.z);
								curPosition = cam.ScreenToWorldPoint(curScreenPoint) + offset;
								transform.position = curPosition;
							}
							break;

							// Stationary repeats the move so the position stays tied to the finger
							// when the camera moves.
							case TouchPhase.Stationary: // touch is pressed and is still
							
							if(dragging == true && t.fingerId == touchID) 
							{
								curScreenPoint = new Vector3(screenPoint.x + (t.position.x - screenPoint.x) * dragX, screenPoint.y + (t.position.y - screenPoint.y) * dragY, screenPoint.z);
								curPosition = cam.ScreenToWorldPoint(curScreenPoint) + offset;
								transform.position = curPosition;
							}
							break;
							
							case TouchPhase.Ended: // finger was lifted
							
							if(dragging == true && t.fingerId == touchID) 
							{
								dragging = false;
								// -1 matches no finger, so stale touches cannot move the object.
								touchID = -1;
								timeSinceDrag = 0;
								
								justDragged = true;
								
								foreach (IAction ac in actionsEnd)
								{
									if (ac)
									{
										ac.Trigger();
									}
								}
							}
							break;
							
							// A cancel ends the drag and runs end actions like a lift.
							case TouchPhase.Canceled: // touch was canceled
							
							if(dragging == true && t.fingerId == touchID) 
							{
								dragging = false;
								touchID = -1;
								timeSinceDrag = 0;
								
								justDragged = true;
								
								foreach (IAction ac in actionsEnd)
								{
									if (ac)
									{
										ac.Trigger();
									}
								}
							}
							break;
						}
					}
				}
			}
		}

		// Runs on every platform, so justDragged clears maxTimeSinceDrag seconds after release.
		if (dragging == false)
		{
			timeSinceDrag += Time.deltaTime;
			if(timeSinceDrag > maxTimeSinceDrag)
			{
				justDragged = false;
			}
		}
	}



	// ACCESSORS ---------------------------
	public bool Dragging 
	{
		get{return dragging;}
		set{dragging = value;}
	}
	
	public bool JustDragged 
	{
		get{return justDragged;}
		set{justDragged = value;}
	}
	
	public bool Blocked 
	{
		get{return blocked;}
		set{blocked = value;}
	}
}
