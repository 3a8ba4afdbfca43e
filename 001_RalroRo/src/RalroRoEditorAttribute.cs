/*
 * Marks a method that the editor offers as a button; the optional text is the button's label.
 */
using System;

// ReSharper disable once CheckNamespace
[AttributeUsage(AttributeTargets.Method)]
public class RalroRoEditorAttribute : Attribute
{
    public string Name;

    public RalroRoEditorAttribute()
    {
    }

    public RalroRoEditorAttribute(string name)
    {
        Name = name;
    }
}
