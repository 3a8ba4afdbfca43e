/*
 * Makes a goblin that survives chest and leg wounds and loses its shield when it enters a tower or
 * slides. ArmorHit plays an additive hit animation on layer 1 above the current animation.
 */
using UnityEngine;

public sealed class GoblinPhalanx : GoblinBase
{
	public const string phalanx_hit = "phalanx_hit";

    public override void ArmorHit ()
    {
        Animation animation = AnimationController.GetComponent<Animation>();
		animation[phalanx_hit].layer = 1;
		animation[phalanx_hit].blendMode = AnimationBlendMode.Additive;
		animation[phalanx_hit].weight = 0;

        animation.Play(phalanx_hit);
    }

    public override void HitChest ()
    {
        // Do not die from chest wound
    }

    public override void HitLeg ()
    {
        // Do not die from leg wound
    }

    /// <summary>
    /// Each tower entry and the slide break the shield before running the base behaviour.
    /// </summary>
    public override void OnTowerEntry1 ()
    {
        DieShield(false);
		base.OnTowerEntry1 ();
	}

	public override void OnTowerEntry2 ()
	{
        DieShield(false);
		base.OnTowerEntry2 ();
	}

	public override void OnTowerEntry3 ()
	{
        DieShield(false);
		base.OnTowerEntry3 ();
    }
	
    public override void OnSlide ()
    {
        DieShield(false);
        base.OnSlide ();
    }
}
