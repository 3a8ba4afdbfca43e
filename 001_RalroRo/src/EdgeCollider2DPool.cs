using UnityEngine;

/// <summary>
/// Pool of EdgeCollider2D components.
/// </summary>
public class EdgeCollider2DPool : ComponentPool<EdgeCollider2D> {}
