/*
 * Loads a translation database saved as an XML DataSet with its own schema, shows its first table
 * in a grid where only FULL and ExtraData can be edited, and fills those columns from a folder of
 * exported text files. Loading goes through LoadDatabaseToPlugin, which rebuilds two lookup tables
 * (by EDID, and by lower-case FormID plus EDID) that every import routine uses to find its row.
 * Import adds a temporary "Change" column, runs the root-level tagged .txt files first and the
 * named subfolders after, and removes the column again on every path, so it never reaches the
 * saved file. Each line or file that finds no row is written to Log.txt, and the log is deleted at
 * close if nothing was written. Import and OK stay disabled until a database has loaded, because
 * both use ds and DBFileName.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text;
using System.Collections;
using EggTranslatorDatabaseEdit;

using System.Xml;


namespace EggTranslator
{
    public partial class DbEditForm : Form
    {
        #region Fields...


        /// <summary>
        /// ds is the whole loaded DataSet and is what gets saved, while dt is its first table, the
        /// only one shown, indexed and changed.
        /// </summary>
        private DataSet ds = null;
        private DataTable dt = null;

        /// <summary>
        /// Maps "formid-in-lower-case,EDID" to a row; when several rows share a key, the first one
        /// in table order is kept.
        /// </summary>
        private Hashtable dt_hash_FormIDandEDID = new Hashtable();
        /// <summary>
        /// Maps the bare EDID to the first row carrying it; most import routines look rows up here.
        /// </summary>
        private Hashtable dt_hash_EDID = new Hashtable();
        private Hashtable dt_hash_FormID = new Hashtable();

        /// <summary>
        /// Set only after a successful load; SaveChanges overwrites this same file.
        /// </summary>
        private string DBFileName;

        /// <summary>
        /// Read from Filter.txt in the constructor and consulted by FillData to shift a block's
        /// index.
        /// </summary>
        private List<Filter> Filters = new List<Filter>();
        #endregion

        #region Construction / Destruction

        //------------------------------------- コンストラクタ

        StreamWriter sw;
        /// <summary>
        /// Counts the lines written to Log.txt; FormClosing deletes the log when this is still
        /// zero.
        /// </summary>
        int logcount = 0;
        public DbEditForm()
        {
                  
            // Must run first, since the controls used below are created here.
            InitializeComponent();

            // Both buttons need a loaded database; buttonLoadDB_Click turns them on after a
            // successful load.
            buttonImport.Enabled = false;
            btnOk.Enabled = false;
           

            folderBrowserDialog1.Description = "Select the directory.";
            folderBrowserDialog1.ShowNewFolderButton = false;
            {
                // Any Log.txt from an earlier run is removed, then a new writer is opened that
                // stays open for the form's lifetime and is closed in DbEditForm_FormClosing.
                string txtfilepath = Path.Combine(Application.StartupPath, "Log.txt");
                if (File.Exists(txtfilepath))
                    File.Delete(txtfilepath);

                sw = new StreamWriter(Path.Combine(Application.StartupPath, "Log.txt"));
            }

            {
                // Filter.txt is optional; each line must hold three comma-separated numbers, e.g.
                // "3,5,1" gives BlockNumber 3, order 5, Incremental 1, and a shorter or
                // non-numeric line makes the parse throw out of the constructor.
                string filepath = Path.Combine(Application.StartupPath, "Filter.txt");
                if (File.Exists(filepath))
                {
                    // Encoding.Default reads with the system's ANSI code page.
                    System.IO.StreamReader sr = new System.IO.StreamReader(filepath, Encoding.Default);

                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        string[] array = line.Split(',');
                        Filter f = new Filter();
                        f.BlockNumber = uint.Parse(array[0]);
                        f.order = int.Parse(array[1]);
                        f.Incremental = int.Parse(array[2]);
                        Filters.Add(f);
                    }
                    sr.Close();
                }
            }
        }

        #endregion

        #region DbEditForm Event handler.
        //---------------------------------- イベントハンドラ定義
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Closing raises FormClosing, which closes the log writer.
            this.Close();
        }

        private void btnApply_Click(object sender, System.EventArgs e)
        {
            SaveChanges();
        }

        /// <summary>
        /// Writes the full DataSet back to DBFileName as indented UTF-16 XML with the schema
        /// inline, so LoadDatabaseToPlugin can read it back with ReadSchema; an error is shown in a
        /// message box and the form stays open.
        /// </summary>
        private void SaveChanges()
        {
            try
            {
                XmlTextWriter xw = new XmlTextWriter(DBFileName, Encoding.Unicode);
                xw.Formatting = Formatting.Indented;
                ds.WriteXml(xw, XmlWriteMode.WriteSchema);

                xw.Close();
            }
            catch (System.Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

        }

        /// <summary>
        /// Saves without closing the form or setting a DialogResult.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            SaveChanges();
        }

        #endregion

        #region Helper

        private void buttonLoadDB_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "XML|*.xml";
            openFileDialog1.Title = "Load Plugin Database";

            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            // On failure the previous database, file name and title stay in place.
            if (!LoadDatabaseToPlugin(openFileDialog1.FileName))
                return;
            DBFileName = openFileDialog1.FileName;
            this.Text = Path.GetFileName(DBFileName);

            // The grid binds to the first table by name, the same table the lookups were built
            // from.
            dgvDB.DataSource = ds;
            dgvDB.DataMember = ds.Tables[0].TableName;

            // The loaded table must have these seven columns; the Original* columns hold the
            // source text that FillData compares against, so only FULL and ExtraData are left
            // editable.
            dgvDB.Columns["Type"].ReadOnly = true;
            dgvDB.Columns["EDID"].ReadOnly = true;
            dgvDB.Columns["FULL"].ReadOnly = false;
            dgvDB.Columns["ExtraData"].ReadOnly = false;
            dgvDB.Columns["OriginalFull"].ReadOnly = true;
            dgvDB.Columns["OriginalExtraData"].ReadOnly = true;
            dgvDB.Columns["FormID"].ReadOnly = true;

            buttonImport.Enabled = true;
            btnOk.Enabled = true;

        }


        /// <summary>
        /// Returns true when the file was read and the lookups rebuilt, and false after showing the
        /// error, in which case ds and dt are restored.
        /// </summary>
        public bool LoadDatabaseToPlugin(string fileName)
        {
            // A file that cannot be loaded leaves the open database as it was.
            DataSet oldds = ds;
            DataTable olddt = dt;
            FileStream fs = null;
            try
            {
                ds = new DataSet();
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                XmlTextReader xr = new XmlTextReader(fs);
                // With no resolver set, the reader does not fetch external DTDs or entities.
                xr.XmlResolver = null;
                ds.ReadXml(xr, XmlReadMode.ReadSchema);
                // A file with no tables throws here and ends in the catch below, which restores
                // the previous database.
                dt = ds.Tables[0];
                xr.Close();
                fs.Close();
                // Lookups are rebuilt only after the new table is in dt, because CreateHash_Table
                // reads dt.
                CreateHash_Table();

                return true;
            }
            catch (System.Exception err)
            {
                if (fs != null)
                    fs.Close();
                ds = oldds;
                dt = olddt;
                // On a failed first load dt is null, so the lookups, which were never filled, stay
                // empty.
                if (dt != null)
                    CreateHash_Table();
                System.Windows.Forms.MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
        }

        /// <summary>
        /// Clears and refills both lookups from dt; for example a row with FormID "0001ABCD" and
        /// EDID "Foo" gets the keys "0001abcd,Foo" and "Foo", and a later row with the same key is
        /// skipped.
        /// </summary>
        private void CreateHash_Table()
        {
            dt_hash_FormIDandEDID.Clear();
            dt_hash_EDID.Clear();

            foreach (DataRow dr in dt.Rows)
            {
                { string key = dr["FormID"].ToString().ToLower() + "," + dr["EDID"].ToString();
                    if (!dt_hash_FormIDandEDID.ContainsKey(key)) dt_hash_FormIDandEDID.Add(key, dr);
                }
                {
                    string key = dr["EDID"].ToString();
                    if (!dt_hash_EDID.ContainsKey(key)) dt_hash_EDID.Add(key, dr);
                }
            }

        }

        #endregion
        /// <summary>
        /// Every call increments logcount, which decides at close whether Log.txt is kept.
        /// </summary>
        private void OutputLog(string outdata)
        {

            logcount++;
           
            sw.WriteLine(outdata);
        
        }
        /// <summary>
        /// Imports translated text from a chosen folder; any exception aborts the rest of the
        /// import, but rows already filled keep their new values.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            try
            {



                // Columns.Add with only a name creates a string column; the root-level loaders set
                // it to "true" on each row they fill so that LoadCommonExport does not overwrite
                // that FULL.
                ds.Tables[0].Columns.Add("Change");
                DialogResult dr = folderBrowserDialog1.ShowDialog();
                if (dr != DialogResult.OK)
                {
                    ds.Tables[0].Columns.Remove("Change");
                    return;
                }

                string DirectoryPath = folderBrowserDialog1.SelectedPath;



                System.IO.DirectoryInfo curDI = new System.IO.DirectoryInfo(DirectoryPath);
                System.IO.DirectoryInfo[] diSubs = curDI.GetDirectories();

                //------------ Root level.
                System.IO.FileInfo[] files = curDI.GetFiles("*.txt");
                // Root files run before any subfolder so their "Change" marks exist before
                // BookExport and NoteExport are read.
                foreach (System.IO.FileInfo fi in files)
                {
                    LoadImportTXT(fi);
                }



                // Only direct subfolders with these exact names are read, one level deep; others
                // are skipped.
                foreach (System.IO.DirectoryInfo diSub in diSubs)
                {

                    if (diSub.Name == "BookExport" || diSub.Name == "NoteExport")
                    {   //----------- Common type
                        System.IO.FileInfo[] fis = diSub.GetFiles("*.txt");
                        foreach (System.IO.FileInfo fi in fis)
                        {
                            LoadCommonExport(fi, diSub.Name);
                        }
                    }
                    else if (diSub.Name == "MessageExport")
                    {
                        System.IO.FileInfo[] fis = diSub.GetFiles("*.txt");
                        foreach (System.IO.FileInfo fi in fis)
                        {
                            LoadMessageExport(fi);
                        }
                    }
                    else if (diSub.Name == "TerminalExport")
                    {
                        System.IO.FileInfo[] fis = diSub.GetFiles("*.txt");
                        foreach (System.IO.FileInfo fi in fis)
                        {
                            LoadTerminalExport(fi);
                        }
                    }

                }

                // Removing the column also throws away the marks, so every import starts with
                // none.
                ds.Tables[0].Columns.Remove("Change");
            }
            catch (System.Exception err)
            {
                // Checked because the exception may have come before the column was added.
                if (ds.Tables[0].Columns.Contains("Change"))
                    ds.Tables[0].Columns.Remove("Change");
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

        }


        /// <summary>
        /// The file name without extension is the EDID and the whole file is the text; a row with
        /// non-empty ExtraData gets the text there, otherwise FULL gets it only if the row is
        /// unmarked and the text is under 128 characters, e.g. a 200-character file for a row with
        /// empty ExtraData is logged and left unchanged.
        /// </summary>
        private void LoadCommonExport(FileInfo fi, String name)
        {
            String EDID = Path.GetFileNameWithoutExtension(fi.Name);
            StreamReader sr = new StreamReader(fi.FullName, System.Text.Encoding.Default);
            String cont = sr.ReadToEnd();
            sr.Close();
            cont = BethesdaTxtConvert.decode(cont);
            bool fill = false;
            DataRow dr = GetDataRow_EDID(EDID);
            if (dr != null)
            {
                // An empty text is stored as the literal marker "<*empty*>" rather than an empty
                // string, as in every loader here.
                if (dr["ExtraData"].ToString() != "")
                {
                    if (cont != "")
                        dr["ExtraData"] = cont;
                    else
                        dr["ExtraData"] = "<*empty*>";
                    fill = true;
                }
                else
                {
                    if (dr["Change"].ToString() != "true" && cont.Length < 128)
                    {
                        if (cont != "")
                            dr["FULL"] = cont;
                        else
                            dr["FULL"] = "<*empty*>";
                        fill = true;
                    }
                }
            }
            // name is the subfolder name, so the log tells a book miss from a note miss.
            if (!fill)
                OutputLog(String.Format("({1})Unknow EDID:{0}", EDID,name));
        }

        /// <summary>
        /// Lines up to the first "---" form the body, joined with newlines and trimmed, and go to
        /// the EDID equal to the file name; each later line, blank or not, becomes FileName[ITXT1],
        /// FileName[ITXT2], and so on, e.g. "Hi","---","Yes","No" in Msg.txt gives Msg="Hi",
        /// Msg[ITXT1]="Yes", Msg[ITXT2]="No".
        /// </summary>
        private void LoadMessageExport(FileInfo fi)
        {
            String FileName = Path.GetFileNameWithoutExtension(fi.Name);
            StreamReader sr = new StreamReader(fi.FullName, System.Text.Encoding.Default);
            String line;
            List<String> edid = new List<string>();
            List<String> cont = new List<string>();
            int i = 1;
            bool box = false;
            String body = "";
            while ((line = sr.ReadLine()) != null)
            {
                // A file without a "---" line adds nothing, because the body is only stored when
                // that line is met; any later "---" line is taken as an item.
                if (line == "---" && box == false)
                {
                    edid.Add(String.Format("{0}", FileName));
                    cont.Add(body.Trim());
                    box = true;
                }
                else if (box == true)
                {

                    edid.Add(String.Format("{0}[ITXT{1}]", FileName, i++));
                    cont.Add(BethesdaTxtConvert.decode(line));
                }
                else
                {
                    if (body == "")
                        body = BethesdaTxtConvert.decode(line);
                    else
                        body = body + Environment.NewLine + BethesdaTxtConvert.decode(line);

                }


            }
            sr.Close();
            for (int j = 0; j < edid.Count; j++)
            {
                string EDID = edid[j];
                DataRow dr = GetDataRow_EDID(EDID);
                if (dr != null)
                {
                    if (cont[j] != "")
                        dr["FULL"] = cont[j];
                    else
                        dr["FULL"] = "<*empty*>";
                }
                else
                {
                    // Misses with empty text are not logged; No is the position in the list, 0
                    // being the body.
                    if (cont[j] != "")
                        OutputLog(String.Format("(MessageExport)Unknow EDID:{0} No:{1}", FileName, j));
                }
            }

        }

        /// <summary>
        /// Lines before the first "---" go to FileName[Welcom]; after it each line is split on '|',
        /// with two or more parts giving FileName[i]item and FileName[i]result with the same i, and
        /// a single part giving only an item, e.g. "Open|Opened","Exit" gives [0]item, [0]result,
        /// [1]item.
        /// </summary>
        private void LoadTerminalExport(FileInfo fi)
        {
            String FileName = Path.GetFileNameWithoutExtension(fi.Name);
            StreamReader sr = new StreamReader(fi.FullName, System.Text.Encoding.Default);
            String line;
            List<String> edid = new List<string>();
            List<String> cont = new List<string>();
            int i = 0;
            bool box = false;
            String welcome = "";
            while ((line = sr.ReadLine()) != null)
            {
                if (line == "---" && box == false)
                {
                    edid.Add(String.Format("{0}[Welcom]", FileName));
                    cont.Add(welcome.Trim());
                    box = true;
                }
                else if (box == true)
                {
                    string[] param = line.Split('|');
                    // Parts after the second are ignored.
                    if (param.Length > 1)
                    {
                        edid.Add(String.Format("{0}[{1}]item", FileName, i));
                        cont.Add(BethesdaTxtConvert.decode(param[0]).Trim());
                        edid.Add(String.Format("{0}[{1}]result", FileName, i));
                        cont.Add(BethesdaTxtConvert.decode(param[1]).Trim());
                        i++;
                    }
                    else
                    {
                        edid.Add(String.Format("{0}[{1}]item", FileName, i++));
                        cont.Add(BethesdaTxtConvert.decode(line).Trim());
                    }

                }
                else
                {
                    if (welcome == "")
                        welcome = BethesdaTxtConvert.decode(line);
                    else
                        welcome = welcome + Environment.NewLine + BethesdaTxtConvert.decode(line);
                }


            }
            sr.Close();
            for (int j = 0; j < edid.Count; j++)
            {
                string EDID = edid[j];
                DataRow dr = GetDataRow_EDID(EDID);
                if (dr != null)
                {
                    if (cont[j] != "")
                        dr["FULL"] = cont[j];
                    else
                        dr["FULL"] = "<*empty*>";
                }
                else
                {
                    if (cont[j] != "")
                        OutputLog(String.Format("(TerminalExport)Unknow EDID:{0} {1}", FileName, edid[j]));
                }
            }

        }

        /// <summary>
        /// The first two characters of the file name, upper-cased, choose the parser (e.g.
        /// "na_weapons.txt" gives "NA"); each line is split on tabs and every field trimmed, and a
        /// line with an unknown tag is logged once per line.
        /// </summary>
        private void LoadImportTXT(FileInfo fi)
        {  //---------- AM* BP* NA*
            if (fi.Name.Length < 3)
            {
                OutputLog("File Name no Tag : " + fi.Name);
                return;
            }

            System.IO.StreamReader sr = new System.IO.StreamReader(fi.FullName, Encoding.Default);
            String tag = fi.Name.Substring(0, 2).ToUpper();
            String line;
            // nextLine holds a line already read ahead by the BP branch, so it is handled as the
            // next record instead of being lost.
            String nextLine = null;

            while ((line = nextLine ?? sr.ReadLine()) != null)
            {
                nextLine = null;
                line = line.Trim();
                string[] cont = line.Split('\t');
                if (cont.Length <= 0) continue;
                for (int j = 0; j < cont.Length; j++)
                {
                    cont[j] = cont[j].Trim();
                }
                // AM lines are read as id, EDID, short name and abbreviation; unlike the other
                // tags the whole first field is passed, not its last eight characters.
                if (tag == "AM")
                {

                    if (cont.Length > 1)
                    {

                        string edid = CheckEDID(cont[0], cont[1]);

                        string ShortName = "";
                        if (cont.Length > 2) ShortName = cont[2];
                        string Abbrev = "";
                        if (cont.Length > 3) Abbrev = cont[3];

                        FillData_AMMO(edid, ShortName, Abbrev);
                       
                    }
                    continue;
                }

                if (tag == "BP")
                {
                    // The FormID is the last eight characters of the first field, e.g.
                    // "FormID:0001ABCD" gives "0001ABCD"; a field shorter than eight characters
                    // throws and aborts the import.
                    String FormID = cont[0].Substring(cont[0].Length - 8);
                    List<String> BPD = new List<String>();
                    // The lines after a BP header are its body part names, up to the next line
                    // containing "FormID" or the end of file; that line stays in nextLine and
                    // starts the next record.
                    while ((nextLine = sr.ReadLine()) != null)
                    {
                        if (nextLine.IndexOf("FormID") >= 0) break; // next record
                        BPD.Add(nextLine.Trim());
                    }
                    FillData_BodyParts(FormID, CheckEDID(FormID, cont.Length > 1 ? cont[1] : ""), BPD);
                    continue;
                }

                if (tag == "DL")
                {
                    // DL needs at least five fields: FormID, two EDIDs, serial number and text; a
                    // non-numeric serial throws.
                    if (cont.Length <= 4) continue;
                    {
                        String FormID = cont[0].Substring(cont[0].Length - 8);
                        string EDID1 = CheckEDID(FormID, cont[1]);
                        string EDID2 = CheckEDID(FormID, cont[2]);
                        int Serial = int.Parse(cont[3]);
                        String DATA = cont[4];

                        FillData_Dialog(FormID, EDID1, EDID2, Serial, DATA);
                    }
                }
                else if (tag == "DS")
                {
                    // DS needs four fields; the third is skipped and the fourth is the text.
                    String FormID = cont[0].Substring(cont[0].Length - 8);
                    if (cont.Length <= 3) continue;
                    {
                        string EDID = CheckEDID(FormID, cont[1]);
                        String DATA = cont[3];

                        FillData_DESC(EDID, DATA);
                    }
                }
                else if (tag == "GS")
                {
                    // GS lines carry no FormID, only the setting name and its value.
                    if (cont.Length <= 1)
                        continue;
                    {

                        string EDID = cont[0];
                        String DATA = cont[1];

                        FillData_GMST(EDID, DATA);
                    }
                }
                else if (tag == "NA")
                {
                    // NA takes FormID, EDID, a type used only in log lines, the text and an
                    // optional extra text.
                    if (cont.Length <= 3) continue;
                    {
                        String FormID = cont[0].Substring(cont[0].Length - 8);
                        string EDID = CheckEDID(FormID, cont[1]);
                        String cont_type = cont[2];
                        String DATA = cont[3];
                        String Ext = "";
                        if (cont.Length > 4)
                            Ext = cont[4];
                        FillData_Names(FormID, EDID, cont_type, DATA, Ext);
                    }
                }
                else if (tag == "QO")
                {
                    // QO takes FormID, EDID, objective number and an optional text, so a line with
                    // no text still reaches FillData_QOBJ.
                    if (cont.Length <= 2)
                        continue;
                    {
                        String FormID = cont[0].Substring(cont[0].Length - 8);
                        string EDID = CheckEDID(FormID, cont[1]);
                        String QObjNo = cont[2];
                        String DATA = "";
                        if (cont.Length > 3)
                            DATA = cont[3];
                        FillData_QOBJ(EDID, QObjNo, DATA);
                    }

                }
                else if (tag == "QS")
                {
                    // QS skips the fourth field and reads the text from the fifth when present.
                    if (cont.Length <= 3) continue;
                    {
                        String FormID = cont[0].Substring(cont[0].Length - 8);
                        string EDID = CheckEDID(FormID, cont[1]);
                        String Index = cont[2];
                        String DATA = "";
                        if (cont.Length > 4)
                            DATA = cont[4];

                        FillData_QS(EDID, Index, DATA);
                    }

                }
                else if (tag == "TO")
                {
                    // TO uses the EDID as given, without CheckEDID, and a second FormID cut to its
                    // last eight characters.
                    if (cont.Length <= 3)
                        continue;
                    {
                        String FormID = cont[0].Substring(cont[0].Length - 8);
                        string EDID = cont[1];
                        String FormID2 = cont[2].Substring(cont[2].Length - 8);
                        String DATA = cont[3];

                        FillData_Topic(FormID, EDID, FormID2, DATA);
                    }
                }
                else
                    OutputLog(string.Format("Unknow File :{0}",fi.Name));
            }
            sr.Close();

        }

        /// <summary>
        /// A missing key gives null, which every caller treats as an unknown entry to log.
        /// </summary>
        private DataRow GetDataRow_EDID(string key)
        {
            DataRow dr = null;
            if (dt_hash_EDID.ContainsKey(key))
                dr = (DataRow)dt_hash_EDID[key];
            return dr;
        }

        private DataRow GetDataRow_FormIDandEDID(string key)
        {
            DataRow dr = null;
            if (dt_hash_FormIDandEDID.ContainsKey(key))
                dr = (DataRow)dt_hash_FormIDandEDID[key];
            return dr;
        }

        /// <summary>
        /// An empty EDID is replaced by "&lt;n/a&gt; " plus the upper-cased FormID, e.g.
        /// ("0001abcd", "") gives "&lt;n/a&gt; 0001ABCD".
        /// </summary>
        private string CheckEDID(string FormID, string EDID)
        {
            if (EDID == "") EDID = string.Format("<n/a> {0}", FormID.ToUpper());
            return EDID;
        }
        /// <summary>
        /// Fills the rows EDID[ShortName] and EDID[Abbrev], each only when its text is non-empty
        /// and the row's Type is AMMO; returns true if either was filled and logs each miss plus
        /// the bare EDID when neither was.
        /// </summary>
        private bool FillData_AMMO(string EDID, string ShortName, string Abbrev)
        {
            bool fill = false;

            string key = EDID + "[ShortName]";
            DataRow dr = GetDataRow_EDID(key);
            if (ShortName != "" && dr != null)
            {
                if (dr["Type"].ToString() == "AMMO")
                {
                    if (ShortName != "")
                        dr["FULL"] = BethesdaTxtConvert.decode(ShortName);
                    else
                        dr["FULL"] = "<*empty*>";

                    dr["Change"] = "true";
                    fill = true;
                }
                else
                {
                    OutputLog(string.Format("(AMMO)Unknow EDID:{0}", key));
                }
            }

            if (Abbrev != "")
            {
                key = EDID + "[Abbrev]";
                dr = GetDataRow_EDID(key);

                if (dr != null)
                {
                    if (dr["Type"].ToString() == "AMMO")
                    {
                        dr["FULL"] = BethesdaTxtConvert.decode(Abbrev);
                        dr["Change"] = "true";
                        fill = true;
                    }
                }
                else
                {
                    OutputLog(string.Format("(AMMO)Unknow EDID:{0}", key));
                }
            }

            if (!fill) OutputLog(string.Format("(AMMO)Unknow EDID:{0}", EDID));
            return fill;
        }

        /// <summary>
        /// Line i of the block goes to the row EDID[i+1] of Type BPTD, e.g. EDID "Human" with
        /// ["Head","&lt;*skip*&gt;"] fills Human[1] and only marks Human[2].
        /// </summary>
        private bool FillData_BodyParts(string FormID, string EDID, List<String> BPD)
        {
            if (BPD.Count < 1) return false;

            bool fill = false;

            for (int i = 0; i < BPD.Count; i++)
            {
                string key = string.Format("{0}[{1}]", EDID, i + 1);
                DataRow dr = GetDataRow_EDID(key);
                if (dr != null)
                {
                    if (dr["Type"].ToString() == "BPTD")
                    {

                        // "<*skip*>" leaves FULL as it is but still marks the row, which keeps
                        // LoadCommonExport off it.
                        if (BPD[i] != "<*skip*>")
                        {
                            if (BPD[i] != "")
                                dr["FULL"] = BethesdaTxtConvert.decode(BPD[i]);
                            else
                                dr["FULL"] = "<*empty*>";
                        }
                        dr["Change"] = "true";
                        fill = true;
                    }
                }
                else
                {
                    OutputLog(string.Format("(BodyParts)Unknow EDID:{0}", key));
                }
            }

            return fill;
        }

        /// <summary>
        /// プラグイン格納用DataSetに会話データを格納
        /// </summary>
        private bool FillData_Dialog(string FormID, string EDID1, string EDID2, int Serial, string DATA)
        {

            // The key joins EDID2, the lower-case FormID and the 1-based serial, e.g. "Greet",
            // "0001ABCD", 0 gives "Greet[0001abcd]_1"; only rows of Type INFO are filled.
            string key = string.Format("{0}[{1}]_{2}", EDID2, FormID.ToLower(), (Serial + 1).ToString());
            DataRow dr = GetDataRow_EDID(key);

            if (dr != null)
            {
                if (dr["Type"].ToString() == "INFO")
                {
                    if (DATA != "")
                        dr["FULL"] = BethesdaTxtConvert.decode(DATA);
                    else
                        dr["FULL"] = "<*empty*>";
                    dr["Change"] = "true";
                    return true;
                }
            }

            OutputLog(string.Format("(Dialog)Unknow FormID:{0}", FormID));
            return false;

        }


        /// <summary>
        /// First tries the row EDID[DESC]; failing that, the row keyed by the bare EDID is filled
        /// in FULL for MGEF, LSCR and AVIF types, in ExtraData for PERK and TERM, and any other
        /// type is logged and left unchanged.
        /// </summary>
        private bool FillData_DESC(string EDID, string DATA)
        {
            string key = string.Format("{0}[DESC]", EDID);
            DataRow dr = GetDataRow_EDID(key);
            string field;
            string TYPE;
            if (dr != null)
            {
                if (DATA != "")
                    dr["FULL"] = BethesdaTxtConvert.decode(DATA);
                else
                    dr["FULL"] = "<*empty*>";
                dr["Change"] = "true";
                return true;
            }

            key = EDID;
            dr = GetDataRow_EDID(key);
            if (dr != null)
            {
                TYPE = dr["Type"].ToString();
                field = "FULL";
                switch (TYPE)
                {
                    case "MGEF":
                    case "LSCR":
                    case "AVIF":
                        field = "FULL";
                        break;
                    case "PERK":
                    case "TERM":
                        field = "ExtraData";
                        break;
                    default:

                        OutputLog(string.Format("(DESC)Unknow EDID:{0}", EDID));
                        return false;
                }


                if (DATA != "")
                    dr[field] = BethesdaTxtConvert.decode(DATA);
                else
                    dr[field] = "<*empty*>";
                dr["Change"] = "true";
                return true;

            }

            OutputLog(string.Format("(DESC)Unknow EDID:{0}", EDID));
            return false;


        }

        /// <summary>
        /// Fills only rows of Type GMST, keyed by the setting name alone.
        /// </summary>
        private bool FillData_GMST(string EDID, string DATA)
        {
            string key = EDID;
            DataRow dr = GetDataRow_EDID(key);
            if (dr != null)
            {
                if (dr["Type"].ToString() == "GMST")
                {
                    if (DATA != "")
                        dr["FULL"] = BethesdaTxtConvert.decode(DATA);
                    else
                        dr["FULL"] = "<*empty*>";
                    dr["Change"] = "true";
                    return true;
                }

            }

            OutputLog(string.Format("(GMST)Unknow EDID:{0}", EDID));
            return false;


        }

        /// <summary>
        /// Unlike the other loaders this looks up FormID plus EDID, with the FormID lower-cased as
        /// in CreateHash_Table; with both texts FULL and ExtraData are set, with one text FULL gets
        /// it, and with neither the row is left unmarked and false is returned without a log line.
        /// </summary>
        private bool FillData_Names(string FormID, string EDID, string DataType, string DATA, string Ext)
        {
            string key = string.Format("{0},{1}", FormID.ToLower(), EDID);
            DataRow dr = GetDataRow_FormIDandEDID(key);
            if (dr != null)
            {
                if (DATA != "" && Ext != "")
                {
                    dr["FULL"] = BethesdaTxtConvert.decode(DATA);
                    dr["ExtraData"] = BethesdaTxtConvert.decode(Ext);
                }
                else if (DATA == "" && Ext != "")
                {
                    dr["FULL"] = BethesdaTxtConvert.decode(Ext);
                }
                else if (DATA != "" && Ext == "")
                {
                    dr["FULL"] = BethesdaTxtConvert.decode(DATA);
                }
                else
                    return false;
                dr["Change"] = "true";
                return true;
            }
            else
            {
                // A miss is logged only when there was text to place.
                if (DATA != "" || Ext != "")
                {

                    if (EDID != "")
                    {
                        OutputLog(string.Format("(Names)Unknow EDID:{0} Type:{1}", EDID, DataType));
                    }
                    else
                    {
                        OutputLog(string.Format("(Names)Unknow FormID:{0} Type:{1}", FormID, DataType));
                    }
                }

            }
            return false;

        }

        /// <summary>
        /// プラグイン格納用DataSetにクエストの目標を格納
        /// </summary>
        private bool FillData_QOBJ(string EDID, string QOBJno, string DATA)
        {
            bool fill = false;

            // The key is EDID[QOBJn], e.g. "MQ01" and "10" give "MQ01[QOBJ10]"; only QUST rows are
            // filled.
            string key = string.Format("{0}[QOBJ{1}]", EDID, QOBJno);
            DataRow dr = GetDataRow_EDID(key);

            if (dr != null)
            {
                if (dr["Type"].ToString() == "QUST")
                {
                    if (DATA != "")
                        dr["FULL"] = BethesdaTxtConvert.decode(DATA);
                    else
                        dr["FULL"] = "<*empty*>";
                    dr["Change"] = "true";
                    fill = true;
                }
            }

            // Misses with empty text are not logged.
            if (!fill && DATA != "")
                OutputLog(string.Format("(QOBJ)Unknow EDID:{0} No:{1}", EDID, QOBJno));

            return fill;
        }

        /// <summary>
        /// プラグイン格納用DataSetにクエストのクエストステージを格納
        /// </summary>
        private bool FillData_QS(string EDID, string Index, string DATA)
        {
            bool fill = false;

            // The key is EDID[Index], e.g. "MQ01" and "20" give "MQ01[20]"; only QUST rows are
            // filled.
            string key = string.Format("{0}[{1}]", EDID, Index);
            DataRow dr = GetDataRow_EDID(key);

            if (dr != null)
            {
                if (dr["Type"].ToString() == "QUST")
                {
                    if (DATA != "")
                        dr["FULL"] = BethesdaTxtConvert.decode(DATA);
                    else
                        dr["FULL"] = "<*empty*>";
                    dr["Change"] = "true";
                    fill = true;

                }
            }

            if (!fill && DATA != "")
                OutputLog(string.Format("(QuestStage)Unknow EDID:{0} No:{1}", EDID, Index));

            return fill;
        }

        private bool FillData_Topic(string FormID, string EDID, string FormID2, string DATA)
        {
            bool fill = false;
            // The key is EDID[formid2-in-lower-case][Prompt]; when the second FormID is eight
            // dashes, the row keyed by the EDID alone (via CheckEDID) is used instead.
            string key = string.Format("{0}[{1}][Prompt]", EDID, FormID2.ToLower());
            DataRow dr;
            if (FormID2 == "--------")
            {
                key = string.Format("{0}", CheckEDID(FormID, EDID));
            }
            dr = GetDataRow_EDID(key);
            if (dr != null)
            {
                if (DATA != "")
                    dr["FULL"] = BethesdaTxtConvert.decode(DATA);
                else
                    dr["FULL"] = "<*empty*>";

                dr["Change"] = "true";
                fill = true;
            }
            else
                if (!fill && DATA != "" && DATA != EDID)
                    OutputLog(string.Format("(Topic)Unknow EDID:{0} FormID:{1}", EDID, FormID));


            return fill;




        }

        /// <summary>
        /// Places bn.cont into the row slot picked by bn.order and returns false when that slot
        /// does not exist.
        /// </summary>
        private bool FillData(BlockNdata bn)
        {
            // The first filter whose BlockNumber matches and whose order is at or below bn.order
            // shifts it, e.g. filter (3,5,1) turns order 6 of block 3 into 7; this changes the
            // passed BlockNdata.
            foreach (Filter f in Filters)
            {
                if (f.BlockNumber == bn.BlockNumber && bn.order >= f.order)
                {
                    bn.order += f.Incremental;
                    break;
                }
            }

            List<DataRow> DRs = new List<DataRow>();
            List<bool> CNs = new List<bool>();

            // Every row with exactly this FormID adds a FULL slot and, if its ExtraData is
            // non-empty, an ExtraData slot, in table order; e.g. rows A (ExtraData "x") and B
            // (empty) give [A.FULL, A.ExtraData, B.FULL], so order 2 picks B.FULL.
            foreach (DataRow dr in dt.Rows)
            {

                if (dr["FormID"].ToString() != bn.FormID) continue;
                DRs.Add(dr); CNs.Add(false);
                if (dr["ExtraData"].ToString() != "")
                {
                    DRs.Add(dr); CNs.Add(true);
                }
            }

            if (DRs.Count <= bn.order)
            {
                OutputLog(string.Format("Can not index : {0},{1}({2});{3}", bn.BlockNumber, bn.DecFormID, bn.FormID, bn.order));
                return false;
            }

            DataRow edr = DRs[bn.order];

            // A column is only written when the text differs from its Original* value, so an
            // unchanged text leaves the current edit in place.
            if (!CNs[bn.order])
            {
                if (edr["OriginalFull"].ToString() != bn.cont)
                    edr["FULL"] = bn.cont;
            }
            else
            {
                if (edr["OriginalExtraData"].ToString() != bn.cont)
                    edr["ExtraData"] = bn.cont;
            }
            return true;

        }
        /// <summary>
        /// Closes the log writer, then deletes Log.txt when OutputLog was never called, so a run
        /// with no misses leaves no log behind.
        /// </summary>
        private void DbEditForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            sw.Close();
            if (logcount == 0)
            {
                string txtfilepath = Path.Combine(Application.StartupPath, "Log.txt");
                if (File.Exists(txtfilepath))
                    File.Delete(txtfilepath);
            }
        }
    }
}
