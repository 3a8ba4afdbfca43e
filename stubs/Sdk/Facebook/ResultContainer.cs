// Stand-in for the Facebook Unity SDK's ResultContainer: named by the in-tree mobile result handler only.
namespace Facebook.Unity
{
    internal class ResultContainer
    {
    }
}
