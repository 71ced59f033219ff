/*
 * Shared state and helpers for the partial test class, plus one start-up test. xUnit makes a new
 * instance per test, so the constructor clears the entry root, the saved options and the static
 * Common settings, and gives each test its own temp folder. Start must come before any helper that
 * reaches the form. Field and Raise get private controls and handlers by name, and Item, Select,
 * Activate and Drop work the list as a user would.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LuaBoard;
using Xunit;

public partial class LuaBoardTests : IDisposable
{
    private static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;
    /// <summary>
    /// Entries live in the root folder under the test binaries, which all tests share, so each test
    /// wipes it first.
    /// </summary>
    private string items = Path.Combine(Base, LuaListView.RootFolder);
    /// <summary>
    /// A new GUID per instance keeps the temp folders of different tests apart.
    /// </summary>
    private string temp = Path.Combine(Path.GetTempPath(), "LuaBoardTests_" + Guid.NewGuid().ToString("N"));
    private LuaBoard.LuaBoard form;

    public LuaBoardTests()
    {
        if (Directory.Exists(items))
            Directory.Delete(items, true);
        File.Delete(Path.Combine(Base, "system", "LuaBoard.ini"));
        // Common holds static options that outlive a form, so a test that changed them would leak
        // into the next one without this reset.
        Common.LuaBoardTitle = "";
        Common.CompressionLevel = 4;
        Common.ShowDebugMsg = false;
        Directory.CreateDirectory(temp);
        // The AppLoc stand-in is built into bin/AppPatch.
        Environment.SetEnvironmentVariable("SystemRoot", Path.GetFullPath(Path.Combine(Base, "..")));
    }

    public void Dispose()
    {
        if (form != null)
            form.Close();
        // Removes the scripts and .ran files this test made.
        Directory.Delete(temp, true);
    }

    private void Start()
    {
        // Closing the old form first lets a restart read what it left on disk.
        if (form != null)
            form.Close();
        // Starting shows no dialog, such as a plug-in that fails to load.
        Assert.Empty(Dialogs.Answer(delegate
        {
            form = new LuaBoard.LuaBoard();
            form.Show();
        }));
    }

    private T Field<T>(string name)
    {
        return Dialogs.Field<T>(form, name);
    }

    private void Raise(string handler, EventArgs e, object sender = null)
    {
        Dialogs.Raise(form, handler, e, sender);
    }

    private string Log
    {
        get { return Field<RichTextBox>("richTextBox_Log").Text; }
    }

    /// <summary>An entry folder in the root, with its setting.lua (UTF-16, as LuaBoard writes it) and scripts.</summary>
    private string Entry(string name, string setting, params string[] scripts)
    {
        string dir = Path.Combine(items, name);
        Directory.CreateDirectory(dir);
        // A null setting leaves no setting.lua. Scripts are named script0.lua, script1.lua and so
        // on, in the given order.
        if (setting != null)
            File.WriteAllText(Path.Combine(dir, "setting.lua"), setting, Encoding.Unicode);
        for (int i = 0; i < scripts.Length; i++)
            File.WriteAllText(Path.Combine(dir, string.Format("script{0}.lua", i)), scripts[i]);
        return dir;
    }

    /// <summary>
    /// Returns the first list item whose text matches exactly, or null.
    /// </summary>
    private ListViewItem Item(string text)
    {
        foreach (ListViewItem lvi in Field<ListView>("listView_Item").Items)
        {
            if (lvi.Text == text)
                return lvi;
        }
        return null;
    }

    private LuaItem Select(string text)
    {
        ListViewItem lvi = Item(text);
        // The item is both selected and focused, as handlers may read either.
        lvi.Selected = true;
        lvi.Focused = true;
        return (LuaItem)lvi.Tag;
    }

    private void Activate(string text)
    {
        Select(text);
        // The activate handler is raised directly, in place of a double click.
        Raise("listView_Item_ItemActivate", EventArgs.Empty);
    }

    private void Drop(string handler, params string[] files)
    {
        // The paths travel in the FileDrop format, the same one a shell drag carries.
        DataObject data = new DataObject(DataFormats.FileDrop, files);
        Raise(handler, new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All));
    }

    /// <summary>A shell script that writes its working directory and arguments, a line each, to "ran".</summary>
    private string Target(string name)
    {
        string path = Path.Combine(temp, name);
        File.WriteAllText(path, string.Format("#!/bin/sh\n{{ pwd; for a in \"$@\"; do echo \"$a\"; done; }} > \"{0}.ran\"\n", path));
        // A Unix-like system with chmod and /bin/sh is needed for the script to run.
        Process.Start("chmod", string.Format("+x \"{0}\"", path)).WaitForExit();
        return path;
    }

    private static string[] WaitForLines(string path)
    {
        // Polls every 100 ms for up to about 10 seconds, then waits 200 ms more so the script can
        // finish writing.
        for (int i = 0; i < 100 && !File.Exists(path); i++)
            Thread.Sleep(100);
        Thread.Sleep(200);
        return File.ReadAllLines(path);
    }

    [Fact]
    public void StartLogsTheCodePageAndThePluginAndListsTheEntries()
    {
        File.WriteAllText(Path.Combine(Base, "system", "LuaBoard.ini"), "ShowDebugMsg=True\n");
        Entry("Xml", "setting.Title = \"Xml entry\"\r\n",
              "import ('System.Xml')\n" +
              "function Plot_Check()\n" +
              "  local doc = XmlDocument()\n" +
              "  doc:LoadXml('<s><setting name=\"a\"><value>from plugin</value></setting></s>')\n" +
              "  log(GetXmlItem(doc.DocumentElement, 'a').InnerText)\n" +
              "end\n");
        Start();

        // The log must name the default code page, the loaded plug-in and the script's output with
        // the entry prefix.
        Assert.Contains("CodePage:" + System.Text.Encoding.Default.WebName, Log);
        Assert.Contains("Loaded plugin : FommSupportLibrary.dll", Log);
        Assert.Contains("[Xml]:from plugin", Log);
        Assert.NotNull(Item("Xml entry"));
    }
}
