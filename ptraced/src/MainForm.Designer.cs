namespace ptraced
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showFunctionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smartBookmarksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.whitespaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.endOfLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.threadSummaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findNextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findPreviousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bookmarksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toggleBookmarkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nextBookmarkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previousBookmarkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllBookmarksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSessionOnCloseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reloadLastTracesOnStartupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblFilter = new System.Windows.Forms.Label();
            this.tbFilter = new System.Windows.Forms.TextBox();
            this.lblSearch = new System.Windows.Forms.Label();
            this.cbSearch = new System.Windows.Forms.ComboBox();
            this.cbMatchCase = new System.Windows.Forms.CheckBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lvModules = new System.Windows.Forms.ListView();
            this.chModule = new System.Windows.Forms.ColumnHeader();
            this.chModulePercent = new System.Windows.Forms.ColumnHeader();
            this.lvLevels = new System.Windows.Forms.ListView();
            this.chLevel = new System.Windows.Forms.ColumnHeader();
            this.chLevelPercent = new System.Windows.Forms.ColumnHeader();
            this.chLevelCount = new System.Windows.Forms.ColumnHeader();
            this.lvThreads = new System.Windows.Forms.ListView();
            this.chThread = new System.Windows.Forms.ColumnHeader();
            this.chThreadPercent = new System.Windows.Forms.ColumnHeader();
            this.chThreadName = new System.Windows.Forms.ColumnHeader();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.lvBookmarks = new System.Windows.Forms.ListView();
            this.chBookmarkTime = new System.Windows.Forms.ColumnHeader();
            this.chBookmarkText = new System.Windows.Forms.ColumnHeader();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.searchToolStripMenuItem,
            this.bookmarksToolStripMenuItem,
            this.optionsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1184, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.reloadToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // reloadToolStripMenuItem
            // 
            this.reloadToolStripMenuItem.Name = "reloadToolStripMenuItem";
            this.reloadToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.reloadToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.reloadToolStripMenuItem.Text = "&Reload";
            this.reloadToolStripMenuItem.Click += new System.EventHandler(this.reloadToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showFunctionsToolStripMenuItem,
            this.smartBookmarksToolStripMenuItem,
            this.whitespaceToolStripMenuItem,
            this.endOfLineToolStripMenuItem,
            this.threadSummaryToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // showFunctionsToolStripMenuItem
            // 
            this.showFunctionsToolStripMenuItem.CheckOnClick = true;
            this.showFunctionsToolStripMenuItem.Name = "showFunctionsToolStripMenuItem";
            this.showFunctionsToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.showFunctionsToolStripMenuItem.Text = "Show &function bookmarks";
            this.showFunctionsToolStripMenuItem.Click += new System.EventHandler(this.showFunctionsToolStripMenuItem_Click);
            // 
            // smartBookmarksToolStripMenuItem
            // 
            this.smartBookmarksToolStripMenuItem.CheckOnClick = true;
            this.smartBookmarksToolStripMenuItem.Name = "smartBookmarksToolStripMenuItem";
            this.smartBookmarksToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.smartBookmarksToolStripMenuItem.Text = "&Smart bookmarks";
            this.smartBookmarksToolStripMenuItem.Click += new System.EventHandler(this.smartBookmarksToolStripMenuItem_Click);
            // 
            // whitespaceToolStripMenuItem
            // 
            this.whitespaceToolStripMenuItem.CheckOnClick = true;
            this.whitespaceToolStripMenuItem.Name = "whitespaceToolStripMenuItem";
            this.whitespaceToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.whitespaceToolStripMenuItem.Text = "&Whitespace";
            this.whitespaceToolStripMenuItem.Click += new System.EventHandler(this.whitespaceToolStripMenuItem_Click);
            // 
            // endOfLineToolStripMenuItem
            // 
            this.endOfLineToolStripMenuItem.CheckOnClick = true;
            this.endOfLineToolStripMenuItem.Name = "endOfLineToolStripMenuItem";
            this.endOfLineToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.endOfLineToolStripMenuItem.Text = "&End of line";
            this.endOfLineToolStripMenuItem.Click += new System.EventHandler(this.endOfLineToolStripMenuItem_Click);
            // 
            // threadSummaryToolStripMenuItem
            // 
            this.threadSummaryToolStripMenuItem.Name = "threadSummaryToolStripMenuItem";
            this.threadSummaryToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.threadSummaryToolStripMenuItem.Text = "&Thread summary";
            this.threadSummaryToolStripMenuItem.Click += new System.EventHandler(this.threadSummaryToolStripMenuItem_Click);
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.findNextToolStripMenuItem,
            this.findPreviousToolStripMenuItem});
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.searchToolStripMenuItem.Text = "&Search";
            // 
            // findNextToolStripMenuItem
            // 
            this.findNextToolStripMenuItem.Name = "findNextToolStripMenuItem";
            this.findNextToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.findNextToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.findNextToolStripMenuItem.Text = "Find &next";
            this.findNextToolStripMenuItem.Click += new System.EventHandler(this.findNextToolStripMenuItem_Click);
            // 
            // findPreviousToolStripMenuItem
            // 
            this.findPreviousToolStripMenuItem.Name = "findPreviousToolStripMenuItem";
            this.findPreviousToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F3)));
            this.findPreviousToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.findPreviousToolStripMenuItem.Text = "Find &previous";
            this.findPreviousToolStripMenuItem.Click += new System.EventHandler(this.findPreviousToolStripMenuItem_Click);
            // 
            // bookmarksToolStripMenuItem
            // 
            this.bookmarksToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toggleBookmarkToolStripMenuItem,
            this.nextBookmarkToolStripMenuItem,
            this.previousBookmarkToolStripMenuItem,
            this.clearAllBookmarksToolStripMenuItem});
            this.bookmarksToolStripMenuItem.Name = "bookmarksToolStripMenuItem";
            this.bookmarksToolStripMenuItem.Size = new System.Drawing.Size(78, 20);
            this.bookmarksToolStripMenuItem.Text = "&Bookmarks";
            // 
            // toggleBookmarkToolStripMenuItem
            // 
            this.toggleBookmarkToolStripMenuItem.Name = "toggleBookmarkToolStripMenuItem";
            this.toggleBookmarkToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2)));
            this.toggleBookmarkToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.toggleBookmarkToolStripMenuItem.Text = "&Toggle";
            this.toggleBookmarkToolStripMenuItem.Click += new System.EventHandler(this.toggleBookmarkToolStripMenuItem_Click);
            // 
            // nextBookmarkToolStripMenuItem
            // 
            this.nextBookmarkToolStripMenuItem.Enabled = false;
            this.nextBookmarkToolStripMenuItem.Name = "nextBookmarkToolStripMenuItem";
            this.nextBookmarkToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.nextBookmarkToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.nextBookmarkToolStripMenuItem.Text = "&Next";
            this.nextBookmarkToolStripMenuItem.Click += new System.EventHandler(this.nextBookmarkToolStripMenuItem_Click);
            // 
            // previousBookmarkToolStripMenuItem
            // 
            this.previousBookmarkToolStripMenuItem.Enabled = false;
            this.previousBookmarkToolStripMenuItem.Name = "previousBookmarkToolStripMenuItem";
            this.previousBookmarkToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F2)));
            this.previousBookmarkToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.previousBookmarkToolStripMenuItem.Text = "&Previous";
            this.previousBookmarkToolStripMenuItem.Click += new System.EventHandler(this.previousBookmarkToolStripMenuItem_Click);
            // 
            // clearAllBookmarksToolStripMenuItem
            // 
            this.clearAllBookmarksToolStripMenuItem.Enabled = false;
            this.clearAllBookmarksToolStripMenuItem.Name = "clearAllBookmarksToolStripMenuItem";
            this.clearAllBookmarksToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.clearAllBookmarksToolStripMenuItem.Text = "&Clear all";
            this.clearAllBookmarksToolStripMenuItem.Click += new System.EventHandler(this.clearAllBookmarksToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveSessionOnCloseToolStripMenuItem,
            this.reloadLastTracesOnStartupToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.optionsToolStripMenuItem.Text = "&Options";
            // 
            // saveSessionOnCloseToolStripMenuItem
            // 
            this.saveSessionOnCloseToolStripMenuItem.CheckOnClick = true;
            this.saveSessionOnCloseToolStripMenuItem.Name = "saveSessionOnCloseToolStripMenuItem";
            this.saveSessionOnCloseToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.saveSessionOnCloseToolStripMenuItem.Text = "&Save session on close";
            this.saveSessionOnCloseToolStripMenuItem.Click += new System.EventHandler(this.saveSessionOnCloseToolStripMenuItem_Click);
            // 
            // reloadLastTracesOnStartupToolStripMenuItem
            // 
            this.reloadLastTracesOnStartupToolStripMenuItem.CheckOnClick = true;
            this.reloadLastTracesOnStartupToolStripMenuItem.Name = "reloadLastTracesOnStartupToolStripMenuItem";
            this.reloadLastTracesOnStartupToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.reloadLastTracesOnStartupToolStripMenuItem.Text = "&Reload last traces on startup";
            this.reloadLastTracesOnStartupToolStripMenuItem.Click += new System.EventHandler(this.reloadLastTracesOnStartupToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblFilter);
            this.panel1.Controls.Add(this.tbFilter);
            this.panel1.Controls.Add(this.lblSearch);
            this.panel1.Controls.Add(this.cbSearch);
            this.panel1.Controls.Add(this.cbMatchCase);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1184, 28);
            this.panel1.TabIndex = 1;
            // 
            // lblFilter
            // 
            this.lblFilter.AutoSize = true;
            this.lblFilter.Location = new System.Drawing.Point(6, 7);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(32, 13);
            this.lblFilter.TabIndex = 0;
            this.lblFilter.Text = "Filter:";
            // 
            // tbFilter
            // 
            this.tbFilter.Location = new System.Drawing.Point(44, 4);
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.Size = new System.Drawing.Size(300, 20);
            this.tbFilter.TabIndex = 1;
            this.tbFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbFilter_KeyDown);
            // 
            // lblSearch
            // 
            this.lblSearch.AutoSize = true;
            this.lblSearch.Location = new System.Drawing.Point(366, 7);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(44, 13);
            this.lblSearch.TabIndex = 2;
            this.lblSearch.Text = "Search:";
            // 
            // cbSearch
            // 
            this.cbSearch.Location = new System.Drawing.Point(416, 3);
            this.cbSearch.Name = "cbSearch";
            this.cbSearch.Size = new System.Drawing.Size(250, 21);
            this.cbSearch.TabIndex = 3;
            // 
            // cbMatchCase
            // 
            this.cbMatchCase.AutoSize = true;
            this.cbMatchCase.Location = new System.Drawing.Point(678, 5);
            this.cbMatchCase.Name = "cbMatchCase";
            this.cbMatchCase.Size = new System.Drawing.Size(82, 17);
            this.cbMatchCase.TabIndex = 4;
            this.cbMatchCase.Text = "Match case";
            this.cbMatchCase.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 52);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1184, 709);
            this.splitContainer1.SplitterDistance = 300;
            this.splitContainer1.TabIndex = 2;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lvModules, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lvLevels, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lvThreads, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(300, 712);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lvModules
            // 
            this.lvModules.CheckBoxes = true;
            this.lvModules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chModule,
            this.chModulePercent});
            this.lvModules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvModules.FullRowSelect = true;
            this.lvModules.HideSelection = false;
            this.lvModules.Name = "lvModules";
            this.lvModules.TabIndex = 0;
            this.lvModules.UseCompatibleStateImageBehavior = false;
            this.lvModules.View = System.Windows.Forms.View.Details;
            this.lvModules.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvModules_ColumnClick);
            this.lvModules.ItemActivate += new System.EventHandler(this.listView_ItemActivate);
            this.lvModules.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView_ItemChecked);
            // 
            // chModule
            // 
            this.chModule.Text = "Module";
            this.chModule.Width = 200;
            // 
            // chModulePercent
            // 
            this.chModulePercent.Text = "%";
            this.chModulePercent.Width = 60;
            // 
            // lvLevels
            // 
            this.lvLevels.CheckBoxes = true;
            this.lvLevels.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLevel,
            this.chLevelPercent,
            this.chLevelCount});
            this.lvLevels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLevels.FullRowSelect = true;
            this.lvLevels.HideSelection = false;
            this.lvLevels.Name = "lvLevels";
            this.lvLevels.TabIndex = 1;
            this.lvLevels.UseCompatibleStateImageBehavior = false;
            this.lvLevels.View = System.Windows.Forms.View.Details;
            this.lvLevels.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvLevels_ColumnClick);
            this.lvLevels.ItemActivate += new System.EventHandler(this.listView_ItemActivate);
            this.lvLevels.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView_ItemChecked);
            // 
            // chLevel
            // 
            this.chLevel.Text = "Level";
            this.chLevel.Width = 140;
            // 
            // chLevelPercent
            // 
            this.chLevelPercent.Text = "%";
            this.chLevelPercent.Width = 60;
            // 
            // chLevelCount
            // 
            this.chLevelCount.Text = "Count";
            this.chLevelCount.Width = 60;
            // 
            // lvThreads
            // 
            this.lvThreads.CheckBoxes = true;
            this.lvThreads.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chThread,
            this.chThreadPercent,
            this.chThreadName});
            this.lvThreads.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvThreads.FullRowSelect = true;
            this.lvThreads.HideSelection = false;
            this.lvThreads.Name = "lvThreads";
            this.lvThreads.ShowItemToolTips = true;
            this.lvThreads.TabIndex = 2;
            this.lvThreads.UseCompatibleStateImageBehavior = false;
            this.lvThreads.View = System.Windows.Forms.View.Details;
            this.lvThreads.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvThreads_ColumnClick);
            this.lvThreads.ItemActivate += new System.EventHandler(this.listView_ItemActivate);
            this.lvThreads.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView_ItemChecked);
            // 
            // chThread
            // 
            this.chThread.Text = "Thread";
            this.chThread.Width = 80;
            // 
            // chThreadPercent
            // 
            this.chThreadPercent.Text = "%";
            this.chThreadPercent.Width = 60;
            // 
            // chThreadName
            // 
            this.chThreadName.Text = "Name";
            this.chThreadName.Width = 140;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.tabControl1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.lvBookmarks);
            this.splitContainer2.Size = new System.Drawing.Size(880, 712);
            this.splitContainer2.SplitterDistance = 480;
            this.splitContainer2.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(880, 480);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // lvBookmarks
            // 
            this.lvBookmarks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBookmarkTime,
            this.chBookmarkText});
            this.lvBookmarks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBookmarks.FullRowSelect = true;
            this.lvBookmarks.HideSelection = false;
            this.lvBookmarks.Name = "lvBookmarks";
            this.lvBookmarks.ShowItemToolTips = true;
            this.lvBookmarks.TabIndex = 0;
            this.lvBookmarks.UseCompatibleStateImageBehavior = false;
            this.lvBookmarks.View = System.Windows.Forms.View.Details;
            this.lvBookmarks.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvBookmarks_ColumnClick);
            this.lvBookmarks.ItemActivate += new System.EventHandler(this.listView_ItemActivate);
            // 
            // chBookmarkTime
            // 
            this.chBookmarkTime.Text = "Time";
            this.chBookmarkTime.Width = 110;
            // 
            // chBookmarkText
            // 
            this.chBookmarkText.Text = "Text";
            this.chBookmarkText.Width = 700;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 761);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "ptraced";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem reloadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem showFunctionsToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem smartBookmarksToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem whitespaceToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem endOfLineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem threadSummaryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem findNextToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem findPreviousToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bookmarksToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem toggleBookmarkToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem nextBookmarkToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem previousBookmarkToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem clearAllBookmarksToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem saveSessionOnCloseToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem reloadLastTracesOnStartupToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblFilter;
        internal System.Windows.Forms.TextBox tbFilter;
        private System.Windows.Forms.Label lblSearch;
        internal System.Windows.Forms.ComboBox cbSearch;
        internal System.Windows.Forms.CheckBox cbMatchCase;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        internal System.Windows.Forms.ListView lvModules;
        private System.Windows.Forms.ColumnHeader chModule;
        private System.Windows.Forms.ColumnHeader chModulePercent;
        internal System.Windows.Forms.ListView lvLevels;
        private System.Windows.Forms.ColumnHeader chLevel;
        private System.Windows.Forms.ColumnHeader chLevelPercent;
        private System.Windows.Forms.ColumnHeader chLevelCount;
        internal System.Windows.Forms.ListView lvThreads;
        private System.Windows.Forms.ColumnHeader chThread;
        private System.Windows.Forms.ColumnHeader chThreadPercent;
        private System.Windows.Forms.ColumnHeader chThreadName;
        internal System.Windows.Forms.SplitContainer splitContainer2;
        internal System.Windows.Forms.TabControl tabControl1;
        internal System.Windows.Forms.ListView lvBookmarks;
        private System.Windows.Forms.ColumnHeader chBookmarkTime;
        private System.Windows.Forms.ColumnHeader chBookmarkText;
    }
}
