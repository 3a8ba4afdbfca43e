/*
 * Which platform plugins the build includes; read by the build post-process through
 * [PostProcessClass] (AdMobAndroidClient).
 */
namespace RalroRo.Settings.Platform
{
    public class PlatformSettings : ScriptableObjectBase<PlatformSettings>
    {
        public bool AdMob;
    }
}
