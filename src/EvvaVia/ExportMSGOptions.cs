/*
 * Converts the checked folders of a directory tree of .msg files into a new personal storage file,
 * or into per-message .eml, .vcf or .ics files under a chosen output folder; the "ICS" action also
 * writes one combined text file per folder. The user picks an output folder through
 * btnSelectPath_Click and an action through the combo box, whose handler maps the visible text to
 * an exportAction code. btnOk_Click checks the folder and starts LoadData on a BackgroundWorker.
 * LoadData reaches every control through Invoke and, before each file, polls closeClick, which the
 * cancel and closing handlers set. For storage output, CreatePST must run before AddFolder and
 * initFolder, because both walk pst.RootFolder and the message loop adds into the PSTfolder that
 * initFolder leaves behind. The other methods are standalone text helpers: building a MIME file
 * from address lines, copying MIME headers onto a MAPI message, and turning HTML into text.
 */
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using Welbelix;
using System.Text.RegularExpressions;
using System.Data;

namespace EvvaVia
{
    /// <summary>
    /// Dialog that converts the ticked folders of saved .msg files into one storage file,
    /// per-message .eml/.vcf/.ics files, or one combined text file per folder, chosen by
    /// exportAction.
    /// </summary>
    public class ExportMSGOptions : Form
    {
        /// <summary>
        /// Action code that LoadData compares by exact string to pick which export branches run.
        /// The constructor sets "MSG", and selectAction_SelectedIndexChanged overwrites it whenever
        /// the combo box selection changes.
        /// </summary>
        private string exportAction;
        /// <summary>
        /// Output root chosen in the folder dialog. btnOk_Click refuses to start while it is null
        /// or empty, and every output path, including the storage file from getPSTPath, is built by
        /// appending to it.
        /// </summary>
        private string SelectedPath;
        private Mime mime;
        /// <summary>
        /// Read by the cancel and closing handlers inside a try whose catch swallows any exception,
        /// so neither handler fails because of it.
        /// </summary>
        private Thread activeThread;
        private ThreadStart exportThread;
        private PersonalStorage sourcePst;
        /// <summary>
        /// Store opened or created by CreatePST. AddFolder and initFolder walk its folder tree from
        /// RootFolder, the MSG branch adds messages into it through PSTfolder, and ReleaseStore
        /// disposes it.
        /// </summary>
        private PersonalStorage pst;
        /// <summary>
        /// Target folder left by initFolder; in the MSG branch every message of the current source
        /// folder goes into it through AddMessage.
        /// </summary>
        private FolderInfo PSTfolder;
        /// <summary>
        /// Set to an empty string by the constructor and passed to getPSTPath, whose result does
        /// not depend on that argument.
        /// </summary>
        private string PSTStoreName;
        private int folderIndex;
        private string sourcePath;
        private string destinationPath;
        /// <summary>
        /// Stop flag. btnOk_Click resets it to 0 before starting, the cancel and closing handlers
        /// set it to 1, and each file loop in LoadData checks it before every file and returns
        /// after releasing the store.
        /// </summary>
        private int closeClick;
        private int exportCount;
        private string exportType;
        private StreamWriter logWriter;
        /// <summary>
        /// Recreated empty at the start of every LoadData run.
        /// </summary>
        private List<savingLogProgress> LogProgress;
        /// <summary>
        /// Progress row of the folder being exported. The Invoke delegates read this field rather
        /// than a local copy, so they refresh whatever row is current. LoadData blocks on each
        /// Invoke, so the field does not change while a delegate runs.
        /// </summary>
        private savingLogProgress item;

        /// <summary>
        /// Container for designer components; Dispose releases it when the form is disposed.
        /// </summary>
        private IContainer components;
        private TextBox txtSelectedPath;
        private GroupBox groupBox1;
        private LinkLabel linkLabel1;
        private Button btnSelectPath;
        private Button btnOk;
        private Button btnCancel;
        private ProgressBar progressBarPst;
        private Label lblProgress;
        private FolderBrowserDialog folderBrowserDialog1;
        private ComboBox selectAction;
        private Label label1;
        private Label label2;
        /// <summary>
        /// Progress list with one row per checked folder; rows are added and refreshed from the
        /// worker thread through Invoke.
        /// </summary>
        private FastObjectListView listLog;
        private OLVColumn olvColumn1;
        private OLVColumn olvColumn2;
        private OLVColumn olvColumn3;
        private Label label3;

        public Product LicenseProduct { get; set; }

        public TreeView treeView { get; set; }

        /// <summary>
        /// Licence mode string. Any value other than "Full" shows the trial notice in btnOk_Click
        /// and makes each file loop in LoadData stop after 30 .msg files per folder.
        /// </summary>
        public string SoftwareAs { get; set; }

        /// <summary>
        /// Written into each progress row as the mailbox name, used by getPSTPath as the storage
        /// file name, and passed to CreatePST as the display name given to the store.
        /// </summary>
        public string DestinationStoreName { get; set; }

        public string SourceFolderPath { get; set; }

        /// <summary>
        /// Folder entries whose TreeNode checked state selects what is exported. The first entry's
        /// TreeNode.FullPath serves as the root prefix removed from every folder path when output
        /// paths are built.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }

        /// <summary>
        /// The "ICS" per-folder text branch declares a local variable of the same name, which hides
        /// this property there, so that branch neither reads nor writes it.
        /// </summary>
        public string tempPath { get; set; }

        /// <summary>
        /// Sets the default action before the Load handler selects the first combo entry, and gives
        /// the store name an empty value.
        /// </summary>
        public ExportMSGOptions()
        {
            this.InitializeComponent();
            this.exportAction = "MSG";
            this.PSTStoreName = "";
        }

        /// <summary>
        /// Sets the EML action directly, without going through the combo box mapping.
        /// </summary>
        private void PstToMsgOption_Click(object sender, System.EventArgs e)
        {
            this.exportAction = "EML";
        }

        /// <summary>
        /// One button both starts the export and closes the dialog. While its text is "OK" and an
        /// action is set, a click starts the worker. LoadData renames the button "Close" on
        /// completion, and the next click then falls into the else branch and closes the form.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Clears a stop flag left by an earlier cancel, so the loops of the new run do not
                // return at their first file.
                this.closeClick = 0;
                if (this.exportAction != "" && this.btnOk.Text == "OK")
                {
                    // Every action writes below SelectedPath, so the export cannot start until
                    // btnSelectPath_Click has set it.
                    if (string.IsNullOrEmpty(this.SelectedPath))
                    {
                        MessageBox.Show("Please select the output folder.");
                        return;
                    }
                    // Only a notice. The limits it describes are applied inside LoadData, which
                    // breaks each folder loop at the 31st .msg file when SoftwareAs is not "Full".
                    if (this.SoftwareAs != "Full")
                    {
                        MessageBox.Show("Trial version has following limitations" + Environment.NewLine + " -Only few messages will be saved." + Environment.NewLine + " -Some folders will not be processed." + Environment.NewLine + Environment.NewLine + "Please download the full version from www.bravavel.org");
                    }
                    try
                    {
                        // The export runs on a BackgroundWorker thread so the dialog keeps
                        // processing window messages, which is why LoadData reaches every control
                        // through Invoke. The worker is not kept in a field; completion shows only
                        // through LoadData's own UI updates.
                        System.ComponentModel.BackgroundWorker loaddata = new BackgroundWorker();
                        loaddata.DoWork += LoadData;
                        loaddata.RunWorkerAsync();
                    }
                    catch (Exception)
                    {
                    }   
                }
                else
                {
                    // Reached when the button reads "Close" after a finished run, or when
                    // exportAction is empty.
                    this.Close();
                }
            }
            catch (Exception err)
            {
                // Shows exceptions thrown while starting. Exceptions inside LoadData surface
                // through its own catch instead, because they happen on the worker thread.
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Worker-thread body of the export. Each branch below runs only when exportAction holds
        /// its exact value, so an action with no matching branch writes nothing and still reports
        /// completion. An exception escaping a branch skips the completion message: the store is
        /// released and the error shown. Cancelling or closing the dialog stops the export at the
        /// next message and releases the store.
        /// </summary>
        public void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // The outer try covers all branches, so an exception anywhere outside the per-folder
            // and per-message catches ends the whole run at the catch below.
            try
            {
                // Make Progress TextBox to Invoked Thread.

                if (this.btnOk.InvokeRequired)
                {
                    // OK is disabled while the worker runs so a second click cannot start another
                    // worker. It is re-enabled at completion or in the catch below, but not when a
                    // stop request makes a loop return early.
                    this.btnOk.Invoke(new MethodInvoker(delegate
                    {
                        this.btnOk.Enabled = false;   
                    }));
                }
                else
                {
                    this.btnOk.Enabled = false;
                }
                this.LogProgress = new List<savingLogProgress>();

                // Storage branch. The store is created before the folder loop because AddFolder
                // and initFolder walk pst.RootFolder, and every message goes into the folder that
                // initFolder leaves in PSTfolder.
                if (this.exportAction == "MSG")
                {
                    // getPSTPath returns <SelectedPath>\<DestinationStoreName>.pst, or a
                    // time-stamped name when that file exists, so CreatePST normally creates a
                    // fresh file rather than opening one.
                    this.CreatePST(this.getPSTPath(this.PSTStoreName), this.DestinationStoreName);
                    foreach (clsFolderList folder in this.FolderList)
                    {
                        // Only checked nodes are exported; unchecked entries are skipped without a
                        // progress row.
                        if (folder.TreeNode.Checked)
                        {

                            // A new row per checked folder, starting at zero counts; the loop
                            // below raises both counts as messages are handled.
                            item = new savingLogProgress();
                            item.mailbox_name = this.DestinationStoreName;
                            item.folder_path = folder.TreeNode.FullPath;
                            item.loaded_message_count = 0;
                            item.saved_message_count = 0;

                            // Make Progress TextBox to Invoked Thread.
                            if (this.progressBarPst.InvokeRequired)
                            {
                                // The worker thread cannot touch the list directly, so the row is
                                // added on the UI thread. Invoke blocks until that is done, so the
                                // row exists before any RefreshObject call for it.
                                this.progressBarPst.Invoke(new MethodInvoker(delegate
                                {
                                    if (item != null)
                                    {
                                        this.listLog.AddObject(item);
                                        this.listLog.RefreshObject(item);
                                        this.listLog.EnsureVisible(this.listLog.GetItemCount() - 1); // scroll to the last progress line
                                    }
                                }));
                            }
                            else
                            {
                                if (item != null)
                                {
                                    this.listLog.AddObject(item);
                                    this.listLog.RefreshObject(item);
                                    this.listLog.EnsureVisible(this.listLog.GetItemCount() - 1); // scroll to the last progress line
                                }
                            }

                            // The first FolderList entry's path is the prefix removed from each
                            // folder path. Example: a first entry C:\Mail and a checked folder
                            // C:\Mail\Inbox\Old give exportFolder \Inbox\Old, and the first entry
                            // itself gives an empty string. Replace removes every occurrence, not
                            // only the leading one.
                            string SelectedFolderPath = FolderList[0].TreeNode.FullPath;
                            string exportFolder = folder.TreeNode.FullPath.Replace(SelectedFolderPath, "");
                            // AddFolder creates any missing levels of that path in the store;
                            // initFolder then walks the same path again and leaves its last folder
                            // in PSTfolder. AddFolder's return value is not used.
                            AddFolder(exportFolder, "");
                            initFolder(exportFolder);


                            // Create a list of Enteries in the folder.
                            try
                            {
                                // The source folder is the node's FullPath itself, so the tree's
                                // path text has to be a real directory path for files to be found.
                                // Otherwise the catch below skips the folder.
                                DirectoryInfo dir = new DirectoryInfo(folder.TreeNode.FullPath);

                                // An empty folder gets a row with zero counts; in this branch its
                                // storage folder was already created above.
                                if (dir.GetFiles().Count() > 0)
                                {
                                    if (this.lblProgress.InvokeRequired)
                                    {
                                        this.lblProgress.Invoke(new MethodInvoker(delegate
                                        {
                                            // Maximum counts every file, but Value only rises for
                                            // .msg files, so when other files are present the bar
                                            // stops short of full. Each GetFiles call lists the
                                            // directory again.
                                            this.progressBarPst.Maximum = dir.GetFiles().Count();
                                            this.lblProgress.Text = "Exporting from folder :" + folder.TreeNode.FullPath;
                                        }));
                                    }
                                    else
                                    {
                                        this.progressBarPst.Maximum = dir.GetFiles().Count();
                                        this.lblProgress.Text = "Exporting from folder :" + folder.TreeNode.FullPath;
                                    }
                                    if (dir.GetFiles().Count() > 0)
                                    {
                                        int count = 0;


                                        foreach (var file in dir.GetFiles())
                                        {
                                            // Checked before every file. Returning here also skips
                                            // the completion message and the re-enabling of OK at
                                            // the end of LoadData.
                                            if (this.closeClick == 1)
                                            {
                                                ReleaseStore();
                                                return;
                                            }
                                            string strExtension = file.Extension;

                                            // The comparison is exact and case-sensitive, so a
                                            // file ending in ".MSG" is neither counted nor
                                            // exported.
                                            if (strExtension == ".msg")
                                            {
                                                // count rises before the trial check, so a trial run
                                                // handles files 1 to 30 and breaks when it reaches
                                                // the 31st .msg file; with "Full" the loop never
                                                // breaks.
                                                count++;

                                                if (this.SoftwareAs != "Full")
                                                {

                                                    if (count > 30)
                                                    {
                                                        break;
                                                    }
                                                }

                                                // A message that fails to load or add is skipped
                                                // silently, but count has already risen, so the
                                                // progress numbers include it.
                                                try
                                                {
                                                    Aspose.Email.Mapi.MapiMessage message = Aspose.Email.Mapi.MapiMessage.FromFile(file.FullName);

                                                    string subject = message.Subject;

                                                    // Added into the folder that initFolder resolved for
                                                    // this source folder.
                                                    PSTfolder.AddMessage(message);

                                                    // Both counters receive the same running count, so
                                                    // the loaded and saved columns always match.
                                                    item.loaded_message_count = count;
                                                    item.saved_message_count = count;

                                                    // Make Progress TextBox to Invoked Thread.
                                                    if (this.progressBarPst.InvokeRequired)
                                                    {
                                                        this.progressBarPst.Invoke(new MethodInvoker(delegate
                                                        {
                                                            if (item != null)
                                                            {
                                                                this.listLog.RefreshObject(item);
                                                            }
                                                        }));
                                                    }
                                                    else
                                                    {
                                                        if (item != null)
                                                        {
                                                            this.listLog.RefreshObject(item);
                                                        }
                                                    }

                                                    // Make Progress TextBox to Invoked Thread.
                                                    if (this.lblProgress.InvokeRequired)
                                                    {
                                                        this.lblProgress.Invoke(new MethodInvoker(delegate
                                                        {
                                                            // The progress bar Value is set only in this Invoke
                                                            // branch; the direct branch below updates only the
                                                            // label. The label shows the running count, a colon
                                                            // and the subject, e.g. "3:Weekly report".
                                                            this.progressBarPst.Value = count;
                                                            this.lblProgress.Text = count + ":" + subject;

                                                        }));
                                                    }
                                                    else
                                                    {
                                                        this.lblProgress.Text = count + ":" + subject;
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }

                                        }


                                    }
                                }
                            }
                            catch 
                            {
                            }


                        }
                    }
                }
                // EML and EML_OST run the same code. Output mirrors the source tree under
                // SelectedPath, with one .eml file per .msg file.
                if (this.exportAction == "EML" || this.exportAction == "EML_OST")
                {
                    foreach (clsFolderList folder in this.FolderList)
                    {
                        if (folder.TreeNode.Checked)
                        {
                            item = new savingLogProgress();
                            item.mailbox_name = this.DestinationStoreName;
                            item.folder_path = folder.TreeNode.FullPath;
                            item.loaded_message_count = 0;
                            item.saved_message_count = 0;

                            // Make Progress TextBox to Invoked Thread.
                            if (this.progressBarPst.InvokeRequired)
                            {
                                this.progressBarPst.Invoke(new MethodInvoker(delegate
                                {
                                    if (item != null)
                                    {
                                        this.listLog.AddObject(item);
                                        this.listLog.RefreshObject(item);
                                        this.listLog.EnsureVisible(this.listLog.GetItemCount() - 1); // scroll to the last progress line
                                    }
                                }));
                            }
                            else
                            {
                                if (item != null)
                                {
                                    this.listLog.AddObject(item);
                                    this.listLog.RefreshObject(item);
                                    this.listLog.EnsureVisible(this.listLog.GetItemCount() - 1); // scroll to the last progress line
                                }
                            }


                            // Same prefix stripping as in the storage branch; the result is
                            // appended to SelectedPath as a directory path.
                            string SelectedFolderPath = FolderList[0].TreeNode.FullPath;
                            string exportFolder = folder.TreeNode.FullPath.Replace(SelectedFolderPath, "");

                            // Example: SelectedPath D:\Out and exportFolder \Inbox give
                            // D:\Out\Inbox. For the first entry exportFolder is empty, so output
                            // goes into D:\Out itself. CreateDirectory creates every missing level
                            // and does nothing for one that exists.
                            string foldername = this.SelectedPath + exportFolder;
                            // This call sits outside the folder try, so if it throws, the outer
                            // catch ends the whole run instead of skipping just this folder.
                            System.IO.Directory.CreateDirectory(foldername);


                            // Create a list of Enteries in the folder.

                            try
                            {
                                DirectoryInfo dir = new DirectoryInfo(folder.TreeNode.FullPath);

                                if (dir.GetFiles().Count() > 0)
                                {
                                    if (this.lblProgress.InvokeRequired)
                                    {
                                        this.lblProgress.Invoke(new MethodInvoker(delegate
                                        {
                                            this.progressBarPst.Maximum = dir.GetFiles().Count();
                                            this.lblProgress.Text = "Exporting from folder :" + folder.TreeNode.FullPath;
                                        }));
                                    }
                                    else
                                    {
                                        this.progressBarPst.Maximum = dir.GetFiles().Count();
                                        this.lblProgress.Text = "Exporting from folder :" + folder.TreeNode.FullPath;
                                    }
                                    if (dir.GetFiles().Count() > 0)
                                    {
                                        int count = 0;


                                        foreach (var file in dir.GetFiles())
                                        {
                                            if (this.closeClick == 1)
                                            {
                                                ReleaseStore();
                                                return;
                                            }
                                            string strExtension = file.Extension;
                                            // Reset to the folder path for every file, because the
                                            // try below appends the file name to it.
                                            string filepath = foldername;

                                            if (strExtension == ".msg")
                                            {

                                                count++;


                                                if (this.SoftwareAs != "Full")
                                                {

                                                    if (count > 30)
                                                    {
                                                        break;
                                                    }
                                                }

                                                try
                                                {
                                                    // Example: a.msg in a folder exported to
                                                    // D:\Out\Inbox becomes D:\Out\Inbox\a.eml.
                                                    // ChangeExtension replaces only the last extension,
                                                    // so x.y.msg becomes x.y.eml.
                                                    filepath = filepath + "\\" + file.Name;
                                                    filepath = Path.ChangeExtension(filepath, ".eml");

                                                    Aspose.Email.Mapi.MapiMessage message = Aspose.Email.Mapi.MapiMessage.FromFile(file.FullName);

                                                    string subject = message.Subject;

                                                    // Written with the library's default EML save
                                                    // options.
                                                    message.Save(filepath, Aspose.Email.SaveOptions.DefaultEml);


                                                    item.loaded_message_count = count;
                                                    item.saved_message_count = count;

                                                    // Make Progress TextBox to Invoked Thread.
                                                    if (this.progressBarPst.InvokeRequired)
                                                    {
                                                        this.progressBarPst.Invoke(new MethodInvoker(delegate
                                                        {
                                                            if (item != null)
                                                            {
                                                                this.listLog.RefreshObject(item);
                                                            }
                                                        }));
                                                    }
                                                    else
                                                    {
                                                        if (item != null)
                                                        {
                                                            this.listLog.RefreshObject(item);
                                                        }
                                                    }

                                                    // Make Progress TextBox to Invoked Thread.
                                                    if (this.lblProgress.InvokeRequired)
                                                    {
                                                        this.lblProgress.Invoke(new MethodInvoker(delegate
                                                        {
                                                            this.progressBarPst.Value = count;
                                                            // This branch's label reads the count, " of " and
                                                            // the subject, e.g. "3 of Weekly report", where 3 is
                                                            // the running .msg count, not a total.
                                                            this.lblProgress.Text = count + " of " + subject;

                                                        }));
                                                    }
                                                    else
                                                    {
                                                        this.lblProgress.Text = count + " of " + subject;
                                                    }
                                                }

                                                catch
                                                {
                                                }

                                            }
                                        }


                                    }
                                }
                            }
                            catch 
                            {
                            }


                        }
                    }
                }
                // Contact export. Folder and file handling match the EML branch, but a .vcf file
                // is written only for messages that convert to a contact.
                if (this.exportAction == "VCF")
                {
                    foreach (clsFolderList folder in this.FolderList)
                    {
                        if (folder.TreeNode.Checked)
                        {

                            item = new savingLogProgress();
                            item.mailbox_name = this.DestinationStoreName;
                            item.folder_path = folder.TreeNode.FullPath;
                            item.loaded_message_count = 0;
                            item.saved_message_count = 0;

                            // Make Progress TextBox to Invoked Thread.
                            if (this.progressBarPst.InvokeRequired)
                            {
                                this.progressBarPst.Invoke(new MethodInvoker(delegate
                                {
                                    if (item != null)
                                    {
                                        this.listLog.AddObject(item);
                                        this.listLog.RefreshObject(item);
                                        this.listLog.EnsureVisible(this.listLog.GetItemCount() - 1); // scroll to the last progress line
                                    }
                                }));
                            }
                            else
                            {
                                if (item != null)
                                {
                                    this.listLog.AddObject(item);
                                    this.listLog.RefreshObject(item);
                                    this.listLog.EnsureVisible(this.listLog.GetItemCount() - 1); // scroll to the last progress line
                                }
                            }


                            string SelectedFolderPath = FolderList[0].TreeNode.FullPath;
                            string exportFolder = folder.TreeNode.FullPath.Replace(SelectedFolderPath, "");

                            string foldername = this.SelectedPath + exportFolder;

                            System.IO.Directory.CreateDirectory(foldername);


                            // Create a list of Enteries in the folder.

                            try
                            {
                                DirectoryInfo dir = new DirectoryInfo(folder.TreeNode.FullPath);

                                if (dir.GetFiles().Count() > 0)
                                {
                                    if (this.lblProgress.InvokeRequired)
                                    {
                                        this.lblProgress.Invoke(new MethodInvoker(delegate
                                        {
                                            this.progressBarPst.Maximum = dir.GetFiles().Count();
                                            this.lblProgress.Text = "Exporting from folder :" + folder.TreeNode.FullPath;
                                        }));
                                    }
                                    else
                                    {
                                        this.progressBarPst.Maximum = dir.GetFiles().Count();
                                        this.lblProgress.Text = "Exporting from folder :" + folder.TreeNode.FullPath;
                                    }
                                    if (dir.GetFiles().Count() > 0)
                                    {
                                        int count = 0;


                                        foreach (var file in dir.GetFiles())
                                        {
                                            if (this.closeClick == 1)
                                            {
                                                ReleaseStore();
                                                return;
                                            }
                                            string strExtension = file.Extension;
                                            string filepath = foldername;

                                            if (strExtension == ".msg")
                                            {

                                                count++;
                                                if (this.SoftwareAs != "Full")
                                                {

                                                    if (count > 30)
                                                    {
                                                        break;
                                                    }
                                                }
                                                try
                                                {
                                                    filepath = filepath + "\\" + file.Name;
                                                    filepath = Path.ChangeExtension(filepath, ".vcf");

                                                    Aspose.Email.Mapi.MapiMessage message = Aspose.Email.Mapi.MapiMessage.FromFile(file.FullName);

                                                    string subject = message.Subject;

                                                    try
                                                    {
                                                        // The cast throws for messages whose item is not a
                                                        // contact. The inner catch then skips writing, yet
                                                        // the counts below still rise, so they report
                                                        // messages handled, not files written.
                                                        Aspose.Email.Mapi.MapiContact contact = (Aspose.Email.Mapi.MapiContact)message.ToMapiMessageItem();

                                                        // Saved in vCard format to the .vcf path built
                                                        // above.
                                                        contact.Save(filepath, Aspose.Email.Mapi.ContactSaveFormat.VCard);
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    item.loaded_message_count = count;
                                                    item.saved_message_count = count;

                                                    // Make Progress TextBox to Invoked Thread.
                                                    if (this.progressBarPst.InvokeRequired)
                                                    {
                                                        this.progressBarPst.Invoke(new MethodInvoker(delegate
                                                        {
                                                            if (item != null)
                                                            {
                                                                this.listLog.RefreshObject(item);
                                                            }
                                                        }));
                                                    }
                                                    else
                                                    {
                                                        if (item != null)
                                                        {
                                                            this.listLog.RefreshObject(item);
                                                        }
                                                    }

                                                    // Make Progress TextBox to Invoked Thread.
                                                    if (this.lblProgress.InvokeRequired)
                                                    {
                                                        this.lblProgress.Invoke(new MethodInvoker(delegate
                                                        {
                                                            this.progressBarPst.Value = count;
                                                            this.lblProgress.Text = count + ":" + subject;

                                                        }));
                                                    }
                                                    else
                                                    {
                                                        this.lblProgress.Text = count + ":" + subject;
                                                    }
                                                }

                                                catch
                                                {
                                                }

                                            }
                                        }


                                    }
                                }
                            }
                            catch 
                            {
                            }


                        }
                    }
                }
                // Calendar export, for both ICS actions: only messages that convert to a calendar
                // item produce an .ics file; others are skipped by the inner catch but still counted.
                if (this.exportAction == "ICS_OST" || this.exportAction == "ICS")
                {
                    foreach (clsFolderList folder in this.FolderList)
                    {
                        if (folder.TreeNode.Checked)
                        {

                            item = new savingLogProgress();
                            item.mailbox_name = this.DestinationStoreName;
                            item.folder_path = folder.TreeNode.FullPath;
                            item.loaded_message_count = 0;
                            item.saved_message_count = 0;

                            // Make Progress TextBox to Invoked Thread.
                            if (this.progressBarPst.InvokeRequired)
                            {
                                this.progressBarPst.Invoke(new MethodInvoker(delegate
                                {
                                    if (item != null)
                                    {
                                        this.listLog.AddObject(item);
                                        this.listLog.RefreshObject(item);
                                        this.listLog.EnsureVisible(this.listLog.GetItemCount() - 1); // scroll to the last progress line
                                    }
                                }));
                            }
                            else
                            {
                                if (item != null)
                                {
                                    this.listLog.AddObject(item);
                                    this.listLog.RefreshObject(item);
                                    this.listLog.EnsureVisible(this.listLog.GetItemCount() - 1); // scroll to the last progress line
                                }
                            }


                            string SelectedFolderPath = FolderList[0].TreeNode.FullPath;
                            string exportFolder = folder.TreeNode.FullPath.Replace(SelectedFolderPath, "");

                            string foldername = this.SelectedPath + exportFolder;

                            System.IO.Directory.CreateDirectory(foldername);


                            // Create a list of Enteries in the folder.

                            try
                            {
                                DirectoryInfo dir = new DirectoryInfo(folder.TreeNode.FullPath);

                                if (dir.GetFiles().Count() > 0)
                                {
                                    if (this.lblProgress.InvokeRequired)
                                    {
                                        this.lblProgress.Invoke(new MethodInvoker(delegate
                                        {
                                            this.progressBarPst.Maximum = dir.GetFiles().Count();
                                            this.lblProgress.Text = "Exporting from folder :" + folder.TreeNode.FullPath;
                                        }));
                                    }
                                    else
                                    {
                                        this.progressBarPst.Maximum = dir.GetFiles().Count();
                                        this.lblProgress.Text = "Exporting from folder :" + folder.TreeNode.FullPath;
                                    }
                                    if (dir.GetFiles().Count() > 0)
                                    {
                                        int count = 0;


                                        foreach (var file in dir.GetFiles())
                                        {
                                            if (this.closeClick == 1)
                                            {
                                                ReleaseStore();
                                                return;
                                            }
                                            string strExtension = file.Extension;
                                            string filepath = foldername;

                                            if (strExtension == ".msg")
                                            {

                                                count++;
                                                if (this.SoftwareAs != "Full")
                                                {

                                                    if (count > 30)
                                                    {
                                                        break;
                                                    }
                                                }
                                                try
                                                {
                                                    filepath = filepath + "\\" + file.Name;
                                                    filepath = Path.ChangeExtension(filepath, ".ics");

                                                    Aspose.Email.Mapi.MapiMessage message = Aspose.Email.Mapi.MapiMessage.FromFile(file.FullName);

                                                    string subject = message.Subject;

                                                    try
                                                    {
                                                        // Unlike a failure in the outer try, a failure here
                                                        // does not skip the counting and progress update
                                                        // that follow.
                                                        Aspose.Email.Mapi.MapiCalendar calendar = (Aspose.Email.Mapi.MapiCalendar)message.ToMapiMessageItem();

                                                        // Saved in iCalendar format to the .ics path built
                                                        // above.
                                                        calendar.Save(filepath, Aspose.Email.Calendar.AppointmentSaveFormat.Ics);
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    item.loaded_message_count = count;
                                                    item.saved_message_count = count;

                                                    // Make Progress TextBox to Invoked Thread.
                                                    if (this.progressBarPst.InvokeRequired)
                                                    {
                                                        this.progressBarPst.Invoke(new MethodInvoker(delegate
                                                        {
                                                            if (item != null)
                                                            {
                                                                this.listLog.RefreshObject(item);
                                                            }
                                                        }));
                                                    }
                                                    else
                                                    {
                                                        if (item != null)
                                                        {
                                                            this.listLog.RefreshObject(item);
                                                        }
                                                    }

                                                    // Make Progress TextBox to Invoked Thread.
                                                    if (this.lblProgress.InvokeRequired)
                                                    {
                                                        this.lblProgress.Invoke(new MethodInvoker(delegate
                                                        {
                                                            this.progressBarPst.Value = count;
                                                            this.lblProgress.Text = count + " of " + subject;

                                                        }));
                                                    }
                                                    else
                                                    {
                                                        this.lblProgress.Text = count + " of " + subject;
                                                    }
                                                }

                                                catch
                                                {
                                                }

                                            }
                                        }


                                    }
                                }
                            }
                            catch 
                            {
                            }


                        }
                    }
                }
                // The "ICS" action also writes one text file per folder, named after the folder with
                // a .csv extension (the root node's text is a full path, hence GetFileName). Each
                // message is converted to EML and appended in full.
                if (this.exportAction == "ICS")
                {
                    // Runs after the calendar branch for the same "ICS" action, so each checked
                    // folder gets a second progress row and its files are read a second time.
                    foreach (clsFolderList folder in this.FolderList)
                    {
                        if (folder.TreeNode.Checked)
                        {
                            item = new savingLogProgress();
                            item.mailbox_name = this.DestinationStoreName;
                            item.folder_path = folder.TreeNode.FullPath;
                            item.loaded_message_count = 0;
                            item.saved_message_count = 0;

                            // Make Progress TextBox to Invoked Thread.
                            if (this.progressBarPst.InvokeRequired)
                            {
                                this.progressBarPst.Invoke(new MethodInvoker(delegate
                                {
                                    if (item != null)
                                    {
                                        this.listLog.AddObject(item);
                                        this.listLog.RefreshObject(item);
                                        this.listLog.EnsureVisible(this.listLog.GetItemCount() - 1); // scroll to the last progress line
                                    }
                                }));
                            }
                            else
                            {
                                if (item != null)
                                {
                                    this.listLog.AddObject(item);
                                    this.listLog.RefreshObject(item);
                                    this.listLog.EnsureVisible(this.listLog.GetItemCount() - 1); // scroll to the last progress line
                                }
                            }


                            string SelectedFolderPath = FolderList[0].TreeNode.FullPath;
                            string exportFolder = folder.TreeNode.FullPath.Replace(SelectedFolderPath, "");

                            string foldername = this.SelectedPath + exportFolder;
                            System.IO.Directory.CreateDirectory(foldername);


                            // Create a list of Enteries in the folder.

                            StreamWriter folderWriter = null;
                            try
                            {
                                // Example: a checked folder whose node text is Inbox, exported to
                                // D:\Out\Inbox, gets D:\Out\Inbox\Inbox.csv; the first entry, with
                                // node text C:\Mail, gets D:\Out\Mail.csv. The writer replaces any
                                // existing file of that name.
                                string filepath = foldername + "\\" + Path.GetFileName(folder.TreeNode.Text) + ".csv";

                                // One writer per folder, open for the whole loop and closed on every
                                // path by the finally below.
                                folderWriter = new System.IO.StreamWriter(filepath);


                                // The writer is opened before the folder is listed, so an empty
                                // folder, or one without .msg files, still gets an empty text
                                // file.
                                DirectoryInfo dir = new DirectoryInfo(folder.TreeNode.FullPath);

                                if (dir.GetFiles().Count() > 0)
                                {
                                    if (this.lblProgress.InvokeRequired)
                                    {
                                        this.lblProgress.Invoke(new MethodInvoker(delegate
                                        {
                                            this.progressBarPst.Maximum = dir.GetFiles().Count();
                                            this.lblProgress.Text = "Exporting from folder :" + folder.TreeNode.FullPath;
                                        }));
                                    }
                                    else
                                    {
                                        this.progressBarPst.Maximum = dir.GetFiles().Count();
                                        this.lblProgress.Text = "Exporting from folder :" + folder.TreeNode.FullPath;
                                    }
                                    if (dir.GetFiles().Count() > 0)
                                    {
                                        int count = 0;


                                        foreach (var file in dir.GetFiles())
                                        {
                                            if (this.closeClick == 1)
                                            {
                                                ReleaseStore();
                                                return;
                                            }
                                            string strExtension = file.Extension;
                                            // Each file starts again from the system temp folder
                                            // path, because the try below appends the file name to
                                            // it.
                                            string tempPath = System.IO.Path.GetTempPath();
                                            if (strExtension == ".msg")
                                            {

                                                count++;
                                                if (this.SoftwareAs != "Full")
                                                {

                                                    if (count > 30)
                                                    {
                                                        break;
                                                    }
                                                }

                                                try
                                                {

                                                    // Example: a.msg gives a.eml inside the temp folder.
                                                    // The message is saved there, read back whole and
                                                    // deleted before the next file, so the temporary
                                                    // copy exists only while this message is handled.
                                                    tempPath = tempPath + "\\" + file.Name;
                                                    tempPath = Path.ChangeExtension(tempPath, ".eml");
                                                    Aspose.Email.Mapi.MapiMessage message = Aspose.Email.Mapi.MapiMessage.FromFile(file.FullName);

                                                    string subject = message.Subject;


                                                    message.Save(tempPath, Aspose.Email.SaveOptions.DefaultEml);





                                                    // Each message block starts with "START:" plus the
                                                    // current local time in the culture's default
                                                    // format. This line marks where one message ends and
                                                    // the next begins in the combined file.
                                                    string startLine = "START:" + System.DateTime.Now.ToString();

                                                    // Read back with StreamReader's default encoding
                                                    // detection and closed before File.Delete below
                                                    // removes the file.
                                                    StreamReader sr = new StreamReader(tempPath);
                                                    string emlText = sr.ReadToEnd();
                                                    sr.Close();

                                                    // Block layout: the START line, a line break, the
                                                    // full EML text, then another line break, so every
                                                    // block ends on a fresh line.
                                                    folderWriter.Write(startLine);
                                                    folderWriter.WriteLine();
                                                    folderWriter.Write(emlText);
                                                    folderWriter.WriteLine();

                                                    File.Delete(tempPath);

                                                    item.loaded_message_count = count;
                                                    item.saved_message_count = count;

                                                    // Make Progress TextBox to Invoked Thread.
                                                    if (this.progressBarPst.InvokeRequired)
                                                    {
                                                        this.progressBarPst.Invoke(new MethodInvoker(delegate
                                                        {
                                                            if (item != null)
                                                            {
                                                                this.listLog.RefreshObject(item);
                                                            }
                                                        }));
                                                    }
                                                    else
                                                    {
                                                        if (item != null)
                                                        {
                                                            this.listLog.RefreshObject(item);
                                                        }
                                                    }

                                                    // Make Progress TextBox to Invoked Thread.
                                                    if (this.lblProgress.InvokeRequired)
                                                    {
                                                        this.lblProgress.Invoke(new MethodInvoker(delegate
                                                        {
                                                            this.progressBarPst.Value = count;
                                                            this.lblProgress.Text = count + " of " + subject;

                                                        }));
                                                    }
                                                    else
                                                    {
                                                        this.lblProgress.Text = count + " of " + subject;
                                                    }
                                                }

                                                catch
                                                {
                                                }

                                            }
                                        }


                                    }
                                }

                                // Closing here flushes the text; the finally then calls Close
                                // again, which has no further effect on a closed StreamWriter.
                                folderWriter.Close();
                            }
                            catch 
                            {
                            }
                            finally
                            {
                                folderWriter?.Close();
                            }


                        }
                    }
                }
                // Reached only when no loop returned for a stop request. The else branch runs only
                // when InvokeRequired is false, as when LoadData is called on the UI thread.
                if (this.btnOk.InvokeRequired)
                {
                    this.btnOk.Invoke(new MethodInvoker(delegate
                    {
                        this.btnOk.Enabled = true;

                        this.lblProgress.Text = "Export has been completed." + Environment.NewLine + "Please close to export another folder or exit to close this window.";
                        // Renaming the button switches btnOk_Click to its close path for the next
                        // click.
                        this.btnOk.Text = "Close";

                        // Shown from inside Invoke, so the worker waits until the user dismisses
                        // the message before ReleaseStore runs.
                        MessageBox.Show("Export completed. Thank you for using Flexible Sigs Software.", "Flexible Sigs");
                    }));
                }
                else
                {
                    this.btnOk.Enabled = true;


                    this.lblProgress.Text = "Export has been completed." + Environment.NewLine + "Please close to export another folder or exit to close this window.";
                    this.btnOk.Text = "Close";


                    MessageBox.Show("Export completed. Thank you for using Flexible Sigs Software.", "Flexible Sigs");
                }
                // Called for every action. ReleaseStore swallows any exception, so a run whose
                // action opened no store still finishes here.
                ReleaseStore();
            }
            catch (Exception ex)
            {
                // The store is released before the error is shown. Invoke is used without a check
                // because, when LoadData runs as the worker, this catch runs on the worker thread.
                ReleaseStore();
                this.btnOk.Invoke(new MethodInvoker(delegate
                {
                    this.btnOk.Enabled = true;
                    MessageBox.Show(ex.Message);
                }));
            }


        }



        /// <summary>
        /// Decodes the bytes as text with StreamReader's default UTF-8 and byte-order-mark
        /// detection; the using blocks dispose both streams, also on exceptions.
        /// </summary>
        private static string ReadFromStream(byte[] array)
        {
            using (MemoryStream stream = new MemoryStream(array))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }


        /// <summary>
        /// Copies header fields from a parsed MIME object onto a MAPI message, reading every entity
        /// in MimeEntities in order. Sender and subject are overwritten by each later entity that
        /// has them, while recipients accumulate, so an address listed in two entities is added
        /// twice. Both dates come from the main entity only.
        /// </summary>
        public void GetMessageHeader(Mime tempmime, Aspose.Email.Mapi.MapiMessage msg)
        {



            MimeEntity[] tempEntities = tempmime.MimeEntities;

            // A null entity array leaves msg untouched, including the dates set after the loop.
            if (tempEntities != null)
            {

                // Go through all the MimeEntities in the File.
                for (int i = 0, cnt = tempEntities.Length; i < cnt; i++)
                {

                    if (tempEntities[i].From != null)
                    {
                        try
                        {
                            AddressList from = tempEntities[i].From;

                            for (int j = 0; j < from.Count; j++)
                            {
                                if (from[j] != null)
                                {
                                    try
                                    {
                                        // The cast throws for list entries that are not a
                                        // MailboxAddress; the inner catch skips only that entry
                                        // and the loop goes on.
                                        MailboxAddress temp = (MailboxAddress)from[j];

                                        if (temp != null)
                                        {
                                            // An empty display name falls back to the address, so
                                            // the sender name is not left blank when only an
                                            // address is given.
                                            if (temp.DisplayName != "")
                                            {
                                                msg.SenderName = temp.DisplayName;
                                            }
                                            else
                                            {
                                                msg.SenderName = temp.EmailAddress;
                                            }


                                            // Set for every From entry, so with several senders
                                            // the last one wins for both fields.
                                            msg.SenderEmailAddress = temp.EmailAddress;
                                        }

                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                            }

                        }
                        catch (Exception)
                        {

                        }
                    }

                    if (tempEntities[i].Cc != null)
                    {
                        try
                        {
                            AddressList Cc = tempEntities[i].Cc;

                            for (int j = 0; j < Cc.Count; j++)
                            {
                                if (Cc[j] != null)
                                {
                                    try
                                    {

                                        MailboxAddress temp = (MailboxAddress)Cc[j];

                                        if (temp != null)
                                        {

                                            // Cc, Bcc and To entries are each added as a recipient
                                            // of the matching MAPI type; entries are appended, not
                                            // deduplicated.
                                            msg.Recipients.Add(temp.EmailAddress, temp.DisplayName, Aspose.Email.Mapi.MapiRecipientType.MAPI_CC);
                                        }


                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                            }

                        }
                        catch (Exception)
                        {

                        }
                    }

                    if (tempEntities[i].Bcc != null)
                    {
                        try
                        {
                            AddressList Bcc = tempEntities[i].Bcc;

                            for (int j = 0; j < Bcc.Count; j++)
                            {
                                if (Bcc[j] != null)
                                {
                                    try
                                    {


                                        MailboxAddress temp = (MailboxAddress)Bcc[j];

                                        if (temp != null)
                                        {

                                            msg.Recipients.Add(temp.EmailAddress, temp.DisplayName, Aspose.Email.Mapi.MapiRecipientType.MAPI_BCC);
                                        }

                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                            }
                        }

                        catch (Exception)
                        {
                        }
                    }

                    if (tempEntities[i].To != null)
                    {
                        try
                        {
                            AddressList to = tempEntities[i].To;

                            for (int j = 0; j < to.Count; j++)
                            {
                                if (to[j] != null)
                                {
                                    try
                                    {


                                        MailboxAddress temp = (MailboxAddress)to[j];

                                        if (temp != null)
                                        {

                                            msg.Recipients.Add(temp.EmailAddress, temp.DisplayName, Aspose.Email.Mapi.MapiRecipientType.MAPI_TO);
                                        }


                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // The subject of the last entity that has one wins.
                    if (tempEntities[i].Subject != null)
                    {
                        msg.Subject = tempEntities[i].Subject;
                    }

                }



                // Delivery time and submit time both take the main entity's Date.
                msg.DeliveryTime = tempmime.MainEntity.Date;
                msg.ClientSubmitTime = tempmime.MainEntity.Date;

            }
        }

        /// <summary>
        /// Removes colons and spaces only, e.g. "Re: My Note" becomes "ReMyNote"; any other
        /// characters pass through unchanged.
        /// </summary>
        private string RemoveInvalidCharacters(string name)
        {
            name = name.Replace(":", "");
            return name.Replace(" ", string.Empty);
        }

        /// <summary>
        /// Writes the whole array to _FileName, creating the file or truncating an existing one
        /// (FileMode.Create). Returns true after closing the stream, or false after printing the
        /// exception to the console; a null array or an unusable path ends in the false path.
        /// </summary>
        public bool ByteArrayToFile(string _FileName, byte[] _ByteArray)
        {
            try
            {
                // Open file for writing
                System.IO.FileStream _FileStream =
                   new System.IO.FileStream(_FileName, System.IO.FileMode.Create,
                                            System.IO.FileAccess.Write);
                // Writes a block of bytes to this stream using data from
                // a byte array.
                _FileStream.Write(_ByteArray, 0, _ByteArray.Length);

                // close file stream
                _FileStream.Close();

                return true;
            }
            catch (Exception _Exception)
            {
                Console.WriteLine("Exception caught in process: {0}",
                                  _Exception.ToString());
            }

            // error occured, return false
            return false;
        }

        /// <summary>
        /// Resolves a separator-delimited path to a folder in the store, one segment per level from
        /// RootFolder, and leaves the result in PSTfolder for the MSG branch. An existing segment
        /// is reused and a missing one is added without a folder type. When several subfolders
        /// share the segment's display name, the last match wins, because the inner loop does not
        /// stop at the first. An exception in one segment is swallowed and the walk continues from
        /// the folder reached so far.
        /// </summary>
        public string initFolder(string FolderPath)
        {
            try
            {
                // Split on the platform separator: on Windows "\Inbox\Old" gives "", "Inbox" and
                // "Old", and each of the three is matched or added in turn.
                string[] FolderNames = FolderPath.Split(Path.DirectorySeparatorChar);

                FolderInfo fi = pst.RootFolder;
                foreach (string name in FolderNames)
                {
                    if (pst != null)
                    {
                        try
                        {
                            IEnumerable<FolderInfo> subfolders = fi.EnumerateFolders();
                            bool sub = false;
                            foreach (FolderInfo subfolder in subfolders)
                            {
                                if (subfolder.DisplayName == name)
                                {
                                    sub = true;
                                    fi = subfolder;
                                }
                            }
                            if (sub == false)
                            {
                                fi = fi.AddSubFolder(name);
                            }
                        }
                        catch
                        {
                        }
                    }


                }

                PSTfolder = fi;

            }
            catch (Exception)
            {
            }
            // Returns the full path of PSTfolder, which the MSG branch does not use.
            return PSTfolder.RetrieveFullPath();
        }


        /// <summary>
        /// Opens the target store. A missing file is created in Unicode format; an existing one is
        /// opened from the file. With a non-empty PSTStoreName the store is renamed and seven
        /// standard folders are created; one try wraps all seven calls, so a failure on one skips
        /// those after it.
        /// </summary>
        public void CreatePST(string Path, string PSTStoreName)
        {
            if (!File.Exists(Path))
            {
                pst = Aspose.Email.Storage.Pst.PersonalStorage.Create(Path, FileFormatVersion.Unicode);
            }
            else
            {
                pst = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(Path, true);
            }

            if (PSTStoreName != "")
            {
                pst.Store.ChangeDisplayName(PSTStoreName);

                try
                {


                    pst.CreatePredefinedFolder("Deleted Items", StandardIpmFolder.DeletedItems);
                    pst.CreatePredefinedFolder("Drafts", StandardIpmFolder.Drafts);
                    pst.CreatePredefinedFolder("Inbox", StandardIpmFolder.Inbox);
                    pst.CreatePredefinedFolder("Outbox", StandardIpmFolder.Outbox);
                    pst.CreatePredefinedFolder("Sent Items", StandardIpmFolder.SentItems);
                    pst.CreatePredefinedFolder("Junk Mail", StandardIpmFolder.JunkEmail);
                    // Created with the Unspecified folder type.
                    pst.CreatePredefinedFolder("Search Root", StandardIpmFolder.Unspecified);


                }
                catch
                {

                }

            }






        }

        /// <summary>
        /// Disposes the store and releases its file. Any exception, including the one raised when
        /// no store has been opened, is swallowed, so callers may call it without checking.
        /// </summary>
        public void ReleaseStore()
        {
            try
            {
                pst.Dispose();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Creates each missing segment of folderPath under the store's root and returns the root
        /// folder's full path, not the created folder's. FolderType aliases are normalised first:
        /// "ALL" and "Junk" become "Junk", "Out" and "Outbox" become "Outbox", "In" and "Inbox"
        /// become "Inbox", and "Bin" and "Deleted" become "Deleted"; other values pass through
        /// unchanged.
        /// </summary>
        public string AddFolder(string folderPath, string FolderType)
        {

            string[] FolderNames = folderPath.Split(Path.DirectorySeparatorChar);

            if (FolderType == "ALL" || FolderType == "Junk")
            {
                FolderType = "Junk";
            }
            else if (FolderType == "Outbox" || FolderType == "Out")
            {
                FolderType = "Outbox";
            }
            else if (FolderType == "Inbox" || FolderType == "In")
            {
                FolderType = "Inbox";
            }
            else if (FolderType == "Deleted" || FolderType == "Bin")
            {
                FolderType = "Deleted";
            }
            else if (FolderType == "Draft")
            {
                FolderType = "Draft";
            }

            // creates a list of all the folders from the selected path and adds them to the same path in the pst file.
            FolderInfo fi = pst.RootFolder;
            // Walks level by level like initFolder. An existing segment is reused without changing
            // its type, and when several share a name the last match wins.
            foreach (string name in FolderNames)
            {
                if (pst != null)
                {
                    try
                    {
                        IEnumerable<FolderInfo> subfolders = fi.EnumerateFolders();
                        bool sub = false;
                        foreach (FolderInfo subfolder in subfolders)
                        {
                            if (subfolder.DisplayName == name)
                            {
                                sub = true;
                                fi = subfolder;
                            }
                        }
                        if (sub == false)
                        {
                            // With no type given, the first segment that must be created picks a
                            // type from its name, and every deeper created segment inherits it
                            // because FolderType is no longer empty. Example: "Inbox\Old" with no
                            // type and neither folder present creates Inbox and then Old, both
                            // with "Inbox". "Search Root" maps to "Outbox" and any unlisted name
                            // to "Deleted".
                            if (FolderType == "")
                            {
                                if (name == "Deleted Items")
                                {
                                    FolderType = "Deleted";
                                }
                                else if (name == "Drafts")
                                {
                                    FolderType = "Draft";
                                }
                                else if (name == "Inbox")
                                {
                                    FolderType = "Inbox";
                                }
                                else if (name == "Junk Mail")
                                {
                                    FolderType = "Junk";
                                }
                                else if (name == "Sent Items")
                                {
                                    FolderType = "Sent";
                                }
                                else if (name == "Search Root")
                                {
                                    FolderType = "Outbox";
                                }
                                else
                                {
                                    FolderType = "Deleted";
                                }
                            }

                            // The chosen type string is passed to the library together with the
                            // segment name.
                            fi = fi.AddSubFolder(name, FolderType);


                        }
                    }
                    catch
                    {
                    }
                }
            }
            return pst.RootFolder.RetrieveFullPath();
        }

        /// <summary>
        /// Builds a multipart/mixed MIME message from address lines, a date, a subject, attachments
        /// and a body, writes it to outputFile, and returns outputFile whether or not writing
        /// succeeded. Each address argument holds newline-separated lines, each either
        /// "address;name" or a bare address, and each line yields one mailbox.
        /// </summary>
        private string BuildMimeFile(string outputFile, string msgPath, string message, string typeNos, string addAttachmentAfter, string fwd, string dest, string fwdcc, string fwdbcc, string dateTo, string subject)
        {
            string temp_file = "";
            try
            {
                Mime tempmime = new Mime();

                MimeEntity tempEntity = tempmime.MainEntity;

                // To is always created, even when empty; the From, Cc and Bcc lists exist only
                // when their argument is non-empty.
                tempEntity.To = new AddressList();

                // dest is trimmed before any check, so a null dest throws to the outer catch and
                // no file is written.
                dest = dest.Trim();

                if (dest != "")
                {
                    try
                    {
                        // Lines are split on Environment.NewLine, which Regex.Split treats as a
                        // pattern with no special characters. Example: "X;Y" gives address X with
                        // display name Y, "X;X" gives address X alone because the name equals the
                        // address, and "X" is used whole as the address. Any parts after the
                        // second are ignored.
                        string[] split = Regex.Split(dest, Environment.NewLine);

                        foreach (string email in split)
                        {
                            if (email != "")
                            {
                                string[] split_email = Regex.Split(email, ";");

                                int split_total = 0;

                                string email_name_to = "";

                                string email_address_to = "";

                                split_total = split_email.Length;
                                // Each To line is parsed inside one try around the whole loop, so
                                // a line that fails to parse ends the loop and the lines after it
                                // are not added.
                                if (split_total == 1)
                                {
                                    tempEntity.To.Add(new MailboxAddress(email));
                                }
                                else
                                {
                                    if (split_total > 1)
                                    {
                                        email_address_to = split_email[0];
                                        email_name_to = split_email[1].Replace(Environment.NewLine, " ");
                                    }

                                    if (email_address_to == email_name_to)
                                    {
                                        tempEntity.To.Add(new MailboxAddress(email_address_to));
                                    }
                                    else
                                    {
                                        tempEntity.To.Add(new MailboxAddress(email_address_to, email_name_to));
                                    }

                                }
                            }
                        }


                    }
                    catch
                    {
                    }
                }

                if (fwd != "")
                {
                    try
                    {
                        // Each non-empty fwd gets a new list, and its lines are parsed the same
                        // way as for To; fwd is trimmed only after the empty check.
                        tempEntity.From = new AddressList();

                        fwd = fwd.Trim();

                        string[] split = Regex.Split(fwd, Environment.NewLine);

                        foreach (string email in split)
                        {
                            if (email != "")
                            {
                                string[] split_email = Regex.Split(email, ";");

                                int split_total = 0;

                                string email_name_from = "";

                                string email_address_from = "";

                                split_total = split_email.Length;

                                if (split_total == 1)
                                {
                                    tempEntity.From.Add(new MailboxAddress(email));
                                }
                                else
                                {
                                    if (split_total > 1)
                                    {
                                        email_address_from = split_email[0];
                                        email_name_from = split_email[1].Replace(Environment.NewLine, " ");

                                    }

                                    if (email_address_from == email_name_from)
                                    {
                                        tempEntity.From.Add(new MailboxAddress(email_address_from));
                                    }
                                    else
                                    {


                                        tempEntity.From.Add(new MailboxAddress(email_address_from, email_name_from));

                                    }

                                }
                            }
                        }


                    }
                    catch
                    {
                    }
                }

                if (fwdcc != "")
                {
                    try
                    {
                        // Cc lines are parsed the same way, and one failing line likewise ends the
                        // whole Cc loop.
                        tempEntity.Cc = new AddressList();

                        fwdcc = fwdcc.Trim();

                        string[] split = Regex.Split(fwdcc, Environment.NewLine);

                        foreach (string email in split)
                        {
                            if (email != "")
                            {
                                string[] split_email = Regex.Split(email, ";");

                                int split_total = 0;

                                string email_name_to = "";

                                string email_address_to = "";

                                split_total = split_email.Length;
                                if (split_total == 1)
                                {
                                    tempEntity.Cc.Add(new MailboxAddress(email));
                                }
                                else
                                {
                                    if (split_total > 1)
                                    {
                                        email_address_to = split_email[0];
                                        email_name_to = split_email[1].Replace(Environment.NewLine, " ");

                                    }

                                    if (email_address_to == email_name_to)
                                    {
                                        tempEntity.Cc.Add(new MailboxAddress(email_address_to));
                                    }
                                    else
                                    {


                                        tempEntity.Cc.Add(new MailboxAddress(email_address_to, email_name_to));

                                    }

                                }
                            }
                        }


                    }
                    catch
                    {
                    }

                }

                if (fwdbcc != "")
                {
                    try
                    {
                        // Bcc follows the same rules as Cc.
                        tempEntity.Bcc = new AddressList();

                        fwdbcc = fwdbcc.Trim();

                        string[] split = Regex.Split(fwdbcc, Environment.NewLine);

                        foreach (string email in split)
                        {
                            if (email != "")
                            {
                                string[] split_email = Regex.Split(email, ";");

                                int split_total = 0;
                                string email_name_to = "";

                                string email_address_to = "";

                                split_total = split_email.Length;

                                if (split_total == 1)
                                {
                                    tempEntity.Bcc.Add(new MailboxAddress(email));
                                }
                                else
                                {
                                    if (split_total > 1)
                                    {
                                        email_address_to = split_email[0];
                                        email_name_to = split_email[1].Replace(Environment.NewLine, " ");

                                    }

                                    if (email_address_to == email_name_to)
                                    {
                                        tempEntity.Bcc.Add(new MailboxAddress(email_address_to));
                                    }
                                    else
                                    {


                                        tempEntity.Bcc.Add(new MailboxAddress(email_address_to, email_name_to));

                                    }

                                }
                            }
                        }


                    }
                    catch
                    {
                    }

                }

                if (dateTo != null && dateTo != "")
                {
                    try
                    {
                        // Parsed with the current culture's rules; text that does not parse leaves
                        // the entity's date unset.
                        tempEntity.Date = System.DateTime.Parse(dateTo);
                    }
                    catch
                    {
                    }
                }

                // A null subject leaves the field unset; an empty string is set as it is.
                if (subject != null)
                {
                    tempEntity.Subject = subject;
                }

                try
                {
                    // The main entity becomes multipart/mixed even when there are no attachments
                    // and no body type.
                    tempEntity.ContentType = MediaType_enum.Multipart_mixed;

                    if (addAttachmentAfter != "")
                    {
                        MimeEntity fileEntity;

                        // Each non-empty line is a file path, read into a base64 attachment named
                        // after the file's name. One try surrounds the loop, so a file that cannot
                        // be read stops the remaining attachments, while the body and the file
                        // write still go ahead.
                        string[] split = Regex.Split(addAttachmentAfter, Environment.NewLine);

                        foreach (string Filename in split)
                        {
                            if (Filename != "")
                            {
                                temp_file = Path.GetFileName(Filename);

                                fileEntity = tempEntity.ChildEntities.Add();
                                fileEntity.ContentType = MediaType_enum.Application_octet_stream;
                                fileEntity.ContentDisposition = ContentDisposition_enum.Attachment;
                                fileEntity.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                // temp_file ends up holding only the last attachment's file name.
                                fileEntity.ContentDisposition_FileName = temp_file;
                                fileEntity.DataFromFile(Filename);
                            }
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    MimeEntity msgEntity;
                    // The body part is added after the attachments, so it is the last child. A
                    // typeNos other than "text" or "html" leaves this child without a content type
                    // or text.
                    msgEntity = tempEntity.ChildEntities.Add();

                    if (typeNos == "text")
                    {
                        msgEntity.ContentType = MediaType_enum.Text_plain;
                        msgEntity.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        msgEntity.ContentDisposition = ContentDisposition_enum.Inline;
                        // Inline, quoted-printable plain text; the html case differs only in its
                        // content type.
                        msgEntity.DataText = message;
                    }
                    else if (typeNos == "html")
                    {
                        msgEntity.ContentType = MediaType_enum.Text_html;
                        msgEntity.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        msgEntity.ContentDisposition = ContentDisposition_enum.Inline;
                        msgEntity.DataText = message;
                    }

                }
                catch
                {
                }

                // Any exception here is swallowed, so a failed write still returns outputFile.
                tempmime.ToFile(outputFile);
            }
            catch
            {
            }

            return outputFile;
        }
        /// <summary>
        /// Reads a text file one character at a time and returns it with every NUL character
        /// removed. The reader decodes UTF-8 unless a byte-order mark says otherwise, and the loop
        /// stops when EndOfStream becomes true after a read.
        /// </summary>
        private static string ReadFileText(string filepath)
        {
            StreamReader sr;
            string strtemp = "";
            char chi;


            sr = new StreamReader(filepath, System.Text.Encoding.UTF8, true); // open the file


            do
            {
                chi = (char)sr.Read();

                // NUL characters (code 0) are dropped; all others are appended in order.
                if (Convert.ToInt32(chi) == 0)
                {

                }
                else
                {
                    strtemp += chi;
                }

            }
            while (!sr.EndOfStream);

            sr.Close(); // close the file
            sr.Dispose();

            return strtemp;
        }

        /// <summary>
        /// Turns HTML into plain text through a fixed series of regex replacements. Line breaks and
        /// tabs are flattened and spaces collapsed; head, script and style blocks are removed with
        /// their contents; table cells, breaks, list items and block tags become tab or
        /// carriage-return separators; inline tags are stripped; and a set of entities is decoded.
        /// Tags that no pattern names stay in the output, and source must not be null.
        /// </summary>
        public static string ConvertHtmlToText(string source)
        {
            // CR and LF become spaces first, so the .* patterns below, which do not match across
            // newlines, can span a whole block.
            var result = source.Replace("\r", " ");
            result = result.Replace("\n", " ");
            result = result.Replace("\t", string.Empty);

            // ( )+ collapses runs of spaces, e.g. "a   b" to "a b".
            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"( )+", " ");

            // Opening head tags with spaces or attributes, such as "< head id=x>", are rewritten
            // to "<head>" so the removal pattern can look for that fixed text; the closing tag is
            // normalised the same way.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"<( )*head([^>])*>", "<head>",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<( )*(/)( )*head( )*>)", "</head>",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // .* is greedy, so everything from the first <head> to the last </head> is removed,
            // including any text between two separate head blocks.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<head>).*(</head>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*script([^>])*>", "<script>",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<( )*(/)( )*script( )*>)", "</script>",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);


            // The same greedy rule applies to script: with two scripts, the page text between them
            // is removed along with both.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<script>).*(</script>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*style([^>])*>", "<style>",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<( )*(/)( )*style( )*>)", "</style>",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<style>).*(</style>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Each opening td tag becomes a tab; no pattern here matches closing td tags.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*td([^>])*>", "\t",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Matches <br> and <br >. A tag with anything else inside, such as a slash, fails this
            // pattern and is removed by the b rule below.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*br( )*>", "\r",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*li( )*>", "\r",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Opening div, tr and p tags become blank-line separators.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*div([^>])*>", "\r\r",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*tr([^>])*>", "\r\r",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // The pattern accepts any tag name beginning with p, so <pre> and <param> also become
            // "\r\r".
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*p([^>])*>", "\r\r",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Any tag starting with b is removed, which also takes <body>, <blockquote> and <br/>.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*b([^>])*>", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<( )*(/)( )*b( )*>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Any tag starting with a is removed, so <abbr> and <area> go too.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*a([^>])*>", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<( )*(/)( )*a( )*>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*en([^>])*>", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<( )*(/)( )*b( )*>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*strong([^>])*>", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<( )*(/)( )*strong( )*>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Any tag starting with i is removed, including <img>, <input> and <iframe>.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*i([^>])*>", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<( )*(/)( )*i( )*>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*font([^>])*>", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<( )*(/)( )*font( )*>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*small([^>])*>", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<( )*(/)( )*small( )*>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*small([^>])*>", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<( )*(/)( )*small( )*>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*provider([^>])*>", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<( )*(/)( )*provider( )*>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*span([^>])*>", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<( )*(/)( )*span( )*>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // These named entities are decoded, and every numeric one by its code; other named ones stay.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"&nbsp;", " ",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"&quot;", "\"",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // &amp; is decoded before &lt; and &gt;, so "&amp;lt;" ends up as "<" rather than
            // "&lt;".
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"&amp;", "&",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"&#8217;", "'",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"&#8220;", "“",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"&#8221;", "”",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"&#39;", "'",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"&lt;", "<",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"&gt;", ">",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"&#169;", "(c)",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"&#8212;", "—",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"&#8211;", "–",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);




            // Any decimal entity still present is decoded by HtmlDecode, e.g. "&#65;" becomes "A".
            // Hexadecimal forms such as "&#x41;" do not match \d+ and stay as they are.
            result = System.Text.RegularExpressions.Regex.Replace(result, @"&#(\d+);",
                m => System.Net.WebUtility.HtmlDecode(m.Value));

            return result;
        }



        /// <summary>
        /// Replaces each run of characters outside ASCII letters, digits, space and the listed
        /// punctuation with a single space, e.g. "a&lt;b&gt;c" becomes "a b c" and "é" becomes " ".
        /// </summary>
        public string RemoveSpecialCharacters(string str)
        {
            return Regex.Replace(str, "[^a-zA-Z0-9_.~:/?#@!$&'()*+,;=% -]+", " ", RegexOptions.Compiled);
        }

        /// <summary>
        /// Throws FormatException when the text is not valid base64; the decoded bytes are read as
        /// UTF-8.
        /// </summary>
        private string DecodeBase64(string b65)
        {
            byte[] AfterDecodedBytes = System.Convert.FromBase64String(b65);
            return System.Text.Encoding.UTF8.GetString(AfterDecodedBytes);
        }



        /// <summary>
        /// Returns the text of the first element of an object array, or a fixed marker string for
        /// null. A non-array value throws InvalidCastException, an empty array throws
        /// IndexOutOfRangeException, and a null first element throws NullReferenceException.
        /// </summary>
        private static string ConvertToString(object cellValue)
        {
            if (cellValue == null)
                return "SENT HOURS DELETE";

            return ((object[])cellValue)[0].ToString();
        }



        /// <summary>
        /// Depth-first search that returns the first node whose FullPath equals path exactly, case
        /// included. Each node is compared before its children, and its children before later
        /// siblings. Returns null when nothing matches, including for an empty collection.
        /// </summary>
        public TreeNode GetNodeFromPath(TreeNodeCollection nodes, string path)
        {

            TreeNode node = null;



            foreach (TreeNode treeNode in nodes)
            {

                if (treeNode.FullPath == path)
                {
                    return treeNode;
                }

                if (treeNode.Nodes.Count > 0)
                {
                    node = GetNodeFromPath(treeNode.Nodes, path);
                }

                if (node != null)
                {
                    return node;
                }
            }

            return null;
        }

        private void btnSelectPath_Click(object sender, EventArgs e)
        {

            // A fresh dialog for each click; this local hides the designer field of the same name,
            // so the field's dialog is never the one shown.
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();

            DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                // SelectedPath is the value btnOk_Click checks and every output path starts from;
                // the disabled text box only displays it.
                this.SelectedPath = folderBrowserDialog1.SelectedPath;
                this.txtSelectedPath.Text = this.SelectedPath;
            }
        }

        /// <summary>
        /// Example: SelectedPath D:\Out and DestinationStoreName Box give D:\Out\Box.pst. If that
        /// file exists, the current time's default string, with ':', '\', '/' and '|' removed, is
        /// inserted before ".pst". Spaces and other characters in that string stay, so the exact
        /// name depends on the culture.
        /// </summary>
        public string getPSTPath(string SelectedFolder)
        {
            string PSTPath = this.SelectedPath + "\\" + this.DestinationStoreName + ".pst";
            if (System.IO.File.Exists(PSTPath))
            {
                string dateString = DateTime.Now.ToString();
                dateString = dateString.Replace(":", "");
                dateString = dateString.Replace("\\", "");
                dateString = dateString.Replace("/", "");
                dateString = dateString.Replace("|", "");

                PSTPath = this.SelectedPath + "\\" + this.DestinationStoreName + dateString + ".pst";
            }
            return PSTPath;
        }

        /// <summary>
        /// Asks for confirmation. On Yes it sets closeClick, so the worker stops before its next
        /// file and releases the store, then closes the form, which raises FormClosing and sets the
        /// flag again. On No nothing changes.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult d = MessageBox.Show("Do you want to abort the Export process?", "Exit", MessageBoxButtons.YesNo);
            if (d == DialogResult.Yes)
            {
                this.closeClick = 1;
                try
                {
                    if (this.activeThread.ThreadState == ThreadState.Running && this.activeThread != null)
                    {
                        this.activeThread.Suspend();
                        this.exportThread = null;
                    }
                }
                catch
                {
                }

                this.Close();
            }
        }

        /// <summary>
        /// Runs however the form is closed, so closing the window directly also makes the worker
        /// stop at its next file. It does not cancel the close.
        /// </summary>
        private void ExportMSGOptions_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.closeClick = 1;
            try
            {
                if (this.activeThread.ThreadState == ThreadState.Running && this.activeThread != null)
                {
                    this.activeThread.Suspend();
                    this.exportThread = null;
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Maps the combo text to an action code; text that matches no entry falls back to "MSG".
        /// </summary>
        private void selectAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection leaves the current action unchanged.
            if (this.selectAction.SelectedIndex == -1)
                return;
            if (this.selectAction.Text == "PST -> MSG")
            {
                this.exportAction = "MSG";
                return;
            }
            if (this.selectAction.Text == "PST -> EML")
            {
                this.exportAction = "EML";
                return;
            }
            if (this.selectAction.Text == "PST -> VCF")
            {
                this.exportAction = "VCF";
                return;
            }
            if (this.selectAction.Text == "PST -> ICS")
            {
                this.exportAction = "ICS";
                return;
            }
            if (this.selectAction.Text == "OST -> MSG")
            {
                this.exportAction = "MSG_OST";
                return;
            }
            if (this.selectAction.Text == "OST -> EML")
            {
                this.exportAction = "EML_OST";
                return;
            }
            if (this.selectAction.Text == "OST -> ICS")
            {
                this.exportAction = "ICS_OST";
                return;
            }
            this.exportAction = "MSG";
        }

        private void ExportMSGOptions_Load(object sender, System.EventArgs e)
        {
            // Selecting the item here fires SelectedIndexChanged, which sets exportAction to
            // match the visible choice.
            int itemNo = this.selectAction.FindString("PST -> MSG");
            // FindString returns -1 when the entry is missing; the handler then returns early and
            // the constructor's "MSG" stays in place.
            this.selectAction.SelectedIndex = itemNo;
        }

        /// <summary>
        /// Designer pattern: components are disposed only on an explicit Dispose, not from a
        /// finalizer. The store in pst is not released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout that creates the controls, positions them, and wires the
        /// Click, SelectedIndexChanged, Load and FormClosing handlers. The combo box lists six
        /// actions, and the progress list runs in virtual mode with three columns.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportMSGOptions));
            this.txtSelectedPath = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSelectPath = new System.Windows.Forms.Button();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.progressBarPst = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.selectAction = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.listLog = new Welbelix.FastObjectListView();
            this.olvColumn1 = new Welbelix.OLVColumn();
            this.olvColumn2 = new Welbelix.OLVColumn();
            this.olvColumn3 = new Welbelix.OLVColumn();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listLog)).BeginInit();
            this.SuspendLayout();
            // 
            // txtSelectedPath
            // 
            this.txtSelectedPath.Enabled = false;
            this.txtSelectedPath.Location = new System.Drawing.Point(11, 16);
            this.txtSelectedPath.Multiline = true;
            this.txtSelectedPath.Name = "txtSelectedPath";
            this.txtSelectedPath.Size = new System.Drawing.Size(516, 27);
            this.txtSelectedPath.TabIndex = 5;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.btnSelectPath);
            this.groupBox1.Controls.Add(this.txtSelectedPath);
            this.groupBox1.Location = new System.Drawing.Point(9, 30);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(614, 56);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            // 
            // btnSelectPath
            // 
            this.btnSelectPath.Location = new System.Drawing.Point(533, 16);
            this.btnSelectPath.Name = "btnSelectPath";
            this.btnSelectPath.Size = new System.Drawing.Size(75, 28);
            this.btnSelectPath.TabIndex = 6;
            this.btnSelectPath.Text = "";
            this.btnSelectPath.UseVisualStyleBackColor = true;
            this.btnSelectPath.Click += new System.EventHandler(this.btnSelectPath_Click);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
            this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel1.Location = new System.Drawing.Point(13, 14);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(91, 13);
            this.linkLabel1.TabIndex = 13;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "";
            // 
            // btnOk
            // 
            this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOk.Location = new System.Drawing.Point(205, 537);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(120, 32);
            this.btnOk.TabIndex = 14;
            this.btnOk.Text = "OK";
            this.btnOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(331, 537);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 32);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // progressBarPst
            // 
            this.progressBarPst.Location = new System.Drawing.Point(11, 511);
            this.progressBarPst.Name = "progressBarPst";
            this.progressBarPst.Size = new System.Drawing.Size(612, 18);
            this.progressBarPst.TabIndex = 17;
            // 
            // lblProgress
            // 
            this.lblProgress.BackColor = System.Drawing.Color.Transparent;
            this.lblProgress.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgress.Location = new System.Drawing.Point(176, 486);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(447, 19);
            this.lblProgress.TabIndex = 18;
            // 
            // selectAction
            // 
            this.selectAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectAction.FormattingEnabled = true;
            this.selectAction.Items.AddRange(new object[] {
            "PST -> MSG",
            "PST -> ICS",
            "PST -> EML",
            "OST -> ICS",
            "OST -> EML",
            "PST -> VCF"});
            this.selectAction.Location = new System.Drawing.Point(6, 116);
            this.selectAction.Name = "selectAction";
            this.selectAction.Size = new System.Drawing.Size(617, 21);
            this.selectAction.TabIndex = 26;
            this.selectAction.SelectedIndexChanged += new System.EventHandler(this.selectAction_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(5, 95);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 14);
            this.label1.TabIndex = 25;
            this.label1.Text = "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 146);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 14);
            this.label2.TabIndex = 28;
            this.label2.Text = "";
            // 
            // listLog
            // 
            this.listLog.AllColumns.Add(this.olvColumn1);
            this.listLog.AllColumns.Add(this.olvColumn2);
            this.listLog.AllColumns.Add(this.olvColumn3);
            this.listLog.AllowColumnReorder = true;
            this.listLog.AllowDrop = true;
            this.listLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listLog.CellEditUseWholeCell = false;
            this.listLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn1,
            this.olvColumn2,
            this.olvColumn3});
            this.listLog.Cursor = System.Windows.Forms.Cursors.Default;
            this.listLog.FullRowSelect = true;
            this.listLog.GridLines = true;
            this.listLog.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listLog.HeaderUsesThemes = true;
            this.listLog.HeaderWordWrap = true;
            this.listLog.HideSelection = false;
            this.listLog.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.listLog.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.listLog.IncludeColumnHeadersInCopy = true;
            this.listLog.Location = new System.Drawing.Point(9, 166);
            this.listLog.Name = "listLog";
            this.listLog.SelectColumnsOnRightClickBehaviour = Welbelix.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.listLog.ShowGroups = false;
            this.listLog.ShowImagesOnSubItems = true;
            this.listLog.Size = new System.Drawing.Size(614, 317);
            this.listLog.TabIndex = 27;
            this.listLog.UseCompatibleStateImageBehavior = false;
            this.listLog.UseExplorerTheme = true;
            this.listLog.UseFiltering = true;
            this.listLog.View = System.Windows.Forms.View.Details;
            this.listLog.VirtualMode = true;
            // 
            // olvColumn1
            // 
            this.olvColumn1.AspectName = "";
            this.olvColumn1.FillsFreeSpace = true;
            this.olvColumn1.Text = "";
            this.olvColumn1.Width = 181;
            // 
            // olvColumn2
            // 
            this.olvColumn2.AspectName = "";
            this.olvColumn2.Text = "";
            this.olvColumn2.Width = 150;
            // 
            // olvColumn3
            // 
            this.olvColumn3.AspectName = "";
            this.olvColumn3.Text = "";
            this.olvColumn3.Width = 100;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(10, 489);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(160, 13);
            this.label3.TabIndex = 29;
            this.label3.Text = "";
            // 
            // ExportMSGOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(635, 581);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listLog);
            this.Controls.Add(this.selectAction);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.progressBarPst);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportMSGOptions";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "";
            this.Load += new System.EventHandler(this.ExportMSGOptions_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportMSGOptions_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listLog)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }

}
