/*
 * Protobuf record of a finished level: the stars earned and the LevelStat entries behind it, with
 * the list starting empty rather than null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

[global::System.Serializable]
[global::ProtoBuf.ProtoContract]
public class CompletedLevel
{
	[global::ProtoBuf.ProtoMember(1)]
	public global::System.Int32 StarCount;

	[global::ProtoBuf.ProtoMember(2)]
	public global::System.Collections.Generic.List<LevelStat> LevelStats = new global::System.Collections.Generic.List<LevelStat>();
}
