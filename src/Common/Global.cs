using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Prilevo.English.Listening.Client.Common.PortalWS;

namespace Prilevo.English.Listening.Client.Common
{
    /// <summary>
    /// The program's shared state: settings, the portal service, the signed-in user, the download
    /// lists and the ads, and where they are kept on disk.
    /// </summary>
    internal static class Global
    {
        private static readonly Stopwatch StartTime = Stopwatch.StartNew();
        private static List<Category> categories;

        public static MainForm MainForm;
        public static Settings Settings = new Settings();
        public static PortalService Service = PortalServiceFactory.CreateService();
        public static bool Connected;
        public static User CurrentUser;
        public static int[] PurchasedMaterialIds = new int[0];
        public static DownloadManager DownloadManager = new DownloadManager();
        public static DownloadManager HistoryManager = new DownloadManager();
        public static AdManager AdManager = new AdManager();

        public static string ClientVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        /// <summary>
        /// The folder in the user's application data that holds the settings, ads and lists.
        /// </summary>
        public static string DataDirectory
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EnglishListening");
            }
        }

        /// <summary>
        /// All categories, loaded once from the service.
        /// </summary>
        public static List<Category> Categories
        {
            get
            {
                if (categories == null)
                {
                    categories = new List<Category>(Service.GetAllCategories());
                }
                return categories;
            }
        }

        public static Category GetCategory(int categoryId)
        {
            return Categories.Find(c => c.CategoryId == categoryId);
        }

        public static string GetCategoryName(int categoryId)
        {
            Category category = GetCategory(categoryId);
            return category != null ? category.Name : string.Empty;
        }

        public static bool Purchased(int materialId)
        {
            return PurchasedMaterialIds != null && Array.IndexOf(PurchasedMaterialIds, materialId) >= 0;
        }

        /// <summary>
        /// Runs the code and shows the message of any exception it throws.
        /// </summary>
        public static void TryCatch(Prilevo.Util.TryCatch.CodeToRun code)
        {
            try
            {
                code();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                MessageBox.Show(MainForm, ex.Message, "英棒听力", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens a web or mailto URL with the system's handler. Mono's Process.Start(url) never
        /// reaches xdg-open on Linux (it fails with "Cannot find the specified file"), so there
        /// xdg-open is started directly.
        /// </summary>
        public static void OpenUrl(string url)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", "\"" + url + "\"");
            else
                Process.Start(url);
        }

        public static void DebugTime(string message)
        {
            Trace.WriteLine(string.Format("{0} ms: {1}", StartTime.ElapsedMilliseconds, message));
        }

        public static void LoadSettings()
        {
            Settings = Load<Settings>("Settings.xml") ?? new Settings();
        }

        public static void SaveSettings()
        {
            Save("Settings.xml", Settings);
        }

        public static void LoadAdPages()
        {
            AdManager.AdPages = Load<List<AdPage>>("AdPages.xml") ?? new List<AdPage>();
        }

        public static void SaveAdPages()
        {
            Save("AdPages.xml", AdManager.AdPages);
        }

        /// <summary>
        /// Each user id has its own download list and play history; logged out is user 0.
        /// </summary>
        public static void LoadDownloadSettings()
        {
            DownloadManager = Load<DownloadManager>(UserFileName("Downloads")) ?? new DownloadManager();
            HistoryManager = Load<DownloadManager>(UserFileName("History")) ?? new DownloadManager();
        }

        public static void SaveDownloadSettings()
        {
            Save(UserFileName("Downloads"), DownloadManager);
            Save(UserFileName("History"), HistoryManager);
        }

        private static string UserFileName(string name)
        {
            return string.Format("{0}_{1}.xml", name, CurrentUser != null ? CurrentUser.UserId : 0);
        }

        private static T Load<T>(string fileName) where T : class
        {
            string path = Path.Combine(DataDirectory, fileName);
            if (!File.Exists(path))
            {
                return null;
            }
            using (FileStream stream = File.OpenRead(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        private static void Save<T>(string fileName, T data)
        {
            Directory.CreateDirectory(DataDirectory);
            using (FileStream stream = File.Create(Path.Combine(DataDirectory, fileName)))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, data);
            }
        }
    }
}
