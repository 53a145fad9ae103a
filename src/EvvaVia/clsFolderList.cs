using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Welbelix;

namespace EvvaVia
{
    /// <summary>
    /// One folder of the tree: its node and the messages and header rows loaded for it.
    /// </summary>
    public class clsFolderList
    {
        public TreeNode TreeNode;
        public string type;
        public FolderInfo folderInfo;
        public List<MapiMessage> MessageList;
        public List<ExMailHeaderClass> MessageHeaderList;
        public List<Mime> MBOXMessageList;
        public List<clsMessageHeader> MBOXMessageHeaderList;
    }
}
