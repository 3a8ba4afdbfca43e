/*
 * Where HierarchyResolver starts its search: the given object or the top of its hierarchy.
 */

// ReSharper disable once CheckNamespace
public enum HierarchySerachTypeEnum
{
    Self,
    HighestParent
}
