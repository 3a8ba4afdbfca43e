/*
 * Property attribute carrying a member name plus one value or an array of values, empty by
 * default.
 */
using UnityEngine;

public class ShowIfAttribute: PropertyAttribute
{
    public string Name;
    public object Value;
    public object[] Values = new object[0];

}
