/*
 * Protobuf analytics records: a refill purchase with its price and the arrows it bought, and an
 * arrow type and quantity pair shared with speed-up stats. A session is recorded by its ID and
 * start and end times.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

[global::System.Serializable]
[global::ProtoBuf.ProtoContract]
public class RefillStat
{
	[global::ProtoBuf.ProtoMember(1)]
	public global::System.Int32 Price;

	/// <summary>
	/// Starts empty so entries can be added without a null check.
	/// </summary>
	[global::ProtoBuf.ProtoMember(2)]
	public global::System.Collections.Generic.List<ArrowItemStat> ArrowRefills = new global::System.Collections.Generic.List<ArrowItemStat>();
}

[global::System.Serializable]
[global::ProtoBuf.ProtoContract]
public class ArrowItemStat
{
	[global::ProtoBuf.ProtoMember(1)]
	public global::System.Int32 ArrowType;

	[global::ProtoBuf.ProtoMember(2)]
	public global::System.Int32 ArrowQuantity;
}
[global::ProtoBuf.ProtoContract]
public class Session
{
	[global::ProtoBuf.ProtoMember(1)]
	public global::System.Int64 StartTime;

	[global::ProtoBuf.ProtoMember(2)]
	public global::System.Int64 EndTime;

	[global::ProtoBuf.ProtoMember(3)]
	public global::System.Int32 SessionID;
}
