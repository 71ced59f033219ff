using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LuaBoard
{
    /// <summary>
    /// LuaBoard's own settings, kept in LuaBoard.ini in the system folder as "name=value" lines,
    /// and the path helpers the form uses.
    /// </summary>
    public static class Common
    {
        public static string AppLocPath = "";
        public static bool AppLocEnable = false;

        public static string LuaBoardTitle = "";
        /// <summary>Index into the option list Fast, High, Low, None, Normal, Ultra.</summary>
        public static int CompressionLevel = 4;
        public static bool ShowDebugMsg = false;

        private static string SettingFile;

        public static void setup(string systemPath)
        {
            SettingFile = Path.Combine(systemPath, "LuaBoard.ini");
            if (!File.Exists(SettingFile))
                return;
            foreach (string line in File.ReadAllLines(SettingFile, Encoding.UTF8))
            {
                int eq = line.IndexOf('=');
                if (eq < 0)
                    continue;
                string value = line.Substring(eq + 1);
                switch (line.Substring(0, eq))
                {
                    case ("Title"):
                        LuaBoardTitle = value;
                        break;
                    case ("CompressionLevel"):
                        CompressionLevel = int.Parse(value);
                        break;
                    case ("ShowDebugMsg"):
                        ShowDebugMsg = bool.Parse(value);
                        break;
                }
            }
        }

        private static void Save()
        {
            File.WriteAllText(SettingFile, string.Format("Title={0}\nCompressionLevel={1}\nShowDebugMsg={2}\n",
                                                         LuaBoardTitle, CompressionLevel, ShowDebugMsg), Encoding.UTF8);
        }

        public static void SetTitle(string title)
        {
            LuaBoardTitle = title;
            Save();
        }

        public static void SetCompressionLevel(int level)
        {
            CompressionLevel = level;
            Save();
        }

        public static void SetShowDebugMessage(bool show)
        {
            ShowDebugMsg = show;
            Save();
        }

        /// <summary>
        /// The folder names of a tree path, split at the TreeView's default separator "\".
        /// </summary>
        public static List<string> PathList(string fullPath)
        {
            return new List<string>(fullPath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// path relative to the folder basePath, e.g. "/a/b/" and "/a/c/d.exe" give "../c/d.exe"; a
        /// path that has no relative form (another drive) comes back whole.
        /// </summary>
        public static string GetRelativePath(string basePath, string path)
        {
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            Uri relative = new Uri(Path.GetFullPath(basePath)).MakeRelativeUri(new Uri(Path.GetFullPath(path)));
            if (relative.IsAbsoluteUri)
                return path;
            return Uri.UnescapeDataString(relative.ToString()).Replace('/', Path.DirectorySeparatorChar);
        }
    }
}
