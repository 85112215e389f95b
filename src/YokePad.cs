/*
 * Turns a draggable UI element into a two-axis on-screen yoke that feeds CrossInput. After
 * enabling, it waits two frames and stores its position as the center that drags are measured
 * from. Each drag moves the element toward the pointer within a square of half-width max, tilts
 * it, and writes the normalized offsets to the Horizontal and Pitch axes. Ending a drag recenters
 * only the horizontal axis.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class YokePad : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public float max;
    public Vector2 pos;
    Vector3 tmp;
    public float deadzone;
    void Awake()
    {
        // Scales the reach to screen width, so max 100 becomes 150 at 1920 pixels wide.
        max *= Screen.width / 1280f;
    }
    void OnEnable()
    {
        StartCoroutine(init());
    }

    IEnumerator init()
    {   
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        pos = new Vector2(transform.position.x, transform.position.y);
        Debug.Log("acildi " + pos);
    }

    void Update () {
    
    }


    public void OnDrag(PointerEventData eventData)
    {
        Vector2 dir = (eventData.position-pos);
        float dirx_raw = dir.x;
        float diry_raw = dir.y;

        // Each axis is clamped separately, so with max 100 an offset of (150, -30) becomes (100,
        // -30), normalized to (1, -0.3).
        dirx_raw = Mathf.Clamp(dirx_raw, -max, max);
        diry_raw = Mathf.Clamp(diry_raw, -max, max);

        dir.x = pos.x + dirx_raw;
        dir.y = pos.y + diry_raw;

        transform.position = dir;

        float dirx_norm = (dirx_raw/max);
        float diry_norm = (diry_raw / max);

   
        tmp = transform.localEulerAngles;
        // Rolls the pad up to 10 degrees, opposite in sign to the horizontal offset.
        tmp.z = dirx_norm*-10;
        transform.localEulerAngles = tmp;

        // Only the horizontal axis gets a dead zone; a deadzone of 0 skips it.
        if (deadzone != 0)
        {
            if (Mathf.Abs(dirx_norm) < deadzone)
            {
                dirx_norm = 0;
            }
            else
            {
                // Outside the dead zone the magnitude is shifted down and scaled by 1/(1 - deadzone),
                // keeping the sign. With deadzone 0.5, an offset of 0.75 becomes 0.5.
                dirx_norm = (Mathf.Abs(dirx_norm) - deadzone) * (1 / (1 - deadzone)) * Mathf.Sign(dirx_norm);
               
            }

        }

        CrossInput.SetAxis("Horizontal", dirx_norm);
        CrossInput.SetAxis("Pitch", diry_norm);
        

    }
    public void OnEndDrag(PointerEventData eventData)
    {
        // Only x is reset, so the vertical position and the Pitch axis keep their last values.
        tmp = transform.position;
        tmp.x = pos.x;
       
           transform.position = tmp;
        CrossInput.SetAxis("Horizontal", 0);


        tmp = transform.localEulerAngles;
        tmp.z = 0;
        transform.localEulerAngles = tmp;
    }


}
