using UnityEngine;

public static class GizmoExtension
{
	/// <summary>
	/// Draws the rectangle outline on the z = 0 plane using the current Gizmos color and matrix.
	/// </summary>
	static public void DrawRect(Rect rect)
	{
		Gizmos.DrawLine(new Vector3(rect.xMin, rect.yMin, 0), new Vector3(rect.xMax, rect.yMin, 0));
		Gizmos.DrawLine(new Vector3(rect.xMin, rect.yMin, 0), new Vector3(rect.xMin, rect.yMax, 0));
		Gizmos.DrawLine(new Vector3(rect.xMin, rect.yMax, 0), new Vector3(rect.xMax, rect.yMax, 0));
		Gizmos.DrawLine(new Vector3(rect.xMax, rect.yMin, 0), new Vector3(rect.xMax, rect.yMax, 0));
	}
}
