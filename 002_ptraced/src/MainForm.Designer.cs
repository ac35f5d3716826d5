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
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblFilter = new System.Windows.Forms.Label();
            this.tbFilter = new System.Windows.Forms.TextBox();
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
            this.viewToolStripMenuItem});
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
            this.smartBookmarksToolStripMenuItem});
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
            // panel1
            // 
            this.panel1.Controls.Add(this.lblFilter);
            this.panel1.Controls.Add(this.tbFilter);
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
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblFilter;
        internal System.Windows.Forms.TextBox tbFilter;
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
