/*
 * Well-known folders: Documents is the app's writable data folder (with a trailing slash);
 * AssetFolder is the project's asset folder and LibraryRalroRoDir the framework's folder in the
 * project's Library beside it.
 */
using System.IO;
using UnityEngine;

namespace RalroRo.Helpers
{
    public static class PathHelper
    {
        public static string Documents
        {
            get { return Application.persistentDataPath + "/"; }
        }

        public static string AssetFolder
        {
            get { return Application.dataPath; }
        }

        public static string LibraryRalroRoDir
        {
            get { return Path.GetDirectoryName(Application.dataPath) + "/Library/RalroRo"; }
        }
    }
}
