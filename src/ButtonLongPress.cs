/*
 * Fires onLongPress once the pointer has stayed down on this object for holdTime seconds: pointer
 * down schedules OnLongPress through Invoke, and releasing the pointer or leaving the object
 * before then cancels it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class ButtonLongPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
	//----------------------------------------------------------------------
	// Inspector Variables
	//----------------------------------------------------------------------

	[SerializeField, Tooltip("How long must pointer be down on this object to trigger a long press")]
	private float holdTime = 1f;

	public UnityEvent onLongPress = new UnityEvent();

	//----------------------------------------------------------------------
	// Event Handlers
	//----------------------------------------------------------------------

	public void OnPointerDown(PointerEventData eventData)
	{
		// Invoke and CancelInvoke find the method by its string name, so renaming OnLongPress
		// silently stops the trigger.
		Invoke("OnLongPress", holdTime);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		CancelInvoke("OnLongPress");
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		CancelInvoke("OnLongPress");
	}

	void OnLongPress()
	{
		onLongPress.Invoke();
	}
}
