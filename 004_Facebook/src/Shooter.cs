/*
 * Player character singleton driving health, animation state and sounds. OnHit reduces health and
 * either starts the death path or plays pain, and while aiming it schedules a return to the
 * shooting state after the pain clip. The refill path lerps health back to its base value over one
 * second and then notifies the reward screen. The HP bar is spawned lazily by the HP setter and
 * despawned on death or at refill end. SetShooterState freezes the aim and pull clips at
 * normalized times taken from the current angle and force.
 */
using ActionManagment;
using RalroRo.Helpers;
using UnityEngine;

public class Shooter : BaseSingleton<Shooter>
{
	public enum CharacterStatusEnum
	{
		Normal,
		Pain,
		Dead,
		Shooting
	}

	private const string RestoreKey = "Restore";

	private ActionManagment.JobCancellationToken OnRefillToken;

	/// <summary>
	/// Health at the start of a refill, the lower end of the lerp toward BaseHP.
	/// </summary>
	private int startHP;

	private ActionManagment.JobCancellationToken RestoreShootingStateToken;

	public string ShootingAnimName = "shooting";

	public string IdleAnimName = "idle";

	public string ExplosionAnimName = "fall";

	public string DeathAnimName = "death";

	public string PainAnimName = "pain";

	public Transform HPTransform;

	private HPBarGUI hpGUI;

	public LevelSettingTypeEnum Type;

	public Transform Target;

	public Animation Anim;

	/// <summary>
	/// Normal allows StartShooting, Shooting allows SetShooterState, Pain after a hit during aiming
	/// switches back to Shooting when the pain clip ends, and Dead is final.
	/// </summary>
	public CharacterStatusEnum status;

	private int hp;

	public static System.Action<object, float> OnRefillAction = delegate(object o, float f)
	{
		((Shooter)o).OnRefill(f);
	};

	public static System.Action<object> OnRefillEndAction = delegate(object o)
	{
		((Shooter)o).OnRefillEnd();
	};

	private static System.Action<object> RestoreShootingStateAction = delegate(object o)
	{
		((Shooter)o).status = CharacterStatusEnum.Shooting;
	};

	public void ShowRewardAnimation()
	{
		Refill();
	}

	private void OnRefill(float percentage)
	{
		// Interpolates health from its refill start value to base; with start 40 and base 100,
		// progress 0.5 gives 70.
		HP = MathfHelper.LerpUnClamped(startHP, BaseHP, percentage);
	}

	private void OnRefillEnd()
	{
		RalroRoSingleton<RewardGUI>.Instance.OnRewardAnimationFinished();
		if (hpGUI != null)
		{
			HPBarGUI.Despawn(hpGUI);
			hpGUI = null;
		}
	}

	private void Refill()
	{
		startHP = HP;
		// Runs OnRefill for one second with a rising fraction, then OnRefillEnd.
		OnRefillToken = ActionManager.CancelableAction(OnRefillAction, OnRefillEndAction, this, 1f, true);
	}

	public bool IsDamaged
	{
		get
		{
			return HP < BaseHP;
		}
	}

	public bool IsHeavilyDamaged
	{
		get
		{
			// Below 35% of base health; with a base of 100 that is 34 HP or less.
			return HP < (float)BaseHP * 0.35f;
		}
	}

	private int BaseHP
	{
		get
		{
			// Base health per shooter type, read from the Shooters asset and indexed by the enum's
			// value.
			return ScriptableObjectBase<Shooters>.Instance.HPs[TypeInt];
		}
	}

	protected HPBarGUI HPGUI
	{
		get
		{
			// Spawns the HP bar on first access and reuses it until it is cleared.
			return hpGUI ?? (hpGUI = HPBarGUI.Spawn(HPTransform, BaseHP));
		}
	}

	public int TypeInt
	{
		get
		{
			return (int)Type;
		}
	}

	public bool IsAlive { get; private set; }

	protected int HP
	{
		get
		{
			return hp;
		}
		// A positive value updates the bar, creating it if needed; zero or less despawns an
		// existing bar instead.
		set
		{
			hp = value;
			if (hp > 0)
			{
				HPGUI.CurrentHP = hp;
			}
			else if (hpGUI != null)
			{
				HPBarGUI.Despawn(hpGUI);
			}
		}
	}

	public void OnDisable()
	{
		RestoreShootingStateToken.Cancel();
		OnRefillToken.Cancel();
	}

	public override void RalroRoAwake()
	{
		base.RalroRoAwake();
		IsAlive = true;
		// Writes the field directly, skipping the setter, so no HP bar is spawned at startup.
		hp = BaseHP;
		status = CharacterStatusEnum.Normal;
	}

	public void HitSound()
	{
		switch (Type)
		{
		case LevelSettingTypeEnum.Man:
			AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_adam_pain01_wav.Play();
			break;
		case LevelSettingTypeEnum.Dwarf:
			AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_dwarf_pain_wav.Play();
			break;
		case LevelSettingTypeEnum.Elf:
			AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_lili_pain01_wav.Play();
			break;
		}
	}

	public void DeathSound()
	{
		switch (Type)
		{
		case LevelSettingTypeEnum.Man:
			AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_adam_death_wav.Play();
			break;
		case LevelSettingTypeEnum.Dwarf:
			AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_dwarf_death_wav.Play();
			break;
		case LevelSettingTypeEnum.Elf:
			AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_lili_death_wav.Play();
			break;
		}
	}

	public void PlayArrow()
	{
		// Both clips follow the game's speed-up factor so shooting keeps pace with the accelerated
		// game.
		Anim[ShootingAnimName].speed = BaseSingleton<GameControl>.Instance.SpeedUpFactor;
		Anim[IdleAnimName].speed = BaseSingleton<GameControl>.Instance.SpeedUpFactor;
		Anim.Stop();
		Anim.Play(ShootingAnimName);
		// The shot plays once, then idle is queued behind it so the character returns to rest.
		Anim.CrossFadeQueued(IdleAnimName);
		AudioManagerGenerated.Assets_Resources_SoundSFX_BOW_Release_Arrow_mono_wav.Play();
		status = CharacterStatusEnum.Normal;
	}

	public void StopAll()
	{
		Anim[ShootingAnimName].speed = BaseSingleton<GameControl>.Instance.SpeedUpFactor;
		Anim[IdleAnimName].speed = BaseSingleton<GameControl>.Instance.SpeedUpFactor;
		Anim.Stop();
		Anim.Play(IdleAnimName);
		status = CharacterStatusEnum.Normal;
	}

	public void OnExplosion()
	{
		// Only an explosion during aiming stops the aim pose and clears the aim indicator before
		// the fall plays.
		if (status == CharacterStatusEnum.Shooting)
		{
			Anim.Stop();
			BaseSingleton<ArrowSpawner>.Instance.ForceClearIndicator();
		}
		Anim[BaseSingleton<Shooter>.Instance.ExplosionAnimName].speed = BaseSingleton<GameControl>.Instance.SpeedUpFactor;
		Anim.CrossFade(BaseSingleton<Shooter>.Instance.ExplosionAnimName);
		status = CharacterStatusEnum.Dead;
		IsAlive = false;
		DeathSound();
		if (hpGUI != null)
		{
			HPBarGUI.Despawn(hpGUI);
		}
	}

	/// <summary>
	/// Health and blood change on every hit, even after the game end is handled; animation, sound
	/// and defeat change only while alive and before that point.
	/// </summary>
	public void OnHit(int damage, string killerName)
	{
		HP -= damage;
		BloodPool.Spawn(Target.position);
		if (!BaseSingleton<GameControl>.Instance.IsEndGameHandled)
		{
			if (IsAlive)
			{
				if (HP <= 0)
				{
					IsAlive = false;
					DeathSound();
					status = CharacterStatusEnum.Dead;
					GameControl.Defeat(killerName);
					Anim.CrossFade(DeathAnimName);
				}
				else
				{
					HitSound();
					Anim.Stop();
					Anim.CrossFade(PainAnimName);
					// Outside aiming the pain clip is followed by idle; while aiming, any pending
					// restore is cancelled and a new one switches back to Shooting after the pain
					// clip's length.
					if (status != CharacterStatusEnum.Shooting)
					{
						Anim.CrossFadeQueued(IdleAnimName);
					}
					else
					{
						RestoreShootingStateToken.Cancel();
						RestoreShootingStateToken = ActionManager.CancelableAction(RestoreShootingStateAction, this, Anim[PainAnimName].length, true);
					}
					status = CharacterStatusEnum.Pain;
				}
			}
		}
	}

	public void StartShooting()
	{
		// Aiming can begin only from Normal, so pain and death block it.
		if (status == CharacterStatusEnum.Normal)
		{
			Anim.Stop();
			status = CharacterStatusEnum.Shooting;
		}
	}

	/// <summary>
	/// Ignored unless aiming, or unless skipCheck forces it.
	/// </summary>
	internal void SetShooterState(Vector3 force, float animAngle, bool skipCheck = false)
	{
		if (status != CharacterStatusEnum.Shooting && !skipCheck)
		{
			return;
		}
		AnimationState aimState = Anim["aim"];
		aimState.layer = 1;
		// The aim clip is frozen at speed 0 on layer 1, at a normalized time from the angle's
		// place within angleClamp, rounded to 3 decimals; the pull clip does the same on layer 2
		// with force.x and xClamp.
		aimState.normalizedTime = MathfHelper.RoundToPrecision(MathfHelper.Percentage(animAngle, BaseSingleton<ArrowSpawner>.Instance.angleClamp.x, BaseSingleton<ArrowSpawner>.Instance.angleClamp.y), 3);
		aimState.weight = 1f;
		aimState.speed = 0f;
		Anim.Play("aim");
		AnimationState pullingState = Anim["pulling"];
		pullingState.layer = 2;
		pullingState.normalizedTime = MathfHelper.RoundToPrecision(MathfHelper.Percentage(force.x, BaseSingleton<ArrowSpawner>.Instance.xClamp.x, BaseSingleton<ArrowSpawner>.Instance.xClamp.y), 3);
		pullingState.weight = 1f;
		pullingState.speed = 0f;
		Anim.Play("pulling");
		// Sample applies both frozen poses at once instead of waiting for the next animation
		// update.
		Anim.Sample();
	}

	public void OnFall()
	{
		BloodPool.Spawn(Target.position);
		if (hpGUI != null)
		{
			HPBarGUI.Despawn(hpGUI);
		}
	}

	/// <summary>
	/// Marks the character dead and plays the death clip, but leaves IsAlive unchanged.
	/// </summary>
	public void OnKill()
	{
		status = CharacterStatusEnum.Dead;
		Anim.CrossFade(DeathAnimName);
		if (hpGUI != null)
		{
			HPBarGUI.Despawn(hpGUI);
		}
	}
}
