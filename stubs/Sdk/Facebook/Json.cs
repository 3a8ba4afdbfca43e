// Stand-in for Facebook.MiniJSON's Json: Serialize hands the work to System.Text.Json.
namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj)
        {
            return System.Text.Json.JsonSerializer.Serialize(obj, obj != null ? obj.GetType() : typeof(object));
        }
    }
}
