/*
 * Stores sampled body-point positions per animation and the tables of animation entries that enemy
 * models play. BaseAnimation.EditorSetup first lets a subclass rebuild AnimationEntries from its
 * named entry fields, then derives KillCamAnimations from the entries flagged EnablesKillCam, so
 * that order must hold. GoblinBaseAnimation adds editor helpers that copy animation clips by name
 * between Animation components: from the first GoblinScout in the scene into this model, or from
 * this model into a corpse object under the same parent. Every copy adds a clip only when no state
 * of that name exists yet.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


/// <summary>
/// One sample of a tracked point: its position at a given time into the animation.
/// </summary>
[System.Serializable]
public class AnimationStateEntry
{
    public float Time;
    public Vector3 Position;
}

/// <summary>
/// Per-animation record with a start delay, each of four body points' position at time zero, and a
/// sampled track per point.
/// </summary>
[System.Serializable]
public class AnimationStateInfo
{
    public string Name;
    public float Delay;
    public Vector3 HeadPositionAt0;
    public Vector3 ChestPositionAt0;
    public Vector3 LegLeftPositionAt0;
    public Vector3 LegRightPositionAt0;
    public List<AnimationStateEntry> HeadEntries = new List<AnimationStateEntry>();
    public List<AnimationStateEntry> ChestEntries = new List<AnimationStateEntry>();
    public List<AnimationStateEntry> LegLeftEntries = new List<AnimationStateEntry>();
    public List<AnimationStateEntry> LegRightEntries = new List<AnimationStateEntry>();

    /// <summary>
    /// Maps a hit zone to its track list; any HitTypeEnum value other than the four handled ones
    /// falls back to the head track rather than null.
    /// </summary>
    public List<AnimationStateEntry> GetEntries ( HitTypeEnum where ) {
        switch ( where ) {
            case HitTypeEnum.Head:
                return HeadEntries;
            case HitTypeEnum.Chest:
                return ChestEntries;
            case HitTypeEnum.LegLeft:
                return LegLeftEntries;
            case HitTypeEnum.LegRight:
                return LegRightEntries;
        }
        return HeadEntries;
    }
}

/// <summary>
/// Base for a model's animation table: AnimationEntries lists what can be played and
/// KillCamAnimations is derived from it.
/// </summary>
[System.Serializable]
public class BaseAnimation : RalroRoBehaviour {
    public List<TinyAnimationEntry> AnimationEntries;
    public List<string> KillCamAnimations;

    public override void EditorSetup () {
        base.EditorSetup();
        FillAnimationEntries();
        FillKillCamAnimations();
    }

    /// <summary>
    /// Does nothing here; subclasses rebuild AnimationEntries from their named entry fields before
    /// the kill-cam names are gathered.
    /// </summary>
    public virtual void FillAnimationEntries () {
    }

    /// <summary>
    /// Rebuilds the list from scratch, taking both the single AnimationName and every non-empty
    /// name in AnimationNames of each flagged entry; duplicates are kept. For example, a flagged
    /// entry with AnimationName "a" and AnimationNames {"b", ""} adds "a" then "b", while an
    /// unflagged entry adds nothing.
    /// </summary>
    public void FillKillCamAnimations () {
        KillCamAnimations.Clear();

        foreach ( var entry in AnimationEntries ) {
            if ( !entry.EnablesKillCam ) {
                continue;
            }
            if ( !string.IsNullOrEmpty ( entry.AnimationName ) ) {
                KillCamAnimations.Add ( entry.AnimationName );
            }
            foreach ( var name in entry.AnimationNames ) {
                if ( !string.IsNullOrEmpty ( name ) ) {
                    KillCamAnimations.Add ( name );
                }
            }
        }
    }

    /// <summary>
    /// Reads only the first entry's cached Animation and sets the speed on every clip state of it;
    /// the subclasses point all entries at the same Animation, so one pass covers them. Needs at
    /// least one entry in AnimationEntries.
    /// </summary>
    public void SetSpeed ( float speed ) {
        if ( AnimationEntries[ 0 ].cachedAnimation != null ) {
            foreach ( AnimationState state in AnimationEntries[0].cachedAnimation ) {
                state.speed = speed;
            }
        }
    }
}

[System.Serializable]
public class GoblinBaseAnimation : BaseAnimation {
    /// <summary>
    /// Every one of these fields is gathered into AnimationEntries by FillAnimationEntries; a new
    /// field must also be added to that array to get its cached Animation and its kill-cam check.
    /// </summary>
    public TinyAnimationEntry HeadEntry;
    public TinyAnimationEntry ChestEntry;
    public TinyAnimationEntry LegEntry;
    public TinyAnimationEntry StunEntry;
    public TinyAnimationEntry StunExitEntry;
    public TinyAnimationEntry IdleEntry;
    public TinyAnimationEntry HitEntry;
    public TinyAnimationEntry HeadHitEntry;
    public TinyAnimationEntry ChestHitEntry;
    public TinyAnimationEntry RunEntry;
    public TinyAnimationEntry RunInjuredEntry;
    public TinyAnimationEntry ShieldWalkEntry;
    public TinyAnimationEntry ArmorHitEntry;
    public TinyAnimationEntry Tower1Entry;
    public TinyAnimationEntry Tower1IdleEntry;
    public TinyAnimationEntry Tower1BurnEntry;
    public TinyAnimationEntry Tower2Entry;
    public TinyAnimationEntry Tower2IdleEntry;
    public TinyAnimationEntry Tower2BurnEntry;
    public TinyAnimationEntry Tower3Entry;

    public TinyAnimationEntry GameOverEntry;
    public TinyAnimationEntry ExplosionEffect;
    public TinyAnimationEntry ElectricEffect;

    //ScoutGoblin
    public TinyAnimationEntry JumpEntry;
    public TinyAnimationEntry FlyEntry;
    public TinyAnimationEntry LandEntry;
    public TinyAnimationEntry FlyDeathEntry;
    public TinyAnimationEntry BallistaEntry;

    public TinyAnimationEntry TarSlideEntry;

    //Shooter
    public TinyAnimationEntry FireRun;
    public TinyAnimationEntry FireStop;
    public TinyAnimationEntry FireDeath;

    public TinyAnimationEntry Attack;
    public TinyAnimationEntry JumpOut;
    public TinyAnimationEntry Throw;
    public TinyAnimationEntry ThrowDeath;

    public TinyAnimationEntry WatchOut;
    public TinyAnimationEntry WatchOutDeath;
    public TinyAnimationEntry Defend;

    public override void FillAnimationEntries () {
        base.FillAnimationEntries ();

        // Clearing first keeps repeated editor setup from duplicating entries. The array order,
        // not the declaration order, fixes each entry's index, which MapScout uses to copy names
        // by position.
        AnimationEntries.Clear();

        AnimationEntries.AddRange ( new[] { HeadEntry, ChestEntry, LegEntry, StunEntry, StunExitEntry, HitEntry, HeadHitEntry, ChestHitEntry, IdleEntry, RunInjuredEntry, RunEntry, ShieldWalkEntry, ArmorHitEntry, Tower1Entry, Tower1IdleEntry, Tower2Entry, Tower2IdleEntry, Tower3Entry, GameOverEntry, ExplosionEffect, ElectricEffect, JumpEntry, FlyEntry, LandEntry, FlyDeathEntry, BallistaEntry, Tower1BurnEntry, Tower2BurnEntry, TarSlideEntry, FireRun, FireStop, FireDeath, Attack, JumpOut, Throw, ThrowDeath, WatchOut, WatchOutDeath, Defend } );


        for ( int i = 0, l = AnimationEntries.Count ; i < l ; i++ ) {
            // All entries share this object's Animation component, which SetSpeed relies on.
            AnimationEntries[ i ].cachedAnimation = GetComponent<Animation>();
        }
    }

    /// <summary>
    /// Points four entries at fixed clip names, then copies those clips from the first GoblinScout
    /// found in the scene, taken from its child named goblin_scout; at least one scout must be
    /// present.
    /// </summary>
    public void SetBurnEntries () {
        var fallbackEntries = new List<string> { "tower_in1_burn", "tower_in2_burn", "stun_death", "death_ballista" };

        Tower1BurnEntry.AnimationNames = new[] {"tower_in1_burn"};
        Tower2BurnEntry.AnimationNames = new[] {"tower_in2_burn"};
        LegEntry.AnimationNames = new[] {"stun_death"};
        BallistaEntry.AnimationNames = new[] {"death_ballista"};

        var anim = cachedGameObject.GetComponent<Animation>();

        var scout = FindObjectsOfType<GoblinScout>();
        var sAnim = scout[0].GetComponentsInChildren<Transform>(true).Find ( p => p.name == "goblin_scout" ).GetComponent<Animation>();

        // For each wanted name, a matching scout clip is added here only when no state of that
        // name exists yet, so repeated calls add nothing twice and names the scout lacks are
        // skipped.
        foreach ( var fallback in fallbackEntries ) {
            foreach ( AnimationState state in sAnim ) {
                if ( state.name == fallback ) {
                    var exists = false;
                    foreach ( AnimationState state2 in anim ) {
                        exists |= state2.name == fallback;
                    }
                    if ( !exists ) {
                        anim.AddClip ( state.clip , state.name );
                    }
                }
            }
        }
    }

    /// <summary>
    /// Makes sure this object has an AnimationEventForwarder and points it at the BaseEnemy found
    /// on this object or its ancestors, so animation events reach that enemy.
    /// </summary>
    public void SetTar () {
        var s = cachedGameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true)[0];
        var ene = cachedGameObject.GetComponentInParent<BaseEnemy>();
        var frdw = cachedGameObject.GetComponent<AnimationEventForwarder>();

        if ( frdw == null ) {
            frdw = cachedGameObject.AddComponent<AnimationEventForwarder> ();
        }

        frdw.Target = ene;
    }

    /// <summary>
    /// Copies every clip of this Animation into the Animation of the object named goblin_corpses
    /// under this transform's parent, skipping names it already has.
    /// </summary>
    [RalroRoEditor]
    public void MapBaseAnimToCorpseAnim () {
        var anim = cachedGameObject.GetComponent<Animation>();
        var scout = cachedTransform.parent.GetComponentsInChildren<Transform>(true).Find ( p => p.name == "goblin_corpses" ).GetComponent<Animation>();

        foreach ( AnimationState state in anim ) {
            var exists = false;
            foreach ( AnimationState state2 in scout ) {
                // OR-ing over all states gives true if any name matches; the loop does not stop
                // early.
                exists |= state.name == state2.name;
            }
            if ( !exists ) {
                scout.AddClip ( state.clip , state.name );
            }
        }
    }

    /// <summary>
    /// Copies missing clips from the scene's first scout, then copies each entry's clip names from
    /// the scout's GoblinBaseAnimation by index. Both entry lists must be in the same order, and
    /// the scout's list must be at least as long as this one.
    /// </summary>
    [RalroRoEditor]
    public void MapScout () {
        var scout = FindObjectsOfType<GoblinScout>();
        var sAnim = scout[0].GetComponentsInChildren<Transform>(true).Find ( p => p.name == "goblin_scout" ).GetComponent<Animation>();
        var anim = cachedGameObject.GetComponent<Animation>();
        var gba = sAnim.GetComponent<GoblinBaseAnimation>();

        foreach ( AnimationState state in sAnim ) {
            var exists = false;
            foreach ( AnimationState state2 in anim ) {
                exists |= state.name == state2.name;
            }
            if ( !exists ) {
                anim.AddClip ( state.clip , state.name );
            }
        }

        for ( int i = 0 ; i < AnimationEntries.Count ; i++ ) {
            AnimationEntries[ i ].AnimationName = gba.AnimationEntries[ i ].AnimationName;
            // ToList().ToArray() builds a new array, so the two entries do not share one array
            // instance.
            AnimationEntries[ i ].AnimationNames = gba.AnimationEntries[ i ].AnimationNames.ToList ().ToArray ();
        }
    }

    /// <summary>
    /// Drops this model's own tar_slide clip and adds goblin_tar_slide from the scene's first scout
    /// if it is missing, after pointing TarSlideEntry at the new name.
    /// </summary>
    public void SetSlideEntry () {
        var fallbackEntries = new List<string> { "tar_slide" };
        var fallback2Entries = new List<string> { "goblin_tar_slide" };

        TarSlideEntry.AnimationNames = new[] { "goblin_tar_slide" };

        var anim = cachedGameObject.GetComponent<Animation>();

        var scout = FindObjectsOfType<GoblinScout>();
        var sAnim = scout[0].GetComponentsInChildren<Transform>(true).Find ( p => p.name == "goblin_scout" ).GetComponent<Animation>();

        foreach ( var fallback in fallbackEntries ) {
            foreach ( AnimationState state in anim ) {
                if ( state.name == fallback ) {
                        anim.RemoveClip ( state.clip );
                    // Leaves the enumeration right after removing, so only the first state with
                    // that name is removed per call.
                    break;
                }
            }
            
        }
        foreach ( var fallback in fallback2Entries ) {
            foreach ( AnimationState state in sAnim ) {
                if ( state.name == fallback ) {
                    var exists = false;
                    foreach ( AnimationState state2 in anim ) {
                        exists |= state2.name == fallback;
                    }
                    if ( !exists ) {
                        anim.AddClip ( state.clip , state.name );
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same copy-if-missing pattern for the three fire clips, after pointing FireStop, FireRun and
    /// FireDeath at them.
    /// </summary>
    public void SetFireEntry () {
        var fallbackEntries = new List<string> { "fire_stop", "run_fire", "back_death" };

        FireStop.AnimationNames = new[] { "fire_stop" };
        FireRun.AnimationNames = new[] { "run_fire" };
        FireDeath.AnimationNames = new[] { "back_death" };

        var anim = cachedGameObject.GetComponent<Animation>();

        var scout = FindObjectsOfType<GoblinScout>();
        var sAnim = scout[0].GetComponentsInChildren<Transform>(true).Find ( p => p.name == "goblin_scout" ).GetComponent<Animation>();

        foreach ( var fallback in fallbackEntries ) {
            foreach ( AnimationState state in sAnim ) {
                if ( state.name == fallback ) {
                    var exists = false;
                    foreach ( AnimationState state2 in anim ) {
                        exists |= state2.name == fallback;
                    }
                    if ( !exists ) {
                        anim.AddClip ( state.clip , state.name );
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same pattern for the jump, fly, land and fly-death clips, after pointing their four entries
    /// at them.
    /// </summary>
    public void SetJumpEntry () {
        var fallbackEntries = new List<string> { "jump_jump", "jump_fly", "jump_land", "death_head3" };

        JumpEntry.AnimationNames = new[] { "jump_jump" };
        FlyEntry.AnimationNames = new[] { "jump_fly" };
        LandEntry.AnimationNames = new[] { "jump_land" };
        FlyDeathEntry.AnimationNames = new[] { "death_head3" };

        var anim = cachedGameObject.GetComponent<Animation>();

        var scout = FindObjectsOfType<GoblinScout>();
        var sAnim = scout[0].GetComponentsInChildren<Transform>(true).Find ( p => p.name == "goblin_scout" ).GetComponent<Animation>();

        foreach ( var fallback in fallbackEntries ) {
            foreach ( AnimationState state in sAnim ) {
                if ( state.name == fallback ) {
                    var exists = false;
                    foreach ( AnimationState state2 in anim ) {
                        exists |= state2.name == fallback;
                    }
                    if ( !exists ) {
                        anim.AddClip ( state.clip , state.name );
                    }
                }
            }
        }
    }
}

/// <summary>
/// Orc animation table; FillAnimationEntries replaces the list with a new one holding its 14 named
/// entries in a fixed order, each given this object's Animation.
/// </summary>
[System.Serializable]
public class OrcAnimation : BaseAnimation {
    public TinyAnimationEntry IdleEntry;
    public TinyAnimationEntry AttackEntry;
    public TinyAnimationEntry ChestHitEntry;
    public TinyAnimationEntry ChestEntry;
    public TinyAnimationEntry HeadHitEntry;
    public TinyAnimationEntry HeadEntry;
    public TinyAnimationEntry LegEntry;
    public TinyAnimationEntry LegLoopEntry;
    public TinyAnimationEntry LegChestHitEntry;
    public TinyAnimationEntry LegHeadHitEntry;
    public TinyAnimationEntry LegDeathEntry;
    public TinyAnimationEntry RunEntry;
    public TinyAnimationEntry DefendChest;
    public TinyAnimationEntry DefendHead;
    public override void FillAnimationEntries () {
        base.FillAnimationEntries ();
        AnimationEntries = new List<TinyAnimationEntry> { IdleEntry, AttackEntry, ChestHitEntry, ChestEntry, HeadHitEntry, HeadEntry, LegEntry, LegLoopEntry, LegChestHitEntry, LegHeadHitEntry, LegDeathEntry, RunEntry, DefendChest, DefendHead };

        for ( int i = 0, l = AnimationEntries.Count ; i < l ; i++ ) {
            AnimationEntries[ i ].cachedAnimation = GetComponent<Animation>();
        }
    }

    /// <summary>
    /// Orc version of the corpse copy: adds this Animation's missing clips to the object named
    /// orc_corpses under this transform's parent.
    /// </summary>
    [ContextMenu("MapBaseAnimToCorpseAnim")]
    public void MapBaseAnimToCorpseAnim () {
        var anim = cachedGameObject.GetComponent<Animation>();
        var scout = cachedTransform.parent.GetComponentsInChildren<Transform>(true).Find ( p => p.name == "orc_corpses" ).GetComponent<Animation>();

        foreach ( AnimationState state in anim ) {
            var exists = false;
            foreach ( AnimationState state2 in scout ) {
                exists |= state.name == state2.name;
            }
            if ( !exists ) {
                scout.AddClip ( state.clip , state.name );
            }
        }
    }
}
