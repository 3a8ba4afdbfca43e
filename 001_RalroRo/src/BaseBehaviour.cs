/*
 * A base MonoBehaviour that looks up its transform and game object on first access and caches
 * them. It forwards Unity's Awake to the overridable RalroRoAwake and offers empty visibility
 * hooks. EditorSetup passes the instance and its cached object to HierarchyResolver.Resolve.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public class BaseBehaviour : MonoBehaviour, IEditorSetup
{
    /// <summary>
    /// Separate flags record that a cache is filled, so each lookup runs only once without
    /// comparing the cached value to null.
    /// </summary>
    private bool              m_isTransformCached;
    private Transform         m_cachedTransform;
    private bool              m_isGameObjectCached;
    private GameObject        m_cachedGameObject;

    /// <summary>
    /// Cached transform.
    /// Using this avoids repeated get_transform() calls.
    /// </summary>
    public Transform cachedTransform
    {
        get
        {
            if (!m_isTransformCached)
            {
                m_isTransformCached = true;
                m_cachedTransform = transform;
            }

            return m_cachedTransform;
        }
    }

    public GameObject cachedGameObject
    {
        get
        {
            if (!m_isGameObjectCached)
            {
                m_isGameObjectCached = true;
                m_cachedGameObject = gameObject;
            }

            return m_cachedGameObject;
        }
    }

    /// <summary>
    /// Subclasses get awake-time setup by overriding RalroRoAwake, which is called here each time
    /// Unity sends Awake.
    /// </summary>
    private void Awake()
    {
        RalroRoAwake();
    }

    public virtual void RalroRoAwake()
    {
        
    }

    
    
    public virtual void OnVisible()
    {

    }

    public virtual void OnInvisible()
    {
        
    }

    

    
    
    /// <summary>
    /// Reads cachedGameObject, which fills that cache if it is still empty.
    /// </summary>
    public virtual void EditorSetup()
    {
        HierarchyResolver.Resolve(this, cachedGameObject);
    }
}
