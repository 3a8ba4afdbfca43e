/*
 * How a bundle manifest entry's texture is loaded; stored as one signed byte, Texture by default.
 */
namespace FlatBufferClasses
{

public enum TextureLoadType : sbyte
{
 Texture = 0,
};


}
