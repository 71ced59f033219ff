/*
 * A background worker does the packing off the UI thread: the form's Shown event starts it, DoWork
 * runs the compressor, and each percentage the compressor raises goes through ReportProgress so
 * the bar is set on the UI thread. When the worker finishes, with or without an exception, the
 * completion handler runs on the UI thread, forwards any error and closes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LuaC;
using SevenZip;

namespace LuaBoard
{
    /// <summary>
    /// Packs a folder into a 7z archive at the compression level chosen in the options, showing
    /// its progress; it closes when done. An error is logged in the main form.
    /// </summary>
    public class ProgressForm : Form
    {
        /// <summary>The option list's levels, in its order.</summary>
        private static readonly CompressionLevel[] Levels = { CompressionLevel.Fast, CompressionLevel.High, CompressionLevel.Low,
                                                               CompressionLevel.None, CompressionLevel.Normal, CompressionLevel.Ultra };

        private ProgressBar progressBar = new ProgressBar();
        private BackgroundWorker worker = new BackgroundWorker();
        private string folder;
        private string archive;

        public ProgressForm(string folder, string archive)
        {
            this.folder = folder;
            this.archive = archive;
            Text = Language.CommLanguageData.data.GetString("Compression") + " " + System.IO.Path.GetFileName(archive);
            ClientSize = new System.Drawing.Size(300, 40);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            progressBar.SetBounds(10, 10, 280, 20);
            Controls.Add(progressBar);

            worker.WorkerReportsProgress = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            // The work starts only once the dialog is on screen.
            Shown += delegate { worker.RunWorkerAsync(); };
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            SevenZipCompressor compressor = new SevenZipCompressor();
            // Common.CompressionLevel indexes the option list, not the enum: index 1 picks High,
            // which SevenZipCompressor passes to 7z as -mx=7. An index outside 0 to 5 throws here
            // and arrives as e.Error.
            compressor.CompressionLevel = Levels[Common.CompressionLevel];
            // This handler runs on the worker thread; ReportProgress hands the percentage to the
            // UI thread.
            compressor.Compressing += delegate(object s, ProgressEventArgs p) { worker.ReportProgress(p.PercentDone); };
            compressor.CompressDirectory(folder, archive);
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The error goes to the main form's log, and the form closes in both cases.
            if (e.Error != null)
                Archiver.C7Z.MainForm.lua_LuaMsgEvent(this, new LuaClassMsgEventArgs(e.Error.Message, LuaClassEventType.log_error));
            Close();
        }
    }
}
