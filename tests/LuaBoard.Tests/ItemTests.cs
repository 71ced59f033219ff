/*
 * Tests for how listed entries behave. They cover status checks when the list is built, script
 * errors in the log, info tooltips, renaming, arguments and locale kept across a restart,
 * deletion, Lua menus and export to 7z. Each test builds entry folders with Entry before Start, or
 * drops one in afterwards. It then acts through the form's handlers and checks the list, the log
 * text or the files under the root.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LuaBoard;
using Xunit;

public partial class LuaBoardTests
{
    [Fact]
    public void ListingChecksEachEntryLogsAScriptErrorAndShowsInfo()
    {
        // The stock new-file script is copied in as the Missing entry's script, so its checks run
        // against a FilePath that does not exist.
        string template = File.ReadAllText(Path.Combine(Base, "system", "NewFileTemplet.lua_"));
        Entry("Missing", "setting.FilePath = \"nowhere/game.sh\"\r\n", template);
        Entry("Broken", "", "function Plot_Check() error('plot failed') end");
        Entry("Info", "setting.Info = \"About this entry\"\r\nsetting.InfoImage = \"gone.png\"\r\n");
        Start();

        // A missing program gives the item image index 3.
        Assert.Equal(3, Item("Missing").ImageIndex);
        Assert.Contains("plot failed", Log);
        RichTextBox log = Field<RichTextBox>("richTextBox_Log");
        // The first four characters of the error message are selected to read their colour, since
        // errors are written in red.
        log.Select(log.Text.IndexOf("plot failed"), 4);
        Assert.Equal(Color.Red.ToArgb(), log.SelectionColor.ToArgb());
        Assert.NotNull(Item("Info"));

        Rectangle bounds = Item("Info").Bounds;
        // A move two pixels inside the item's bounds sets the list's tooltip to the entry's Info
        // text.
        Raise("listView_Item_MouseMove", new MouseEventArgs(MouseButtons.None, 0, bounds.X + 2, bounds.Y + 2, 0));
        Assert.Equal("About this entry", Field<ToolTip>("toolTip").GetToolTip(Field<ListView>("listView_Item")));
        using (Bitmap canvas = new Bitmap(200, 100))
        using (Graphics g = Graphics.FromImage(canvas))
        {
            // Drawing the tooltip when the InfoImage file does not exist must finish without
            // throwing, which is all this step checks.
            Raise("toolTip_Draw", new DrawToolTipEventArgs(g, form, form, new Rectangle(0, 0, 200, 100), "About this entry",
                                                           Color.White, Color.Black, form.Font));
        }

        Activate("Missing");
        // Running an entry whose program is missing logs the entry name in brackets and the
        // relative path as stored.
        Assert.Contains("[Missing]:File not found: nowhere/game.sh", Log);
    }

    [Fact]
    public void RenameArgumentsAndAppLocaleOutliveARestart()
    {
        Start();
        DropTarget("game.sh");
        // The edit targets the item's index, and the label becomes the entry's new name.
        Raise("listView_Item_AfterLabelEdit", new LabelEditEventArgs(Item("game").Index, "My game"));
        Field<ToolStripTextBox>("toolStripTextBox_Arg").Text = "-v";
        Raise("AppLocCheck", EventArgs.Empty, Field<ToolStripMenuItem>("koreanToolStripMenuItem"));

        // A second Start closes this form and builds a new one from what was written to disk.
        Start();

        LuaItem lp = Select("My game");
        Assert.Equal("-v", lp.Arguments);
        Assert.True(lp.apploc.Enable);
        Assert.Equal("/L0412", lp.apploc.key);
    }

    [Fact]
    public void RenameToANameThatCannotBeStoredIsRefused()
    {
        Directory.CreateDirectory(Path.Combine(items, "Other"));
        // A folder without setting.lua is listed under its folder name.
        Entry("Folder", null);
        Start();
        Select("Folder");

        // A slash cannot be part of a folder name and Other already exists, so both edits must be
        // cancelled and the folder left as it was.
        LabelEditEventArgs e = new LabelEditEventArgs(Item("Folder").Index, "a/b");
        Raise("listView_Item_AfterLabelEdit", e);
        Assert.True(e.CancelEdit);
        e = new LabelEditEventArgs(Item("Folder").Index, "Other");
        Raise("listView_Item_AfterLabelEdit", e);
        Assert.True(e.CancelEdit);

        // A valid name is accepted, and the folder on disk is renamed with it.
        e = new LabelEditEventArgs(Item("Folder").Index, "Renamed");
        Raise("listView_Item_AfterLabelEdit", e);
        Assert.False(e.CancelEdit);
        Assert.True(Directory.Exists(Path.Combine(items, "Renamed")));
    }

    [Fact]
    public void DeleteAsksThenRemovesTheFolderAndItsLine()
    {
        Entry("Doomed", "");
        Start();
        Select("Doomed");

        // Delete must produce exactly one dialog, recorded as Warning. After it, both the folder
        // and its list item are gone.
        Assert.Equal(new string[] { "Warning" }, Dialogs.Answer(delegate { Raise("deleteToolStripMenuItem_Click_1", EventArgs.Empty); }).ToArray());

        Assert.False(Directory.Exists(Path.Combine(items, "Doomed")));
        Assert.Null(Item("Doomed"));
    }

    [Fact]
    public void LuaMenuRunsAScriptFileAndDeclaredMenusCallTheirFunctions()
    {
        // script0.lua declares a context menu entry, and script1.lua calls the logging, status and
        // progress functions.
        Entry("Menu", "",
              "ContextMenu = { [\"Say hi\"] = function() log('hi from menu') end }",
              "log_error('bad') log_Warning('careful') Status('Working') ProgressBar_Show(0, 10) ProgressBar_Value(4)");
        Start();
        Select("Menu");
        // Opening the context menu fills the Lua submenu and adds the declared items for the
        // selected entry.
        Raise("contextMenuStrip_Item_Opening", new CancelEventArgs());

        ToolStripMenuItem lua = Field<ToolStripMenuItem>("luaToolStripMenuItem");
        // With the two scripts Entry wrote, the submenu holds two items, and clicking the second
        // produces script1.lua's messages.
        Assert.Equal(2, lua.DropDownItems.Count);
        lua.DropDownItems[1].PerformClick();
        Assert.Contains("[Menu]:bad", Log);
        Assert.Contains("[Menu]:careful", Log);
        // Messages and the status text carry the entry's folder name in brackets.
        Assert.Equal("[Menu]:Working", Field<ToolStripStatusLabel>("toolStripStatusLabel_Stat").Text);
        ToolStripProgressBar bar = Field<ToolStripProgressBar>("toolStripProgressBar");
        Assert.Equal(10, bar.Maximum);
        Assert.Equal(4, bar.Value);

        // Declared menu items are told apart by a LuaItem_menu tag, and clicking one calls its Lua
        // function.
        foreach (ToolStripItem item in Field<ContextMenuStrip>("contextMenuStrip_Item").Items)
        {
            if (item.Tag is LuaItem_menu)
                item.PerformClick();
        }
        Assert.Contains("[Menu]:hi from menu", Log);
    }

    [Fact]
    public void ExportPacksTheEntryAndRefusesATargetInsideIt()
    {
        string dir = Entry("Packme", "setting.Title = \"Pack me\"\r\n");
        Start();
        Select("Pack me");
        Action export = delegate { Raise("exportTo7zipToolStripMenuItem_Click", EventArgs.Empty); };

        // A target inside the entry's own folder is refused, so no archive appears there.
        Dialogs.Answer(export, true, Dialogs.FileName("Packme.7z", Path.Combine(dir, "inside.7z")));
        Assert.False(File.Exists(Path.Combine(dir, "inside.7z")));

        string archive = Path.Combine(temp, "Packme.7z");
        Dialogs.Answer(export, true, Dialogs.FileName("Packme.7z", archive));
        // The archive made outside the entry unpacks to the entry's files.
        Assert.True(Archiver.C7Z.ExtractingFile(archive, Path.Combine(temp, "out")));
        Assert.True(File.Exists(Path.Combine(temp, "out", "setting.lua")));
    }
}
