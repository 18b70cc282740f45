/*
 * A list view sits between a top toolbar and a bottom paging bar. The constructor adds the images
 * in a fixed order, so in both image lists index 0 is the material image and index 1 the category
 * image. It then sets the tooltips and starts in large-icon view. View changes go through
 * ListViewMode, whose setter calls UpdateStates to keep the view buttons in step. OnResize
 * stretches the list between the two bars.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Prilevo.English.Listening.Client.Properties;

namespace Prilevo.English.Listening.Client
{
    public partial class RightListPanel : UserControl
    {
        public RightListPanel()
        {
            InitializeComponent();

            // Clears the designer's placeholder text so the label starts blank.
            pageLabel.Text           = string.Empty;

            smallImageList.Images.Add(Resources.Material_Small);
            smallImageList.Images.Add(Resources.Category_small);

            largeImageList.Images.Add(Resources.Material_Large);
            largeImageList.Images.Add(Resources.Category_Large);
            
            // 设置提示信息
            toolTip.SetToolTip(upFolderButton,  "上级栏目");
            toolTip.SetToolTip(largeIconButton, "大图标显示");
            toolTip.SetToolTip(detailButton,    "显示详细信息");
            toolTip.SetToolTip(downloadButton,  "下载");
            toolTip.SetToolTip(playButton,      "播放");
            toolTip.SetToolTip(prevPageButton,  "上一页");
            toolTip.SetToolTip(nextPageButton,  "下一页");
            toolTip.SetToolTip(pageLabel,       "分页显示");

            // Both setters call UpdateStates, so the last call sees both the allow flag and the
            // chosen view.
            AllowLargeIcon     = true;

            ListViewMode       = View.LargeIcon;
        }

        private void UpdateStates()
        {
            // The button for the current view is disabled; for example, in Details view with
            // AllowLargeIcon true, largeIconButton is enabled and detailButton is disabled.
            largeIconButton.Enabled = AllowLargeIcon && listView.View != View.LargeIcon;
            detailButton.Enabled    = listView.View != View.Details;
        }

        protected override void OnResize(EventArgs e)
        {
            // Skips layout at zero size, where the list height would go negative, e.g. 0 − 21 − 21
            // = −42 with the designer's bar heights.
            if (Height > 0 && Width > 0)
            {
                int x = 0, y = 0;
                y += topPanel.Height;
                listView.Location = new Point(x, y);
                listView.Width    = Width;
                // At the designer height of 443, the list gets 443 − 21 − 21 = 401 pixels.
                listView.Height   = Height - y - bottomPanel.Height;

                // Keeps the label 5 pixels left of prevPageButton: 259 − 40 − 5 = 214 at designer
                // values.
                pageLabel.Location = new Point(prevPageButton.Location.X - pageLabel.Width - 5, pageLabel.Location.Y);
            }
            base.OnResize(e);
        }

        internal View ListViewMode
        {
            get { return listView.View; }
            set
            {
                listView.View = value;
                UpdateStates();
            }
        }

        internal bool AllowLargeIcon
        {
            get { return allowLargeIcon; }
            set
            {
                allowLargeIcon = value;
                UpdateStates();
            }
        }
        /// <summary>
        /// Writing this field directly skips UpdateStates, so the buttons would not refresh.
        /// </summary>
        bool allowLargeIcon = true;

        public string Caption
        {
            get { return captionLabel.Text; }
            set { captionLabel.Text = value; }
        }

        private void largeIconButton_Click(object sender, EventArgs e)
        {
            ListViewMode = View.LargeIcon;
        }

        private void detailButton_Click(object sender, EventArgs e)
        {
            ListViewMode = View.Details;
        }

        private void sortButton_MouseEnter(object sender, EventArgs e)
        {
            // Hover turns the text black; MouseLeave restores the designer's white.
            sortButton.ForeColor = Color.Black;
        }

        private void sortButton_MouseLeave(object sender, EventArgs e)
        {
            sortButton.ForeColor = Color.White;
        }

        private void operationButton_MouseEnter(object sender, EventArgs e)
        {
            operationButton.ForeColor = Color.Black;
        }

        private void operationButton_MouseLeave(object sender, EventArgs e)
        {
            operationButton.ForeColor = Color.White;
        }
    }
}
