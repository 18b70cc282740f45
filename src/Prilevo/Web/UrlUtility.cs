using System;

namespace Prilevo.Web
{
    public static class UrlUtility
    {
        /// <summary>
        /// The last segment of the URL's path, unescaped.
        /// </summary>
        public static string GetFileName(string url)
        {
            string path = Uri.UnescapeDataString(new Uri(url).AbsolutePath);
            return path.Substring(path.LastIndexOf('/') + 1);
        }
    }
}
