/*
 * Turns Unity's EventTrigger callbacks into C# events that scripts subscribe to on each
 * GameObject. Callers get the component with Get, which reuses an existing one or adds it, and
 * then attach handlers. The EventSystem calls the overridden On* methods, and each one raises its
 * event only when it has subscribers. Pointer enter, exit and click each raise two events in a
 * fixed order: one with the event data and one without. None of the overrides call the base
 * EventTrigger method.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
/// <summary>
/// Event trigger listener. It can used on arbitrary GameObject which on the uGUI canvas.
/// </summary>
public class EventTriggerListener : EventTrigger {

	/// <summary>
	/// VoidDelegate carries no data; the other three pass the base, pointer or axis event data
	/// through unchanged.
	/// </summary>
	public delegate void VoidDelegate ();
	public delegate void VoidBaseEventDelegate (BaseEventData eventData);
	public delegate void VoidPointerEventDelegate (PointerEventData pointerEventData);
	public delegate void VoidAxisEventDelegate (AxisEventData axisEventData);

	[HideInInspector]	public UnityEvent unityEvent = new UnityEvent ();

	/// <summary>
	/// Declared as VoidDelegate, so click subscribers get no PointerEventData even though
	/// OnPointerClick is given one.
	/// </summary>
	[HideInInspector]	public event VoidDelegate onPointerClick;

	[HideInInspector]	public event VoidBaseEventDelegate onInitializePotentialDrag;
	[HideInInspector]	public event VoidBaseEventDelegate onSubmit;
	[HideInInspector]	public event VoidBaseEventDelegate onCancel;
	[HideInInspector]	public event VoidBaseEventDelegate onDeselect;
	[HideInInspector]	public event VoidBaseEventDelegate onUpdateSelected;
	[HideInInspector]	public event VoidBaseEventDelegate onMove;

	[HideInInspector]	public event VoidPointerEventDelegate onPointerEnter;
	[HideInInspector]	public event VoidPointerEventDelegate onPointerDown;
	[HideInInspector]	public event VoidPointerEventDelegate onPointerUp;
	[HideInInspector]	public event VoidPointerEventDelegate onPointerExit;
	[HideInInspector]	public event VoidPointerEventDelegate onDrag;
	[HideInInspector]	public event VoidPointerEventDelegate onDrop;
	[HideInInspector]	public event VoidPointerEventDelegate onScroll;
	[HideInInspector]	public event VoidPointerEventDelegate onBeginDrag;
	[HideInInspector]	public event VoidPointerEventDelegate onEndDrag;

    [HideInInspector] public event VoidDelegate onDoubleClick;
    [HideInInspector] public event VoidDelegate onClick;
    [HideInInspector] public event VoidDelegate onEnter;
    [HideInInspector] public event VoidDelegate onExit;

    [HideInInspector] public event VoidAxisEventDelegate onAxisEvent;

    /// <summary>
    /// Get the GameObject EventTriggerListener component.
    /// </summary>
    /// <param name="go">GameObject</param>
    /// <returns>EventTriggerListener</returns>
    public static EventTriggerListener Get( GameObject go ) {
		// Get looks up first and adds only when the component is missing. Repeated Get calls on
		// one object therefore return the same component, and handlers from different callers pile
		// up on it.
		EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
		if (listener == null) listener = go.AddComponent<EventTriggerListener>();
		return listener;
	}

    public static EventTriggerListener Get(Component component)
    {
        EventTriggerListener listener = component.GetComponent<EventTriggerListener>();
        // Adds the component to the GameObject that owns the given component, which is the same
        // object GetComponent searched.
        if (listener == null) listener = component.gameObject.AddComponent<EventTriggerListener>();
        return listener;
    }

    public override void OnPointerEnter( PointerEventData eventData ) {
		// An event with no subscribers is null, so each raise is guarded; invoking a null event
		// would throw NullReferenceException.
		if (onPointerEnter != null) onPointerEnter( eventData );
        // onEnter fires after onPointerEnter, so the handlers that receive the event data run
        // first.
        if (onEnter != null) onEnter();
	}
	
	public override void OnPointerExit( PointerEventData eventData ) {
		// Same order as enter: onPointerExit runs first, then onExit.
		if (onPointerExit != null) onPointerExit( eventData );
        if (onExit != null) onExit();
	}


    /// <summary>
    /// The body is empty, so pointer down raises nothing here.
    /// </summary>
    public override void OnPointerDown( PointerEventData eventData ) {
    }

    /// <summary>
    /// A click raises onPointerClick, then onClick.
    /// </summary>
    public override void OnPointerClick( PointerEventData eventData ) {
        if (onPointerClick != null) onPointerClick();
        if (onClick != null) onClick();
    }

    public override void OnInitializePotentialDrag(PointerEventData eventData)
    {
        if (onInitializePotentialDrag != null) onInitializePotentialDrag(eventData);
    }
    public override void OnBeginDrag(PointerEventData eventData)
    {
        if (onBeginDrag != null) onBeginDrag(eventData);
    }    public override void OnEndDrag(PointerEventData eventData)
    {
        if (onEndDrag != null) onEndDrag(eventData);
    }    public override void OnDrop( PointerEventData eventData ) {
        if ( onDrop != null ) onDrop( eventData );
    }   public override void OnUpdateSelected( BaseEventData eventData ) {
        if ( onUpdateSelected != null ) onUpdateSelected( eventData );
    }

    public override void OnScroll(PointerEventData eventData) {
        if (onScroll != null) onScroll(eventData);
    }    public override void OnSubmit(BaseEventData eventData) {
        if ( onSubmit != null ) onSubmit( eventData );
    }    public override void OnCancel(BaseEventData eventData) {
        if ( onCancel != null ) onCancel( eventData );
    }    public override void OnDeselect(BaseEventData eventData) {
        if ( onDeselect != null ) onDeselect( eventData );
    }
    public override void OnMove(AxisEventData eventData)
    {
        // Move events raise onAxisEvent, not onMove.
        if (onAxisEvent != null) onAxisEvent(eventData);
    }
}
