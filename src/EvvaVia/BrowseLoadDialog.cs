/*
 * A modal folder picker whose outcome is read from its properties after it closes. The caller
 * checks CancelProcess first and, when it is false, reads the folder path, the source type and the
 * preview folder. Browse seeds the system folder dialog with the typed path. OK validates the path
 * and fills the outputs before closing. Cancel, Esc or closing the window leaves CancelProcess
 * true.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace EvvaVia
{
    /// <summary>
    /// Asks for the folder of .msg files to open. OK closes it only with a folder that exists; the
    /// caller then reads the folder, the source type and the folder for preview files.
    /// </summary>
    public class BrowseLoadDialog : Form
    {
        public Product pd;

        private Label lblFolder;
        private TextBox txtFolderPath;
        private Button btnBrowse;
        private Button btnOk;
        private Button btnCancel;

        /// <summary>
        /// Starts true, so any way of closing except a successful OK reports a cancel.
        /// </summary>
        public bool CancelProcess { get; private set; } = true;
        public string MSGFolderPath { get; private set; }
        public string FileRecoveryType { get; private set; } = "MSG";
        public string EDBTempPath { get; private set; }

        public BrowseLoadDialog()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = txtFolderPath.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtFolderPath.Text = dialog.SelectedPath;
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string path = txtFolderPath.Text.Trim();
            // The path was trimmed first, so a path of only spaces is rejected here.
            if (path == "")
            {
                MessageBox.Show(this, "Please choose the folder of .msg files.", pd?.pd_title);
                return;
            }
            // Only existence is checked; the folder's contents are not looked at here.
            if (!Directory.Exists(path))
            {
                MessageBox.Show(this, "The folder does not exist: " + path, pd?.pd_title);
                return;
            }
            MSGFolderPath = path;
            FileRecoveryType = "MSG";
            // The main window appends file names to this folder, so it ends with the separator.
            EDBTempPath = Path.Combine(Path.GetTempPath(), "EvvaVia-preview") + Path.DirectorySeparatorChar;
            // CreateDirectory does nothing when the folder already exists, so reopening the dialog
            // reuses the same preview folder.
            Directory.CreateDirectory(EDBTempPath);
            CancelProcess = false;
            // DialogResult is not set, so the outcome is carried only by CancelProcess and the
            // path properties.
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CancelProcess = true;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblFolder = new Label();
            this.txtFolderPath = new TextBox();
            this.btnBrowse = new Button();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new Point(12, 15);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Text = "Folder of .msg files";
            this.txtFolderPath.Location = new Point(12, 35);
            this.txtFolderPath.Name = "txtFolderPath";
            this.txtFolderPath.Size = new Size(380, 20);
            this.txtFolderPath.TabIndex = 0;
            this.btnBrowse.Location = new Point(400, 33);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(85, 24);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.btnOk.Location = new Point(310, 75);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(85, 28);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(400, 75);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(500, 115);
            this.Controls.Add(this.lblFolder);
            this.Controls.Add(this.txtFolderPath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BrowseLoadDialog";
            this.Text = "Open";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
