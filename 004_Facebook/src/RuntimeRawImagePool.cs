/*
 * Pool of RuntimeRawImage components, adding no members to ComponentPool.
 */
using UnityEngine.Serialization;
using UnityEngine.UI;

public class RuntimeRawImagePool : ComponentPool<RuntimeRawImage>
{
}
