/*
 * More protobuf-net routines on the same ProtoSerializer model: a reader for LevelStat, a writer
 * and reader for SpeedUpStat, and the writer for TinyData, whose scalar, list and nested members
 * go out as one flat message of numbered fields. The readers use the on-demand pattern: create the
 * object on the first field, register it with NoteObject, skip unknown fields, and never return
 * null. Repeated fields are appended to any list the target already holds, and a list is assigned
 * back only when the reader had to create it. TinyData nests objects through the other Write
 * overloads in this class, so its output depends on them.
 */
using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;
using System;


public sealed partial class ProtoSerializer : TypeModel {
    /// <summary>
    /// Reads a LevelStat, merging into obj when one is passed in. List fields grow the existing
    /// lists, scalar fields overwrite, and unknown field numbers are skipped.
    /// </summary>
    private static global::LevelStat Read(global::LevelStat obj, ProtoBuf.ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber) {
                case 1:
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::LevelStat(), reader);
                    {
                        List<int> list = obj.EnemiesKilled, newList = list;
                        if (list == null) {
                            list = new List<int>();
                        }
                        // Integer lists accept both encodings. If the field arrives as a
                        // length-delimited block (WireType.String), it is the packed form and
                        // every varint inside is read until the block ends. Otherwise each value
                        // carries its own header, and consecutive ones are consumed by
                        // TryReadFieldHeader.
                        if (reader.WireType != WireType.String) {
                            int field = reader.FieldNumber;
                            do {
                                list.Add(reader.ReadInt32());
                            } while (reader.TryReadFieldHeader(field));
                        }
                        else
                        {
                            SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // HasSubValue reports whether another Variant value remains before the
                            // packed block ends. For example, a block holding 3, 7, 7 adds three
                            // entries, keeping the duplicate.
                            while (ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
                            {
                                list.Add(reader.ReadInt32());
                            }
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        }
                        // newList is null when the original list object was reused, since it is
                        // already attached to obj, and is the newly created list otherwise. The
                        // property setter therefore runs only when a new list was made.
                        newList = object.ReferenceEquals(list, newList) ? null : list;
                        if (newList != null) obj.EnemiesKilled = newList;
                    }
                    break;
                case 2:
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::LevelStat(), reader);
                    {
                        List<global::ArrowStat> list = obj.ArrowsStats, newList = list;
                        if (list == null)
                        {
                            list = new List<global::ArrowStat>();
                        }
                        // Lists of nested messages read one length-delimited ArrowStat per header,
                        // starting each from null. The loop continues while the next header
                        // repeats the same field number, and each item is appended in wire order.
                        int field = reader.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            global::ArrowStat item = Read((global::ArrowStat)null, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            list.Add(item);
                        } while (reader.TryReadFieldHeader(field));
                        newList = object.ReferenceEquals(list, newList) ? null : list;
                        if (newList != null) obj.ArrowsStats = newList;
                    }
                    break;
                case 3:
                    // EndTypeInternal, LevelOrderNumber, StartTime, EndTime and BowID are plain
                    // overwrites. StartTime and EndTime are read as 64-bit values and the others
                    // as 32-bit.
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::LevelStat(), reader); obj.EndTypeInternal = reader.ReadInt32(); break;
                case 4:
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::LevelStat(), reader);
                    {
                        List<global::LevelReward> list = obj.RewardStats, newList = list;
                        if (list == null)
                        {
                            list = new List<global::LevelReward>();
                        }
                        int field = reader.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Each LevelReward element goes through the LevelReward reader, which
                            // never returns null, so every header adds exactly one entry.
                            global::LevelReward item = Read((global::LevelReward)null, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            list.Add(item);
                        } while (reader.TryReadFieldHeader(field));
                        newList = object.ReferenceEquals(list, newList) ? null : list;
                        if (newList != null) obj.RewardStats = newList;
                    }
                    break;
                case 5:
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::LevelStat(), reader);
                    {
                        List<SpecialAbilityStat> list = obj.AbilitiesStats, newList = list;
                        if (list == null)
                        {
                            list = new List<SpecialAbilityStat>();
                        }
                        int field = reader.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            SpecialAbilityStat item = Read((SpecialAbilityStat)null, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            list.Add(item);
                        } while (reader.TryReadFieldHeader(field));
                        newList = object.ReferenceEquals(list, newList) ? null : list;
                        if (newList != null) obj.AbilitiesStats = newList;
                    }
                    break;
                case 6:
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::LevelStat(), reader); obj.LevelOrderNumber = reader.ReadInt32(); break;
                case 7:
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::LevelStat(), reader); obj.StartTime = reader.ReadInt64(); break;
                case 8:
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::LevelStat(), reader); obj.EndTime = reader.ReadInt64(); break;
                case 9:
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::LevelStat(), reader); obj.BowID = reader.ReadInt32(); break;
                case 10:
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::LevelStat(), reader);
                    {
                        // Refill is a single nested object. The existing RefillStat is passed in
                        // so new fields merge into it, and the property is replaced only if the
                        // nested Read returns non-null.
                        var tmp = obj.Refill;
                        SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        RefillStat value = Read(tmp, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if (value != null) obj.Refill = value;
                    }
                    break;
                case 11:
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::LevelStat(), reader);
                    {
                        List<ArrowItemStat> list = obj.InGameArrowRefills, newList = list;
                        if (list == null)
                        {
                            list = new List<ArrowItemStat>();
                        }
                        int field = reader.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // InGameArrowRefills holds nested ArrowItemStat messages on field 11.
                            // The separate int list on field 12 follows the packed-or-unpacked
                            // handling used for field 1.
                            ArrowItemStat item = Read((ArrowItemStat)null, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            list.Add(item);
                        } while (reader.TryReadFieldHeader(field));
                        newList = object.ReferenceEquals(list, newList) ? null : list;
                        if (newList != null) obj.InGameArrowRefills = newList;
                    }
                    break;
                case 12:
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::LevelStat(), reader);
                    {
                        List<int> list = obj.SpecialAbilityRefills, newList = list;
                        if (list == null) {
                            list = new List<int>();
                        }
                        if (reader.WireType != WireType.String) {
                            int field = reader.FieldNumber;
                            do {
                                list.Add(reader.ReadInt32());
                            } while (reader.TryReadFieldHeader(field));
                        }
                        else
                        {
                            SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            while (ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
                            {
                                list.Add(reader.ReadInt32());
                            }
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        }
                        newList = object.ReferenceEquals(list, newList) ? null : list;
                        if (newList != null) obj.SpecialAbilityRefills = newList;
                    }
                    break;
                case 13:
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::LevelStat(), reader);
                    {
                        // A null string leaves KillerName unchanged, while an empty string
                        // replaces it.
                        string value = reader.ReadString(); if (value != null) obj.KillerName = value;
                    }
                    break;
                default:
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::LevelStat(), reader);
                    reader.SkipField(); break;
            }
        // A message with no fields yields a new LevelStat, so the return value is never null.
        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::LevelStat(), reader); return obj;
    }

    /// <summary>
    /// Writes a SpeedUpStat: Price as field 1 when it is non-zero, and each ArrowItemStat of
    /// SpeedUpArrows as a field-2 sub-message.
    /// </summary>
    private static void Write(global::SpeedUpStat obj, ProtoBuf.ProtoWriter writer) {
        // Exact type check: subclasses of SpeedUpStat are rejected because this overload writes no
        // subtype field.
        if (obj.GetType() != typeof(global::SpeedUpStat)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SpeedUpStat), obj.GetType());
        {
            int num = obj.Price;
            if (num != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteInt32(num, writer);
            }
        }
        if (obj.SpeedUpArrows != null) {
            List<ArrowItemStat> list = obj.SpeedUpArrows;
            foreach(ArrowItemStat ai in list)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(ai, writer);
                Write(ai, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Reads a SpeedUpStat and appends field-2 entries to any existing SpeedUpArrows list. An
    /// object that already holds one arrow, read from data with two, ends with three.
    /// </summary>
    private static global::SpeedUpStat Read(global::SpeedUpStat obj, ProtoBuf.ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber) {
                case 1:
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SpeedUpStat(), reader); obj.Price = reader.ReadInt32(); break;
                case 2:
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SpeedUpStat(), reader);
                    {
                        List<global::ArrowItemStat> list = obj.SpeedUpArrows, newList = list;
                        if (list == null)
                        {
                            list = new List<global::ArrowItemStat>();
                        }
                        int field = reader.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            global::ArrowItemStat item = Read((global::ArrowItemStat)null, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            list.Add(item);
                        } while (reader.TryReadFieldHeader(field));
                        newList = object.ReferenceEquals(list, newList) ? null : list;
                        if (newList != null) obj.SpeedUpArrows = newList;
                    }
                    break;
                default:
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SpeedUpStat(), reader);
                    reader.SkipField(); break;
            }
        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SpeedUpStat(), reader); return obj;
    }
    /// <summary>
    /// Writes a TinyData as a flat message with fields in ascending number order. Scalars are left
    /// out at their defaults (0, 0.0f, false, null). Collections are left out when null and
    /// otherwise write one header per element, so an empty collection also produces no output.
    /// </summary>
    private static void Write(TinyData obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(TinyData)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(TinyData), obj.GetType());
        }
        {
            // TimeStamp is written as a plain string. An empty string is still written because
            // only null is skipped.
            string value = obj.TimeStamp;
            if (value != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            int value = obj.Version;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            // Music and Sound are written as Fixed32 floats. Both 0.0f and -0.0f compare equal to
            // the default and leave nothing in the output.
            float value = obj.Music;
            if (value != default(float)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(value, writer);
            }
        }
        {
            float value = obj.Sound;
            if (value != default(float)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(value, writer);
            }
        }
        // Each CompletedLevel becomes its own field-5 sub-message through the CompletedLevel
        // writer, which in turn nests a field-2 sub-message per LevelStat inside it.
        if (obj.CompletedLevels != null) {
            List<CompletedLevel> levels = obj.CompletedLevels;
            foreach(CompletedLevel level in levels)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(level, writer);
                Write(level, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            int value = obj.CurrentGameVersion;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.SelectedSetting;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.SelectedLevel;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        if (obj.TutorialSeen != null) {
            List<int> tutorials = obj.TutorialSeen;
            // The int lists here (TutorialSeen, ChestPriorty, CompensationsCollected,
            // SelectedArrows) are written unpacked: every value gets its own Variant header. A
            // list [1, 2, 2] produces three field-10 entries, keeping both order and the
            // duplicate.
            foreach(int tutorial in tutorials)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(tutorial, writer);
            }
        }
        {
            int value = obj.Gold;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.Premium;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.XP;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            // Boolean settings such as BloodMode, Parallax, TargetFocus and Curve are written only
            // when true, so false is represented by the field's absence.
            bool value = obj.BloodMode;
            if (value != false) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(value, writer);
            }
        }
        {
            bool value = obj.Parallax;
            if (value != false) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(value, writer);
            }
        }
        {
            bool value = obj.TargetFocus;
            if (value != false) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(value, writer);
            }
        }
        {
            // Sensitivity follows the same float rule as Music and Sound: written as Fixed32 and
            // left out at 0.0f.
            float value = obj.Sensitivity;
            if (value != default(float)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(value, writer);
            }
        }
        {
            bool value = obj.Curve;
            if (value != false) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(value, writer);
            }
        }
        // DailyMission is a single optional sub-message on field 30 and is written only when
        // present.
        if (obj.DailyMission != null) {
            global::DailyMission mission = obj.DailyMission;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(30, WireType.String, writer);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(mission, writer);
            Write(mission, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        if (obj.CompletedAchievements != null) {
            // Achievement names are written in HashSet enumeration order, which the set does not
            // define. No string repeats, because the set holds each value once.
            HashSet<string> list = obj.CompletedAchievements;
            foreach(string item in list)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(40, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(item, writer);
            }
        }
        if (obj.AchievementTypeCount != null) {
            Dictionary<int, int> dict = obj.AchievementTypeCount;

            // Each dictionary entry becomes a field-41 sub-message written by the
            // KeyValuePair<int, int> overload. Entry order follows the dictionary's enumeration,
            // which is not specified.
            foreach (var item in dict)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(41, WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            string value = obj.UserID;
            if (value != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(42, WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            bool value = obj.AdDisabled;
            if (value != false) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(43, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(value, writer);
            }
        }
        {
            int value = obj.AdCounter;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(44, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.LevelOrderNumber;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(50, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.SessionID;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(51, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        // Sessions and SpeedUpStats are lists of nested messages on fields 52 and 53. SpeedUpStat
        // entries go through the BaseStat overload rather than the SpeedUpStat writer above, so
        // their encoding is whatever that overload produces.
        if (obj.Sessions != null) {
            List<Session> sessions = obj.Sessions;
            foreach(Session session in sessions)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(52, WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(session, writer);
                Write(session, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if (obj.SpeedUpStats != null) {
            List<SpeedUpStat> stats = obj.SpeedUpStats;
            foreach(SpeedUpStat stat in stats)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(53, WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(stat, writer);
                Write((global::BaseStat)stat, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            bool value = obj.GCAutoSignIn;
            if (value != false) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(61, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(value, writer);
            }
        }
        {
            bool value = obj.InvertControl;
            if (value != false) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(62, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(value, writer);
            }
        }
        {
            // PurchaseID, BalanceModifier, OriginalVersion and TutorialsSeen are ints left out at
            // zero, with CompensationsCollected written as an unpacked list between them.
            int value = obj.PurchaseID;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(70, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.BalanceModifier;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(106, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        if (obj.ChestPriorty != null) {
            List<int> priorities = obj.ChestPriorty;
            foreach(int priority in priorities)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(107, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(priority, writer);
            }
        }
        {
            int value = obj.OriginalVersion;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(108, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        if (obj.CompensationsCollected != null) {
            List<int> compensations = obj.CompensationsCollected;
            foreach(int compensation in compensations)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(109, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(compensation, writer);
            }
        }
        {
            int value = obj.TutorialsSeen;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(110, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            // Fields from 1000 upward hold SmithLevel, SmithJobs, Arrows, SelectedArrows and
            // BowList. Their header keys (1000 << 3 = 8000 up to 2002 << 3 = 16016) stay below
            // 16384, so each takes two varint bytes.
            int value = obj.SmithLevel;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1000, WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        if (obj.SmithJobs != null) {
            // SmithJobs and Arrows are both lists of SpecialArrow written through the same
            // SpecialArrow writer. Only their field numbers, 1001 and 2000, tell them apart.
            List<global::SpecialArrow> jobs = obj.SmithJobs;
            foreach(global::SpecialArrow job in jobs)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1001, WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(job, writer);
                Write(job, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if (obj.Arrows != null) {
            List<global::SpecialArrow> arrows = obj.Arrows;
            foreach(global::SpecialArrow arrow in arrows)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2000, WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(arrow, writer);
                Write(arrow, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if (obj.SelectedArrows != null) {
            int[] selected = obj.SelectedArrows;
            foreach (int arrowId in selected) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2001, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(arrowId, writer);
            }
        }
        if (obj.BowList != null) {
            global::Bow[] bows = obj.BowList;
            foreach (global::Bow item in bows) {
                // Null slots in BowList are skipped, so a three-slot array with one null writes
                // two field-2002 sub-messages.
                if (item == null) continue;
                ProtoBuf.ProtoWriter.WriteFieldHeader(2002, WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }
}
