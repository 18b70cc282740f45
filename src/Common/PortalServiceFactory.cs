using System;
using System.Configuration;
using System.Net;
using System.Runtime.InteropServices;
using Prilevo.English.Listening.Client.Common.PortalWS;

namespace Prilevo.English.Listening.Client.Common
{
    public static class PortalServiceFactory
    {
        // One container for every proxy, so the portal's login session carries from Login to
        // Logout and Purchase.
        private static readonly CookieContainer Cookies = new CookieContainer();

        /// <summary>
        /// The proxy, its address from the PortalServiceUrl setting of the program's config file
        /// (EnglishListening.exe.config, whichever process hosts the program).
        /// </summary>
        public static PortalService CreateService()
        {
            PortalService service = new PortalService();
            service.Url = ConfigurationManager.OpenExeConfiguration(typeof(PortalServiceFactory).Assembly.Location)
                .AppSettings.Settings["PortalServiceUrl"].Value;
            service.CookieContainer = Cookies;
            return service;
        }

        /// <summary>
        /// Hands the portal session's cookies to the system browser's cookie store (Windows only),
        /// then opens the URL.
        /// </summary>
        public static void OpenUrlWithCookies(string url)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                foreach (Cookie cookie in Cookies.GetCookies(new Uri(Global.Service.Url)))
                {
                    InternetSetCookie(url, cookie.Name, cookie.Value);
                }
            }
            Global.OpenUrl(url);
        }

        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InternetSetCookie(string url, string cookieName, string cookieData);
    }
}
