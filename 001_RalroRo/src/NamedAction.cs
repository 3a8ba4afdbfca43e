using System;

using UnityEngine;

/// <summary>
/// Pairs a callback with a label for identification.
/// </summary>
public class NamedAction
{
    public string Name;
    public Action Action;
}
