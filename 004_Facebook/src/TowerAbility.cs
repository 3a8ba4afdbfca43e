/*
 * The special ability used on the tower itself (the hot tar, Tar.cs). GameControl.TarAbility calls
 * Activate through the level's SceneManager; subclasses do the work and call the base first.
 */
using UnityEngine;

public class TowerAbility : MonoBehaviour
{
    public virtual void Activate()
    {
    }
}
