namespace LuaBoard
{
    partial class LuaBoard
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "test",
            ""}, -1);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LuaBoard));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_Stat = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.listView_Item = new System.Windows.Forms.ListView();
            this.contextMenuStrip_Item = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.runToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.luaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newFolderToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.newFormToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.exportTo7zipToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.codePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.traditionalChineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.japaneseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.koreanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.simplifiedChineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.argumentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBox_Arg = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.imageListLarge = new System.Windows.Forms.ImageList(this.components);
            this.imageListSmall = new System.Windows.Forms.ImageList(this.components);
            this.richTextBox_Log = new System.Windows.Forms.RichTextBox();
            this.contextMenuStrip_log = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView = new System.Windows.Forms.TreeView();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageMain = new System.Windows.Forms.TabPage();
            this.tabPageOption = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBox_Option_CmpLevel = new System.Windows.Forms.ComboBox();
            this.labelCompressionLevel = new System.Windows.Forms.Label();
            this.buttonAbout = new System.Windows.Forms.Button();
            this.textBox_Title = new System.Windows.Forms.TextBox();
            this.label_Title = new System.Windows.Forms.Label();
            this.textBox_CheckFile = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.checkBox_ShowDebug = new System.Windows.Forms.CheckBox();
            this.statusStrip1.SuspendLayout();
            this.contextMenuStrip_Item.SuspendLayout();
            this.contextMenuStrip_log.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageMain.SuspendLayout();
            this.tabPageOption.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_Stat,
            this.toolStripProgressBar});
            this.statusStrip1.Location = new System.Drawing.Point(0, 365);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(328, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel_Stat
            // 
            this.toolStripStatusLabel_Stat.Name = "toolStripStatusLabel_Stat";
            this.toolStripStatusLabel_Stat.Size = new System.Drawing.Size(129, 17);
            this.toolStripStatusLabel_Stat.Text = "toolStripStatusLabel1";
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // listView_Item
            // 
            this.listView_Item.AllowColumnReorder = true;
            this.listView_Item.AllowDrop = true;
            this.listView_Item.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_Item.ContextMenuStrip = this.contextMenuStrip_Item;
            this.listView_Item.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.listView_Item.LabelEdit = true;
            this.listView_Item.LargeImageList = this.imageListLarge;
            this.listView_Item.Location = new System.Drawing.Point(3, 24);
            this.listView_Item.MultiSelect = false;
            this.listView_Item.Name = "listView_Item";
            this.listView_Item.ShowGroups = false;
            this.listView_Item.Size = new System.Drawing.Size(316, 176);
            this.listView_Item.SmallImageList = this.imageListSmall;
            this.listView_Item.TabIndex = 1;
            this.listView_Item.UseCompatibleStateImageBehavior = false;
            this.listView_Item.ItemActivate += new System.EventHandler(this.listView_Item_ItemActivate);
            this.listView_Item.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listView_Item_AfterLabelEdit);
            this.listView_Item.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView_Item_DragDrop);
            this.listView_Item.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listView_Item_MouseMove);
            this.listView_Item.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView_Item_DragEnter);
            // 
            // contextMenuStrip_Item
            // 
            this.contextMenuStrip_Item.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runToolStripMenuItem,
            this.luaToolStripMenuItem,
            this.toolStripSeparator1,
            this.deleteToolStripMenuItem,
            this.newItemToolStripMenuItem,
            this.toolStripSeparator6,
            this.exportTo7zipToolStripMenuItem,
            this.toolStripSeparator2,
            this.codePageToolStripMenuItem,
            this.toolStripSeparator3,
            this.argumentsToolStripMenuItem,
            this.toolStripSeparator4});
            this.contextMenuStrip_Item.Name = "contextMenuStrip_Item";
            this.contextMenuStrip_Item.Size = new System.Drawing.Size(165, 188);
            this.contextMenuStrip_Item.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Item_Opening);
            // 
            // runToolStripMenuItem
            // 
            this.runToolStripMenuItem.Name = "runToolStripMenuItem";
            this.runToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.runToolStripMenuItem.Text = "Run";
            this.runToolStripMenuItem.Click += new System.EventHandler(this.runToolStripMenuItem_Click);
            // 
            // luaToolStripMenuItem
            // 
            this.luaToolStripMenuItem.Name = "luaToolStripMenuItem";
            this.luaToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.luaToolStripMenuItem.Text = "Lua";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(161, 6);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click_1);
            // 
            // newItemToolStripMenuItem
            // 
            this.newItemToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newFolderToolStripMenuItem1,
            this.toolStripSeparator5,
            this.newFormToolStripMenuItem});
            this.newItemToolStripMenuItem.Name = "newItemToolStripMenuItem";
            this.newItemToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.newItemToolStripMenuItem.Text = "New item";
            this.newItemToolStripMenuItem.Visible = false;
            // 
            // newFolderToolStripMenuItem1
            // 
            this.newFolderToolStripMenuItem1.Name = "newFolderToolStripMenuItem1";
            this.newFolderToolStripMenuItem1.Size = new System.Drawing.Size(141, 22);
            this.newFolderToolStripMenuItem1.Text = "New Folder";
            this.newFolderToolStripMenuItem1.Click += new System.EventHandler(this.newFolderToolStripMenuItem1_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(138, 6);
            // 
            // newFormToolStripMenuItem
            // 
            this.newFormToolStripMenuItem.Name = "newFormToolStripMenuItem";
            this.newFormToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.newFormToolStripMenuItem.Text = "New Form";
            this.newFormToolStripMenuItem.Click += new System.EventHandler(this.newFormToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(161, 6);
            // 
            // exportTo7zipToolStripMenuItem
            // 
            this.exportTo7zipToolStripMenuItem.Name = "exportTo7zipToolStripMenuItem";
            this.exportTo7zipToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.exportTo7zipToolStripMenuItem.Text = "Export to 7zip...";
            this.exportTo7zipToolStripMenuItem.Click += new System.EventHandler(this.exportTo7zipToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(161, 6);
            // 
            // codePageToolStripMenuItem
            // 
            this.codePageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.traditionalChineseToolStripMenuItem,
            this.japaneseToolStripMenuItem,
            this.koreanToolStripMenuItem,
            this.simplifiedChineseToolStripMenuItem});
            this.codePageToolStripMenuItem.Enabled = false;
            this.codePageToolStripMenuItem.Name = "codePageToolStripMenuItem";
            this.codePageToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.codePageToolStripMenuItem.Text = "AppLocale";
            // 
            // traditionalChineseToolStripMenuItem
            // 
            this.traditionalChineseToolStripMenuItem.Name = "traditionalChineseToolStripMenuItem";
            this.traditionalChineseToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.traditionalChineseToolStripMenuItem.Tag = "Traditional Chinese";
            this.traditionalChineseToolStripMenuItem.Text = "Traditional Chinese (繁體中文)";
            this.traditionalChineseToolStripMenuItem.Click += new System.EventHandler(this.AppLocCheck);
            // 
            // japaneseToolStripMenuItem
            // 
            this.japaneseToolStripMenuItem.Name = "japaneseToolStripMenuItem";
            this.japaneseToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.japaneseToolStripMenuItem.Tag = "Japanese";
            this.japaneseToolStripMenuItem.Text = "Japanese (日本語)";
            this.japaneseToolStripMenuItem.Click += new System.EventHandler(this.AppLocCheck);
            // 
            // koreanToolStripMenuItem
            // 
            this.koreanToolStripMenuItem.Name = "koreanToolStripMenuItem";
            this.koreanToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.koreanToolStripMenuItem.Tag = "Korean";
            this.koreanToolStripMenuItem.Text = "Korean (한국어)";
            this.koreanToolStripMenuItem.Click += new System.EventHandler(this.AppLocCheck);
            // 
            // simplifiedChineseToolStripMenuItem
            // 
            this.simplifiedChineseToolStripMenuItem.Name = "simplifiedChineseToolStripMenuItem";
            this.simplifiedChineseToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.simplifiedChineseToolStripMenuItem.Tag = "Simplified Chinese";
            this.simplifiedChineseToolStripMenuItem.Text = "Simplified Chinese (简体中文)";
            this.simplifiedChineseToolStripMenuItem.Click += new System.EventHandler(this.AppLocCheck);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(161, 6);
            // 
            // argumentsToolStripMenuItem
            // 
            this.argumentsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTextBox_Arg});
            this.argumentsToolStripMenuItem.Name = "argumentsToolStripMenuItem";
            this.argumentsToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.argumentsToolStripMenuItem.Text = "Arguments";
            // 
            // toolStripTextBox_Arg
            // 
            this.toolStripTextBox_Arg.Name = "toolStripTextBox_Arg";
            this.toolStripTextBox_Arg.Size = new System.Drawing.Size(100, 23);
            this.toolStripTextBox_Arg.TextChanged += new System.EventHandler(this.toolStripTextBox_Arg_TextChanged);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(161, 6);
            // 
            // imageListLarge
            // 
            this.imageListLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLarge.ImageStream")));
            this.imageListLarge.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLarge.Images.SetKeyName(0, "UpFolder");
            this.imageListLarge.Images.SetKeyName(1, "Folder");
            this.imageListLarge.Images.SetKeyName(2, "Lua");
            this.imageListLarge.Images.SetKeyName(3, "Warning");
            this.imageListLarge.Images.SetKeyName(4, "error");
            this.imageListLarge.Images.SetKeyName(5, "help");
            this.imageListLarge.Images.SetKeyName(6, "Tick");
            this.imageListLarge.Images.SetKeyName(7, "Disable");
            // 
            // imageListSmall
            // 
            this.imageListSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSmall.ImageStream")));
            this.imageListSmall.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSmall.Images.SetKeyName(0, "UpFolder");
            this.imageListSmall.Images.SetKeyName(1, "Folder");
            this.imageListSmall.Images.SetKeyName(2, "Lua");
            this.imageListSmall.Images.SetKeyName(3, "Warning");
            this.imageListSmall.Images.SetKeyName(4, "error");
            this.imageListSmall.Images.SetKeyName(5, "help");
            this.imageListSmall.Images.SetKeyName(6, "Tick");
            this.imageListSmall.Images.SetKeyName(7, "Disable");
            // 
            // richTextBox_Log
            // 
            this.richTextBox_Log.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox_Log.BackColor = System.Drawing.Color.Black;
            this.richTextBox_Log.ContextMenuStrip = this.contextMenuStrip_log;
            this.richTextBox_Log.ForeColor = System.Drawing.SystemColors.Info;
            this.richTextBox_Log.Location = new System.Drawing.Point(0, 3);
            this.richTextBox_Log.Name = "richTextBox_Log";
            this.richTextBox_Log.ReadOnly = true;
            this.richTextBox_Log.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.richTextBox_Log.Size = new System.Drawing.Size(319, 122);
            this.richTextBox_Log.TabIndex = 0;
            this.richTextBox_Log.Text = "";
            this.richTextBox_Log.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBox_Log_LinkClicked);
            // 
            // contextMenuStrip_log
            // 
            this.contextMenuStrip_log.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.clearToolStripMenuItem});
            this.contextMenuStrip_log.Name = "contextMenuStrip_log";
            this.contextMenuStrip_log.Size = new System.Drawing.Size(151, 48);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.clearToolStripMenuItem.Text = "Clear";
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView);
            this.splitContainer1.Panel1.Controls.Add(this.listView_Item);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.richTextBox_Log);
            this.splitContainer1.Size = new System.Drawing.Size(319, 332);
            this.splitContainer1.SplitterDistance = 203;
            this.splitContainer1.TabIndex = 2;
            // 
            // treeView
            // 
            this.treeView.Location = new System.Drawing.Point(3, 3);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(92, 197);
            this.treeView.TabIndex = 2;
            this.treeView.Visible = false;
            this.treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseClick);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPageMain);
            this.tabControl1.Controls.Add(this.tabPageOption);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(328, 362);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPageMain
            // 
            this.tabPageMain.Controls.Add(this.splitContainer1);
            this.tabPageMain.Location = new System.Drawing.Point(4, 22);
            this.tabPageMain.Name = "tabPageMain";
            this.tabPageMain.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMain.Size = new System.Drawing.Size(320, 336);
            this.tabPageMain.TabIndex = 0;
            this.tabPageMain.Text = "Main";
            this.tabPageMain.UseVisualStyleBackColor = true;
            // 
            // tabPageOption
            // 
            this.tabPageOption.Controls.Add(this.checkBox_ShowDebug);
            this.tabPageOption.Controls.Add(this.groupBox1);
            this.tabPageOption.Controls.Add(this.buttonAbout);
            this.tabPageOption.Controls.Add(this.textBox_Title);
            this.tabPageOption.Controls.Add(this.label_Title);
            this.tabPageOption.Controls.Add(this.textBox_CheckFile);
            this.tabPageOption.Location = new System.Drawing.Point(4, 22);
            this.tabPageOption.Name = "tabPageOption";
            this.tabPageOption.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOption.Size = new System.Drawing.Size(320, 336);
            this.tabPageOption.TabIndex = 1;
            this.tabPageOption.Text = "Option";
            this.tabPageOption.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBox_Option_CmpLevel);
            this.groupBox1.Controls.Add(this.labelCompressionLevel);
            this.groupBox1.Location = new System.Drawing.Point(10, 103);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(304, 45);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "7-zip";
            // 
            // comboBox_Option_CmpLevel
            // 
            this.comboBox_Option_CmpLevel.FormattingEnabled = true;
            this.comboBox_Option_CmpLevel.Items.AddRange(new object[] {
            "Fast",
            "High",
            "Low",
            "None",
            "Normal",
            "Ultra"});
            this.comboBox_Option_CmpLevel.Location = new System.Drawing.Point(133, 15);
            this.comboBox_Option_CmpLevel.Name = "comboBox_Option_CmpLevel";
            this.comboBox_Option_CmpLevel.Size = new System.Drawing.Size(154, 20);
            this.comboBox_Option_CmpLevel.TabIndex = 1;
            this.comboBox_Option_CmpLevel.SelectedIndexChanged += new System.EventHandler(this.comboBox_Option_CmpLevel_SelectedIndexChanged);
            // 
            // labelCompressionLevel
            // 
            this.labelCompressionLevel.AutoSize = true;
            this.labelCompressionLevel.Location = new System.Drawing.Point(6, 18);
            this.labelCompressionLevel.Name = "labelCompressionLevel";
            this.labelCompressionLevel.Size = new System.Drawing.Size(95, 12);
            this.labelCompressionLevel.TabIndex = 0;
            this.labelCompressionLevel.Text = "Compression Level";
            // 
            // buttonAbout
            // 
            this.buttonAbout.Location = new System.Drawing.Point(245, 57);
            this.buttonAbout.Name = "buttonAbout";
            this.buttonAbout.Size = new System.Drawing.Size(52, 29);
            this.buttonAbout.TabIndex = 4;
            this.buttonAbout.Text = "About";
            this.buttonAbout.UseVisualStyleBackColor = true;
            this.buttonAbout.Click += new System.EventHandler(this.buttonAbout_Click);
            // 
            // textBox_Title
            // 
            this.textBox_Title.Location = new System.Drawing.Point(10, 18);
            this.textBox_Title.Name = "textBox_Title";
            this.textBox_Title.Size = new System.Drawing.Size(289, 22);
            this.textBox_Title.TabIndex = 3;
            this.textBox_Title.TextChanged += new System.EventHandler(this.textBox_Title_TextChanged);
            // 
            // label_Title
            // 
            this.label_Title.AutoSize = true;
            this.label_Title.Location = new System.Drawing.Point(8, 3);
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new System.Drawing.Size(26, 12);
            this.label_Title.TabIndex = 2;
            this.label_Title.Text = "Title";
            // 
            // textBox_CheckFile
            // 
            this.textBox_CheckFile.AllowDrop = true;
            this.textBox_CheckFile.Location = new System.Drawing.Point(8, 284);
            this.textBox_CheckFile.Multiline = true;
            this.textBox_CheckFile.Name = "textBox_CheckFile";
            this.textBox_CheckFile.ReadOnly = true;
            this.textBox_CheckFile.Size = new System.Drawing.Size(306, 47);
            this.textBox_CheckFile.TabIndex = 1;
            this.textBox_CheckFile.Text = "You can drag files to this view the information.";
            this.textBox_CheckFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBox_CheckFile_DragDrop);
            this.textBox_CheckFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBox_CheckFile_DragEnter);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 15000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "7-zip File|*.7z";
            // 
            // checkBox_ShowDebug
            // 
            this.checkBox_ShowDebug.AutoSize = true;
            this.checkBox_ShowDebug.Location = new System.Drawing.Point(8, 154);
            this.checkBox_ShowDebug.Name = "checkBox_ShowDebug";
            this.checkBox_ShowDebug.Size = new System.Drawing.Size(125, 16);
            this.checkBox_ShowDebug.TabIndex = 6;
            this.checkBox_ShowDebug.Text = "Show Debug message";
            this.checkBox_ShowDebug.UseVisualStyleBackColor = true;
            this.checkBox_ShowDebug.CheckedChanged += new System.EventHandler(this.checkBox_ShowDebug_CheckedChanged);
            // 
            // LuaBoard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(328, 387);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(336, 414);
            this.Name = "LuaBoard";
            this.Text = "LuaBoard";
            this.Load += new System.EventHandler(this.LuaBoard_Load);
            this.Activated += new System.EventHandler(this.LuaBoard_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LuaBoard_FormClosing);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.contextMenuStrip_Item.ResumeLayout(false);
            this.contextMenuStrip_log.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageMain.ResumeLayout(false);
            this.tabPageOption.ResumeLayout(false);
            this.tabPageOption.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Stat;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.ListView listView_Item;
        private System.Windows.Forms.RichTextBox richTextBox_Log;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageMain;
        private System.Windows.Forms.TabPage tabPageOption;
        private System.Windows.Forms.ImageList imageListLarge;
        private System.Windows.Forms.ImageList imageListSmall;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Item;
        private System.Windows.Forms.ToolStripMenuItem runToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem newItemToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_log;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem codePageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem traditionalChineseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem japaneseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem koreanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem simplifiedChineseToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.TextBox textBox_CheckFile;
        private System.Windows.Forms.ToolStripMenuItem argumentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox_Arg;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.Label label_Title;
        private System.Windows.Forms.TextBox textBox_Title;
        private System.Windows.Forms.ToolStripMenuItem newFolderToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem newFormToolStripMenuItem;
        private System.Windows.Forms.Button buttonAbout;
        private System.Windows.Forms.ToolStripMenuItem luaToolStripMenuItem;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBox_Option_CmpLevel;
        private System.Windows.Forms.Label labelCompressionLevel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem exportTo7zipToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.CheckBox checkBox_ShowDebug;
    }
}
