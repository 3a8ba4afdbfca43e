using System;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;

#pragma warning disable 618, 612, 414
public  sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel {
	#region Serializer implementation
	protected internal override object Deserialize(int key, object value, ProtoBuf.ProtoReader source) {
		switch(key) {
		default: return null;
		case 0: return Read((RalroRo.RalroRoBaseRef) value, source);
		case 1: return Read((RalroRo.RalroRoSpriteRef) value, source);
		case 2: return Read((RalroRo.GameCenterLeaderboardEntry) value, source);
		case 3: return Read((DatingTasprSnake.RewardItem) value, source);
		case 4: return Read((DatingTasprSnake.LevelStat) value, source);
		case 5: return Read((DatingTasprSnake.SpeedUpStat) value, source);
		case 6: return Read((RalroRo.AdTapsyProxySettings) value, source);
		case 7: return Read((RalroRo.CombreProxySettings) value, source);
		case 8: return Read((RalroRo.ChartboostProxySettings) value, source);
		case 9: return Read((RalroRo.GoogleAnalyticsProxySettings) value, source);
		case 10: return Read((RalroRo.IQUProxySettings) value, source);
		case 11: return Read((RalroRo.ParseProxySettings) value, source);
		case 12: return Read((RalroRo.EditorFileReference) value, source);
		case 13: return Read((RalroRo.IAPStoreProduct) value, source);
		case 14: return Read((RalroRo.IAPStoreProxySettings) value, source);
		case 15: return Read((RalroRo.RalroRoBundleObject) value, source);
		case 16: return Read((RalroRo.CrashLogProxySettings) value, source);
		case 17: return Read((RalroRo.FacebookProxySettings) value, source);
		case 18: return Read((RalroRo.GameCenterProxySettings) value, source);
		case 19: return Read((RalroRo.PlatformDependentEntry) value, source);
		case 20: return Read((DatingTasprSnake.LanguageKey) value, source);
		case 21: return Read((RalroRo.WebSocketEntry) value, source);
		case 22: return Read((RalroRo.WebSocketProxySettings) value, source);
		case 23: return Read((RalroRo.ComponentSettings) value, source);
		case 24: return Read((RalroRo.TestFairyProxySettings) value, source);
		case 25: return Read((RalroRo.RateHelper) value, source);
		case 26: return Read((DatingTasprSnake.Bow) value, source);
		case 27: return Read((DatingTasprSnake.SpecialArrow) value, source);
		case 28: return Read((DatingTasprSnake.LevelReward) value, source);
		case 29: return Read((DatingTasprSnake.Item) value, source);
		case 30: return Read((DatingTasprSnake.CompletedLevel) value, source);
		case 31: return Read((DatingTasprSnake.DailyMission) value, source);
		case 32: return Read((DatingTasprSnake.Mission) value, source);
		case 33: return Read((DatingTasprSnake.ArrowStat) value, source);
		case 34: return Read((DatingTasprSnake.SpecialAbilityStat) value, source);
		case 35: return Read((DatingTasprSnake.RefillStat) value, source);
		case 36: return Read((DatingTasprSnake.ArrowItemStat) value, source);
		case 37: return Read((DatingTasprSnake.Session) value, source);
		case 38: return Read((RalroRo.BaseStat) value, source);
		case 39: return Read((DatingTasprSnake.TinyData) value, source);
		case 40: return Read((DatingTasprSnake.TinySettings) value, source);
		case 41: return (value == null ? (object)Read(default(UnityEngine.Vector2), source) : (object)Read((UnityEngine.Vector2) value, source));
		case 42: return (value == null ? (object)Read(default(UnityEngine.Vector3), source) : (object)Read((UnityEngine.Vector3) value, source));
		case 43: return (value == null ? (object)Read(default(UnityEngine.Vector4), source) : (object)Read((UnityEngine.Vector4) value, source));
		case 44: return (value == null ? (object)Read(default(UnityEngine.Quaternion), source) : (object)Read((UnityEngine.Quaternion) value, source));
		case 45: return (value == null ? (object)Read(default(UnityEngine.Rect), source) : (object)Read((UnityEngine.Rect) value, source));
		case 46: return (value == null ? (object)Read(default(UnityEngine.Color), source) : (object)Read((UnityEngine.Color) value, source));
		case 47: return (value == null ? (object)Read(default(RalroRo.IAPStoreEntryProductType), source) : (object)Read((RalroRo.IAPStoreEntryProductType) value, source));
		case 48: return (value == null ? (object)Read(default(RalroRo.AndroidPlatformEnum), source) : (object)Read((RalroRo.AndroidPlatformEnum) value, source));
		case 49: return (value == null ? (object)Read(default(DatingTasprSnake.CurrencyType), source) : (object)Read((DatingTasprSnake.CurrencyType) value, source));
		case 50: return (value == null ? (object)Read(default(System.Collections.Generic.KeyValuePair<System.Int32,System.Int32>), source) : (object)Read((System.Collections.Generic.KeyValuePair<System.Int32,System.Int32>) value, source));
		case 51: return (value == null ? (object)Read(default(DatingTasprSnake.TinySettings.ChestRestrictionTypeEnum), source) : (object)Read((DatingTasprSnake.TinySettings.ChestRestrictionTypeEnum) value, source));

		}
	}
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
		return (value == null ? (object)Read(default(RalroRo.IAPStoreEntryProductType), source) : (object)Read((RalroRo.IAPStoreEntryProductType) value, source));
	}
	internal static object ReadAndroidPlatformEnum(object value, ProtoBuf.ProtoReader source) {
		return (value == null ? (object)Read(default(RalroRo.AndroidPlatformEnum), source) : (object)Read((RalroRo.AndroidPlatformEnum) value, source));
	}
	internal static object ReadCurrencyType(object value, ProtoBuf.ProtoReader source) {
		return (value == null ? (object)Read(default(DatingTasprSnake.CurrencyType), source) : (object)Read((DatingTasprSnake.CurrencyType) value, source));
	}
	internal static object ReadKeyValuePairInt32Int32(object value, ProtoBuf.ProtoReader source) {
		return (value == null ? (object)Read(default(System.Collections.Generic.KeyValuePair<System.Int32,System.Int32>), source) : (object)Read((System.Collections.Generic.KeyValuePair<System.Int32,System.Int32>) value, source));
	}
	internal static object ReadChestRestrictionTypeEnum(object value, ProtoBuf.ProtoReader source) {
		return (value == null ? (object)Read(default(DatingTasprSnake.TinySettings.ChestRestrictionTypeEnum), source) : (object)Read((DatingTasprSnake.TinySettings.ChestRestrictionTypeEnum) value, source));
	}
#endregion
}
#pragma warning restore 618, 612, 414
