namespace EvvaVia
{
    /// <summary>
    /// A row of the message list for a file-based message, with the header text the preview shows.
    /// </summary>
    public class clsMessageHeader
    {
        public int no;
        public string szATTSTAT;
        public string szFrom;
        public string szSubject;
        public string szDate;
        public string szTO;
        public string szCC;
    }
}
