/*
 * Tests that drive the main form through its private handlers. They cover browsing entry folders,
 * turning dropped programs, shortcuts and 7z archives into entries, and running entries with
 * arguments and an app locale. They also create folder and form entries. Each run target is a
 * shell script made by Target that records its working directory and arguments in a .ran file.
 * WaitForLines reads that file back, so assertions compare its lines with what the entry should
 * have passed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LuaBoard;
using Xunit;

public partial class LuaBoardTests
{
    [Fact]
    public void BrowseEntersAFolderGoesUpAndFollowsTheBreadcrumb()
    {
        // Two levels of folders give the navigation something to enter and come back from.
        Directory.CreateDirectory(Path.Combine(items, "Games", "Old"));
        Start();

        Activate("Games");
        // Inside a subfolder the list gains a ".." item that leads back up.
        Assert.NotNull(Item(".."));
        Assert.NotNull(Item("Old"));
        Activate("Old");
        // NowNode.FullPath is the backslash-joined chain of folder names from the root, here three
        // deep.
        Assert.Equal("Items\\Games\\Old", LuaListView.NowNode.FullPath);

        Label crumb = null;
        // The breadcrumb is a row of labels in the left panel. The one reading Games is picked to
        // jump back one level.
        foreach (Control c in Field<SplitContainer>("splitContainer1").Panel1.Controls)
        {
            if (c is Label && c.Text == "Games")
                crumb = (Label)c;
        }
        // The label is passed as the sender, which is how the handler can tell which crumb was
        // clicked.
        Raise("LabelPath_Click", EventArgs.Empty, crumb);
        Assert.Equal("Items\\Games", LuaListView.NowNode.FullPath);

        Activate("..");
        Assert.Equal("Items", LuaListView.NowNode.FullPath);
        Assert.NotNull(Item("Games"));
    }

    /// <summary>
    /// Drops a fresh script as a new entry and selects it. The entry is named after the file
    /// without its extension, so game.sh becomes game.
    /// </summary>
    private LuaItem DropTarget(string name)
    {
        Drop("listView_Item_DragDrop", Target(name));
        return Select(Path.GetFileNameWithoutExtension(name));
    }

    [Fact]
    public void DroppedProgramBecomesAnEntryThatRunsItWithItsArgumentsInItsFolder()
    {
        Start();
        DropTarget("game.sh");
        // The entry folder takes that name under the root and holds a script, setting.lua and an
        // ini named after the default code page.
        string dir = Path.Combine(items, "game");
        Assert.True(File.Exists(Path.Combine(dir, "game.lua")));
        Assert.True(File.Exists(Path.Combine(dir, "setting.lua")));
        Assert.True(File.Exists(Path.Combine(dir, System.Text.Encoding.Default.WebName + ".ini")));

        // The quoted part must reach the program as one argument, so three lines are expected:
        // working directory, -x and a b.
        Field<ToolStripTextBox>("toolStripTextBox_Arg").Text = "-x \"a b\"";
        Activate("game");

        // The first line is temp because the program runs in the folder it lives in, not in the
        // entry folder.
        Assert.Equal(new string[] { temp, "-x", "a b" }, WaitForLines(Path.Combine(temp, "game.sh.ran")));
    }

    [Fact]
    public void RunWithAppLocaleGoesThroughAppLocWithTheLocaleSwitch()
    {
        Start();
        LuaItem lp = DropTarget("game.sh");
        // Ticking the Japanese menu item, with it as the sender, stores /L0411 as the entry's
        // locale switch.
        Raise("AppLocCheck", EventArgs.Empty, Field<ToolStripMenuItem>("japaneseToolStripMenuItem"));
        Assert.Equal("/L0411", lp.apploc.key);
        Activate("game");
        // The AppLoc stand-in starts the target without the switch.
        Assert.Equal(new string[] { temp }, WaitForLines(Path.Combine(temp, "game.sh.ran")));

        // A system root of its own, whose AppPatch\AppLoc.exe is a recording script, shows how the
        // entry builds the AppLoc command line.
        string root = Path.Combine(temp, "root");
        Directory.CreateDirectory(Path.Combine(root, "AppPatch"));
        File.Copy(Target("apploc.sh"), Path.Combine(root, "AppPatch", "AppLoc.exe"));
        Environment.SetEnvironmentVariable("SystemRoot", root);
        // Start is called again so that a new form is built after SystemRoot changes.
        Start();
        Activate("game");

        string[] ran = WaitForLines(Path.Combine(temp, "apploc.sh.ran"));
        // ran[0] is the working directory. The first argument must be the full target path and the
        // last must be the locale switch, whatever lies between.
        Assert.Equal(new string[] { Path.Combine(temp, "game.sh"), "/L0411" }, new string[] { ran[1], ran[ran.Length - 1] });
    }

    /// <summary>
    /// Builds a minimal shell link (.lnk) that points at target and carries a working directory and
    /// arguments, so a dropped shortcut can be tested without the shell.
    /// </summary>
    private static byte[] Link(string target, string workingDirectory, string arguments)
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms);
        // Header: HasLinkInfo, HasWorkingDir, HasArguments, IsUnicode.
        w.Write(0x4C);
        w.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
        w.Write(0x2 | 0x10 | 0x20 | 0x80);
        // Four bytes of size, 16 of class ID and 4 of flags, plus these 52 zero bytes, make up the
        // 0x4C (76) byte header that the first write announces.
        w.Write(new byte[52]);
        // Link info with a volume ID and the local base path.
        byte[] path = System.Text.Encoding.Default.GetBytes(target + "\0");
        // The link info header is seven 4-byte fields (0x1C bytes) and the volume ID after it is
        // 0x11 (17) bytes, so the path starts at offset 45. For a target "C:\x" plus its
        // terminator (5 bytes), the link info is 45 + 5 + 1 = 51 bytes.
        int pathOffset = 0x1C + 0x11;
        w.Write(pathOffset + path.Length + 1);
        w.Write(0x1C);
        w.Write(1);
        w.Write(0x1C);
        w.Write(pathOffset);
        w.Write(0);
        // The common path suffix offset points just past the path, at the single zero byte written
        // last.
        w.Write(pathOffset + path.Length);
        // The volume ID holds its size, a drive type, a serial number, a label offset of 0x10 and
        // an empty label byte: 17 bytes in all.
        w.Write(0x11);
        w.Write(3);
        w.Write(0);
        w.Write(0x10);
        w.Write((byte)0);
        w.Write(path);
        w.Write((byte)0);
        // Each string is a 16-bit character count followed by UTF-16 text without a terminator, as
        // the IsUnicode flag requires.
        foreach (string s in new string[] { workingDirectory, arguments })
        {
            w.Write((ushort)s.Length);
            w.Write(System.Text.Encoding.Unicode.GetBytes(s));
        }
        return ms.ToArray();
    }

    [Fact]
    public void DroppedShortcutToAppLocBecomesAnEntryForItsTargetArgumentsLocaleAndWorkingDirectory()
    {
        Start();
        string target = Target("game.sh");
        string apploc = Path.Combine(temp, "AppLoc.exe");
        // An empty file is enough, because the entry must take its target and locale from the
        // shortcut's arguments rather than from this file.
        File.WriteAllText(apploc, "");
        string lnk = Path.Combine(temp, "My Game.lnk");
        string other = Path.Combine(temp, "other dir");
        Directory.CreateDirectory(other);
        // The arguments quote the target path, then give the locale switch and the program's own
        // argument.
        File.WriteAllBytes(lnk, Link(apploc, other, string.Format("\"{0}\" /L0412 -w", target)));

        Drop("listView_Item_DragDrop", lnk);

        LuaItem lp = Select("My Game");
        Assert.Equal(target, lp.RelatedFile);
        // Only -w remains as the entry's arguments, stored quoted, while the switch goes to
        // apploc.key.
        Assert.Equal("\"-w\"", lp.Arguments);
        Assert.Equal("/L0412", lp.apploc.key);
        Activate("My Game");
        // The program runs in the shortcut's working directory, not in its own folder as it does
        // after a plain drop.
        Assert.Equal(new string[] { other, "-w" }, WaitForLines(Path.Combine(temp, "game.sh.ran")));
    }

    [Fact]
    public void Dropped7zIsUnpackedIntoANewEntry()
    {
        string packed = Path.Combine(temp, "packed");
        Directory.CreateDirectory(packed);
        // The archive holds only a setting.lua whose Title names the entry.
        File.WriteAllText(Path.Combine(packed, "setting.lua"), "setting.Title = \"Packed entry\"\n");
        string archive = Path.Combine(temp, "Packed.7z");
        new SevenZip.SevenZipCompressor().CompressDirectory(packed, archive);
        Start();

        Drop("listView_Item_DragDrop", archive);

        // The archive is unpacked into a folder named after it without the extension, and the list
        // shows the entry by its Title.
        Assert.True(File.Exists(Path.Combine(items, "Packed", "setting.lua")));
        Assert.NotNull(Item("Packed entry"));
    }

    [Fact]
    public void NewFolderAndNewFormEntriesAndAFormEntryOpensItsTabPage()
    {
        Start();
        // Each handler adds one item with a numbered default name; here each is the first of its
        // kind.
        Raise("newFolderToolStripMenuItem1_Click", EventArgs.Empty);
        Raise("newFormToolStripMenuItem_Click", EventArgs.Empty);
        Assert.True(Directory.Exists(Path.Combine(items, "New Folder 1")));
        Assert.True(Select("New Folder 1").IsFolder);

        Activate("New form 1");

        TabControl tabs = Field<TabControl>("tabControl1");
        Assert.Equal("New form 1", tabs.SelectedTab.Text);
        // The close button is the page's second control.
        Button close = (Button)tabs.SelectedTab.Controls[1];
        // Pressed as a click does, which gives the button the focus.
        close.Focus();
        close.PerformClick();
        // Refresh and DoEvents let messages queued by the close run before the checks.
        form.Refresh();
        Application.DoEvents();
        // Closing removes the form's page and leaves two. The main window must stay open and
        // shown.
        Assert.Equal(2, tabs.TabPages.Count);
        Assert.False(form.IsDisposed);
        Assert.True(form.Visible);
    }
}
