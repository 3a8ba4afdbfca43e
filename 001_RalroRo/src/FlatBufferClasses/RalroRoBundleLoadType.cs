/*
 * Where a bundle manifest entry is loaded from; stored as one signed byte, Resources by default.
 */
namespace FlatBufferClasses
{

public enum RalroRoBundleLoadType : sbyte
{
 Resources = 0,
};


}
