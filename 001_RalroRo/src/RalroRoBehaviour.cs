/*
 * The BaseBehaviour contract (cached transform and game object, Awake->RalroRoAwake, EditorSetup)
 * with two more caches: the RectTransform and the Animation of the same object.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public class RalroRoBehaviour : BaseBehaviour
{
    private bool              m_isRectTransformCached;
    private RectTransform     m_cachedRectTransform;
    private Animation         m_cachedAnimation;

    /// <summary>
    /// Null when the object has a plain Transform.
    /// </summary>
    public RectTransform cachedRectTransform
    {
        get
        {
            if (!m_isRectTransformCached)
            {
                m_isRectTransformCached = true;
                m_cachedRectTransform = transform as RectTransform;
            }

            return m_cachedRectTransform;
        }
    }

    /// <summary>
    /// Looked up again while the object has no Animation, so one added later is still found.
    /// </summary>
    public Animation cachedAnimation
    {
        get
        {
            if (m_cachedAnimation == null)
            {
                m_cachedAnimation = GetComponent<Animation>();
            }

            return m_cachedAnimation;
        }
    }
}
