/*
 * Defines the tree of achievement categories as ID4 values. Each root is a numbered value, such as
 * Kill (2) or Shoot (3), and each child is taken by indexing its parent. The static constructor
 * must assign every parent before its children. Attributes on many of the leaves record a group
 * number and, for some, the enemy or arrow type they depend on. GenerateNewMissions fills the
 * first three slots of a caller's mission array with fresh Mission objects.
 */
using System.Collections.Generic;
using RalroRo;
using RalroRo.Components;
using UnityEngine;

public static class AchievementCategoryType
{
	/// <summary>
	/// Assigned as (ID4)1 at the end of the static constructor; the category roots are numbered
	/// from 2 upward.
	/// </summary>
	public static readonly ID4 None;

	/// <summary>
	/// Root 2. Its children are Kill_Goblin at index 0 and Kill_Orc at index 1, and each of those
	/// has its own indexed children.
	/// </summary>
	public static readonly ID4 Kill;

	/// <summary>
	/// Each Group number equals the cast value of the root above it: 2 for Kill, 3 for Shoot, 4 for
	/// Hit and 5 for Death_By.
	/// </summary>
	[TinyAchievement(Group = 2)]
	public static readonly ID4 Kill_Goblin;

	[TinyAchievement(Group = 2)]
	public static readonly ID4 Kill_Goblin_Scout;

	/// <summary>
	/// DependencyType and DependencyEnumValue pair a category with an enemy or arrow kind.
	/// Kill_Goblin and Kill_Goblin_Scout carry only a group.
	/// </summary>
	[TinyAchievement(Group = 2, DependencyType = DependencyTypeEnum.Enemy, DependencyEnumValue = EnemyTypeEnum.GoblinWarrior)]
	public static readonly ID4 Kill_Goblin_Warrior;

	[TinyAchievement(Group = 2, DependencyType = DependencyTypeEnum.Enemy, DependencyEnumValue = EnemyTypeEnum.GoblinBomber)]
	public static readonly ID4 Kill_Goblin_Bomber;

	[TinyAchievement(Group = 2, DependencyType = DependencyTypeEnum.Enemy, DependencyEnumValue = EnemyTypeEnum.GoblinElite)]
	public static readonly ID4 Kill_Goblin_Elite;

	[TinyAchievement(Group = 2, DependencyType = DependencyTypeEnum.Enemy, DependencyEnumValue = EnemyTypeEnum.GoblinPhalanx)]
	public static readonly ID4 Kill_Goblin_Phalanx;

	[TinyAchievement(Group = 2, DependencyType = DependencyTypeEnum.Enemy, DependencyEnumValue = EnemyTypeEnum.GoblinArcher)]
	public static readonly ID4 Kill_Goblin_Archer;

	[TinyAchievement(Group = 2, DependencyType = DependencyTypeEnum.Enemy, DependencyEnumValue = EnemyTypeEnum.GoblinMiner)]
	public static readonly ID4 Kill_Goblin_Miner;

	[TinyAchievement(Group = 2, DependencyType = DependencyTypeEnum.Enemy, DependencyEnumValue = EnemyTypeEnum.GoblinMage)]
	public static readonly ID4 Kill_Goblin_Mage;

	[TinyAchievement(Group = 2, DependencyType = DependencyTypeEnum.Enemy, DependencyEnumValue = EnemyTypeEnum.OrcNormal)]
	public static readonly ID4 Kill_Orc;

	[TinyAchievement(Group = 2, DependencyType = DependencyTypeEnum.Enemy, DependencyEnumValue = EnemyTypeEnum.OrcNormal)]
	public static readonly ID4 Kill_Orc_Normal;

	[TinyAchievement(Group = 2, DependencyType = DependencyTypeEnum.Enemy, DependencyEnumValue = EnemyTypeEnum.OrcElit)]
	public static readonly ID4 Kill_Orc_Elite;

	/// <summary>
	/// Root 3, with one child per arrow kind. Shoot_Normal is the only child that names no arrow
	/// dependency.
	/// </summary>
	public static readonly ID4 Shoot;

	[TinyAchievement(Group = 3)]
	public static readonly ID4 Shoot_Normal;

	[TinyAchievement(Group = 3, DependencyType = DependencyTypeEnum.Arrow, DependencyEnumValue = ArrowType.ArmorPiercing)]
	public static readonly ID4 Shoot_ArmorPiercing;

	[TinyAchievement(Group = 3, DependencyType = DependencyTypeEnum.Arrow, DependencyEnumValue = ArrowType.Frozen)]
	public static readonly ID4 Shoot_Frozen;

	[TinyAchievement(Group = 3, DependencyType = DependencyTypeEnum.Arrow, DependencyEnumValue = ArrowType.Explosive)]
	public static readonly ID4 Shoot_Explosive;

	[TinyAchievement(Group = 3, DependencyType = DependencyTypeEnum.Arrow, DependencyEnumValue = ArrowType.Fire)]
	public static readonly ID4 Shoot_Fire;

	[TinyAchievement(Group = 3, DependencyType = DependencyTypeEnum.Arrow, DependencyEnumValue = ArrowType.Electric)]
	public static readonly ID4 Shoot_Electric;

	/// <summary>
	/// Root 4. Hit_Enemy holds six head, chest, leg and shield children, and Hit_Ground is its
	/// sibling at index 1. No Hit entry names a dependency.
	/// </summary>
	public static readonly ID4 Hit;

	[TinyAchievement(Group = 4)]
	public static readonly ID4 Hit_Enemy;

	[TinyAchievement(Group = 4)]
	public static readonly ID4 Hit_Enemy_Head;

	[TinyAchievement(Group = 4)]
	public static readonly ID4 Hit_Enemy_Chest;

	[TinyAchievement(Group = 4)]
	public static readonly ID4 Hit_Enemy_Leg;

	[TinyAchievement(Group = 4)]
	public static readonly ID4 Hit_Enemy_Shield;

	[TinyAchievement(Group = 4)]
	public static readonly ID4 Hit_Enemy_ChestShield;

	[TinyAchievement(Group = 4)]
	public static readonly ID4 Hit_Enemy_HeadShield;

	[TinyAchievement(Group = 4)]
	public static readonly ID4 Hit_Ground;

	/// <summary>
	/// Root 5. Its three children depend on the Frozen, Electric and Explosive arrow kinds.
	/// </summary>
	public static readonly ID4 Death_By;

	[TinyAchievement(Group = 5, DependencyType = DependencyTypeEnum.Arrow, DependencyEnumValue = ArrowType.Frozen)]
	public static readonly ID4 Death_By_Frozen;

	[TinyAchievement(Group = 5, DependencyType = DependencyTypeEnum.Arrow, DependencyEnumValue = ArrowType.Electric)]
	public static readonly ID4 Death_By_Electric;

	[TinyAchievement(Group = 5, DependencyType = DependencyTypeEnum.Arrow, DependencyEnumValue = ArrowType.Explosive)]
	public static readonly ID4 Death_By_Explosive;

	/// <summary>
	/// Complete_Level (6) is a root with no children, unlike Finish_Level (7), which splits three
	/// ways.
	/// </summary>
	public static readonly ID4 Complete_Level;

	public static readonly ID4 Finish_Level;

	public static readonly ID4 Finish_Level_Man;

	public static readonly ID4 Finish_Level_Dwarf;

	public static readonly ID4 Finish_Level_Elf;

	/// <summary>
	/// Root 8, with five children at indexes 0 to 4.
	/// </summary>
	public static readonly ID4 Use_Special_Ability;

	public static readonly ID4 Use_Special_Ability_Tar;

	public static readonly ID4 Use_Special_Ability_Ballista;

	public static readonly ID4 Use_Special_Ability_Hammer;

	public static readonly ID4 Use_Special_Ability_Eye;

	public static readonly ID4 Use_Special_Ability_Slow;

	/// <summary>
	/// Root 9, two levels deep: Killed_By_Goblin has three children and Killed_By_Orc has none.
	/// </summary>
	public static readonly ID4 Killed_By;

	public static readonly ID4 Killed_By_Goblin;

	public static readonly ID4 Killed_By_Goblin_Mage;

	public static readonly ID4 Killed_By_Goblin_Miner;

	public static readonly ID4 Killed_By_Goblin_Bomber;

	public static readonly ID4 Killed_By_Orc;

	/// <summary>
	/// Spend_Gold (10) and Spend_Gem (11) are separate roots with no children.
	/// </summary>
	public static readonly ID4 Spend_Gold;

	public static readonly ID4 Spend_Gem;

	/// <summary>
	/// Root 12. Its children use the same index order as Shoot's: Normal 0, ArmorPiercing 1, Frozen
	/// 2, Explosive 3, Fire 4, Electric 5.
	/// </summary>
	public static readonly ID4 Manufacture;

	public static readonly ID4 Manufacture_Normal;

	public static readonly ID4 Manufacture_ArmorPiercing;

	public static readonly ID4 Manufacture_Frozen;

	public static readonly ID4 Manufacture_Explosive;

	public static readonly ID4 Manufacture_Fire;

	public static readonly ID4 Manufacture_Electric;

	public static readonly ID4 Buy_All_Weapon;

	public static readonly ID4 Destroy;

	public static readonly ID4 Destroy_Molotov;

	public static readonly ID4 Destroy_Fireball;

	/// <summary>
	/// Shared static list with an initial capacity of 4, so every GenerateNewMissions call reuses
	/// the same instance.
	/// </summary>
	private static List<int> buffer;

	private static int[] possibleValues;

	/// <summary>
	/// Runs once, before any member is first read. Because children are indexed from their parent,
	/// moving a child line above its parent would index a parent that is still unassigned.
	/// </summary>
	static AchievementCategoryType()
	{
		// Worked example: Kill is 2, Kill_Goblin is Kill[0], and Kill_Goblin_Mage is
		// Kill_Goblin[7], which makes it three levels deep.
		Kill = (ID4)2;
		Kill_Goblin = Kill[0];
		Kill_Goblin_Scout = Kill_Goblin[0];
		Kill_Goblin_Warrior = Kill_Goblin[1];
		Kill_Goblin_Bomber = Kill_Goblin[2];
		Kill_Goblin_Elite = Kill_Goblin[3];
		Kill_Goblin_Phalanx = Kill_Goblin[4];
		Kill_Goblin_Archer = Kill_Goblin[5];
		Kill_Goblin_Miner = Kill_Goblin[6];
		Kill_Goblin_Mage = Kill_Goblin[7];
		Kill_Orc = Kill[1];
		Kill_Orc_Normal = Kill_Orc[0];
		Kill_Orc_Elite = Kill_Orc[1];
		Shoot = (ID4)3;
		Shoot_Normal = Shoot[0];
		Shoot_ArmorPiercing = Shoot[1];
		Shoot_Frozen = Shoot[2];
		Shoot_Explosive = Shoot[3];
		Shoot_Fire = Shoot[4];
		Shoot_Electric = Shoot[5];
		Hit = (ID4)4;
		Hit_Enemy = Hit[0];
		Hit_Enemy_Head = Hit_Enemy[0];
		Hit_Enemy_Chest = Hit_Enemy[1];
		Hit_Enemy_Leg = Hit_Enemy[2];
		Hit_Enemy_Shield = Hit_Enemy[3];
		Hit_Enemy_ChestShield = Hit_Enemy[4];
		Hit_Enemy_HeadShield = Hit_Enemy[5];
		Hit_Ground = Hit[1];
		Death_By = (ID4)5;
		Death_By_Frozen = Death_By[0];
		Death_By_Electric = Death_By[1];
		Death_By_Explosive = Death_By[2];
		Complete_Level = (ID4)6;
		Finish_Level = (ID4)7;
		Finish_Level_Man = Finish_Level[0];
		Finish_Level_Dwarf = Finish_Level[1];
		Finish_Level_Elf = Finish_Level[2];
		Use_Special_Ability = (ID4)8;
		Use_Special_Ability_Tar = Use_Special_Ability[0];
		Use_Special_Ability_Ballista = Use_Special_Ability[1];
		Use_Special_Ability_Hammer = Use_Special_Ability[2];
		Use_Special_Ability_Eye = Use_Special_Ability[3];
		Use_Special_Ability_Slow = Use_Special_Ability[4];
		Killed_By = (ID4)9;
		Killed_By_Goblin = Killed_By[0];
		Killed_By_Goblin_Mage = Killed_By_Goblin[0];
		Killed_By_Goblin_Miner = Killed_By_Goblin[1];
		Killed_By_Goblin_Bomber = Killed_By_Goblin[2];
		Killed_By_Orc = Killed_By[1];
		Spend_Gold = (ID4)10;
		Spend_Gem = (ID4)11;
		Manufacture = (ID4)12;
		Manufacture_Normal = Manufacture[0];
		Manufacture_ArmorPiercing = Manufacture[1];
		Manufacture_Frozen = Manufacture[2];
		Manufacture_Explosive = Manufacture[3];
		Manufacture_Fire = Manufacture[4];
		Manufacture_Electric = Manufacture[5];
		Buy_All_Weapon = (ID4)13;
		Destroy = (ID4)14;
		Destroy_Molotov = Destroy[0];
		Destroy_Fireball = Destroy[1];
		buffer = new List<int>(4);
		possibleValues = new int[3] { 25, 50, 100 };
		// None is assigned last, but the static constructor finishes before any outside code can
		// read it.
		None = (ID4)1;
	}

	/// <summary>
	/// Writes only indexes 0 to 2 and leaves any later slots untouched. An array shorter than three
	/// throws IndexOutOfRangeException, and a null array throws NullReferenceException.
	/// </summary>
	public static void GenerateNewMissions(Mission[] missions)
	{
		ListExtension.Randomize(buffer, 10, 0);
		for (int i = 0; i < 3; i++)
		{
			missions[i] = new Mission();
		}
	}
}
