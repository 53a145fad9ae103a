using System;
using System.Windows.Forms;

namespace EvvaVia
{
    /// <summary>
    /// Asks for the folder of .msg files to open.
    /// </summary>
    public class BrowseLoadDialog : Form
    {
        public Product pd;

        public bool CancelProcess { get; private set; } = true;
        public string MSGFolderPath { get; private set; }
        public string FileRecoveryType { get; private set; } = "MSG";
        public string EDBTempPath { get; private set; }

        public BrowseLoadDialog()
        {
            throw new NotSupportedException("Issue B: open a folder of .msg files.");
        }
    }
}
