/// <summary>
/// One argument of a RalroRoEvent: its type and the value of that type.
/// </summary>
[System.Serializable]
public class RalroRoEventParam
{
    /// <summary>
    /// Chooses which one of the value fields below GetCurrentParam reads; the other fields keep
    /// whatever they hold and are ignored.
    /// </summary>
    public enum ParamTypeEnum
    {
        Int,
        Float,
        String,
        Bool,
        Object,
    }

    public ParamTypeEnum ParamType;

    public int IntValue;
    public float FloatValue;
    public string StringValue;
    public bool BoolValue;
    public UnityEngine.Object ObjectValue;

    public object GetCurrentParam
    {
        get
        {
            switch (ParamType)
            {
                case ParamTypeEnum.Int: return IntValue;
                case ParamTypeEnum.Float: return FloatValue;
                case ParamTypeEnum.String: return StringValue;
                case ParamTypeEnum.Bool: return BoolValue;
                // Object, and any number outside the enum, land here and return ObjectValue, which
                // may be null; the other cases return their value boxed.
                default: return ObjectValue;
            }
        }
    }
}
