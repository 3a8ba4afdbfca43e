/*
 * Per-bow player state serialized with protobuf-net under tags 1 to 3.
 */
using ProtoBuf;

[ProtoContract]
public class Bow
{
	[ProtoMember(1)]
	public bool Equipped;

	[ProtoMember(2)]
	public bool Bought;

	[ProtoMember(3)]
	public bool Seen;
}
