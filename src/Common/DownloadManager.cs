using System.Collections.Generic;
using Prilevo.English.Listening.Client.Common.PortalWS;

namespace Prilevo.English.Listening.Client.Common
{
    /// <summary>
    /// A list of download items and the ids of the materials played; saved per user.
    /// </summary>
    public class DownloadManager
    {
        public DownloadItemCollection DownloadItems = new DownloadItemCollection();
        public List<int> PlayedMaterialIds = new List<int>();

        public void AddPlayHistory(int materialId)
        {
            if (!PlayedMaterialIds.Contains(materialId))
            {
                PlayedMaterialIds.Add(materialId);
            }
        }

        public bool MaterialPlayed(int materialId)
        {
            return PlayedMaterialIds.Contains(materialId);
        }
    }

    /// <summary>
    /// The banner's pages, cached on disk.
    /// </summary>
    public class AdManager
    {
        public List<AdPage> AdPages = new List<AdPage>();
    }
}
