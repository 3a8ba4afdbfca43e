/*
 * Protobuf record of hits for one special ability. AbilityType holds TOWER_ABILITY (0) or
 * NON_TOWER_ABILITY (1), the same values LevelStat tallies.
 */
using System;
using ProtoBuf;

[global::System.Serializable]
[global::ProtoBuf.ProtoContract]
public class SpecialAbilityStat
{
	public const global::System.Int32 TOWER_ABILITY = 0;

	public const global::System.Int32 NON_TOWER_ABILITY = 1;

	[global::ProtoBuf.ProtoMember(1)]
	public global::System.Int32 AbilityType;

	[global::ProtoBuf.ProtoMember(2)]
	public global::System.Int32 HitCount;
}
