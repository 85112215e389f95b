/*
 * Turns drags into a virtual stick. The object follows the pointer within max pixels of its rest
 * position. Each drag writes the scaled offset to the CrossInput Horizontal and Vertical axes, and
 * ending the drag recentres the object and zeroes both axes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class TouchPad2 : MonoBehaviour,IDragHandler,IEndDragHandler {
    public float max;
     Vector2 pos;
    
	// Use this for initialization
	void Start () {
        pos = new Vector2(transform.position.x,transform.position.y);
        // The radius scales with screen width, so 100 at 1920 pixels wide becomes 150.
        max*=Screen.width/1280f;
        StartCoroutine(init());
	}

    IEnumerator init()
    {
        int i = 0;
        while (i < 2)
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            i++;
        }
        // The rest position is read again after four end-of-frame waits, once layout has placed
        // the object.
        pos = new Vector2(transform.position.x, transform.position.y);
        Debug.Log("acildi " + pos);
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 dragPos = eventData.position;
        Vector2 offset = eventData.position-pos;
        
        // Each axis is clamped on its own, so offset (200, 200) with max 100 gives axes (1, 1)
        // while the knob sits on the circle.
        float x = Mathf.Clamp(offset.x,-max,max);
        float y = Mathf.Clamp(offset.y,-max,max);

        if (offset.magnitude < max)
        {
            transform.position = eventData.position;
        }
        else
        {
            float angle = Mathf.Atan2(dragPos.y - pos.y, dragPos.x - pos.x);
            offset.x = max * Mathf.Cos(angle);
            offset.y = max * Mathf.Sin(angle);
            transform.position = pos + offset;
        } 
        float xOff = x / max;
        float yOff = y / max;

        CrossInput.SetAxis("Horizontal", xOff); 
        CrossInput.SetAxis("Vertical", yOff);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        transform.position = pos;
        CrossInput.SetAxis("Vertical", 0);
        CrossInput.SetAxis("Horizontal", 0);
    }
}
