/*
 * Holds Android setup text for the ad SDK: manifest activity entries between start and end
 * markers, the permissions it needs, string-resource names, and Java lines for the Create, Resume
 * and Pause calls. It also holds Java method bodies named to match AdColony's ShowAdColony and
 * IsAdColonyAvailable constants. Its own Show does nothing, IsAvailable always returns false, and
 * ReceivesCallback always returns true.
 */
namespace RalroRo.Advertise
{
	public class AdColonyAndroidClient: IAdColonyFactory
	{
		public static string CurrentVersion = "2.0.7";

		/// <summary>
		/// These marker comments wrap the three activity entries in ManifestString.
		/// </summary>
		public const string StartString = "    <!-- AdColony Start -->";
		public const string EndString = "    <!-- AdColony End -->";

		public const string ManifestString = "    <activity android:name=\"com.jirbo.adcolony.AdColonyOverlay\" android:configChanges=\"keyboardHidden|orientation|screenSize\" android:theme=\"@android:style/Theme.Black.NoTitleBar.Fullscreen\" />\n"
			+ "    <activity android:name=\"com.jirbo.adcolony.AdColonyFullscreen\" android:configChanges=\"keyboardHidden|orientation|screenSize\" android:theme=\"@android:style/Theme.Black.NoTitleBar.Fullscreen\" />\n"
				+ "    <activity android:name=\"com.jirbo.adcolony.AdColonyBrowser\" android:configChanges=\"keyboardHidden|orientation|screenSize\" android:theme=\"@android:style/Theme.Black.NoTitleBar.Fullscreen\" />";

		/// <summary>
		/// These are names of Android string resources read by the generated Create line.
		/// </summary>
		public const string AppId = "adcolonyAppId";
		public const string ZoneId = "adcolonyZoneId";
		public const string AppStore = "adcolonyAppStore";
		public const string AppStoreValue = "store:google";

		public static string[] Permissions = new string[] {
			"android.permission.INTERNET",
			"android.permission.WRITE_EXTERNAL_STORAGE",
			"android.permission.ACCESS_NETWORK_STATE",
			"android.permission.READ_PHONE_STATE"
		};

		public const string CreateMethodName = "com.RalroRo.AdColonyInterface.Create";
		/// <summary>
		/// The line is built by concatenation, so its arguments are this, then
		/// getText(R.string.adcolonyAppStore), then app id, then zone id, each with toString().
		/// </summary>
		public const string CreateMethodInCreate = "\t\t"+CreateMethodName+"(this, getText(R.string."+AppStore +").toString(), getText(R.string."+AppId+").toString(), getText(R.string."+ZoneId+").toString());";
		public const string ResumeMethodName = "com.RalroRo.AdColonyInterface.Resume";
		public const string ResumeMethodInResume = "\t\t"+ResumeMethodName+"();";
		public const string PauseMethodName = "com.RalroRo.AdColonyInterface.Pause";
		public const string PauseMethodInPause = "\t\t"+PauseMethodName+"();";
		/// <summary>
		/// Holds the fully qualified names of the three calls used in the lines above.
		/// </summary>
		public static string[] Functions = new string[] {
			CreateMethodName,
			ResumeMethodName,
			PauseMethodName
		};

		/// <summary>
		/// Holds Java source with a leading newline and tab indentation. Its method name equals
		/// AdColony.ShowAdColonyMethodName.
		/// </summary>
		public const string ShowAdColonyMethod = "\n" +
			"\tpublic void ShowAdColony() {\n" +
			"\t\tcom.RalroRo.AdColonyInterface.Show();\n" +
			"\t}";

		public const string IsAdColonyAvailableMethod = "\n" +
			"\tpublic boolean IsAdColonyAvailable() {\n" +
			"\t\treturn com.RalroRo.AdColonyInterface.IsAvailable();\n" +
			"\t}";

		public void Show() {
		}

		public bool IsAvailable() {
			return false;
		}

		public bool ReceivesCallback() {
			return true;
		}
	}
}
