using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ColorList
{
    [SerializeField]
    public List<Color> List;

    /// <summary>
    /// The indexer reads straight through to List with no bounds check of its own.
    /// </summary>
    public Color this[int i] { get { return List[i]; } }

    public int Count { get { return List.Count; } }

}
