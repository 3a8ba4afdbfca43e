/*
 * Copy helpers for the game's saved-data and statistics classes. Each type gets three extension
 * methods: one returns a new copy, one overwrites an existing target in place, and a generic Cast
 * builds a derived type T and fills only the members the base type declares. Simple members are
 * assigned directly. Nested Level parts and the elements of lists and arrays are copied through
 * their own DeepClone extensions, so Level relies on LevelReward, CompletedLevel on LevelStat,
 * RefillStat on ArrowItemStat and DailyMission on Mission. No state is shared, so the methods can
 * be called in any order.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Every class below repeats one pattern. DeepClone() allocates a new object. DeepClone(to) writes
/// onto an object the caller already holds. Cast&lt;T&gt;() lets the new() constraint construct T
/// and copies just these members, so any members T adds keep their defaults.
/// </summary>
public static class RateHelperExtension{
    /// <summary>
    /// Reads RatedVersion and CurrentEventCount from the source and never changes it.
    /// </summary>
    public static RateHelper DeepClone(this RateHelper from){
        var to = new RateHelper();
        to.RatedVersion = from.RatedVersion;
        to.CurrentEventCount = from.CurrentEventCount;
        return to;
    }
    /// <summary>
    /// Copies without allocating, so an existing reference can be refreshed in place; a null source
    /// or target throws NullReferenceException on the first assignment.
    /// </summary>
    public static void DeepClone(this RateHelper from, RateHelper to){
        to.RatedVersion = from.RatedVersion;
        to.CurrentEventCount = from.CurrentEventCount;
    }
    /// <summary>
    /// T must derive from RateHelper, which is what lets these assignments reach the inherited
    /// members on the new T.
    /// </summary>
    public static T Cast<T>(this RateHelper from) where T: RateHelper, new(){
        var to = new T();
        to.RatedVersion = from.RatedVersion;
        to.CurrentEventCount = from.CurrentEventCount;
        return to;
    }
}
public static class BowExtension{
    /// <summary>
    /// Equipped, Bought and Seen are copied as plain assignments in all three overloads.
    /// </summary>
    public static Bow DeepClone(this Bow from){
        var to = new Bow();
        to.Equipped = from.Equipped;
        to.Bought = from.Bought;
        to.Seen = from.Seen;
        return to;
    }
    public static void DeepClone(this Bow from, Bow to){
        to.Equipped = from.Equipped;
        to.Bought = from.Bought;
        to.Seen = from.Seen;
    }
    public static T Cast<T>(this Bow from) where T: Bow, new(){
        var to = new T();
        to.Equipped = from.Equipped;
        to.Bought = from.Bought;
        to.Seen = from.Seen;
        return to;
    }
}
public static class SpecialArrowExtension{
    /// <summary>
    /// EndTick and Duration are copied as stored, so the clone keeps the source's timing values and
    /// nothing is recomputed.
    /// </summary>
    public static SpecialArrow DeepClone(this SpecialArrow from){
        var to = new SpecialArrow();
        to.InternalType = from.InternalType;
        to.Quantity = from.Quantity;
        to.Seen = from.Seen;
        to.EndTick = from.EndTick;
        to.Duration = from.Duration;
        return to;
    }
    public static void DeepClone(this SpecialArrow from, SpecialArrow to){
        to.InternalType = from.InternalType;
        to.Quantity = from.Quantity;
        to.Seen = from.Seen;
        to.EndTick = from.EndTick;
        to.Duration = from.Duration;
    }
    public static T Cast<T>(this SpecialArrow from) where T: SpecialArrow, new(){
        var to = new T();
        to.InternalType = from.InternalType;
        to.Quantity = from.Quantity;
        to.Seen = from.Seen;
        to.EndTick = from.EndTick;
        to.Duration = from.Duration;
        return to;
    }
}
public static class LevelExtension{
    public static Level DeepClone(this Level from){
        var to = new Level();
        // A null source Pattern is skipped here, so the clone keeps whatever new Level() gives it;
        // the in-place overload assigns null instead. A non-null Pattern is copied through its own
        // DeepClone.
        if(from.Pattern != null){to.Pattern = from.Pattern.DeepClone();}
        to.PreTutorial = from.PreTutorial;
        to.PostTutorial = from.PostTutorial;
        if(from.FinishReward != null){to.FinishReward = from.FinishReward.DeepClone();}
        // A null list stays null. Otherwise a new list is presized to the source count and each
        // element is cloned, with null elements kept as null so positions match: [a, null, b]
        // becomes [copy of a, null, copy of b].
        if(from.StarRewards == null) to.StarRewards = null;
        else{
            var cnt = (from.StarRewards).Count;
            to.StarRewards = new List<LevelReward>(cnt);
            for(var i=0;i<cnt;i++){
            to.StarRewards.Add((from.StarRewards[i] == null ? null : (from.StarRewards[i] == null ? null : from.StarRewards[i].DeepClone()))); 
            }
        }
        
        return to;
    }
    /// <summary>
    /// Each reference member is assigned in both branches because the target may already hold a
    /// Pattern, FinishReward or StarRewards from earlier use, and leaving one in place would mix
    /// old and new data.
    /// </summary>
    public static void DeepClone(this Level from, Level to){
        if(from.Pattern != null){to.Pattern = from.Pattern.DeepClone();}
        else{to.Pattern = null;}
        to.PreTutorial = from.PreTutorial;
        to.PostTutorial = from.PostTutorial;
        if(from.FinishReward != null){to.FinishReward = from.FinishReward.DeepClone();}
        else{to.FinishReward = null;}
        if(from.StarRewards == null) to.StarRewards = null;
        else{
            var cnt = (from.StarRewards).Count;
            // The target receives a new list rather than having its old one cleared, so other code
            // holding the previous list still sees the old rewards.
            to.StarRewards = new List<LevelReward>(cnt);
            for(var i=0;i<cnt;i++){
            to.StarRewards.Add((from.StarRewards[i] == null ? null : (from.StarRewards[i] == null ? null : from.StarRewards[i].DeepClone()))); 
            }
        }
        
    }
    /// <summary>
    /// Follows the returning DeepClone step for step, including skipping a null Pattern or
    /// FinishReward, so T's constructor defaults remain in those members.
    /// </summary>
    public static T Cast<T>(this Level from) where T: Level, new(){
        var to = new T();
        if(from.Pattern != null){to.Pattern = from.Pattern.DeepClone();}
        to.PreTutorial = from.PreTutorial;
        to.PostTutorial = from.PostTutorial;
        if(from.FinishReward != null){to.FinishReward = from.FinishReward.DeepClone();}
        if(from.StarRewards == null) to.StarRewards = null;
        else{
            var cnt = (from.StarRewards).Count;
            to.StarRewards = new List<LevelReward>(cnt);
            for(var i=0;i<cnt;i++){
            to.StarRewards.Add((from.StarRewards[i] == null ? null : (from.StarRewards[i] == null ? null : from.StarRewards[i].DeepClone()))); 
            }
        }
        
        return to;
    }
}
public static class LevelRewardExtension{
    public static LevelReward DeepClone(this LevelReward from){
        var to = new LevelReward();
        // The two Internal members are copied as stored, with no conversion.
        to.Gold = from.Gold;
        to.Premium = from.Premium;
        to.XP = from.XP;
        to.RewardTypeInternal = from.RewardTypeInternal;
        to.RewardSourceTypeInternal = from.RewardSourceTypeInternal;
        return to;
    }
    public static void DeepClone(this LevelReward from, LevelReward to){
        to.Gold = from.Gold;
        to.Premium = from.Premium;
        to.XP = from.XP;
        to.RewardTypeInternal = from.RewardTypeInternal;
        to.RewardSourceTypeInternal = from.RewardSourceTypeInternal;
    }
    public static T Cast<T>(this LevelReward from) where T: LevelReward, new(){
        var to = new T();
        to.Gold = from.Gold;
        to.Premium = from.Premium;
        to.XP = from.XP;
        to.RewardTypeInternal = from.RewardTypeInternal;
        to.RewardSourceTypeInternal = from.RewardSourceTypeInternal;
        return to;
    }
}
public static class CompletedLevelExtension{
    public static CompletedLevel DeepClone(this CompletedLevel from){
        var to = new CompletedLevel();
        // StarCount is copied directly. LevelStats is rebuilt element by element through
        // LevelStat's DeepClone, with the same null handling as Level's star rewards.
        to.StarCount = from.StarCount;
        if(from.LevelStats == null) to.LevelStats = null;
        else{
            var cnt = (from.LevelStats).Count;
            to.LevelStats = new List<LevelStat>(cnt);
            for(var i=0;i<cnt;i++){
            to.LevelStats.Add((from.LevelStats[i] == null ? null : (from.LevelStats[i] == null ? null : from.LevelStats[i].DeepClone()))); 
            }
        }
        
        return to;
    }
    public static void DeepClone(this CompletedLevel from, CompletedLevel to){
        to.StarCount = from.StarCount;
        if(from.LevelStats == null) to.LevelStats = null;
        else{
            var cnt = (from.LevelStats).Count;
            // A fresh list replaces the target's, so anyone holding the old LevelStats list keeps
            // the old entries.
            to.LevelStats = new List<LevelStat>(cnt);
            for(var i=0;i<cnt;i++){
            to.LevelStats.Add((from.LevelStats[i] == null ? null : (from.LevelStats[i] == null ? null : from.LevelStats[i].DeepClone()))); 
            }
        }
        
    }
    public static T Cast<T>(this CompletedLevel from) where T: CompletedLevel, new(){
        var to = new T();
        to.StarCount = from.StarCount;
        if(from.LevelStats == null) to.LevelStats = null;
        else{
            var cnt = (from.LevelStats).Count;
            to.LevelStats = new List<LevelStat>(cnt);
            for(var i=0;i<cnt;i++){
            to.LevelStats.Add((from.LevelStats[i] == null ? null : (from.LevelStats[i] == null ? null : from.LevelStats[i].DeepClone()))); 
            }
        }
        
        return to;
    }
}
public static class DailyMissionExtension{
    public static DailyMission DeepClone(this DailyMission from){
        var to = new DailyMission();
        to.Day = from.Day;
        // Missions is an array. A null array stays null, and a zero-length source produces a new
        // empty array instead of sharing the source's array.
        if(from.Missions == null)to.Missions = null;
        else if(from.Missions.Length == 0)to.Missions = new Mission[0];
        else{
            int cnt = from.Missions.Length;
            // Because `to` was just constructed, an array is reused only if the DailyMission
            // constructor made one of exactly cnt length. Otherwise a new array of cnt slots is
            // allocated, and every slot starts as null.
            if(to.Missions == null || to.Missions.Length != cnt){
                to.Missions = new Mission[cnt];
            }
            for(var i=0;i<cnt;i++){
                // A null source slot is skipped, which leaves it null in a newly allocated array.
                if(from.Missions[i] != null){
                    to.Missions[i] = from.Missions[i].DeepClone();
                }
            }
        }
        return to;
    }
    public static void DeepClone(this DailyMission from, DailyMission to){
        to.Day = from.Day;
        if(from.Missions == null)to.Missions = null;
        else if(from.Missions.Length == 0)to.Missions = new Mission[0];
        else{
            int cnt = from.Missions.Length;
            // Reuse example: a source with 3 missions and a target array of length 3 keeps the
            // same array object and overwrites it slot by slot, while a target of length 2 gets a
            // new array of 3.
            if(to.Missions == null || to.Missions.Length != cnt){
                to.Missions = new Mission[cnt];
            }
            for(var i=0;i<cnt;i++){
                if(from.Missions[i] != null){
                    to.Missions[i] = from.Missions[i].DeepClone();
                }else{
                    to.Missions[i] = null;
                }
            }
        }
    }
    /// <summary>
    /// Same as the returning DeepClone, with the length check applied to whatever array T's
    /// constructor allocates.
    /// </summary>
    public static T Cast<T>(this DailyMission from) where T: DailyMission, new(){
        var to = new T();
        to.Day = from.Day;
        if(from.Missions == null)to.Missions = null;
        else if(from.Missions.Length == 0)to.Missions = new Mission[0];
        else{
            int cnt = from.Missions.Length;
            if(to.Missions == null || to.Missions.Length != cnt){
                to.Missions = new Mission[cnt];
            }
            for(var i=0;i<cnt;i++){
                if(from.Missions[i] != null){
                    to.Missions[i] = from.Missions[i].DeepClone();
                }
            }
        }
        return to;
    }
}
public static class MissionExtension{
    public static Mission DeepClone(this Mission from){
        var to = new Mission();
        to.Type = from.Type;
        to.CompletitionValue = from.CompletitionValue;
        to.CurrentValue = from.CurrentValue;
        to.Claimed = from.Claimed;
        // Reward is assigned, not cloned. If its type is a reference type, the copy and the source
        // share one object, unlike Level's FinishReward, which is cloned.
        to.Reward = from.Reward;
        return to;
    }
    public static void DeepClone(this Mission from, Mission to){
        to.Type = from.Type;
        to.CompletitionValue = from.CompletitionValue;
        to.CurrentValue = from.CurrentValue;
        to.Claimed = from.Claimed;
        to.Reward = from.Reward;
    }
    public static T Cast<T>(this Mission from) where T: Mission, new(){
        var to = new T();
        to.Type = from.Type;
        to.CompletitionValue = from.CompletitionValue;
        to.CurrentValue = from.CurrentValue;
        to.Claimed = from.Claimed;
        to.Reward = from.Reward;
        return to;
    }
}
public static class ArrowStatExtension{
    public static ArrowStat DeepClone(this ArrowStat from){
        var to = new ArrowStat();
        // ArrowType, DidHit and HitTypeInternal are copied as plain assignments.
        to.ArrowType = from.ArrowType;
        to.DidHit = from.DidHit;
        to.HitTypeInternal = from.HitTypeInternal;
        return to;
    }
    public static void DeepClone(this ArrowStat from, ArrowStat to){
        to.ArrowType = from.ArrowType;
        to.DidHit = from.DidHit;
        to.HitTypeInternal = from.HitTypeInternal;
    }
    public static T Cast<T>(this ArrowStat from) where T: ArrowStat, new(){
        var to = new T();
        to.ArrowType = from.ArrowType;
        to.DidHit = from.DidHit;
        to.HitTypeInternal = from.HitTypeInternal;
        return to;
    }
}
public static class SpecialAbilityStatExtension{
    /// <summary>
    /// Only AbilityType and HitCount are carried over.
    /// </summary>
    public static SpecialAbilityStat DeepClone(this SpecialAbilityStat from){
        var to = new SpecialAbilityStat();
        to.AbilityType = from.AbilityType;
        to.HitCount = from.HitCount;
        return to;
    }
    public static void DeepClone(this SpecialAbilityStat from, SpecialAbilityStat to){
        to.AbilityType = from.AbilityType;
        to.HitCount = from.HitCount;
    }
    public static T Cast<T>(this SpecialAbilityStat from) where T: SpecialAbilityStat, new(){
        var to = new T();
        to.AbilityType = from.AbilityType;
        to.HitCount = from.HitCount;
        return to;
    }
}
public static class RefillStatExtension{
    public static RefillStat DeepClone(this RefillStat from){
        var to = new RefillStat();
        to.Price = from.Price;
        // Price is copied directly. ArrowRefills is rebuilt through ArrowItemStat's DeepClone, a
        // null list stays null, and null entries stay null at the same index.
        if(from.ArrowRefills == null) to.ArrowRefills = null;
        else{
            var cnt = (from.ArrowRefills).Count;
            to.ArrowRefills = new List<ArrowItemStat>(cnt);
            for(var i=0;i<cnt;i++){
            to.ArrowRefills.Add((from.ArrowRefills[i] == null ? null : (from.ArrowRefills[i] == null ? null : from.ArrowRefills[i].DeepClone()))); 
            }
        }
        
        return to;
    }
    public static void DeepClone(this RefillStat from, RefillStat to){
        to.Price = from.Price;
        if(from.ArrowRefills == null) to.ArrowRefills = null;
        else{
            var cnt = (from.ArrowRefills).Count;
            // The target gets a new list, so the previous ArrowRefills list is left untouched for
            // any other holder.
            to.ArrowRefills = new List<ArrowItemStat>(cnt);
            for(var i=0;i<cnt;i++){
            to.ArrowRefills.Add((from.ArrowRefills[i] == null ? null : (from.ArrowRefills[i] == null ? null : from.ArrowRefills[i].DeepClone()))); 
            }
        }
        
    }
    public static T Cast<T>(this RefillStat from) where T: RefillStat, new(){
        var to = new T();
        to.Price = from.Price;
        if(from.ArrowRefills == null) to.ArrowRefills = null;
        else{
            var cnt = (from.ArrowRefills).Count;
            to.ArrowRefills = new List<ArrowItemStat>(cnt);
            for(var i=0;i<cnt;i++){
            to.ArrowRefills.Add((from.ArrowRefills[i] == null ? null : (from.ArrowRefills[i] == null ? null : from.ArrowRefills[i].DeepClone()))); 
            }
        }
        
        return to;
    }
}
public static class ArrowItemStatExtension{
    public static ArrowItemStat DeepClone(this ArrowItemStat from){
        var to = new ArrowItemStat();
        // Type and quantity are assigned directly in all three overloads.
        to.ArrowType = from.ArrowType;
        to.ArrowQuantity = from.ArrowQuantity;
        return to;
    }
    public static void DeepClone(this ArrowItemStat from, ArrowItemStat to){
        to.ArrowType = from.ArrowType;
        to.ArrowQuantity = from.ArrowQuantity;
    }
    public static T Cast<T>(this ArrowItemStat from) where T: ArrowItemStat, new(){
        var to = new T();
        to.ArrowType = from.ArrowType;
        to.ArrowQuantity = from.ArrowQuantity;
        return to;
    }
}
public static class SessionExtension{
    public static Session DeepClone(this Session from){
        var to = new Session();
        // StartTime, EndTime and SessionID are copied as stored, so the clone refers to the same
        // session window.
        to.StartTime = from.StartTime;
        to.EndTime = from.EndTime;
        to.SessionID = from.SessionID;
        return to;
    }
    public static void DeepClone(this Session from, Session to){
        to.StartTime = from.StartTime;
        to.EndTime = from.EndTime;
        to.SessionID = from.SessionID;
    }
    public static T Cast<T>(this Session from) where T: Session, new(){
        var to = new T();
        to.StartTime = from.StartTime;
        to.EndTime = from.EndTime;
        to.SessionID = from.SessionID;
        return to;
    }
}
public static class BaseStatExtension{
    public static BaseStat DeepClone(this BaseStat from){
        var to = new BaseStat();
        // SessionID is the only member copied, so Cast<T>() returns a T whose own members keep
        // their defaults.
        to.SessionID = from.SessionID;
        return to;
    }
    public static void DeepClone(this BaseStat from, BaseStat to){
        to.SessionID = from.SessionID;
    }
    public static T Cast<T>(this BaseStat from) where T: BaseStat, new(){
        var to = new T();
        to.SessionID = from.SessionID;
        return to;
    }
}
