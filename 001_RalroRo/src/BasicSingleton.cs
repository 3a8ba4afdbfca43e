/*
 * A plain (non-Unity) singleton, made on first use.
 */

// ReSharper disable once CheckNamespace
public class BasicSingleton<T> where T : BasicSingleton<T>, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
