// Stand-in for the SevenZipSharp library over 7z.dll, which no package registry serves for this
// machine: the same names, doing the work through Debian's 7z command (package p7zip-full).
using System;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

namespace SevenZip
{
    public enum CompressionLevel
    {
        None,
        Fast,
        Low,
        Normal,
        High,
        Ultra
    }

    public class ProgressEventArgs : EventArgs
    {
        private byte percentDone;

        public ProgressEventArgs(byte percentDone)
        {
            this.percentDone = percentDone;
        }

        public byte PercentDone
        {
            get { return percentDone; }
        }
    }

    public class SevenZipException : Exception
    {
        public SevenZipException(string message) : base(message)
        {
        }
    }

    public abstract class SevenZipBase
    {
        private static string libraryPath = "";

        /// <summary>
        /// The path of 7z.dll. Kept for the callers; the 7z command does the work here.
        /// </summary>
        public static void SetLibraryPath(string libraryPath)
        {
            SevenZipBase.libraryPath = libraryPath;
        }

        /// <summary>
        /// Runs 7z with the given arguments in workingDirectory, reporting each percentage it
        /// prints; a non-zero exit throws with what 7z wrote to its error stream.
        /// </summary>
        internal static void Run7z(string arguments, string workingDirectory, EventHandler<ProgressEventArgs> progress, object sender)
        {
            ProcessStartInfo psi = new ProcessStartInfo("7z", "-bsp1 -bso0 " + arguments);
            psi.WorkingDirectory = workingDirectory;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.CreateNoWindow = true;

            StringBuilder errors = new StringBuilder();
            Process p = Process.Start(psi);
            p.ErrorDataReceived += delegate(object s, DataReceivedEventArgs e) { if (e.Data != null) errors.AppendLine(e.Data); };
            p.BeginErrorReadLine();

            StringBuilder word = new StringBuilder();
            int c;
            while ((c = p.StandardOutput.Read()) >= 0)
            {
                if (c == '%' && progress != null)
                {
                    Match m = Regex.Match(word.ToString(), @"(\d+)\s*$");
                    if (m.Success)
                        progress(sender, new ProgressEventArgs((byte)Math.Min(100, int.Parse(m.Groups[1].Value))));
                    word.Length = 0;
                }
                else if (c == '\b')
                    word.Length = 0;
                else
                    word.Append((char)c);
            }
            p.WaitForExit();
            if (p.ExitCode != 0)
                throw new SevenZipException(errors.ToString().Trim());
        }

        internal static string Quote(string path)
        {
            return "\"" + path + "\"";
        }
    }

    public class SevenZipCompressor : SevenZipBase
    {
        private static readonly int[] Levels = { 0, 1, 3, 5, 7, 9 };

        public CompressionLevel CompressionLevel { get; set; } = CompressionLevel.Normal;

        public event EventHandler<ProgressEventArgs> Compressing;

        /// <summary>
        /// Packs what the directory holds, with paths relative to it, into a 7z archive.
        /// </summary>
        public void CompressDirectory(string directory, string archiveName)
        {
            string args = string.Format("a -t7z -mx={0} -y {1} *", Levels[(int)CompressionLevel], Quote(System.IO.Path.GetFullPath(archiveName)));
            Run7z(args, directory, Compressing, this);
        }
    }

    public class SevenZipExtractor : SevenZipBase
    {
        private string archiveFullName;

        public SevenZipExtractor(string archiveFullName)
        {
            this.archiveFullName = archiveFullName;
        }

        public void ExtractArchive(string directory)
        {
            string args = string.Format("x -y -o{0} {1}", Quote(directory), Quote(archiveFullName));
            Run7z(args, Environment.CurrentDirectory, null, this);
        }
    }
}
