/*
 * Drives the goblin enemy on top of BaseEnemy. Hits, deaths, status effects, jumps and arrival at
 * the tower each pick an animation entry from AnimationController, and most of them run one
 * reaction coroutine through StartCurrentEnumerator. That coroutine sets CurrentAction (Suffering,
 * Climbing and so on) while it runs and usually ends with ResetMovement. Turning, freezing and
 * thawing are tweens run by ActionManager through static delegates that cast their object argument
 * back to the goblin; their tokens are kept in fields so OnDisable can cancel them. Kill-cam
 * position prediction adds per-frame offsets of the playing animation, cached once per frame by
 * FillCurrentAnim, to the point on the path.
 */
using System.Collections;
using System.Linq;
using ActionManagment;
using PoolManagement;
using UnityEngine;

public class GoblinBase : BaseEnemy
{
	protected const float FireDelay = 0.5f;

	public const float FrostTime = 1f;

	private const float Modifier = 0.02f;

	/// <summary>
	/// Tween for the burning turn-around: treats f as progress from currentRot to endRot, and from
	/// progress 0.35 onwards every call sets speed to the negative run speed and resets movement,
	/// so the goblin heads back along its path while it is still rotating.
	/// </summary>
	protected static System.Action<object, float> OnTurnAction = delegate(object o, float f)
	{
		GoblinBase goblinBase = (GoblinBase)o;
		goblinBase.cachedTransform.rotation = Quaternion.Lerp(goblinBase.currentRot, goblinBase.endRot, f);
		if (f >= 0.35f)
		{
			goblinBase.speed = goblinBase.Properties.RunSpeed * -1f;
			goblinBase.ResetMovement();
		}
	};

	/// <summary>
	/// Freeze-in tween: speed reaches zero at f = 1/1.2 ≈ 0.83, ahead of the shader and animation
	/// fades (for example at f = 0.5 speed is 40% of frozenEffectStartSpeed). The _Level value runs
	/// from 1 to -1 on the goblin and on the optional phalanx renderer, and animation speed runs
	/// from 1 to 0.
	/// </summary>
	private static System.Action<object, float> FrozenEffectStartAction = delegate(object o, float f)
	{
		GoblinBase goblinBase = (GoblinBase)o;
		goblinBase.speed = Mathf.Lerp(goblinBase.frozenEffectStartSpeed, 0f, Mathf.Clamp01(f * 1.2f));
		goblinBase.GoblinRenderer.material.SetFloat("_Level", Mathf.Lerp(1f, -1f, f));
		if (goblinBase.PhalanxRenderer != null)
		{
			goblinBase.PhalanxRenderer.material.SetFloat("_Level", Mathf.Lerp(1f, -1f, f));
		}
		goblinBase.AnimationController.SetSpeed(Mathf.Lerp(1f, 0f, f));
	};

	/// <summary>
	/// Thaw tween, the mirror of FrozenEffectStartAction: speed ramps linearly from 0 back to
	/// frozenEffectEndSpeed, _Level runs from -1 to 1 and animation speed from 0 to 1.
	/// </summary>
	private static System.Action<object, float> FrozenEffectEndAction = delegate(object o, float f)
	{
		GoblinBase goblinBase = (GoblinBase)o;
		goblinBase.speed = Mathf.Lerp(0f, goblinBase.frozenEffectEndSpeed, f);
		goblinBase.GoblinRenderer.material.SetFloat("_Level", Mathf.Lerp(-1f, 1f, f));
		if (goblinBase.PhalanxRenderer != null)
		{
			goblinBase.PhalanxRenderer.material.SetFloat("_Level", Mathf.Lerp(-1f, 1f, f));
		}
		goblinBase.AnimationController.SetSpeed(Mathf.Lerp(0f, 1f, f));
	};

	protected ActionManagment.JobCancellationToken OnTurnToken;

	/// <summary>
	/// Speed captured when freezing starts; the freeze tween decays it to zero.
	/// </summary>
	private float frozenEffectStartSpeed;

	private ActionManagment.JobCancellationToken FrozenEffectStartToken;

	/// <summary>
	/// Speed captured after ResetMovement when thawing starts; the thaw tween ramps up to it.
	/// </summary>
	private float frozenEffectEndSpeed;

	private ActionManagment.JobCancellationToken FrozenEffectEndToken;

	public Explosion ExplosionScript;

	public GoblinBaseAnimation AnimationController;

	/// <summary>
	/// Set once the goblin has passed its path's off-screen point, so OnUpdate restarts movement
	/// there only once.
	/// </summary>
	protected bool offscreenMovementHandled;

	protected Quaternion currentRot;

	protected Quaternion endRot;

	/// <summary>
	/// Time.frameCount of the last FillCurrentAnim scan, so the scan runs at most once per frame
	/// however many predictions ask.
	/// </summary>
	private int frameTime;

	/// <summary>
	/// The fields from here to animOldTime are filled by FillCurrentAnim and read by the
	/// position-sampling methods.
	/// </summary>
	private string currentName;

	private string validAnim;

	private AnimationState cached;

	private AnimationStateInfo info;

	private float animLength;

	private float animOldTime;

	public override void EditorSetup()
	{
		base.EditorSetup();
		// GetComponentsInChildren(true) also searches inactive children; the body renderer is the
		// one whose name lacks "phalanx", and the phalanx renderer is the one whose name contains
		// it.
		GoblinRenderer = AnimationController.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true).Find((SkinnedMeshRenderer p) => !p.name.Contains("phalanx"));
		PhalanxRenderer = AnimationController.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true).Find((SkinnedMeshRenderer p) => p.name.Contains("phalanx"));
	}

	public override void OnDisable()
	{
		base.OnDisable();
		// Cancels every running tween so none keeps writing speed, rotation or material values
		// into a disabled goblin.
		OnTurnToken.Cancel();
		FrozenEffectStartToken.Cancel();
		FrozenEffectEndToken.Cancel();
	}

	public override BaseAnimation BaseAnimationController => AnimationController;

	public override void Reset(int pathIndex, int enemyID, bool activate = true)
	{
		base.Reset(pathIndex, enemyID, activate);
		// In test mode the goblin is left without the run animation and run speed set here.
		if (!testMode)
		{
			ForceRun();
		}
	}

	public override void OnUpdate(float deltaTime)
	{
		base.OnUpdate(deltaTime);
		// Off-screen movement is restarted only if no reaction or status effect currently owns the
		// animation; the flag is set either way, so the chance is not retried.
		if (!offscreenMovementHandled && timeDelta > GameControl.CurrentPathways.OffScreenPoints[m_pathIndex])
		{
			if (Status == StatusEffect.Normal && CurrentAction == ActionEnum.None)
			{
				StartMoveAnim(crossFade: true, queued: false);
				ResetMovement();
			}
			offscreenMovementHandled = true;
		}
	}

	protected virtual void ForceRun()
	{
		AnimationController.RunEntry.PlayAnimation(CrossFade: false, Queued: false, Playsound: true);
		m_speed = Properties.RunSpeed;
		// A goblin that still has shield health moves at walk speed, even though m_speed is set to
		// run speed.
		MoveSpeed = ((ShieldHealth > 0) ? Properties.WalkSpeed : Properties.RunSpeed);
	}

	/// <summary>
	/// Every arrow type counts as valid except Fire and Explosive.
	/// </summary>
	protected override bool ValidArrowType(ArrowType arrowType)
	{
		if (arrowType != ArrowType.Fire)
		{
			return arrowType != ArrowType.Explosive;
		}
		return false;
	}

	public override void DieShield(bool dontPlayAnim = false)
	{
		if (!(Shield == null))
		{
			// Drains all remaining shield health before the shield object is released.
			ShieldDamage(int.MaxValue);
			if (!dontPlayAnim)
			{
				ArmorHit();
			}
			Shield.Release();
		}
	}

	public override void HitShield()
	{
		ArmorHit();
	}

	/// <summary>
	/// Unlike DieShield, the chest and head versions release the armour without applying shield
	/// damage.
	/// </summary>
	public override void DieChestShield(bool dontPlayAnim = false)
	{
		if (!(ChestShield == null))
		{
			if (!dontPlayAnim)
			{
				ArmorHit();
			}
			ChestShield.Release();
		}
	}

	public override void HitChestShield()
	{
		ArmorHit();
	}

	public override void DieHeadShield(bool dontPlayAnim = false)
	{
		if (!(HeadShield == null))
		{
			if (!dontPlayAnim)
			{
				ArmorHit();
			}
			HeadShield.Release();
		}
	}

	public override void HitHeadShield()
	{
		ArmorHit();
	}

	/// <summary>
	/// Each limb death stops the running reaction, plays its death clip, and hands that clip to
	/// BeginDecomposition, which waits for the clip to finish.
	/// </summary>
	public override void DieLeg()
	{
		StopCurrentEnumerator();
		AnimationController.LegEntry.PlayAnimation(CrossFade: true, Queued: false, Playsound: true);
		StartCoroutine(BeginDecomposition(AnimationController.LegEntry));
		AudioManagerGenerated.Assets_SoundSFX_Goblin_voice_goblin_death_1_wav.Play();
	}

	public override void HitLeg()
	{
		// A leg hit does not use a hit enumerator; it stuns the goblin for
		// Properties.StunDuration.
		Stun();
		AudioManagerGenerated.Assets_SoundSFX_Goblin_voice_goblin_pain_1_wav.Play();
	}

	public override void DieChest()
	{
		StopCurrentEnumerator();
		AnimationController.ChestEntry.PlayAnimation(CrossFade: true, Queued: false, Playsound: true);
		StartCoroutine(BeginDecomposition(AnimationController.ChestEntry));
		AudioManagerGenerated.Assets_SoundSFX_Goblin_voice_goblin_death_1_wav.Play();
	}

	public override void HitChest()
	{
		StopMovement();
		StartCurrentEnumerator("ChestHitEnumerator", ChestHitEnumerator());
		AudioManagerGenerated.Assets_SoundSFX_Goblin_voice_goblin_pain_1_wav.Play();
	}

	public override void DieHead()
	{
		StopCurrentEnumerator();
		AnimationController.HeadEntry.PlayAnimation(CrossFade: true, Queued: false, Playsound: true);
		StartCoroutine(BeginDecomposition(AnimationController.HeadEntry));
		AudioManagerGenerated.Assets_SoundSFX_Goblin_voice_goblin_death_1_wav.Play();
	}

	public override void HitHead()
	{
		StopMovement();
		StartCurrentEnumerator("HeadHitEnumerator", HeadHitEnumerator());
		AudioManagerGenerated.Assets_SoundSFX_Goblin_voice_goblin_pain_1_wav.Play();
	}

	public override bool DieWhileJumping()
	{
		StopMovement();
		StopCurrentEnumerator();
		Die();
		AnimationController.FlyDeathEntry.PlayAnimation(CrossFade: true, Queued: false, Playsound: true);
		// With the rigidbody no longer kinematic, physics takes over the body in mid-air instead
		// of the path movement.
		base.cachedGameObject.GetComponent<Rigidbody>().isKinematic = false;
		return true;
	}

	protected IEnumerator HitEnumerator()
	{
		return RundependentEnumerator(AnimationController.HitEntry);
	}

	protected IEnumerator ChestHitEnumerator()
	{
		return RundependentEnumerator(AnimationController.ChestHitEntry);
	}

	protected IEnumerator HeadHitEnumerator()
	{
		return RundependentEnumerator(AnimationController.HeadHitEntry);
	}

	/// <summary>
	/// Returns true only for a plain ballista death. An electrified goblin takes 1000 electric
	/// effect damage, and a frozen one despawns the bolt and takes a 1000 frozen hit; both return
	/// false.
	/// </summary>
	public override bool DieBallista(Ballista ballista)
	{
		if (Status == StatusEffect.Electric)
		{
			base.DieBallista(ballista);
			OnEffectDamage(HitTypeEnum.Effect, ArrowType.Electric, 1000);
			return false;
		}
		if (Status == StatusEffect.Frozen)
		{
			if (ballista != null)
			{
				ballista.Despawn();
			}
			Hit(HitTypeEnum.Effect, ArrowType.Frozen, 1000);
			return false;
		}
		base.DieBallista(ballista);
		StopCurrentEnumerator();
		AnimationController.BallistaEntry.PlayAnimation(CrossFade: true, Queued: false, Playsound: true);
		StartCoroutine(BeginDecomposition(AnimationController.BallistaEntry));
		AudioManagerGenerated.Assets_SoundSFX_Goblin_voice_goblin_death_1_wav.Play();
		return true;
	}

	public override void Stun()
	{
		StartCurrentEnumerator("StunEnumerator", StunEnumerator());
	}

	/// <summary>
	/// Sequence: stop, stun clip for StunDuration, exit clip with the move clip queued behind it,
	/// then movement resumes only after the exit clip's full length.
	/// </summary>
	protected virtual IEnumerator StunEnumerator()
	{
		CurrentAction = ActionEnum.Suffering;
		StopMovement();
		AnimationController.StunEntry.PlayAnimation(CrossFade: true, Queued: false, Playsound: true);
		yield return new WaitForSeconds(Properties.StunDuration);
		AnimationController.StunExitEntry.PlayAnimation(CrossFade: true, Queued: false, Playsound: true);
		StartMoveAnim();
		yield return new WaitForSeconds(AnimationController.StunExitEntry.Length);
		ResetMovement();
		CurrentAction = ActionEnum.None;
	}

	public override void Idle()
	{
		StopCurrentEnumerator();
		AnimationController.IdleEntry.PlayAnimation(CrossFade: true, Queued: false, Playsound: true);
		CurrentAction = ActionEnum.Idleing;
	}

	/// <summary>
	/// Shared hit reaction: plays the reaction clip and queues a follow-up that depends on status
	/// (move clip when Normal, electric loop when Electric, burning run when Fire, nothing for
	/// other statuses). It then waits the clip's length before marking the goblin free and
	/// restarting movement.
	/// </summary>
	protected IEnumerator RundependentEnumerator(AnimationEntry playMe)
	{
		CurrentAction = ActionEnum.Suffering;
		playMe.PlayAnimation(CrossFade: true, Queued: false, Playsound: true);
		switch (Status)
		{
		case StatusEffect.Normal:
			StartMoveAnim();
			break;
		case StatusEffect.Electric:
			AnimationController.ElectricEffect.PlayAnimation(CrossFade: true, Queued: true, Playsound: true);
			break;
		case StatusEffect.Fire:
			AnimationController.FireRun.PlayAnimation(CrossFade: true, Queued: true, Playsound: true);
			break;
		}
		yield return new WaitForSeconds(playMe.Length);
		CurrentAction = ActionEnum.None;
		ResetMovement();
	}

	public virtual void ArmorHit()
	{
		// Goblins without an armour-hit clip keep moving and get no reaction at all.
		if (AnimationController.ArmorHitEntry.AnimationExist())
		{
			StopMovement();
			StartCurrentEnumerator("ArmorHitEnumerator", ArmorHitEnumerator());
		}
	}

	private IEnumerator ArmorHitEnumerator()
	{
		CurrentAction = ActionEnum.Suffering;
		AnimationController.ArmorHitEntry.PlayAnimation(CrossFade: false, Queued: false, Playsound: true);
		StartMoveAnim();
		yield return new WaitForSeconds(AnimationController.ArmorHitEntry.Length);
		ResetMovement();
		CurrentAction = ActionEnum.None;
	}

	public override void StartMoveAnim(bool crossFade = true, bool queued = true)
	{
		if (ShieldHealth > 0)
		{
			AnimationController.ShieldWalkEntry.PlayAnimation(crossFade, queued, Playsound: true);
		}
		else if ((float)m_health / (float)Properties.HP > 0.5f)
		{
			AnimationController.RunEntry.PlayAnimation(crossFade, queued, Playsound: true);
		}
		else
		{
			AnimationController.RunInjuredEntry.PlayAnimation(crossFade, queued, Playsound: true);
		}
	}

	public override void OnReachedTower(bool playAnim = true)
	{
		// A nonzero TowerDestroyType means an instant defeat, with no climb animation.
		if (TowerDestroyType != 0)
		{
			BaseSingleton<GameControl>.Instance.AddTowerEnemy(this, instantDefeat: true);
		}
		else
		{
			if (playAnim)
			{
				// The climb clip depends on how many enemies are already on the tower: 0, 1 and 2
				// pick entries 1 to 3, and with three or more the goblin is added without an
				// animation.
				switch (BaseSingleton<GameControl>.Instance.EnemiesOnTower.Count)
				{
				case 0:
					OnTowerEntry1();
					break;
				case 1:
					OnTowerEntry2();
					break;
				case 2:
					OnTowerEntry3();
					break;
				}
			}
			BaseSingleton<GameControl>.Instance.AddTowerEnemy(this, instantDefeat: false);
		}
	}

	public override void OnExplosion(Vector3 point, float explosionRadius = 500f, bool force = false)
	{
		// Unless forced, an explosion is ignored for dead goblins or ones already exploding. A
		// forced explosion does not mark the status, so it can fire again.
		if (!force && (!IsAlive || Status == StatusEffect.Explosion))
		{
			return;
		}
		if (!force)
		{
			Status = StatusEffect.Explosion;
		}
		Die(setLayer: false);
		// All armour is stripped silently so the explosion script handles only the bare body.
		DieChestShield(dontPlayAnim: true);
		DieHeadShield(dontPlayAnim: true);
		DieShield(dontPlayAnim: true);
		ExplosionScript.StartExplosion(point, explosionRadius, 30f);
	}

	protected override void OnFireDeath()
	{
		base.OnFireDeath();
		StopCurrentEnumerator();
		AnimationController.FireDeath.PlayAnimation(CrossFade: true, Queued: false, Playsound: true);
		StartCoroutine(BeginDecomposition(AnimationController.FireDeath));
	}

	public override void OnFireEffect()
	{
		if (IsAlive && Status != StatusEffect.Fire)
		{
			// A goblin set on fire while jumping dies mid-air instead of starting the burning run.
			if (CurrentAction == ActionEnum.Jumping)
			{
				DieWhileJumping();
				return;
			}
			Status = StatusEffect.Fire;
			StartCurrentEnumerator("FireEnumerator", FireEnumerator());
		}
	}

	private IEnumerator FireEnumerator()
	{
		StopMovement();
		AnimationController.FireStop.PlayAnimation(CrossFade: true, Queued: false, Playsound: true);
		AnimationController.FireRun.PlayAnimation(CrossFade: true, Queued: true, Playsound: true);
		// Waits until FireRun's crossfade begins rather than until FireStop ends, so the turn
		// starts as the run clip fades in.
		yield return new WaitForSeconds(AnimationController.FireStop.Length - AnimationController.FireRun.CrossfadeDuration);
		speed = 0f;
		currentRot = cachedTransform.rotation;
		// Turn target is the current rotation with its yaw offset by 180 degrees, which
		// OnTurnAction interpolates toward.
		endRot = Quaternion.Euler(cachedTransform.rotation.eulerAngles.SubY(180f));
		DieShield(dontPlayAnim: true);
		// The token is kept so OnDisable can cancel the turn.
		OnTurnToken = ActionManager.CancelableAction(OnTurnAction, this, 0.5f, true);
	}

	public IEnumerator BeginDecomposition(AnimationEntry entry)
	{
		// Goblins that are frozen, electrified, exploding or in tar skip the whole sequence and do
		// not decompose here.
		if (Status == StatusEffect.Normal || Status == StatusEffect.Fire)
		{
			Die(setLayer: false);
			// Waits one frame after Die before starting the tilt and waiting for the death clip.
			yield return null;
			StartCoroutine(DeathRotationEnumerator());
			yield return StartCoroutine(entry.WaitForFinish());
			// Stops the death tilt and any other coroutine on this goblin before decomposition
			// takes over, keyed by the clip's name.
			StopAllCoroutines();
			if (DecompositionScript != null)
			{
				DecompositionScript.StartDecomposition(entry.CurrentAnimName);
			}
		}
		yield return null;
	}

	public IEnumerator DeathRotationEnumerator()
	{
		// Samples the path 0.02 ahead of and behind TimeDelta (clamped to 0..1) to find the slope
		// of the ground under the body.
		Vector3 StartPosition = TerrainInfo.Interpolation(BaseSingleton<GameControl>.Instance.PathList[PathIndex], Mathf.Clamp01(TimeDelta + 0.02f));
		Vector3 EndPosition = TerrainInfo.Interpolation(BaseSingleton<GameControl>.Instance.PathList[PathIndex], Mathf.Clamp01(TimeDelta - 0.02f));
		Vector3 ForwardPosition = (EndPosition - StartPosition).SetY(0f);
		Vector3 DifferenceVector = EndPosition - StartPosition;
		// Slope angle between the horizontal and the real path segment: a difference of (1, 0.5,
		// 0) gives about 26.6 degrees.
		float DifferenceAngle = Vector3.Angle(ForwardPosition, DifferenceVector);
		Quaternion startRotation = cachedTransform.rotation;
		// The body tilts about Z by the slope. The sign flips when the segment rises and again
		// when speed is negative, so a goblin running backwards falls the other way.
		Quaternion endRotation = Quaternion.Euler(new Vector3(0f, startRotation.eulerAngles.y, DifferenceAngle * ((DifferenceVector.y > 0f ? -1 : 1) * Mathf.Sign(speed))));
		float currentTime = 0f;
		// The tilt is interpolated over half a second of frame time.
		float maxTime = 0.5f;
		while (currentTime < maxTime)
		{
			cachedTransform.rotation = Quaternion.Lerp(startRotation, endRotation, currentTime / maxTime);
			currentTime += Time.deltaTime;
			yield return null;
		}
		yield return null;
	}

	public override void OnElectricEffectStart(bool force)
	{
		// Forced electric effects override any status; unforced ones apply only to a Normal
		// goblin. Either way all armour is stripped.
		if (IsAlive && (force || Status == StatusEffect.Normal))
		{
			Status = StatusEffect.Electric;
			DieChestShield(dontPlayAnim: true);
			DieHeadShield(dontPlayAnim: true);
			DieShield(dontPlayAnim: true);
			AnimationController.ElectricEffect.PlayAnimation(CrossFade: true, Queued: false, Playsound: true);
			speed = Properties.ElectricSpeed;
		}
	}

	public override void OnElectricEffectEnd()
	{
		if (IsAlive && Status == StatusEffect.Electric)
		{
			Status = StatusEffect.Normal;
			StartMoveAnim(crossFade: true, queued: false);
			ResetMovement();
		}
	}

	public override void OnFrozenEffectStart()
	{
		// Only Normal or Electric goblins can freeze, so a burning or exploding goblin ignores
		// frost.
		if (IsAlive && (Status == StatusEffect.Normal || Status == StatusEffect.Electric))
		{
			StopCurrentEnumerator();
			Status = StatusEffect.Frozen;
			EnsureFrozenMaterial();
			frozenEffectStartSpeed = speed;
			// Cancels any thaw still running so the two tweens never write speed at the same time.
			FrozenEffectEndToken.Cancel();
			FrozenEffectStartToken = ActionManager.CancelableAction(FrozenEffectStartAction, this, 1f, true);
		}
	}

	public override void OnFrozenEffectEnd()
	{
		if (IsAlive && Status == StatusEffect.Frozen)
		{
			Status = StatusEffect.Normal;
			EnsureFrozenMaterial();
			// ResetMovement comes before reading speed, so the thaw ramps toward the restored
			// movement speed, not toward the frozen zero.
			ResetMovement();
			frozenEffectEndSpeed = speed;
			FrozenEffectStartToken.Cancel();
			FrozenEffectEndToken = ActionManager.CancelableAction(FrozenEffectEndAction, this, 1f, true);
			StartMoveAnim(crossFade: true, queued: false);
		}
	}

	public virtual void OnTowerEntry1()
	{
		StartCurrentEnumerator("OnTowerEntry1", TowerEntryEnumerator(AnimationController.Tower1Entry, AnimationController.Tower1IdleEntry));
	}

	public virtual void OnTowerEntry2()
	{
		StartCurrentEnumerator("OnTowerEntry2", TowerEntryEnumerator(AnimationController.Tower2Entry, AnimationController.Tower2IdleEntry));
	}

	/// <summary>
	/// Climb clip plays with its idle pose queued behind it; the goblin counts as climbing until
	/// the clip finishes plus 0.3 seconds.
	/// </summary>
	protected IEnumerator TowerEntryEnumerator(TinyAnimationEntry climbEntry, TinyAnimationEntry idleEntry)
	{
		CurrentAction = ActionEnum.Climbing;
		climbEntry.PlayAnimation(CrossFade: false, Queued: false, Playsound: true);
		idleEntry.PlayAnimation(CrossFade: true, Queued: true, Playsound: true);
		yield return climbEntry.WaitForFinish();
		yield return new WaitForSeconds(0.3f);
		CurrentAction = ActionEnum.None;
	}

	/// <summary>
	/// Third climber plays its entry with the game-over clip queued and never resets CurrentAction.
	/// </summary>
	public virtual void OnTowerEntry3()
	{
		AnimationController.Tower3Entry.PlayAnimation(CrossFade: false, Queued: false, Playsound: true);
		AnimationController.GameOverEntry.PlayAnimation(CrossFade: true, Queued: true, Playsound: true);
	}

	public override void OnTarDeath(int i)
	{
		// Only indexes 0 and 1 have a burn clip; any other index plays nothing.
		switch (i)
		{
		case 0:
			AnimationController.Tower1BurnEntry.PlayAnimation(CrossFade: true, Queued: false, Playsound: true);
			break;
		case 1:
			AnimationController.Tower2BurnEntry.PlayAnimation(CrossFade: true, Queued: false, Playsound: true);
			break;
		}
	}

	public override void OnTurnBlack()
	{
		GoblinRenderer.material.mainTexture = ScriptableObjectBase<Enemies>.Instance.BlackTexture;
		if (PhalanxRenderer != null)
		{
			PhalanxRenderer.material.mainTexture = ScriptableObjectBase<Enemies>.Instance.BlackTexture;
		}
	}

	public void FillCurrentAnim()
	{
		// Skips the scan if it already ran this frame or there is no animation component to read.
		if (frameTime == Time.frameCount || AnimationController == null || AnimationController.cachedAnimation == null)
		{
			return;
		}
		currentName = null;
		foreach (AnimationState item in AnimationController.cachedAnimation)
		{
			AnimationState anim = item;
			if (anim == null || anim.name == null)
			{
				continue;
			}
			// A state qualifies when it is playing, has weight, and its name contains one of the
			// kill-cam names; if several qualify, the last one enumerated wins.
			if (AnimationController.cachedAnimation.IsPlaying(anim.name) && AnimationController.KillCamAnimations != null && AnimationController.KillCamAnimations.Any((string p) => anim.name.Contains(p)) && anim.weight > 0f)
			{
				currentName = anim.name;
				// validAnim holds the matching kill-cam name, not the full state name; it is the
				// key for both the recorded info and the state lookup below.
				validAnim = AnimationController.KillCamAnimations.Find((string p) => anim.name.Contains(p));
			}
		}
		if (!string.IsNullOrEmpty(currentName))
		{
			// When nothing qualifies, info, validAnim and the timing fields keep their values from
			// the last successful scan and only currentName is cleared.
			info = ScriptableObjectBase<Enemies>.Instance.AnimationInfos.Find((AnimationStateInfo p) => p.Name == validAnim);
			cached = AnimationController.cachedAnimation[validAnim];
			if (cached != null)
			{
				animLength = cached.length;
				animOldTime = cached.time;
			}
		}
		frameTime = Time.frameCount;
	}

	/// <summary>
	/// Predicts where the chosen body part will be at each future time: path position advanced by
	/// times[i] × SpeedModifier × speed, plus how far the recorded animation point moves between
	/// now and then. Returns false only when no animation info has ever been found.
	/// </summary>
	public override bool PositionsSampledAtTimeDelta(float[] times, HitTypeEnum where, out Vector3[] positions)
	{
		FillCurrentAnim();
		if (info == null)
		{
			positions = null;
			return false;
		}
		positions = new Vector3[times.Length];
		float length = 0f;
		float startTime = 0f;
		if (!string.IsNullOrEmpty(currentName))
		{
			length = animLength;
			startTime = animOldTime;
			// Wraps the clip's running time into one cycle, so a looped clip at time 2.3 with
			// length 1 starts from 0.3.
			while (startTime > length)
			{
				startTime -= length;
			}
		}
		int i = 0;
		for (int count = times.Length; i < count; i++)
		{
			Vector3 offset = Vector3.zero;
			if (!string.IsNullOrEmpty(currentName))
			{
				// Future time in the clip, wrapped the same way so a loop continues from its
				// start.
				float sampleTime = startTime + times[i];
				while (sampleTime > length)
				{
					sampleTime -= length;
				}
				// Delay is seconds per recorded frame: a Delay of 0.05 gives 20 fps, so start 0.3
				// and sample 0.5 map to frames 6 and 10.
				float framesPerSecond = 1f / info.Delay;
				var entries = info.GetEntries(where);
				int startFrame = Mathf.FloorToInt(startTime * framesPerSecond);
				int sampleFrame = Mathf.FloorToInt(sampleTime * framesPerSecond);
				// If either frame lies beyond the recorded entries, the animation offset is
				// dropped and only the path position is used.
				if (sampleFrame < entries.Count && startFrame < entries.Count)
				{
					offset = entries[sampleFrame].Position - entries[startFrame].Position;
				}
			}
			positions[i] = TerrainInfo.Interpolation(BaseSingleton<GameControl>.Instance.PathList[PathIndex], TimeDelta + times[i] * SpeedModifier * speed) + offset;
		}
		return true;
	}

	/// <summary>
	/// Single-time form of the prediction. It needs a kill-cam clip playing this frame and advances
	/// along the path by time / 100 × speed rather than by SpeedModifier; otherwise it returns
	/// false with a zero position.
	/// </summary>
	public override bool PositionSampledAtTimeDelta(float time, HitTypeEnum where, out Vector3 position)
	{
		FillCurrentAnim();
		Vector3 offset = Vector3.zero;
		if (!string.IsNullOrEmpty(currentName) && info != null)
		{
			float length = animLength;
			float startTime = animOldTime;
			while (startTime > length)
			{
				startTime -= length;
			}
			float sampleTime = startTime + time;
			while (sampleTime > length)
			{
				sampleTime -= length;
			}
			float framesPerSecond = 1f / info.Delay;
			var entries = info.GetEntries(where);
			int startFrame = Mathf.FloorToInt(startTime * framesPerSecond);
			int sampleFrame = Mathf.FloorToInt(sampleTime * framesPerSecond);
			if (sampleFrame < entries.Count && startFrame < entries.Count)
			{
				offset = entries[sampleFrame].Position - entries[startFrame].Position;
			}
			position = TerrainInfo.Interpolation(BaseSingleton<GameControl>.Instance.PathList[PathIndex], TimeDelta + time / 100f * speed) + offset;
			return true;
		}
		position = Vector3.zero;
		return false;
	}

	protected override void OnBeforeDestroy()
	{
		base.OnBeforeDestroy();
		Dandelion.Spawn(HeadCollider.transform.position);
	}

	public override void OnJumpStart()
	{
		// The guard keeps a repeat jump start from replaying the jump clip or calling the base
		// again.
		if (CurrentAction != ActionEnum.Jumping)
		{
			base.OnJumpStart();
			CurrentAction = ActionEnum.Jumping;
			speed = StatusBasedFlySpeed;
			// Jump clip plays once and the fly loop is queued to follow it.
			AnimationController.JumpEntry.PlayAnimation(CrossFade: true, Queued: false, Playsound: true);
			AnimationController.FlyEntry.PlayAnimation(CrossFade: true, Queued: true, Playsound: true);
		}
	}

	public override void OnJumpEnd()
	{
		if (CurrentAction == ActionEnum.Jumping)
		{
			base.OnJumpEnd();
			speed = StatusBasedRunSpeed;
			// CurrentAction is cleared here, but the landing reaction sets it to Suffering again
			// until the land clip ends.
			CurrentAction = ActionEnum.None;
			StartCurrentEnumerator("OnJumpEndEnumerator", OnJumpEndEnumerator());
		}
	}

	protected IEnumerator OnJumpEndEnumerator()
	{
		yield return StartCoroutine(RundependentEnumerator(AnimationController.LandEntry));
	}

	/// <summary>
	/// Editor helper that wires the chest armour collider and both calf colliders by name from the
	/// child hierarchy.
	/// </summary>
	[ContextMenu("SetBodyColliders")]
	public void SetBodyColliders()
	{
		ChestCollider = base.cachedGameObject.GetComponentsInChildren<SphereCollider>(true).ToList().Where((SphereCollider c) => c.name.ContainsFast("chest_armor", false)).ToList()
			.FirstOrDefault();
		GoblinBaseAnimation goblinBaseAnimation = base.cachedGameObject.GetComponentsInChildren<GoblinBaseAnimation>(true).ToList().First();
		LegLeftCollider = goblinBaseAnimation.GetComponentsInChildren<SphereCollider>(true).FirstOrDefault((SphereCollider n) => n.name == "Bip001 L Calf");
		LegRightCollider = goblinBaseAnimation.GetComponentsInChildren<SphereCollider>(true).FirstOrDefault((SphereCollider n) => n.name == "Bip001 R Calf");
	}

	public override void OnSlide()
	{
		base.OnSlide();
		Status = StatusEffect.Tar;
		AnimationController.TarSlideEntry.PlayAnimation(CrossFade: true, Queued: false, Playsound: true);
	}

	public override void SampleTowerEntry1()
	{
		// Queues the tower idle pose with no crossfade.
		AnimationController.Tower1IdleEntry.PlayAnimation(CrossFade: false, Queued: true, Playsound: true);
	}

	public override void SampleTowerEntry2()
	{
		AnimationController.Tower2IdleEntry.PlayAnimation(CrossFade: false, Queued: true, Playsound: true);
	}

	public override void OnDifferentEnding()
	{
		base.OnDifferentEnding();
		// Explodes the tower only for goblins with a nonzero TowerDestroyType.
		if (TowerDestroyType != 0)
		{
			GameControl.Explode(TowerDestroyType);
		}
	}
}
