/*
 * Sets the drag threshold to about 0.06 inch of screen, never under 5 pixels: 320 dpi gives 19.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemThreshold : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        var customPixelThreshold = Mathf.RoundToInt(Screen.dpi*0.06f);

        var eventSystem = GetComponent<EventSystem>();
        eventSystem.pixelDragThreshold = Mathf.Max(5, customPixelThreshold);
    }
}
