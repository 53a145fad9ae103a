namespace EvvaVia
{
    // The main window keeps lists of these for mailbox sources; no job of this program fills them.
    public class ExMailBoxFolderTreeClass
    {
    }

    public class ExMailBoxDetailsClass
    {
    }

    public class ExMailBoxTableList
    {
    }

    public class ExMailBoxTableColumnList
    {
    }
}
