using System.Collections;

/// <summary>
/// Pairs a coroutine with a label for identification.
/// </summary>
public class NamedEnumerator
{
    public string Name;
    public IEnumerator Enumerator;
}
