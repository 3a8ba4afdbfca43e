/*
 * Component holding one flag, Overriden, that is false by default.
 */
using UnityEngine;

public class SortEdit : MonoBehaviour {

	public bool Overriden = false;
}
