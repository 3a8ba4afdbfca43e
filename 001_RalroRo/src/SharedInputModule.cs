/*
 * Extends the standalone input module so that, when it is deactivated, each current direct touch
 * has its pointer data marked not eligible for a click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SharedInputModule : StandaloneInputModule
{
	public override void DeactivateModule()
	{
        base.DeactivateModule();
        Debug.Log("Deactivating");		
		for (int i = 0; i < Input.touchCount; i++) 
		{
            Touch touch = Input.GetTouch(i);
            // Indirect touches are skipped and keep their click state.
            if(touch.type == TouchType.Indirect) continue;
            Debug.Log("Deactivating: " + i);
            // Only the event data is needed here; the pressed and released flags are discarded.
            PointerEventData eventData = GetTouchPointerEventData(touch, out bool pressed ,out bool released);
            eventData.eligibleForClick = false;
        }
    }
}
