/*
 * Maps registered types to integer keys and writes values by key for a protobuf-net TypeModel. It
 * also holds hand-written Read and Write routines for TinySettings, the Unity value types and
 * several enums. GetKeyImpl resolves a type through the knownTypes dictionary. Serialize then
 * casts the boxed value to the type bound to that key and passes it to the matching static Write
 * overload, which emits numbered fields through ProtoWriter. The Read overloads loop over field
 * headers from ProtoReader until it returns 0, fill the fields they recognise and skip the rest.
 * The field numbers in each Write/Read pair therefore form one contract. Enums travel as varint
 * integers, using an explicit member-to-number table on each side.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
public sealed partial class ProtoSerializer : TypeModel
{
  /// <summary>
  /// Returns the key stored in knownTypes for the type, or -1 when the dictionary has no entry. -1
  /// is how a protobuf-net TypeModel reports that it cannot handle a type.
  /// </summary>
  protected override int GetKeyImpl(Type type)
  {
    int key;
    return knownTypes.TryGetValue(type, out key) ? key : -1;
  }

  /// <summary>
  /// Dispatches on the key: each case casts value to the one type tied to that key and calls its
  /// Write overload. A key with no case falls out of the switch and writes nothing. Adding an entry
  /// to knownTypes therefore also needs a case here with the same number.
  /// </summary>
  protected override void Serialize(int key, object value, ProtoWriter writer)
  {
    switch (key)
    {
    case 0:
      Write((RalroRoBaseRef) value, writer);
      break;
    case 1:
      Write((RalroRoSpriteRef) value, writer);
      break;
    case 2:
      Write((GameCenterLeaderboardEntry) value, writer);
      break;
    case 3:
      Write((RewardItem) value, writer);
      break;
    case 4:
      Write((LevelStat) value, writer);
      break;
    case 5:
      Write((SpeedUpStat) value, writer);
      break;
    case 6:
      Write((AdTapsyProxySettings) value, writer);
      break;
    case 7:
      Write((CombreProxySettings) value, writer);
      break;
    case 8:
      Write((ChartboostProxySettings) value, writer);
      break;
    case 9:
      Write((GoogleAnalyticsProxySettings) value, writer);
      break;
    case 10:
      Write((IQUProxySettings) value, writer);
      break;
    case 11:
      Write((ParseProxySettings) value, writer);
      break;
    case 12:
      Write((EditorFileReference) value, writer);
      break;
    case 13:
      Write((IAPStoreProduct) value, writer);
      break;
    case 14:
      Write((IAPStoreProxySettings) value, writer);
      break;
    case 15:
      Write((RalroRoBundleObject) value, writer);
      break;
    case 16:
      Write((CrashLogProxySettings) value, writer);
      break;
    case 17:
      Write((FacebookProxySettings) value, writer);
      break;
    case 18:
      Write((GameCenterProxySettings) value, writer);
      break;
    case 19:
      Write((PlatformDependentEntry) value, writer);
      break;
    case 20:
      Write((LanguageKey) value, writer);
      break;
    case 21:
      Write((WebSocketEntry) value, writer);
      break;
    case 22:
      Write((WebSocketProxySettings) value, writer);
      break;
    case 23:
      Write((RalroRo.ComponentSettings) value, writer);
      break;
    case 24:
      Write((TestFairyProxySettings) value, writer);
      break;
    case 25:
      Write((RateHelper) value, writer);
      break;
    case 26:
      Write((Bow) value, writer);
      break;
    case 27:
      Write((SpecialArrow) value, writer);
      break;
    case 28:
      Write((LevelReward) value, writer);
      break;
    case 29:
      Write((Item) value, writer);
      break;
    case 30:
      Write((CompletedLevel) value, writer);
      break;
    case 31:
      Write((DailyMission) value, writer);
      break;
    case 32:
      Write((Mission) value, writer);
      break;
    case 33:
      Write((ArrowStat) value, writer);
      break;
    case 34:
      Write((SpecialAbilityStat) value, writer);
      break;
    case 35:
      Write((RefillStat) value, writer);
      break;
    case 36:
      Write((ArrowItemStat) value, writer);
      break;
    case 37:
      Write((Session) value, writer);
      break;
    case 38:
      Write((BaseStat) value, writer);
      break;
    case 39:
      Write((TinyData) value, writer);
      break;
    case 40:
      Write((TinySettings) value, writer);
      break;
    case 41:
      // For the Unity struct and enum cases the cast unboxes, so a null value throws before any
      // bytes are written.
      Write((Vector2) value, writer);
      break;
    case 42:
      Write((Vector3) value, writer);
      break;
    case 43:
      Write((Vector4) value, writer);
      break;
    case 44:
      Write((Quaternion) value, writer);
      break;
    case 45:
      Write((Rect) value, writer);
      break;
    case 46:
      Write((Color) value, writer);
      break;
    case 47:
      Write((IAPStoreEntryProductType) value, writer);
      break;
    case 48:
      Write((AndroidPlatformEnum) value, writer);
      break;
    case 49:
      Write((CurrencyType) value, writer);
      break;
    case 50:
      // Key 50 is the only generic type in the table; it is written as a two-field message of
      // ints.
      Write((KeyValuePair<int, int>) value, writer);
      break;
    case 51:
      Write((TinySettings.ChestRestrictionTypeEnum) value, writer);
      break;
    }
  }

  /// <summary>
  /// Reads a TinySettings message field by field into settings, or into a new instance when
  /// settings is null, and returns it. An empty message still produces an instance, so the result
  /// is never null.
  /// </summary>
  static TinySettings Read(TinySettings settings, ProtoReader reader)
  {
    TinySettings.ChestRestrictionTypeEnum restrictionType = default(TinySettings.ChestRestrictionTypeEnum);
    int field;
    // ReadFieldHeader returns 0 at the end of the message, which ends the loop. Each pass reads or
    // skips exactly one field value.
    while ((field = reader.ReadFieldHeader()) > 0)
    {
      // The instance is created lazily on the first field and registered with NoteObject before
      // any value is stored. This way the reader's object tracking already knows it while nested
      // RewardItem sub-items are read.
      if (settings == null)
      {
        TinySettings created = new TinySettings();
        ProtoReader.NoteObject((object) created, reader);
        settings = created;
      }
      // Field numbers are the wire contract. Any number without a case here, including 5 and
      // anything above 25, goes to SkipField, so data carrying extra fields still loads and those
      // values are dropped.
      switch (field)
      {
        case 1:
          settings.RewardedChestPercentage = reader.ReadInt32();
          break;
        case 2:
          settings.ChestPercentage = reader.ReadInt32();
          break;
        case 3:
          settings.m_Version = reader.ReadInt32();
          break;
        case 4:
          // Field 4 is a repeated sub-message. An existing RewardItems list is appended to in
          // place, not cleared, and only a null list is replaced by a new one through the setter.
          // Example: a list already holding 2 items plus 3 encoded entries ends with 5 items, and
          // the setter is not called.
          List<RewardItem> items = settings.RewardItems;
          List<RewardItem> original = items;
          if (items == null)
            items = new List<RewardItem>();
          // The current field number is kept so TryReadFieldHeader can go on consuming consecutive
          // headers with that same number here. A header with any other number is left for the
          // outer loop.
          int fieldNumber = reader.FieldNumber;
          do
          {
            // Each entry is a length-delimited sub-item. StartSubItem confines the reader to it,
            // and EndSubItem, given the same token, returns the reader to the enclosing
            // TinySettings message.
            SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
            RewardItem item = (RewardItem) (object) Read((Item) null, reader);
            ProtoReader.EndSubItem(subItemToken, reader);
            items.Add(item);
          }
          while (reader.TryReadFieldHeader(fieldNumber));
          // Reference comparison: null when the existing list was filled in place, the new list
          // when one had to be created.
          List<RewardItem> replacement = (object) original == (object) items ? (List<RewardItem>) null : items;
          if (replacement != null)
            settings.RewardItems = replacement;
          break;
        case 6:
          settings.MaxChestPerGame = reader.ReadInt32();
          break;
        case 7:
          settings.NormalChestRewardConversionPercentage = reader.ReadInt32();
          break;
        case 8:
          settings.RewardDistributionPercentage = reader.ReadInt32();
          break;
        case 9:
          settings.MaximumGamesWithoutAd = reader.ReadInt32();
          break;
        case 10:
          settings.AdPercentage = reader.ReadInt32();
          break;
        case 11:
          settings.NormalArrowBase = reader.ReadInt32();
          break;
        case 12:
          settings.NormalArrowLVLFactor = reader.ReadSingle();
          break;
        case 13:
          settings.SpecialArrowBase = reader.ReadInt32();
          break;
        case 14:
          settings.SpecialArrowLVLFactor = reader.ReadSingle();
          break;
        case 15:
          settings.StartGold = reader.ReadInt32();
          break;
        case 16:
          settings.StartGem = reader.ReadInt32();
          break;
        case 17:
          settings.DailyRewardResetGem = reader.ReadInt32();
          break;
        case 18:
          // The stored integer is mapped explicitly: 0 becomes None and 1 becomes PerSetting. Any
          // other number makes the reader throw an enum exception instead of storing an unnamed
          // value.
          int restriction = reader.ReadInt32();
          switch (restriction)
          {
            case 0:
              restrictionType = TinySettings.ChestRestrictionTypeEnum.None;
              break;
            case 1:
              restrictionType = TinySettings.ChestRestrictionTypeEnum.PerSetting;
              break;
            default:
              reader.ThrowEnumException(typeof (TinySettings.ChestRestrictionTypeEnum), restriction);
              break;
          }
          settings.ChestRestrictionType = restrictionType;
          break;
        case 19:
          settings.MaxChestPerGameManSetting = reader.ReadInt32();
          break;
        case 20:
          settings.MaxChestPerGameDwarfSetting = reader.ReadInt32();
          break;
        case 21:
          settings.MaxChestPerGameElfSetting = reader.ReadInt32();
          break;
        case 22:
          settings.IsChestChanceStacking = reader.ReadBoolean();
          break;
        case 23:
          settings.TutorialNeededForChest = reader.ReadInt32();
          break;
        case 24:
          settings.StartGoldAndroid = reader.ReadInt32();
          break;
        case 25:
          settings.StartGemAndroid = reader.ReadInt32();
          break;
        default:
          reader.SkipField();
          break;
      }
    }
    // Reached only when the message had no fields, so ReadFieldHeader returned 0 at once, and no
    // instance was passed in. The fresh object is registered the same way as in the loop.
    if (settings == null)
    {
      TinySettings created = new TinySettings();
      ProtoReader.NoteObject((object) created, reader);
      settings = created;
    }
    return settings;
  }

  /// <summary>
  /// Writes x and y as fields 1 and 2, each as a 4-byte Fixed32 float. Both are written even when
  /// zero, so every Vector2 costs two headers plus 8 bytes of data.
  /// </summary>
  static void Write(Vector2 value, ProtoWriter writer)
  {
    float x = value.x;
    ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(x, writer);
    float y = value.y;
    ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(y, writer);
  }

  /// <summary>
  /// Starts from the passed value, so a component absent from the stream keeps its incoming value
  /// instead of becoming 0. Example: reading only field 2 = 3.5 into (1, 2) yields (1, 3.5).
  /// Unknown field numbers are skipped.
  /// </summary>
  static Vector2 Read(Vector2 value, ProtoReader reader)
  {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0)
    {
      if (field != 1)
      {
        if (field != 2)
        {
          reader.SkipField();
        }
        else
        {
          float number = reader.ReadSingle();
          value.y = number;
        }
      }
      else
      {
        float number = reader.ReadSingle();
        value.x = number;
      }
    }
    return value;
  }

  /// <summary>
  /// Same layout as Vector2 with z added as field 3; all three floats are always written.
  /// </summary>
  static void Write(Vector3 value, ProtoWriter writer)
  {
    float x = value.x;
    ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(x, writer);
    float y = value.y;
    ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(y, writer);
    float z = value.z;
    ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(z, writer);
  }

  /// <summary>
  /// The nested comparisons act as a switch over fields 1 to 3 for x, y and z. Components not
  /// present in the stream keep the values of the vector passed in.
  /// </summary>
  static Vector3 Read(Vector3 value, ProtoReader reader)
  {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0)
    {
      if (field != 1)
      {
        if (field != 2)
        {
          if (field != 3)
          {
            reader.SkipField();
          }
          else
          {
            float number = reader.ReadSingle();
            value.z = number;
          }
        }
        else
        {
          float number = reader.ReadSingle();
          value.y = number;
        }
      }
      else
      {
        float number = reader.ReadSingle();
        value.x = number;
      }
    }
    return value;
  }

  /// <summary>
  /// x, y, z and w go to fields 1 to 4 in that order as Fixed32. Quaternion, Rect and Color use the
  /// same four-float layout, so the bytes alone do not tell these types apart. Only the key chosen
  /// by Serialize does.
  /// </summary>
  static void Write(Vector4 value, ProtoWriter writer)
  {
    float x = value.x;
    ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(x, writer);
    float y = value.y;
    ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(y, writer);
    float z = value.z;
    ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(z, writer);
    float w = value.w;
    ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(w, writer);
  }

  /// <summary>
  /// As in the other struct readers, a field that appears twice is overwritten, so its last
  /// occurrence wins.
  /// </summary>
  static Vector4 Read(Vector4 value, ProtoReader reader)
  {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0)
    {
      if (field != 1)
      {
        if (field != 2)
        {
          if (field != 3)
          {
            if (field != 4)
            {
              reader.SkipField();
            }
            else
            {
              float number = reader.ReadSingle();
              value.w = number;
            }
          }
          else
          {
            float number = reader.ReadSingle();
            value.z = number;
          }
        }
        else
        {
          float number = reader.ReadSingle();
          value.y = number;
        }
      }
      else
      {
        float number = reader.ReadSingle();
        value.x = number;
      }
    }
    return value;
  }

  /// <summary>
  /// Writes the raw x, y, z and w components with no normalisation, so the exact stored floats
  /// round-trip.
  /// </summary>
  static void Write(Quaternion value, ProtoWriter writer)
  {
    float x = value.x;
    ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(x, writer);
    float y = value.y;
    ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(y, writer);
    float z = value.z;
    ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(z, writer);
    float w = value.w;
    ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(w, writer);
  }

  /// <summary>
  /// Components missing from the stream keep the values of the quaternion passed in. The result is
  /// not normalised, so a partial message can yield a quaternion that is not unit length.
  /// </summary>
  static Quaternion Read(Quaternion value, ProtoReader reader)
  {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0)
    {
      if (field != 1)
      {
        if (field != 2)
        {
          if (field != 3)
          {
            if (field != 4)
            {
              reader.SkipField();
            }
            else
            {
              float number = reader.ReadSingle();
              value.w = number;
            }
          }
          else
          {
            float number = reader.ReadSingle();
            value.z = number;
          }
        }
        else
        {
          float number = reader.ReadSingle();
          value.y = number;
        }
      }
      else
      {
        float number = reader.ReadSingle();
        value.x = number;
      }
    }
    return value;
  }

  /// <summary>
  /// Stores position and size as x, y, width and height in fields 1 to 4, not as corner points.
  /// Width and height, including negative ones, therefore come back unchanged.
  /// </summary>
  static void Write(Rect value, ProtoWriter writer)
  {
    float x = value.x;
    ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(x, writer);
    float y = value.y;
    ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(y, writer);
    float width = value.width;
    ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(width, writer);
    float height = value.height;
    ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(height, writer);
  }

  /// <summary>
  /// Assigns x, y, width and height one by one onto the copy passed in. Because Rect is a struct,
  /// the caller sees the result only through the returned value.
  /// </summary>
  static Rect Read(Rect value, ProtoReader reader)
  {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0)
    {
      if (field != 1)
      {
        if (field != 2)
        {
          if (field != 3)
          {
            if (field != 4)
            {
              reader.SkipField();
            }
            else
            {
              float number = reader.ReadSingle();
              value.height = number;
            }
          }
          else
          {
            float number = reader.ReadSingle();
            value.width = number;
          }
        }
        else
        {
          float number = reader.ReadSingle();
          value.y = number;
        }
      }
      else
      {
        float number = reader.ReadSingle();
        value.x = number;
      }
    }
    return value;
  }

  /// <summary>
  /// Writes r, g, b and a as fields 1 to 4 without clamping, so channel values outside 0 to 1 are
  /// kept.
  /// </summary>
  static void Write(Color value, ProtoWriter writer)
  {
    float r = value.r;
    ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(r, writer);
    float g = value.g;
    ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(g, writer);
    float b = value.b;
    ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(b, writer);
    float a = value.a;
    ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
    ProtoWriter.WriteSingle(a, writer);
  }

  /// <summary>
  /// Missing channels keep the passed-in value. Example: with default(Color) passed in, a message
  /// carrying only r, g and b gives alpha 0.
  /// </summary>
  static Color Read(Color value, ProtoReader reader)
  {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0)
    {
      if (field != 1)
      {
        if (field != 2)
        {
          if (field != 3)
          {
            if (field != 4)
            {
              reader.SkipField();
            }
            else
            {
              float number = reader.ReadSingle();
              value.a = number;
            }
          }
          else
          {
            float number = reader.ReadSingle();
            value.b = number;
          }
        }
        else
        {
          float number = reader.ReadSingle();
          value.g = number;
        }
      }
      else
      {
        float number = reader.ReadSingle();
        value.r = number;
      }
    }
    return value;
  }

  /// <summary>
  /// Writes field 1 as a varint holding a fixed number per member: Consumable 0, NonConsumable 1,
  /// Subscription 2. Any other value, such as one cast from an int, reaches ThrowEnumException
  /// after the header has already been written.
  /// </summary>
  static void Write(IAPStoreEntryProductType value, ProtoWriter writer)
  {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    switch (value)
    {
    case IAPStoreEntryProductType.Consumable:
      ProtoWriter.WriteInt32(0, writer);
      break;
    case IAPStoreEntryProductType.NonConsumable:
      ProtoWriter.WriteInt32(1, writer);
      break;
    case IAPStoreEntryProductType.Subscription:
      ProtoWriter.WriteInt32(2, writer);
      break;
    default:
      ProtoWriter.ThrowEnumException(writer, (object) value);
      break;
    }
  }

  /// <summary>
  /// Reads the integer at the reader's current position, so the caller must already have consumed
  /// the field header. Numbers 0, 1 and 2 map back to the three members; any other number throws
  /// through ThrowEnumException.
  /// </summary>
  static IAPStoreEntryProductType Read(IAPStoreEntryProductType value, ProtoReader reader)
  {
    IAPStoreEntryProductType storeEntryProductType = default(IAPStoreEntryProductType);
    int number = reader.ReadInt32();
    switch (number)
    {
      case 0:
        storeEntryProductType = IAPStoreEntryProductType.Consumable;
        break;
      case 1:
        storeEntryProductType = IAPStoreEntryProductType.NonConsumable;
        break;
      case 2:
        storeEntryProductType = IAPStoreEntryProductType.Subscription;
        break;
      default:
        reader.ThrowEnumException(typeof (IAPStoreEntryProductType), number);
        break;
    }
    return storeEntryProductType;
  }

  /// <summary>
  /// The two named members are stored as 0 and 1 in the order listed. Any other value reaches
  /// ThrowEnumException after the field 1 header is written.
  /// </summary>
  static void Write(AndroidPlatformEnum value, ProtoWriter writer)
  {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    switch (value)
    {
    case AndroidPlatformEnum.Google:
      ProtoWriter.WriteInt32(0, writer);
      break;
    case AndroidPlatformEnum.Amazon:
      ProtoWriter.WriteInt32(1, writer);
      break;
    default:
      ProtoWriter.ThrowEnumException(writer, (object) value);
      break;
    }
  }

  /// <summary>
  /// Inverse of the mapping in Write: 0 and 1 give the two members, and other numbers throw.
  /// </summary>
  static AndroidPlatformEnum Read(AndroidPlatformEnum value, ProtoReader reader)
  {
    AndroidPlatformEnum androidPlatformEnum = default(AndroidPlatformEnum);
    int number = reader.ReadInt32();
    switch (number)
    {
      case 0:
        androidPlatformEnum = AndroidPlatformEnum.Google;
        break;
      case 1:
        androidPlatformEnum = AndroidPlatformEnum.Amazon;
        break;
      default:
        reader.ThrowEnumException(typeof (AndroidPlatformEnum), number);
        break;
    }
    return androidPlatformEnum;
  }

  /// <summary>
  /// Each of the 15 members is written as its position in this table, 0 for RealMoney through 14
  /// for IngameArrowRefill. The table, not the enum's own numeric values, defines the stored
  /// number, so saved data depends on these cases staying numbered as they are.
  /// </summary>
  static void Write(CurrencyType value, ProtoWriter writer)
  {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    switch (value)
    {
    case CurrencyType.RealMoney:
      ProtoWriter.WriteInt32(0, writer);
      break;
    case CurrencyType.Gold:
      ProtoWriter.WriteInt32(1, writer);
      break;
    case CurrencyType.Gem:
      ProtoWriter.WriteInt32(2, writer);
      break;
    case CurrencyType.Advert:
      ProtoWriter.WriteInt32(3, writer);
      break;
    case CurrencyType.Quantity:
      ProtoWriter.WriteInt32(4, writer);
      break;
    case CurrencyType.Refill:
      ProtoWriter.WriteInt32(5, writer);
      break;
    case CurrencyType.Unlock:
      ProtoWriter.WriteInt32(6, writer);
      break;
    case CurrencyType.XP:
      ProtoWriter.WriteInt32(7, writer);
      break;
    case CurrencyType.SpeedUp:
      ProtoWriter.WriteInt32(8, writer);
      break;
    case CurrencyType.Storage:
      ProtoWriter.WriteInt32(9, writer);
      break;
    case CurrencyType.RandomArrow:
      ProtoWriter.WriteInt32(10, writer);
      break;
    case CurrencyType.HPRefill:
      ProtoWriter.WriteInt32(11, writer);
      break;
    case CurrencyType.TowerCDRefill:
      ProtoWriter.WriteInt32(12, writer);
      break;
    case CurrencyType.NonTowerCDRefill:
      ProtoWriter.WriteInt32(13, writer);
      break;
    case CurrencyType.IngameArrowRefill:
      ProtoWriter.WriteInt32(14, writer);
      break;
    default:
      ProtoWriter.ThrowEnumException(writer, (object) value);
      break;
    }
  }

  /// <summary>
  /// Inverse of the table in Write; numbers outside 0 to 14 throw. Example: a stored 10 decodes to
  /// RandomArrow.
  /// </summary>
  static CurrencyType Read(CurrencyType value, ProtoReader reader)
  {
    CurrencyType currencyType = default(CurrencyType);
    int number = reader.ReadInt32();
    switch (number)
    {
      case 0:
        currencyType = CurrencyType.RealMoney;
        break;
      case 1:
        currencyType = CurrencyType.Gold;
        break;
      case 2:
        currencyType = CurrencyType.Gem;
        break;
      case 3:
        currencyType = CurrencyType.Advert;
        break;
      case 4:
        currencyType = CurrencyType.Quantity;
        break;
      case 5:
        currencyType = CurrencyType.Refill;
        break;
      case 6:
        currencyType = CurrencyType.Unlock;
        break;
      case 7:
        currencyType = CurrencyType.XP;
        break;
      case 8:
        currencyType = CurrencyType.SpeedUp;
        break;
      case 9:
        currencyType = CurrencyType.Storage;
        break;
      case 10:
        currencyType = CurrencyType.RandomArrow;
        break;
      case 11:
        currencyType = CurrencyType.HPRefill;
        break;
      case 12:
        currencyType = CurrencyType.TowerCDRefill;
        break;
      case 13:
        currencyType = CurrencyType.NonTowerCDRefill;
        break;
      case 14:
        currencyType = CurrencyType.IngameArrowRefill;
        break;
      default:
        reader.ThrowEnumException(typeof (CurrencyType), number);
        break;
    }
    return currencyType;
  }

  /// <summary>
  /// Key goes to field 1 and Value to field 2, both as varint Int32. Both are always written, and a
  /// negative int takes the full 10-byte varint form.
  /// </summary>
  static void Write(KeyValuePair<int, int> value, ProtoWriter writer)
  {
    int key = value.Key;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt32(key, writer);
    int number = value.Value;
    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
    ProtoWriter.WriteInt32(number, writer);
  }

  /// <summary>
  /// KeyValuePair cannot be changed in place, so the parts are gathered in locals seeded from the
  /// passed pair and a new pair is built at the end. Example: passing (7, 0) and reading only field
  /// 2 = 3 returns (7, 3).
  /// </summary>
  static KeyValuePair<int, int> Read(KeyValuePair<int, int> value, ProtoReader reader)
  {
    int key = value.Key;
    int number = value.Value;
    int field;
    while ((field = reader.ReadFieldHeader()) > 0)
    {
      switch (field)
      {
        case 1:
          key = reader.ReadInt32();
          continue;
        case 2:
          number = reader.ReadInt32();
          continue;
        default:
          reader.SkipField();
          continue;
      }
    }
    return new KeyValuePair<int, int>(key, number);
  }

  /// <summary>
  /// Uses the same mapping the TinySettings reader applies to field 18: None 0, PerSetting 1. Any
  /// other value throws after the header is written.
  /// </summary>
  static void Write(TinySettings.ChestRestrictionTypeEnum value, ProtoWriter writer)
  {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    switch (value)
    {
    case TinySettings.ChestRestrictionTypeEnum.None:
      ProtoWriter.WriteInt32(0, writer);
      break;
    case TinySettings.ChestRestrictionTypeEnum.PerSetting:
      ProtoWriter.WriteInt32(1, writer);
      break;
    default:
      ProtoWriter.ThrowEnumException(writer, (object) value);
      break;
    }
  }

  /// <summary>
  /// Standalone counterpart of the inline field 18 mapping in the TinySettings reader, so both must
  /// change together if members are added. Like the other enum readers, it expects the field header
  /// to have been consumed already.
  /// </summary>
  static TinySettings.ChestRestrictionTypeEnum Read(TinySettings.ChestRestrictionTypeEnum value, ProtoReader reader)
  {
    TinySettings.ChestRestrictionTypeEnum restrictionTypeEnum = default(TinySettings.ChestRestrictionTypeEnum);
    int number = reader.ReadInt32();
    switch (number)
    {
      case 0:
        restrictionTypeEnum = TinySettings.ChestRestrictionTypeEnum.None;
        break;
      case 1:
        restrictionTypeEnum = TinySettings.ChestRestrictionTypeEnum.PerSetting;
        break;
      default:
        reader.ThrowEnumException(typeof (TinySettings.ChestRestrictionTypeEnum), number);
        break;
    }
    return restrictionTypeEnum;
  }
}
