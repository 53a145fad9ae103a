namespace EvvaVia
{
    /// <summary>
    /// The licence facts read from the stored licence XML; empty while the program runs as a trial.
    /// </summary>
    public class Lisense
    {
        public string Product;
        public string Plan;
        public string email_id;
        public string machine_id;
        public string serial_no;
        public string start_date;
        public string expire_date;
        public string STATUS;
        public string pd_type;
        public string fileSupportEDB;
        public string fileSupportOST;
        public string fileSupportPST;
        public string fileSupportNSF;
        public string fileSupportMBOX;
        public string fileSupportEML;
        public string fileSupportMSG;
        public string signature;
    }
}
