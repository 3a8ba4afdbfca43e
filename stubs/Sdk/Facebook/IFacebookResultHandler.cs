// Stand-in for the Facebook Unity SDK's IFacebookResultHandler: the base of the in-tree mobile result handler; nothing implements it here.
namespace Facebook.Unity
{
    internal interface IFacebookResultHandler
    {
    }
}
