/*
 * Static pass-throughs to System.IO, so they keep its rules: CreateDirectory does nothing for an
 * existing folder, and DeleteFile does not fail for a missing file in an existing folder.
 */
using System.IO;

namespace TelroFen.Utilities
{
    public class InputOutputUtilities
    {
        public static bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public static void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        public static bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public static void DeleteFile(string path)
        {
            File.Delete(path);
        }
    }
}
