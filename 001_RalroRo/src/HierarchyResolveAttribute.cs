/*
 * Marks a field that HierarchyResolver fills from the hierarchy by name. Without a Pattern the
 * field's own name is looked for.
 */
using System;

// ReSharper disable once CheckNamespace
[AttributeUsage(AttributeTargets.Field)]
public class HierarchyResolveAttribute : Attribute
{
    public HierarchyFilterTypeEnum FilterType { get; set; }
    public string Pattern { get; set; }
    public HierarchySerachTypeEnum SearchType { get; set; }
}
