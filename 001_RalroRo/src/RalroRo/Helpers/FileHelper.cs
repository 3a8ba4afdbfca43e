/*
 * File reads and writes by full path.
 */
using System.IO;

namespace RalroRo.Helpers
{
    public static class FileHelper
    {
        public static byte[] ReadAllBytes(string path)
        {
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// Replaces any existing file, but throws if the folder is missing.
        /// </summary>
        public static void WriteAllBytes(string path, byte[] bytes)
        {
            File.WriteAllBytes(path, bytes);
        }

        /// <summary>
        /// False when the write fails, instead of throwing.
        /// </summary>
        public static bool TryWriteAllBytes(string path, byte[] bytes)
        {
            // DirectoryNotFoundException and PathTooLongException derive from IOException, so
            // these also give false; other exceptions, such as a null path, still throw.
            try
            {
                File.WriteAllBytes(path, bytes);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Detects the encoding from a byte order mark, and reads UTF-8 otherwise.
        /// </summary>
        public static string ReadAllText(string path)
        {
            return File.ReadAllText(path);
        }

        public static void WriteAllText(string path, string text)
        {
            // Writes UTF-8 without a byte order mark and replaces any existing file.
            File.WriteAllText(path, text);
        }
    }
}
