/*
 * Tests for the options page and utilities. Title, compression level and debug flag are saved to
 * system/LuaBoard.ini and restored. Other tests cover the About dialog, CRC-32 and version reading
 * of dropped files, log copy and clear, window placement after a restart, and the static path
 * helpers in Common.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LuaBoard;
using LuaC;
using Xunit;

public partial class LuaBoardTests
{
    [Fact]
    public void OptionsAreKeptAndTheTitleFollows()
    {
        Start();
        // Typing a title updates the window caption at once, in the form "title - LuaBoard
        // version".
        Field<TextBox>("textBox_Title").Text = "My Board";
        Field<ComboBox>("comboBox_Option_CmpLevel").SelectedIndex = 5;
        Field<CheckBox>("checkBox_ShowDebug").Checked = true;
        Assert.StartsWith("My Board - LuaBoard ", form.Text);

        Start();

        Assert.StartsWith("My Board - LuaBoard ", form.Text);
        Assert.Equal(5, Field<ComboBox>("comboBox_Option_CmpLevel").SelectedIndex);
        Assert.True(Field<CheckBox>("checkBox_ShowDebug").Checked);
        // The ini stores the title as a Title= line.
        Assert.Contains("Title=My Board", File.ReadAllText(Path.Combine(Base, "system", "LuaBoard.ini")));
    }

    [Fact]
    public void AboutShowsAndOkClosesIt()
    {
        Start();
        // The About handler shows a single dialog, recorded as About LuaBoard.
        Assert.Equal(new string[] { "About LuaBoard" }, Dialogs.Answer(delegate { Raise("buttonAbout_Click", EventArgs.Empty); }).ToArray());
    }

    [Fact]
    public void DroppedFilesShowTheirCrc32AndAProgramItsVersion()
    {
        Start();
        string file = Path.Combine(temp, "check.txt");
        // 123456789 is the standard CRC-32 check input, whose checksum is CBF43926, or 3421780262
        // in decimal.
        File.WriteAllText(file, "123456789");

        Drop("textBox_CheckFile_DragDrop", file);
        Assert.Equal("[check.txt] crc = 3421780262 hex = CBF43926" + Environment.NewLine, Field<TextBox>("textBox_CheckFile").Text);

        // A program also gets its file version shown.
        Drop("textBox_CheckFile_DragDrop", Path.Combine(Base, "LuaBoard.exe"));
        Assert.Contains("Version = 1.0.0", Field<TextBox>("textBox_CheckFile").Text);
    }

    [Fact]
    public void LogCopiesAndClears()
    {
        Start();
        RichTextBox log = Field<RichTextBox>("richTextBox_Log");
        for (int i = 0; i < 50; i++)
            form.lua_LuaMsgEvent(form, new LuaClassMsgEventArgs(string.Format("line {0}", i), LuaClassEventType.log));
        // A click in the scrolled box, then Ctrl+A.
        log.Select(0, 0);
        log.SelectAll();
        string text = log.SelectedText;
        Raise("copyToolStripMenuItem_Click", EventArgs.Empty);
        // Copy must put the whole selection on the clipboard.
        Assert.Equal(text, Clipboard.GetText());

        Raise("clearToolStripMenuItem_Click", EventArgs.Empty);
        Assert.Equal("", log.Text);
        // After a clear, new messages are still written to the box.
        form.lua_LuaMsgEvent(form, new LuaClassMsgEventArgs("after", LuaClassEventType.log));
        Assert.Equal("after", log.Text.Trim());
    }

    [Fact]
    public void WindowPlaceSizeAndSplitterComeBackAfterARestart()
    {
        Start();
        // Placement and splitter are set on the first form and must be read back by the second.
        form.Location = new Point(30, 40);
        form.Size = new Size(420, 450);
        Field<SplitContainer>("splitContainer1").SplitterDistance = 150;

        Start();

        Assert.Equal(new Point(30, 40), form.Location);
        Assert.Equal(new Size(420, 450), form.Size);
        Assert.Equal(150, Field<SplitContainer>("splitContainer1").SplitterDistance);
    }

    [Fact]
    public void PathHelpersSplitTreePathsAndMakeRelativePaths()
    {
        Assert.Equal(new string[] { "Items", "Games", "Old" }, Common.PathList("Items\\Games\\Old").ToArray());
        // The relative path climbs out of b with .. before going into c.
        Assert.Equal(Path.Combine("..", "c", "d.exe"), Common.GetRelativePath("/a/b", "/a/c/d.exe"));
        // A trailing separator on the base adds no .., and a space in a name stays unquoted.
        Assert.Equal(Path.Combine("b", "d e.exe"), Common.GetRelativePath("/a/", "/a/b/d e.exe"));
    }
}
