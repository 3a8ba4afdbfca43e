// Stand-in for the Facebook Unity SDK's IFacebookCallbackHandler: the base of the in-tree mobile callback handler; nothing implements it here.
namespace Facebook.Unity
{
    internal interface IFacebookCallbackHandler
    {
    }
}
