/*
 * Vungle's Android client. Its Show does nothing, and IsAvailable and CheckReward always return
 * false, like the other Android ad clients here.
 */
namespace RalroRo.Advertise
{
    public class VungleAndroidClient : IVungleFactory
    {
        public void Show()
        {
        }

        public bool IsAvailable()
        {
            return false;
        }

        public bool CheckReward()
        {
            return false;
        }
    }
}
