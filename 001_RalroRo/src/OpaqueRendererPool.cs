/*
 * Pools CanvasRenderers, each on its own child GameObject, and hands one out with its
 * RectTransform laid out like a given rectangle. Get moves the first unused renderer to the used
 * list, or creates a new one if none is left, and then copies the layout. Release takes no part in
 * the lists and always returns null.
 */
using UnityEngine;
using System.Collections.Generic;


public class OpaqueRendererPool : MonoBehaviour {

    public List<CanvasRenderer> UsedRenderers = new List<CanvasRenderer>();

    public List<CanvasRenderer> UnusedRenderers = new List<CanvasRenderer>();



    public CanvasRenderer Get( RectTransform rectTransform ) {
        CanvasRenderer renderer;
        if ( UnusedRenderers.Count > 0 ) {
            renderer = UnusedRenderers[ 0 ];
            UsedRenderers.Add( renderer );
            UnusedRenderers.RemoveAt( 0 );
        } else {
            // A new renderer sits under the pool at the local origin, and its RectTransform is
            // overwritten below.
            renderer = new GameObject( "opaquerenderer", typeof( CanvasRenderer ), typeof( RectTransform ) ).GetComponent<CanvasRenderer>();
            renderer.transform.parent = transform;
            renderer.transform.localPosition = Vector3.zero;
            UsedRenderers.Add( renderer );
        }


        // Anchors, pivot, size, position and scale are all copied, so the pooled rect matches the
        // given one.
        RectTransform other = renderer.GetComponent<RectTransform>();
        other.anchoredPosition = rectTransform.anchoredPosition;
        other.sizeDelta = rectTransform.sizeDelta;
        other.localScale = rectTransform.localScale;
        other.pivot = rectTransform.pivot;
        other.anchorMax = rectTransform.anchorMax;
        other.anchorMin = rectTransform.anchorMin;

        return renderer;
    }


    public CanvasRenderer Release( CanvasRenderer renderer ) {
        return null;
    }

}
