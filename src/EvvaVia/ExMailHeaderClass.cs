namespace EvvaVia
{
    /// <summary>
    /// A row of the message list for a message read from a storage file.
    /// </summary>
    public class ExMailHeaderClass
    {
        public int szNo;
        public string szATTSTAT;
        public string szFrom;
        public string szSubject;
        public string szDate;
        public string szTYPE;
    }
}
