/*
 * Reads protobuf data for this precompiled type model: Deserialize takes a type key and the object
 * to fill, and passes that object to the Read overload for the key's type. Keys 0 to 40 cast the
 * value straight to their type. Keys 41 to 51 cover Unity's Vector, Quaternion, Rect and Color
 * structs, KeyValuePair<int,int> and four more types. For these a null value is first swapped for
 * the type's default, and the result comes back boxed. The static Read* helpers give that same
 * null-to-default read for each of those eleven types on its own.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;

#pragma warning disable 618, 612, 414
public  sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel {
	#region Serializer implementation
	/// <summary>
	/// An override of TypeModel's per-key read; it returns whatever the matched Read returns, as
	/// object.
	/// </summary>
	protected override object Deserialize(int key, object value, ProtoBuf.ProtoReader source) {
		// Each case binds one key to one type, and a key must stay paired with the same type for
		// data to be read as the type it was written as.
		switch(key) {
		// Any key outside 0 to 51, negative ones included, reads nothing and yields null.
		default: return null;
		// The cases up to key 40 cast value directly: a null value reaches Read as null, and a
		// value of another type throws InvalidCastException before anything is read.
		case 0: return Read((RalroRoBaseRef) value, source);
		case 1: return Read((RalroRoSpriteRef) value, source);
		case 2: return Read((GameCenterLeaderboardEntry) value, source);
		case 3: return Read((RewardItem) value, source);
		case 4: return Read((LevelStat) value, source);
		case 5: return Read((SpeedUpStat) value, source);
		case 6: return Read((AdTapsyProxySettings) value, source);
		case 7: return Read((CombreProxySettings) value, source);
		case 8: return Read((ChartboostProxySettings) value, source);
		case 9: return Read((GoogleAnalyticsProxySettings) value, source);
		case 10: return Read((IQUProxySettings) value, source);
		case 11: return Read((ParseProxySettings) value, source);
		case 12: return Read((EditorFileReference) value, source);
		case 13: return Read((IAPStoreProduct) value, source);
		case 14: return Read((IAPStoreProxySettings) value, source);
		case 15: return Read((RalroRoBundleObject) value, source);
		case 16: return Read((CrashLogProxySettings) value, source);
		case 17: return Read((FacebookProxySettings) value, source);
		case 18: return Read((GameCenterProxySettings) value, source);
		case 19: return Read((PlatformDependentEntry) value, source);
		case 20: return Read((LanguageKey) value, source);
		case 21: return Read((WebSocketEntry) value, source);
		case 22: return Read((WebSocketProxySettings) value, source);
		case 23: return Read((RalroRo.ComponentSettings) value, source);
		case 24: return Read((TestFairyProxySettings) value, source);
		case 25: return Read((RateHelper) value, source);
		case 26: return Read((Bow) value, source);
		case 27: return Read((SpecialArrow) value, source);
		case 28: return Read((LevelReward) value, source);
		case 29: return Read((Item) value, source);
		case 30: return Read((CompletedLevel) value, source);
		case 31: return Read((DailyMission) value, source);
		case 32: return Read((Mission) value, source);
		case 33: return Read((ArrowStat) value, source);
		case 34: return Read((SpecialAbilityStat) value, source);
		case 35: return Read((RefillStat) value, source);
		case 36: return Read((ArrowItemStat) value, source);
		case 37: return Read((Session) value, source);
		case 38: return Read((BaseStat) value, source);
		case 39: return Read((TinyData) value, source);
		case 40: return Read((TinySettings) value, source);
		// Unboxing null to a struct throws NullReferenceException, so a null value is replaced by
		// default(Vector2), that is (0, 0), and the read starts from it; both branches cast to
		// object so the conditional has one type and the struct is returned boxed.
		case 41: return (value == null ? (object)Read(default(UnityEngine.Vector2), source) : (object)Read((UnityEngine.Vector2) value, source));
		case 42: return (value == null ? (object)Read(default(UnityEngine.Vector3), source) : (object)Read((UnityEngine.Vector3) value, source));
		case 43: return (value == null ? (object)Read(default(UnityEngine.Vector4), source) : (object)Read((UnityEngine.Vector4) value, source));
		// default(Quaternion) is all zeros, (0, 0, 0, 0), not the identity rotation, so a null
		// value starts the read from a zero quaternion; likewise default(Color) is transparent
		// black.
		case 44: return (value == null ? (object)Read(default(UnityEngine.Quaternion), source) : (object)Read((UnityEngine.Quaternion) value, source));
		case 45: return (value == null ? (object)Read(default(UnityEngine.Rect), source) : (object)Read((UnityEngine.Rect) value, source));
		case 46: return (value == null ? (object)Read(default(UnityEngine.Color), source) : (object)Read((UnityEngine.Color) value, source));
		case 47: return (value == null ? (object)Read(default(IAPStoreEntryProductType), source) : (object)Read((IAPStoreEntryProductType) value, source));
		case 48: return (value == null ? (object)Read(default(AndroidPlatformEnum), source) : (object)Read((AndroidPlatformEnum) value, source));
		case 49: return (value == null ? (object)Read(default(CurrencyType), source) : (object)Read((CurrencyType) value, source));
		case 50: return (value == null ? (object)Read(default(System.Collections.Generic.KeyValuePair<System.Int32,System.Int32>), source) : (object)Read((System.Collections.Generic.KeyValuePair<System.Int32,System.Int32>) value, source));
		case 51: return (value == null ? (object)Read(default(TinySettings.ChestRestrictionTypeEnum), source) : (object)Read((TinySettings.ChestRestrictionTypeEnum) value, source));

		}
	}
	/// <summary>
	/// Each helper repeats the null-to-default read of one switch case above for that single type,
	/// taking an object in and giving a boxed object back.
	/// </summary>
	internal static object ReadVector2(object value, ProtoBuf.ProtoReader source) {
		return (value == null ? (object)Read(default(UnityEngine.Vector2), source) : (object)Read((UnityEngine.Vector2) value, source));
	}
	internal static object ReadVector3(object value, ProtoBuf.ProtoReader source) {
		return (value == null ? (object)Read(default(UnityEngine.Vector3), source) : (object)Read((UnityEngine.Vector3) value, source));
	}
	internal static object ReadVector4(object value, ProtoBuf.ProtoReader source) {
		return (value == null ? (object)Read(default(UnityEngine.Vector4), source) : (object)Read((UnityEngine.Vector4) value, source));
	}
	internal static object ReadQuaternion(object value, ProtoBuf.ProtoReader source) {
		return (value == null ? (object)Read(default(UnityEngine.Quaternion), source) : (object)Read((UnityEngine.Quaternion) value, source));
	}
	internal static object ReadRect(object value, ProtoBuf.ProtoReader source) {
		return (value == null ? (object)Read(default(UnityEngine.Rect), source) : (object)Read((UnityEngine.Rect) value, source));
	}
	internal static object ReadColor(object value, ProtoBuf.ProtoReader source) {
		return (value == null ? (object)Read(default(UnityEngine.Color), source) : (object)Read((UnityEngine.Color) value, source));
	}
	internal static object ReadIAPStoreEntryProductType(object value, ProtoBuf.ProtoReader source) {
		return (value == null ? (object)Read(default(IAPStoreEntryProductType), source) : (object)Read((IAPStoreEntryProductType) value, source));
	}
	internal static object ReadAndroidPlatformEnum(object value, ProtoBuf.ProtoReader source) {
		return (value == null ? (object)Read(default(AndroidPlatformEnum), source) : (object)Read((AndroidPlatformEnum) value, source));
	}
	internal static object ReadCurrencyType(object value, ProtoBuf.ProtoReader source) {
		return (value == null ? (object)Read(default(CurrencyType), source) : (object)Read((CurrencyType) value, source));
	}
	/// <summary>
	/// For example, a null value here reads into default(KeyValuePair&lt;int,int&gt;), key 0 and
	/// value 0, and the filled pair is returned boxed.
	/// </summary>
	internal static object ReadKeyValuePairInt32Int32(object value, ProtoBuf.ProtoReader source) {
		return (value == null ? (object)Read(default(System.Collections.Generic.KeyValuePair<System.Int32,System.Int32>), source) : (object)Read((System.Collections.Generic.KeyValuePair<System.Int32,System.Int32>) value, source));
	}
	/// <summary>
	/// As in every helper, a non-null value of another type fails at the unboxing cast with
	/// InvalidCastException.
	/// </summary>
	internal static object ReadChestRestrictionTypeEnum(object value, ProtoBuf.ProtoReader source) {
		return (value == null ? (object)Read(default(TinySettings.ChestRestrictionTypeEnum), source) : (object)Read((TinySettings.ChestRestrictionTypeEnum) value, source));
	}
#endregion
}
#pragma warning restore 618, 612, 414
