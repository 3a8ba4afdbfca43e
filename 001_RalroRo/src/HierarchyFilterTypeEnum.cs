/*
 * How HierarchyResolver matches an object's name against the pattern.
 */

// ReSharper disable once CheckNamespace
public enum HierarchyFilterTypeEnum
{
    /// <summary>The name equals the pattern.</summary>
    Exact,
    /// <summary>The name contains the pattern.</summary>
    Contains,
    /// <summary>The pattern is a regular expression that the name matches.</summary>
    Filtered,
    /// <summary>The name equals the pattern; the component may also sit below the matched object.</summary>
    Deep
}
