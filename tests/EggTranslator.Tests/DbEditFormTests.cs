/*
 * Drives the database edit form through its own handlers, as a user would. Each test gets its own
 * temporary folder and an open form. WriteDatabase writes an XML data set with its schema. LoadDB
 * and Import preset the form's file or folder dialog and raise the button's click handler inside
 * Dialogs.Answer, which accepts every modal dialog that opens and returns their captions. The
 * assertions then read the table the grid is bound to, the form's buttons and title, and the files
 * on disk.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using EggTranslator;
using EggTranslatorDatabaseEdit;
using Xunit;

public class DbEditFormTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test writes into its own folder, which
    /// Dispose removes whole.
    /// </summary>
    private string dir = Path.Combine(Path.GetTempPath(), "EggTranslatorTests_" + Guid.NewGuid().ToString("N"));
    private DbEditForm form;

    public DbEditFormTests()
    {
        Directory.CreateDirectory(dir);
        // Shown so the handlers run against an open window; Dispose closes whichever form the
        // field holds at the end.
        form = new DbEditForm();
        form.Show();
    }

    public void Dispose()
    {
        form.Close();
        Directory.Delete(dir, true);
    }

    // Type, EDID, FULL, ExtraData, FormID
    private static readonly string[][] Rows = new string[][]
    {
        new string[] { "AMMO", "AmmoEd[ShortName]", "", "", "0001AAAA" },
        new string[] { "AMMO", "AmmoEd[Abbrev]", "", "", "0001AAAA" },
        new string[] { "BPTD", "BodyEd[1]", "", "", "0001BBBB" },
        new string[] { "BPTD", "BodyEd[2]", "", "", "0001BBBB" },
        new string[] { "INFO", "TopicB[0001cccc]_1", "", "", "0001CCCC" },
        new string[] { "PERK", "PerkEd", "", "old", "0001DDDD" },
        new string[] { "GMST", "sGameSetting", "", "", "00000001" },
        new string[] { "WEAP", "WeapEd", "", "", "0001EEEE" },
        new string[] { "QUST", "QuestEd[QOBJ10]", "", "", "0001FFFF" },
        new string[] { "QUST", "QuestEd[20]", "", "", "0001FFFF" },
        new string[] { "DIAL", "TopicEd", "", "", "00011111" },
        new string[] { "BOOK", "BookEd", "", "old", "00012222" },
        new string[] { "NOTE", "NoteEd", "", "", "00013333" },
        new string[] { "MESG", "MsgEd", "", "", "00014444" },
        new string[] { "MESG", "MsgEd[ITXT1]", "", "", "00014444" },
        new string[] { "TERM", "TermEd[Welcom]", "", "", "00015555" },
        new string[] { "TERM", "TermEd[0]item", "", "", "00015555" },
        new string[] { "TERM", "TermEd[0]result", "", "", "00015555" },
    };

    /// <summary>
    /// FULL starts empty in every row and OriginalExtraData copies ExtraData. The PERK row is
    /// written as PERK, PerkEd, empty, old, empty, old, 0001DDDD, so any FULL text found later came
    /// from an import.
    /// </summary>
    private string WriteDatabase()
    {
        DataSet ds = new DataSet("Plugin");
        DataTable dt = ds.Tables.Add("Data");
        foreach (string c in new string[] { "Type", "EDID", "FULL", "ExtraData", "OriginalFull", "OriginalExtraData", "FormID" })
            dt.Columns.Add(c);
        foreach (string[] r in Rows)
            dt.Rows.Add(r[0], r[1], r[2], r[3], "", r[3], r[4]);
        string path = Path.Combine(dir, "db.xml");
        ds.WriteXml(path, XmlWriteMode.WriteSchema);
        return path;
    }

    private List<string> LoadDB(string path)
    {
        // The accept press returns this preset name, so the load reads this file; the captions
        // show whether an error box followed.
        Dialogs.Field<OpenFileDialog>(form, "openFileDialog1").FileName = path;
        return Dialogs.Answer(delegate { Dialogs.Raise(form, "buttonLoadDB_Click", EventArgs.Empty); });
    }

    private DataTable Table()
    {
        DataGridView dgv = Dialogs.Field<DataGridView>(form, "dgvDB");
        // The grid is bound to a data set whose DataMember names the table, so this is what the
        // form holds, not the file.
        return ((DataSet)dgv.DataSource).Tables[dgv.DataMember];
    }

    private static string Full(DataTable dt, string edid, string column = "FULL")
    {
        // Takes the first row with that EDID; if none matches, the indexing throws and the test
        // fails.
        return dt.Select(string.Format("EDID = '{0}'", edid))[0][column].ToString();
    }

    /// <summary>
    /// Maps each relative path to its file text, one file per export kind, with fields split by
    /// tabs. The asserts in ImportFillsEveryKindOfExportAndLogsWhatHasNoRow show where each lands;
    /// sMissing in the GMST file has no row.
    /// </summary>
    private static Dictionary<string, string> ImportFiles()
    {
        return new Dictionary<string, string>
        {
            { "AM_ammo.txt", "0001AAAA\tAmmoEd\tShort\tAbb" },
            { "BP_body.txt", "FormID:0001BBBB\tBodyEd\n\"Head\"\nTorso" },
            { "DL_dialog.txt", "0001CCCC\tTopicA\tTopicB\t0\tHello" },
            { "DS_desc.txt", "0001DDDD\tPerkEd\tPERK\tPerk text" },
            { "GS_gmst.txt", "sGameSetting\tSetting text\nsMissing\tNo row" },
            { "NA_names.txt", "0001EEEE\tWeapEd\tWEAP\tGun\tGun extra" },
            { "QO_obj.txt", "0001FFFF\tQuestEd\t10\tObjective" },
            { "QS_stage.txt", "0001FFFF\tQuestEd\t20\t0\tStage text" },
            { "TO_topic.txt", "00011111\tTopicEd\t--------\tPrompt" },
            { "BookExport/BookEd.txt", "Book text" },
            { "NoteExport/NoteEd.txt", "Note text" },
            { "MessageExport/MsgEd.txt", "Message body\n---\nButton" },
            { "TerminalExport/TermEd.txt", "Welcome\n---\nItem|Result" },
        };
    }

    private List<string> Import(Dictionary<string, string> files)
    {
        // A new folder on each call keeps the files of two imports in one test apart.
        string import = Path.Combine(dir, "import" + Guid.NewGuid().ToString("N"));
        foreach (KeyValuePair<string, string> f in files)
        {
            string path = Path.Combine(import, f.Key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, f.Value);
        }
        form.folderBrowserDialog1.SelectedPath = import;
        return Dialogs.Answer(delegate { Dialogs.Raise(form, "buttonImport_Click", EventArgs.Empty); });
    }

    [Fact]
    public void LoadDatabaseFillsGridAndEnablesImportAndSave()
    {
        List<string> dialogs = LoadDB(WriteDatabase());

        // A good load shows only the open dialog, and the title becomes the file name.
        Assert.Equal(new string[] { "Load Plugin Database" }, dialogs.ToArray());
        Assert.Equal(Rows.Length, Table().Rows.Count);
        Assert.True(Dialogs.Field<Button>(form, "buttonImport").Enabled);
        Assert.True(Dialogs.Field<Button>(form, "btnOk").Enabled);
        Assert.Equal("db.xml", form.Text);
    }

    [Fact]
    public void LoadOfAFileThatIsNoDatabaseShowsTheErrorAndLeavesTheFormUsable()
    {
        string path = Path.Combine(dir, "broken.xml");
        File.WriteAllText(path, "this is not xml");

        List<string> dialogs = LoadDB(path);

        // A file that is not XML adds an Error box after the open dialog, and with nothing loaded
        // Import and Save stay disabled.
        Assert.Equal(new string[] { "Load Plugin Database", "Error" }, dialogs.ToArray());
        Assert.False(Dialogs.Field<Button>(form, "buttonImport").Enabled);
        Assert.False(Dialogs.Field<Button>(form, "btnOk").Enabled);

        string db = WriteDatabase();
        LoadDB(db);
        Assert.True(Dialogs.Field<Button>(form, "buttonImport").Enabled);

        // A failed load keeps the database that was open: Save still writes that one.
        Assert.Equal(new string[] { "Load Plugin Database", "Error" }, LoadDB(path).ToArray());
        Assert.Equal("db.xml", form.Text);
        // Save after the failed load leaves the broken file untouched, so it did not write to the
        // path that failed.
        Dialogs.Raise(form, "btnOk_Click", EventArgs.Empty);
        Assert.Equal("this is not xml", File.ReadAllText(path));
        Assert.Equal(new string[] { "Load Plugin Database" }, LoadDB(db).ToArray());
        Assert.Equal(Rows.Length, Table().Rows.Count);
    }

    [Fact]
    public void ImportGoesOnPastABodyPartHeaderWithoutEdidAndDropsItsColumnAfterAFailure()
    {
        LoadDB(WriteDatabase());

        // The first header has no tab and EDID, and its following line No row belongs to no
        // record. The second header fills BodyEd[1] with Head, and no error box shows.
        Dictionary<string, string> files = new Dictionary<string, string>
        {
            { "BP_body.txt", "FormID:0001BBBB\nNo row\nFormID:0001BBBB\tBodyEd\nHead" },
        };
        Assert.DoesNotContain("Error", Import(files));
        Assert.Equal("Head", Full(Table(), "BodyEd[1]"));

        // A fourth dialog field that is not a number makes the import fail with an error box. The
        // Change column must be gone afterwards, and a full import must then go through.
        files["DL_dialog.txt"] = "0001CCCC\tTopicA\tTopicB\tnot a number\tHello";
        Assert.Contains("Error", Import(files));
        Assert.False(Table().Columns.Contains("Change"));
        Assert.DoesNotContain("Error", Import(ImportFiles()));
    }

    [Fact]
    public void ImportFillsEveryKindOfExportAndLogsWhatHasNoRow()
    {
        LoadDB(WriteDatabase());
        Import(ImportFiles());
        DataTable dt = Table();

        Assert.Equal("Short", Full(dt, "AmmoEd[ShortName]"));
        Assert.Equal("Abb", Full(dt, "AmmoEd[Abbrev]"));
        Assert.Equal("Head", Full(dt, "BodyEd[1]"));
        Assert.Equal("Torso", Full(dt, "BodyEd[2]"));
        Assert.Equal("Hello", Full(dt, "TopicB[0001cccc]_1"));
        Assert.Equal("Perk text", Full(dt, "PerkEd", "ExtraData"));
        Assert.Equal("Setting text", Full(dt, "sGameSetting"));
        Assert.Equal("Gun", Full(dt, "WeapEd"));
        Assert.Equal("Gun extra", Full(dt, "WeapEd", "ExtraData"));
        Assert.Equal("Objective", Full(dt, "QuestEd[QOBJ10]"));
        Assert.Equal("Stage text", Full(dt, "QuestEd[20]"));
        Assert.Equal("Prompt", Full(dt, "TopicEd"));
        Assert.Equal("Book text", Full(dt, "BookEd", "ExtraData"));
        Assert.Equal("Note text", Full(dt, "NoteEd"));
        Assert.Equal("Message body", Full(dt, "MsgEd"));
        Assert.Equal("Button", Full(dt, "MsgEd[ITXT1]"));
        Assert.Equal("Welcome", Full(dt, "TermEd[Welcom]"));
        Assert.Equal("Item", Full(dt, "TermEd[0]item"));
        Assert.Equal("Result", Full(dt, "TermEd[0]result"));
        Assert.False(dt.Columns.Contains("Change"));

        // The form is closed before Log.txt beside the application is read. sMissing had no row,
        // so it must be logged with its type.
        form.Close();
        string log = File.ReadAllText(Path.Combine(Application.StartupPath, "Log.txt"));
        Assert.Contains("(GMST)Unknow EDID:sMissing", log);
    }

    [Fact]
    public void SavedDatabaseLoadsAgainWithTheImportedText()
    {
        string path = WriteDatabase();
        LoadDB(path);
        Import(ImportFiles());
        // btnOk saves to the loaded path, which a fresh form then loads.
        Dialogs.Raise(form, "btnOk_Click", EventArgs.Empty);

        form.Close();
        // The new form shares nothing in memory with the old one, so the text must come from the
        // file; Dispose closes this one.
        form = new DbEditForm();
        form.Show();
        LoadDB(path);

        Assert.Equal("Gun extra", Full(Table(), "WeapEd", "ExtraData"));
        Assert.Equal(Rows.Length, Table().Rows.Count);
    }

    [Fact]
    public void DecodeUnquotesAQuotedValueAndLeavesOthers()
    {
        // A value in double quotes loses them, and each doubled quote inside becomes one; a value
        // that does not start with a quote is returned as it is.
        Assert.Equal("say \"hi\"", BethesdaTxtConvert.decode("\"say \"\"hi\"\"\""));
        Assert.Equal("plain \"x\"", BethesdaTxtConvert.decode("plain \"x\""));
    }
}
