/*
 * Spawns sprite objects inside a box around this object every EmissionRate seconds and moves all
 * of them along EmissionDirection each frame. Sprites are pooled: once enough exist to cover
 * LifeTime, the oldest is moved back into the box instead of making a new one. PreWarm lays out a
 * full trail at start so the stream looks already running.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteEmitter : MonoBehaviour {

    public bool PreWarm;
    public Sprite Sprite;
    public Color StartColor = Color.white;
    public Vector3 EmissionShapeSize;
    public float EmissionRate;
    public Vector2 EmissionDirection;
    public float LifeTime;
    public int SpriteSortOrder;

    List<Transform> pool = new List<Transform>(); 
    private void Start()
    {
        if (PreWarm)
        {
            // Example: LifeTime 2 and EmissionRate 0.5 give 4, so the loop runs i = 4 down to 0,
            // making 5 sprites spaced by the distance one sprite travels in 0.5 seconds.
            float iterations = LifeTime / EmissionRate;
            for (int i = (int)iterations; i >= 0; i--)
            {
                EmitAtPosition(i * EmissionDirection * EmissionRate);
            }
        }
        Invoke("Emit", EmissionRate);
    }

    private void Emit()
    {
        EmitAtPosition();
        Invoke("Emit", EmissionRate);
    }

    private void EmitAtPosition(Vector3 offset = default(Vector3))
    {
        // With LifeTime 2 and rate 0.5, new sprites are made until the pool holds 5 (5 × 0.5 > 2);
        // from then on the oldest is recycled, so the pool stops growing.
        if(pool.Count * EmissionRate > LifeTime)
        {
            Transform reuse = pool[0];
            pool.RemoveAt(0);
            pool.Add(reuse);

            reuse.localPosition = (EmissionShapeSize / 2) - EmissionShapeSize.Random() + offset;
        }
        else
        {
            var sRenderer = new GameObject("sprite", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            sRenderer.sprite = Sprite;
            sRenderer.color = StartColor;
            sRenderer.transform.parent = this.transform;
            sRenderer.transform.localPosition = (EmissionShapeSize / 2) - EmissionShapeSize.Random() + offset;
            sRenderer.sortingOrder = SpriteSortOrder;
            pool.Add(sRenderer.transform);
        }
    }

    private void Update()
    {
        // Translate with no space argument moves each sprite along its own local axes; the Vector2
        // becomes a Vector3 with z of 0.
        Vector2 delta = EmissionDirection * Time.deltaTime;
        for (int i = 0; i < pool.Count; i++)
        {
            pool[i].Translate(delta);
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireCube(transform.position, EmissionShapeSize);
    }
}
