/*
 * Binary protobuf serialization for a set of reference, store-product, bundle and proxy-settings
 * types, written as private static Write/Read overloads on the ProtoSerializer type model. Each
 * Write first rejects any runtime type other than the exact declared one, then emits the type's
 * fields in rising field-number order, leaving out strings that are null, numbers equal to zero
 * and flags that are false. Each Read loops over field headers, creates and registers the target
 * with NoteObject the first time a field arrives, assigns the fields it knows, skips unknown ones,
 * and builds an empty instance if the message had no fields at all. Nested messages, such as
 * product lists, leaderboard entries and the sprite subtype, are framed by StartSubItem/EndSubItem
 * tokens and handed to the matching overload.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class ProtoSerializer : TypeModel
{
	/// <summary>
	/// Reads a base reference. Field 1 carries ResolverGUID and field 2 a nested RalroRoSpriteRef
	/// message. When field 2 arrives after a plain base instance already exists, that instance is
	/// merged into a newly noted sprite, so the object returned is the subtype.
	/// </summary>
	private static RalroRoBaseRef Read(RalroRoBaseRef value, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
				// The instance is built only when a field arrives, which lets a caller-supplied
				// object be filled in place. NoteObject registers the new object with the reader
				// for its reference tracking.
				if (value == null)
				{
					RalroRoBaseRef created = new RalroRoBaseRef();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				{
					string text = source.ReadString();
					// A null string leaves the current GUID as it is.
					if (text != null)
					{
						value.ResolverGUID = text;
					}
				}
				continue;
			case 2:
				// Skips the upgrade when value is null or already a sprite. A null value goes into
				// the nested Read as a null sprite, and that Read creates one.
				if (value != null && !(value is RalroRoSpriteRef))
				{
					ProtoReader reader = source;
					RalroRoBaseRef existing = value;
					RalroRoSpriteRef sprite = new RalroRoSpriteRef();
					ProtoReader.NoteObject((object)sprite, source);
					value = ProtoReader.Merge(reader, (object)existing, (object)sprite) as RalroRoBaseRef;
				}
				{
					RalroRoSpriteRef ralroRoSpriteRef = value as RalroRoSpriteRef;
					// The token bounds the nested message. EndSubItem must follow the nested Read
					// so that the reader moves back out to the outer message.
					SubItemToken token = ProtoReader.StartSubItem(source);
					value = Read(ralroRoSpriteRef, source);
					ProtoReader.EndSubItem(token, source);
				}
				continue;
			}
			// An unknown field number still forces an instance to exist. SkipField then discards
			// the payload according to its wire type, so data carrying extra fields still loads.
			if (value == null)
			{
				RalroRoBaseRef created = new RalroRoBaseRef();
				ProtoReader.NoteObject((object)created, source);
				value = created;
			}
			source.SkipField();
		}
		// Reached when the stream held no fields, for example an empty nested message. A default
		// instance is returned in place of null.
		if (value == null)
		{
			RalroRoBaseRef created = new RalroRoBaseRef();
			ProtoReader.NoteObject((object)created, source);
			value = created;
		}
		return value;
	}

	/// <summary>
	/// Only the exact RalroRoSpriteRef type is accepted. Past that check this overload emits no
	/// fields.
	/// </summary>
	private static void Write(RalroRoSpriteRef value, ProtoWriter dest)
	{
		if ((object)((object)value).GetType() != typeof(RalroRoSpriteRef))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(RalroRoSpriteRef), ((object)value).GetType());
		}
	}

	/// <summary>
	/// No field number is recognised here. Every field present is skipped, and the method only
	/// makes sure an instance exists, creating and noting one when the caller passed null.
	/// </summary>
	private static RalroRoSpriteRef Read(RalroRoSpriteRef value, ProtoReader source)
	{
		while (source.ReadFieldHeader() > 0)
		{
			if (value == null)
			{
				RalroRoSpriteRef created = new RalroRoSpriteRef();
				ProtoReader.NoteObject((object)created, source);
				value = created;
			}
			source.SkipField();
		}
		if (value == null)
		{
			RalroRoSpriteRef created = new RalroRoSpriteRef();
			ProtoReader.NoteObject((object)created, source);
			value = created;
		}
		return value;
	}

	/// <summary>
	/// Writes a product as fields 1–8. Any subclass is rejected by the exact-type check before
	/// anything is written.
	/// </summary>
	private static void Write(IAPStoreProduct value, ProtoWriter dest)
	{
		if ((object)((object)value).GetType() != typeof(IAPStoreProduct))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(IAPStoreProduct), ((object)value).GetType());
		}
		string id = value.ID;
		if (id != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(id, dest);
		}
		IAPStoreEntryProductType type = value.Type;
		// The zero check compares the enum's underlying value, while the switch maps each named
		// member to a fixed wire number from 0 to 2. Any unnamed value reaches ThrowEnumException.
		if (type != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			switch (type)
			{
			case IAPStoreEntryProductType.Consumable:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case IAPStoreEntryProductType.NonConsumable:
				ProtoWriter.WriteInt32(1, dest);
				break;
			case IAPStoreEntryProductType.Subscription:
				ProtoWriter.WriteInt32(2, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, type);
				break;
			}
		}
		string iPhoneID = value.IPhoneID;
		if (iPhoneID != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
			ProtoWriter.WriteString(iPhoneID, dest);
		}
		string googleID = value.GoogleID;
		if (googleID != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
			ProtoWriter.WriteString(googleID, dest);
		}
		string amazonID = value.AmazonID;
		if (amazonID != null)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
			ProtoWriter.WriteString(amazonID, dest);
		}
		string facebookObjectURL = value.FacebookObjectURL;
		if (facebookObjectURL != null)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
			ProtoWriter.WriteString(facebookObjectURL, dest);
		}
		// Prices are written as 32-bit fixed floats and omitted at exactly 0f, so a zero price and
		// an absent one read back the same. -0f compares equal to 0f and is omitted too.
		float defaultPriceInUSD = value.DefaultPriceInUSD;
		if (defaultPriceInUSD != 0f)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(defaultPriceInUSD, dest);
		}
		float defaultPriceInEUR = value.DefaultPriceInEUR;
		if (defaultPriceInEUR != 0f)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(defaultPriceInEUR, dest);
		}
	}

	/// <summary>
	/// Reverses the product Write. Every case, including unknown fields, creates the product on
	/// demand before assigning to it, so a caller-supplied instance keeps the values of any fields
	/// the stream does not carry.
	/// </summary>
	private static IAPStoreProduct Read(IAPStoreProduct value, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
				if (value == null)
				{
					IAPStoreProduct created = new IAPStoreProduct();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				{
					string text = source.ReadString();
					if (text != null)
					{
						value.ID = text;
					}
				}
				continue;
			case 2:
				if (value == null)
				{
					IAPStoreProduct created = new IAPStoreProduct();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				{
					// Wire numbers 0, 1 and 2 map back to Consumable, NonConsumable and
					// Subscription. Any other number, for example 3, throws through
					// ThrowEnumException and is never stored.
					int rawType = source.ReadInt32();
					switch (rawType)
					{
					case 0:
						value.Type = IAPStoreEntryProductType.Consumable;
						break;
					case 1:
						value.Type = IAPStoreEntryProductType.NonConsumable;
						break;
					case 2:
						value.Type = IAPStoreEntryProductType.Subscription;
						break;
					default:
						source.ThrowEnumException(typeof(IAPStoreEntryProductType), rawType);
						break;
					}
				}
				continue;
			case 3:
				if (value == null)
				{
					IAPStoreProduct created = new IAPStoreProduct();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				{
					string text = source.ReadString();
					if (text != null)
					{
						value.IPhoneID = text;
					}
				}
				continue;
			case 4:
				if (value == null)
				{
					IAPStoreProduct created = new IAPStoreProduct();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				{
					string text = source.ReadString();
					if (text != null)
					{
						value.GoogleID = text;
					}
				}
				continue;
			case 5:
				if (value == null)
				{
					IAPStoreProduct created = new IAPStoreProduct();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				{
					string text = source.ReadString();
					if (text != null)
					{
						value.AmazonID = text;
					}
				}
				continue;
			case 6:
				if (value == null)
				{
					IAPStoreProduct created = new IAPStoreProduct();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				{
					string text = source.ReadString();
					if (text != null)
					{
						value.FacebookObjectURL = text;
					}
				}
				continue;
			case 7:
				if (value == null)
				{
					IAPStoreProduct created = new IAPStoreProduct();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				// ReadSingle consumes the fixed32 payload that WriteSingle produced for field 7;
				// field 8 is read the same way.
				value.DefaultPriceInUSD = source.ReadSingle();
				continue;
			case 8:
				if (value == null)
				{
					IAPStoreProduct created = new IAPStoreProduct();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				value.DefaultPriceInEUR = source.ReadSingle();
				continue;
			}
			if (value == null)
			{
				IAPStoreProduct created = new IAPStoreProduct();
				ProtoReader.NoteObject((object)created, source);
				value = created;
			}
			source.SkipField();
		}
		if (value == null)
		{
			IAPStoreProduct created = new IAPStoreProduct();
			ProtoReader.NoteObject((object)created, source);
			value = created;
		}
		return value;
	}

	/// <summary>
	/// Fields 1 and 2 are read through the generic ProxySettingsBase and are written even when
	/// false, unlike the optional fields after them.
	/// </summary>
	private static void Write(IAPStoreProxySettings value, ProtoWriter dest)
	{
		if ((object)((object)value).GetType() != typeof(IAPStoreProxySettings))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(IAPStoreProxySettings), ((object)value).GetType());
		}
		bool isEnabled = ((ProxySettingsBase<IAPStoreProxySettings>)value).IsEnabled;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteBoolean(isEnabled, dest);
		bool allowedInEditor = ((ProxySettingsBase<IAPStoreProxySettings>)value).AllowedInEditor;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteBoolean(allowedInEditor, dest);
		string googlePlayId = value.GooglePlayId;
		if (googlePlayId != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
			ProtoWriter.WriteString(googlePlayId, dest);
		}
		// A null list ends the message here, and an empty list adds nothing. Otherwise each
		// product becomes its own length-delimited field-4 entry, so two products give two field-4
		// records.
		global::System.Collections.Generic.List<IAPStoreProduct> products = value.Products;
		if (products == null)
		{
			return;
		}
		// The List enumerator is a struct. The finally block disposes that same copy whether or
		// not a nested Write throws.
		global::System.Collections.Generic.List<IAPStoreProduct>.Enumerator enumerator = products.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				IAPStoreProduct current = enumerator.Current;
				ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
				SubItemToken token = ProtoWriter.StartSubItem(current, dest);
				Write(current, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
		}
		finally
		{
			((global::System.IDisposable)(object)enumerator).Dispose();
		}
	}

	/// <summary>
	/// Reverses the IAPStoreProxySettings Write. Fields 1 and 2 go to the base-class flags through
	/// the same casts the writer uses.
	/// </summary>
	private static IAPStoreProxySettings Read(IAPStoreProxySettings value, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
				if (value == null)
				{
					IAPStoreProxySettings created = new IAPStoreProxySettings();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				((ProxySettingsBase<IAPStoreProxySettings>)value).IsEnabled = source.ReadBoolean();
				continue;
			case 2:
				if (value == null)
				{
					IAPStoreProxySettings created = new IAPStoreProxySettings();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				((ProxySettingsBase<IAPStoreProxySettings>)value).AllowedInEditor = source.ReadBoolean();
				continue;
			case 3:
				if (value == null)
				{
					IAPStoreProxySettings created = new IAPStoreProxySettings();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				{
					string text = source.ReadString();
					if (text != null)
					{
						value.GooglePlayId = text;
					}
				}
				continue;
			case 4:
				if (value == null)
				{
					IAPStoreProxySettings created = new IAPStoreProxySettings();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				{
					// Products already on the object are kept and appended to. A new list is
					// created only when Products is null, so existing items plus two incoming
					// entries leave the list holding both.
					global::System.Collections.Generic.List<IAPStoreProduct> products = value.Products;
					global::System.Collections.Generic.List<IAPStoreProduct> original = products;
					if (products == null)
					{
						products = new global::System.Collections.Generic.List<IAPStoreProduct>();
					}
					// Keeps reading while the next header repeats the same field number. A later,
					// non-adjacent run of field 4 re-enters this case and appends again.
					int fieldNumber = source.FieldNumber;
					do
					{
						global::System.Collections.Generic.List<IAPStoreProduct> list = products;
						SubItemToken token = ProtoReader.StartSubItem(source);
						// Passing null makes each entry read into a fresh IAPStoreProduct instead
						// of reusing an existing one.
						IAPStoreProduct item = Read((IAPStoreProduct)null, source);
						ProtoReader.EndSubItem(token, source);
						list.Add(item);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					// original becomes null when the existing list was reused, so the Products
					// setter runs only for a newly created list.
					original = ((original == products) ? null : products);
					if (original != null)
					{
						value.Products = original;
					}
				}
				continue;
			}
			if (value == null)
			{
				IAPStoreProxySettings created = new IAPStoreProxySettings();
				ProtoReader.NoteObject((object)created, source);
				value = created;
			}
			source.SkipField();
		}
		if (value == null)
		{
			IAPStoreProxySettings created = new IAPStoreProxySettings();
			ProtoReader.NoteObject((object)created, source);
			value = created;
		}
		return value;
	}

	/// <summary>
	/// Bundle objects use field numbers 10 and 20. GUID is omitted when null and BundleID when 0,
	/// so a BundleID of 0 reads back as the default.
	/// </summary>
	private static void Write(RalroRoBundleObject value, ProtoWriter dest)
	{
		if ((object)((object)value).GetType() != typeof(RalroRoBundleObject))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(RalroRoBundleObject), ((object)value).GetType());
		}
		string guid = value.GUID;
		if (guid != null)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
			ProtoWriter.WriteString(guid, dest);
		}
		int bundleID = value.BundleID;
		if (bundleID != 0)
		{
			ProtoWriter.WriteFieldHeader(20, WireType.Variant, dest);
			ProtoWriter.WriteInt32(bundleID, dest);
		}
	}

	/// <summary>
	/// Mirrors the bundle Write: field 10 sets GUID when the string is non-null, field 20 sets
	/// BundleID, and any other field is skipped.
	/// </summary>
	private static RalroRoBundleObject Read(RalroRoBundleObject value, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 10:
				if (value == null)
				{
					RalroRoBundleObject created = new RalroRoBundleObject();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				{
					string text = source.ReadString();
					if (text != null)
					{
						value.GUID = text;
					}
				}
				continue;
			case 20:
				if (value == null)
				{
					RalroRoBundleObject created = new RalroRoBundleObject();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				value.BundleID = source.ReadInt32();
				continue;
			}
			if (value == null)
			{
				RalroRoBundleObject created = new RalroRoBundleObject();
				ProtoReader.NoteObject((object)created, source);
				value = created;
			}
			source.SkipField();
		}
		if (value == null)
		{
			RalroRoBundleObject created = new RalroRoBundleObject();
			ProtoReader.NoteObject((object)created, source);
			value = created;
		}
		return value;
	}

	/// <summary>
	/// Writes both base flags unconditionally as fields 1 and 2, then ReportId as field 3 only when
	/// it is not null.
	/// </summary>
	private static void Write(CrashLogProxySettings value, ProtoWriter dest)
	{
		if ((object)((object)value).GetType() != typeof(CrashLogProxySettings))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(CrashLogProxySettings), ((object)value).GetType());
		}
		bool isEnabled = ((ProxySettingsBase<CrashLogProxySettings>)value).IsEnabled;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteBoolean(isEnabled, dest);
		bool allowedInEditor = ((ProxySettingsBase<CrashLogProxySettings>)value).AllowedInEditor;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteBoolean(allowedInEditor, dest);
		string reportId = value.ReportId;
		if (reportId != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
			ProtoWriter.WriteString(reportId, dest);
		}
	}

	/// <summary>
	/// Reverses the crash-log Write. A null ReportId string leaves the current value unchanged.
	/// </summary>
	private static CrashLogProxySettings Read(CrashLogProxySettings value, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
				if (value == null)
				{
					CrashLogProxySettings created = new CrashLogProxySettings();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				((ProxySettingsBase<CrashLogProxySettings>)value).IsEnabled = source.ReadBoolean();
				continue;
			case 2:
				if (value == null)
				{
					CrashLogProxySettings created = new CrashLogProxySettings();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				((ProxySettingsBase<CrashLogProxySettings>)value).AllowedInEditor = source.ReadBoolean();
				continue;
			case 3:
				if (value == null)
				{
					CrashLogProxySettings created = new CrashLogProxySettings();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				{
					string text = source.ReadString();
					if (text != null)
					{
						value.ReportId = text;
					}
				}
				continue;
			}
			if (value == null)
			{
				CrashLogProxySettings created = new CrashLogProxySettings();
				ProtoReader.NoteObject((object)created, source);
				value = created;
			}
			source.SkipField();
		}
		if (value == null)
		{
			CrashLogProxySettings created = new CrashLogProxySettings();
			ProtoReader.NoteObject((object)created, source);
			value = created;
		}
		return value;
	}

	/// <summary>
	/// Fields 3–6 are written only when true, so a false flag and a missing one read back the same.
	/// AppToken goes out as field 7 when it is not null.
	/// </summary>
	private static void Write(FacebookProxySettings value, ProtoWriter dest)
	{
		if ((object)((object)value).GetType() != typeof(FacebookProxySettings))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(FacebookProxySettings), ((object)value).GetType());
		}
		bool isEnabled = ((ProxySettingsBase<FacebookProxySettings>)value).IsEnabled;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteBoolean(isEnabled, dest);
		bool allowedInEditor = ((ProxySettingsBase<FacebookProxySettings>)value).AllowedInEditor;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteBoolean(allowedInEditor, dest);
		bool initAndLogin = value.InitAndLogin;
		if (initAndLogin)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(initAndLogin, dest);
		}
		bool getNameAfterLogin = value.GetNameAfterLogin;
		if (getNameAfterLogin)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(getNameAfterLogin, dest);
		}
		bool getEmailAfterLogin = value.GetEmailAfterLogin;
		if (getEmailAfterLogin)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(getEmailAfterLogin, dest);
		}
		bool getFriendsAfterLogin = value.GetFriendsAfterLogin;
		if (getFriendsAfterLogin)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(getFriendsAfterLogin, dest);
		}
		string appToken = value.AppToken;
		if (appToken != null)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
			ProtoWriter.WriteString(appToken, dest);
		}
	}

	/// <summary>
	/// Reverses the Facebook Write. Each flag present in the stream is assigned directly, so a
	/// caller-supplied instance keeps any true flags the stream does not mention.
	/// </summary>
	private static FacebookProxySettings Read(FacebookProxySettings value, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
				if (value == null)
				{
					FacebookProxySettings created = new FacebookProxySettings();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				((ProxySettingsBase<FacebookProxySettings>)value).IsEnabled = source.ReadBoolean();
				continue;
			case 2:
				if (value == null)
				{
					FacebookProxySettings created = new FacebookProxySettings();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				((ProxySettingsBase<FacebookProxySettings>)value).AllowedInEditor = source.ReadBoolean();
				continue;
			case 3:
				if (value == null)
				{
					FacebookProxySettings created = new FacebookProxySettings();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				value.InitAndLogin = source.ReadBoolean();
				continue;
			case 4:
				if (value == null)
				{
					FacebookProxySettings created = new FacebookProxySettings();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				value.GetNameAfterLogin = source.ReadBoolean();
				continue;
			case 5:
				if (value == null)
				{
					FacebookProxySettings created = new FacebookProxySettings();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				value.GetEmailAfterLogin = source.ReadBoolean();
				continue;
			case 6:
				if (value == null)
				{
					FacebookProxySettings created = new FacebookProxySettings();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				value.GetFriendsAfterLogin = source.ReadBoolean();
				continue;
			case 7:
				if (value == null)
				{
					FacebookProxySettings created = new FacebookProxySettings();
					ProtoReader.NoteObject((object)created, source);
					value = created;
				}
				{
					string text = source.ReadString();
					if (text != null)
					{
						value.AppToken = text;
					}
				}
				continue;
			}
			if (value == null)
			{
				FacebookProxySettings created = new FacebookProxySettings();
				ProtoReader.NoteObject((object)created, source);
				value = created;
			}
			source.SkipField();
		}
		if (value == null)
		{
			FacebookProxySettings created = new FacebookProxySettings();
			ProtoReader.NoteObject((object)created, source);
			value = created;
		}
		return value;
	}

	/// <summary>
	/// Writes the base flags, then optional editor, sign-in, store-id and platform fields 3–10, and
	/// finally the repeated leaderboard entries as field 11.
	/// </summary>
	private static void Write(GameCenterProxySettings value, ProtoWriter dest)
	{
		if ((object)((object)value).GetType() != typeof(GameCenterProxySettings))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(GameCenterProxySettings), ((object)value).GetType());
		}
		bool isEnabled = ((ProxySettingsBase<GameCenterProxySettings>)value).IsEnabled;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteBoolean(isEnabled, dest);
		bool allowedInEditor = ((ProxySettingsBase<GameCenterProxySettings>)value).AllowedInEditor;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteBoolean(allowedInEditor, dest);
		bool mockEditorAuthenticate = value.MockEditorAuthenticate;
		if (mockEditorAuthenticate)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(mockEditorAuthenticate, dest);
		}
		string editorUserName = value.EditorUserName;
		if (editorUserName != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
			ProtoWriter.WriteString(editorUserName, dest);
		}
		string editorUserID = value.EditorUserID;
		if (editorUserID != null)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
			ProtoWriter.WriteString(editorUserID, dest);
		}
		bool editorUnderage = value.EditorUnderage;
		if (editorUnderage)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(editorUnderage, dest);
		}
		bool autoSignIn = value.AutoSignIn;
		if (autoSignIn)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(autoSignIn, dest);
		}
		string googlePlayId = value.GooglePlayId;
		if (googlePlayId != null)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
			ProtoWriter.WriteString(googlePlayId, dest);
		}
		string amazonId = value.AmazonId;
		if (amazonId != null)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
			ProtoWriter.WriteString(amazonId, dest);
		}
		AndroidPlatformEnum androidPlatform = value.AndroidPlatform;
		// As with the product type, the zero check uses the underlying value, while the switch
		// maps Google to 0 and Amazon to 1. Any other value throws.
		if (androidPlatform != 0)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
			switch (androidPlatform)
			{
			case AndroidPlatformEnum.Google:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case AndroidPlatformEnum.Amazon:
				ProtoWriter.WriteInt32(1, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, androidPlatform);
				break;
			}
		}
		// A null list ends the message. Each entry is framed as its own field-11 sub-message, and
		// the cast to PlatformDependentEntry picks that type's Write overload at compile time.
		global::System.Collections.Generic.List<GameCenterLeaderboardEntry> leaderboardEntries = value.LeaderboardEntries;
		if (leaderboardEntries == null)
		{
			return;
		}
		global::System.Collections.Generic.List<GameCenterLeaderboardEntry>.Enumerator enumerator = leaderboardEntries.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				GameCenterLeaderboardEntry current = enumerator.Current;
				ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
				SubItemToken token = ProtoWriter.StartSubItem(current, dest);
				Write((PlatformDependentEntry)current, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
		}
		finally
		{
			((global::System.IDisposable)(object)enumerator).Dispose();
		}
	}
}
