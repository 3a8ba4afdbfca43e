/*
 * Cycles SRenderer through Sprites every Delay seconds, starting Delay seconds after Awake; with
 * an empty list at Awake nothing runs.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteRotator : MonoBehaviour
{
    public List<Sprite> Sprites;
    public SpriteRenderer SRenderer;
    public float Delay;
    int currentIndex = 0;

    public void Awake()
    {
        if (Sprites.Count > 0)
        {
            InvokeRepeating("ChangeSprite", Delay, Delay);
        }
    }

    private void ChangeSprite()
    {
        // SRenderer must be assigned by hand; RequireComponent only makes sure a renderer exists,
        // it does not fill this field.
        SRenderer.sprite = Sprites[currentIndex];
        currentIndex = currentIndex.IncrementCeil(Sprites.Count - 1, 1);
    }
}
