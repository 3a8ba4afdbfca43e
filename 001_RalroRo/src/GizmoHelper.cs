using UnityEngine;

/// <summary>
/// Holds an icon texture for use by editor gizmo drawing.
/// </summary>
public class GizmoHelper : MonoBehaviour {

    public Texture2D Icon;
}
