/*
 * Reads and writes protobuf wire data for several settings and save-state types, with one static
 * Write and one Read overload per type, chosen by the static type of the first argument. Each Read
 * loops over field headers until its message or sub-message ends, creates its object lazily on the
 * first field and registers it with the reader, assigns the field numbers it knows and skips the
 * rest. Each Write first checks the exact runtime type, then emits fields in ascending number,
 * mostly leaving out null strings, false booleans and zero integers. Lists travel as repeated
 * length-delimited sub-messages, and the PlatformDependentEntry overloads carry the
 * GameCenterLeaderboardEntry subtype inside field 10.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class ProtoSerializer : TypeModel
{
    /// <summary>
    /// Fills settings from the current message, or builds a new one when settings is null. Passing
    /// an existing object merges into it: only fields present on the wire are assigned, and field
    /// 11 appends to the leaderboard list the object already holds instead of replacing it.
    /// </summary>
    private static GameCenterProxySettings Read(GameCenterProxySettings settings, ProtoReader reader)
    {
        // Declared outside the loop and the switch, and assigned only for a recognised enum value,
        // because any other value throws before the property is set.
        AndroidPlatformEnum platform = default(AndroidPlatformEnum);
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            // The object is created only once a field is actually present, so an empty message
            // skips this and is handled by the creation after the loop.
            if (settings == null)
            {
                settings = new GameCenterProxySettings();
                ProtoReader.NoteObject(settings, reader);
            }

            string text;
            switch (field)
            {
                case 1:
                    ((ProxySettingsBase<GameCenterProxySettings>)settings).IsEnabled = reader.ReadBoolean();
                    break;
                case 2:
                    ((ProxySettingsBase<GameCenterProxySettings>)settings).AllowedInEditor = reader.ReadBoolean();
                    break;
                case 3:
                    settings.MockEditorAuthenticate = reader.ReadBoolean();
                    break;
                case 4:
                    text = reader.ReadString();
                    // Only a non-null string overwrites the property, so an existing value stays
                    // when the reader yields null.
                    if (text != null)
                    {
                        settings.EditorUserName = text;
                    }
                    break;
                case 5:
                    text = reader.ReadString();
                    if (text != null)
                    {
                        settings.EditorUserID = text;
                    }
                    break;
                case 6:
                    settings.EditorUnderage = reader.ReadBoolean();
                    break;
                case 7:
                    settings.AutoSignIn = reader.ReadBoolean();
                    break;
                case 8:
                    text = reader.ReadString();
                    if (text != null)
                    {
                        settings.GooglePlayId = text;
                    }
                    break;
                case 9:
                    text = reader.ReadString();
                    if (text != null)
                    {
                        settings.AmazonId = text;
                    }
                    break;
                case 10:
                {
                    // The enum travels as its numeric wire value. For example, 0 becomes Google
                    // and 1 becomes Amazon, while 2 makes ThrowEnumException raise an error, so
                    // the property is never set to an unmapped value.
                    int number = reader.ReadInt32();
                    switch (number)
                    {
                        case 0:
                            platform = AndroidPlatformEnum.Google;
                            break;
                        case 1:
                            platform = AndroidPlatformEnum.Amazon;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(AndroidPlatformEnum), number);
                            break;
                    }
                    settings.AndroidPlatform = platform;
                    break;
                }
                case 11:
                {
                    // Reuses the list already on the object if there is one, so reading into an
                    // existing settings object adds entries after the ones it holds.
                    List<GameCenterLeaderboardEntry> existing = settings.LeaderboardEntries;
                    List<GameCenterLeaderboardEntry> entries = existing ?? new List<GameCenterLeaderboardEntry>();
                    // Remembers this field number so that TryReadFieldHeader can keep consuming
                    // immediately following entries with the same number in one pass.
                    int listField = reader.FieldNumber;
                    do
                    {
                        // Each entry is a length-delimited sub-message. StartSubItem limits
                        // reading to its bytes, and EndSubItem must follow to move past them.
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // Entries go through the base-type reader so that field 10 can turn them
                        // into the subtype. The cast requires each sub-message to yield a
                        // GameCenterLeaderboardEntry, which it does when field 10 appears inside
                        // it.
                        GameCenterLeaderboardEntry entry = (GameCenterLeaderboardEntry)Read((PlatformDependentEntry)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        entries.Add(entry);
                    } while (reader.TryReadFieldHeader(listField));
                    // Only a newly created list has to be stored, because an existing list was
                    // filled in place.
                    if (entries != existing)
                    {
                        settings.LeaderboardEntries = entries;
                    }
                    break;
                }
                default:
                    // Unknown field numbers are skipped according to their wire type, so data with
                    // extra fields still loads.
                    reader.SkipField();
                    break;
            }
        }

        // A message with no fields still yields a fresh, registered object rather than null.
        if (settings == null)
        {
            settings = new GameCenterProxySettings();
            ProtoReader.NoteObject(settings, reader);
        }
        return settings;
    }

    /// <summary>
    /// Writes an entry's body: the subtype section first as field 10, then the base fields 1 to 4,
    /// which is the layout Read(PlatformDependentEntry) accepts in any order.
    /// </summary>
    private static void Write(PlatformDependentEntry entry, ProtoWriter writer)
    {
        // A GameCenterLeaderboardEntry gets a field 10 sub-message even though its own Write adds
        // no fields, so that empty sub-message alone marks the subtype on the wire.
        GameCenterLeaderboardEntry leaderboardEntry = entry as GameCenterLeaderboardEntry;
        if (leaderboardEntry != null)
        {
            ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            Write(leaderboardEntry, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (entry.GetType() != typeof(PlatformDependentEntry))
        {
            ThrowUnexpectedSubtype(typeof(PlatformDependentEntry), entry.GetType());
        }

        // Each string is written only when non-null, so an absent field leaves the reader's new
        // object at whatever its constructor set.
        string id = entry.ID;
        if (id != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(id, writer);
        }
        string iPhoneId = entry.IPhoneID;
        if (iPhoneId != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(iPhoneId, writer);
        }
        string googleId = entry.GoogleID;
        if (googleId != null)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(googleId, writer);
        }
        string amazonId = entry.AmazonID;
        if (amazonId != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoWriter.WriteString(amazonId, writer);
        }
    }

    /// <summary>
    /// Reads a base entry and switches to the GameCenterLeaderboardEntry subtype when field 10
    /// shows up, wherever it falls among the fields.
    /// </summary>
    private static PlatformDependentEntry Read(PlatformDependentEntry entry, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 10)
            {
                // If base fields came before field 10, a plain PlatformDependentEntry already
                // exists, and Merge carries its state into a new subtype instance so those fields
                // are kept. For example, fields 1, 10, 2 give a base object with ID, then a merged
                // subtype that also receives IPhoneID.
                if (entry != null && !(entry is GameCenterLeaderboardEntry))
                {
                    GameCenterLeaderboardEntry derived = new GameCenterLeaderboardEntry();
                    ProtoReader.NoteObject(derived, reader);
                    entry = (PlatformDependentEntry)ProtoReader.Merge(reader, entry, derived);
                }
                SubItemToken token = ProtoReader.StartSubItem(reader);
                // When field 10 comes first, entry is still null, so the subtype reader creates
                // the GameCenterLeaderboardEntry and later base fields land on it.
                entry = Read((GameCenterLeaderboardEntry)entry, reader);
                ProtoReader.EndSubItem(token, reader);
                // Skips the base-field switch below, which would otherwise treat 10 as an unknown
                // field and skip it.
                continue;
            }

            // Reached only for base fields, so an entry whose only field is 10 never builds a base
            // instance here.
            if (entry == null)
            {
                entry = new PlatformDependentEntry();
                ProtoReader.NoteObject(entry, reader);
            }

            string text;
            switch (field)
            {
                case 1:
                    text = reader.ReadString();
                    if (text != null)
                    {
                        entry.ID = text;
                    }
                    break;
                case 2:
                    text = reader.ReadString();
                    if (text != null)
                    {
                        entry.IPhoneID = text;
                    }
                    break;
                case 3:
                    text = reader.ReadString();
                    if (text != null)
                    {
                        entry.GoogleID = text;
                    }
                    break;
                case 4:
                    text = reader.ReadString();
                    if (text != null)
                    {
                        entry.AmazonID = text;
                    }
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }

        // An empty message gives a plain base entry, not the subtype.
        if (entry == null)
        {
            entry = new PlatformDependentEntry();
            ProtoReader.NoteObject(entry, reader);
        }
        return entry;
    }

    /// <summary>
    /// GameCenterLeaderboardEntry contributes no fields of its own. Only the exact-type check runs,
    /// so its sub-message is empty.
    /// </summary>
    private static void Write(GameCenterLeaderboardEntry entry, ProtoWriter writer)
    {
        if (entry.GetType() != typeof(GameCenterLeaderboardEntry))
        {
            ThrowUnexpectedSubtype(typeof(GameCenterLeaderboardEntry), entry.GetType());
        }
    }

    /// <summary>
    /// Has no fields of its own: it creates the instance on the first header and skips every field,
    /// so any data inside the field 10 sub-message is ignored.
    /// </summary>
    private static GameCenterLeaderboardEntry Read(GameCenterLeaderboardEntry entry, ProtoReader reader)
    {
        while (reader.ReadFieldHeader() > 0)
        {
            if (entry == null)
            {
                entry = new GameCenterLeaderboardEntry();
                ProtoReader.NoteObject(entry, reader);
            }
            reader.SkipField();
        }

        if (entry == null)
        {
            entry = new GameCenterLeaderboardEntry();
            ProtoReader.NoteObject(entry, reader);
        }
        return entry;
    }

    /// <summary>
    /// pattern is written only when true and Key only when non-null, so a LanguageKey with pattern
    /// false and a null Key writes nothing.
    /// </summary>
    private static void Write(LanguageKey languageKey, ProtoWriter writer)
    {
        if (languageKey.GetType() != typeof(LanguageKey))
        {
            ThrowUnexpectedSubtype(typeof(LanguageKey), languageKey.GetType());
        }

        bool pattern = languageKey.pattern;
        if (pattern)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(pattern, writer);
        }
        string key = languageKey.Key;
        if (key != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(key, writer);
        }
    }

    /// <summary>
    /// As with the other readers, an existing languageKey is updated in place, and a missing field
    /// leaves its current value.
    /// </summary>
    private static LanguageKey Read(LanguageKey languageKey, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (languageKey == null)
            {
                languageKey = new LanguageKey();
                ProtoReader.NoteObject(languageKey, reader);
            }

            switch (field)
            {
                case 1:
                    languageKey.pattern = reader.ReadBoolean();
                    break;
                case 2:
                    string text = reader.ReadString();
                    if (text != null)
                    {
                        languageKey.Key = text;
                    }
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }

        if (languageKey == null)
        {
            languageKey = new LanguageKey();
            ProtoReader.NoteObject(languageKey, reader);
        }
        return languageKey;
    }

    /// <summary>
    /// URL and Port are both strings and are written only when non-null.
    /// </summary>
    private static void Write(WebSocketEntry entry, ProtoWriter writer)
    {
        if (entry.GetType() != typeof(WebSocketEntry))
        {
            ThrowUnexpectedSubtype(typeof(WebSocketEntry), entry.GetType());
        }

        string url = entry.URL;
        if (url != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(url, writer);
        }
        string port = entry.Port;
        if (port != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(port, writer);
        }
    }

    private static WebSocketEntry Read(WebSocketEntry entry, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (entry == null)
            {
                entry = new WebSocketEntry();
                ProtoReader.NoteObject(entry, reader);
            }

            string text;
            switch (field)
            {
                case 1:
                    text = reader.ReadString();
                    if (text != null)
                    {
                        entry.URL = text;
                    }
                    break;
                case 2:
                    text = reader.ReadString();
                    if (text != null)
                    {
                        entry.Port = text;
                    }
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }

        if (entry == null)
        {
            entry = new WebSocketEntry();
            ProtoReader.NoteObject(entry, reader);
        }
        return entry;
    }

    /// <summary>
    /// Unlike most writers here, IsEnabled and AllowedInEditor are written unconditionally, so both
    /// flags appear even when false.
    /// </summary>
    private static void Write(WebSocketProxySettings settings, ProtoWriter writer)
    {
        if (settings.GetType() != typeof(WebSocketProxySettings))
        {
            ThrowUnexpectedSubtype(typeof(WebSocketProxySettings), settings.GetType());
        }

        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(((ProxySettingsBase<WebSocketProxySettings>)settings).IsEnabled, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(((ProxySettingsBase<WebSocketProxySettings>)settings).AllowedInEditor, writer);

        int selectedEntry = settings.SelectedEntry;
        // Zero is left out and reads back as whatever a new object holds. A negative index is
        // still written, and protobuf encodes a negative int32 as a ten-byte varint.
        if (selectedEntry != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(selectedEntry, writer);
        }

        List<WebSocketEntry> entries = settings.Entries;
        if (entries != null)
        {
            // Each entry becomes its own field 4 sub-message, in list order, and the reader's
            // repeated-field loop rebuilds that order. A null list and an empty list both write
            // nothing.
            foreach (WebSocketEntry entry in entries)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                // The entry is handed to the writer while its sub-message is open, and EndSubItem
                // closes the length-delimited section.
                SubItemToken token = ProtoWriter.StartSubItem(entry, writer);
                Write(entry, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Mirrors Write(WebSocketProxySettings): fields 1 and 2 are the base flags, 3 is the selected
    /// index and 4 holds the repeated entries.
    /// </summary>
    private static WebSocketProxySettings Read(WebSocketProxySettings settings, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (settings == null)
            {
                settings = new WebSocketProxySettings();
                ProtoReader.NoteObject(settings, reader);
            }

            switch (field)
            {
                case 1:
                    ((ProxySettingsBase<WebSocketProxySettings>)settings).IsEnabled = reader.ReadBoolean();
                    break;
                case 2:
                    ((ProxySettingsBase<WebSocketProxySettings>)settings).AllowedInEditor = reader.ReadBoolean();
                    break;
                case 3:
                    settings.SelectedEntry = reader.ReadInt32();
                    break;
                case 4:
                {
                    List<WebSocketEntry> existing = settings.Entries;
                    // As with the leaderboard list, entries read into an existing object are
                    // appended to its current list.
                    List<WebSocketEntry> entries = existing ?? new List<WebSocketEntry>();
                    int listField = reader.FieldNumber;
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // Each sub-message is read into a fresh entry, never into an existing list
                        // element.
                        WebSocketEntry entry = Read((WebSocketEntry)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        entries.Add(entry);
                    } while (reader.TryReadFieldHeader(listField));
                    if (entries != existing)
                    {
                        settings.Entries = entries;
                    }
                    break;
                }
                default:
                    reader.SkipField();
                    break;
            }
        }

        if (settings == null)
        {
            settings = new WebSocketProxySettings();
            ProtoReader.NoteObject(settings, reader);
        }
        return settings;
    }

    /// <summary>
    /// Writes six optional fields numbered 1 to 6 in this order. The build number is left out at
    /// zero and IsGameScriptsInPluginsFolder when false.
    /// </summary>
    private static void Write(RalroRo.ComponentSettings settings, ProtoWriter writer)
    {
        if (settings.GetType() != typeof(RalroRo.ComponentSettings))
        {
            ThrowUnexpectedSubtype(typeof(RalroRo.ComponentSettings), settings.GetType());
        }

        string androidStoreId = settings.AndroidStoreID;
        if (androidStoreId != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(androidStoreId, writer);
        }
        string iOSStoreId = settings.iOSStoreID;
        if (iOSStoreId != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(iOSStoreId, writer);
        }
        int appBuild = settings.AppBuild;
        if (appBuild != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(appBuild, writer);
        }
        bool inPluginsFolder = settings.IsGameScriptsInPluginsFolder;
        if (inPluginsFolder)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(inPluginsFolder, writer);
        }
        string appVersion = settings.AppVersion;
        if (appVersion != null)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            ProtoWriter.WriteString(appVersion, writer);
        }
        string appName = settings.AppName;
        if (appName != null)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            ProtoWriter.WriteString(appName, writer);
        }
    }

    /// <summary>
    /// Field numbers must stay aligned with the writer above. A renumbered field would fall into
    /// the default branch, be skipped and lose its value without an error.
    /// </summary>
    private static RalroRo.ComponentSettings Read(RalroRo.ComponentSettings settings, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (settings == null)
            {
                settings = new RalroRo.ComponentSettings();
                ProtoReader.NoteObject(settings, reader);
            }

            string text;
            switch (field)
            {
                case 1:
                    text = reader.ReadString();
                    if (text != null)
                    {
                        settings.AndroidStoreID = text;
                    }
                    break;
                case 2:
                    text = reader.ReadString();
                    if (text != null)
                    {
                        settings.iOSStoreID = text;
                    }
                    break;
                case 3:
                    settings.AppBuild = reader.ReadInt32();
                    break;
                case 4:
                    settings.IsGameScriptsInPluginsFolder = reader.ReadBoolean();
                    break;
                case 5:
                    text = reader.ReadString();
                    if (text != null)
                    {
                        settings.AppVersion = text;
                    }
                    break;
                case 6:
                    text = reader.ReadString();
                    if (text != null)
                    {
                        settings.AppName = text;
                    }
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }

        if (settings == null)
        {
            settings = new RalroRo.ComponentSettings();
            ProtoReader.NoteObject(settings, reader);
        }
        return settings;
    }

    /// <summary>
    /// The two base flags are always written, and the token only when non-null.
    /// </summary>
    private static void Write(TestFairyProxySettings settings, ProtoWriter writer)
    {
        if (settings.GetType() != typeof(TestFairyProxySettings))
        {
            ThrowUnexpectedSubtype(typeof(TestFairyProxySettings), settings.GetType());
        }

        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(((ProxySettingsBase<TestFairyProxySettings>)settings).IsEnabled, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(((ProxySettingsBase<TestFairyProxySettings>)settings).AllowedInEditor, writer);

        string appToken = settings.AppToken;
        if (appToken != null)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(appToken, writer);
        }
    }

    /// <summary>
    /// Field 3 is the token, while fields 1 and 2 go through the generic base type as in the other
    /// proxy settings readers.
    /// </summary>
    private static TestFairyProxySettings Read(TestFairyProxySettings settings, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (settings == null)
            {
                settings = new TestFairyProxySettings();
                ProtoReader.NoteObject(settings, reader);
            }

            switch (field)
            {
                case 1:
                    ((ProxySettingsBase<TestFairyProxySettings>)settings).IsEnabled = reader.ReadBoolean();
                    break;
                case 2:
                    ((ProxySettingsBase<TestFairyProxySettings>)settings).AllowedInEditor = reader.ReadBoolean();
                    break;
                case 3:
                    string text = reader.ReadString();
                    if (text != null)
                    {
                        settings.AppToken = text;
                    }
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }

        if (settings == null)
        {
            settings = new TestFairyProxySettings();
            ProtoReader.NoteObject(settings, reader);
        }
        return settings;
    }

    /// <summary>
    /// Writes RatedVersion as field 1 when non-null and CurrentEventCount as field 2 when non-zero.
    /// </summary>
    private static void Write(RateHelper rateHelper, ProtoWriter writer)
    {
        if (rateHelper.GetType() != typeof(RateHelper))
        {
            ThrowUnexpectedSubtype(typeof(RateHelper), rateHelper.GetType());
        }

        string ratedVersion = rateHelper.RatedVersion;
        if (ratedVersion != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(ratedVersion, writer);
        }
        int eventCount = rateHelper.CurrentEventCount;
        if (eventCount != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(eventCount, writer);
        }
    }

    private static RateHelper Read(RateHelper rateHelper, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (rateHelper == null)
            {
                rateHelper = new RateHelper();
                ProtoReader.NoteObject(rateHelper, reader);
            }

            switch (field)
            {
                case 1:
                    string text = reader.ReadString();
                    if (text != null)
                    {
                        rateHelper.RatedVersion = text;
                    }
                    break;
                case 2:
                    // A count of zero is absent on the wire, so after a round trip the object
                    // keeps its initial count.
                    rateHelper.CurrentEventCount = reader.ReadInt32();
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }

        if (rateHelper == null)
        {
            rateHelper = new RateHelper();
            ProtoReader.NoteObject(rateHelper, reader);
        }
        return rateHelper;
    }

    /// <summary>
    /// Each flag is written only when true. For example, Equipped false, Bought true and Seen false
    /// produce just field 2.
    /// </summary>
    private static void Write(Bow bow, ProtoWriter writer)
    {
        if (bow.GetType() != typeof(Bow))
        {
            ThrowUnexpectedSubtype(typeof(Bow), bow.GetType());
        }

        bool equipped = bow.Equipped;
        if (equipped)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(equipped, writer);
        }
        bool bought = bow.Bought;
        if (bought)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(bought, writer);
        }
        bool seen = bow.Seen;
        if (seen)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(seen, writer);
        }
    }

    /// <summary>
    /// Reading that example back assigns only Bought, so Equipped and Seen keep the values of the
    /// new or passed-in Bow.
    /// </summary>
    private static Bow Read(Bow bow, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (bow == null)
            {
                bow = new Bow();
                ProtoReader.NoteObject(bow, reader);
            }

            switch (field)
            {
                case 1:
                    bow.Equipped = reader.ReadBoolean();
                    break;
                case 2:
                    bow.Bought = reader.ReadBoolean();
                    break;
                case 3:
                    bow.Seen = reader.ReadBoolean();
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }

        if (bow == null)
        {
            bow = new Bow();
            ProtoReader.NoteObject(bow, reader);
        }
        return bow;
    }
}
