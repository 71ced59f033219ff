namespace EggTranslatorDatabaseEdit
{
    /// <summary>
    /// One translated text of a block: the order-th text slot of the rows with FormID.
    /// </summary>
    public class BlockNdata
    {
        public uint BlockNumber;
        public int order;
        public string FormID;
        public string DecFormID;
        public string cont;
    }
}
