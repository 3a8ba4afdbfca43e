/*
 * Subclass of RalroRoBehaviour that adds only a public BaseType field.
 */
using UnityEngine.SceneManagement;
#pragma warning disable 618

public class TinyBehaviour : RalroRoBehaviour
{
    public BaseType BaseType;
}
