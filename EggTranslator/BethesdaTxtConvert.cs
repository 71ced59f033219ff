namespace EggTranslatorDatabaseEdit
{
    public static class BethesdaTxtConvert
    {
        /// <summary>
        /// Turns one exported text value back into plain text. A value wrapped in double quotes
        /// loses the outer pair, and each doubled quote inside it becomes one; e.g. "a ""b""" gives
        /// a "b". Any other value comes back unchanged.
        /// </summary>
        public static string decode(string text)
        {
            if (text.Length >= 2 && text.StartsWith("\"") && text.EndsWith("\""))
            {
                return text.Substring(1, text.Length - 2).Replace("\"\"", "\"");
            }
            return text;
        }
    }
}
