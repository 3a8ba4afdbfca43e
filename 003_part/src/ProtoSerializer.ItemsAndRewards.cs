/*
 * Hand-written protobuf-net routines for the item, reward, arrow, completed-level and
 * daily-mission types, as static Write/Read overload pairs on the shared ProtoSerializer type
 * model. Each Write first checks the exact runtime type, then emits fields in ascending number
 * order and leaves out any value equal to its type's default (0, false or null). Each Read loops
 * over field headers until the reader reports none are left. It creates the target on the first
 * field, registers it with NoteObject, and returns a non-null object even for an empty message.
 * Nested objects are wrapped in StartSubItem/EndSubItem and handed to the matching overload, so
 * the overloads call one another recursively.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class ProtoSerializer : TypeModel
{
    #region Read/Write Methods
    /// <summary>
    /// Writes a SpecialArrow as fields 1–3 and 1001–1002. A field whose value is zero or false is
    /// left out, so an arrow with InternalType 4, Quantity 0 and Seen false produces only field 1.
    /// On read, the omitted fields keep whatever values the target object already has.
    /// </summary>
    private static void Write(SpecialArrow a, ProtoWriter b)
    {
        // Only the exact SpecialArrow type is accepted. An instance of a subclass is rejected by
        // ThrowUnexpectedSubtype, because this overload writes no subtype field.
        if (!object.ReferenceEquals(a.GetType(), typeof(SpecialArrow))) TypeModel.ThrowUnexpectedSubtype(typeof(SpecialArrow), a.GetType());
        int num = a.InternalType;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
        }
        num = a.Quantity;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
        }
        bool flag = a.Seen;
        if (flag) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
            ProtoWriter.WriteBoolean(flag, b);
        }
        // EndTick and Duration are 64-bit values written with WriteInt64. Their field numbers 1001
        // and 1002 give header keys of 8008 and 8016, each of which takes two varint bytes instead
        // of one.
        long num2 = a.EndTick;
        if (num2 != 0) {
            ProtoWriter.WriteFieldHeader(1001, WireType.Variant, b);
            ProtoWriter.WriteInt64(num2, b);
        }
        num2 = a.Duration;
        if (num2 != 0) {
            ProtoWriter.WriteFieldHeader(1002, WireType.Variant, b);
            ProtoWriter.WriteInt64(num2, b);
        }
    }

    /// <summary>
    /// Reads a SpecialArrow into a, or into a new instance when a is null. Fields present in the
    /// data overwrite earlier values, and absent fields leave a's current values alone, so passing
    /// a populated object merges into it rather than replacing it.
    /// </summary>
    private static SpecialArrow Read(SpecialArrow a, ProtoReader b)
    {
        int num;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. Every case moves the reader past its field's value so the next header can be read.
        while ((num = b.ReadFieldHeader()) > 0)
            switch (num) {
                case 1: {
                    // The instance is created only when the first field arrives and is registered
                    // with NoteObject before it is filled. The same guard repeats in every case
                    // because any field may come first.
                    if (a == null) {
                        SpecialArrow specialArrow = a = new SpecialArrow();
                        ProtoReader.NoteObject(specialArrow, b);
                    }
                    num = b.ReadInt32();
                    a.InternalType = num;
                    break;
                }
                case 2: {
                    if (a == null) {
                        SpecialArrow specialArrow = a = new SpecialArrow();
                        ProtoReader.NoteObject(specialArrow, b);
                    }
                    num = b.ReadInt32();
                    a.Quantity = num;
                    break;
                }
                case 3: {
                    if (a == null) {
                        SpecialArrow specialArrow = a = new SpecialArrow();
                        ProtoReader.NoteObject(specialArrow, b);
                    }
                    bool flag = b.ReadBoolean();
                    a.Seen = flag;
                    break;
                }
                case 1001: {
                    if (a == null) {
                        SpecialArrow specialArrow = a = new SpecialArrow();
                        ProtoReader.NoteObject(specialArrow, b);
                    }
                    long num2 = b.ReadInt64();
                    a.EndTick = num2;
                    break;
                }
                case 1002: {
                    if (a == null) {
                        SpecialArrow specialArrow = a = new SpecialArrow();
                        ProtoReader.NoteObject(specialArrow, b);
                    }
                    long num2 = b.ReadInt64();
                    a.Duration = num2;
                    break;
                }
                // Unknown field numbers are skipped, so data that carries fields this reader does
                // not handle still loads, and those fields are dropped.
                default: {
                    if (a == null) {
                        SpecialArrow specialArrow = a = new SpecialArrow();
                        ProtoReader.NoteObject(specialArrow, b);
                    }
                    b.SkipField();
                    break;
                }
            }
        // A message with no fields still yields a fresh SpecialArrow, so this method never returns
        // null.
        if (a == null) {
            SpecialArrow specialArrow = a = new SpecialArrow();
            ProtoReader.NoteObject(specialArrow, b);
        }
        return a;
    }

    /// <summary>
    /// Writes LevelReward's three amounts as fields 1–3 and its two internal type codes as fields
    /// 101 and 102, leaving out zeros. A reward of Gold 50, Premium 0 and XP 10 writes fields 1 and
    /// 3 only.
    /// </summary>
    private static void Write(LevelReward a, ProtoWriter b)
    {
        if (!object.ReferenceEquals(a.GetType(), typeof(LevelReward))) TypeModel.ThrowUnexpectedSubtype(typeof(LevelReward), a.GetType());
        int num = a.Gold;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
        }
        num = a.Premium;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
        }
        num = a.XP;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
        }
        // RewardTypeInternal and RewardSourceTypeInternal are written as raw ints with no range
        // check, unlike the CurrencyType fields of Item.
        num = a.RewardTypeInternal;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(101, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
        }
        num = a.RewardSourceTypeInternal;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(102, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
        }
    }

    /// <summary>
    /// Mirrors the LevelReward writer. A 0 on the wire is accepted and stored here, even though the
    /// writer never emits one.
    /// </summary>
    private static LevelReward Read(LevelReward a, ProtoReader b)
    {
        int num;
        while ((num = b.ReadFieldHeader()) > 0)
            switch (num) {
                case 1: {
                    if (a == null) {
                        LevelReward levelReward = a = new LevelReward();
                        ProtoReader.NoteObject(levelReward, b);
                    }
                    num = b.ReadInt32();
                    a.Gold = num;
                    break;
                }
                case 2: {
                    if (a == null) {
                        LevelReward levelReward = a = new LevelReward();
                        ProtoReader.NoteObject(levelReward, b);
                    }
                    num = b.ReadInt32();
                    a.Premium = num;
                    break;
                }
                case 3: {
                    if (a == null) {
                        LevelReward levelReward = a = new LevelReward();
                        ProtoReader.NoteObject(levelReward, b);
                    }
                    num = b.ReadInt32();
                    a.XP = num;
                    break;
                }
                case 101: {
                    if (a == null) {
                        LevelReward levelReward = a = new LevelReward();
                        ProtoReader.NoteObject(levelReward, b);
                    }
                    num = b.ReadInt32();
                    a.RewardTypeInternal = num;
                    break;
                }
                case 102: {
                    if (a == null) {
                        LevelReward levelReward = a = new LevelReward();
                        ProtoReader.NoteObject(levelReward, b);
                    }
                    num = b.ReadInt32();
                    a.RewardSourceTypeInternal = num;
                    break;
                }
                default: {
                    if (a == null) {
                        LevelReward levelReward = a = new LevelReward();
                        ProtoReader.NoteObject(levelReward, b);
                    }
                    b.SkipField();
                    break;
                }
            }
        if (a == null) {
            LevelReward levelReward = a = new LevelReward();
            ProtoReader.NoteObject(levelReward, b);
        }
        return a;
    }

    /// <summary>
    /// Writes an Item and treats RewardItem as the one permitted subtype. The subtype's own members
    /// go first as sub-message field 10, and the base Item fields follow in the outer message. A
    /// reader therefore meets field 10 before any base field and can create the RewardItem up
    /// front.
    /// </summary>
    private static void Write(Item a, ProtoWriter b)
    {
        RewardItem rewardItem = a as RewardItem;
        // A RewardItem takes this branch. Any other subclass of Item falls to the else branch and
        // is rejected by ThrowUnexpectedSubtype.
        if (a is RewardItem) {
            ProtoWriter.WriteFieldHeader(10, WireType.String, b);
            SubItemToken token = ProtoWriter.StartSubItem(null, b);
            Write(rewardItem, b);
            ProtoWriter.EndSubItem(token, b);
        } else if (!object.ReferenceEquals(a.GetType(), typeof(Item))) TypeModel.ThrowUnexpectedSubtype(typeof(Item), a.GetType());
        string iD = a.ID;
        if (iD != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, b);
            ProtoWriter.WriteString(iD, b);
        }
        // Name, Description and SpriteRef are each written as a length-delimited sub-message
        // through their own Write overload. A null reference is simply left out.
        LanguageKey name = a.Name;
        if (name != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, b);
            SubItemToken token = ProtoWriter.StartSubItem(name, b);
            Write(name, b);
            ProtoWriter.EndSubItem(token, b);
        }
        LanguageKey description = a.Description;
        if (description != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, b);
            SubItemToken token = ProtoWriter.StartSubItem(description, b);
            Write(description, b);
            ProtoWriter.EndSubItem(token, b);
        }
        RalroRoSpriteRef spriteRef = a.SpriteRef;
        if (spriteRef != null) {
            ProtoWriter.WriteFieldHeader(4, WireType.String, b);
            SubItemToken token = ProtoWriter.StartSubItem(spriteRef, b);
            // SpriteRef is written through the EditorFileReference overload, so its encoding is
            // whatever that base-type writer produces.
            Write((EditorFileReference)spriteRef, b);
            ProtoWriter.EndSubItem(token, b);
        }
        CurrencyType priceType = a.PriceType;
        if (priceType != 0) {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
            // Only CurrencyType values 0 to 14 are accepted. A PriceType of 15 or -1 makes
            // ThrowEnumException fail the write rather than store an out-of-range number. A value
            // of 0 never reaches this check because it is left out above.
            if (priceType >= 0 && (int)priceType <= 14) ProtoWriter.WriteInt32((int)priceType, b);
            else ProtoWriter.ThrowEnumException(b, priceType);
        }
        // Price and Reward are 32-bit floats written as Fixed32. The != 0 test also drops -0.0f,
        // while NaN compares unequal to 0 and is written.
        float price = a.Price;
        if (price != 0) {
            ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, b);
            ProtoWriter.WriteSingle(price, b);
        }
        CurrencyType rewardType = a.RewardType;
        if (rewardType != 0) {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, b);
            if (rewardType >= 0 && (int)rewardType <= 14) ProtoWriter.WriteInt32((int)rewardType, b);
            else ProtoWriter.ThrowEnumException(b, rewardType);
        }
        float reward = a.Reward;
        if (reward != 0) {
            ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, b);
            ProtoWriter.WriteSingle(reward, b);
        }
    }

    /// <summary>
    /// Reads an Item, or a RewardItem when field 10 is present. The returned reference can differ
    /// from the argument: when field 10 promotes a plain Item, a new RewardItem takes its place, so
    /// callers must use the return value.
    /// </summary>
    private static Item Read(Item a, ProtoReader b)
    {
        int num;
        while ((num = b.ReadFieldHeader()) > 0)
            switch (num) {
                case 1: {
                    if (a == null) {
                        Item item = a = new Item();
                        ProtoReader.NoteObject(item, b);
                    }
                    string text = b.ReadString();
                    // A null string from the reader leaves ID unchanged, while an empty string is
                    // stored.
                    if (text != null) a.ID = text;
                    break;
                }
                case 2: {
                    if (a == null) {
                        Item item = a = new Item();
                        ProtoReader.NoteObject(item, b);
                    }
                    // The current Name is passed into the nested Read so the sub-message's fields
                    // merge into the existing LanguageKey. The result is assigned back only when
                    // it is non-null.
                    LanguageKey name = a.Name;
                    ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(b);
                    LanguageKey languageKey = Read(name, b);
                    ProtoReader.EndSubItem(token, b);
                    LanguageKey languageKey2 = languageKey;
                    if (languageKey2 != null) a.Name = languageKey2;
                    break;
                }
                case 3: {
                    if (a == null) {
                        Item item = a = new Item();
                        ProtoReader.NoteObject(item, b);
                    }
                    LanguageKey description = a.Description;
                    ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(b);
                    LanguageKey languageKey = Read(description, b);
                    ProtoReader.EndSubItem(token, b);
                    LanguageKey languageKey3 = languageKey;
                    if (languageKey3 != null) a.Description = languageKey3;
                    break;
                }
                case 4: {
                    if (a == null) {
                        Item item = a = new Item();
                        ProtoReader.NoteObject(item, b);
                    }
                    RalroRoSpriteRef spriteRef = a.SpriteRef;
                    ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(b);
                    // The sprite reference is read through the EditorFileReference overload and
                    // then cast back. The cast throws InvalidCastException if that overload
                    // returns an object that is not a RalroRoSpriteRef.
                    RalroRoSpriteRef ralroRoSpriteRef = (RalroRoSpriteRef)Read((EditorFileReference)spriteRef, b);
                    ProtoReader.EndSubItem(token, b);
                    RalroRoSpriteRef ralroRoSpriteRef2 = ralroRoSpriteRef;
                    if (ralroRoSpriteRef2 != null) a.SpriteRef = ralroRoSpriteRef2;
                    break;
                }
                case 5: {
                    if (a == null) {
                        Item item = a = new Item();
                        ProtoReader.NoteObject(item, b);
                    }
                    num = b.ReadInt32();
                    // Wire values outside 0 to 14 go to ThrowEnumException, matching the range the
                    // writer checks. For example, a stored 3 becomes (CurrencyType)3.
                    CurrencyType priceType = default(CurrencyType);
                    if (num >= 0 && num <= 14) priceType = (CurrencyType)num;
                    else b.ThrowEnumException(typeof(CurrencyType), num);
                    a.PriceType = priceType;
                    break;
                }
                case 6: {
                    float num2;
                    if (a == null) {
                        Item item = a = new Item();
                        ProtoReader.NoteObject(item, b);
                    }
                    num2 = b.ReadSingle();
                    a.Price = num2;
                    break;
                }
                case 7: {
                    if (a == null) {
                        Item item = a = new Item();
                        ProtoReader.NoteObject(item, b);
                    }
                    num = b.ReadInt32();
                    CurrencyType rewardType = default(CurrencyType);
                    if (num >= 0 && num <= 14) rewardType = (CurrencyType)num;
                    else b.ThrowEnumException(typeof(CurrencyType), num);
                    a.RewardType = rewardType;
                    break;
                }
                case 8: {
                    float num2;
                    if (a == null) {
                        Item item = a = new Item();
                        ProtoReader.NoteObject(item, b);
                    }
                    num2 = b.ReadSingle();
                    a.Reward = num2;
                    break;
                }
                // Field 10 carries the RewardItem part. If an object already exists and is a plain
                // Item, a new RewardItem is registered and ProtoReader.Merge carries the existing
                // state into it, so base fields already read are kept. When a is null, the cast
                // below yields null and the nested Read creates the RewardItem itself.
                case 10: {
                    if (!object.ReferenceEquals(a, null) && !(a is RewardItem)) {
                        RewardItem merged = new RewardItem();
                        ProtoReader.NoteObject(merged, b);
                        a = (Item)ProtoReader.Merge(b, a, merged);
                    }
                    RewardItem rewardItem = (RewardItem)a;
                    ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(b);
                    RewardItem rewardItem2 = Read(rewardItem, b);
                    ProtoReader.EndSubItem(token, b);
                    rewardItem = rewardItem2;
                    // From here on a is the RewardItem, so any base-field cases that follow fill
                    // the subtype instance rather than a separate Item.
                    a = rewardItem;
                    break;
                }
                default: {
                    if (a == null) {
                        Item item = a = new Item();
                        ProtoReader.NoteObject(item, b);
                    }
                    b.SkipField();
                    break;
                }
            }
        // An empty message returns a plain Item, not a RewardItem, because only field 10 selects
        // the subtype.
        if (a == null) {
            Item item = a = new Item();
            ProtoReader.NoteObject(item, b);
        }
        return a;
    }

    /// <summary>
    /// Writes only the members RewardItem adds to Item. The Item writer calls it inside field 10
    /// and then writes the base fields itself.
    /// </summary>
    private static void Write(RewardItem a, ProtoWriter b)
    {
        if (!object.ReferenceEquals(a.GetType(), typeof(RewardItem))) TypeModel.ThrowUnexpectedSubtype(typeof(RewardItem), a.GetType());
        LanguageKey topText = a.TopText;
        if (topText != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, b);
            ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(topText, b);
            Write(topText, b);
            ProtoWriter.EndSubItem(token, b);
        }
        LanguageKey middleText = a.MiddleText;
        if (middleText != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, b);
            ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(middleText, b);
            Write(middleText, b);
            ProtoWriter.EndSubItem(token, b);
        }
        LanguageKey bottomText = a.BottomText;
        if (bottomText != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, b);
            ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(bottomText, b);
            Write(bottomText, b);
            ProtoWriter.EndSubItem(token, b);
        }
        // RewardBasedOnLevel, BaseAmount and AmountPerLevel are written only when they differ from
        // their defaults. A reward with BaseAmount 100 and AmountPerLevel 0 writes field 5 alone.
        bool rewardBasedOnLevel = a.RewardBasedOnLevel;
        if (rewardBasedOnLevel) {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
            ProtoWriter.WriteBoolean(rewardBasedOnLevel, b);
        }
        int baseAmount = a.BaseAmount;
        if (baseAmount != 0) {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
            ProtoWriter.WriteInt32(baseAmount, b);
        }
        int amountPerLevel = a.AmountPerLevel;
        if (amountPerLevel != 0) {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
            ProtoWriter.WriteInt32(amountPerLevel, b);
        }
    }

    /// <summary>
    /// Reads the RewardItem-specific fields inside the field-10 sub-message. The three text fields
    /// merge into existing LanguageKey objects in the same way as Item's Name.
    /// </summary>
    private static RewardItem Read(RewardItem a, ProtoReader b)
    {
        int num;
        while ((num = b.ReadFieldHeader()) > 0)
            switch (num) {
                case 1: {
                    if (a == null) {
                        RewardItem rewardItem = a = new RewardItem();
                        ProtoReader.NoteObject(rewardItem, b);
                    }
                    LanguageKey topText = a.TopText;
                    ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(b);
                    LanguageKey languageKey = Read(topText, b);
                    ProtoReader.EndSubItem(token, b);
                    LanguageKey languageKey2 = languageKey;
                    if (languageKey2 != null) a.TopText = languageKey2;
                    break;
                }
                case 2: {
                    if (a == null) {
                        RewardItem rewardItem = a = new RewardItem();
                        ProtoReader.NoteObject(rewardItem, b);
                    }
                    LanguageKey middleText = a.MiddleText;
                    ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(b);
                    LanguageKey languageKey = Read(middleText, b);
                    ProtoReader.EndSubItem(token, b);
                    LanguageKey languageKey2 = languageKey;
                    if (languageKey2 != null) a.MiddleText = languageKey2;
                    break;
                }
                case 3: {
                    if (a == null) {
                        RewardItem rewardItem = a = new RewardItem();
                        ProtoReader.NoteObject(rewardItem, b);
                    }
                    LanguageKey bottomText = a.BottomText;
                    ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(b);
                    LanguageKey languageKey = Read(bottomText, b);
                    ProtoReader.EndSubItem(token, b);
                    LanguageKey languageKey2 = languageKey;
                    if (languageKey2 != null) a.BottomText = languageKey2;
                    break;
                }
                case 4: {
                    bool rewardBasedOnLevel;
                    if (a == null) {
                        RewardItem rewardItem = a = new RewardItem();
                        ProtoReader.NoteObject(rewardItem, b);
                    }
                    rewardBasedOnLevel = b.ReadBoolean();
                    a.RewardBasedOnLevel = rewardBasedOnLevel;
                    break;
                }
                case 5: {
                    int baseAmount;
                    if (a == null) {
                        RewardItem rewardItem = a = new RewardItem();
                        ProtoReader.NoteObject(rewardItem, b);
                    }
                    baseAmount = b.ReadInt32();
                    a.BaseAmount = baseAmount;
                    break;
                }
                case 6: {
                    int amountPerLevel;
                    if (a == null) {
                        RewardItem rewardItem = a = new RewardItem();
                        ProtoReader.NoteObject(rewardItem, b);
                    }
                    amountPerLevel = b.ReadInt32();
                    a.AmountPerLevel = amountPerLevel;
                    break;
                }
                default: {
                    if (a == null) {
                        RewardItem rewardItem = a = new RewardItem();
                        ProtoReader.NoteObject(rewardItem, b);
                    }
                    b.SkipField();
                    break;
                }
            }
        if (a == null) {
            RewardItem rewardItem = a = new RewardItem();
            ProtoReader.NoteObject(rewardItem, b);
        }
        return a;
    }

    /// <summary>
    /// Writes a CompletedLevel: StarCount as field 1, then each LevelStat as its own field-2
    /// sub-message with one header per element, written through the BaseStat overload.
    /// </summary>
    private static void Write(CompletedLevel a, ProtoWriter b)
    {
        if (!object.ReferenceEquals(a.GetType(), typeof(CompletedLevel))) TypeModel.ThrowUnexpectedSubtype(typeof(CompletedLevel), a.GetType());
        int starCount = a.StarCount;
        if (starCount != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(starCount, b);
        }
        List<LevelStat> levelStats = a.LevelStats;
        if (levelStats != null) {
            List<LevelStat> list = levelStats;
            // An empty list writes nothing, just as a null list does, so the output does not tell
            // the two apart.
            foreach (LevelStat item in list) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(item, b);
                Write((BaseStat)item, b);
                ProtoWriter.EndSubItem(token, b);
            }
        }
    }

    /// <summary>
    /// Reads a CompletedLevel. Repeated field-2 entries are appended to the existing LevelStats
    /// list rather than replacing it.
    /// </summary>
    private static CompletedLevel Read(CompletedLevel a, ProtoReader b)
    {
        int num;
        while ((num = b.ReadFieldHeader()) > 0)
            switch (num) {
                case 1: {
                    int starCount;
                    if (a == null) {
                        CompletedLevel completedLevel = a = new CompletedLevel();
                        ProtoReader.NoteObject(completedLevel, b);
                    }
                    starCount = b.ReadInt32();
                    a.StarCount = starCount;
                    break;
                }
                case 2: {
                    if (a == null) {
                        CompletedLevel completedLevel = a = new CompletedLevel();
                        ProtoReader.NoteObject(completedLevel, b);
                    }
                    List<LevelStat> levelStats = a.LevelStats;
                    List<LevelStat> list = levelStats;
                    // When the object has no list yet, a new one is created. The comparison below
                    // detects this and assigns it, while an existing list is filled in place.
                    if ((object)levelStats == null) {
                        levelStats = new List<LevelStat>();
                    }
                    // The do/while reads consecutive field-2 entries in one pass.
                    // TryReadFieldHeader consumes the next header only if it has the same number,
                    // so three adjacent stats take three iterations without going back to the
                    // outer switch.
                    num = b.FieldNumber; do {
                        List<LevelStat> obj = levelStats;
                        ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(b);
                        // Each element is read through the BaseStat overload starting from null,
                        // then cast to LevelStat. The cast throws if the data decodes to a
                        // different BaseStat type.
                        LevelStat levelStat = (LevelStat)Read((BaseStat)null, b);
                        ProtoReader.EndSubItem(token, b);
                        obj.Add(levelStat);
                    } while (b.TryReadFieldHeader(num));
                    // list becomes null when levelStats is still the original list, which is
                    // already attached to a, and becomes the new list otherwise. For example, a
                    // null LevelStats followed by two entries read assigns a new two-element list.
                    list = ((object)list == (object)levelStats) ? null : levelStats;
                    if (list != null) {
                        a.LevelStats = list;
                    }
                    break;
                }
                default: {
                    if (a == null) {
                        CompletedLevel completedLevel = a = new CompletedLevel();
                        ProtoReader.NoteObject(completedLevel, b);
                    }
                    b.SkipField();
                    break;
                }
            }
        if (a == null) {
            CompletedLevel completedLevel = a = new CompletedLevel();
            ProtoReader.NoteObject(completedLevel, b);
        }
        return a;
    }

    /// <summary>
    /// Writes a DailyMission: Day as 64-bit field 1 and each Mission as a field-2 sub-message. Null
    /// entries in the Missions array are skipped, so [m1, null, m2] writes two sub-messages.
    /// </summary>
    private static void Write(DailyMission a, ProtoWriter b)
    {
        if (!object.ReferenceEquals(a.GetType(), typeof(DailyMission))) TypeModel.ThrowUnexpectedSubtype(typeof(DailyMission), a.GetType());
        long day = a.Day;
        if (day != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt64(day, b);
        }
        Mission[] missions = a.Missions;
        if (missions != null) {
            Mission[] array = missions;
            foreach (Mission mission in array)
                if (mission != null) {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                    ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(mission, b);
                    Write(mission, b);
                    ProtoWriter.EndSubItem(token, b);
                }
        }
    }
    #endregion
}
