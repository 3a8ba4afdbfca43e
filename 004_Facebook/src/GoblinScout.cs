/*
 * Declares a goblin type that adds nothing to GoblinBase's behaviour.
 */
using UnityEngine;

public sealed class GoblinScout : GoblinBase
{
}
