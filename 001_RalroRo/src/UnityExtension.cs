using System.Reflection;

public static class UnityExtension
{
    /// <summary>
    /// Writes a persistent onClick entry through reflection on UnityEvent's non-public members.
    /// Slot 0 is always overwritten, and an empty slot is added first when none exists.
    /// </summary>
    public static void SetButtonPersistentListener(this UnityEngine.UI.Button button, UnityEngine.Object methodParent, MethodInfo method)
    {
        // These lookups rely on the member names of the UnityEngine.UI and UnityEvent versions in
        // use and throw if they change.
        var buttonClick = typeof(UnityEngine.UI.Button).GetField("m_OnClick", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(button);
        var number = (int)buttonClick.GetType().GetMethod("GetPersistentEventCount", BindingFlags.Public | BindingFlags.Instance).Invoke(buttonClick, null);

        if (number == 0)
        {
            // Adding UnityEvents if button has no listeners
            buttonClick.GetType().GetMethod("AddPersistentListener", BindingFlags.NonPublic | BindingFlags.Instance, null, CallingConventions.Any, new System.Type[] { }, null)
                .Invoke(buttonClick, null);
        }

        buttonClick.GetType().GetMethod("RegisterPersistentListener", BindingFlags.NonPublic | BindingFlags.Instance, null, CallingConventions.Any,
            new System.Type[] { typeof(int), typeof(System.Object), typeof(MethodInfo) }, null)
            .Invoke(buttonClick, new object[] { 0, methodParent, method });
    }

    /// <summary>
    /// Same as the overload above, but the persistent call passes the given int to the method named
    /// by the string.
    /// </summary>
    public static void SetButtonPersistentListener(this UnityEngine.UI.Button button, UnityEngine.Object methodParent, string method, int number)
    {
        var buttonClick = typeof(UnityEngine.UI.Button).GetField("m_OnClick", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(button);
        var buttonClicksCount = (int)buttonClick.GetType().GetMethod("GetPersistentEventCount", BindingFlags.Public | BindingFlags.Instance).Invoke(buttonClick, null);

        if (buttonClicksCount == 0)
        {
            // Adding UnityEvents if button has no listeners
            buttonClick.GetType().GetMethod("AddPersistentListener", BindingFlags.NonPublic | BindingFlags.Instance, null, CallingConventions.Any, new System.Type[] { }, null)
                .Invoke(buttonClick, null);
        }

        // m_PersistentCalls is declared two base types above the button's click event type.
        var m_PersistentCalls = buttonClick.GetType().BaseType.BaseType.GetField("m_PersistentCalls", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(buttonClick);

        m_PersistentCalls.GetType().GetMethod("RegisterIntPersistentListener", BindingFlags.Public | BindingFlags.Instance, null, CallingConventions.Any,
            new System.Type[] { typeof(int), typeof(UnityEngine.Object), typeof(int), typeof(string) }, null)
            .Invoke(m_PersistentCalls, new object[] { 0, methodParent, number, method });
    }

    /// <summary>
    /// Always returns false.
    /// </summary>
    public static bool IsGUIDFileExists(this string GUID)
    {
        return false;
    }
}
