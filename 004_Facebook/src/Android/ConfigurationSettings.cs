/*
 * Keeps a list of Android build toolchain configurations as a lazily created singleton saved as
 * JSON under the assets' Plugins folder. The index of the selected entry lives in a separate text
 * file, and Config combines the two to return the selected entry.
 */
using System.Collections.Generic;
using System.IO;
using RalroRo.Extensions;

namespace Android
{
    public class ConfigurationSettings
    {
        private static ConfigurationSettings instance;
        private static string INDEX_FILE = RalroRo.Helpers.PathHelper.LibraryRalroRoDir + "/ConfigurationIndex.txt";
        private static string CONFIGURATION_DIRECTORY = RalroRo.Helpers.PathHelper.AssetFolder + "/Plugins/ExternalAndroid/Data";
        private static string CONFIGURATION_FILE = CONFIGURATION_DIRECTORY + "/Configuration.txt";

        public static int ConfigurationIndex
        {
            get
            {
                // A missing index file selects entry 0.
                return File.Exists(INDEX_FILE) ? RalroRo.Helpers.FileHelper.ReadAllText(INDEX_FILE).ToInt32() : 0;
            }
            set
            {
                RalroRo.Helpers.FileHelper.WriteAllText(INDEX_FILE, value.ToStringFast());
            }
        }

        public List<Configuration> Configurations;

        public static ConfigurationSettings Instance
        {
            get
            {
                if (instance == null)
                {
                    RalroRo.Helpers.DirectoryHelper.CreateIfNotExists(CONFIGURATION_DIRECTORY);
                    // Without a saved file the instance starts with one default Configuration, so
                    // index 0 is valid; the directory is created first so that Save can write into
                    // it.
                    instance = File.Exists (CONFIGURATION_FILE) ? CONFIGURATION_FILE.FromJson<ConfigurationSettings>() : new ConfigurationSettings { Configurations = new List<Configuration> { new Configuration() } };
                }
                return instance;
            }
        }

	    public static void Save()
	    {
            // Nothing is written until Save is called; edits to Instance stay in memory.
            RalroRo.Helpers.FileHelper.WriteAllText(CONFIGURATION_FILE, Instance.ToJsonPretty(false));
	    }

		public Configuration Config
		{
			get  
			{
				// An index outside the list throws ArgumentOutOfRangeException from the List
				// indexer.
				return Configurations[ConfigurationIndex];
			}
		}
    }

	public class Configuration
	{
		public string Name;
		public string OpenSSLFolder;
		public string AndroidSDKFolder;
		public string JavaHomeFolder;
		public string ExternalToolsFolder;
		public string SevenZipFile;
		public int CacheServerEnabled;
		public string CacheServerIP;
	};
}// namespace Android
