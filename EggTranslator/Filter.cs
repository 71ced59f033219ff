namespace EggTranslatorDatabaseEdit
{
    /// <summary>
    /// One line of Filter.txt: orders at or above order in block BlockNumber move by Incremental.
    /// </summary>
    public class Filter
    {
        public uint BlockNumber;
        public int order;
        public int Incremental;
    }
}
