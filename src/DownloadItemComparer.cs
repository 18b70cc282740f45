/*
 * Orders download entries for a Windows Forms list. Compare accepts either two entries or two list
 * rows whose Tag holds an entry; rows are unwrapped and compared again through the same method.
 * The constructor fixes the sort field and direction, and an unknown field name or any other pair
 * of types compares as equal.
 */
using System;
using System.Collections.Generic;

namespace Prilevo.English.Listening.Client
{
	internal class DownloadItemComparer : System.Collections.IComparer
	{
		string propertyName = string.Empty;
		System.Windows.Forms.SortOrder order = System.Windows.Forms.SortOrder.Ascending;

		public DownloadItemComparer( string propertyName, System.Windows.Forms.SortOrder order )
		{
			this.propertyName = propertyName;
			this.order = order;
		}

		public int Compare( object x, object y )
		{
			int result = 0;
			if( x is Prilevo.English.Listening.Client.Common.DownloadItem
				&& y is  Prilevo.English.Listening.Client.Common.DownloadItem )
			{
				Prilevo.English.Listening.Client.Common.DownloadItem downloadItem1 = x as Prilevo.English.Listening.Client.Common.DownloadItem;
				Prilevo.English.Listening.Client.Common.DownloadItem downloadItem2 = y as Prilevo.English.Listening.Client.Common.DownloadItem;

				// Field names match case-sensitively; the key "LastPlayTime" selects
				// LastPlayedTime, and "Status" compares the display text StatusText.
				if( propertyName == "Name" )
				{
					result = downloadItem1.Name.CompareTo( downloadItem2.Name );
				}
				else if( propertyName == "CreateTime" )
				{
					result = downloadItem1.CreateTime.CompareTo( downloadItem2.CreateTime );
				}
				else if( propertyName == "ProgramDate" )
				{
					result = downloadItem1.ProgramDate.CompareTo( downloadItem2.ProgramDate );
				}
				else if( propertyName == "CategoryName" )
				{
					result = downloadItem1.CategoryName.CompareTo( downloadItem2.CategoryName );
				}
				else if( propertyName == "Size" )
				{
					result = downloadItem1.Size.CompareTo( downloadItem2.Size );
				}
				else if( propertyName == "LastPlayTime" )
				{
					result = downloadItem1.LastPlayedTime.CompareTo( downloadItem2.LastPlayedTime );
				}
				else if( propertyName == "Status" )
				{
					result = downloadItem1.StatusText.CompareTo( downloadItem2.StatusText );
				}
				else if( propertyName == "FinishedPercent" )
				{
					result = downloadItem1.FinishedPercent.CompareTo( downloadItem2.FinishedPercent );
				}
				else
				{
					result = 0;
				}

				// Descending order negates the result, so a value of 1 under ascending order
				// becomes -1.
				if( order == System.Windows.Forms.SortOrder.Ascending ) {
					return result;
				} else {
					return -result;
				}
			}
			else if( x is System.Windows.Forms.ListViewItem && y is System.Windows.Forms.ListViewItem )
			{
				System.Windows.Forms.ListViewItem item1 = x as System.Windows.Forms.ListViewItem;
				System.Windows.Forms.ListViewItem item2 = y as System.Windows.Forms.ListViewItem;
				// If either Tag is not a download entry, this call reaches the last branch and
				// returns 0.
				return Compare( item1.Tag, item2.Tag );
			}
			else
			{
				return 0;
			}
		}

	}
}
