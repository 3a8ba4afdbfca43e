/*
 * Tags a category field with a group number and an optional dependency.
 */
using System;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class TinyAchievementAttribute : Attribute
{
	public int Group;

	public DependencyTypeEnum DependencyType;

	public object DependencyEnumValue;
}
