using System.Drawing;
using System.Resources;

namespace Prilevo.English.Listening.Client.Properties
{
    /// <summary>
    /// Strongly typed access to the bitmaps of Resources.resx (blank placeholders).
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Prilevo.English.Listening.Client.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap BottomBar_List
        {
            get { return (Bitmap)ResourceManager.GetObject("BottomBar_List"); }
        }

        internal static Bitmap BottomBar_List_D
        {
            get { return (Bitmap)ResourceManager.GetObject("BottomBar_List_D"); }
        }

        internal static Bitmap BottomBar_List_H
        {
            get { return (Bitmap)ResourceManager.GetObject("BottomBar_List_H"); }
        }

        internal static Bitmap BottomBar_Play
        {
            get { return (Bitmap)ResourceManager.GetObject("BottomBar_Play"); }
        }

        internal static Bitmap BottomBar_Play_H
        {
            get { return (Bitmap)ResourceManager.GetObject("BottomBar_Play_H"); }
        }

        internal static Bitmap CaptionBar
        {
            get { return (Bitmap)ResourceManager.GetObject("CaptionBar"); }
        }

        internal static Bitmap CaptionBar_H
        {
            get { return (Bitmap)ResourceManager.GetObject("CaptionBar_H"); }
        }

        internal static Bitmap Category_Large
        {
            get { return (Bitmap)ResourceManager.GetObject("Category_Large"); }
        }

        internal static Bitmap Category_small
        {
            get { return (Bitmap)ResourceManager.GetObject("Category_small"); }
        }

        internal static Bitmap DefaultAd
        {
            get { return (Bitmap)ResourceManager.GetObject("DefaultAd"); }
        }

        internal static Bitmap Download
        {
            get { return (Bitmap)ResourceManager.GetObject("Download"); }
        }

        internal static Bitmap DownloadFinished
        {
            get { return (Bitmap)ResourceManager.GetObject("DownloadFinished"); }
        }

        internal static Bitmap DownloadStop
        {
            get { return (Bitmap)ResourceManager.GetObject("DownloadStop"); }
        }

        internal static Bitmap Download_Error
        {
            get { return (Bitmap)ResourceManager.GetObject("Download_Error"); }
        }

        internal static Bitmap Download_Ready
        {
            get { return (Bitmap)ResourceManager.GetObject("Download_Ready"); }
        }

        internal static Bitmap HistoryButton
        {
            get { return (Bitmap)ResourceManager.GetObject("HistoryButton"); }
        }

        internal static Bitmap HistoryButton_H
        {
            get { return (Bitmap)ResourceManager.GetObject("HistoryButton_H"); }
        }

        internal static Bitmap Material_Large
        {
            get { return (Bitmap)ResourceManager.GetObject("Material_Large"); }
        }

        internal static Bitmap Material_Small
        {
            get { return (Bitmap)ResourceManager.GetObject("Material_Small"); }
        }

        internal static Bitmap NowPlayingButton
        {
            get { return (Bitmap)ResourceManager.GetObject("NowPlayingButton"); }
        }

        internal static Bitmap NowPlayingButton_H
        {
            get { return (Bitmap)ResourceManager.GetObject("NowPlayingButton_H"); }
        }

        internal static Bitmap PlayPanel
        {
            get { return (Bitmap)ResourceManager.GetObject("PlayPanel"); }
        }

        internal static Bitmap PlayPanel_D
        {
            get { return (Bitmap)ResourceManager.GetObject("PlayPanel_D"); }
        }

        internal static Bitmap PlayPanel_H
        {
            get { return (Bitmap)ResourceManager.GetObject("PlayPanel_H"); }
        }

        internal static Bitmap ProgressButton
        {
            get { return (Bitmap)ResourceManager.GetObject("ProgressButton"); }
        }

        internal static Bitmap ProgressButton_H
        {
            get { return (Bitmap)ResourceManager.GetObject("ProgressButton_H"); }
        }

        internal static Bitmap ResourceButton_Down
        {
            get { return (Bitmap)ResourceManager.GetObject("ResourceButton_Down"); }
        }

        internal static Bitmap ResourceButton_Down_H
        {
            get { return (Bitmap)ResourceManager.GetObject("ResourceButton_Down_H"); }
        }

        internal static Bitmap ResourceButton_Up
        {
            get { return (Bitmap)ResourceManager.GetObject("ResourceButton_Up"); }
        }

        internal static Bitmap ResourceButton_Up_H
        {
            get { return (Bitmap)ResourceManager.GetObject("ResourceButton_Up_H"); }
        }

        internal static Bitmap SplitButton_Back
        {
            get { return (Bitmap)ResourceManager.GetObject("SplitButton_Back"); }
        }

        internal static Bitmap SplitButton_Back_H
        {
            get { return (Bitmap)ResourceManager.GetObject("SplitButton_Back_H"); }
        }

        internal static Bitmap SplitButton_Expand
        {
            get { return (Bitmap)ResourceManager.GetObject("SplitButton_Expand"); }
        }

        internal static Bitmap SplitButton_Expand_H
        {
            get { return (Bitmap)ResourceManager.GetObject("SplitButton_Expand_H"); }
        }

        internal static Bitmap TopBar_List
        {
            get { return (Bitmap)ResourceManager.GetObject("TopBar_List"); }
        }

        internal static Bitmap TopBar_List_D
        {
            get { return (Bitmap)ResourceManager.GetObject("TopBar_List_D"); }
        }

        internal static Bitmap TopBar_List_H
        {
            get { return (Bitmap)ResourceManager.GetObject("TopBar_List_H"); }
        }

        internal static Bitmap TopBar_Play
        {
            get { return (Bitmap)ResourceManager.GetObject("TopBar_Play"); }
        }

        internal static Bitmap TopBar_Play_D
        {
            get { return (Bitmap)ResourceManager.GetObject("TopBar_Play_D"); }
        }

        internal static Bitmap TopBar_Play_H
        {
            get { return (Bitmap)ResourceManager.GetObject("TopBar_Play_H"); }
        }

        internal static Bitmap UserPanel
        {
            get { return (Bitmap)ResourceManager.GetObject("UserPanel"); }
        }

        internal static Bitmap UserPanel_H
        {
            get { return (Bitmap)ResourceManager.GetObject("UserPanel_H"); }
        }

        internal static Bitmap mine
        {
            get { return (Bitmap)ResourceManager.GetObject("mine"); }
        }

        internal static Bitmap mine_H
        {
            get { return (Bitmap)ResourceManager.GetObject("mine_H"); }
        }
    }
}
