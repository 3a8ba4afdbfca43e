/*
 * Reads and writes a fixed set of settings and reference classes in the protocol buffer wire
 * format, through the ProtoBuf library's writer and reader. Each supported class has a Write
 * overload and a Read overload that use the same field numbers, so bytes from Write are turned
 * back into an equal object by Read. The knownTypes table gives every supported type an integer
 * key. The reference classes form a chain of subtypes: the base Write places the derived part in a
 * nested sub-item ahead of its own fields. The matching Read rebuilds the object as the derived
 * type when that sub-item appears.
 */
using ProtoBuf;

#pragma warning disable 612, 628
#pragma warning disable 414

public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Maps each supported type to an integer key; the numbers run from 6 to 51. Some keys repeat:
    /// 12, 19, 29 and 38 each belong to several types, so a lookup for any of those types yields
    /// the same key. The 52 passed to the constructor is only the starting capacity and does not
    /// limit the entries. Adding a type means adding a row here as well as its Write and Read
    /// overloads.
    /// </summary>
    static readonly System.Collections.Generic.Dictionary<System.Type, int> knownTypes = new System.Collections.Generic.Dictionary<System.Type, int>(52)
    {
        {typeof(RalroRoBaseRef), 12},
        {typeof(RalroRoSpriteRef), 12},
        {typeof(GameCenterLeaderboardEntry), 19},
        {typeof(RewardItem), 29},
        {typeof(LevelStat), 38},
        {typeof(SpeedUpStat), 38},
        {typeof(AdTapsyProxySettings), 6},
        {typeof(CombreProxySettings), 7},
        {typeof(ChartboostProxySettings), 8},
        {typeof(GoogleAnalyticsProxySettings), 9},
        {typeof(IQUProxySettings), 10},
        {typeof(ParseProxySettings), 11},
        {typeof(EditorFileReference), 12},
        {typeof(IAPStoreProduct), 13},
        {typeof(IAPStoreProxySettings), 14},
        {typeof(RalroRoBundleObject), 15},
        {typeof(CrashLogProxySettings), 16},
        {typeof(FacebookProxySettings), 17},
        {typeof(GameCenterProxySettings), 18},
        {typeof(PlatformDependentEntry), 19},
        {typeof(LanguageKey), 20},
        {typeof(WebSocketEntry), 21},
        {typeof(WebSocketProxySettings), 22},
        {typeof(RalroRo.ComponentSettings), 23},
        {typeof(TestFairyProxySettings), 24},
        {typeof(RateHelper), 25},
        {typeof(Bow), 26},
        {typeof(SpecialArrow), 27},
        {typeof(LevelReward), 28},
        {typeof(Item), 29},
        {typeof(CompletedLevel), 30},
        {typeof(DailyMission), 31},
        {typeof(Mission), 32},
        {typeof(ArrowStat), 33},
        {typeof(SpecialAbilityStat), 34},
        {typeof(RefillStat), 35},
        {typeof(ArrowItemStat), 36},
        {typeof(Session), 37},
        {typeof(BaseStat), 38},
        {typeof(TinyData), 39},
        {typeof(TinySettings), 40},
        {typeof(UnityEngine.Vector2), 41},
        {typeof(UnityEngine.Vector3), 42},
        {typeof(UnityEngine.Vector4), 43},
        {typeof(UnityEngine.Quaternion), 44},
        {typeof(UnityEngine.Rect), 45},
        {typeof(UnityEngine.Color), 46},
        {typeof(IAPStoreEntryProductType), 47},
        {typeof(AndroidPlatformEnum), 48},
        {typeof(CurrencyType), 49},
        {typeof(System.Collections.Generic.KeyValuePair<int, int>), 50},
        {typeof(TinySettings.ChestRestrictionTypeEnum), 51},
    };
    /// <summary>
    /// Writes four fields: 1 and 2 are booleans that are always written, even when false, and 3 and
    /// 4 are strings that are written only when non-null. The Read overload below reads the same
    /// numbers, so a field number must change in both methods at once. obj must not be null,
    /// because GetType on null throws before anything is written.
    /// </summary>
    static void Write(global::AdTapsyProxySettings obj, ProtoBuf.ProtoWriter writer)
    {
        var typedObj = obj;
        // The comparison is on the exact runtime type, so an object of any subclass is rejected.
        // This keeps data belonging to a subclass, which this method cannot write, from being
        // dropped without notice.
        if (obj.GetType() != typeof(global::AdTapsyProxySettings)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::AdTapsyProxySettings), obj.GetType());
        bool isEnabled = typedObj.IsEnabled;
        // Booleans use the Variant wire type, which encodes as one varint byte of 0 or 1. Writing
        // them even when false means a reader always sees both fields in this message.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(isEnabled, writer);
        bool AllowedInEditor = typedObj.AllowedInEditor;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(AllowedInEditor, writer);
        string AndroidAppId = typedObj.AndroidAppId;
        // A null string is left out entirely. On reading, a missing field 3 leaves AndroidAppId as
        // the target object already holds it, so null round-trips as whatever the constructor or
        // the passed-in object sets.
        if (AndroidAppId != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(AndroidAppId, writer);
        }
        string iOSAppId = typedObj.iOSAppId;
        if (iOSAppId != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(iOSAppId, writer);
        }
    }
    /// <summary>
    /// value is either an existing object to merge the incoming fields into, or null, in which case
    /// an object is created when the first field arrives. Each case handles one field number and
    /// writes straight into value. The method never returns null.
    /// </summary>
    static global::AdTapsyProxySettings Read(global::AdTapsyProxySettings value, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the message or sub-item, which ends the loop;
        // each positive result is the number of the next field.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber)
            {
                case 1: {
                    // Creating the object only when the first field arrives lets a caller-supplied
                    // instance be filled in place. NoteObject registers a newly created instance
                    // with the reader as soon as it exists.
                    if (value == null)
                    {
                        var tmp = new global::AdTapsyProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    // The value is taken as read, so a false in the stream overwrites a true
                    // already on a passed-in object.
                    bool newValue = reader.ReadBoolean();
                    value.IsEnabled = newValue;
                    break;
                }
                case 2: {
                    if (value == null)
                    {
                        var tmp = new global::AdTapsyProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    bool newAllowedInEditor = reader.ReadBoolean();
                    value.AllowedInEditor = newAllowedInEditor;
                    break;
                }
                case 3: {
                    if (value == null)
                    {
                        var tmp = new global::AdTapsyProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    string newAndroidAppId = reader.ReadString();
                    // Only a non-null result overwrites the property, so an existing AndroidAppId
                    // on a passed-in object is kept unless the stream supplies a string.
                    if (newAndroidAppId != null)
                        value.AndroidAppId = newAndroidAppId;
                    break;
                }
                case 4: {
                    if (value == null)
                    {
                        var tmp = new global::AdTapsyProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    string newiOSAppId = reader.ReadString();
                    if (newiOSAppId != null)
                        value.iOSAppId = newiOSAppId;
                    break;
                }
                // Unknown field numbers are skipped with SkipField rather than failing, so input
                // that carries extra fields still loads; the known fields around them are read as
                // usual.
                default: {
                    if (value == null)
                    {
                        var tmp = new global::AdTapsyProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    reader.SkipField();
                    break;
                }
            }
        // An empty message has no field headers, so the loop never runs and value can still be
        // null here. A fresh default instance is returned in that case, so callers always get an
        // object.
        if (value == null)
        {
            var tmp = new global::AdTapsyProxySettings();
            ProtoBuf.ProtoReader.NoteObject(tmp, reader);
            value = tmp;
        }
        return value;
    }

    /// <summary>
    /// Uses the same layout as the first settings type for fields 1 to 4 (two booleans that are
    /// always written, two strings written only when non-null), plus a Debug flag in field 5.
    /// </summary>
    static void Write(global::CombreProxySettings obj, ProtoBuf.ProtoWriter writer)
    {
        var typedObj = obj;
        if (obj.GetType() != typeof(global::CombreProxySettings)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::CombreProxySettings), obj.GetType());
        bool isEnabled = typedObj.IsEnabled;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(isEnabled, writer);
        bool AllowedInEditor = typedObj.AllowedInEditor;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(AllowedInEditor, writer);
        string ApiKey = typedObj.ApiKey;
        if (ApiKey != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(ApiKey, writer);
        }
        string SecretKey = typedObj.SecretKey;
        if (SecretKey != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(SecretKey, writer);
        }
        bool Debug = typedObj.Debug;
        // Debug is written only when true. For example, with Debug false, field 5 is left out and
        // Read never touches the property, so the result keeps the constructor's value for Debug
        // rather than an explicit false.
        if (Debug)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(Debug, writer);
        }
    }
    /// <summary>
    /// Mirrors the Write overload above: cases 1 to 5 fill IsEnabled, AllowedInEditor, ApiKey,
    /// SecretKey and Debug, and any other field number is skipped.
    /// </summary>
    static global::CombreProxySettings Read(global::CombreProxySettings value, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber)
            {
                case 1: {
                    if (value == null)
                    {
                        var tmp = new global::CombreProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    bool newValue = reader.ReadBoolean();
                    value.IsEnabled = newValue;
                    break;
                }
                case 2: {
                    if (value == null)
                    {
                        var tmp = new global::CombreProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    bool newAllowedInEditor = reader.ReadBoolean();
                    value.AllowedInEditor = newAllowedInEditor;
                    break;
                }
                case 3: {
                    if (value == null)
                    {
                        var tmp = new global::CombreProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    string newApiKey = reader.ReadString();
                    if (newApiKey != null)
                        value.ApiKey = newApiKey;
                    break;
                }
                case 4: {
                    if (value == null)
                    {
                        var tmp = new global::CombreProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    string newSecretKey = reader.ReadString();
                    if (newSecretKey != null)
                        value.SecretKey = newSecretKey;
                    break;
                }
                case 5: {
                    if (value == null)
                    {
                        var tmp = new global::CombreProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    // Field 5 appears only when Debug was true at write time; it is still assigned
                    // as read, so a stream holding an explicit false would clear it.
                    bool newDebug = reader.ReadBoolean();
                    value.Debug = newDebug;
                    break;
                }
                default: {
                    if (value == null)
                    {
                        var tmp = new global::CombreProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    reader.SkipField();
                    break;
                }
            }
        if (value == null)
        {
            var tmp = new global::CombreProxySettings();
            ProtoBuf.ProtoReader.NoteObject(tmp, reader);
            value = tmp;
        }
        return value;
    }

    /// <summary>
    /// Writes only the two boolean fields 1 and 2, both always written. Every message from this
    /// method therefore carries exactly two headers and is never empty.
    /// </summary>
    static void Write(global::ChartboostProxySettings obj, ProtoBuf.ProtoWriter writer)
    {
        var typedObj = obj;
        if (obj.GetType() != typeof(global::ChartboostProxySettings)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ChartboostProxySettings), obj.GetType());
        bool isEnabled = typedObj.IsEnabled;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(isEnabled, writer);
        bool AllowedInEditor = typedObj.AllowedInEditor;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(AllowedInEditor, writer);
    }
    /// <summary>
    /// Reads fields 1 and 2 into IsEnabled and AllowedInEditor and skips all others. A zero-length
    /// message still yields a new instance through the check after the loop.
    /// </summary>
    static global::ChartboostProxySettings Read(global::ChartboostProxySettings value, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber)
            {
                case 1: {
                    if (value == null)
                    {
                        var tmp = new global::ChartboostProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    bool newValue = reader.ReadBoolean();
                    value.IsEnabled = newValue;
                    break;
                }
                case 2: {
                    if (value == null)
                    {
                        var tmp = new global::ChartboostProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    bool newAllowedInEditor = reader.ReadBoolean();
                    value.AllowedInEditor = newAllowedInEditor;
                    break;
                }
                default: {
                    if (value == null)
                    {
                        var tmp = new global::ChartboostProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    reader.SkipField();
                    break;
                }
            }
        if (value == null)
        {
            var tmp = new global::ChartboostProxySettings();
            ProtoBuf.ProtoReader.NoteObject(tmp, reader);
            value = tmp;
        }
        return value;
    }

    /// <summary>
    /// Writes the two boolean fields 1 and 2, then three optional strings: TrackingID as 3, AppName
    /// as 4 and AppVersion as 5, each left out when null.
    /// </summary>
    static void Write(global::GoogleAnalyticsProxySettings obj, ProtoBuf.ProtoWriter writer)
    {
        var typedObj = obj;
        if (obj.GetType() != typeof(global::GoogleAnalyticsProxySettings)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::GoogleAnalyticsProxySettings), obj.GetType());
        bool isEnabled = typedObj.IsEnabled;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(isEnabled, writer);
        bool AllowedInEditor = typedObj.AllowedInEditor;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(AllowedInEditor, writer);
        string TrackingID = typedObj.TrackingID;
        if (TrackingID != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(TrackingID, writer);
        }
        string AppName = typedObj.AppName;
        if (AppName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(AppName, writer);
        }
        string AppVersion = typedObj.AppVersion;
        if (AppVersion != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(AppVersion, writer);
        }
    }
    /// <summary>
    /// Cases 3 to 5 match the string fields of the Write overload above. A string missing from the
    /// stream leaves the target's current value in place rather than setting it to null.
    /// </summary>
    static global::GoogleAnalyticsProxySettings Read(global::GoogleAnalyticsProxySettings value, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber)
            {
                case 1: {
                    if (value == null)
                    {
                        var tmp = new global::GoogleAnalyticsProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    bool newValue = reader.ReadBoolean();
                    value.IsEnabled = newValue;
                    break;
                }
                case 2: {
                    if (value == null)
                    {
                        var tmp = new global::GoogleAnalyticsProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    bool newAllowedInEditor = reader.ReadBoolean();
                    value.AllowedInEditor = newAllowedInEditor;
                    break;
                }
                case 3: {
                    if (value == null)
                    {
                        var tmp = new global::GoogleAnalyticsProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    string newTrackingID = reader.ReadString();
                    if (newTrackingID != null)
                        value.TrackingID = newTrackingID;
                    break;
                }
                case 4: {
                    if (value == null)
                    {
                        var tmp = new global::GoogleAnalyticsProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    string newAppName = reader.ReadString();
                    if (newAppName != null)
                        value.AppName = newAppName;
                    break;
                }
                case 5: {
                    if (value == null)
                    {
                        var tmp = new global::GoogleAnalyticsProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    string newAppVersion = reader.ReadString();
                    // The same null check as the other string fields: only a value actually read
                    // replaces AppVersion.
                    if (newAppVersion != null)
                        value.AppVersion = newAppVersion;
                    break;
                }
                default: {
                    if (value == null)
                    {
                        var tmp = new global::GoogleAnalyticsProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    reader.SkipField();
                    break;
                }
            }
        if (value == null)
        {
            var tmp = new global::GoogleAnalyticsProxySettings();
            ProtoBuf.ProtoReader.NoteObject(tmp, reader);
            value = tmp;
        }
        return value;
    }

    /// <summary>
    /// The field layout matches the other API-key settings type: booleans 1 and 2 always, strings 3
    /// and 4 when non-null, and a flag in field 5 written only when true.
    /// </summary>
    static void Write(global::IQUProxySettings obj, ProtoBuf.ProtoWriter writer)
    {
        var typedObj = obj;
        if (obj.GetType() != typeof(global::IQUProxySettings)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::IQUProxySettings), obj.GetType());
        bool isEnabled = typedObj.IsEnabled;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(isEnabled, writer);
        bool AllowedInEditor = typedObj.AllowedInEditor;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(AllowedInEditor, writer);
        string ApiKey = typedObj.ApiKey;
        if (ApiKey != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(ApiKey, writer);
        }
        string ApiSecret = typedObj.ApiSecret;
        if (ApiSecret != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(ApiSecret, writer);
        }
        // As with the Debug flag earlier, a false Payable produces no field 5, and reading leaves
        // the property at the value the target object already had.
        bool Payable = typedObj.Payable;
        if (Payable)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(Payable, writer);
        }
    }
    /// <summary>
    /// Reads fields 1 to 5 back into the same properties the Write overload took them from,
    /// creating the instance when the first field arrives if none was passed in.
    /// </summary>
    static global::IQUProxySettings Read(global::IQUProxySettings value, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber)
            {
                case 1: {
                    if (value == null)
                    {
                        var tmp = new global::IQUProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    bool newValue = reader.ReadBoolean();
                    value.IsEnabled = newValue;
                    break;
                }
                case 2: {
                    if (value == null)
                    {
                        var tmp = new global::IQUProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    bool newAllowedInEditor = reader.ReadBoolean();
                    value.AllowedInEditor = newAllowedInEditor;
                    break;
                }
                case 3: {
                    if (value == null)
                    {
                        var tmp = new global::IQUProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    string newApiKey = reader.ReadString();
                    if (newApiKey != null)
                        value.ApiKey = newApiKey;
                    break;
                }
                case 4: {
                    if (value == null)
                    {
                        var tmp = new global::IQUProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    string newApiSecret = reader.ReadString();
                    if (newApiSecret != null)
                        value.ApiSecret = newApiSecret;
                    break;
                }
                case 5: {
                    if (value == null)
                    {
                        var tmp = new global::IQUProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    bool newPayable = reader.ReadBoolean();
                    value.Payable = newPayable;
                    break;
                }
                default: {
                    if (value == null)
                    {
                        var tmp = new global::IQUProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    reader.SkipField();
                    break;
                }
            }
        if (value == null)
        {
            var tmp = new global::IQUProxySettings();
            ProtoBuf.ProtoReader.NoteObject(tmp, reader);
            value = tmp;
        }
        return value;
    }

    /// <summary>
    /// Writes booleans 1 and 2 always, and ApplicationID as field 3 and DotNetKey as field 4 only
    /// when they are non-null.
    /// </summary>
    static void Write(global::ParseProxySettings obj, ProtoBuf.ProtoWriter writer)
    {
        var typedObj = obj;
        if (obj.GetType() != typeof(global::ParseProxySettings)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ParseProxySettings), obj.GetType());
        bool isEnabled = typedObj.IsEnabled;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(isEnabled, writer);
        bool AllowedInEditor = typedObj.AllowedInEditor;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(AllowedInEditor, writer);
        string ApplicationID = typedObj.ApplicationID;
        if (ApplicationID != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(ApplicationID, writer);
        }
        string DotNetKey = typedObj.DotNetKey;
        if (DotNetKey != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(DotNetKey, writer);
        }
    }
    /// <summary>
    /// Mirrors the Write overload above for fields 1 to 4; any other number is skipped, and an
    /// empty message yields a default instance.
    /// </summary>
    static global::ParseProxySettings Read(global::ParseProxySettings value, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber)
            {
                case 1: {
                    if (value == null)
                    {
                        var tmp = new global::ParseProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    bool newValue = reader.ReadBoolean();
                    value.IsEnabled = newValue;
                    break;
                }
                case 2: {
                    if (value == null)
                    {
                        var tmp = new global::ParseProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    bool newAllowedInEditor = reader.ReadBoolean();
                    value.AllowedInEditor = newAllowedInEditor;
                    break;
                }
                case 3: {
                    if (value == null)
                    {
                        var tmp = new global::ParseProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    string newApplicationID = reader.ReadString();
                    if (newApplicationID != null)
                        value.ApplicationID = newApplicationID;
                    break;
                }
                case 4: {
                    if (value == null)
                    {
                        var tmp = new global::ParseProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    string newDotNetKey = reader.ReadString();
                    if (newDotNetKey != null)
                        value.DotNetKey = newDotNetKey;
                    break;
                }
                default: {
                    if (value == null)
                    {
                        var tmp = new global::ParseProxySettings();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    reader.SkipField();
                    break;
                }
            }
        if (value == null)
        {
            var tmp = new global::ParseProxySettings();
            ProtoBuf.ProtoReader.NoteObject(tmp, reader);
            value = tmp;
        }
        return value;
    }

    /// <summary>
    /// Handles the base of the reference chain. When obj is a RalroRoBaseRef or one of its
    /// subtypes, the derived part goes into field 10 as a nested sub-item before the base fields 1
    /// to 4. Putting it first lets Read pick the derived type before any base field arrives.
    /// Objects of any other subclass are rejected.
    /// </summary>
    static void Write(global::EditorFileReference obj, ProtoBuf.ProtoWriter writer)
    {
        // The cast and the type test agree: subBase is non-null exactly when the branch below
        // runs.
        var subBase = obj as global::RalroRoBaseRef;
        if (obj is global::RalroRoBaseRef)
        {
            // Field 10 uses the String wire type, meaning length-prefixed. The nested message is
            // framed by its byte length, so the reader can step into it and out again.
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
            // StartSubItem and EndSubItem must be paired on the same token; the length prefix of
            // field 10 is settled when the token is closed.
            var token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            // Overload resolution sends this to the RalroRoBaseRef Write method, which itself
            // nests a RalroRoSpriteRef part one level deeper in the same way.
            Write(subBase, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj.GetType() != typeof(global::EditorFileReference)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::EditorFileReference), obj.GetType());
        string Name = obj.Name;
        if (Name != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(Name, writer);
        }
        string Path = obj.Path;
        if (Path != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(Path, writer);
        }
        string GUID = obj.GUID;
        if (GUID != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(GUID, writer);
        }
        int LocalIdentifier = obj.LocalIdentifier;
        // A LocalIdentifier of 0 is not written. Read then leaves the property as the target
        // object holds it, so 0 round-trips only if that is the object's default.
        if (LocalIdentifier != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(LocalIdentifier, writer);
        }
    }
    /// <summary>
    /// Reads the base fields 1 to 4 directly. Field 10 carries the derived part and can change
    /// which object value refers to, so the instance returned may be a RalroRoBaseRef rather than
    /// the object passed in.
    /// </summary>
    static global::EditorFileReference Read(global::EditorFileReference value, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber)
            {
                case 1: {
                    if (value == null)
                    {
                        var tmp = new global::EditorFileReference();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    string newName = reader.ReadString();
                    if (newName != null)
                        value.Name = newName;
                    break;
                }
                case 2: {
                    if (value == null)
                    {
                        var tmp = new global::EditorFileReference();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    string newPath = reader.ReadString();
                    if (newPath != null)
                        value.Path = newPath;
                    break;
                }
                case 3: {
                    if (value == null)
                    {
                        var tmp = new global::EditorFileReference();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    string newGUID = reader.ReadString();
                    if (newGUID != null)
                        value.GUID = newGUID;
                    break;
                }
                case 4: {
                    if (value == null)
                    {
                        var tmp = new global::EditorFileReference();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    // Read as a plain Int32 varint, matching WriteInt32 in the Write overload.
                    int newLocalIdentifier = reader.ReadInt32();
                    value.LocalIdentifier = newLocalIdentifier;
                    break;
                }
                case 10: {
                    // This is needed when value already exists as a plain EditorFileReference,
                    // either passed in by the caller or created by an earlier base field. For
                    // example, if field 1 arrives before field 10, value is a base instance
                    // holding Name. A RalroRoBaseRef is then created and Merge carries the data
                    // read so far onto it, so Name is kept.
                    if (value != null && !(value is global::RalroRoBaseRef))
                    {
                        var derived = new global::RalroRoBaseRef();
                        ProtoBuf.ProtoReader.NoteObject(derived, reader);
                        value = (global::EditorFileReference)ProtoBuf.ProtoReader.Merge(reader, value, derived);
                    }
                    // If value is still null here (field 10 came first), null is passed to the
                    // nested Read and its result becomes the object. In any other case the branch
                    // above has made value a RalroRoBaseRef, so the cast holds.
                    var subValue = (global::RalroRoBaseRef)value;
                    var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    subValue = Read(subValue, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    // From here on, value is the derived instance, so later base fields such as
                    // Name are set on the object that is finally returned.
                    value = subValue;
                    break;
                }
                default: {
                    if (value == null)
                    {
                        var tmp = new global::EditorFileReference();
                        ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        value = tmp;
                    }
                    reader.SkipField();
                    break;
                }
            }
        if (value == null)
        {
            var tmp = new global::EditorFileReference();
            ProtoBuf.ProtoReader.NoteObject(tmp, reader);
            value = tmp;
        }
        return value;
    }

    /// <summary>
    /// Works like the EditorFileReference Write one level down. A RalroRoSpriteRef part goes into
    /// field 2 as a nested sub-item first, then ResolverGUID is written as field 1. Runtime types
    /// other than these two are rejected.
    /// </summary>
    static void Write(global::RalroRoBaseRef obj, ProtoBuf.ProtoWriter writer)
    {
        var subBase = obj as global::RalroRoSpriteRef;
        if (obj is global::RalroRoSpriteRef)
        {
            // Field numbers count only within their own message. This field 2 sits inside the
            // field 10 sub-item and so does not collide with the Path field 2 of the outer
            // EditorFileReference message.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            var token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(subBase, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj.GetType() != typeof(global::RalroRoBaseRef)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RalroRoBaseRef), obj.GetType());
        // ResolverGUID is field 1 of this nested message and is left out when null, so a
        // RalroRoBaseRef with no GUID and no sprite part produces an empty sub-item.
        string ResolverGUID = obj.ResolverGUID;
        if (ResolverGUID != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(ResolverGUID, writer);
        }
    }
}
