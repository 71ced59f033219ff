// Stand-in for the Windows shell's COM library (Interop.Shell32), which no package registry
// serves and no COM here provides: what LuaBoard calls to read a shortcut (.lnk). The file is
// read by this code, following the published shell link layout (MS-SHLLINK): the header, the
// target ID list, the link info with the local base path, and the string data.
using System;
using System.IO;
using System.Text;

namespace Shell32
{
    public class ShellClass
    {
        public Folder NameSpace(object folder)
        {
            return new Folder(folder.ToString());
        }
    }

    public class Folder
    {
        private string path;

        internal Folder(string path)
        {
            this.path = path;
        }

        /// <summary>The item of that name in this folder; null when there is no such file.</summary>
        public FolderItem ParseName(string name)
        {
            string file = Path.Combine(path, name);
            if (!File.Exists(file))
                return null;
            return new FolderItem(file);
        }
    }

    public class FolderItem
    {
        private string path;

        internal FolderItem(string path)
        {
            this.path = path;
        }

        public object GetLink
        {
            get { return new ShellLinkObject(path); }
        }
    }

    public class ShellLinkObject
    {
        private const int HasLinkTargetIDList = 0x1;
        private const int HasLinkInfo = 0x2;
        private const int HasName = 0x4;
        private const int HasRelativePath = 0x8;
        private const int HasWorkingDir = 0x10;
        private const int HasArguments = 0x20;
        private const int HasIconLocation = 0x40;
        private const int IsUnicode = 0x80;

        private string iconLocation = "";
        private int iconIndex;

        public string Path { get; set; }
        public string WorkingDirectory { get; set; }
        public string Arguments { get; set; }

        internal ShellLinkObject(string file)
        {
            Path = "";
            WorkingDirectory = "";
            Arguments = "";

            byte[] data = File.ReadAllBytes(file);
            if (data.Length < 0x4C || BitConverter.ToInt32(data, 0) != 0x4C)
                throw new InvalidDataException(string.Format("{0} is not a shell link.", file));
            int flags = BitConverter.ToInt32(data, 20);
            iconIndex = BitConverter.ToInt32(data, 56);
            int pos = 0x4C;

            if ((flags & HasLinkTargetIDList) != 0)
                pos += 2 + BitConverter.ToUInt16(data, pos);

            if ((flags & HasLinkInfo) != 0)
            {
                Path = ReadLinkInfoPath(data, pos);
                pos += BitConverter.ToInt32(data, pos);
            }

            bool unicode = (flags & IsUnicode) != 0;
            foreach (int flag in new int[] { HasName, HasRelativePath, HasWorkingDir, HasArguments, HasIconLocation })
            {
                if ((flags & flag) == 0)
                    continue;
                int count = BitConverter.ToUInt16(data, pos);
                int size = unicode ? count * 2 : count;
                string value = (unicode ? Encoding.Unicode : Encoding.Default).GetString(data, pos + 2, size);
                pos += 2 + size;
                if (flag == HasWorkingDir)
                    WorkingDirectory = value;
                else if (flag == HasArguments)
                    Arguments = value;
                else if (flag == HasIconLocation)
                    iconLocation = value;
            }
        }

        /// <summary>
        /// The local base path and the common path suffix of the link info, each a NUL-ended
        /// string; the Unicode ones are used when the link info header has them.
        /// </summary>
        private static string ReadLinkInfoPath(byte[] data, int start)
        {
            int headerSize = BitConverter.ToInt32(data, start + 4);
            int linkInfoFlags = BitConverter.ToInt32(data, start + 8);
            if ((linkInfoFlags & 0x1) == 0)
                return "";
            if (headerSize >= 0x24)
            {
                return ReadString(data, start + BitConverter.ToInt32(data, start + 28), true)
                    + ReadString(data, start + BitConverter.ToInt32(data, start + 32), true);
            }
            return ReadString(data, start + BitConverter.ToInt32(data, start + 16), false)
                + ReadString(data, start + BitConverter.ToInt32(data, start + 24), false);
        }

        private static string ReadString(byte[] data, int pos, bool unicode)
        {
            int end = pos;
            if (unicode)
            {
                while (data[end] != 0 || data[end + 1] != 0)
                    end += 2;
                return Encoding.Unicode.GetString(data, pos, end - pos);
            }
            while (data[end] != 0)
                end++;
            return Encoding.Default.GetString(data, pos, end - pos);
        }

        /// <summary>The icon's file (empty when the link names none) and, returned, its index.</summary>
        public int GetIconLocation(out string pbs)
        {
            pbs = iconLocation;
            return iconIndex;
        }
    }
}
