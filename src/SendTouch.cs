/*
 * Relays pointer input on this object to the handlers found on obj, so that a press and every drag
 * reach its drag handler and a release reaches its end-drag handler.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SendTouch : MonoBehaviour,IPointerDownHandler,IDragHandler,IPointerUpHandler {

	public GameObject obj;
	IPointerDownHandler down;
	IDragHandler drag;
	IEndDragHandler up;
	// Use this for initialization
	void Start () {
		// Handlers are looked up once in Start, so obj must already carry them by then.
		down = obj.GetComponent<IPointerDownHandler>();
		drag = obj.GetComponent<IDragHandler>();
		up = obj.GetComponent<IEndDragHandler>();
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		drag.OnDrag(eventData);
	}
	public void OnDrag (PointerEventData eventData) {
		drag.OnDrag(eventData);
	    }
	
	public void OnPointerUp(PointerEventData eventData)
	{
		up.OnEndDrag(eventData);
	}
}
