using System;

/// <summary>
/// Leaves a field or property out of JsonSerializer's output, its input, or both.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class JsonIgnoreAttribute : Attribute
{
    public JsonIgnoreWhen When;

    public JsonIgnoreAttribute(JsonIgnoreWhen when)
    {
        When = when;
    }
}
