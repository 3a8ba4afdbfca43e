/// <summary>
/// Where a description box opens relative to the pointed place.
/// </summary>
public enum DescriptionGUIPosition
{
    Middle
}
