using System.IO;
using System.Linq;

namespace TelroFen.Utilities
{
    public class StringUtils
    {
        /// <summary>
        /// Replaces the characters a Windows file name cannot hold with '_'. Folder separators
        /// stay, so the name may carry subfolders.
        /// </summary>
        public static string PrepareFileName(string fileName)
        {
            foreach (char c in Path.GetInvalidFileNameChars().Concat(":*?\"<>|"))
            {
                if (c != '\\' && c != '/')
                    fileName = fileName.Replace(c, '_');
            }
            return fileName.Trim();
        }
    }
}
