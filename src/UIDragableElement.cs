/*
 * Lets a UI element be dragged with the mouse, returning it to its starting local position and
 * sibling order when the drag ends or the object is disabled. While dragging, it is drawn last and
 * its CanvasGroup stops blocking raycasts, so drop targets underneath receive the pointer.
 * IBeforeEndDrag components on the same object are called before the element snaps back, and
 * OnEndDragging is raised after.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIDragableElement 
	: MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	private Vector3 startPos;
	private int startSiblingIndex;
	private CanvasGroup cg;

	public bool IsDragging { get; private set; }

	public event Action OnEndDragging = () => { };

	public event Action onBeginDrag = () => { }; 

	void Awake()
	{
		// Adds a CanvasGroup when none exists, because raycast blocking is toggled through it.
		cg = GetComponent<CanvasGroup>();
		
		if (cg == null)
			cg = gameObject.AddComponent<CanvasGroup>();
		
		cg.blocksRaycasts = true;
	}
	
	void OnEnable()
	{
		// Records the position at enable time as the restore point in case no drag happens.
		startPos = transform.localPosition;
		startSiblingIndex = transform.GetSiblingIndex();
	}
	
	void OnDisable()
	{
		transform.localPosition = startPos;
		cg.blocksRaycasts = true;
		transform.SetSiblingIndex(startSiblingIndex);
	}
	
	public void OnBeginDrag(PointerEventData eventData)
	{
		startPos = transform.localPosition;
		cg.blocksRaycasts = false;
		startSiblingIndex = transform.GetSiblingIndex();
		transform.SetAsLastSibling();

		IsDragging = true;

		onBeginDrag();
	}
	
	public void OnDrag(PointerEventData eventData)
	{
		// Follows Input.mousePosition directly; the pointer event's own position is not used.
		transform.position = Input.mousePosition;
	}
	
	public void OnEndDrag(PointerEventData eventData)
	{     
	     foreach(var item in GetComponents<IBeforeEndDrag>())
	     {
	         item.BeforeEndDrag();
	     }

        // The restore comes after the IBeforeEndDrag calls, so they still see the element where it
        // was dropped.
        transform.localPosition = startPos;
		cg.blocksRaycasts = true;
		transform.SetSiblingIndex(startSiblingIndex);

		IsDragging = false;

		OnEndDragging();
	}
}
