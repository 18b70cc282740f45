/*
 * Holds the saved state of one listening material, plus a collection that finds items by id or by
 * local path. XmlSerializer writes the plain get/set properties. FinishedPercent and StatusText
 * are marked XmlIgnore, so they are computed from Status and the sizes on every read and never
 * stored. The collection's lookups are linear scans that return the first match or null.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Prilevo.English.Listening.Client.Common
{
    /// <summary>
    /// The numeric values index RightDownloadPanel's image list.
    /// </summary>
    public enum DownloadStatus
    {
        /// <summary>
        /// Keep the members in this order; inserting one in the middle shifts every later numeric
        /// value.
        /// </summary>
        Ready,
        Downloading,
        Stop,
        Finished,
        Error
    }

    /// <summary>
    /// A downloaded (or local) material: its file, transcript and download and play state. It is
    /// XML-serialized with the download list.
    /// </summary>
    public class DownloadItem
    {
        public int MaterialId { get; set; }
        public string Name { get; set; }
        public string EnglishName { get; set; }
        public string Description { get; set; }
        public string CategoryName { get; set; }
        public string AudioUrl { get; set; }
        public DateTime ProgramDate { get; set; }
        public DateTime CreateTime { get; set; }
        public int Size { get; set; }
        public string LocalFilePath { get; set; }
        public string OriginalTextFilePath { get; set; }
        /// <summary>
        /// FinishedPercent divides this by ActualSize.
        /// </summary>
        public long FinishedSize { get; set; }
        public long ActualSize { get; set; }
        public DownloadStatus Status { get; set; }
        public string ErrorMessage { get; set; }
        public bool LastPlayed { get; set; }
        public DateTime LastPlayedTime { get; set; }

        /// <summary>
        /// 0..100 from FinishedSize and ActualSize; 100 once finished.
        /// </summary>
        [XmlIgnore]
        public int FinishedPercent
        {
            get
            {
                if (Status == DownloadStatus.Finished)
                {
                    return 100;
                }
                // Guards the division below, so an unknown or zero ActualSize reads as 0 percent.
                if (ActualSize <= 0)
                {
                    return 0;
                }
                // The multiplication runs in long before dividing, and integer division truncates:
                // 2,500,000 of 10,000,000 gives 25, and 999 of 1000 gives 99. The clamp shows 100
                // when FinishedSize exceeds ActualSize.
                return (int)Math.Max(0, Math.Min(100, FinishedSize * 100 / ActualSize));
            }
        }

        [XmlIgnore]
        public string StatusText
        {
            get
            {
                switch (Status)
                {
                    case DownloadStatus.Ready: return "等待下载";
                    case DownloadStatus.Downloading: return "正在下载";
                    case DownloadStatus.Stop: return "已停止";
                    case DownloadStatus.Finished: return "下载完成";
                    // Error, and any value outside the enum, falls here.
                    default: return "下载出错";
                }
            }
        }
    }

    public class DownloadItemCollection : Collection<DownloadItem>
    {
        /// <summary>
        /// Contains is just Get != null, so it walks the list the same way.
        /// </summary>
        public bool Contains(int materialId)
        {
            return Get(materialId) != null;
        }

        /// <summary>
        /// With duplicate ids, the item added first is returned.
        /// </summary>
        public DownloadItem Get(int materialId)
        {
            foreach (DownloadItem item in this)
            {
                if (item.MaterialId == materialId)
                {
                    return item;
                }
            }
            return null;
        }

        public DownloadItem Get(string localFilePath)
        {
            foreach (DownloadItem item in this)
            {
                // The compare is ordinal and ignores case, so paths differing only in letter case
                // match; a null LocalFilePath matches only a null argument.
                if (string.Equals(item.LocalFilePath, localFilePath, StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }
            return null;
        }
    }
}
