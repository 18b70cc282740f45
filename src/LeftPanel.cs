/*
 * A vertical navigation strip: skinned button panels stacked top to bottom, plus a category tree
 * that is shown only while the resource section is expanded. Most buttons only switch
 * Global.MainForm.RightPanelMode. Selecting a tree node also asks the right resource panel to
 * query that category. Categories are copied from Global.Categories the first time Initialize runs
 * and built into nodes by following ParentId links. The private OnResize layout runs on every
 * resize and on each change of ResourceExpand.
 */
namespace Prilevo.English.Listening.Client
{
    using System;
    using System.Windows.Forms;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;

	using Prilevo.English.Listening.Client.Common.PortalWS;
	using Prilevo.English.Listening.Client.Common;
	using Prilevo.Util;
	using Prilevo.Windows.UI;
	using Prilevo.Windows.UI.Skin;

	public class LeftPanel : UserControl
	{
		#region private members

		/// <summary>
		/// Snapshot of Global.Categories. It stays null until Initialize runs, and that null is the
		/// only test for whether the tree still needs loading.
		/// </summary>
		private Category[] categories;
		/// <summary>
		/// Categories already placed in the tree, checked through Contains so recursion never adds
		/// one twice. LoadCategories clears it.
		/// </summary>
		private List<Category> categoriesAdded = new List<Category>();

		private bool resourceExpand = false;

		#endregion

		#region Designer members

		private IContainer components = null;
		private SkinPanel resourceDownPanel;
		private SkinPanel resourceUpPanel;
		private SkinPanel nowPlayingPanel;
		private SkinPanel downloadPanel;
		private SkinPanel historyPanel;
		private TreeView categoryTreeView;
		private SkinButton resourceUpButton;
		private SkinButton resourceDownButton;
		private SkinButton nowPlayingButton;
		private SkinButton historyButton;
		private SkinButton downloadButton;
		private ImageList imageList;
		private SkinPanel localPanel;
		private SkinButton localButton;
		private ToolTip toolTip;

		#endregion

		public LeftPanel()
		{
			this.InitializeComponent();

			// The tree's ImageIndex 0 refers to this first image, so it must be added before any
			// node is drawn.
			this.imageList.Images.Add(Properties.Resources.Category_small);
			this.categoryTreeView.ImageIndex = 0;

			this.toolTip.SetToolTip(this.nowPlayingButton, "显示正在播放的资料文稿");
			this.toolTip.SetToolTip(this.resourceUpButton, "收起网络资料");
			this.toolTip.SetToolTip(this.resourceDownButton, "展开网络资料");
			this.toolTip.SetToolTip(this.downloadButton, "显示下载记录项");
			this.toolTip.SetToolTip(this.historyButton, "显示资料播放历史");
			this.toolTip.SetToolTip(this.localButton, "打开本地硬盘资料");
		}

		#region Layout

		/// <summary>
		/// Places the controls in a column at x = 0. Each one takes the full width, and the tree
		/// takes whatever height is left. Example, expanded at height 436 with 31-pixel strips:
		/// nowPlaying at 0, resourceUp at 31, tree at 62 with height 436-31-31-31-62 = 281,
		/// download at 343, local at 374, history at 405.
		/// </summary>
		private void OnResize()
		{
			// A zero width or height skips layout entirely, leaving controls where they were.
			if ((this.Width > 0) && (this.Height > 0))
			{
				int xPosition = 0;
				int yPosition = 0;

				// nowPlayingPanel
				this.nowPlayingPanel.Location = new System.Drawing.Point(xPosition, yPosition);
				this.nowPlayingPanel.Width = this.Width;
				yPosition += this.nowPlayingPanel.Height;

				if (this.ResourceExpand)
				{
					// resourceUpPanel
					this.resourceUpPanel.Location = new System.Drawing.Point(xPosition, yPosition);
					this.resourceUpPanel.Width = this.Width;
					yPosition += this.resourceUpPanel.Height;

					// categoryTreeView
					this.categoryTreeView.Location = new System.Drawing.Point(xPosition, yPosition);
					// Subtracts the three strips below the tree so the history strip ends exactly
					// at the bottom edge.
					this.categoryTreeView.Height = this.Height - this.downloadPanel.Height - this.localPanel.Height - this.historyPanel.Height - yPosition;
					this.categoryTreeView.Width = this.Width;
					yPosition += this.categoryTreeView.Height;

					this.resourceUpPanel.Visible = true;
					this.categoryTreeView.Visible = true;
					this.resourceDownPanel.Visible = false;
				}
				else
				{
					// resourceDownPanel
					this.resourceDownPanel.Location = new System.Drawing.Point(xPosition, yPosition);
					this.resourceDownPanel.Width = this.Width;
					yPosition += this.resourceDownPanel.Height;

					this.resourceDownPanel.Visible = true;
					this.resourceUpPanel.Visible = false;
					this.categoryTreeView.Visible = false;
				}

				// downloadPanel
				this.downloadPanel.Location = new System.Drawing.Point(xPosition, yPosition);
				this.downloadPanel.Width = this.Width;
				yPosition += this.downloadPanel.Height;

				// localPanel
				this.localPanel.Location = new System.Drawing.Point(xPosition, yPosition);
				this.localPanel.Width = this.Width;
				yPosition += this.localPanel.Height;

				// historyPanel
				this.historyPanel.Location = new System.Drawing.Point(xPosition, yPosition);
				// Last strip, so yPosition is not advanced.
				this.historyPanel.Width = this.Width;
			}
		}

		#endregion

		#region Override

		/// <summary>
		/// Layout runs before base.OnResize, so Resize subscribers already see the new positions.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			this.OnResize();
			base.OnResize(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
        
		#region Public Methods and Properties

		[DefaultValue(false)]
		[Category("Appearance")]
		public bool ResourceExpand
		{
			set
			{
				// Relayout happens only on an actual change. Setting the same value does nothing.
				if (this.resourceExpand != value)
				{
					this.resourceExpand = value;
					this.OnResize();
				}
			}

			get
			{
				return this.resourceExpand;
			}
		}

		/// <summary>
		/// Loads the tree once. Later changes to Global.Categories do not show up, because the
		/// array is a copy taken on the first call.
		/// </summary>
		public void Initialize()
		{
			if (this.categories == null)
			{
				// get categories
				this.categories = Global.Categories.ToArray();

				this.LoadCategories();
			}
		}

		#endregion

		#region Button Events

		private void resourceDownButton_Click(object sender, EventArgs e)
		{
			// Each handler wraps its body in Global.TryCatch.
			Global.TryCatch(delegate
			{
				// Expanding first makes the tree visible and sized, and then Initialize fills it
				// on the first expand only.
				this.ResourceExpand = true;
				
				// load categories if don't load
				this.Initialize();

			});
		}

		private void resourceUpButton_Click(object sender, EventArgs e)
		{
			Global.TryCatch(delegate
			{
				this.ResourceExpand = false;
			});
		}

		private void nowPlayingButton_Click(object sender, EventArgs e)
		{
			Global.TryCatch(delegate
			{
				Global.MainForm.RightPanelMode = RightPanelMode.Playing;
			});
		}

		private void downloadButton_Click(object sender, EventArgs e)
		{
			Global.TryCatch(delegate
			{
				Global.MainForm.RightPanelMode = RightPanelMode.Download;
			});
		}

		private void localButton_Click(object sender, EventArgs e)
		{
			Global.TryCatch(delegate
			{
				// Picks an MP3 and plays it. It reuses an existing download entry as-is, otherwise
				// it reuses or creates a history entry and then asks for an optional transcript
				// file.
				OpenFileDialog ofdResource = new OpenFileDialog();
				ofdResource.Title = "选择本地资料(MP3)播放";
				ofdResource.Filter = "MP3文件(*.mp3)|*.mp3";
				ofdResource.CheckFileExists = true;
				if (ofdResource.ShowDialog(Global.MainForm) == System.Windows.Forms.DialogResult.OK)
				{
					string localFilePath = ofdResource.FileName;

					// first check if there is downloaded item
					DownloadItem downloadItem = Global.DownloadManager.DownloadItems.Get(localFilePath);
					// A file that is already a download is played without touching history, and
					// the method returns early.
					if(downloadItem != null)
					{
						// play downloaded item and exit
						Global.MainForm.RightPanelMode = RightPanelMode.Playing;
						Global.MainForm.bottomPlayingPanel.Play(downloadItem);

						return;
					}

					// check for an existing history item
					downloadItem = Global.HistoryManager.DownloadItems.Get(localFilePath);
					// A new item goes into history before its fields are set. A reused item has
					// all the fields below overwritten.
					if (downloadItem == null)
					{
						// create history item
						downloadItem = new DownloadItem();
						Global.HistoryManager.DownloadItems.Add(downloadItem);
					}

					// setup
					string fileName = FileUtility.GetFileName(localFilePath);
					downloadItem.MaterialId = 0;
					downloadItem.Name = fileName;
					downloadItem.CategoryName = "本地资料";
					downloadItem.Status = DownloadStatus.Finished;
					downloadItem.LocalFilePath = localFilePath;

					// select original text file
					ofdResource.Title = string.Format("为资料 {0} 选择文稿", fileName);
					ofdResource.Filter = "文本文件(*.txt;*.lrc)|*.txt;*.lrc;";
					ofdResource.CheckPathExists = true;
					// The same dialog object is reused, so the MP3 path is cleared to keep it out
					// of the transcript picker.
					ofdResource.FileName = string.Empty;

					downloadItem.CreateTime = DateTime.Now;
					if (ofdResource.ShowDialog(Global.MainForm) == System.Windows.Forms.DialogResult.OK)
					{
						downloadItem.OriginalTextFilePath = ofdResource.FileName;
					}
					else
					{
						// Cancelling the transcript dialog stores an empty path rather than
						// keeping an old one.
						downloadItem.OriginalTextFilePath = string.Empty;
					}

					// file size
					downloadItem.ActualSize = new FileInfo(downloadItem.LocalFilePath).Length;

					// play download item
					Global.MainForm.RightPanelMode = RightPanelMode.Playing;
					Global.MainForm.bottomPlayingPanel.Play(downloadItem);
				}
			});
		}

		private void historyButton_Click(object sender, EventArgs e)
		{
			Global.TryCatch(delegate
			{
				Global.MainForm.RightPanelMode = RightPanelMode.History;
			});
		}

		#endregion

		#region Category TreeView

		/// <summary>
		/// Rebuilds the tree from scratch, starting from categories whose ParentId is 0.
		/// AddCategoryNode attaches every descendant under these roots. Categories not connected to
		/// a root are never shown.
		/// </summary>
		private void LoadCategories()
		{
			// Load category to category tree view
			this.categoryTreeView.Nodes.Clear();
			this.categoriesAdded.Clear();

			int count = this.categories.Length;
			for (int i = 0; i < count; i++)
			{
				if (this.categories[i].ParentId == 0)
				{
					this.AddCategoryNode(this.categories[i], null);
				}
			}
		}

		/// <summary>
		/// Adds the node, tags it with its category, and then scans the whole array for children
		/// and recurses into each one. Example: A(id 1, parent 0), B(id 2, parent 1), C(id 3,
		/// parent 2) gives A &gt; B &gt; C.
		/// </summary>
		private void AddCategoryNode(Category category, TreeNode parentNode)
		{
			TreeNode newNode = null;
			if (parentNode != null)
			{
				newNode = parentNode.Nodes.Add(category.Name);
			}
			else
			{
				newNode = this.categoryTreeView.Nodes.Add(category.Name);
			}
			newNode.Tag = category;

			this.DisplayCategoryNode(newNode);

			this.categoriesAdded.Add(category);

			int count = this.categories.Length;
			for (int i = 0; i < count; i++)
			{
				// A category whose CategoryId is 0 or less gets no children. CategoryAdded stops a
				// category from being attached a second time.
				if ((category.CategoryId > 0) && (this.categories[i].ParentId == category.CategoryId) && (!this.CategoryAdded(categories[i])))
				{
					this.AddCategoryNode(this.categories[i], newNode);
				}
			}
		}

		private bool CategoryAdded(Category category)
		{
			return this.categoriesAdded.Contains(category);
		}

		/// <summary>
		/// Takes the node text from the Category held in Tag.
		/// </summary>
		private void DisplayCategoryNode(TreeNode node)
		{
			Category data = node.Tag as Category;
			node.Text = data.Name;
		}

		/// <summary>
		/// Depth-first search comparing Tag by reference. It returns the first match, or null when
		/// none is found. A null parentNode means the search starts from the top-level nodes.
		/// </summary>
		private TreeNode FindNode(TreeNode parentNode, Category category)
		{
			TreeNodeCollection nodes = null;
			if(parentNode != null)
			{
				nodes = parentNode.Nodes;
			}
			else
			{
				nodes = this.categoryTreeView.Nodes;
			}

			foreach (TreeNode node in nodes)
			{
				if (node.Tag == category)
				{
					return node;
				}
				else
				{
					TreeNode nodeFound = this.FindNode(node, category);
					if (nodeFound != null)
					{
						return nodeFound;
					}
				}
			}
			return null;
		}

		internal Category SelectedCategory
		{
			get
			{
				TreeNode node = this.categoryTreeView.SelectedNode;
				if (node != null)
				{
					return node.Tag as Category;
				}
				return null;
			}
			// An unknown category leaves the selection unchanged. A found node becomes selected,
			// which raises AfterSelect and starts a query.
			set
			{
				TreeNode node = this.FindNode(null, value);
				if (node != null)
				{
					this.categoryTreeView.SelectedNode = node;
				}
			}
		}

		/// <summary>
		/// Switches the right panel to Resource even when no category is selected, and queries only
		/// when one is.
		/// </summary>
		private void categoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			Global.TryCatch(delegate
			{
				Global.MainForm.RightPanelMode = RightPanelMode.Resource;

				Category category = this.SelectedCategory;
				if (category != null)
				{
					Global.MainForm.rightResourcePanel.Query(category.CategoryId);
				}
			});
		}

		/// <summary>
		/// Focusing the tree also switches to Resource mode, without starting a query.
		/// </summary>
		private void categoryTreeView_Enter(object sender, EventArgs e)
		{
			Global.TryCatch(delegate
			{
				Global.MainForm.RightPanelMode = RightPanelMode.Resource;
			});
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Designer setup. Locations set here are replaced whenever the private OnResize layout
		/// runs.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LeftPanel));
			this.categoryTreeView = new System.Windows.Forms.TreeView();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.localPanel = new Prilevo.Windows.UI.Skin.SkinPanel();
			this.localButton = new Prilevo.Windows.UI.Skin.SkinButton();
			this.historyPanel = new Prilevo.Windows.UI.Skin.SkinPanel();
			this.historyButton = new Prilevo.Windows.UI.Skin.SkinButton();
			this.downloadPanel = new Prilevo.Windows.UI.Skin.SkinPanel();
			this.downloadButton = new Prilevo.Windows.UI.Skin.SkinButton();
			this.nowPlayingPanel = new Prilevo.Windows.UI.Skin.SkinPanel();
			this.nowPlayingButton = new Prilevo.Windows.UI.Skin.SkinButton();
			this.resourceUpPanel = new Prilevo.Windows.UI.Skin.SkinPanel();
			this.resourceUpButton = new Prilevo.Windows.UI.Skin.SkinButton();
			this.resourceDownPanel = new Prilevo.Windows.UI.Skin.SkinPanel();
			this.resourceDownButton = new Prilevo.Windows.UI.Skin.SkinButton();
			this.localPanel.SuspendLayout();
			this.historyPanel.SuspendLayout();
			this.downloadPanel.SuspendLayout();
			this.nowPlayingPanel.SuspendLayout();
			this.resourceUpPanel.SuspendLayout();
			this.resourceDownPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// categoryTreeView
			// 
			this.categoryTreeView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(222)))), ((int)(((byte)(231)))));
			this.categoryTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.categoryTreeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			this.categoryTreeView.ForeColor = System.Drawing.Color.Black;
			this.categoryTreeView.FullRowSelect = true;
			this.categoryTreeView.HideSelection = false;
			this.categoryTreeView.ImageIndex = 0;
			this.categoryTreeView.ImageList = this.imageList;
			this.categoryTreeView.Location = new System.Drawing.Point(4, 116);
			this.categoryTreeView.Name = "categoryTreeView";
			this.categoryTreeView.SelectedImageIndex = 0;
			this.categoryTreeView.Size = new System.Drawing.Size(283, 204);
			this.categoryTreeView.TabIndex = 2;
			this.categoryTreeView.Enter += new System.EventHandler(this.categoryTreeView_Enter);
			this.categoryTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.categoryTreeView_AfterSelect);
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList.ImageSize = new System.Drawing.Size(22, 16);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// localPanel
			// 
			this.localPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("localPanel.BackgroundImage")));
			this.localPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.localPanel.Controls.Add(this.localButton);
			this.localPanel.DisableBackgroundBitmap = null;
			this.localPanel.HighlightBackgroundBitmap = Properties.Resources.mine_H;
			this.localPanel.Location = new System.Drawing.Point(4, 362);
			this.localPanel.Name = "localPanel";
			this.localPanel.NormalBackgroundBitmap = Properties.Resources.mine;
			this.localPanel.SelectedBackgroundBitmap = null;
			this.localPanel.Size = new System.Drawing.Size(286, 31);
			this.localPanel.SkinResizable = true;
			this.localPanel.TabIndex = 7;
			this.localPanel.XResizePosition = 95;
			this.localPanel.YResizePosition = 200;
			// 
			// localButton
			// 
			this.localButton.BackColor = System.Drawing.Color.Transparent;
			this.localButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.localButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.localButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.localButton.InitialLocation = new System.Drawing.Point(0, 0);
			this.localButton.InitialSize = new System.Drawing.Size(122, 31);
			this.localButton.Location = new System.Drawing.Point(0, 0);
			this.localButton.Name = "localButton";
			this.localButton.Size = new System.Drawing.Size(122, 31);
			this.localButton.TabIndex = 6;
			this.localButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.localButton.UseVisualStyleBackColor = false;
			this.localButton.Click += new System.EventHandler(this.localButton_Click);
			// 
			// historyPanel
			// 
			this.historyPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("historyPanel.BackgroundImage")));
			this.historyPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.historyPanel.Controls.Add(this.historyButton);
			this.historyPanel.DisableBackgroundBitmap = null;
			this.historyPanel.HighlightBackgroundBitmap = Properties.Resources.HistoryButton_H;
			this.historyPanel.Location = new System.Drawing.Point(4, 397);
			this.historyPanel.Name = "historyPanel";
			this.historyPanel.NormalBackgroundBitmap = Properties.Resources.HistoryButton;
			this.historyPanel.SelectedBackgroundBitmap = null;
			this.historyPanel.Size = new System.Drawing.Size(286, 31);
			this.historyPanel.SkinResizable = true;
			this.historyPanel.TabIndex = 5;
			this.historyPanel.XResizePosition = 95;
			this.historyPanel.YResizePosition = 200;
			// 
			// historyButton
			// 
			this.historyButton.BackColor = System.Drawing.Color.Transparent;
			this.historyButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.historyButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.historyButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.historyButton.InitialLocation = new System.Drawing.Point(0, 0);
			this.historyButton.InitialSize = new System.Drawing.Size(122, 31);
			this.historyButton.Location = new System.Drawing.Point(0, 0);
			this.historyButton.Name = "historyButton";
			this.historyButton.Size = new System.Drawing.Size(122, 31);
			this.historyButton.TabIndex = 6;
			this.historyButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.historyButton.UseVisualStyleBackColor = false;
			this.historyButton.Click += new System.EventHandler(this.historyButton_Click);
			// 
			// downloadPanel
			// 
			this.downloadPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("downloadPanel.BackgroundImage")));
			this.downloadPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.downloadPanel.Controls.Add(this.downloadButton);
			this.downloadPanel.DisableBackgroundBitmap = null;
			this.downloadPanel.HighlightBackgroundBitmap = ((System.Drawing.Bitmap)(resources.GetObject("downloadPanel.HighlightBackgroundBitmap")));
			this.downloadPanel.Location = new System.Drawing.Point(4, 326);
			this.downloadPanel.Name = "downloadPanel";
			this.downloadPanel.NormalBackgroundBitmap = ((System.Drawing.Bitmap)(resources.GetObject("downloadPanel.NormalBackgroundBitmap")));
			this.downloadPanel.SelectedBackgroundBitmap = null;
			this.downloadPanel.Size = new System.Drawing.Size(286, 31);
			this.downloadPanel.SkinResizable = true;
			this.downloadPanel.TabIndex = 4;
			this.downloadPanel.XResizePosition = 95;
			this.downloadPanel.YResizePosition = 200;
			// 
			// downloadButton
			// 
			this.downloadButton.BackColor = System.Drawing.Color.Transparent;
			this.downloadButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.downloadButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.downloadButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.downloadButton.InitialLocation = new System.Drawing.Point(0, 0);
			this.downloadButton.InitialSize = new System.Drawing.Size(122, 31);
			this.downloadButton.Location = new System.Drawing.Point(0, 0);
			this.downloadButton.Name = "downloadButton";
			this.downloadButton.Size = new System.Drawing.Size(122, 31);
			this.downloadButton.TabIndex = 6;
			this.downloadButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.downloadButton.UseVisualStyleBackColor = false;
			this.downloadButton.Click += new System.EventHandler(this.downloadButton_Click);
			// 
			// nowPlayingPanel
			// 
			this.nowPlayingPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("nowPlayingPanel.BackgroundImage")));
			this.nowPlayingPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.nowPlayingPanel.Controls.Add(this.nowPlayingButton);
			this.nowPlayingPanel.DisableBackgroundBitmap = null;
			this.nowPlayingPanel.HighlightBackgroundBitmap = Properties.Resources.NowPlayingButton_H;
			this.nowPlayingPanel.Location = new System.Drawing.Point(4, 4);
			this.nowPlayingPanel.Name = "nowPlayingPanel";
			this.nowPlayingPanel.NormalBackgroundBitmap = Properties.Resources.NowPlayingButton;
			this.nowPlayingPanel.SelectedBackgroundBitmap = null;
			this.nowPlayingPanel.Size = new System.Drawing.Size(286, 31);
			this.nowPlayingPanel.SkinResizable = true;
			this.nowPlayingPanel.TabIndex = 3;
			this.nowPlayingPanel.XResizePosition = 95;
			this.nowPlayingPanel.YResizePosition = 200;
			// 
			// nowPlayingButton
			// 
			this.nowPlayingButton.BackColor = System.Drawing.Color.Transparent;
			this.nowPlayingButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.nowPlayingButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.nowPlayingButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.nowPlayingButton.InitialLocation = new System.Drawing.Point(0, 0);
			this.nowPlayingButton.InitialSize = new System.Drawing.Size(122, 31);
			this.nowPlayingButton.Location = new System.Drawing.Point(0, 0);
			this.nowPlayingButton.Name = "nowPlayingButton";
			this.nowPlayingButton.Size = new System.Drawing.Size(122, 31);
			this.nowPlayingButton.TabIndex = 0;
			this.nowPlayingButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.nowPlayingButton.UseVisualStyleBackColor = false;
			this.nowPlayingButton.Click += new System.EventHandler(this.nowPlayingButton_Click);
			// 
			// resourceUpPanel
			// 
			this.resourceUpPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resourceUpPanel.BackgroundImage")));
			this.resourceUpPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.resourceUpPanel.Controls.Add(this.resourceUpButton);
			this.resourceUpPanel.DisableBackgroundBitmap = null;
			this.resourceUpPanel.HighlightBackgroundBitmap = Properties.Resources.ResourceButton_Up_H;
			this.resourceUpPanel.Location = new System.Drawing.Point(3, 78);
			this.resourceUpPanel.Name = "resourceUpPanel";
			this.resourceUpPanel.NormalBackgroundBitmap = Properties.Resources.ResourceButton_Up;
			this.resourceUpPanel.SelectedBackgroundBitmap = null;
			this.resourceUpPanel.Size = new System.Drawing.Size(287, 31);
			this.resourceUpPanel.SkinResizable = true;
			this.resourceUpPanel.TabIndex = 1;
			this.resourceUpPanel.XResizePosition = 95;
			this.resourceUpPanel.YResizePosition = 200;
			// 
			// resourceUpButton
			// 
			this.resourceUpButton.BackColor = System.Drawing.Color.Transparent;
			this.resourceUpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.resourceUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.resourceUpButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.resourceUpButton.InitialLocation = new System.Drawing.Point(0, 0);
			this.resourceUpButton.InitialSize = new System.Drawing.Size(122, 31);
			this.resourceUpButton.Location = new System.Drawing.Point(0, 0);
			this.resourceUpButton.Name = "resourceUpButton";
			this.resourceUpButton.Size = new System.Drawing.Size(122, 31);
			this.resourceUpButton.TabIndex = 1;
			this.resourceUpButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.resourceUpButton.UseVisualStyleBackColor = false;
			this.resourceUpButton.Click += new System.EventHandler(this.resourceUpButton_Click);
			// 
			// resourceDownPanel
			// 
			this.resourceDownPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resourceDownPanel.BackgroundImage")));
			this.resourceDownPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.resourceDownPanel.Controls.Add(this.resourceDownButton);
			this.resourceDownPanel.DisableBackgroundBitmap = null;
			this.resourceDownPanel.HighlightBackgroundBitmap = Properties.Resources.ResourceButton_Down_H;
			this.resourceDownPanel.Location = new System.Drawing.Point(3, 41);
			this.resourceDownPanel.Name = "resourceDownPanel";
			this.resourceDownPanel.NormalBackgroundBitmap = Properties.Resources.ResourceButton_Down;
			this.resourceDownPanel.SelectedBackgroundBitmap = null;
			this.resourceDownPanel.Size = new System.Drawing.Size(287, 31);
			this.resourceDownPanel.SkinResizable = true;
			this.resourceDownPanel.TabIndex = 0;
			this.resourceDownPanel.XResizePosition = 95;
			this.resourceDownPanel.YResizePosition = 200;
			// 
			// resourceDownButton
			// 
			this.resourceDownButton.BackColor = System.Drawing.Color.Transparent;
			this.resourceDownButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.resourceDownButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.resourceDownButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.resourceDownButton.InitialLocation = new System.Drawing.Point(1, 0);
			this.resourceDownButton.InitialSize = new System.Drawing.Size(121, 31);
			this.resourceDownButton.Location = new System.Drawing.Point(1, 0);
			this.resourceDownButton.Name = "resourceDownButton";
			this.resourceDownButton.Size = new System.Drawing.Size(121, 31);
			this.resourceDownButton.TabIndex = 1;
			this.resourceDownButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.resourceDownButton.UseVisualStyleBackColor = false;
			this.resourceDownButton.Click += new System.EventHandler(this.resourceDownButton_Click);
			// 
			// LeftPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.localPanel);
			this.Controls.Add(this.historyPanel);
			this.Controls.Add(this.downloadPanel);
			this.Controls.Add(this.nowPlayingPanel);
			this.Controls.Add(this.categoryTreeView);
			this.Controls.Add(this.resourceUpPanel);
			this.Controls.Add(this.resourceDownPanel);
			this.Name = "LeftPanel";
			this.Size = new System.Drawing.Size(290, 436);
			this.localPanel.ResumeLayout(false);
			this.historyPanel.ResumeLayout(false);
			this.downloadPanel.ResumeLayout(false);
			this.nowPlayingPanel.ResumeLayout(false);
			this.resourceUpPanel.ResumeLayout(false);
			this.resourceDownPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
