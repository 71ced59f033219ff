using System.IO;

namespace CRC32
{
    /// <summary>The IEEE CRC-32 of a file's bytes.</summary>
    public class CRC_File
    {
        private static uint[] table;

        public uint CRC32CheckSum;
        public string CRC32CheckSumHex;

        public CRC_File(string path)
        {
            // The table is built once, on first use, and shared by every instance.
            if (table == null)
            {
                table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                        c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
            }

            uint crc = 0xFFFFFFFF;
            using (FileStream fs = File.OpenRead(path))
            {
                byte[] buffer = new byte[65536];
                int read;
                while ((read = fs.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < read; i++)
                        crc = table[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
                }
            }
            // Starting at all ones and inverting at the end gives the standard value: "123456789"
            // yields CBF43926, and an empty file yields 00000000.
            CRC32CheckSum = crc ^ 0xFFFFFFFF;
            // This is always eight upper-case digits, padded with zeros, e.g. 0x1A2B becomes
            // "00001A2B".
            CRC32CheckSumHex = CRC32CheckSum.ToString("X8");
        }
    }
}
