using System;
using System.Configuration;
using System.Net;
using System.Text;

namespace Prilevo.Web.ThirdParty
{
    /// <summary>
    /// Client of the translation web service, whose address is the TranslationServiceUrl setting
    /// of the program's config file.
    /// </summary>
    public static class GoogleTranslation
    {
        public static string Translate(string text, string from, string to)
        {
            string url = string.Format("{0}?text={1}&from={2}&to={3}",
                ConfigurationManager.OpenExeConfiguration(typeof(GoogleTranslation).Assembly.Location)
                    .AppSettings.Settings["TranslationServiceUrl"].Value,
                Uri.EscapeDataString(text), Uri.EscapeDataString(from), Uri.EscapeDataString(to));
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                return client.DownloadString(url);
            }
        }
    }
}
