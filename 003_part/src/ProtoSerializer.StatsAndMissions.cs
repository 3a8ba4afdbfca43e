/*
 * Hand-written protobuf encoding and decoding for daily missions, missions, arrow, ability and
 * refill stats, sessions, and the BaseStat family, as methods of a TypeModel subclass. Each Write
 * first rejects any instance whose runtime type is not exactly the declared one. It then emits
 * fields in ascending number order and leaves out zero, false and null values, so defaults take no
 * bytes. Each Read loops over field headers until the reader reports none left, creating and
 * registering the target with NoteObject if none was passed, and skips unknown fields. Nested
 * messages are framed by StartSubItem/EndSubItem token pairs, and repeated fields are read by
 * consuming consecutive headers that carry the same number.
 */
#pragma warning disable CS1591, CS0612, CS3021
using global::System;
using global::System.Collections.Generic;
using global::ProtoBuf;
using global::ProtoBuf.Meta;

public sealed partial class ProtoSerializer : TypeModel
{
  /// <summary>
  /// Decodes a DailyMission, with Day in field 1 as a 64-bit varint and Missions in field 2 as
  /// repeated nested messages that are appended to any array the object already holds.
  /// </summary>
  private static global::DailyMission Read(global::DailyMission obj, ProtoReader reader)
  {
    if(obj==null)
    {
      obj = new global::DailyMission();
      ProtoReader.NoteObject(obj, reader);
    }
    int fieldNumber;
    // ReadFieldHeader returns zero at the end of the current message or sub-item, which ends the
    // loop; the same pattern closes every Read below.
    while ((fieldNumber = reader.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          obj.Day = reader.ReadInt64()
          ;continue;
        case 2:
          {global::Mission value;
          // The field number is kept so that the do/while below keeps reading only while the next
          // header repeats it; each such batch of missions is collected before being joined to the
          // array.
          int lastFieldNumber = reader.FieldNumber;
          global::Mission[] oldValue = obj.Missions;
          global::System.Collections.Generic.List<global::Mission> list = new global::System.Collections.Generic.List<global::Mission>();
          do
          {
            // Each mission is length-delimited; the token limits the nested Read to that mission's
            // bytes, and EndSubItem moves the reader past them.
            SubItemToken token = ProtoReader.StartSubItem(reader);
            value = Read((global::Mission)null, reader);
            ProtoReader.EndSubItem(token, reader);
            list.Add(value);
          }
          while (reader.TryReadFieldHeader(lastFieldNumber));
          global::Mission[] tmp = oldValue;
          // The old entries are kept and the new ones go after them. For example, an existing
          // array of 2 and 3 missions read gives a new array of 5, with the old entries at 0..1
          // and the new at 2..4. The lastFieldNumber variable is reused here to hold the old
          // length.
          int oldLength = (object)tmp == null ? 0 : tmp.Length;
          lastFieldNumber = oldLength;
          global::Mission[] newValue = new global::Mission[oldLength + list.Count];
          if (lastFieldNumber != 0) oldValue.CopyTo(newValue, 0);
          list.CopyTo(newValue, lastFieldNumber);
          if (newValue != null)
          {
            obj.Missions = newValue;
          }
          continue;}
        default:
          // Unknown fields are consumed rather than rejected, so data carrying extra fields still
          // decodes the known ones.
          reader.SkipField();
          continue;
      }
    }
    return obj;
  }
  /// <summary>
  /// Encodes a Mission as five varint fields numbered 1 to 5, matching the Read below. A mission
  /// whose values are all zero or false produces an empty body.
  /// </summary>
  private static void Write(global::Mission obj, ProtoWriter writer)
  {
    // A derived instance is refused here rather than being written as a plain Mission without its
    // extra data.
    if(obj.GetType() != typeof(global::Mission)){ThrowUnexpectedSubtype(typeof(global::Mission),obj.GetType());}
    int num3;
    num3 = obj.Type;
    if(num3 != (int)0)
    {
      ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(num3, writer);
    }
    int num4;
    num4 = obj.CompletitionValue;
    if(num4 != (int)0)
    {
      ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(num4, writer);
    }
    int num5;
    num5 = obj.CurrentValue;
    if(num5 != (int)0)
    {
      ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(num5, writer);
    }
    bool num6;
    num6 = obj.Claimed;
    // Booleans are written only when true, since false is the default on decode.
    if(num6)
    {
      ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteBoolean(num6, writer);
    }
    int num7;
    num7 = obj.Reward;
    if(num7 != (int)0)
    {
      ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(num7, writer);
    }
  }
  /// <summary>
  /// Fields missing from the stream leave the property at whatever value the object already had,
  /// whether that is a freshly constructed default or a caller-supplied instance.
  /// </summary>
  private static global::Mission Read(global::Mission obj, ProtoReader reader)
  {
    if(obj==null)
    {
      obj = new global::Mission();
      ProtoReader.NoteObject(obj, reader);
    }
    int fieldNumber;
    while ((fieldNumber = reader.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          obj.Type = reader.ReadInt32()
          ;continue;
        case 2:
          obj.CompletitionValue = reader.ReadInt32()
          ;continue;
        case 3:
          obj.CurrentValue = reader.ReadInt32()
          ;continue;
        case 4:
          obj.Claimed = reader.ReadBoolean()
          ;continue;
        case 5:
          obj.Reward = reader.ReadInt32()
          ;continue;
        default:
          reader.SkipField();
          continue;
      }
    }
    return obj;
  }
  /// <summary>
  /// Encodes an ArrowStat as ArrowType (1), DidHit (2, only when true) and HitTypeInternal (3), all
  /// as varints.
  /// </summary>
  private static void Write(global::ArrowStat obj, ProtoWriter writer)
  {
    if(obj.GetType() != typeof(global::ArrowStat)){ThrowUnexpectedSubtype(typeof(global::ArrowStat),obj.GetType());}
    int num3;
    num3 = obj.ArrowType;
    if(num3 != (int)0)
    {
      ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(num3, writer);
    }
    bool num4;
    num4 = obj.DidHit;
    if(num4)
    {
      ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteBoolean(num4, writer);
    }
    int num5;
    num5 = obj.HitTypeInternal;
    if(num5 != (int)0)
    {
      ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(num5, writer);
    }
  }
  /// <summary>
  /// Mirrors the ArrowStat writer field for field; the order of fields in the stream does not
  /// matter because each case assigns directly.
  /// </summary>
  private static global::ArrowStat Read(global::ArrowStat obj, ProtoReader reader)
  {
    if(obj==null)
    {
      obj = new global::ArrowStat();
      ProtoReader.NoteObject(obj, reader);
    }
    int fieldNumber;
    while ((fieldNumber = reader.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          obj.ArrowType = reader.ReadInt32()
          ;continue;
        case 2:
          obj.DidHit = reader.ReadBoolean()
          ;continue;
        case 3:
          obj.HitTypeInternal = reader.ReadInt32()
          ;continue;
        default:
          reader.SkipField();
          continue;
      }
    }
    return obj;
  }
  /// <summary>
  /// Encodes a SpecialAbilityStat as two varint fields, AbilityType (1) and HitCount (2).
  /// </summary>
  private static void Write(global::SpecialAbilityStat obj, ProtoWriter writer)
  {
    if(obj.GetType() != typeof(global::SpecialAbilityStat)){ThrowUnexpectedSubtype(typeof(global::SpecialAbilityStat),obj.GetType());}
    int num3;
    num3 = obj.AbilityType;
    if(num3 != (int)0)
    {
      ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(num3, writer);
    }
    int num4;
    num4 = obj.HitCount;
    if(num4 != (int)0)
    {
      ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(num4, writer);
    }
  }
  private static global::SpecialAbilityStat Read(global::SpecialAbilityStat obj, ProtoReader reader)
  {
    if(obj==null)
    {
      obj = new global::SpecialAbilityStat();
      ProtoReader.NoteObject(obj, reader);
    }
    int fieldNumber;
    while ((fieldNumber = reader.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          obj.AbilityType = reader.ReadInt32()
          ;continue;
        case 2:
          obj.HitCount = reader.ReadInt32()
          ;continue;
        default:
          reader.SkipField();
          continue;
      }
    }
    return obj;
  }
  /// <summary>
  /// Encodes a RefillStat as Price in field 1 and one length-delimited field-2 entry per
  /// ArrowItemStat. A null list and an empty list both write nothing.
  /// </summary>
  private static void Write(global::RefillStat obj, ProtoWriter writer)
  {
    if(obj.GetType() != typeof(global::RefillStat)){ThrowUnexpectedSubtype(typeof(global::RefillStat),obj.GetType());}
    int num5;
    num5 = obj.Price;
    if(num5 != (int)0)
    {
      ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(num5, writer);
    }
    global::System.Collections.Generic.List<global::ArrowItemStat> list6 = obj.ArrowRefills;
    // Items are written in list order, each under its own header, so the reader rebuilds the same
    // order by appending.
    if(list6 != null) { global::System.Collections.Generic.List<global::ArrowItemStat>.Enumerator en = list6.GetEnumerator(); while (en.MoveNext()) {
      ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
      {SubItemToken st = ProtoWriter.StartSubItem(en.Current, writer);
      Write(en.Current, writer);
      ProtoWriter.EndSubItem(st, writer);}
    }}
  }
  /// <summary>
  /// Decodes a RefillStat; ArrowRefills entries are added to the existing list when there is one,
  /// otherwise to a new list.
  /// </summary>
  private static global::RefillStat Read(global::RefillStat obj, ProtoReader reader)
  {
    if(obj==null)
    {
      obj = new global::RefillStat();
      ProtoReader.NoteObject(obj, reader);
    }
    int fieldNumber;
    while ((fieldNumber = reader.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          obj.Price = reader.ReadInt32()
          ;continue;
        case 2:
          {global::ArrowItemStat value;
          // The existing list is filled in place. With a list of 1 entry and 2 entries read, the
          // same list object ends with 3 entries.
          global::System.Collections.Generic.List<global::ArrowItemStat> oldValue = obj.ArrowRefills;
          global::System.Collections.Generic.List<global::ArrowItemStat> newValue = oldValue;
          if(newValue == null)
          {
            newValue = new global::System.Collections.Generic.List<global::ArrowItemStat>();
          }
          int num6 = reader.FieldNumber;
          do
          {
            SubItemToken token = ProtoReader.StartSubItem(reader);
            value = Read((global::ArrowItemStat)null, reader);
            ProtoReader.EndSubItem(token, reader);
            newValue.Add(value);
          }
          while (reader.TryReadFieldHeader(num6));
          // When the existing list was used, it already holds the new entries, so the assignment
          // is skipped; only a freshly created list is stored on the object.
          if (object.ReferenceEquals(oldValue, newValue)) newValue = null;
          if(newValue != null)
          {
            obj.ArrowRefills = newValue;
          }
          continue;}
        default:
          reader.SkipField();
          continue;
      }
    }
    return obj;
  }
  /// <summary>
  /// Encodes an ArrowItemStat as ArrowType (1) and ArrowQuantity (2). RefillStat and LevelStat both
  /// use this writer for their arrow lists.
  /// </summary>
  private static void Write(global::ArrowItemStat obj, ProtoWriter writer)
  {
    if(obj.GetType() != typeof(global::ArrowItemStat)){ThrowUnexpectedSubtype(typeof(global::ArrowItemStat),obj.GetType());}
    int num3;
    num3 = obj.ArrowType;
    if(num3 != (int)0)
    {
      ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(num3, writer);
    }
    int num4;
    num4 = obj.ArrowQuantity;
    if(num4 != (int)0)
    {
      ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(num4, writer);
    }
  }
  private static global::ArrowItemStat Read(global::ArrowItemStat obj, ProtoReader reader)
  {
    if(obj==null)
    {
      obj = new global::ArrowItemStat();
      ProtoReader.NoteObject(obj, reader);
    }
    int fieldNumber;
    while ((fieldNumber = reader.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          obj.ArrowType = reader.ReadInt32()
          ;continue;
        case 2:
          obj.ArrowQuantity = reader.ReadInt32()
          ;continue;
        default:
          reader.SkipField();
          continue;
      }
    }
    return obj;
  }
  /// <summary>
  /// Encodes a Session with StartTime (1) and EndTime (2) as 64-bit varints and SessionID (3) as a
  /// 32-bit varint.
  /// </summary>
  private static void Write(global::Session obj, ProtoWriter writer)
  {
    if(obj.GetType() != typeof(global::Session)){ThrowUnexpectedSubtype(typeof(global::Session),obj.GetType());}
    long num3;
    num3 = obj.StartTime;
    if(num3 != (long)0L)
    {
      ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt64(num3, writer);
    }
    long num4;
    num4 = obj.EndTime;
    if(num4 != (long)0L)
    {
      ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt64(num4, writer);
    }
    int num5;
    num5 = obj.SessionID;
    if(num5 != (int)0)
    {
      ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(num5, writer);
    }
  }
  private static global::Session Read(global::Session obj, ProtoReader reader)
  {
    if(obj==null)
    {
      obj = new global::Session();
      ProtoReader.NoteObject(obj, reader);
    }
    int fieldNumber;
    while ((fieldNumber = reader.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          obj.StartTime = reader.ReadInt64()
          ;continue;
        case 2:
          obj.EndTime = reader.ReadInt64()
          ;continue;
        case 3:
          obj.SessionID = reader.ReadInt32()
          ;continue;
        default:
          reader.SkipField();
          continue;
      }
    }
    return obj;
  }
  /// <summary>
  /// Writes the subtype data first, as a nested message in field 1 for LevelStat or field 2 for
  /// SpeedUpStat. The shared SessionID from BaseStat follows in field 100, outside that nested
  /// message.
  /// </summary>
  private static void Write(global::BaseStat obj, ProtoWriter writer)
  {
    global::LevelStat subitem1; 
    // LevelStat is tested before SpeedUpStat; whichever matches first decides the envelope field.
    if(obj is global::LevelStat) {
      subitem1 = (global::LevelStat)obj;
      ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
      SubItemToken st = ProtoWriter.StartSubItem(null, writer);
      Write(subitem1, writer);
      ProtoWriter.EndSubItem(st, writer);
    }
    else {
      global::SpeedUpStat subitem2; 
      if(obj is global::SpeedUpStat) {
        subitem2 = (global::SpeedUpStat)obj;
        ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        SubItemToken st = ProtoWriter.StartSubItem(null, writer);
        Write(subitem2, writer);
        ProtoWriter.EndSubItem(st, writer);
      }
      else { if(obj.GetType() != typeof(global::BaseStat)){ThrowUnexpectedSubtype(typeof(global::BaseStat),obj.GetType());}}
    }
    int num3;
    num3 = obj.SessionID;
    if(num3 != (int)0)
    {
      ProtoWriter.WriteFieldHeader(100, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(num3, writer);
    }
  }
  /// <summary>
  /// The object may stay null until a field shows which concrete type to build. Field 1 yields a
  /// LevelStat, field 2 a SpeedUpStat, and field 100 or any unknown field a plain BaseStat.
  /// </summary>
  private static global::BaseStat Read(global::BaseStat obj, ProtoReader reader)
  {
    int fieldNumber;
    while ((fieldNumber = reader.ReadFieldHeader()) > 0)
    {
      switch (fieldNumber)
      {
        case 1:
          // If an object of another type already exists, a LevelStat is created and Merge carries
          // the data gathered so far over into it. If obj is null, the cast below passes null and
          // the LevelStat reader allocates the instance.
          if(obj!=null && !(obj is global::LevelStat))
          {
            global::LevelStat created = new global::LevelStat();
            ProtoReader.NoteObject(created, reader);
            // The merged result replaces obj, so the field-100 SessionID stored earlier survives
            // the change of type.
            obj = (global::BaseStat)ProtoReader.Merge(reader, obj, created);
          }
          {
            SubItemToken token = ProtoReader.StartSubItem(reader);
            // The nested reader fills or creates the LevelStat inside the sub-item bounds, and its
            // result becomes the current object.
            global::LevelStat newValue = Read((global::LevelStat)obj, reader);
            ProtoReader.EndSubItem(token, reader);
            obj = newValue;
          }
          continue;
        case 2:
          // Same upgrade rule as field 1, but toward SpeedUpStat.
          if(obj!=null && !(obj is global::SpeedUpStat))
          {
            global::SpeedUpStat created = new global::SpeedUpStat();
            ProtoReader.NoteObject(created, reader);
            obj = (global::BaseStat)ProtoReader.Merge(reader, obj, created);
          }
          {
            SubItemToken token = ProtoReader.StartSubItem(reader);
            global::SpeedUpStat newValue = Read((global::SpeedUpStat)obj, reader);
            ProtoReader.EndSubItem(token, reader);
            obj = newValue;
          }
          continue;
        // SessionID can arrive before any subtype field. For a stream ordered 100 then 1, a plain
        // BaseStat receives the SessionID first, and field 1 then upgrades it through Merge. The
        // writer emits the subtype first, so its own output takes the direct path.
        case 100:
          if(obj==null)
          {
            obj = new global::BaseStat();
            ProtoReader.NoteObject(obj, reader);
          }
          obj.SessionID = reader.ReadInt32()
          ;continue;
        default:
          // An unknown field still forces a BaseStat to exist before it is skipped, so the result
          // is never null once any field has been seen.
          if(obj==null)
          {
            obj = new global::BaseStat();
            ProtoReader.NoteObject(obj, reader);
          }
          reader.SkipField();
          continue;
      }
    }
    // An empty message still yields a plain BaseStat, never null.
    if(obj==null)
    {
      obj = new global::BaseStat();
      ProtoReader.NoteObject(obj, reader);
    }
    return obj;
  }
  /// <summary>
  /// Encodes a LevelStat in field order 1 to 13. Repeated ints go one header per value, nested
  /// lists go one length-delimited entry per item, and scalars are left out when zero.
  /// </summary>
  private static void Write(global::LevelStat obj, ProtoWriter writer)
  {
    if(obj.GetType() != typeof(global::LevelStat)){ThrowUnexpectedSubtype(typeof(global::LevelStat),obj.GetType());}
    global::System.Collections.Generic.List<int> list3 = obj.EnemiesKilled;
    // EnemiesKilled is written unpacked: each value gets its own field-1 header rather than
    // sharing one length-prefixed block.
    if(list3 != null) { global::System.Collections.Generic.List<int>.Enumerator en = list3.GetEnumerator(); while (en.MoveNext()) {
      ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(en.Current, writer);
    }}
    global::System.Collections.Generic.List<global::ArrowStat> list4 = obj.ArrowsStats;
    if(list4 != null) { global::System.Collections.Generic.List<global::ArrowStat>.Enumerator en = list4.GetEnumerator(); while (en.MoveNext()) {
      // Each ArrowStat is framed separately and written by the ArrowStat writer, which throws on a
      // derived type.
      ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
      {SubItemToken st = ProtoWriter.StartSubItem(en.Current, writer);
      Write(en.Current, writer);
      ProtoWriter.EndSubItem(st, writer);}
    }}
    int num5;
    num5 = obj.EndTypeInternal;
    if(num5 != (int)0)
    {
      ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(num5, writer);
    }
    global::System.Collections.Generic.List<global::LevelReward> list6 = obj.RewardStats;
    if(list6 != null) { global::System.Collections.Generic.List<global::LevelReward>.Enumerator en = list6.GetEnumerator(); while (en.MoveNext()) {
      // LevelReward entries go to field 4 and SpecialAbilityStat entries to field 5, each framed
      // as its own sub-item.
      ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
      {SubItemToken st = ProtoWriter.StartSubItem(en.Current, writer);
      Write(en.Current, writer);
      ProtoWriter.EndSubItem(st, writer);}
    }}
    global::System.Collections.Generic.List<global::SpecialAbilityStat> list7 = obj.AbilitiesStats;
    if(list7 != null) { global::System.Collections.Generic.List<global::SpecialAbilityStat>.Enumerator en = list7.GetEnumerator(); while (en.MoveNext()) {
      ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
      {SubItemToken st = ProtoWriter.StartSubItem(en.Current, writer);
      Write(en.Current, writer);
      ProtoWriter.EndSubItem(st, writer);}
    }}
    int num8;
    num8 = obj.LevelOrderNumber;
    if(num8 != (int)0)
    {
      ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(num8, writer);
    }
    // StartTime and EndTime are 64-bit values in fields 7 and 8, omitted when zero.
    long num9;
    num9 = obj.StartTime;
    if(num9 != (long)0L)
    {
      ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt64(num9, writer);
    }
    long num10;
    num10 = obj.EndTime;
    if(num10 != (long)0L)
    {
      ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt64(num10, writer);
    }
    int num11;
    num11 = obj.BowID;
    if(num11 != (int)0)
    {
      ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(num11, writer);
    }
    // Refill is a single optional nested message in field 10, written only when present; its own
    // arrow list is nested inside it.
    global::RefillStat subitem12;
    subitem12 = obj.Refill;
    if(subitem12 != null)
    {
      ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, writer);
      {SubItemToken st = ProtoWriter.StartSubItem(subitem12, writer);
      Write(subitem12, writer);
      ProtoWriter.EndSubItem(st, writer);}
    }
    // InGameArrowRefills reuses the ArrowItemStat encoding under field 11, kept apart from the
    // Refill message's field-2 list.
    global::System.Collections.Generic.List<global::ArrowItemStat> list13 = obj.InGameArrowRefills;
    if(list13 != null) { global::System.Collections.Generic.List<global::ArrowItemStat>.Enumerator en = list13.GetEnumerator(); while (en.MoveNext()) {
      ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, writer);
      {SubItemToken st = ProtoWriter.StartSubItem(en.Current, writer);
      Write(en.Current, writer);
      ProtoWriter.EndSubItem(st, writer);}
    }}
    // SpecialAbilityRefills is also unpacked, with one field-12 varint per entry.
    global::System.Collections.Generic.List<int> list14 = obj.SpecialAbilityRefills;
    if(list14 != null) { global::System.Collections.Generic.List<int>.Enumerator en = list14.GetEnumerator(); while (en.MoveNext()) {
      ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(en.Current, writer);
    }}
    string num16;
    num16 = obj.KillerName;
    // Only a null KillerName is left out; any non-null string, including one of zero length, is
    // written as a length-delimited field 13.
    if(num16 != null)
    {
      ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, writer);
      ProtoWriter.WriteString(num16, writer);
    }
  }
}
