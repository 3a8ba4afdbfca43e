using RalroRo.Attributes;
using UnityEngine;

/// <summary>
/// The scene's world-space canvas; cachedCanvas is the Canvas on this object, added as a world-space
/// canvas when the object has none.
/// </summary>
[RalroRoSingleton(DontDestroyOnLoad = false)]
public class WorldSpaceCanvasGUI : RalroRoSingleton<WorldSpaceCanvasGUI>
{
    private Canvas m_cachedCanvas;

    public Canvas cachedCanvas
    {
        get
        {
            if (m_cachedCanvas == null)
            {
                m_cachedCanvas = GetComponent<Canvas>();
                if (m_cachedCanvas == null)
                {
                    m_cachedCanvas = gameObject.AddComponent<Canvas>();
                    m_cachedCanvas.renderMode = RenderMode.WorldSpace;
                }
            }
            return m_cachedCanvas;
        }
    }
}
