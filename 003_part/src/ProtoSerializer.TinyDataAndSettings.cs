/*
 * Reads a player-save record (TinyData) from a protobuf stream and writes a settings record
 * (TinySettings) to one, using protobuf-net's low-level ProtoReader and ProtoWriter APIs. Reading
 * loops over field headers and dispatches on the field number. Each case sets one member, or
 * appends a run of repeated entries to a collection, and calls the Read overloads for nested types
 * such as CompletedLevel, Session, SpecialArrow and Bow. Writing goes the other way: it emits each
 * non-default TinySettings member under a fixed field number, in ascending order. Nested
 * RewardItem entries go through the Item writer.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class ProtoSerializer : TypeModel
{
    /// <summary>
    /// Fills the given TinyData, or a new one if value is null, from the current message and
    /// returns it. Fields may arrive in any order and may repeat. Scalar fields overwrite the
    /// member, so the last occurrence wins. Collection fields add to whatever the member already
    /// holds. Field numbers with no case here are skipped, not rejected.
    /// </summary>
    private static TinyData Read(TinyData value, ProtoReader source)
    {
        // num holds the field number, and in some cases is reused as a scratch value or as the
        // captured field number of a repeated run. The reuse is harmless because the while
        // condition loads the next header into num before the switch reads it again.
        int num;
        // ReadFieldHeader returns 0 or less at the end of the stream or of the enclosing
        // sub-message, which ends the loop.
        while ((num = source.ReadFieldHeader()) > 0) {
            string text;
            switch (num) {
            case 1:
                // The instance is created only when the first field arrives, and the same guard is
                // repeated in every case. NoteObject registers the new object with the reader
                // before any of its fields are read.
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                // A null string leaves the existing TimeStamp untouched instead of clearing it.
                text = source.ReadString();
                if (text != null) {
                    value.TimeStamp = text;
                }
                continue;
            case 2:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                // Varint integers are read as Int32. The value goes through num only as a
                // temporary.
                num = source.ReadInt32();
                value.Version = num;
                continue;
            case 3:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                // Music, Sound and Sensitivity are 32-bit floats, read with ReadSingle.
                value.Music = source.ReadSingle();
                continue;
            case 4:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                value.Sound = source.ReadSingle();
                continue;
            case 5:
            {
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                // The existing list is kept when there is one, so entries read here are appended
                // to it rather than replacing it.
                List<CompletedLevel> completedLevels = value.CompletedLevels;
                List<CompletedLevel> completedLevels2 = completedLevels;
                if (completedLevels2 == null) {
                    completedLevels2 = new List<CompletedLevel>();
                }
                // The current field number is captured so the do-while can tell when the run of
                // consecutive field-5 entries ends.
                num = source.FieldNumber;
                // Each entry is a length-delimited sub-message. TryReadFieldHeader consumes the
                // next header only if it carries the same field number; otherwise the header is
                // left for the outer loop.
                do {
                    SubItemToken token0 = ProtoReader.StartSubItem(source);
                    // Passing null makes the CompletedLevel reader build a fresh instance for
                    // every entry.
                    CompletedLevel completedLevel = Read((CompletedLevel)null, source);
                    // EndSubItem closes the sub-message, so reading resumes right after the
                    // entry's bytes.
                    ProtoReader.EndSubItem(token0, source);
                    completedLevels2.Add(completedLevel);
                }
                while (source.TryReadFieldHeader(num));
                // If the list read at the start was reused, it was already filled in place and
                // nothing needs assigning, so the result becomes null. Only a newly created list
                // is stored back on the object.
                completedLevels = ((object)completedLevels == (completedLevels2 as object)) ? null : completedLevels2;
                if (completedLevels != null) {
                    value.CompletedLevels = completedLevels;
                }
                continue;
            }
            case 6:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                num = source.ReadInt32();
                value.CurrentGameVersion = num;
                continue;
            case 7:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                num = source.ReadInt32();
                value.SelectedSetting = num;
                continue;
            case 9:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                num = source.ReadInt32();
                value.SelectedLevel = num;
                continue;
            case 10:
            {
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                List<int> tutorialSeen = value.TutorialSeen;
                List<int> tutorialSeen2 = tutorialSeen;
                if (tutorialSeen2 == null) {
                    tutorialSeen2 = (new List<int>());
                }
                // The reader accepts both wire forms of a repeated int. WireType.String means a
                // packed, length-prefixed block of varints, for example one header followed by 3
                // values. Any other wire type means one header per value.
                if (source.WireType == WireType.String) {
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    // HasSubValue keeps returning true until the packed block's length is used up.
                    // An empty block adds nothing.
                    while (ProtoReader.HasSubValue(WireType.Variant, source)) {
                        tutorialSeen2.Add(source.ReadInt32());
                    }
                    ProtoReader.EndSubItem(token, source);
                } else {
                    // Unpacked form: the header for the first value has already been read. Further
                    // values are taken while the next header repeats the same field number.
                    num = source.FieldNumber;
                    do {
                        tutorialSeen2.Add(source.ReadInt32());
                    }
                    while (source.TryReadFieldHeader(num));
                }
                // The same identity test as for CompletedLevels: a reused list needs no
                // assignment.
                tutorialSeen = ((object)tutorialSeen == (tutorialSeen2 as object)) ? null : tutorialSeen2;
                if (tutorialSeen != null) {
                    value.TutorialSeen = tutorialSeen;
                }
                continue;
            }
            case 11:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                num = source.ReadInt32();
                value.Gold = num;
                continue;
            case 12:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                num = source.ReadInt32();
                value.Premium = num;
                continue;
            case 13:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                num = source.ReadInt32();
                value.XP = num;
                continue;
            case 15:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                // Booleans are varints. BloodMode, Parallax, TargetFocus, Curve, AdDisabled,
                // GCAutoSignIn and InvertControl are all read this way.
                value.BloodMode = source.ReadBoolean();
                continue;
            case 16:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                value.Parallax = source.ReadBoolean();
                continue;
            case 18:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                value.TargetFocus = source.ReadBoolean();
                continue;
            case 19:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                value.Sensitivity = source.ReadSingle();
                continue;
            case 20:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                value.Curve = source.ReadBoolean();
                continue;
            case 30:
            {
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                // Field 30 is a single nested message, not a repeated one. The current
                // DailyMission is passed in, so the nested reader can fill the existing instance
                // rather than create a new one.
                DailyMission dailyMission = value.DailyMission;
                SubItemToken token2 = ProtoReader.StartSubItem(source);
                DailyMission dailyMission2 = Read(dailyMission, source);
                ProtoReader.EndSubItem(token2, source);
                dailyMission = dailyMission2;
                // A null result leaves the member as it was.
                if (dailyMission != null) {
                    value.DailyMission = dailyMission;
                }
                continue;
            }
            case 40:
            {
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                // HashSet.Add ignores duplicates, so an achievement name that appears twice in the
                // stream is stored only once.
                HashSet<string> completedAchievements = value.CompletedAchievements;
                HashSet<string> completedAchievements2 = completedAchievements;
                if (completedAchievements2 == null) {
                    completedAchievements2 = new HashSet<string>();
                }
                num = source.FieldNumber;
                do {
                    // Each string is a separate field-40 entry. The repeated-header loop collects
                    // the whole run.
                    completedAchievements2.Add(source.ReadString());
                }
                while (source.TryReadFieldHeader(num));
                completedAchievements = ((object)completedAchievements == (completedAchievements2 as object)) ? null : completedAchievements2;
                if (completedAchievements != null) {
                    value.CompletedAchievements = completedAchievements;
                }
                continue;
            }
            case 41:
            {
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                Dictionary<int, int> achievementTypeCount = value.AchievementTypeCount;
                Dictionary<int, int> achievementTypeCount2 = achievementTypeCount;
                if (achievementTypeCount2 == null) {
                    achievementTypeCount2 = new Dictionary<int, int>();
                }
                num = source.FieldNumber;
                do {
                    // Each map entry arrives as its own sub-message holding a key and a value. The
                    // KeyValuePair reader decodes it, starting from a default pair.
                    Dictionary<int, int> dictionary = achievementTypeCount2;
                    KeyValuePair<int, int> value2 = default(KeyValuePair<int, int>);
                    KeyValuePair<int, int> value3 = value2;
                    SubItemToken token3 = ProtoReader.StartSubItem(source);
                    KeyValuePair<int, int> keyValuePair = Read(value3, source);
                    ProtoReader.EndSubItem(token3, source);
                    // Dictionary.Add throws ArgumentException when the key is already present.
                    // That includes keys already in the existing AchievementTypeCount, so a
                    // repeated key in the stream makes the read fail.
                    dictionary.Add(keyValuePair.Key, keyValuePair.Value);
                }
                while (source.TryReadFieldHeader(num));
                achievementTypeCount = ((object)achievementTypeCount == (achievementTypeCount2 as object)) ? null : achievementTypeCount2;
                if (achievementTypeCount != null) {
                    value.AchievementTypeCount = achievementTypeCount;
                }
                continue;
            }
            case 42:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                text = source.ReadString();
                if (text != null) {
                    value.UserID = text;
                }
                continue;
            case 43:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                value.AdDisabled = source.ReadBoolean();
                continue;
            case 44:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                num = source.ReadInt32();
                value.AdCounter = num;
                continue;
            case 50:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                num = source.ReadInt32();
                value.LevelOrderNumber = num;
                continue;
            case 51:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                num = source.ReadInt32();
                value.SessionID = num;
                continue;
            case 52:
            {
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                List<Session> sessions = value.Sessions;
                List<Session> sessions2 = sessions;
                if (sessions2 == null) {
                    sessions2 = new List<Session>();
                }
                num = source.FieldNumber;
                do {
                    SubItemToken token4 = ProtoReader.StartSubItem(source);
                    // Sessions are read like CompletedLevels: one fresh instance per sub-message,
                    // appended to the reused or new list.
                    Session session = Read((Session)null, source);
                    ProtoReader.EndSubItem(token4, source);
                    sessions2.Add(session);
                }
                while (source.TryReadFieldHeader(num));
                sessions = ((object)sessions == (sessions2 as object)) ? null : sessions2;
                if (sessions != null) {
                    value.Sessions = sessions;
                }
                continue;
            }
            case 53:
            {
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                List<SpeedUpStat> speedUpStats = value.SpeedUpStats;
                List<SpeedUpStat> speedUpStats2 = speedUpStats;
                if (speedUpStats2 == null) {
                    speedUpStats2 = new List<SpeedUpStat>();
                }
                num = source.FieldNumber;
                do {
                    SubItemToken token5 = ProtoReader.StartSubItem(source);
                    // The entry is decoded by the BaseStat reader and then cast. Each entry must
                    // therefore come back as a SpeedUpStat, or the cast throws
                    // InvalidCastException.
                    SpeedUpStat item = (SpeedUpStat)Read((BaseStat)null, source);
                    ProtoReader.EndSubItem(token5, source);
                    speedUpStats2.Add(item);
                }
                while (source.TryReadFieldHeader(num));
                speedUpStats = ((object)speedUpStats == (speedUpStats2 as object)) ? null : speedUpStats2;
                if (speedUpStats != null) {
                    value.SpeedUpStats = speedUpStats;
                }
                continue;
            }
            case 61:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                value.GCAutoSignIn = source.ReadBoolean();
                continue;
            case 62:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                value.InvertControl = source.ReadBoolean();
                continue;
            case 70:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                num = source.ReadInt32();
                value.PurchaseID = num;
                continue;
            case 106:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                num = source.ReadInt32();
                value.BalanceModifier = num;
                continue;
            case 107:
            {
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                // ChestPriorty (name as declared) is a repeated int field with the same
                // packed-or-unpacked handling as TutorialSeen.
                List<int> chestPriorty = value.ChestPriorty;
                List<int> chestPriorty2 = chestPriorty;
                if (chestPriorty2 == null) {
                    chestPriorty2 = (new List<int>());
                }
                if (source.WireType == WireType.String) {
                    SubItemToken token6 = ProtoReader.StartSubItem(source);
                    while (ProtoReader.HasSubValue(WireType.Variant, source)) {
                        chestPriorty2.Add(source.ReadInt32());
                    }
                    ProtoReader.EndSubItem(token6, source);
                } else {
                    num = source.FieldNumber;
                    do {
                        chestPriorty2.Add(source.ReadInt32());
                    }
                    while (source.TryReadFieldHeader(num));
                }
                chestPriorty = ((object)chestPriorty == (chestPriorty2 as object)) ? null : chestPriorty2;
                if (chestPriorty != null) {
                    value.ChestPriorty = chestPriorty;
                }
                continue;
            }
            case 108:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                num = source.ReadInt32();
                value.OriginalVersion = num;
                continue;
            case 109:
            {
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                // CompensationsCollected uses the same repeated-int handling, appending to any
                // list already present.
                List<int> compensationsCollected = value.CompensationsCollected;
                List<int> compensationsCollected2 = compensationsCollected;
                if (compensationsCollected2 == null) {
                    compensationsCollected2 = (new List<int>());
                }
                if (source.WireType == WireType.String) {
                    SubItemToken token7 = ProtoReader.StartSubItem(source);
                    while (ProtoReader.HasSubValue(WireType.Variant, source)) {
                        compensationsCollected2.Add(source.ReadInt32());
                    }
                    ProtoReader.EndSubItem(token7, source);
                } else {
                    num = source.FieldNumber;
                    do {
                        compensationsCollected2.Add(source.ReadInt32());
                    }
                    while (source.TryReadFieldHeader(num));
                }
                compensationsCollected = ((object)compensationsCollected == (compensationsCollected2 as object)) ? null : compensationsCollected2;
                if (compensationsCollected != null) {
                    value.CompensationsCollected = compensationsCollected;
                }
                continue;
            }
            case 110:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                num = source.ReadInt32();
                value.TutorialsSeen = num;
                continue;
            case 1000:
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                num = source.ReadInt32();
                value.SmithLevel = num;
                continue;
            case 1001:
            {
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                // SmithJobs and Arrows (field 2000) both hold SpecialArrow entries and are read
                // the same way, into separate lists.
                List<SpecialArrow> smithJobs = value.SmithJobs;
                List<SpecialArrow> smithJobs2 = smithJobs;
                if (smithJobs2 == null) {
                    smithJobs2 = new List<SpecialArrow>();
                }
                num = source.FieldNumber;
                do {
                    SubItemToken token8 = ProtoReader.StartSubItem(source);
                    SpecialArrow item2 = Read((SpecialArrow)null, source);
                    ProtoReader.EndSubItem(token8, source);
                    smithJobs2.Add(item2);
                }
                while (source.TryReadFieldHeader(num));
                smithJobs = ((object)smithJobs == (smithJobs2 as object)) ? null : smithJobs2;
                if (smithJobs != null) {
                    value.SmithJobs = smithJobs;
                }
                continue;
            }
            case 2000:
            {
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                List<SpecialArrow> arrows = value.Arrows;
                List<SpecialArrow> arrows2 = arrows;
                if (arrows2 == null) {
                    arrows2 = new List<SpecialArrow>();
                }
                num = source.FieldNumber;
                do {
                    SubItemToken token9 = ProtoReader.StartSubItem(source);
                    SpecialArrow item3 = Read((SpecialArrow)null, source);
                    ProtoReader.EndSubItem(token9, source);
                    arrows2.Add(item3);
                }
                while (source.TryReadFieldHeader(num));
                arrows = ((object)arrows == (arrows2 as object)) ? null : arrows2;
                if (arrows != null) {
                    value.Arrows = arrows;
                }
                continue;
            }
            case 2001:
            {
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                // Arrays cannot grow, so values are gathered into a temporary list and then joined
                // onto the existing array.
                int[] selectedArrows = value.SelectedArrows;
                List<int> list = new List<int>();
                // Accepts packed or unpacked encoding, as with the other repeated int fields.
                if (source.WireType == WireType.String) {
                    SubItemToken token10 = ProtoReader.StartSubItem(source);
                    while (ProtoReader.HasSubValue(WireType.Variant, source)) {
                        list.Add(source.ReadInt32());
                    }
                    ProtoReader.EndSubItem(token10, source);
                } else {
                    num = source.FieldNumber;
                    do {
                        list.Add(source.ReadInt32());
                    }
                    while (source.TryReadFieldHeader(num));
                }
                int[] array = selectedArrows;
                // The new array's length is the old length plus the number of values just read.
                // For example, 2 existing values and 3 read give an array of 5: the old values at
                // indexes 0–1 and the new ones at 2–4. A null existing array counts as length 0
                // and is not copied.
                num = ((array != null) ? array.Length : 0);
                int[] array2 = new int[num + list.Count];
                if (num != 0) {
                    selectedArrows.CopyTo(array2, 0);
                }
                list.CopyTo(array2, num);
                if (array2 != null) {
                    value.SelectedArrows = array2;
                }
                continue;
            }
            case 2002:
            {
                if (value == null) {
                    value = new TinyData();
                    ProtoReader.NoteObject(value, source);
                }
                Bow[] arrows3 = value.BowList;
                // BowList is grown the same way as SelectedArrows, but each Bow is a sub-message
                // read into a temporary list first.
                List<Bow> list2 = new List<Bow>();
                num = source.FieldNumber;
                do {
                    SubItemToken token11 = ProtoReader.StartSubItem(source);
                    Bow item4 = Read((Bow)null, source);
                    ProtoReader.EndSubItem(token11, source);
                    list2.Add(item4);
                }
                while (source.TryReadFieldHeader(num));
                Bow[] array3 = arrows3;
                num = ((array3 != null) ? array3.Length : 0);
                // Example: an existing BowList of 1 Bow plus 2 read here gives a new 3-element
                // array. The old Bow stays first.
                Bow[] array4 = new Bow[num + list2.Count];
                if (num != 0) {
                    arrows3.CopyTo(array4, 0);
                }
                list2.CopyTo(array4, num);
                if (array4 != null) {
                    value.BowList = array4;
                }
                continue;
            }
            }
            // Field numbers with no case, such as 8, 14 or 17, end up here. The object is still
            // created, so a message of only unknown fields yields an empty TinyData rather than
            // null.
            if (value == null) {
                value = new TinyData();
                ProtoReader.NoteObject(value, source);
            }
            // SkipField consumes the unknown field's payload according to its wire type, so the
            // next header is read from the right position.
            source.SkipField();
        }
        // An empty message never enters the loop body. A new default TinyData is returned instead
        // of null.
        if (value == null) {
            value = new TinyData();
            ProtoReader.NoteObject(value, source);
        }
        return value;
    }
    /// <summary>
    /// Writes every non-default member of value to dest under fixed field numbers. Zero ints, zero
    /// floats, false booleans and null lists are omitted, so a reader leaves those members at their
    /// defaults. Field 5 is never written.
    /// </summary>
    private static void Write(TinySettings value, ProtoWriter dest)
    {
        // Only the exact TinySettings type is accepted. An instance of a derived type throws via
        // ThrowUnexpectedSubtype instead of being written as the base type.
        if (((object)value).GetType() != typeof(TinySettings)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(TinySettings), ((object)value).GetType());
        }
        // Integers are written as varint Int32 and only when non-zero, for example a
        // RewardedChestPercentage of 0 produces no bytes at all.
        int num = value.RewardedChestPercentage;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        num = value.ChestPercentage;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        num = value.m_Version;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        // A null RewardItems list writes nothing. An empty list also writes nothing.
        List<RewardItem> rewardItems = value.RewardItems;
        if (rewardItems != null) {
            foreach (RewardItem current in rewardItems) {
                // Each item becomes its own field-4 length-delimited entry, the unpacked repeated
                // form.
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(current, dest);
                // The item is serialized through the Item writer. StartSubItem and EndSubItem wrap
                // its bytes in a length prefix.
                Write((Item)current, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        num = value.MaxChestPerGame;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        num = value.NormalChestRewardConversionPercentage;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        num = value.RewardDistributionPercentage;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        num = value.MaximumGamesWithoutAd;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        num = value.AdPercentage;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        num = value.NormalArrowBase;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        float num2 = value.NormalArrowLVLFactor;
        if (num2 != 0f) {
            // Floats use WireType.Fixed32, a fixed 4 bytes per value, and are skipped only when
            // exactly 0f.
            ProtoWriter.WriteFieldHeader(12, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(num2, dest);
        }
        num = value.SpecialArrowBase;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        num2 = value.SpecialArrowLVLFactor;
        if (num2 != 0f) {
            ProtoWriter.WriteFieldHeader(14, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(num2, dest);
        }
        num = value.StartGold;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        num = value.StartGem;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(16, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        num = value.DailyRewardResetGem;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(17, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        TinySettings.ChestRestrictionTypeEnum chestRestrictionType = value.ChestRestrictionType;
        // Only a non-zero enum value is written. The switch maps None to 0 and PerSetting to 1 on
        // the wire. Any other value raises ThrowEnumException after the field header has already
        // been written.
        if (chestRestrictionType != 0) {
            ProtoWriter.WriteFieldHeader(18, WireType.Variant, dest);
            switch (chestRestrictionType) {
            case TinySettings.ChestRestrictionTypeEnum.None:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case TinySettings.ChestRestrictionTypeEnum.PerSetting:
                ProtoWriter.WriteInt32(1, dest);
                break;
            default:
                ProtoWriter.ThrowEnumException(dest, chestRestrictionType);
                break;
            }
        }
        num = value.MaxChestPerGameManSetting;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(19, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        num = value.MaxChestPerGameDwarfSetting;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(20, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        num = value.MaxChestPerGameElfSetting;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(21, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        bool isChestChanceStacking = value.IsChestChanceStacking;
        // Booleans are written only when true, so false and absent read back the same.
        if (isChestChanceStacking) {
            ProtoWriter.WriteFieldHeader(22, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(isChestChanceStacking, dest);
        }
        num = value.TutorialNeededForChest;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(23, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        // The Android start values go in separate fields, 24 and 25, alongside fields 15 and 16,
        // under the same zero-skip rule.
        num = value.StartGoldAndroid;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(24, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        num = value.StartGemAndroid;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(25, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
    }
}
