/*
 * An empty behaviour class with no members of its own.
 */
using UnityEngine.Serialization;

public class RuntimeRawImageSwitcher : RalroRoBehaviour
{
}
