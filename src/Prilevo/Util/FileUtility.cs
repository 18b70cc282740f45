using System.IO;

namespace Prilevo.Util
{
    public static class FileUtility
    {
        private static readonly char[] Separators = { '\\', '/' };

        /// <summary>
        /// The part of the path after its last separator; both \ and / separate.
        /// </summary>
        public static string GetFileName(string path)
        {
            return path.Substring(path.LastIndexOfAny(Separators) + 1);
        }

        /// <summary>
        /// Creates the folder that the file lies in.
        /// </summary>
        public static void MakeSureDirectoryExists(string filePath)
        {
            int index = filePath.LastIndexOfAny(Separators);
            if (index > 0)
            {
                Directory.CreateDirectory(filePath.Substring(0, index));
            }
        }
    }
}
