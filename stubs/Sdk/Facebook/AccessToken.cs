// Stand-in for the Facebook Unity SDK's AccessToken: named by the in-tree result interfaces; the stand-in never issues one.
namespace Facebook.Unity
{
    public class AccessToken
    {
    }
}
