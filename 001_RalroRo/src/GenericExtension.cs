using System;
using UnityEngine;

public static class GenericExtension {
	public static string PrintIsNull<T>(this T nullableObject)
	{
		// For UnityEngine.Object types the overloaded equality also reports destroyed objects as
		// null.
		return nullableObject == null ? "null" : "not null";
	}

	public static string NameOrNull<T>(this T nullableObject) where T : UnityEngine.Object
	{
		// Uses Unity's equality, so a destroyed object prints null instead of throwing on name.
		return nullableObject == null ? "null" : nullableObject.name;
	}
}
