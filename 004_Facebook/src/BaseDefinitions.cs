/// <summary>
/// Shared game definitions: enums for arrow, enemy, hit, currency, reward, tutorial and
/// server-response kinds, and small interfaces through which arrows hit targets, effects act on
/// enemies and tutorial elements are drawn. Most enums fix their numeric values explicitly, so
/// reordering members keeps each code. Enums without explicit values number members by position
/// from 0. Adding a member in the middle of one of those enums shifts every later code.
/// </summary>
public enum ArrowType
{
	Normal				= 0,
	Explosive			= 1,
	Electric			= 2,
	Fire				= 3,
	ArmorPiercing		= 4,
	Frozen				= 5,
}
public enum BaseType
{
	Enemy			= 0,
	Piercing		= 1,
	Fire			= 2,
	Explosion		= 3,
	Lightninh		= 4,
}
public enum ChestTypeEnum
{
	None	= 0,
	Normal	= 1,
	Rewarded = 2
}
/// <summary>
/// Mixes money units such as Gold and Gem with purchase actions such as Refill and Unlock. Explicit
/// values keep each code stable if members are reordered.
/// </summary>
public enum CurrencyType
{
    RealMoney = 0,
    Gold = 1,
    Gem = 2,
    Advert = 3,
    Quantity = 4,
    Refill = 5,
    Unlock = 6,
    XP = 7,
    SpeedUp = 8,
    Storage = 9,
    RandomArrow = 10,
	HPRefill = 11,
	TowerCDRefill = 12,
	NonTowerCDRefill = 13,
	IngameArrowRefill = 14
}
public enum DependencyTypeEnum
{
	None = 0,
	Enemy = 1,
	Arrow = 2,
}
/// <summary>
/// No explicit values, so GoblinScout is 0 and ScareCrow is 10. Inserting a member renumbers all
/// members after it.
/// </summary>
public enum EnemyTypeEnum
{
    GoblinScout,
    GoblinWarrior,
    GoblinBomber,
    GoblinElite,
    GoblinPhalanx,
    GoblinArcher,
    GoblinMiner,
    GoblinMage,
    OrcNormal,
    OrcElit,
    ScareCrow,
}
/// <summary>
/// StartString and EndString are XML comment markers that bracket a manifest block. ManifestString
/// holds one {0} placeholder, the android:host of the amzn data element, so string.Format needs
/// exactly one argument.
/// </summary>
public static class GameCenterAmazon
{
	public const string StartString = "    <!-- GameCenterAmazon Start -->";
	public const string EndString = "    <!-- GameCenterAmazon End -->";
	public const string ManifestString = "    <activity android:name=\"com.amazon.ags.html5.overlay.GameCircleUserInterface\" android:theme=\"@style/GCOverlay\">\n    </activity>\n    <activity android:name=\"com.amazon.identity.auth.device.authorization.AuthorizationActivity\" android:theme=\"@android:style/Theme.NoDisplay\" android:allowTaskReparenting=\"true\" android:launchMode=\"singleTask\">\n      <intent-filter>\n        <action android:name=\"android.intent.action.VIEW\" />\n        <category android:name=\"android.intent.category.DEFAULT\" />\n        <category android:name=\"android.intent.category.BROWSABLE\" />\n        <data android:host=\"{0}\" android:scheme=\"amzn\" />\n      </intent-filter>\n    </activity>\n    <activity android:name=\"com.amazon.ags.html5.overlay.GameCircleAlertUserInterface\" android:theme=\"@style/GCAlert\">\n    </activity>\n    <receiver android:name=\"com.amazon.identity.auth.device.authorization.PackageIntentReceiver\" android:enabled=\"true\">\n      <intent-filter>\n        <action android:name=\"android.intent.action.PACKAGE_INSTALL\" />\n        <action android:name=\"android.intent.action.PACKAGE_ADDED\" />\n        <data android:scheme=\"package\" />\n      </intent-filter>\n    </receiver>";
	public const string ApiKeyFileName = "api_key.txt";
}
public enum HitEffectTypeEnum
{
	Normal,
	ArmorPiercer,
	Grass,
	Metal,
	Stone,
	Wood,
	Shield,
	None,
}
public enum HitTypeEnum
{
	Head = 0,
	Chest = 1,
	LegLeft = 2,
	LegRight = 3,
	Shield = 4,

	/// <summary>
	/// Values 5 to 7 continue after the four body parts and Shield.
	/// </summary>
	ChestShield = 5,
	HeadShield = 6,
	Effect = 7,
	Generic = 8,
}
/// <summary>
/// DestroySelf receives the Arrow involved in the destruction.
/// </summary>
public interface IDestroyableEnemyProjectile
{
	void DestroySelf (Arrow arrow);
}
/// <summary>
/// Each method takes the target enemy, so one effect instance is not tied to a single enemy.
/// </summary>
public interface IEffect
{
	int ID { get; }
	BaseEnemy.StatusEffect EffectType { get; }
	void StartEffect (BaseEnemy enemy);
	void ForceEnableEffect (BaseEnemy enemy);
	void StopEffect (BaseEnemy enemy);
}
/// <summary>
/// Takes the hit location, arrow kind and damage and returns a bool result.
/// </summary>
public interface IHit
{
	bool Hit (HitTypeEnum hitType, ArrowType arrowType, int damage);
}
public interface IMessageDrawer
{
	void Draw (TutorialElement element);
	void Close ();
}
public interface IReset
{
	void Reset ();
}
public interface IRuntimeAtlasChanged
{
	void OnTextureChanged ();
}
public enum LevelRewardSourceType
{
    FirstCompletition = 0,
    Star = 1,
    Enemy = 2,
}
public enum LevelRewardType
{
    Normal = 0,
    Reduced = 1,
    None = 2,
}
public enum LevelSettingTypeEnum
{
	Man = 0,
	Dwarf = 1,
	Elf = 2,
}
public enum SpecialType
{
	Tar   = 0,
	Arrow = 1
}
public enum TowerDestroyTypeEnum
{
	Normal,
	Orc,
	Bomber,
}
/// <summary>
/// Members are distinct powers of two, so Finger | Message combines to 3.
/// </summary>
[System.FlagsAttribute]
public enum TutorialElementTypeEnum
{
	Finger	= 1 << 0,
	Message	= 1 << 1,
}
public enum TutorialTypeEnum
{
	Usable				= 0,
	Enemy 				= 1,
	First				= 2,
	NormalArrowProduction= 3,
	SpecialArrowProduction= 4,
    Arrow				= 5,
    FrostArrow			= 6,
    ArmorPiercingArrow	= 7,
    Intro2				= 8,
}
/// <summary>
/// Null is 0, the default value of an unassigned field of this enum.
/// </summary>
public enum WSResponseCodeEnum
{
	Null			= 0,
	Error			= 1,
    OK				= 2,
    Multipart		= 3,
    ServerError		= 4,
    MissingVersion	= 5,
}
