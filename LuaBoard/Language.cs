using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Language
{
    /// <summary>
    /// Translations for the system's code page, read from "&lt;CP_Name&gt;.ini": a section
    /// "[&lt;CP_Name&gt;]" of lines "text=translation".
    /// </summary>
    public class LanguageData
    {
        public string CP_Name = Encoding.Default.WebName;

        private Dictionary<string, string> strings = new Dictionary<string, string>();

        public void LoadINI(string dir)
        {
            // Clearing first means a missing file leaves no old entries, so every text then comes
            // back untranslated.
            strings.Clear();
            string path = Path.Combine(dir, CP_Name + ".ini");
            if (!File.Exists(path))
                return;
            bool inSection = false;
            foreach (string line in File.ReadAllLines(path))
            {
                // Any line starting with "[" switches sections, and only lines under the exact
                // "[CP_Name]" header count.
                if (line.StartsWith("["))
                {
                    inSection = line.Trim() == "[" + CP_Name + "]";
                    continue;
                }
                int eq = line.IndexOf('=');
                // The split is at the first '=', so a translation may hold '='. An empty key or a
                // line without '=' is skipped, and a later duplicate key overwrites an earlier
                // one.
                if (inSection && eq > 0)
                    strings[line.Substring(0, eq)] = line.Substring(eq + 1);
            }
        }

        public string GetString(string text)
        {
            string translation;
            if (text != null && strings.TryGetValue(text, out translation))
                return translation;
            // Null and unknown texts come back unchanged.
            return text;
        }
    }

    public static class CommLanguageData
    {
        public static LanguageData data = new LanguageData();
    }
}
