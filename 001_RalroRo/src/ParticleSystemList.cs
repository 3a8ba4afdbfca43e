using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wrapping the list lets it serialize as a single inspector field.
/// </summary>
[Serializable]
public class ParticleSystemList
{
	[SerializeField]
	public List<ParticleSystem> List;

	public ParticleSystem this[int i] { get { return List[i]; } }

	public int Count { get { return List.Count; } }
}
