/*
 * Directory helpers by full path.
 */
using System.IO;

namespace RalroRo.Helpers
{
    public static class DirectoryHelper
    {
        public static void CreateIfNotExists(string path)
        {
            // CreateDirectory also makes missing parent folders; the check skips the call when the
            // folder already exists.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}
