/*
 * Fills a list view with categories and one page of materials, either below a chosen category or
 * matching a keyword search. Query(int) and Query(string) reset paging and fetch the full material
 * id list from Global.Service. QueryPage then turns the current page's slice of ids into Material
 * objects and renders every row through DisplayListViewItem. UpdateStates recomputes the enabled
 * buttons and the page label after each change. The fields categoryId, keyword, materialIds,
 * currentPage, pageSize and orderBy hold the state that ties these steps together, and play and
 * download actions hand the selected material to the main form's download and playing panels.
 */
using System;
using System.Windows.Forms;
using Prilevo.English.Listening.Client.Common;
using Prilevo.English.Listening.Client.Common.PortalWS;
using Prilevo.Util;

namespace Prilevo.English.Listening.Client
{
    public class RightResourcePanel : RightListPanel
    {
        /// <summary>
        /// Full id list for the current view, sliced into pages by currentPage and pageSize; null
        /// means no material query is active, which disables paging and makes ApplySettings skip
        /// re-querying.
        /// </summary>
        private int[] materialIds = null;
        private ColumnHeader nameHeader;
        private ColumnHeader sizeHeader;
        private ColumnHeader priceHeader;
        private ColumnHeader typeHeader;
        private ColumnHeader descriptionHeader;
        private ContextMenuStrip sortContextMenu;
        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem sortNameContextMenuItem;
        private ToolStripMenuItem sortCategoryContextMenuItem;
        private ToolStripMenuItem sortSizeContextMenuItem;
        private ToolStripMenuItem sortPriceContextMenuItem;
        private ContextMenuStrip listViewContextMenu;
        private ToolStripMenuItem playContextMenuItem;
        private ToolStripMenuItem downloadContextMenuItem;
        private ToolStripMenuItem openContextMenuItem;
        private ColumnHeader statusHeader;

        /// <summary>
        /// Non-negative values list that category's child categories; -1 is set by keyword search
        /// so QueryPage lists categories matching the keyword instead.
        /// </summary>
        private int categoryId = -1;
        private int currentPage = 0;
        private string keyword = string.Empty;
        /// <summary>
        /// Sort expression passed to QueryMaterials, built from a sort menu item's Tag plus an
        /// optional " DESC" suffix.
        /// </summary>
        private string orderBy = string.Empty;
        /// <summary>
        /// Replaced by Global.Settings.PageSize in ApplySettings.
        /// </summary>
        private int pageSize = 50;
        /// <summary>
        /// Starts as SortOrder.None, the enum default, so the first click on any sort item picks
        /// Ascending.
        /// </summary>
        private SortOrder customSorting;

        /// <summary>
        /// Builds the controls and wires the list, sort, play, download and operation handlers. The
        /// columns are added as name, type, size, price, description, status, and
        /// DisplayListViewItem must add sub-items in that same order because tooltips read them by
        /// header Index. Each sort item's Tag holds the field name that becomes orderBy.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RightResourcePanel));
            this.nameHeader = new System.Windows.Forms.ColumnHeader();
            this.sizeHeader = new System.Windows.Forms.ColumnHeader();
            this.priceHeader = new System.Windows.Forms.ColumnHeader();
            this.typeHeader = new System.Windows.Forms.ColumnHeader();
            this.descriptionHeader = new System.Windows.Forms.ColumnHeader();
            this.sortContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.sortNameContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortCategoryContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortSizeContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortPriceContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listViewContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusHeader = new System.Windows.Forms.ColumnHeader();
            this.sortContextMenu.SuspendLayout();
            this.listViewContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameHeader,
            this.typeHeader,
            this.sizeHeader,
            this.priceHeader,
            this.descriptionHeader,
            this.statusHeader});
            this.listView.ContextMenuStrip = this.listViewContextMenu;
            this.listView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            // 
            // upFolderButton
            // 
            this.upFolderButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("upFolderButton.BackgroundImage")));
            this.upFolderButton.FlatAppearance.BorderSize = 0;
            // 
            // nextPageButton
            // 
            this.nextPageButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("nextPageButton.BackgroundImage")));
            this.nextPageButton.FlatAppearance.BorderSize = 0;
            // 
            // prevPageButton
            // 
            this.prevPageButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("prevPageButton.BackgroundImage")));
            this.prevPageButton.FlatAppearance.BorderSize = 0;
            // 
            // sortButton
            // 
            this.sortButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sortButton.BackgroundImage")));
            this.sortButton.FlatAppearance.BorderSize = 0;
            this.sortButton.Click += new System.EventHandler(this.sortButton_Click);
            // 
            // playButton
            // 
            this.playButton.FlatAppearance.BorderSize = 0;
            this.playButton.Click += new System.EventHandler(this.playButton_Click);
            // 
            // downloadButton
            // 
            this.downloadButton.FlatAppearance.BorderSize = 0;
            this.downloadButton.Click += new System.EventHandler(this.downloadButton_Click);
            // 
            // operationButton
            // 
            this.operationButton.FlatAppearance.BorderSize = 0;
            this.operationButton.Click += new System.EventHandler(this.operationButton_Click);
            // 
            // nameHeader
            // 
            this.nameHeader.Text = "资料名称";
            this.nameHeader.Width = 200;
            // 
            // sizeHeader
            // 
            this.sizeHeader.Text = "大小";
            // 
            // priceHeader
            // 
            this.priceHeader.Text = "价格";
            // 
            // typeHeader
            // 
            this.typeHeader.Text = "类型";
            // 
            // descriptionHeader
            // 
            this.descriptionHeader.Text = "说明";
            // 
            // sortContextMenu
            // 
            this.sortContextMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(222)))), ((int)(((byte)(231)))));
            this.sortContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sortNameContextMenuItem,
            this.sortCategoryContextMenuItem,
            this.sortSizeContextMenuItem,
            this.sortPriceContextMenuItem});
            this.sortContextMenu.Name = "sortContextMenu";
            this.sortContextMenu.Size = new System.Drawing.Size(153, 114);
            // 
            // sortNameContextMenuItem
            // 
            this.sortNameContextMenuItem.Name = "sortNameContextMenuItem";
            this.sortNameContextMenuItem.Size = new System.Drawing.Size(152, 22);
            this.sortNameContextMenuItem.Tag = "Name";
            this.sortNameContextMenuItem.Text = "资料名称";
            this.sortNameContextMenuItem.Click += new System.EventHandler(this.sortContextMenuItem_Click);
            // 
            // sortCategoryContextMenuItem
            // 
            this.sortCategoryContextMenuItem.Name = "sortCategoryContextMenuItem";
            this.sortCategoryContextMenuItem.Size = new System.Drawing.Size(152, 22);
            this.sortCategoryContextMenuItem.Tag = "CategoryId";
            this.sortCategoryContextMenuItem.Text = "栏目";
            this.sortCategoryContextMenuItem.Click += new System.EventHandler(this.sortContextMenuItem_Click);
            // 
            // sortSizeContextMenuItem
            // 
            this.sortSizeContextMenuItem.Name = "sortSizeContextMenuItem";
            this.sortSizeContextMenuItem.Size = new System.Drawing.Size(152, 22);
            this.sortSizeContextMenuItem.Tag = "Size";
            this.sortSizeContextMenuItem.Text = "大小";
            this.sortSizeContextMenuItem.Click += new System.EventHandler(this.sortContextMenuItem_Click);
            // 
            // sortPriceContextMenuItem
            // 
            this.sortPriceContextMenuItem.Name = "sortPriceContextMenuItem";
            this.sortPriceContextMenuItem.Size = new System.Drawing.Size(152, 22);
            this.sortPriceContextMenuItem.Tag = "Price";
            this.sortPriceContextMenuItem.Text = "价格";
            this.sortPriceContextMenuItem.Click += new System.EventHandler(this.sortContextMenuItem_Click);
            // 
            // listViewContextMenu
            // 
            this.listViewContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openContextMenuItem,
            this.downloadContextMenuItem,
            this.playContextMenuItem});
            this.listViewContextMenu.Name = "listViewContextMenu";
            this.listViewContextMenu.Size = new System.Drawing.Size(99, 70);
            this.listViewContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.listViewContextMenu_Opening);
            // 
            // openContextMenuItem
            // 
            this.openContextMenuItem.Name = "openContextMenuItem";
            this.openContextMenuItem.Size = new System.Drawing.Size(98, 22);
            this.openContextMenuItem.Text = "打开";
            this.openContextMenuItem.Click += new System.EventHandler(this.openContextMenuItem_Click);
            // 
            // downloadContextMenuItem
            // 
            this.downloadContextMenuItem.Name = "downloadContextMenuItem";
            this.downloadContextMenuItem.Size = new System.Drawing.Size(98, 22);
            this.downloadContextMenuItem.Text = "下载";
            this.downloadContextMenuItem.Click += new System.EventHandler(this.downloadContextMenuItem_Click);
            // 
            // playContextMenuItem
            // 
            this.playContextMenuItem.Name = "playContextMenuItem";
            this.playContextMenuItem.Size = new System.Drawing.Size(98, 22);
            this.playContextMenuItem.Text = "播放";
            this.playContextMenuItem.Click += new System.EventHandler(this.playContextMenuItem_Click);
            // 
            // statusHeader
            // 
            this.statusHeader.Text = "状态";
            // 
            // RightResourcePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.Name = "RightResourcePanel";
            this.Controls.SetChildIndex(this.listView, 0);
            this.sortContextMenu.ResumeLayout(false);
            this.listViewContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        public RightResourcePanel()
        {
            this.InitializeComponent();
            this.Caption = "资料列表";

            // The paging and up-folder buttons are wired here rather than in InitializeComponent.
            this.upFolderButton.Click += new EventHandler(upFolderButton_Click);
            this.nextPageButton.Click += new EventHandler(nextPageButton_Click);
            this.prevPageButton.Click += new EventHandler(prevPageButton_Click);

            // Sets the initial button states; with categoryId -1 and no ids, paging, play and
            // download start disabled.
            this.UpdateStates();
        }

        /// <summary>
        /// Re-reads the page size, and resets to the first page only if it changed and a material
        /// list is loaded, since the old page index may lie past the new last page.
        /// </summary>
        internal void ApplySettings()
        {
            if (this.pageSize != Global.Settings.PageSize)
            {
                this.pageSize = Global.Settings.PageSize;
                if (this.materialIds != null)
                {
                    this.currentPage = 0;
                    this.QueryPage();
                    this.UpdateStates();
                }
            }
        }


        /// <summary>
        /// Rebuilds the current page from the existing id list without asking the service for a new
        /// list.
        /// </summary>
        internal void RefreshQuery()
        {
            this.QueryPage();
        }

        /// <summary>
        /// Returns true if any one keyword occurs, case-insensitively, in the category's name,
        /// English name or description; an empty keywords array returns false.
        /// </summary>
        private bool MatchKeywords(Category category, string[] keywords)
        {
                foreach (string keyword in keywords)
                {
                    if (category.Name.IndexOf(keyword, StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                        category.EnglishName.IndexOf(keyword, StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                        category.Description.IndexOf(keyword, StringComparison.InvariantCultureIgnoreCase) >= 0)
                    {
                        return true;
                    }
                }
            return false;
        }

        /// <summary>
        /// Clears the list and adds category rows first, then the current page of materials, so
        /// categories always come before materials.
        /// </summary>
        private void QueryPage()
        {
            this.listView.Items.Clear();

            // Zero counts here, so Query(0) lists categories whose ParentId is 0 and, with
            // materialIds null, no materials.
            if (this.categoryId >= 0)
            {
                foreach (Category category in Global.Categories)
                {
                    if (category.ParentId == this.categoryId)
                    {
                        ListViewItem viewItem = new ListViewItem();
                        viewItem.Tag = category;
                        this.DisplayListViewItem(viewItem);
                        this.listView.Items.Add(viewItem);
                    }
                }
            }
            else if (!string.IsNullOrEmpty(this.keyword))
            {
                // Splits on spaces, commas, semicolons, tabs and their full-width forms; for
                // example "grammar,  test" gives two keywords.
                string[] keywords = this.keyword.Split(new char[] { ' ', ',', ';', '\t', '，', '；' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (Category category in Global.Categories)
                {
                    if (this.MatchKeywords(category, keywords))
                    {
                        ListViewItem viewItem = new ListViewItem();
                        viewItem.Tag = category;
                        this.DisplayListViewItem(viewItem);
                        this.listView.Items.Add(viewItem);
                    }
                }
            }

            // Shows materials only if the page's first index lies inside the id list; for example,
            // 120 ids with pageSize 50 allow pages 0, 1 and 2.
            if (this.materialIds != null && this.materialIds.Length > 0 && this.currentPage * this.pageSize < this.materialIds.Length)
            {
                int ps = this.pageSize;
                // Shortens the last page; on page 2 of 120 ids, ps becomes 120 - 100 = 20.
                if (ps > this.materialIds.Length - this.currentPage * this.pageSize)
                {
                    ps = this.materialIds.Length - this.currentPage * this.pageSize;
                }

                int[] ids = new int[ps];
                for (int i = 0; i < ps; i++)
                {
                    ids[i] = this.materialIds[this.currentPage * this.pageSize + i];
                }
                // One service call per page fetches only this page's materials, each shown in the
                // order the returned array gives.
                Material[] materials = Global.Service.GetMaterials(ids);
                foreach (Material material in materials)
                {
                    ListViewItem viewItem = new ListViewItem();
                    viewItem.Tag = material;
                    this.DisplayListViewItem(viewItem);
                    this.listView.Items.Add(viewItem);
                }
            }
        }
        /// <summary>
        /// Starts a category view: drops the old id list, returns to page 0, fetches ids for
        /// categoryId, sets the caption and redraws. The keyword field is left unchanged, but
        /// QueryPage ignores it while categoryId is non-negative.
        /// </summary>
        internal void Query(int categoryId)
        {
            this.materialIds = null;
            this.currentPage = 0;

            this.categoryId = categoryId;
            // This id fetches its list through QueryLastUpdated, which ignores orderBy; other
            // positive ids go through QueryMaterials with the current sort.
            if (categoryId == 111111)
            {
                this.materialIds = Global.Service.QueryLastUpdated(null);
            }
            else if (categoryId > 0)
            {
                this.materialIds = Global.Service.QueryMaterials(new int[] { categoryId }, string.Empty, string.Empty, this.orderBy);
            }

            // 111111 also counts as positive here, so its caption comes from GetCategoryName as
            // well.
            if (categoryId > 0)
            {
                this.Caption = Global.GetCategoryName(categoryId);
            }
            else
            {
                this.Caption = "资料列表";
            }

            this.QueryPage();

            this.UpdateStates();
        }

        /// <summary>
        /// Status precedence: an existing download item wins, shown as playing if the bottom
        /// panel's current item is that same object, else as its own StatusText; otherwise the
        /// played check, and finally not downloaded.
        /// </summary>
        private string GetMaterialStatus(Material material)
        {
            DownloadItem item = Global.DownloadManager.DownloadItems.Get(material.MaterialId);
            if (item != null)
            {
                if (Global.MainForm != null && Global.MainForm.bottomPlayingPanel.CurrentPlaying == item)
                {
                    return "正在播放";
                }

                return item.StatusText;
            }
            if (Global.DownloadManager.MaterialPlayed(material.MaterialId))
            {
                return "已经播放";
            }

            return "未下载";
        }

        /// <summary>
        /// Re-renders each existing row from its Tag, so status and price changes appear without
        /// rebuilding the list or paging.
        /// </summary>
        internal void RefreshItems()
        {
            foreach (ListViewItem viewItem in this.listView.Items)
            {
                this.DisplayListViewItem(viewItem);
            }
        }

        /// <summary>
        /// Rebuilds every sub-item of a row from its Tag; any Tag that is not a Category is treated
        /// as a Material.
        /// </summary>
        private void DisplayListViewItem(ListViewItem viewItem)
        {
            if (viewItem.Tag is Category)
            {
                Category category = viewItem.Tag as Category;
                viewItem.SubItems.Clear();
                viewItem.Text = category.Name;
                // These five Adds fill type, size, price, description and status, matching the
                // column order after the name text.
                viewItem.SubItems.Add("栏目");
                viewItem.SubItems.Add(string.Empty);
                viewItem.SubItems.Add(string.Empty);
                viewItem.SubItems.Add(category.Description);
                viewItem.SubItems.Add(string.Empty);
                viewItem.ImageIndex = 1;
                // The tooltip reads back the sub-items just added, using the header Index values,
                // which depend on the column order.
                viewItem.ToolTipText = string.Format("栏目：{0}\n说明：{1}", viewItem.SubItems[this.nameHeader.Index].Text, viewItem.SubItems[this.descriptionHeader.Index].Text);
            }
            else
            {
                Material material = viewItem.Tag as Material;
                viewItem.SubItems.Clear();
                viewItem.Text = material.Name;
                viewItem.SubItems.Add("资料");
                // The raw Size value is printed with a KB suffix; no conversion is done here.
                viewItem.SubItems.Add(string.Format("{0} KB", material.Size));
                string priceMessage = string.Empty;
                // Zero or negative prices show as free; paid materials show as purchased if
                // Global.Purchased says so, otherwise the price followed by a unit label.
                if (material.Price > 0)
                {
                    if (Global.Purchased(material.MaterialId))
                    {
                        priceMessage = "已付费";
                    }
                    else
                    {
                        priceMessage = string.Format("{0} 英棒", material.Price);
                    }
                }
                else
                {
                    priceMessage = "免费";
                }
                viewItem.SubItems.Add(priceMessage);
                viewItem.SubItems.Add(material.Description);
                viewItem.SubItems.Add(this.GetMaterialStatus(material));
                viewItem.ImageIndex = 0;
                viewItem.ToolTipText = string.Format("资料：{0}\n栏目：{1}\n大小：{2}\n价格：{3}\n说明：{4}\n状态：{5}",
                        viewItem.SubItems[this.nameHeader.Index].Text,
                        Global.GetCategoryName(material.CategoryId),
                        viewItem.SubItems[this.sizeHeader.Index].Text,
                        viewItem.SubItems[this.priceHeader.Index].Text,
                        viewItem.SubItems[this.descriptionHeader.Index].Text,
                        viewItem.SubItems[this.statusHeader.Index].Text);
            }

        }

        /// <summary>
        /// Starts a keyword search; null or empty input leaves the whole view as it was. Setting
        /// categoryId to -1 switches QueryPage to keyword category matching, and the full keyword
        /// string goes to the service unsplit.
        /// </summary>
        public void Query(string keyword)
        {
            if(!string.IsNullOrEmpty(keyword))
            {
                this.materialIds = null;
                this.currentPage = 0;
                this.categoryId = -1;

                this.materialIds = Global.Service.QueryMaterials(null, keyword, string.Empty, this.orderBy);
                this.keyword = keyword;
                this.Caption = string.Format("搜索 {0} 的结果", this.keyword);

                this.QueryPage();

                this.UpdateStates();
            }
        }

        /// <summary>
        /// Opens a category row or plays a material row; a multi-selection or an empty selection
        /// does nothing.
        /// </summary>
        private void listView_DoubleClick(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                if (this.listView.SelectedItems.Count == 1)
                {
                    ListViewItem viewItem = this.listView.SelectedItems[0];

                    if (viewItem.Tag is Category)
                    {
                        this.OpenCategory();
                    }
                    else
                    {
                        this.PlayMaterial();
                    }
                }
            });
        }

        /// <summary>
        /// Recomputes every button and the page label from the shared state and the selection; call
        /// it after any change to either.
        /// </summary>
        private void UpdateStates()
        {
            // Up is disabled at the root (0), in keyword mode (-1) and for 111111.
            this.upFolderButton.Enabled = this.categoryId > 0 && this.categoryId != 111111;
            // Sorting is disabled only when categoryId is 0; in keyword mode (-1) it stays
            // enabled.
            this.sortButton.Enabled = this.categoryId != 0;
            // Same test as nextPageButton_Click: with 120 ids and pageSize 50, page 1 allows next
            // (120 > 100) but page 2 does not (120 > 150 fails).
            this.nextPageButton.Enabled = this.materialIds != null && this.materialIds.Length > (this.currentPage + 1) * this.pageSize;
            this.prevPageButton.Enabled = this.materialIds != null && this.currentPage > 0;

            // A single page or less shows no label.
            if (this.materialIds != null && this.materialIds.Length > this.pageSize)
            {                
                int count = this.materialIds.Length / this.pageSize;
                // Rounds the page count up: 120 / 50 = 2 with remainder 20, giving 3 and a label
                // such as "1/3".
                if (this.materialIds.Length % this.pageSize > 0)
                {
                    count++;
                }
                this.pageLabel.Text = string.Format("{0}/{1}", this.currentPage + 1, count);
            }
            else
            {
                this.pageLabel.Text = string.Empty;
            }

            // Play needs exactly one selected material; download is also disabled once that
            // material is in the download list.
            if (this.listView.SelectedItems.Count == 1)
            {
                ListViewItem viewItem = this.listView.SelectedItems[0];
                if (viewItem.Tag is Material)
                {
                    Material material = viewItem.Tag as Material;
                    this.playButton.Enabled = true;
                    this.downloadButton.Enabled = !Global.DownloadManager.DownloadItems.Contains(material.MaterialId);
                }
                else
                {
                    this.playButton.Enabled = false;
                    this.downloadButton.Enabled = false;
                }
            }
            else
            {
                this.downloadButton.Enabled = false;
                this.playButton.Enabled = false;
            }
        }

        /// <summary>
        /// Goes from the current category to its parent, then selects the parent in the left panel
        /// when the parent exists; nothing happens at the root or in keyword mode.
        /// </summary>
        private void upFolderButton_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                if (this.categoryId > 0)
                {
                    Category category = Global.GetCategory(this.categoryId);
                    if (category != null)
                    {
                        // The inner TryCatch wraps the query and left-panel update separately from
                        // the category lookup.
                        Global.TryCatch(() =>
                        {
                            this.Query(category.ParentId);
                            Category parentCategory = Global.GetCategory(category.ParentId);
                            if (parentCategory != null)
                            {
                                Global.MainForm.leftPanel.SelectedCategory = parentCategory;
                            }
                        });
                    }
                }
            });            
        }

        /// <summary>
        /// Guarded again here as well as in UpdateStates, so a stale enabled button cannot move
        /// before page 0.
        /// </summary>
        private void prevPageButton_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                if (this.materialIds != null && this.currentPage > 0)
                {
                    --this.currentPage;
                    this.QueryPage();
                    this.UpdateStates();
                }
            });
        }

        /// <summary>
        /// Uses the same bound as UpdateStates, so currentPage never points past the last page.
        /// </summary>
        private void nextPageButton_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                if (this.materialIds != null && this.materialIds.Length > (this.currentPage + 1) * this.pageSize)
                {
                    ++this.currentPage;
                    this.QueryPage();
                    this.UpdateStates();
                }
            });
        }

        /// <summary>
        /// A negative y offset equal to the menu's height opens the menu above the button.
        /// </summary>
        private void sortButton_Click(object sender, EventArgs e)
        {
            this.sortContextMenu.Show(this.sortButton, new System.Drawing.Point(0, -this.sortContextMenu.Size.Height));
        }

        private void ClearSortChecked()
        {
            foreach (ToolStripMenuItem item in this.sortContextMenu.Items)
            {
                item.Checked = false;
            }
        }

        /// <summary>
        /// Clicking the already-checked item flips between ascending and descending; clicking
        /// another item starts ascending. For example, clicking the size item twice gives "Size"
        /// and then "Size DESC".
        /// </summary>
        private void sortContextMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                ToolStripMenuItem item = sender as ToolStripMenuItem;
                if (item.Checked)
                {
                    if (this.customSorting == SortOrder.Descending)
                    {
                        this.customSorting = SortOrder.Ascending;
                    }
                    else
                    {
                        this.customSorting = SortOrder.Descending;
                    }
                }
                else
                {
                    this.customSorting = SortOrder.Ascending;
                }

                // Every sort item's Tag is a string set in InitializeComponent; the column name
                // sent to the service comes from here.
                this.orderBy = item.Tag as string;
                if (this.customSorting == SortOrder.Descending)
                {
                    this.orderBy += " DESC";
                }

                // Re-runs whichever query is active, restarting at page 0; with no category and no
                // keyword, only orderBy and the checkmark change.
                if (this.categoryId > 0)
                {
                    this.Query(this.categoryId);
                }
                else if (!string.IsNullOrEmpty(this.keyword))
                {
                    this.Query(this.keyword);
                }
                // The checkmark moves only after the query succeeds; if the query throws, TryCatch
                // stops here and the old checkmark stays, even though orderBy has already changed.
                this.ClearSortChecked();
                item.Checked = true;
            });
        }

        /// <summary>
        /// Queues the single selected material with a false flag; if AddDownload succeeds, the row
        /// is redrawn to show its new status and the right panel switches to Download.
        /// </summary>
        private void DownloadMaterial()
        {
            if (this.listView.SelectedItems.Count == 1)
            {
                ListViewItem viewItem = this.listView.SelectedItems[0];

                if (viewItem.Tag is Material)
                {
                    Material material = viewItem.Tag as Material;

                    // A false return leaves the row and the panel mode unchanged.
                    if (Global.MainForm.rightDownloadPanel.AddDownload(material, false))
                    {
                        this.DisplayListViewItem(viewItem);
                        Global.MainForm.RightPanelMode = RightPanelMode.Download;
                    }
                }
            }
        }

        private void downloadContextMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                this.DownloadMaterial();
            });
        }

        /// <summary>
        /// Navigates into the selected category and keeps the left panel's selection in step with
        /// the list.
        /// </summary>
        private void OpenCategory()
        {
            if (this.listView.SelectedItems.Count == 1)
            {
                ListViewItem viewItem = this.listView.SelectedItems[0];

                if (viewItem.Tag is Category)
                {
                    Category category = viewItem.Tag as Category;
                    this.Query(category.CategoryId);
                    Global.MainForm.leftPanel.SelectedCategory = category;
                }
            }
        }

        private void openContextMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                this.OpenCategory();
            });
        }

        /// <summary>
        /// Plays a finished download at once; anything else needs confirmation, then stops current
        /// playback and queues the material with a true flag.
        /// </summary>
        private void PlayMaterial()
        {
            if (this.listView.SelectedItems.Count == 1)
            {
                ListViewItem viewItem = this.listView.SelectedItems[0];

                if (viewItem.Tag is Material)
                {
                    Material material = viewItem.Tag as Material;
                    DownloadItem download = Global.DownloadManager.DownloadItems.Get(material.MaterialId);
                    // A download item that exists but is not Finished takes the confirm path, the
                    // same as no item at all.
                    if (download != null && download.Status == DownloadStatus.Finished)
                    {
                        Global.MainForm.RightPanelMode = RightPanelMode.Playing;
                        Global.MainForm.bottomPlayingPanel.Play(download);                
                    }
                    else
                    {
                        // Cancel leaves playback and downloads untouched.
                        if (MessageBox.Show(Global.MainForm, "确定立刻停止当前播放，下载该资料并播放？", "英棒听力", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                        {
                            Global.MainForm.bottomPlayingPanel.StopPlay();
                            if (Global.MainForm.rightDownloadPanel.AddDownload(material, true))
                            {
                                this.DisplayListViewItem(viewItem);
                                Global.MainForm.RightPanelMode = RightPanelMode.Download;
                            }
                        }
                    }
                }
            }
        }

        private void playContextMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                this.PlayMaterial();
            });
        }

        /// <summary>
        /// Enables menu items by selection: a category allows Open only; a material allows Play,
        /// and Download only if it is not already in the download list.
        /// </summary>
        private void listViewContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TryCatch.RunBG(() =>
            {
                if (this.listView.SelectedItems.Count == 1)
                {
                    ListViewItem viewItem = this.listView.SelectedItems[0];
                    if (viewItem.Tag is Category)
                    {
                        this.openContextMenuItem.Enabled = true;
                        this.playContextMenuItem.Enabled = false;
                        this.downloadContextMenuItem.Enabled = false;
                    }
                    else 
                    {
                        Material material = viewItem.Tag as Material;
                        this.openContextMenuItem.Enabled = false;
                        this.playContextMenuItem.Enabled = true;
                        this.downloadContextMenuItem.Enabled = !Global.DownloadManager.DownloadItems.Contains(material.MaterialId);
                    }
                }
                else
                {
                    this.openContextMenuItem.Enabled = false;
                    this.downloadContextMenuItem.Enabled = false;
                    this.playContextMenuItem.Enabled = false;
                }
            });
        }

        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateStates();
        }

        private void downloadButton_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                this.DownloadMaterial();
            });
        }

        private void playButton_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                this.PlayMaterial();
            });
        }

        /// <summary>
        /// Shows the item menu above the button, the same way sortButton_Click shows the sort menu.
        /// </summary>
        private void operationButton_Click(object sender, EventArgs e)
        {
            this.listViewContextMenu.Show(this.operationButton, new System.Drawing.Point(0, -this.listViewContextMenu.Size.Height));
        }
    }
}
