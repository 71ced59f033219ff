/*
 * A WinForms main window that shows script items from a folder tree in a list, runs or edits them,
 * and writes their messages to a coloured log. The constructor localizes the controls, detects
 * AppLoc, points the 7-zip wrapper at its DLL and loads plugins; Ready becomes true only at its
 * end. EnterList is the central navigation step: it closes the current sub-items, rescans the
 * folder, checks each item with the progress bar showing, and rebuilds the breadcrumb labels. The
 * hovered ListViewItem is kept in toolTip.Tag so that Popup and Draw can size and paint an image
 * tooltip. Dropped files become new item folders that hold a generated setting.lua and a code-page
 * .ini.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;   //win32.registry
using LuaBoardPlugin;
using LuaInterface;
using LuaC;
using Shell32;


namespace LuaBoard
{
    public partial class LuaBoard : Form
    {


        /// <summary>
        /// Pairs an icon source file with a non-negative icon index. Both the constructor and the
        /// Index setter go through CheckIndex, so a negative index throws instead of being stored.
        /// </summary>
        public struct IconLocation
        {
            /// <summary>
            /// The default struct value: File is null and Index is 0. It bypasses CheckIndex
            /// because no constructor runs.
            /// </summary>
            public static readonly IconLocation Empty =  new IconLocation();

            string file; 
            int index;

            public string File
            {
                get { return file; }
                set { file = value; }
            }

            public int Index
            {
                get { return index; }
                set { index = CheckIndex(value); }
            }

            /// <summary>
            /// The chained this() zero-fills both fields first, so the instance method CheckIndex
            /// may be called before index has been assigned.
            /// </summary>
            public IconLocation(string file, int index) : this()
            {
                this.file = file;
                this.index = CheckIndex(index);
            }

            /// <summary>
            /// Returns val unchanged when it is zero or more. For example, -1 throws
            /// ArgumentOutOfRangeException naming "val", and 3 passes through as 3.
            /// </summary>
            private int CheckIndex(int val)
            {
                if (val < 0)
                    throw new ArgumentOutOfRangeException("val", "must be zero or positive number");
                return val;
            }
        }


        /// <summary>
        /// Width and height of the fixed tooltip size (mySize), used only when myAutoSize is false.
        /// TOOLTIP_HEIGHT also serves as the 60-character line cap in listView_Item_MouseMove.
        /// </summary>
        private const int TOOLTIP_WIDTH = 200;
        private const int TOOLTIP_HEIGHT = 60;
        /// <summary>
        /// One-pixel border that toolTip_Draw insets from the tooltip bounds. Multiples of it (x3,
        /// x6) add slack around the text and image rectangles.
        /// </summary>
        private const int BORDER_THICKNESS = 1;
        private const int PADDING = 6;

        /// <summary>
        /// Starting image width for the tooltip layout, before toolTip_Popup replaces it with a
        /// scaled width.
        /// </summary>
        private const int DEFAULT_IMAGE_WIDTH = 200;
        private static Color myBorderColor = Color.DarkRed;
        private static Font myFont = new Font("Arial", 9F);

        /// <summary>
        /// Filled by LoadPlugins and read by RegisterLua. Plugins whose creation threw are never
        /// added.
        /// </summary>
        private List<IPlugin> plugins = new List<IPlugin>();

        /// <summary>
        /// False while the constructor sets comboBox_Option_CmpLevel.SelectedIndex, so the
        /// SelectedIndexChanged handler does not write that startup value back through
        /// Common.SetCompressionLevel.
        /// </summary>
        private bool Ready;

        /// <summary>
        /// Proxies Common.AppLocPath. The constructor stores the AppLoc.exe path here, or "" when
        /// AppPatch exists but AppLoc.exe does not.
        /// </summary>
        public  string AppLocPath { get { return Common.AppLocPath; } set { Common.AppLocPath = value; } }

        /// <summary>
        /// Created only when the startup folder contains at least one DLL, and handed to each
        /// plugin as its Host. It stays null when LoadPlugins returns early.
        /// </summary>
        public MainHost LuaBoardHost;

        public Language.LanguageData lang = Language.CommLanguageData.data;
        /// <summary>
        /// The "system\" folder under the application base. It is passed to Common.setup and
        /// lang.LoadINI and holds the .lua_ templates that are copied into new items.
        /// </summary>
        private string LuaSystemPath = "";                      //setting

        /// <summary>
        /// Base folder that FilePath and WorkingDirectory are made relative to when setting.lua is
        /// written in AddNewItem.
        /// </summary>
        private string MainPath = System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

        /// <summary>
        /// Breadcrumb labels on Panel1, alternating path-segment labels and "&gt;" separators.
        /// InitDirLabel rebuilds the list and RefreshDirLabel shortens it to fit.
        /// </summary>
        private List<Label> LabelList = new List<Label>();           //目錄前進橫幅中的label

        /// <summary>
        /// Tooltip drawing state shared between toolTip_Popup, which computes the image size, and
        /// toolTip_Draw, which lays out and paints with it.
        /// </summary>
        private StringFormat myTextFormat = new StringFormat();
        private Rectangle myImageRectangle;
        private Rectangle myTextRectangle;
        private Rectangle myToolTipRectangle;
        private Brush myBackColorBrush = new SolidBrush(Color.AntiqueWhite);
        private Brush myTextBrush = new SolidBrush(Color.Black);
        private Brush myBorderBrush = new SolidBrush(myBorderColor);
        private Size mySize = new Size(TOOLTIP_WIDTH, TOOLTIP_HEIGHT);
        /// <summary>
        /// Scaled image size in pixels that toolTip_Popup writes and toolTip_Draw reads. Both are
        /// at most 200 after scaling.
        /// </summary>
        private int myInternalImageWidth = DEFAULT_IMAGE_WIDTH;
        private int myInternalImageHeight = 200;
        /// <summary>
        /// Nothing in this class changes it, so toolTip_Popup always takes the auto-size branch
        /// that measures the item's image.
        /// </summary>
        private bool myAutoSize = true;

        public LuaBoard()
        {
            InitializeComponent();


            // Popup runs for every tooltip but returns early unless OwnerDraw is on. Draw is
            // raised only when OwnerDraw is true, which listView_Item_MouseMove sets for item
            // tooltips.
            this.toolTip.Popup += new PopupEventHandler(toolTip_Popup);
            this.toolTip.Draw += new DrawToolTipEventHandler(toolTip_Draw);

            LuaSystemPath = Path.Combine(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase, @"system\");
            // Common is pointed at the system folder before its values (CompressionLevel,
            // ShowDebugMsg, LuaBoardTitle) are read further down.
            Common.setup(LuaSystemPath);

            lang.LoadINI(LuaSystemPath);


            // With an empty log and the caret at 0, assigning SelectedText inserts this line as
            // the first log entry.
            richTextBox_Log.SelectedText = "CodePage:"+lang.CP_Name+Environment.NewLine;



            toolStripStatusLabel_Stat.Text = lang.GetString("Ready");

            toolStripProgressBar.Visible = false;


            //找AppLoc
            string tpath = Path.Combine(Environment.GetEnvironmentVariable("SystemRoot"), @"AppPatch");
            // AppLoc is looked for as %SystemRoot%\AppPatch\AppLoc.exe. Only when the file exists
            // is the locale submenu enabled and Common.AppLocEnable set; otherwise the menu stays
            // disabled as the designer left it.
            if (Directory.Exists(tpath))
            {
                AppLocPath = Path.Combine(tpath, @"AppLoc.exe");
                if (File.Exists(AppLocPath))
                {
                    codePageToolStripMenuItem.Enabled = true;
                    Common.AppLocEnable = true;
                }
                else
                {
                    AppLocPath = "";
                }
            }

            //init 7zip
            SevenZip.SevenZipBase.SetLibraryPath(Path.Combine(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase, @"7z.dll"));


            Archiver.C7Z.MainForm = this;

            // This fires SelectedIndexChanged, but Ready is still false, so the handler returns
            // without saving.
            comboBox_Option_CmpLevel.SelectedIndex = Common.CompressionLevel;

            // The checkbox handler has no Ready guard, so when the stored value differs from the
            // designer's unchecked state it is written straight back through
            // Common.SetShowDebugMessage.
            checkBox_ShowDebug.Checked = Common.ShowDebugMsg;

            if (Common.LuaBoardTitle != "")
                this.Text = string.Format("{0} - LuaBoard {1}", lang.GetString(Common.LuaBoardTitle), this.ProductVersion);
            else
                this.Text = string.Format("LuaBoard {0}", this.ProductVersion);

            // Setting Text raises textBox_Title_TextChanged here, which hands the translated title
            // to Common.SetTitle and recomputes the caption.
            textBox_Title.Text = lang.GetString(Common.LuaBoardTitle);


            // The designer's English texts act as lookup keys: each control's current text is
            // replaced by its translation.
            label_Title.Text = lang.GetString(label_Title.Text);

            tabPageMain.Text = lang.GetString(tabPageMain.Text);
            tabPageOption.Text = lang.GetString(tabPageOption.Text);
            runToolStripMenuItem.Text = lang.GetString(runToolStripMenuItem.Text);

            newItemToolStripMenuItem.Text = lang.GetString(newItemToolStripMenuItem.Text);
            copyToolStripMenuItem.Text = lang.GetString(copyToolStripMenuItem.Text);
            clearToolStripMenuItem.Text = lang.GetString(clearToolStripMenuItem.Text);
            deleteToolStripMenuItem.Text = lang.GetString(deleteToolStripMenuItem.Text);
            argumentsToolStripMenuItem.Text = lang.GetString(argumentsToolStripMenuItem.Text);
            textBox_CheckFile.Text = lang.GetString(textBox_CheckFile.Text);
            newFolderToolStripMenuItem1.Text = lang.GetString(newFolderToolStripMenuItem1.Text);
            labelCompressionLevel.Text = lang.GetString(labelCompressionLevel.Text);
            exportTo7zipToolStripMenuItem.Text = lang.GetString(exportTo7zipToolStripMenuItem.Text);

            saveFileDialog1.Title = lang.GetString(exportTo7zipToolStripMenuItem.Text);

            // Items are replaced in place, so the index order (Fast, High, Low, None, Normal,
            // Ultra) is kept and the stored SelectedIndex still points at the same entry.
            for (int i = 0; i < comboBox_Option_CmpLevel.Items.Count; i++)
            {
                string name = lang.GetString(comboBox_Option_CmpLevel.Items[i].ToString());

                comboBox_Option_CmpLevel.Items[i] = name;

            }

            // Plugins load after the log box exists, because LoadPlugins reports each loaded DLL
            // through lua_LuaMsgEvent.
            LoadPlugins();

            Ready = true;
        }

        /// <summary>
        /// Treats every DLL in the startup folder, apart from the program's own libraries, as a
        /// possible plugin. It loads each one by its file name and expects a type named
        /// "&lt;name&gt;.PlugIn" that implements IPlugin. Each plugin gets LuaBoardHost before it
        /// is added to the list.
        /// </summary>
        private void LoadPlugins()
        {  //LoadPlugins

            // Find plugin DLLs in application directory
            string appPath = Application.StartupPath;
            string[] pluginPaths = Directory.GetFiles(appPath, @"*.dll");

            // With no DLLs at all, LuaBoardHost is never created and the plugin list stays empty.
            if (pluginPaths.Length == 0)
            {
                return; // Quit if no plugins found
            }
            LuaBoardHost = new MainHost();

            // Iterate through the plugin paths.
            for (int i = 0; i < pluginPaths.Length; i++)
            {
                // Load the assembly into the current application domain
                // and look for classes that implement IPlugin.
                string pluginName = Path.GetFileNameWithoutExtension(pluginPaths[i]);

                bool isOwnLibrary = false;

                // The comparison is case-insensitive and uses the file name without ".dll".
                // Matches set isOwnLibrary and are skipped.
                switch (pluginName.ToLower())
                {
                    case ("7z"):
                    case ("lua51"):
                    case ("lua54"):
                    case ("luainterface"):
                    case ("sevenzipsharp"):
                    case ("luaboardplugin"):
                        isOwnLibrary = true;
                        break;
                }

                if (!isOwnLibrary)
                {
                    Type type = null;
                    try
                    {

                        // Loading by simple name rather than by path means the assembly is
                        // resolved through normal probing from the application base.
                        Assembly a = Assembly.Load(pluginName);
                        if (a != null)
                        {
                            // GetType returns null when the DLL has no such type, and such a DLL
                            // is then skipped without any message.
                            type = a.GetType(pluginName + ".PlugIn");
                        }
                    }
                    catch (Exception ex)
                    {
                        // A load failure is shown and the loop moves on to the next file. The
                        // OK/Cancel answer is not read.
                        MessageBox.Show(ex.Message, lang.GetString("Error"), MessageBoxButtons.OKCancel, MessageBoxIcon.Error);



                        continue;
                    }


                    try
                    {
                        // Create an instance of the plugin
                        // and check it as a IPlugin.
                        if (type != null)
                        {
                            // Throws InvalidCastException when the type does not implement
                            // IPlugin. The catch below shows the message and the plugin is not
                            // added.
                            IPlugin plugin = (IPlugin)Activator.CreateInstance(type);

                            //set host
                            plugin.Host = this.LuaBoardHost;

                            string Message = string.Format("Loaded plugin : {0}.dll", pluginName);

                            // Sent as log_debug, so it appears only while Common.ShowDebugMsg is
                            // on. Because the sender is the form, no "[name]:" prefix is added.
                            lua_LuaMsgEvent(this, new LuaClassMsgEventArgs(Message, LuaClassEventType.log_debug));

                            // Add the plugin to the plugin list.
                            plugins.Add(plugin);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, lang.GetString("Error"), MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                    }
                }

            }
        }

        /// <summary>
        /// Gives every loaded plugin the chance to register its functions into the given Lua state.
        /// A plugin that throws is logged in red under its Name, and the remaining plugins are
        /// still registered.
        /// </summary>
        public void RegisterLua(Lua lua)
        {
            if (plugins == null)
                return;
            for (int i = 0; i < plugins.Count; i++)
            {
                if (plugins[i] != null)
                {
                    try
                    {
                        plugins[i].RegisterLuaFunction(lua);
                    }
                    catch
                    {
                        string mes = string.Format("{0}:Register error.", plugins[i].Name);
                        lua_LuaMsgEvent(this, new LuaClassMsgEventArgs(mes, LuaClassEventType.log_error));
                    }
                }
            }
        }

        /// <summary>
        /// Paints the owner-drawn item tooltip. Example: for bounds 300x250 and a 100x200 portrait
        /// image, the image rectangle is placed at x=1 and y=1+(250-200)/2=26, and the text starts
        /// at x=101 to the right of it. For 220x180 bounds with a 200x100 image, the image is
        /// centred at x=1+(220-200)/2=11 and the text starts below it at y=101.
        /// </summary>
        void toolTip_Draw(Object sender, DrawToolTipEventArgs e)
        {


            //檢查Tag
            Image img = null;
            // toolTip.Tag holds a ListViewItem here because only listView_Item_MouseMove turns
            // OwnerDraw on, and it stores the hovered ListViewItem, whose Tag is a LuaItem.
            ListViewItem lvi = (ListViewItem)toolTip.Tag;
            LuaItem lp = (LuaItem)lvi.Tag;
            string[] LuaInfo = lp.GetInfo();
            // Element 1 of the info array is an image path. The bitmap is loaded again on every
            // paint and disposed after drawing.
            if (LuaInfo.Length > 1)
            {
                if (LuaInfo[1] != null)
                    if (File.Exists(LuaInfo[1]))
                        img = new Bitmap(LuaInfo[1]);
            }

            // We use high quality stuff here since the image may be
            // scaled.
            e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

            // The local rectangle object is faster to access.
            myToolTipRectangle.Size = e.Bounds.Size;

            // Draw the border with a single fill of the larger rectangle...
            e.Graphics.FillRectangle(myBorderBrush, myToolTipRectangle);

            // ...then inset it so that the border's thickness remains constant
            // regardless of size.
            myImageRectangle = Rectangle.Inflate(myToolTipRectangle, -BORDER_THICKNESS, -BORDER_THICKNESS);

            // Now we can fill the remaining space with the desired color.
            e.Graphics.FillRectangle(myBackColorBrush, myImageRectangle);

            // Without an image, the text fills the whole inset area.
            if (img != null)
            {
                myImageRectangle.Width = myInternalImageWidth;
                myImageRectangle.Height = myInternalImageHeight;

                int y;
                int x;

                // Portrait images go on the left with the text to their right, vertically centred.
                // Landscape and square images go on top with the text beneath, horizontally
                // centred.
                if (myInternalImageHeight > myInternalImageWidth)
                {
                    myTextRectangle = new Rectangle(myImageRectangle.Right + BORDER_THICKNESS,
                                                    myImageRectangle.Top + BORDER_THICKNESS,
                                                    myToolTipRectangle.Width - myImageRectangle.Right - BORDER_THICKNESS,
                                                    myImageRectangle.Height);
                    myTextRectangle.Location = new Point(myImageRectangle.Right, myImageRectangle.Top);
                    y = (myToolTipRectangle.Height - myInternalImageHeight) / 2;
                    myImageRectangle.Y = myImageRectangle.Y + y;

                }
                else
                {
                    myTextRectangle = new Rectangle(BORDER_THICKNESS,
                    myToolTipRectangle.Height - myImageRectangle.Bottom - BORDER_THICKNESS,
                    myToolTipRectangle.Width - (BORDER_THICKNESS * 3),
                    myToolTipRectangle.Height - (BORDER_THICKNESS * 3));
                    myTextRectangle.Location = new Point(myImageRectangle.Left, myImageRectangle.Bottom);
                    x = (myToolTipRectangle.Width - myInternalImageWidth) / 2;
                    myImageRectangle.X = myImageRectangle.X + x;

                }


                // The text area is filled again before the image and text are drawn over it.
                e.Graphics.FillRectangle(myBackColorBrush, myTextRectangle);



                e.Graphics.DrawImage(img, myImageRectangle);
                img.Dispose();

                e.Graphics.DrawString(
                    e.ToolTipText,
                    myFont,
                    myTextBrush,
                    myTextRectangle,
                    myTextFormat);
            }
            else
            {
                e.Graphics.DrawString(
                    e.ToolTipText,
                    myFont,
                    myTextBrush,
                    myImageRectangle,
                    myTextFormat);
            }



        }

        /// <summary>
        /// Sets the tooltip size before it is shown. Sizes above 1024 in either direction are cut
        /// to 200. In auto-size mode the item's image is scaled to fit 200x200 while keeping its
        /// aspect ratio, and the space it needs is added.
        /// </summary>
        void toolTip_Popup(Object sender, PopupEventArgs e)
        {


            Size size = e.ToolTipSize;

            if (e.ToolTipSize.Height > 1024)
                size.Height = 200;

             if (e.ToolTipSize.Width > 1024)
                size.Width = 200;

            // Breadcrumb tooltips (OwnerDraw false) stop here, before toolTip.Tag would be cast to
            // a ListViewItem.
            if (!toolTip.OwnerDraw)
            {
                e.ToolTipSize = size;   // Allow the ToolTip to display the full
                return;             // text.
            }

            if (!myAutoSize)
            {
                e.ToolTipSize = mySize;
                myInternalImageWidth = mySize.Height;   // Re-calc image size...
            }
            else
            {
                //檢查Tag
                Image img = null;
                ListViewItem lvi = (ListViewItem)toolTip.Tag;
                LuaItem lp = (LuaItem)lvi.Tag;
                string[] LuaInfo = lp.GetInfo();
                if (LuaInfo.Length > 1)
                {
                    if (LuaInfo[1] != null)
                        if (File.Exists(LuaInfo[1]))
                            img = new Bitmap(LuaInfo[1]);
                }



                // You may need to adjust this calculation if you change
                // the font or border.
                if (img != null)
                {
                    // Scaling examples: 400x300 becomes 200x150 in the width step. 150x600 skips
                    // the width step, then the height step gives 200/600*150=50, so the image
                    // becomes 50x200.
                    float tw = img.Width;
                    float th = img.Height;

                    if (tw > 200)
                    {
                        tw =  200;
                        th = tw / img.Width * img.Height;
                    }

                    if (th > 200)
                    {
                        tw = 200 / th * tw;
                        th =  200;
                    }


                    // Stored for toolTip_Draw, which lays out the image with these exact
                    // dimensions.
                    myInternalImageWidth = (int)tw;
                    myInternalImageHeight = (int)th;


                    // Portrait: the image sits beside the text, so the width grows by the image
                    // width plus 6 and the height becomes at least the image height. Otherwise the
                    // height grows by the image height plus 6 and the width becomes at least the
                    // image width.
                    if (th > tw)
                    {
                        size.Width = size.Width + myInternalImageWidth + (BORDER_THICKNESS * 6);
                        if (size.Height < myInternalImageHeight)
                            size.Height = myInternalImageHeight;
                    }
                    else
                    {
                        size.Height = size.Height + myInternalImageHeight + (BORDER_THICKNESS * 6);
                        if (size.Width < myInternalImageWidth)
                            size.Width = myInternalImageWidth;
                    }
                    img.Dispose();
                }
                else
                {

                    // With no image, only 6 pixels of width slack are added.
                    size.Width = size.Width + (BORDER_THICKNESS * 6);

                }
            }

            e.ToolTipSize = size;
        }

        /// <summary>
        /// Restores the saved position, size and splitter distance only when the saved location is
        /// not the origin and lies strictly inside the primary screen, with a 40-pixel margin at
        /// the right and bottom. Example: on a 1920x1080 screen, a saved X of 1900 is beyond 1880,
        /// so the designer defaults stay. It then builds the folder tree and shows the root node.
        /// </summary>
        private void LuaBoard_Load(object sender, EventArgs e)
        {
            Properties.Settings shareSetting = Properties.Settings.Default;

            int screen_width = Screen.PrimaryScreen.Bounds.Width;
            int screen_height = Screen.PrimaryScreen.Bounds.Height;

            if (shareSetting.Location != new Point(0, 0))
            {
                if (shareSetting.Location.X < screen_width - 40)
                {
                    if (shareSetting.Location.Y < screen_height - 40)
                    {
                        if (shareSetting.Location.X > 0)
                        {
                            if (shareSetting.Location.Y > 0)
                            {
                                this.Location = shareSetting.Location;
                                this.Size = shareSetting.FormSize;

                                splitContainer1.SplitterDistance = shareSetting.SplitterDist;
                            }
                        }
                    }
                }

            }




            // The tab control is assigned before setup runs, and setup must build the tree before
            // rootnode is passed to EnterList.
            LuaListView._MainTabs = this.tabControl1;
            LuaListView.setup(this, this.listView_Item, this.treeView);  //建立目錄結構
            EnterList(LuaListView.rootnode);

            // Moves the caret to the end of the log so the messages written by the constructor and
            // the plugins are scrolled into view.
            this.richTextBox_Log.Focus();
            this.richTextBox_Log.SelectionStart = this.richTextBox_Log.Text.Length;
            this.richTextBox_Log.ScrollToCaret();



            listView_Item.Sorting = System.Windows.Forms.SortOrder.Ascending;



            // The list view is sized to Panel1 minus 5 pixels of width and 30 of height, leaving a
            // strip at the top for the breadcrumb labels, which are placed at y=3. For example, a
            // 316x203 panel gives a 311x173 list.
            int width = splitContainer1.Panel1.Width - 5;
            int height = splitContainer1.Panel1.Height - 30;

            listView_Item.Size = new System.Drawing.Size(width, height);


            width = splitContainer1.Panel2.Width - 5;

            height = splitContainer1.Panel2.Height - 5;

            richTextBox_Log.Size = new System.Drawing.Size(width, height);

        }

        /// <summary>
        /// A negative location, such as the off-screen position Windows reports for a minimized
        /// window, is not saved, so the next start does not restore an unusable position.
        /// </summary>
        private void LuaBoard_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings shareSetting = Properties.Settings.Default;
            if (this.Location.X < 0 || this.Location.Y < 0)
                return;
            shareSetting.Location = this.Location;
            shareSetting.FormSize = this.Size;
            shareSetting.SplitterDist = splitContainer1.SplitterDistance;

            shareSetting.Save();
        }

        /// <summary>
        /// The single sink for script, item and plugin messages. Senders of exactly LuaClass or
        /// LuaItem get a "[Name]:" prefix, so a LuaItem named Foo sending "done" as log writes
        /// "[Foo]:done" plus a newline. Status text goes to the status label without a newline.
        /// Every other type is appended to the log in its colour.
        /// </summary>
        public void lua_LuaMsgEvent(Object src, LuaClassMsgEventArgs e)
        {
            string log = e.Message;
            // GetType() is compared exactly, so instances of subclasses get no prefix.
            if (src.GetType() == (typeof(LuaClass)))
            {
                LuaClass lp = (LuaClass)src;
                log = string.Format("[{0}]:{1}", lp.Name, log);
            }
            else
                if (src.GetType() == (typeof(LuaItem)))
                {
                    LuaItem lp = (LuaItem)src;
                    log = string.Format("[{0}]:{1}", lp.Name, log);
                }


            if (e.EventType != LuaClassEventType.Status)
            {
                log += Environment.NewLine;
            }

            // The caret is moved to the end so that the SelectedText assignments below append
            // rather than replace. Each message also moves the focus to the log box.
            richTextBox_Log.Focus();
            richTextBox_Log.SelectionStart = richTextBox_Log.Text.Length;

            switch (e.EventType)
            {
                case (LuaClassEventType.log):
                    richTextBox_Log.SelectedText = log;
                    break;
                case (LuaClassEventType.log_error):
                    // The colour is set before the text is inserted so that the new text takes it
                    // on.
                    richTextBox_Log.SelectionColor = Color.Red;
                    richTextBox_Log.SelectedText = log;
                    break;
                case (LuaClassEventType.log_Warning):
                    richTextBox_Log.SelectionColor = Color.Yellow;
                    richTextBox_Log.SelectedText = log;
                    break;
                case (LuaClassEventType.Status):
                    toolStripStatusLabel_Stat.Text = log; statusStrip1.Refresh();
                    break;


                // Debug messages are dropped unless Common.ShowDebugMsg is on, which the Option
                // tab checkbox controls.
                case (LuaClassEventType.log_debug):

                    {
                        if (Common.ShowDebugMsg)
                        {
                            richTextBox_Log.SelectionColor = Color.Pink;
                            richTextBox_Log.SelectedText = log;
                        }
                    }
                    break;
            }

            //捲動draw區
            richTextBox_Log.SelectionStart = richTextBox_Log.Text.Length;
            richTextBox_Log.ScrollToCaret();
            // The colour is reset after each message so that the next plain log entry is not
            // tinted red, yellow or pink.
            richTextBox_Log.SelectionColor = Color.White;

        }

        /// <summary>
        /// Drives the status-bar progress bar from script events. init_show sets Maximum, then
        /// Minimum, then Value=Min, so the starting value always lies in the new range. A value
        /// outside the range makes ToolStripProgressBar throw ArgumentOutOfRangeException.
        /// </summary>
        public void lua_LuaProgressBarEvent(Object src, LuaClassProgressBarEventArgs e)
        {

            switch (e.cmd)
            {
                case (LuaClassProgressBarCmd.value):
                    toolStripProgressBar.Value = e.Value;
                    break;
                case (LuaClassProgressBarCmd.hide):
                    toolStripProgressBar.Visible = false;

                    break;
                case (LuaClassProgressBarCmd.init_show):
                    toolStripProgressBar.Maximum = e.Max;
                    toolStripProgressBar.Minimum = e.Min;
                    toolStripProgressBar.Value = e.Min;
                    toolStripProgressBar.Visible = true;
                    break;
            }


        }

        /// <summary>
        /// Delegate types for the properties below, which marshal an update onto the UI thread with
        /// Control.Invoke. Invoke blocks the calling thread until the update has run.
        /// </summary>
        private delegate void InvokeNumber(int value);

        private delegate void InvokeString(string value);

        private delegate void InvokeBool(bool value);

        /// <summary>
        /// Write-only. Calls from another thread are forwarded to SetProgressBarMax on the UI
        /// thread, and UI-thread calls set the value directly.
        /// </summary>
        public int ProgressBarMax
        {
            set
            {
                if (statusStrip1.InvokeRequired)
                {
                    InvokeNumber inv = new InvokeNumber(SetProgressBarMax);
                    this.Invoke(inv, new object[] { value });
                }
                else
                {
                    toolStripProgressBar.Maximum = value;
                }
            }
        }
        private void SetProgressBarMax(int max)
        {
            toolStripProgressBar.Maximum = max;
        }

        public int ProgressBarMin
        {
            set
            {
                if (statusStrip1.InvokeRequired)
                {
                    InvokeNumber inv = new InvokeNumber(SetProgressBarMin);
                    this.Invoke(inv, new object[] { value });
                }
                else
                {
                    toolStripProgressBar.Minimum = value;
                }
            }
        }
        public void SetProgressBarMin(int min)
        {
            toolStripProgressBar.Minimum = min;
        }

        /// <summary>
        /// The getter reads the control directly, so ProgressBarValue++ in EnterList reads and then
        /// writes back through the setter, which repaints the status strip each step.
        /// </summary>
        public int ProgressBarValue
        {
            get { return toolStripProgressBar.Value; }
            set
            {
                if (statusStrip1.InvokeRequired)
                {
                    InvokeNumber inv = new InvokeNumber(SetProgressBarValue);
                    this.Invoke(inv, new object[] { value });
                }
                else
                {
                    toolStripProgressBar.Value = value;
                    statusStrip1.Refresh();
                }
            }
        }
        /// <summary>
        /// Checks InvokeRequired itself, so unlike the other Set* helpers it is safe to call
        /// directly from a worker thread.
        /// </summary>
        public void SetProgressBarValue(int value)
        {
            if (statusStrip1.InvokeRequired)
            {
                InvokeNumber inv = new InvokeNumber(SetProgressBarValue);
                this.Invoke(inv, new object[] { value });
            }
            else
            {
                toolStripProgressBar.Value = value;
                statusStrip1.Refresh();
            }
        }
        public bool ProgressBarVisible
        {
            set
            {
                if (statusStrip1.InvokeRequired)
                {
                    InvokeBool inv = new InvokeBool(SetProgressBarVisible);
                    this.Invoke(inv, new object[] { value });
                }
                else
                {
                    toolStripProgressBar.Visible = value;
                    statusStrip1.Refresh();
                }
            }
        }
        public void SetProgressBarVisible(bool value)
        {
            toolStripProgressBar.Visible = value;
            statusStrip1.Refresh();
        }

        /// <summary>
        /// The setter repaints the strip at once so the text shows even while the UI thread is busy
        /// in a loop such as EnterList.
        /// </summary>
        public string StatusText
        {
            get { return toolStripStatusLabel_Stat.Text; }
            set
            {
                if (statusStrip1.InvokeRequired)
                {
                    InvokeString inv = new InvokeString(SetStatusText);
                    this.Invoke(inv, new object[] { value });
                }
                else
                {
                    toolStripStatusLabel_Stat.Text = value;
                    statusStrip1.Refresh();
                }
            }
        }
        public void SetStatusText(string value)
        {
            toolStripStatusLabel_Stat.Text = value;
            statusStrip1.Refresh();
        }

        /// <summary>
        /// Rebuilds the item context menu for the focused item every time it opens. Plugin entries
        /// left from the last opening are hidden first. With nothing selected, or on the ".."
        /// entry, only "New item" is shown. Folders get Run, Delete and Export. Script items also
        /// get the Lua files, the locale submenu when AppLocMenu allows it, arguments, and the
        /// item's own plugin entries.
        /// </summary>
        private void contextMenuStrip_Item_Opening(object sender, CancelEventArgs e)
        {
            //cleaning Plugin menu
            foreach (object o in contextMenuStrip_Item.Items)
            {
                if (o is ToolStripMenuItem)
                {
                    ToolStripMenuItem tsmi = (ToolStripMenuItem)o;
                    // Entries tagged with LuaItem_menu were added by lp.AddContextMenu on an
                    // earlier opening and are hidden so they do not pile up.
                    if (tsmi.Tag is LuaItem_menu)
                    {
                        tsmi.Visible = false;
                    }
                }
            }


            if (listView_Item.SelectedItems.Count == 0)
            {
                runToolStripMenuItem.Visible = false;
                luaToolStripMenuItem.Visible = false;
                toolStripSeparator1.Visible = false;
                newItemToolStripMenuItem.Visible = true;

                deleteToolStripMenuItem.Visible = false;
                toolStripSeparator2.Visible = false;
                codePageToolStripMenuItem.Visible = false;
                toolStripSeparator3.Visible = false;
                argumentsToolStripMenuItem.Visible = false;
                toolStripSeparator4.Visible = false;
                toolStripSeparator6.Visible = false;
                exportTo7zipToolStripMenuItem.Visible = false;
                return;
            }

            if (listView_Item.SelectedItems.Count > 0)
            {
                LuaItem lp = (LuaItem)listView_Item.FocusedItem.Tag;
                // Called first, ahead of AddContextMenu and the HaveContextMenu check below.
                lp.Reload_ContextMenu();    //重整


                if (lp.Name == "..")
                {
                    runToolStripMenuItem.Visible = false;
                    luaToolStripMenuItem.Visible = false;
                    toolStripSeparator1.Visible = false;
                    newItemToolStripMenuItem.Visible = true;
                    deleteToolStripMenuItem.Visible = false;

                    toolStripSeparator2.Visible = false;
                    codePageToolStripMenuItem.Visible = false;
                    toolStripSeparator3.Visible = false;
                    argumentsToolStripMenuItem.Visible = false;
                    toolStripSeparator4.Visible = false;

                    toolStripSeparator6.Visible = false;
                    exportTo7zipToolStripMenuItem.Visible = false;

                    return;
                }


                runToolStripMenuItem.Visible = true;
                luaToolStripMenuItem.Visible = true;
                toolStripSeparator1.Visible = true;
                newItemToolStripMenuItem.Visible = false;

                deleteToolStripMenuItem.Visible = true;




                if (lp.IsFolder == true)
                {
                    luaToolStripMenuItem.Visible = false;
                    toolStripSeparator2.Visible = false;
                    codePageToolStripMenuItem.Visible = false;
                    argumentsToolStripMenuItem.Visible = false;
                    toolStripSeparator3.Visible = false;
                }
                else
                {
                    // Made visible here, but AppLocMenu further down has the final say and hides
                    // it again for items it does not apply to.
                    codePageToolStripMenuItem.Visible = true;
                    if (lp.CanRun == true && !lp.NoArguments)
                    {
                        toolStripSeparator3.Visible = true;
                        argumentsToolStripMenuItem.Visible = true;
                    }
                    else
                    {
                        toolStripSeparator3.Visible = false;
                        argumentsToolStripMenuItem.Visible = false;
                    }

                    //加入插件選單
                    lp.AddContextMenu(contextMenuStrip_Item);

                    // Setting the text raises toolStripTextBox_Arg_TextChanged. That handler
                    // writes back only when the value differs, so filling the box does not change
                    // the item.
                    toolStripTextBox_Arg.Text = lp.Arguments;

                    AppLocMenu(lp);
                    LuaContextMenu(lp);
                }

                if (lp.HaveContextMenu)
                {
                    toolStripSeparator4.Visible = true;
                }
                else
                {
                    toolStripSeparator4.Visible = false;
                }

                // Export is offered for every real item, folder or script, but never for "..".
                toolStripSeparator6.Visible = true;
                exportTo7zipToolStripMenuItem.Visible = true;
            }
        }

        /// <summary>
        /// Fills the "Lua" submenu with the items the LuaItem provides. The submenu is cleared
        /// first so that entries from the previously focused item do not remain.
        /// </summary>
        private void LuaContextMenu(LuaItem lp)
        {
            luaToolStripMenuItem.DropDownItems.Clear();

            foreach (ToolStripItem item in lp.LuaFilePath)
            {
                luaToolStripMenuItem.DropDownItems.Add(item);
            }


        }

        /// <summary>
        /// Handles double-click and Enter, and the Run menu reuses it. Folders are entered and
        /// ".."-style entries with an UpTreeNode move up a level. Anything else is passed to
        /// RunLua, which runs it only when CanRun is set. IsFolder is checked first, so a folder
        /// that also has UpTreeNode set is still entered.
        /// </summary>
        private void listView_Item_ItemActivate(object sender, EventArgs e)
        {

            if (listView_Item.SelectedItems.Count == 0)
            {
                return;

            }
            LuaItem lp = (LuaItem)listView_Item.FocusedItem.Tag;

            if (lp.IsFolder == true)
            {
                EnterList(lp.tn);
                return;
            }

            if (lp.UpTreeNode != null)
            {
                EnterList(lp.UpTreeNode);
                return;
            }


            RunLua(lp);
        }

        private void RunLua(LuaItem lp)
        {

            if (lp.CanRun == true)
            {
                lp.RunLua();
            }
        }

        private void LuaBoard_Activated(object sender, EventArgs e)
        {

        }

        void treeView_NodeMouseClick(Object sender, TreeNodeMouseClickEventArgs e)
        {
            EnterList(e.Node);
        }

        /// <summary>
        /// Rebuilds the breadcrumb for a tree path. Each segment label is tagged with the TreeNode
        /// found for the cumulative path, so segments A, B, C are looked up as "A", "A/B" and
        /// "A/B/C". The labels are named LabelPath0, LabelPath1_, LabelPath1, LabelPath2_,
        /// LabelPath2. Only the last segment, the current folder, is not clickable.
        /// </summary>
        private void InitDirLabel(string FullPath)
        {
            // Old labels are removed from the panel and disposed before the list is cleared, so no
            // stale controls remain on Panel1.
            foreach (Label l in LabelList)
            {
                splitContainer1.Panel1.Controls.Remove(l); l.Dispose();
            }
            LabelList.Clear();


            List<string> pl = Common.PathList(FullPath);
            int i = 0;
            string tpath = "";
            Label label;

            foreach (string s in pl)
            {
                tpath += s;
                label = new Label();
                label.AutoSize = true;
                if (i + 1 < pl.Count)
                {
                    label.Font = new Font(label.Font.Name, 9F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(136)));
                    label.Cursor = Cursors.Hand;
                    label.Click += new EventHandler(LabelPath_Click);
                    label.MouseMove += new MouseEventHandler(LabelPath_MouseMove);
                }

                label.ForeColor = Color.BlueViolet;

                label.Text = s;
                label.Name = "LabelPath" + i;
                label.Tag = LuaListView.GetTreeNode(tpath);


                LabelList.Add(label);
                splitContainer1.Panel1.Controls.Add(label);

                i++;

                if (i < pl.Count)
                {
                    label = new Label();
                    label.AutoSize = true;
                    label.Text = ">";
                    label.Name = "LabelPath" + i + "_";

                    LabelList.Add(label);
                    splitContainer1.Panel1.Controls.Add(label);

                    tpath += @"/";
                }

            }

            RefreshDirLabel();

        }

        /// <summary>
        /// Lays the breadcrumb out from x=3 and shrinks it until it fits Panel1's width. The first
        /// loop collapses the text of one more leading segment label to "/" each round, never the
        /// last label. If the row is still too wide, the second loop removes more labels each
        /// round, starting at index 1, while keeping the first label and the last three entries
        /// (parent segment, separator, current segment).
        /// </summary>
        private void RefreshDirLabel()
        {
            int xpos = 3;
            int LabelHide = 0;
            int winWidth = this.splitContainer1.Panel1.Width;
            foreach (Label l in LabelList)
            {
                l.Location = new Point(xpos, 3);
                l.Size = new System.Drawing.Size(l.PreferredWidth, l.PreferredHeight);
                xpos += l.Size.Width;
            }

            while (xpos > winWidth)
            {
                LabelHide++;
                if (LabelHide >= LabelList.Count)
                    break;

                int i = 0;
                //hide link
                for (int x = 0; x < LabelList.Count - 1; x++)
                {
                    if (LabelList[x].Tag != null)
                    {
                        LabelList[x].Text = @"/";
                        i++;
                        if (i >= LabelHide)
                        {
                            break;
                        }
                    }
                }


                xpos = 3;
                foreach (Label l in LabelList)
                {
                    l.Location = new Point(xpos, 3);
                    l.Size = new System.Drawing.Size(l.PreferredWidth, l.PreferredHeight);
                    xpos += l.Size.Width;
                }

            }

            LabelHide = 0;
            while (xpos > winWidth)
            {
                LabelHide++;
                // The loop gives up once LabelHide reaches the label count, leaving the row wider
                // than the panel if nothing more can be removed.
                if (LabelHide >= LabelList.Count)
                    return;


                int j = 0;

                //remove label
                for (int x = 1; x < LabelList.Count - 3; x++)
                {
                    this.splitContainer1.Panel1.Controls.Remove(LabelList[x]);
                    LabelList[x].Dispose();
                    j++;
                    LabelList.Remove(LabelList[x]);
                    x--;
                    if (j >= LabelHide)
                    {
                        break;
                    }
                }


                xpos = 3;
                foreach (Label l in LabelList)
                {
                    if (l != null)
                    {
                        l.Location = new Point(xpos, 3);
                        l.Size = new System.Drawing.Size(l.PreferredWidth, l.PreferredHeight);
                        xpos += l.Size.Width;
                    }
                }

            }

        }

        void LabelPath_Click(Object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            TreeNode tn = (TreeNode)lb.Tag;
            EnterList(tn);
        }

        /// <summary>
        /// Shows the full tree path of a breadcrumb segment. OwnerDraw is turned off so the
        /// standard tooltip is used, because toolTip_Popup and toolTip_Draw expect a ListViewItem
        /// in toolTip.Tag. The early return stops the same tooltip being set again on every mouse
        /// move.
        /// </summary>
        void LabelPath_MouseMove(Object sender, MouseEventArgs e)
        {
            Label lb = (Label)sender;
            if (this.toolTip.Tag == lb)
                return;
            TreeNode tn = (TreeNode)lb.Tag;

            string Title = tn.Text;

            toolTip.OwnerDraw = false;
            toolTip.Tag = lb;
            toolTip.ToolTipTitle = Title;
            toolTip.SetToolTip(lb, tn.FullPath);

        }

        /// <summary>
        /// Makes tn the current folder. It closes and clears the old sub-items (two levels deep)
        /// and clears the tree children, then rescans the directory with
        /// LuaListView.LoadRootLoopDir. After that it picks a background image, runs CallPlot_Check
        /// on each sub-item with the progress bar visible, adds each item's ListViewItem, and
        /// finally sets LuaListView.NowNode and rebuilds the breadcrumb.
        /// </summary>
        void EnterList(TreeNode tn)
        {
            this.listView_Item.Items.Clear();

            LuaItem tmp_lp = (LuaItem)tn.Tag;

            ListViewItem lv = null;

            if (tmp_lp.sublp != null)
            {
                foreach (LuaItem lu in tmp_lp.sublp)
                {
                    if (lu.sublp != null)
                    {
                        foreach (LuaItem lub in lu.sublp)
                        {
                            lub.Close();  //移除工具列選單
                        }
                    }
                    lu.Close();  //移除工具列選單
                }
                // The list is emptied here and read again by the progress loop below, after
                // LoadRootLoopDir has run.
                tmp_lp.sublp.Clear();
            }


            tn.Nodes.Clear();
            LuaListView.LoadRootLoopDir(tmp_lp.dir, tn, tmp_lp, 0);

            //set folder background
            FileInfo[] bfile = tmp_lp.dir.GetFiles(@"Background.*");

            bool bimg = false;
            // The previous image is kept and disposed only after the list view has been given its
            // replacement.
            Image oldimg = this.listView_Item.BackgroundImage;
            foreach (FileInfo bf in bfile)
            {
                string extension = bf.Extension.ToLower();//副檔名
                switch (extension)
                {
                    case (".jpg"):
                    case (".jpeg"):
                    case (".png"):
                    case (".bmp"):
                    case (".gif"):
                        // The first file named "Background" with an image extension, in the order
                        // GetFiles returns, becomes the tiled backdrop. Other extensions are
                        // skipped, and the list is cleared to no image when none match.
                        this.listView_Item.BackgroundImage = Image.FromFile(bf.FullName);
                        this.listView_Item.BackgroundImageTiled = true;
                        bimg = true;
                        break;

                }
                if (bimg)
                    break;
            }

            if (!bimg)
            {
                this.listView_Item.BackgroundImage = null;
            }
            if (oldimg != null)
                oldimg.Dispose();



            if (tmp_lp.sublp != null)
            {

                ProgressBarMax = tmp_lp.sublp.Count;
                ProgressBarMin = 0;
                ProgressBarValue = 0;
                ProgressBarVisible = true;
                string pwMsg = lang.GetString("Please wait...");
                StatusText = pwMsg;

                foreach (LuaItem lp in tmp_lp.sublp)
                {
                    StatusText = pwMsg + lp.Name;
                    try
                    {
                        // A failing check is logged in red and the item is still added to the
                        // list.
                        lp.CallPlot_Check();
                    }
                    catch (Exception ex)
                    {

                        // Builds one log string from the exception chain with the innermost
                        // exception first. Example: an outer exception from source A with "m1" and
                        // an inner one from B with "m2" give "B m2,A m1" followed by newlines.
                        string log = ex.Message;
                        if (ex.Source != null && ex.Source != "")
                        {
                            log = ex.Source + " " + log + "\n";
                        }

                        while ((ex.InnerException != null))
                        {
                            ex = ex.InnerException;

                            if (ex == null)
                                break;
                            log = ex.Message + "," + log + "\n";
                            if (ex.Source != null&& ex.Source != "")
                            {
                                log = ex.Source+ " " + log + "\n";
                            }
                        }

                        lua_LuaMsgEvent(this, new LuaClassMsgEventArgs(log, LuaClassEventType.log_error));
                    }


                    lv = lp.lviTag;
                    // A non-null RelatedFile replaces the index with an ImageKey. ListViewItem
                    // treats ImageIndex and ImageKey as alternatives, so the key wins.
                    lv.ImageIndex = lp.ImageIndex;


                    if (lp.RelatedFile != null)
                        lv.ImageKey = lp.RelatedFile;

                    this.listView_Item.Items.Add(lv);

                    ProgressBarValue++;
                }

                ProgressBarVisible = false;
                StatusText = lang.GetString("Ready");
            }



            listView_Item.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            LuaListView.NowNode = tn;
            // NowNode is updated before InitDirLabel. AddNewItem and the New Folder/New Form
            // handlers read NowNode afterwards as the target folder.
            InitDirLabel(tn.FullPath);

            // Forces a collection after the old items, images and bitmaps have been released.
            GC.Collect();
        }

        /// <summary>
        /// Applies an in-place rename to the LuaItem. e.Label is null when editing ended without a
        /// change. The ".." entry can't be renamed. If the item's Text setter stores something
        /// other than the trimmed label, the edit is cancelled so the list keeps showing its old
        /// label. SaveSetting runs in every case that gets that far.
        /// </summary>
        private void listView_Item_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e.Label == null)
                return;

            LuaItem lp = (LuaItem)listView_Item.FocusedItem.Tag;

            if (lp.Text == "..")
            {
                e.CancelEdit = true;
                return;
            }

            string ntext = e.Label.Trim();
            lp.Text = ntext;


            if (lp.Text != ntext)
            {
                e.CancelEdit = true;
            }

            lp.SaveSetting();

        }

        /// <summary>
        /// Turns one dropped file into a new item folder under the current folder. The folder is
        /// named after the file, and on a clash "_1", "_2" and so on are added; for example,
        /// Game.exe with Game and Game_1 already present gives Game_2. A .7z archive is extracted
        /// into that folder and added as is. Anything else gets a script template, setting.lua and
        /// a code-page .ini.
        /// </summary>
        private void AddNewItem(string FilePath)
        {

            // Only existing files are accepted, so dropped folders are ignored.
            if (!File.Exists(FilePath))//都要檔案
                return;

            string TargetFile = FilePath;

            string extension = Path.GetExtension(TargetFile).ToLower();

            LuaItem lp = (LuaItem)LuaListView.NowNode.Tag;
            string Dir = lp.dir.FullName;

            string title = Path.GetFileNameWithoutExtension(TargetFile);
            string OriTitle = title;

            DirectoryInfo di;
            string NewFolder = Path.Combine(Dir, title);

            int sfc = 1;
            while ((Directory.Exists(NewFolder)))//已存在
            {
                NewFolder = Path.Combine(Dir, title + "_" + (sfc++));
            }

            if (extension == ".7z")
            {

                if (Archiver.C7Z.ExtractingFile(FilePath, NewFolder))
                {
                    di = new DirectoryInfo(NewFolder);
                    LuaItem zlp = LuaListView.CreateLuaItem(di, lp, true);

                    LuaListView.AddImageList(zlp);

                    lp.sublp.Add(zlp);



                    EnterList(LuaListView.NowNode);
                }
                return;
            }


            string workingDirectory = Path.GetDirectoryName(TargetFile);
            string Arguments = "";
            string AppLocCode = "";
            // The icon defaults to the dropped file at index 0. A shortcut overrides it with its
            // own icon location or its target.
            IconLocation iconL = new IconLocation(FilePath, 0);

            // Loops because a shortcut may point at another shortcut. Each round replaces the
            // target, arguments, working directory and icon with the link's values.
            while (extension == ".lnk")
            {
                Shell32.ShellClass shl = new Shell32.ShellClass();
                Shell32.Folder f = shl.NameSpace(Path.GetDirectoryName(TargetFile));
                Shell32.FolderItem item = f.ParseName(Path.GetFileName(TargetFile));

                // Returning here creates nothing, because the item folder is only created further
                // down.
                if (item == null)
                    return;

                Shell32.ShellLinkObject link = (Shell32.ShellLinkObject)item.GetLink;

                TargetFile = link.Path;
                title = Path.GetFileNameWithoutExtension(TargetFile);
                extension = Path.GetExtension(TargetFile);
                workingDirectory = link.WorkingDirectory;
                Arguments = link.Arguments;
                string loc;

                int iconIndex = link.GetIconLocation(out loc);
                // An empty location means the shortcut has no custom icon, so the target file
                // supplies it, with the index left unchanged.
                if (loc != "")
                {
                    iconL.File = loc;
                    if (iconIndex >= 0)
                        iconL.Index = iconIndex;
                }
                else
                    iconL.File = TargetFile;

                //AppLoc提供捷徑資訊
                if (title.ToLower() == "apploc")
                {
                    List<string> ls = GetArguments(Arguments);
                    if (ls.Count > 0)
                    {
                        if (File.Exists(ls[0]))
                        {
                            TargetFile = ls[0];
                            title = Path.GetFileNameWithoutExtension(TargetFile);
                            extension = Path.GetExtension(TargetFile);
                            Arguments = "";
                            for (int i = 1; i < ls.Count; i++)
                            {
                                string ts = ls[i].Trim();
                                if (ts.Length == 6)
                                    if (ts.Substring(0, 2) == "/L")
                                    {
                                        AppLocCode = ts;
                                        continue;
                                    }
                                Arguments += "\"" + ls[i] + "\" ";
                            }
                            Arguments = Arguments.Trim();
                            // An empty working directory falls back to the folder of the unwrapped
                            // target.
                            if (workingDirectory.Trim() == "")
                            {
                                workingDirectory = Path.GetDirectoryName(TargetFile);
                            }
                        }
                    }
                }
            }

            DirectoryInfo tdi = Directory.CreateDirectory(NewFolder);
            if (!tdi.Exists)
            {
                MessageBox.Show(lang.GetString("Can not create file."), lang.GetString("Error"), MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                return;
            }
            File.Copy(Path.Combine(LuaSystemPath, "NewFileTemplet.lua_"), Path.Combine(NewFolder, title + ".lua"));



            //write setting
            StreamWriter sw = new StreamWriter(Path.Combine(NewFolder, @"setting.lua"), false, Encoding.Unicode);
            // Each line is a Lua assignment read back as the item's settings. Backslashes are
            // doubled before quotes are escaped, so C:\a"b becomes C:\\a\"b without the added
            // backslashes being doubled again.
            sw.Write(string.Format("setting.Title = \"{0}\"\r\n",
                                  OriTitle));

            sw.Write(string.Format("setting.FilePath = \"{0}\"\r\n",
                                  Common.GetRelativePath(MainPath, TargetFile).Replace("\\", "\\\\").Replace("\"", "\\\"")));

            // A missing or non-existent working directory is written as an empty string instead.
            if (Directory.Exists(workingDirectory) && workingDirectory != "")
                sw.Write(string.Format("setting.WorkingDirectory = \"{0}\"\r\n",
                                      Common.GetRelativePath(MainPath, workingDirectory).Replace("\\", "\\\\").Replace("\"", "\\\"")));
            else
                sw.Write(string.Format("setting.WorkingDirectory = \"\"\r\n"));

            sw.Write(string.Format("setting.Arguments = \"{0}\"\r\n",
                                   Arguments.Replace("\\", "\\\\").Replace("\"", "\\\"")));

            sw.Write(string.Format("setting.IconPath = \"{0}\"\r\n",
                                        iconL.File.Replace("\\", "\\\\").Replace("\"", "\\\"")));

            sw.Write(string.Format("setting.IconIndex = {0}\r\n",
                                  iconL.Index));

            sw.Close();

            //encode
            string cpName = System.Text.Encoding.Default.WebName;//local code

            sw = new StreamWriter(Path.Combine(NewFolder, cpName + ".ini"),
                                     false,
                                     System.Text.Encoding.Unicode);
            sw.Write(string.Format("[{0}]\n{1}={1}\n",
                                     cpName, title));
            sw.Close();


            LuaItem txlp = LuaListView.CreateLuaItem(tdi, lp, true);
            // The locale code taken from an AppLoc shortcut is applied to the new item and enabled
            // straight away.
            if (AppLocCode != "")
            {
                txlp.AppLocSetup(AppLocCode);
                txlp.apploc.key = AppLocCode;
                txlp.apploc.Enable = true;
            }

            LuaListView.AddImageList(txlp);


            lp.sublp.Add(txlp);



            EnterList(LuaListView.NowNode);

        }

        /// <summary>
        /// Splits a command line into tokens. Quoted runs are returned without their quotes,
        /// unquoted runs are split at spaces, and empty tokens are dropped. An unmatched opening
        /// quote stops parsing and returns what was collected so far. Quotes are not escaped.
        /// </summary>
        private List<string> GetArguments(string Arguments)
        {
            List<string> ls = new List<string>();
            Arguments = Arguments.Trim();
            int start = -1;
            int end = -1;

            for (int i = 0; i < Arguments.Length; i++)
            {
                if (Arguments.Substring(i, 1) == "\"")
                {
                    start = i;
                    end = Arguments.IndexOf('"', start + 1);
                    if (end > -1)
                    {
                        string fn = Arguments.Substring(start + 1, end - start - 1);
                        if (fn.Trim() != "")
                        {
                            ls.Add(fn);
                        }
                        i = end;
                    }
                    else
                    {
                        return ls;
                    }

                }
                else
                {
                    // start is i-1 so that Substring(start+1, ...) begins at i. A separating space
                    // gives a zero-length token, which is skipped.
                    start = i - 1;
                    end = Arguments.IndexOf(' ', start + 1);
                    if (end == -1)
                        end = Arguments.Length;
                    string fn = Arguments.Substring(start + 1, end - start - 1);
                    if (fn.Trim() != "")
                    {
                        ls.Add(fn);
                    }
                    i = end;
                }
            }
            return ls;
        }

        private void listView_Item_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.All;
            else
                e.Effect = DragDropEffects.None;

        }

        /// <summary>
        /// Each dropped path goes through AddNewItem, which itself re-enters the current folder
        /// whenever it adds an item. The bar is set to the zero-based index after each file.
        /// </summary>
        private void listView_Item_DragDrop(object sender, DragEventArgs e)
        {
            string[] file = (string[])e.Data.GetData(DataFormats.FileDrop, false);

            int i = 0;
            this.ProgressBarMax = file.Length;
            this.ProgressBarMin = 0;
            this.ProgressBarValue = 0;
            this.ProgressBarVisible = true;
            for (i = 0; i < file.Length; i++)
            {
                this.AddNewItem(file[i]);
                this.ProgressBarValue = i;
            }
            this.ProgressBarVisible = false;
        }

        private void textBox_CheckFile_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.All;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Shows the CRC32 of each dropped existing file that is not a shortcut, plus the product
        /// version for .exe and .dll files. The text is overwritten for each file, so with several
        /// files the box ends with the last eligible one.
        /// </summary>
        private void textBox_CheckFile_DragDrop(object sender, DragEventArgs e)
        {
            string[] file = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            for (int i = 0; i < file.Length; i++)
            {
                string extension = Path.GetExtension(file[i]).ToLower();
                if (File.Exists(file[i]) && extension != ".lnk")
                {
                    CRC32.CRC_File cf = new CRC32.CRC_File(file[i]);

                    string name = Path.GetFileName(file[i]);
                    string log = string.Format("[{0}] crc = {1} hex = {2}{3}", name, cf.CRC32CheckSum, cf.CRC32CheckSumHex, Environment.NewLine);

                    textBox_CheckFile.Text = log;
                    if (extension == ".exe" || extension == ".dll")
                    {
                        System.Diagnostics.FileVersionInfo vi = System.Diagnostics.FileVersionInfo.GetVersionInfo(file[i]);
                        log += string.Format("Version = {0}{1}", vi.ProductVersion, Environment.NewLine);
                        textBox_CheckFile.Text = log;
                    }
                }

            }
        }

        /// <summary>
        /// Copies the argument text to the focused item only when it differs, so the text set while
        /// the menu opens does not trigger a write.
        /// </summary>
        private void toolStripTextBox_Arg_TextChanged(object sender, EventArgs e)
        {
            LuaItem lp = (LuaItem)listView_Item.FocusedItem.Tag;
            if (lp.Arguments != toolStripTextBox_Arg.Text)
                lp.Arguments = toolStripTextBox_Arg.Text;
        }

        private void runToolStripMenuItem_Click(object sender, EventArgs e)
        {
            listView_Item_ItemActivate(sender, e);
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            richTextBox_Log.Copy();
        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            richTextBox_Log.Select(0, 0);
            richTextBox_Log.Clear();
        }

        /// <summary>
        /// After a Yes confirmation, the item is removed from the model only if lp.delete() reports
        /// success, and the list is then rebuilt from NowNode.
        /// </summary>
        private void deleteToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            if (listView_Item.SelectedItems.Count == 0)
                return;

            DialogResult Result = MessageBox.Show(lang.GetString("Are you sure you want to delete this item?"), lang.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (Result == DialogResult.Yes)
            {
                LuaItem lp = (LuaItem)listView_Item.FocusedItem.Tag;



                if (lp.delete())
                {
                    lp.Remove();
                    EnterList(LuaListView.NowNode);
                }
            }
        }

        /// <summary>
        /// Creates "New Folder N" in the current folder, using the smallest N not already used
        /// exactly by a file or folder name; with "New Folder 1" and "New Folder 2" present, that
        /// is "New Folder 3". The LuaItem, its TreeNode and its ".." child are built here by hand
        /// rather than by rescanning.
        /// </summary>
        private void newFolderToolStripMenuItem1_Click(object sender, EventArgs e)
        {

            LuaItem lp = (LuaItem)LuaListView.NowNode.Tag;
            string Dir = lp.dir.FullName;



            DirectoryInfo tdi = new DirectoryInfo(Dir);
            FileInfo[] filep = tdi.GetFiles(@"*.*");
            DirectoryInfo[] dirp = tdi.GetDirectories(@"*.*");

            string title = "New Folder ";
            int i = 1;
            string tmpTitle = "";
            while (true)
            {
                tmpTitle = title + i.ToString();

                bool IsTaken = false;
                foreach (FileInfo fi in filep)
                {
                    if (fi.Name == tmpTitle)
                    {
                        IsTaken = true;
                        break;
                    }
                }

                foreach (DirectoryInfo di in dirp)
                {
                    if (di.Name == tmpTitle)
                    {
                        IsTaken = true;
                        break;
                    }
                }

                if (!IsTaken)
                    break;

                i++;
            }

            string NewFolder = Path.Combine(Dir, tmpTitle);
            // The name check above is case-sensitive, but Directory.Exists follows the file
            // system. A case-only clash such as "new folder 1" is therefore caught here.
            if ((Directory.Exists(NewFolder)))//已存在
            {
                MessageBox.Show(lang.GetString("Directory already exists."), lang.GetString("Error"), MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                return;
            }

            // Paths longer than 248 characters are refused up front, near the directory length
            // limit of the framework's path APIs.
            if ((NewFolder).Length > 248)
            {
                MessageBox.Show(lang.GetString("Can not create file.") + " Path is too long.", lang.GetString("Error"), MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                return;
            }

            Directory.CreateDirectory(NewFolder);
            tdi = new DirectoryInfo(NewFolder);
            if (!tdi.Exists)
            {
                MessageBox.Show(lang.GetString("Can not create file."), lang.GetString("Error"), MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                return;
            }


            // The folder item gets image 1 ("Folder" in both image lists), a TreeNode linked both
            // ways, and a sub-list. Its ".." child uses image 0 ("UpFolder") and points UpTreeNode
            // at the current node, so activating it returns here.
            LuaItem txlp = LuaListView.CreateLuaItem(tdi, lp, null);
            txlp.UpTreeNode = lp.tn;
            txlp.ImageIndex = 1;
            TreeNode ctn = new TreeNode(tdi.Name);
            ctn.Tag = txlp;
            txlp.tn = ctn;
            txlp.sublp = new List<LuaItem>();
            lp.sublp.Add(txlp);



            LuaItem txlpUp = new LuaItem("..", tdi, txlp, null, true);
            txlpUp.UpTreeNode = LuaListView.NowNode;
            txlpUp.ImageIndex = 0;
            txlp.sublp.Add(txlpUp);
            LuaListView.NowNode.Nodes.Add(ctn);


            EnterList(LuaListView.NowNode);

        }

        /// <summary>
        /// Creates "New form N" the same way as a new folder. It copies the two form templates,
        /// writes setting.lua with only the title and a code-page .ini, then adds the item and
        /// rebuilds the list.
        /// </summary>
        private void newFormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LuaItem lp = (LuaItem)LuaListView.NowNode.Tag;
            string Dir = lp.dir.FullName;
            DirectoryInfo tdi = new DirectoryInfo(Dir);
            FileInfo[] filep = tdi.GetFiles(@"*.*");
            DirectoryInfo[] dirp = tdi.GetDirectories(@"*.*");

            string title = "New form ";
            int i = 1;
            string tmpTitle = "";
            while (true)
            {
                tmpTitle = title + i.ToString();

                bool IsTaken = false;
                foreach (FileInfo fi in filep)
                {
                    if (fi.Name == tmpTitle)
                    {
                        IsTaken = true;
                        break;
                    }
                }

                foreach (DirectoryInfo di in dirp)
                {
                    if (di.Name == tmpTitle)
                    {
                        IsTaken = true;
                        break;
                    }
                }

                if (!IsTaken)
                    break;

                i++;
            }

            string NewFolder = Path.Combine(Dir, tmpTitle);
            if ((Directory.Exists(NewFolder)))//已存在
            {
                MessageBox.Show(lang.GetString("Directory already exists."), lang.GetString("Error"), MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                return;
            }

            Directory.CreateDirectory(NewFolder);
            tdi = new DirectoryInfo(NewFolder);
            if (!tdi.Exists)
            {
                MessageBox.Show(lang.GetString("Can not create file."), lang.GetString("Error"), MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                return;
            }
            File.Copy(Path.Combine(LuaSystemPath, "FormTemplet.lua_"), Path.Combine(NewFolder, @"FormTemplet.lua"));
            File.Copy(Path.Combine(LuaSystemPath, "NewTemplet.lua_"), Path.Combine(NewFolder, @"NewTemplet.lua"));


            //write setting
            StreamWriter sw = new StreamWriter(Path.Combine(NewFolder, @"setting.lua"), false, Encoding.Unicode);
            sw.Write(string.Format("setting.Title = \"{0}\"\r\n",
                                  tmpTitle));
            sw.Close();
            //encode
            string cpName = System.Text.Encoding.Default.WebName;//local code

            sw = new StreamWriter(Path.Combine(NewFolder, cpName + ".ini"),
                                     false,
                                     System.Text.Encoding.Unicode);
            sw.Write(string.Format("[{0}]\n{1}={1}\n",
                                     cpName, tmpTitle));
            sw.Close();


            LuaItem txlp = LuaListView.CreateLuaItem(tdi, lp, false);


            lp.sublp.Add(txlp);



            EnterList(LuaListView.NowNode);

        }

        /// <summary>
        /// Packs the focused item's folder into a .7z chosen in a save dialog. The dialog's
        /// starting folder is reset to the user's documents when it lies inside the item folder or
        /// is empty. A target inside the item folder is refused silently. Example: with the item at
        /// C:\LB\X, saving to C:\LB\X\sub\a.7z returns without compressing.
        /// </summary>
        private void exportTo7zipToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LuaItem lp = (LuaItem)listView_Item.FocusedItem.Tag;
            string LuaDir = lp.dir.FullName;
            string name = Path.GetFileName(lp.dir.FullName);

            if (saveFileDialog1.InitialDirectory.ToUpper().IndexOf(LuaDir.ToUpper()) >= 0)
            {
                saveFileDialog1.InitialDirectory = "";
            }
            if (saveFileDialog1.InitialDirectory == "")
            {
                saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            saveFileDialog1.Title = lang.GetString("Compression") + lp.Name;
            saveFileDialog1.FileName = name + ".7z";
            if (saveFileDialog1.ShowDialog() == DialogResult.Cancel)
                return;

            //Compression

            //cannot save in folder
            string SaveDir = Path.GetDirectoryName(saveFileDialog1.FileName) + Path.DirectorySeparatorChar;
            // The compare is an upper-cased substring match with a trailing separator, so C:\LB\X2
            // does not count as being inside C:\LB\X.
            if (SaveDir.ToUpper().IndexOf((LuaDir + Path.DirectorySeparatorChar).ToUpper()) >= 0)
            {
                return;
            }

            StatusText = lang.GetString("Please wait...");

            ProgressForm Compression = new ProgressForm(LuaDir, saveFileDialog1.FileName);
            // ProgressForm runs modally, so "Ready" is shown again only after it closes.
            Compression.ShowDialog();

            StatusText = lang.GetString("Ready");
        }

        /// <summary>
        /// Sets an owner-drawn tooltip for the hovered item when it has info, and does so once per
        /// item. The title is padded with spaces to the longest info line shorter than 60
        /// characters. Example: item "Doom" with lines of 12 and 80 characters gets a 12-character
        /// title. Leaving all items clears the tooltip and its Tag.
        /// </summary>
        private void listView_Item_MouseMove(object sender, MouseEventArgs e)
        {
            ListViewItem lvi = listView_Item.GetItemAt(e.X, e.Y);
            if (lvi != null)
            {
                if (this.toolTip.Tag == lvi)
                    return;

                LuaItem lp = (LuaItem)lvi.Tag;
                if (lp.HaveInfo)
                {
                    string[] LuaInfo = lp.GetInfo();
                    string s = LuaInfo[0];

                    string[] Strings = s.Split('\n');//轉行與調整寬度
                    int width = lvi.Text.Length;
                    //加長tOOLTIP_HEIGHT
                    foreach (string ts in Strings)
                    {
                        if (ts.Length > width
                         && ts.Length < TOOLTIP_HEIGHT)
                            width = ts.Length;
                    }

                    string title = lvi.Text;
                    if (width != title.Length)
                    {
                        for (int i = lvi.Text.Length; i < width; i++)
                        {
                            title += " ";
                        }
                    }

                    toolTip.ToolTipTitle = title;
                    toolTip.Tag = lvi;
                    toolTip.SetToolTip(listView_Item, LuaInfo[0]);
                    // OwnerDraw is switched on after the Tag is set, so toolTip_Popup and
                    // toolTip_Draw find this ListViewItem when they cast the Tag.
                    toolTip.OwnerDraw = true;

                }
            }
            else
            {
                toolTip.SetToolTip(listView_Item, "");
                toolTip.Tag = null;
            }

        }

        /// <summary>
        /// Shows the locale submenu only for runnable leaf items whose RelatedFile exists and which
        /// allow AppLoc. When the item's AppLoc is enabled, it checks the entry matching one of
        /// four keys; any other key leaves all entries unchecked.
        /// </summary>
        private void AppLocMenu(LuaItem lp)
        {
            if (lp.NoApploc == true ||
                lp.sublp != null ||
                lp.UpTreeNode != null ||
                lp.CanRun == false ||
                lp.RelatedFile == null ||
                File.Exists(lp.RelatedFile) == false)
            {
                toolStripSeparator2.Visible = false;
                codePageToolStripMenuItem.Visible = false;
                return;
            }

            toolStripSeparator2.Visible = true;
            codePageToolStripMenuItem.Visible = true;


            traditionalChineseToolStripMenuItem.Checked = false;
            japaneseToolStripMenuItem.Checked = false;
            koreanToolStripMenuItem.Checked = false;
            simplifiedChineseToolStripMenuItem.Checked = false;
            codePageToolStripMenuItem.Checked = false;

            if (lp.apploc.Enable)
            {
                switch (lp.apploc.key)
                {
                    case ("/L0404"):
                        traditionalChineseToolStripMenuItem.Checked = true;
                        codePageToolStripMenuItem.Checked = true;
                        break;
                    case ("/L0411"):
                        japaneseToolStripMenuItem.Checked = true;
                        codePageToolStripMenuItem.Checked = true;
                        break;
                    case ("/L0412"):
                        koreanToolStripMenuItem.Checked = true;
                        codePageToolStripMenuItem.Checked = true;
                        break;
                    case ("/L0804"):
                        simplifiedChineseToolStripMenuItem.Checked = true;
                        codePageToolStripMenuItem.Checked = true;
                        break;


                }
            }

        }

        /// <summary>
        /// Toggles the clicked locale entry and clears the other three, so at most one stays
        /// checked. The parent menu's check mark follows. The item's AppLoc is set up with the
        /// entry's Tag, or with "" when unchecked. Folders and ".." entries are ignored.
        /// </summary>
        private void AppLocCheck(object sender, EventArgs e)
        {
            ToolStripMenuItem tsm = (ToolStripMenuItem)sender;
            LuaItem lp = (LuaItem)listView_Item.FocusedItem.Tag;

            if (lp.sublp != null || lp.UpTreeNode != null)
            {
                return;
            }



            // The new state is read before the four entries are cleared, because clearing would
            // otherwise change tsm.Checked, since tsm is one of them.
            bool ck = !tsm.Checked;
            traditionalChineseToolStripMenuItem.Checked = false;
            japaneseToolStripMenuItem.Checked = false;
            koreanToolStripMenuItem.Checked = false;
            simplifiedChineseToolStripMenuItem.Checked = false;
            tsm.Checked = ck;
            codePageToolStripMenuItem.Checked = tsm.Checked;

            lp.apploc.Enable = tsm.Checked;

            if (tsm.Checked)
            {
                lp.apploc.Setup((string)tsm.Tag);
            }
            else
            {
                lp.apploc.Setup("");
            }



        }

        private void richTextBox_Log_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // The link text is started through the shell, so its default handler, such as the
            // browser for a URL, opens it.
            ProcessStartInfo ProcessInfo = new ProcessStartInfo(e.LinkText);

            Process.Start(ProcessInfo);
        }

        /// <summary>
        /// Stores the title through Common.SetTitle and rebuilds the caption the same way as the
        /// constructor. This also runs from the constructor when textBox_Title is filled.
        /// </summary>
        private void textBox_Title_TextChanged(object sender, EventArgs e)
        {
            Common.SetTitle(textBox_Title.Text);
            if (Common.LuaBoardTitle != "")
                this.Text = string.Format("{0} - LuaBoard {1}", lang.GetString(Common.LuaBoardTitle), this.ProductVersion);
            else
                this.Text = string.Format("LuaBoard {0}", this.ProductVersion);
        }

        private void buttonAbout_Click(object sender, EventArgs e)
        {
            AboutBox frmAbout = new AboutBox();
            frmAbout.ShowDialog();
        }

        /// <summary>
        /// Ignored until the constructor has finished, so only user changes reach
        /// Common.SetCompressionLevel.
        /// </summary>
        private void comboBox_Option_CmpLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!Ready)
                return;

            Common.SetCompressionLevel(comboBox_Option_CmpLevel.SelectedIndex);
        }

        /// <summary>
        /// Unlike the compression handler this has no Ready guard, so the assignment in the
        /// constructor also lands here.
        /// </summary>
        private void checkBox_ShowDebug_CheckedChanged(object sender, EventArgs e)
        {
            Common.SetShowDebugMessage(checkBox_ShowDebug.Checked);
        }
    }
}
