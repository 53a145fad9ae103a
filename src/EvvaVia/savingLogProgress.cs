namespace EvvaVia
{
    /// <summary>
    /// A row of an export dialog's log: one per exported folder.
    /// </summary>
    public class savingLogProgress
    {
        public string mailbox_name { get; set; }
        public string folder_path { get; set; }
        public int loaded_message_count { get; set; }
        public int saved_message_count { get; set; }
    }
}
