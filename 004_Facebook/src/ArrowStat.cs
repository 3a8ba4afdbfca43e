/*
 * Protobuf record of one arrow shot: its arrow type, whether it hit, and the kind of hit.
 */
using System;
using ProtoBuf;

[global::System.Serializable]
[global::ProtoBuf.ProtoContract]
public class ArrowStat
{
	[global::ProtoBuf.ProtoMember(1)]
	public global::System.Int32 ArrowType;

	[global::ProtoBuf.ProtoMember(2)]
	public global::System.Boolean DidHit;

	[global::ProtoBuf.ProtoMember(3)]
	public global::System.Int32 HitTypeInternal;

	/// <summary>
	/// Typed view over HitTypeInternal. The enum travels as its integer value because only the
	/// Int32 field carries a ProtoMember tag.
	/// </summary>
	public HitTypeEnum HitType
	{
		get
		{
			return (global::HitTypeEnum)this.HitTypeInternal;
		}
		set
		{
			this.HitTypeInternal = global::System.Convert.ToInt32(value);
		}
	}
}
