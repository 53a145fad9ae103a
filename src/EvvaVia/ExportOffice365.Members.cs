/*
 * Uploads .msg files from checked source folders into an Exchange or Office 365 mailbox through
 * EWS. The login handler checks the inputs, tests the credentials on a separate thread through
 * Check_Connection, which replaces the static objExchangeService, and on success starts LoadData
 * on a BackgroundWorker. LoadData maps each checked tree node to a mailbox folder path relative to
 * the first node, gets or creates that folder with CreateFolderPath into rootFolder, then loads
 * each .msg with Aspose and passes it to SaveToExchange, which picks a save routine by message
 * class. Progress reaches the list view and labels through Invoke, and AskCancel, raised by the
 * exit button or by closing the form, stops the loop at the next file. Text, MIME, file and tree
 * helpers complete the class.
 */
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Microsoft.Exchange.WebServices.Data;
using Welbelix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using EvvaVia.Properties;

namespace EvvaVia
{
    public partial class ExportOffice365 : Form
    {
        private Button btn_exit;
        private ProgressBar progressBar1;
        private Label lbl_Progress;
        private FolderBrowserDialog folderBrowserDialog1;
        private Label lbl_version;
        private Label lbl_log;
        private FastObjectListView objectListView1;
        private OLVColumn olvColumn1;
        private OLVColumn olvColumn2;
        private OLVColumn olvColumn3;
        private Label lbl_mailbox_export_status;
        private GroupBox groupBox2;
        private Label label6;
        private ComboBox cmb_destination_office365;
        private TextBox txt_destination_domain;
        private Label Label1;
        private RadioButton rd_another_version;
        private RadioButton rd_office365;
        private TextBox txt_user_password;
        private TextBox txt_user_email;
        private Label Label5;
        private Label Label4;
        private Button btn_office365_login;
        private Label lbl_connection_status;
        private Label lbl_not_connected;
        private string sTraceFile;
        private string Exchange2013_URL;
        private Mime message;
        private Thread thread1;
        private ThreadStart RunObject;
        private PersonalStorage Pst_File;
        private PersonalStorage Dst_Pst_File;
        private FolderInfo SourcefolderInfo;
        private string CurrentMailBoxName;
        private int custID;
        private string TaskName;
        private string Job;
        private int IsThisDominoConverter;
        /// <summary>
        /// Stop flag shared by the UI thread and the loader: the exit button and FormClosing set it
        /// to 1, and LoadData checks it before each file and returns at once, so the export stops
        /// between files and no completion message appears. Nothing resets it to 0.
        /// </summary>
        private int AskCancel;
        /// <summary>
        /// Placed between the two halves of the connect-failure message; check_office365_connection
        /// clears it before each attempt.
        /// </summary>
        private string strCheckDuplicateInOutput;
        private StreamWriter sw;
        private string logFileName;
        /// <summary>
        /// These four hold the login inputs for the connection thread: a ThreadStart takes no
        /// arguments, so check_office365_connection stores them here and
        /// CheckOffice365_Connection_Thread reads them.
        /// </summary>
        private string loginuser;
        private string loginpassword;
        private string destinationversion;
        private string destinationhost;
        /// <summary>
        /// Connection result, written on the test thread and read by the login handler only after
        /// that thread has ended, so the handler sees the final value.
        /// </summary>
        private bool retVal = false;
        /// <summary>
        /// Target folder for the source folder being loaded. LoadData sets it once per checked node
        /// and SaveToExchange reads it for every message, so it must be set before any message of
        /// that folder is saved; null means the folder path could not be resolved.
        /// </summary>
        private Folder rootFolder;
        private List<savingLogProgress> logListData = null;
        /// <summary>
        /// Log row of the folder being loaded. It is a field, and the Invoke delegates read it when
        /// they run; Invoke waits until the UI thread has run the delegate, so they see the row of
        /// the current folder.
        /// </summary>
        private savingLogProgress savingLog = null;

        private Button btn_close;
        /// <summary>
        /// Supplies the caption of the login message boxes through pd_title, so it must be set
        /// before the login button is used.
        /// </summary>
        public Product ProductInfo { get; set; }
        public string SERVER { get; set; }
        public TreeView treeView { get; set; }
        /// <summary>
        /// Any value other than VersionFree, null included, limits LoadData to the first 30 .msg
        /// files of each folder.
        /// </summary>
        public string SoftwareAs { get; set; }
        /// <summary>
        /// Shown in the Mailbox column of every log row LoadData adds.
        /// </summary>
        public string DestinationStoreName { get; set; }
        public string SourceFolderPath { get; set; }
        /// <summary>
        /// Source folders as tree nodes. LoadData exports only the checked ones, and the full path
        /// of the first entry is the base removed from each checked path to give the mailbox folder
        /// path.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }

        /// <summary>
        /// Directory where SaveEmailAsMime writes each temporary .eml file; it is joined to the
        /// file name with a backslash and must be writable.
        /// </summary>
        public string tempPath { get; set; }

        public ExportOffice365()
        {
            // Creates the controls and wires the Load, FormClosing, click and CheckedChanged
            // handlers that the rest of the class relies on.
            InitializeComponent();
            sTraceFile = "00000";
            CurrentMailBoxName = "";
            strCheckDuplicateInOutput = "";
            loginuser = "";
            loginpassword = "";
            destinationversion = "";
            destinationhost = "";
        }

        /// <summary>
        /// Event-handler signature; replaces the value the constructor gave sTraceFile.
        /// </summary>
        private void ResetTraceFile(object sender, EventArgs e)
        {
            sTraceFile = "00001";
        }

        private void ExportOffice365_Load(object sender, EventArgs e)
        {
            // SERVER picks the login option shown first. "Exchange2010SP1" selects the on-premises
            // option; every other value, null included, selects Office 365.
            if (SERVER == "Exchange2010SP1")
            {
                // Checking this option fires rd_another_version_CheckedChanged, which enables the
                // host and version inputs for the other-version login.
                rd_another_version.Checked = true;
            }
            else
            {
                rd_office365.Checked = true;
            }
        }

        /// <summary>
        /// The destination host and version belong to the other-version option only.
        /// </summary>
        private void rd_another_version_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on unchecking too, so choosing the Office 365 option runs this
            // handler and disables the four controls again.
            Label1.Enabled = txt_destination_domain.Enabled = label6.Enabled = cmb_destination_office365.Enabled = rd_another_version.Checked;
        }

        /// <summary>
        /// Runs on the BackgroundWorker thread started after a successful login, so each control
        /// access goes through Invoke when InvokeRequired is true. For each checked node it adds a
        /// log row, resolves rootFolder, then walks the node's directory and saves each .msg file
        /// in turn. The outer catch ends the whole export silently, for example when FolderList is
        /// null; failures inside one folder end only that folder.
        /// </summary>
        public void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            try
            {
                logListData = new List<savingLogProgress>();

                foreach (clsFolderList objclsFolderList in FolderList)
                {
                    // Unchecked nodes get no log row and no mailbox folder.
                    if (objclsFolderList.TreeNode.Checked == true)
                    {
                        // One new row per checked folder, starting at zero; its counts are changed
                        // in place and RefreshObject redraws it.
                        savingLog = new savingLogProgress();
                        savingLog.mailbox_name = DestinationStoreName;
                        savingLog.folder_path = objclsFolderList.TreeNode.FullPath;
                        savingLog.loaded_message_count = 0;
                        savingLog.saved_message_count = 0;

                        // InvokeRequired is true on the worker thread; the else branch covers a
                        // direct call from the UI thread.
                        if (progressBar1.InvokeRequired)
                        {
                            progressBar1.Invoke((MethodInvoker)delegate
                            {
                                if (savingLog != null)
                                {
                                    objectListView1.AddObject(savingLog);
                                    objectListView1.RefreshObject(savingLog);
                                    // Scrolls so the row just added, the newest one, is visible.
                                    objectListView1.EnsureVisible(objectListView1.GetItemCount() - 1);
                                }
                            });
                        }
                        else
                        {
                            if (savingLog != null)
                            {
                                objectListView1.AddObject(savingLog);
                                objectListView1.RefreshObject(savingLog);
                                objectListView1.EnsureVisible(objectListView1.GetItemCount() - 1);
                            }
                        }

                        // The first entry's path is removed from this node's path to give the
                        // mailbox path. With the first node at C:\Src\Mail and this node at
                        // C:\Src\Mail\Inbox\Old, mappedPath is \Inbox\Old, which CreateFolderPath
                        // splits into Inbox and Old.
                        String longFolderPath = FolderList[0].TreeNode.FullPath;
                        String FullPath = objclsFolderList.TreeNode.FullPath;
                        String mappedPath = FullPath.Replace(longFolderPath, "");
                        // The first node maps to an empty path, so its messages go to a top-level
                        // mailbox folder named Archive rather than to the message root itself.
                        if (String.IsNullOrEmpty(mappedPath))
                        {
                            mappedPath = "Archive";
                        }

                        // The class passed here is always IPF.Email, so every folder created for
                        // this export gets the mail folder class whatever the messages inside are.
                        // A null result makes each message of this folder fail in SaveToExchange
                        // and be skipped.
                        rootFolder = FolderPath_To_Folder(mappedPath, "IPF.Email");
                        try
                        {
                            // The node's full path is used directly as a directory on disk, so the
                            // tree's separator and node texts must form a valid path; a missing
                            // directory throws and the folder-level catch skips the folder with
                            // its row left at zero.
                            DirectoryInfo dir1 = new DirectoryInfo(objclsFolderList.TreeNode.FullPath);
                            if (dir1.GetFiles().Count() > 0)
                            {
                                // fileCount counts every file, not only .msg files, while the
                                // bar's Value later takes SrNo, which counts only .msg files, so
                                // Value stays within Maximum.
                                int fileCount = dir1.GetFiles().Count();
                                if (lbl_Progress.InvokeRequired)
                                {
                                    lbl_Progress.Invoke((MethodInvoker)delegate
                                    {
                                        progressBar1.Maximum = fileCount;
                                        lbl_Progress.Text = "Loading folder : " + objclsFolderList.TreeNode.FullPath;
                                    });
                                }
                                else
                                {
                                    progressBar1.Maximum = fileCount;
                                    lbl_Progress.Text = "Loading folder : " + objclsFolderList.TreeNode.FullPath;
                                }

                                if (fileCount > 0)
                                {
                                    // Numbering restarts for each folder; SrNo counts .msg files
                                    // reached, whether or not they save.
                                    int SrNo = 0;
                                    foreach (FileInfo file in dir1.GetFiles())
                                    {
                                        // Checked before each file, so a stop request takes effect
                                        // between files; returning here also skips the completion
                                        // message below.
                                        if (AskCancel == 1)
                                        {
                                            return;
                                        }
                                        string extension = file.Extension;
                                        // An exact, case-sensitive comparison: a file ending in
                                        // .MSG or .Msg is neither loaded nor counted.
                                        if (extension == ".msg")
                                        {
                                            SrNo = SrNo + 1;
                                            // SrNo is raised before this test, so the 31st .msg
                                            // file is the first to trigger the break: with 50 .msg
                                            // files in a folder, files 1 to 30 are processed, the
                                            // rest ignored, and the next folder starts again at 1.
                                            if (SoftwareAs != "VersionFree")
                                            {
                                                if (SrNo > 30)
                                                {
                                                    break;
                                                }
                                            }
                                            // A message that fails to load or save is skipped and
                                            // not counted as saved; the loop continues with the
                                            // next file.
                                            try
                                            {
                                                // Aspose parses the file into a MAPI message; a
                                                // corrupt or unreadable file throws here and the
                                                // catch below skips it.
                                                MapiMessage mm = MapiMessage.FromFile(file.FullName);

                                                string subject = mm.Subject;

                                                // MessageClass comes from the file's own properties,
                                                // so the save routine follows the item type, not the
                                                // folder it came from.
                                                SaveToExchange(mm.MessageClass, mm);

                                                // Both counts change only after a successful save,
                                                // so a failed file leaves loaded_message_count at
                                                // the last successful number even though SrNo has
                                                // moved on.
                                                savingLog.loaded_message_count = SrNo;
                                                savingLog.saved_message_count++;

                                                if (progressBar1.InvokeRequired)
                                                {
                                                    progressBar1.Invoke((MethodInvoker)delegate
                                                    {
                                                        if (savingLog != null)
                                                        {
                                                            objectListView1.RefreshObject(savingLog);
                                                        }
                                                    });
                                                }
                                                else
                                                {
                                                    if (savingLog != null)
                                                    {
                                                        objectListView1.RefreshObject(savingLog);
                                                    }
                                                }

                                                if (lbl_Progress.InvokeRequired)
                                                {
                                                    lbl_Progress.Invoke((MethodInvoker)delegate
                                                    {
                                                        progressBar1.Value = SrNo;
                                                        // Shows the running .msg number and subject, such as
                                                        // 7 : Weekly report.
                                                        lbl_Progress.Text = SrNo + " : " + subject;
                                                    });
                                                }
                                                else
                                                {
                                                    lbl_Progress.Text = SrNo + " : " + subject;
                                                }
                                            }
                                            catch
                                            { }
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        { }
                    }
                }

                // The completion message is shown unless the upload is stopped or an exception
                // escapes the folder loop.
                // Per-file and per-folder failures do not stop it.
                if (lbl_Progress.InvokeRequired)
                {
                    lbl_Progress.Invoke((MethodInvoker)delegate
                    {
                        lbl_Progress.Text = "Export task completed!";
                        // The message box runs inside Invoke, so the worker thread waits until the
                        // user dismisses it before LoadData returns.
                        MessageBox.Show(Resources.exportprocesscompleted, Resources.info);
                    });
                }
                else
                {
                    lbl_Progress.Text = "Export task completed!";
                    MessageBox.Show(Resources.exportprocesscompleted, Resources.info);
                }
            }

            catch
            { }
        }

        /// <summary>
        /// Walks the path one segment at a time, starting from the mailbox's message root. An
        /// existing child with the same display name is reused; otherwise a child is created with a
        /// folder class derived from folderType. Returns the deepest folder reached, or null if
        /// binding the root or listing or creating a segment fails.
        /// </summary>
        private Folder CreateFolderPath(string longFolderPath, string folderType)
        {
            Folder rootpath;
            try
            {
                // Splits on the platform separator, a backslash on Windows; a leading separator
                // gives an empty first segment, which the loop skips. Example: \Inbox\Old gives an
                // empty segment, Inbox and Old.
                string[] folders = longFolderPath.Split(Path.DirectorySeparatorChar);
                string fldrType = "";

                // Translates the item class into a folder class. IPF.Email, which LoadData passes,
                // is not listed and falls to the last branch, which also yields IPF.Email.
                if (folderType == "IPM.Contact" || folderType == "IPM.DistList")
                {
                    fldrType = "IPF.Contact";
                }
                else if (folderType == "IPM.Task" || folderType == "IPM.TaskRequest")
                {
                    fldrType = "IPF.Task";
                }
                else if (folderType == "IPM.Appointment" || folderType == "IPM.Schedule")
                {
                    fldrType = "IPF.Appointment";
                }
                else if (folderType == "IPM.Activity" || folderType == "IPM.StickyNote")
                {
                    fldrType = "IPF.Note";
                }
                else if (folderType == "IPM.Post" || folderType == "IPC.IMAP.PstMsg")
                {
                    fldrType = "IPF.Post";
                }
                else
                {
                    fldrType = "IPF.Email";
                }

                // Each path is resolved from the top of the mailbox's message tree, so mapped
                // paths are never relative to a previously resolved folder.
                Folder parentFolder = Folder.Bind(objExchangeService, WellKnownFolderName.MsgFolderRoot);
                foreach (string folder in folders)
                {
                    if (!string.IsNullOrEmpty(folder))
                    {
                        if (objExchangeService != null)
                        {
                            try
                            {
                                // Lists the direct children of the current parent in one request
                                // for up to int.MaxValue items; only one level is read, so
                                // matching is by name under this parent.
                                FindFoldersResults findResults = objExchangeService.FindFolders(parentFolder.Id, new FolderView(int.MaxValue));

                                bool exists = false;
                                foreach (Folder fol in findResults)
                                {
                                    // Exact, case-sensitive display-name match. The loop does not
                                    // stop at the first hit, so if two children share the name the
                                    // last one listed becomes the parent.
                                    if (fol.DisplayName == folder)
                                    {
                                        exists = true;
                                        parentFolder = fol;
                                    }
                                }
                                if (exists == false)
                                {
                                    if (fldrType == "")
                                    {
                                        if (folder == "Inbox")
                                        {
                                            fldrType = "IPF.Email";
                                        }
                                        else if (folder == "Journal")
                                        {
                                            fldrType = "IPF.Post";
                                        }
                                        else if (folder == "Contacts")
                                        {
                                            fldrType = "IPF.Contact";
                                        }
                                        else if (folder == "Tasks")
                                        {
                                            fldrType = "IPF.Task";
                                        }
                                        else if (folder == "IPM.Activity")
                                        {
                                            fldrType = "IPF.Note";
                                        }
                                        else if (folder == "Calendar")
                                        {
                                            fldrType = "IPF.Appointment";
                                        }
                                        else
                                        {
                                            fldrType = "IPF.Email";
                                        }
                                    }

                                    // The new folder is saved under the current parent and then
                                    // becomes the parent, so the remaining segments are created
                                    // beneath it; a later folder sharing this prefix finds it
                                    // through FindFolders instead of creating a second one.
                                    Folder newFolder = new Folder(objExchangeService);
                                    newFolder.DisplayName = folder;
                                    newFolder.FolderClass = fldrType;
                                    newFolder.Save(parentFolder.Id);
                                    parentFolder = newFolder;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Rethrown to the outer catch, which turns any failure into a null
                                // result; folders already created for earlier segments stay in the
                                // mailbox.
                                throw;
                            }
                        }
                    }
                }
                rootpath = parentFolder;
            }
            catch (Exception ex)
            {
                rootpath = null;
            }
            return rootpath;
        }

        /// <summary>
        /// Returns the folder CreateFolderPath resolves, null included; if that call itself throws,
        /// the mailbox's Inbox is bound and returned instead.
        /// </summary>
        private Folder FolderPath_To_Folder(String longFolderPath, string folderType)
        {
            try
            {
                return CreateFolderPath(longFolderPath, folderType);
            }

            catch (Exception ex)
            {
                return Folder.Bind(objExchangeService, WellKnownFolderName.Inbox);
            }
        }

        /// <summary>
        /// Chooses a save routine by message class, and any class not listed is saved as a full
        /// MIME mail. When rootFolder is null, nothing is saved and the caller gets an error.
        /// </summary>
        private void SaveToExchange(string messageClass, MapiMessage mm)
        {
            try
            {
                if (rootFolder != null)
                {
                    try
                    {
                        if (messageClass == "IPF.Email" || messageClass == "IPM.Document")
                        {
                            SaveEmailAsMime(rootFolder.Id, mm);
                        }
                        else if (messageClass == "IPF.Post" || messageClass == "IPM.Contact")
                        {
                            SaveContact(rootFolder.Id, mm);
                        }
                        else if (messageClass == "IPF.Contact" || messageClass == "IPM.Appointment")
                        {
                            SaveCalendar(rootFolder.Id, mm);
                        }
                        else if (messageClass == "IPF.Appointment" || messageClass == "IPM.Task")
                        {
                            SaveTask(rootFolder.Id, mm);
                        }
                        else if (messageClass == "IPF.Note" || messageClass == "IPM.Note")
                        {
                            SaveEmailAsMime(rootFolder.Id, mm);
                        }
                        else
                        {
                            SaveEmailAsMime(rootFolder.Id, mm);
                        }
                    }
                    catch (Exception ex)
                    {
                        throw;
                    }
                }
                else
                {
                    throw new ArgumentNullException(nameof(rootFolder));
                }
            }
            catch
            {
                // Rethrows so LoadData's per-file catch skips the message and leaves its saved
                // count unchanged.
                throw;
            }
        }

        /// <summary>
        /// Copies a MAPI contact field by field into a new EWS Contact and saves it to the given
        /// folder with the shared static service. The fields sit in separate try blocks, so an
        /// error in one block drops only the rest of that block; only a failed conversion or save
        /// reaches the outer catch, which shows the error and rethrows.
        /// </summary>
        private static void SaveContact(FolderId RootFolder, MapiMessage mm)
        {
            try
            {
                Contact item = new Contact(objExchangeService);

                // These start empty and are filled only from non-empty source values; the first
                // MapiContact is replaced by the converted item below.
                MapiContact mapiContact = new MapiContact();
                PhysicalAddressEntry homeAddress = new PhysicalAddressEntry();
                PhysicalAddressEntry workAddress = new PhysicalAddressEntry();
                PhysicalAddressEntry otherAddress = new PhysicalAddressEntry();

                EmailAddress address1 = new EmailAddress();
                EmailAddress address2 = new EmailAddress();
                EmailAddress address3 = new EmailAddress();

                // The cast fails for any item that is not a contact, which ends the method through
                // the outer catch before anything is saved.
                mapiContact = (MapiContact)mm.ToMapiMessageItem();

                string displayName = mapiContact.NameInfo.DisplayName;
                if (!string.IsNullOrEmpty(displayName))
                {
                    try
                    {
                        item.DisplayName = displayName;
                    }
                    catch
                    { }
                }

                try
                {
                    item.GivenName = mapiContact.NameInfo.GivenName;
                    item.MiddleName = mapiContact.NameInfo.MiddleName;
                    item.Surname = mapiContact.NameInfo.Surname;
                    // Files the contact as Surname, GivenName, independent of the display name
                    // copied above.
                    item.FileAsMapping = FileAsMapping.SurnameCommaGivenName;
                }
                catch
                { }

                // Everything from company name to the three postal addresses shares this try
                // block, so a failure midway, such as a null sub-object, also skips the address
                // assignments at its end and the contact is saved without postal addresses.
                try
                {
                    string companyName = mapiContact.ProfessionalInfo.CompanyName;
                    if (!string.IsNullOrEmpty(companyName))
                    {
                        item.CompanyName = companyName;
                    }

                    string dept = mapiContact.ProfessionalInfo.DepartmentName;
                    if (!string.IsNullOrEmpty(dept))
                    {
                        item.Department = dept;
                    }

                    string managerName = mapiContact.ProfessionalInfo.ManagerName;
                    if (!string.IsNullOrEmpty(managerName))
                    {
                        item.Manager = managerName;
                    }

                    string officeName = mapiContact.ProfessionalInfo.OfficeLocation;
                    if (!string.IsNullOrEmpty(officeName))
                    {
                        item.OfficeLocation = officeName;
                    }

                    string profession = mapiContact.ProfessionalInfo.Profession;
                    if (!string.IsNullOrEmpty(profession))
                    {
                        item.Profession = profession;
                    }

                    string title = mapiContact.ProfessionalInfo.Title;
                    if (!string.IsNullOrEmpty(title))
                    {
                        item.JobTitle = title;
                    }

                    string assistant = mapiContact.ProfessionalInfo.Assistant;
                    if (!string.IsNullOrEmpty(assistant))
                    {
                        item.AssistantName = assistant;
                    }

                    string businessHomePage = mapiContact.PersonalInfo.BusinessHomePage;
                    if (!string.IsNullOrEmpty(businessHomePage))
                    {
                        item.BusinessHomePage = businessHomePage;
                    }

                    string spouseName = mapiContact.PersonalInfo.SpouseName;
                    if (!string.IsNullOrEmpty(spouseName))
                    {
                        item.SpouseName = spouseName;
                    }

                    // Address and Street both write Street; Street is copied later and wins when
                    // both are set, so a full address text is replaced by the single street line.
                    string homeaddress = mapiContact.PhysicalAddresses.HomeAddress.Address;
                    if (!string.IsNullOrEmpty(homeaddress))
                    {
                        homeAddress.Street = homeaddress;
                    }

                    string homecity = mapiContact.PhysicalAddresses.HomeAddress.City;
                    if (!string.IsNullOrEmpty(homecity))
                    {
                        homeAddress.City = homecity;
                    }

                    string homeCountry = mapiContact.PhysicalAddresses.HomeAddress.Country;
                    if (!string.IsNullOrEmpty(homeCountry))
                    {
                        homeAddress.CountryOrRegion = homeCountry;
                    }

                    string homeCountrycode = mapiContact.PhysicalAddresses.HomeAddress.CountryCode;
                    if (!string.IsNullOrEmpty(homeCountrycode))
                    {
                        homeAddress.CountryOrRegion = homeAddress.CountryOrRegion + homeCountrycode;
                    }

                    string homePostalCode = mapiContact.PhysicalAddresses.HomeAddress.PostalCode;
                    if (!string.IsNullOrEmpty(homePostalCode))
                    {
                        homeAddress.PostalCode = homePostalCode;
                    }

                    string homeStateOrProvince = mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(homeStateOrProvince))
                    {
                        homeAddress.State = homeStateOrProvince;
                    }

                    string homestreet = mapiContact.PhysicalAddresses.HomeAddress.Street;
                    if (!string.IsNullOrEmpty(homestreet))
                    {
                        homeAddress.Street = homestreet;
                    }

                    string workAddresses = mapiContact.PhysicalAddresses.WorkAddress.Address;
                    if (!string.IsNullOrEmpty(workAddresses))
                    {
                        workAddress.Street = workAddresses;
                    }

                    string workCity = mapiContact.PhysicalAddresses.WorkAddress.City;
                    if (!string.IsNullOrEmpty(workCity))
                    {
                        workAddress.City = workCity;
                    }

                    string workCountry = mapiContact.PhysicalAddresses.WorkAddress.Country;
                    if (!string.IsNullOrEmpty(workCountry))
                    {
                        workAddress.CountryOrRegion = workCountry;
                    }

                    string workPostalCode = mapiContact.PhysicalAddresses.WorkAddress.PostalCode;
                    if (!string.IsNullOrEmpty(workPostalCode))
                    {
                        workAddress.PostalCode = workPostalCode;
                    }

                    string workStateOrProvince = mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(workStateOrProvince))
                    {
                        workAddress.State = workStateOrProvince;
                    }

                    string workStreet = mapiContact.PhysicalAddresses.WorkAddress.Street;
                    if (!string.IsNullOrEmpty(workStreet))
                    {
                        workAddress.Street = workStreet;
                    }

                    string otherAddresses = mapiContact.PhysicalAddresses.OtherAddress.Address;
                    if (!string.IsNullOrEmpty(otherAddresses))
                    {
                        otherAddress.Street = otherAddresses;
                    }

                    string otherCity = mapiContact.PhysicalAddresses.OtherAddress.City;
                    if (!string.IsNullOrEmpty(otherCity))
                    {
                        otherAddress.City = otherCity;
                    }

                    string otherCountry = mapiContact.PhysicalAddresses.OtherAddress.Country;
                    if (!string.IsNullOrEmpty(otherCountry))
                    {
                        otherAddress.CountryOrRegion = otherCountry;
                    }

                    string otherPostalCode = mapiContact.PhysicalAddresses.OtherAddress.PostalCode;
                    if (!string.IsNullOrEmpty(otherPostalCode))
                    {
                        otherAddress.PostalCode = otherPostalCode;
                    }

                    string otherStateOrProvince = mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(otherStateOrProvince))
                    {
                        otherAddress.State = otherStateOrProvince;
                    }

                    string otherStreet = mapiContact.PhysicalAddresses.OtherAddress.Street;
                    if (!string.IsNullOrEmpty(otherStreet))
                    {
                        otherAddress.Street = otherStreet;
                    }

                    // All three entries are assigned even when nothing was copied into them.
                    item.PhysicalAddresses[PhysicalAddressKey.Home] = homeAddress;
                    item.PhysicalAddresses[PhysicalAddressKey.Business] = workAddress;
                    item.PhysicalAddresses[PhysicalAddressKey.Other] = otherAddress;
                }
                catch
                { }

                try
                {
                    // A slot is stored when either its name or its address is present: a second
                    // address with only a display name still fills EmailAddress2, with no address
                    // part.
                    bool addressEmail1 = false;
                    string email1Name = mapiContact.ElectronicAddresses.Email1.DisplayName;
                    if (!string.IsNullOrEmpty(email1Name))
                    {
                        address1.Name = email1Name;
                        addressEmail1 = true;
                    }

                    string email1Address = mapiContact.ElectronicAddresses.Email1.EmailAddress;
                    if (!string.IsNullOrEmpty(email1Address))
                    {
                        address1.Address = email1Address;
                        addressEmail1 = true;
                    }

                    bool addressEmail2 = false;
                    string email2Name = mapiContact.ElectronicAddresses.Email2.DisplayName;
                    if (!string.IsNullOrEmpty(email2Name))
                    {
                        address2.Name = email2Name;
                        addressEmail2 = true;
                    }

                    string email2Address = mapiContact.ElectronicAddresses.Email2.EmailAddress;
                    if (!string.IsNullOrEmpty(email2Address))
                    {
                        address2.Address = email2Address;
                        addressEmail2 = true;
                    }

                    bool addressEmail3 = false;
                    string email3Name = mapiContact.ElectronicAddresses.Email3.DisplayName;
                    if (!string.IsNullOrEmpty(email3Name))
                    {
                        address3.Name = email3Name;
                        addressEmail3 = true;
                    }

                    string email3Address = mapiContact.ElectronicAddresses.Email3.EmailAddress;
                    if (!string.IsNullOrEmpty(email3Address))
                    {
                        address3.Address = email3Address;
                        addressEmail3 = true;
                    }

                    if (addressEmail1)
                    {
                        item.EmailAddresses[EmailAddressKey.EmailAddress1] = address1;
                    }
                    if (addressEmail2)
                    {
                        item.EmailAddresses[EmailAddressKey.EmailAddress2] = address2;
                    }
                    if (addressEmail3)
                    {
                        item.EmailAddresses[EmailAddressKey.EmailAddress3] = address3;
                    }

                }
                catch
                { }

                // Phone numbers, fax numbers, initials, nickname and body share this try block, so
                // an error on any phone field also loses the initials, nickname and body.
                try
                {
                    string assistantTelephoneNumber = mapiContact.Telephones.AssistantTelephoneNumber;
                    if (!string.IsNullOrEmpty(assistantTelephoneNumber))
                    {
                        item.PhoneNumbers[PhoneNumberKey.AssistantPhone] = assistantTelephoneNumber;
                    }

                    string business2TelephoneNumber = mapiContact.Telephones.Business2TelephoneNumber;
                    if (!string.IsNullOrEmpty(business2TelephoneNumber))
                    {
                        item.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = business2TelephoneNumber;
                    }

                    string businessTelephoneNumber = mapiContact.Telephones.BusinessTelephoneNumber;
                    if (!string.IsNullOrEmpty(businessTelephoneNumber))
                    {
                        item.PhoneNumbers[PhoneNumberKey.BusinessPhone] = businessTelephoneNumber;
                    }

                    string callbackTelephoneNumber = mapiContact.Telephones.CallbackTelephoneNumber;
                    if (!string.IsNullOrEmpty(callbackTelephoneNumber))
                    {
                        item.PhoneNumbers[PhoneNumberKey.Callback] = callbackTelephoneNumber;
                    }

                    // Both fax numbers are read from the electronic addresses, not from
                    // Telephones, and stored in the phone number list.
                    string fax = mapiContact.ElectronicAddresses.HomeFax.FaxNumber;
                    if (!string.IsNullOrEmpty(fax))
                    {
                        item.PhoneNumbers[PhoneNumberKey.HomeFax] = fax;
                    }

                    string businessFax = mapiContact.ElectronicAddresses.BusinessFax.FaxNumber;
                    if (!string.IsNullOrEmpty(businessFax))
                    {
                        item.PhoneNumbers[PhoneNumberKey.BusinessFax] = businessFax;
                    }

                    string carTelephoneNumber = mapiContact.Telephones.CarTelephoneNumber;
                    if (!string.IsNullOrEmpty(carTelephoneNumber))
                    {
                        item.PhoneNumbers[PhoneNumberKey.CarPhone] = carTelephoneNumber;
                    }

                    string companyMainTelephoneNumber = mapiContact.Telephones.CompanyMainTelephoneNumber;
                    if (!string.IsNullOrEmpty(companyMainTelephoneNumber))
                    {
                        item.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = companyMainTelephoneNumber;
                    }

                    string home2TelephoneNumber = mapiContact.Telephones.Home2TelephoneNumber;
                    if (!string.IsNullOrEmpty(home2TelephoneNumber))
                    {
                        item.PhoneNumbers[PhoneNumberKey.HomePhone2] = home2TelephoneNumber;
                    }

                    string homeTelephoneNumber = mapiContact.Telephones.HomeTelephoneNumber;
                    if (!string.IsNullOrEmpty(homeTelephoneNumber))
                    {
                        item.PhoneNumbers[PhoneNumberKey.HomePhone] = homeTelephoneNumber;
                    }

                    string IsdnNumber = mapiContact.Telephones.IsdnNumber;
                    if (!string.IsNullOrEmpty(IsdnNumber))
                    {
                        item.PhoneNumbers[PhoneNumberKey.Isdn] = IsdnNumber;
                    }

                    string mobilePhone = mapiContact.Telephones.MobileTelephoneNumber;
                    if (!string.IsNullOrEmpty(mobilePhone))
                    {
                        item.PhoneNumbers[PhoneNumberKey.MobilePhone] = mobilePhone;
                    }

                    string otherPhone = mapiContact.Telephones.OtherTelephoneNumber;
                    if (!string.IsNullOrEmpty(otherPhone))
                    {
                        item.PhoneNumbers[PhoneNumberKey.OtherTelephone] = otherPhone;
                    }

                    string pagerPhone = mapiContact.Telephones.PagerTelephoneNumber;
                    if (!string.IsNullOrEmpty(pagerPhone))
                    {
                        item.PhoneNumbers[PhoneNumberKey.Pager] = pagerPhone;
                    }

                    string primaryPhone = mapiContact.Telephones.PrimaryTelephoneNumber;
                    if (!string.IsNullOrEmpty(primaryPhone))
                    {
                        item.PhoneNumbers[PhoneNumberKey.PrimaryPhone] = primaryPhone;
                    }

                    string radioPhone = mapiContact.Telephones.RadioTelephoneNumber;
                    if (!string.IsNullOrEmpty(radioPhone))
                    {
                        item.PhoneNumbers[PhoneNumberKey.RadioPhone] = radioPhone;
                    }

                    string TelexNumber = mapiContact.Telephones.TelexNumber;
                    if (!string.IsNullOrEmpty(TelexNumber))
                    {
                        item.PhoneNumbers[PhoneNumberKey.Telex] = TelexNumber;
                    }

                    string ttyPhone = mapiContact.Telephones.TtyTddPhoneNumber;
                    if (!string.IsNullOrEmpty(ttyPhone))
                    {
                        item.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = ttyPhone;
                    }

                    string initials = mapiContact.NameInfo.Initials;
                    if (!string.IsNullOrEmpty(initials))
                    {
                        item.Initials = initials;
                    }

                    string nickname = mapiContact.NameInfo.Nickname;
                    if (!string.IsNullOrEmpty(nickname))
                    {
                        item.NickName = nickname;
                    }

                    string body = mapiContact.Body;
                    if (!string.IsNullOrEmpty(body))
                    {
                        item.Body = body;
                    }
                }
                catch
                { }

                try
                {
                    item.Save(RootFolder);
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                // Shows the error text in a message box from whatever thread runs the save, then
                // rethrows so the caller's per-file catch skips the message.
                MessageBox.Show(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Saves only the subject and a plain-text body as an IPM.Note, so sender, recipients,
        /// attachments and HTML formatting of mm are not carried over. Every failure is swallowed,
        /// so the caller cannot tell whether an item was saved.
        /// </summary>
        private static void SaveEmail(FolderId fldr, MapiMessage mm)
        {
            try
            {
                EmailMessage em = new EmailMessage(objExchangeService);

                try
                {
                    em.Body = new MessageBody(BodyType.Text, mm.Body);
                    em.ItemClass = "IPM.Note";
                    em.Subject = mm.Subject;
                }
                catch
                { }

                try
                {
                    em.Save(fldr);
                }
                catch (Exception ex)
                {
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Builds an EWS Appointment from the converted MAPI calendar item and saves it with the
        /// shared static service; only a failed save reaches the caller.
        /// </summary>
        private static void SaveCalendar(FolderId Root, MapiMessage mm)
        {
            try
            {
                Appointment item = new Appointment(objExchangeService);
                MapiCalendar mapiCalendar = new MapiCalendar();
                try
                {
                    // The conversion and all field copies share one try block with an empty catch:
                    // if the item is not a calendar item or any step throws, the remaining fields
                    // are skipped but the appointment is still saved with what was set.
                    mapiCalendar = (MapiCalendar)mm.ToMapiMessageItem();

                    item.Body = mapiCalendar.Body;
                    if (mapiCalendar.Attachments.Count > 0)
                    {
                        // Each attachment has its own try, so one unreadable attachment does not
                        // stop the others.
                        foreach (MapiAttachment attachment in mapiCalendar.Attachments)
                        {
                            try
                            {
                                item.Attachments.AddFileAttachment(attachment.FileName, attachment.BinaryData);
                            }
                            catch
                            { }
                        }
                    }

                    item.Start = mapiCalendar.StartDate;
                    item.Subject = mapiCalendar.Subject;
                    item.Location = mapiCalendar.Location;
                    item.End = (DateTime)mapiCalendar.EndDate;
                }
                catch
                { }
                try
                {
                    item.Save(Root);
                }
                catch (Exception ex)
                {
                    throw;
                }
          
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Same as the overload below, except that the caller supplies the service instead of using
        /// the shared static one, and a failed save is swallowed instead of passed on.
        /// </summary>
        private static void SaveTask(ExchangeService service, FolderId Root, MapiMessage mm)
        {
            try
            {
                Task t = new Task(service);
                // The conversion sits outside the field block, so an item that is not a task fails
                // the whole method before any save; this overload swallows that failure.
                MapiTask mapiTask = (MapiTask)mm.ToMapiMessageItem();
                try
                {
                    t.Body = mapiTask.Body;
                    if (mapiTask.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment attachment in mapiTask.Attachments)
                        {
                            try
                            {
                                t.Attachments.AddFileAttachment(attachment.FileName, attachment.BinaryData);
                            }
                            catch
                            { }
                        }
                    }

                    // If a date cast throws, the fields after it are skipped, but the task is
                    // still saved with the body, attachments and any fields set so far.
                    t.StartDate = (DateTime)mapiTask.StartDate;
                    t.Subject = mapiTask.Subject;
                    t.DueDate = (DateTime)mapiTask.DueDate;
                }
                catch
                { }
                try
                {
                    t.Save(Root);
                }
                catch (Exception ex)
                {
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Uses the shared static service and passes every failure, including a failed conversion
        /// or save, on to the caller.
        /// </summary>
        private static void SaveTask(FolderId Root, MapiMessage mm)
        {
            try
            {
                Task t = new Task(objExchangeService);
                // A non-task item fails this cast and the exception reaches SaveToExchange's
                // caller, which skips the message.
                MapiTask mapiTask = (MapiTask)mm.ToMapiMessageItem();

                try
                {
                    t.Body = mapiTask.Body;
                    if (mapiTask.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment attachment in mapiTask.Attachments)
                        {
                            try
                            {
                                t.Attachments.AddFileAttachment(attachment.FileName, attachment.BinaryData);
                            }
                            catch
                            { }
                        }
                    }

                    t.StartDate = (DateTime)mapiTask.StartDate;
                    t.Subject = mapiTask.Subject;
                    t.DueDate = (DateTime)mapiTask.DueDate;
                }
                catch
                { }
                try
                {
                    t.Save(Root);
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Produces a random decimal name for temporary files by folding a new GUID's 16 bytes into
        /// one 32-bit value.
        /// </summary>
        public string GetFormNumber()
        {
            byte[] buffer = Guid.NewGuid().ToByteArray();
            // XOR of the four 32-bit words keeps the full range from 0 to 4294967295.
            uint iRetVal = BitConverter.ToUInt32(buffer, 0) ^
                            BitConverter.ToUInt32(buffer, 4) ^
                            BitConverter.ToUInt32(buffer, 8) ^
                            BitConverter.ToUInt32(buffer, 12);

            // D10 pads to ten digits, the width of the largest uint, so every result has exactly
            // ten digits: 42 becomes 0000000042.
            return iRetVal.ToString("D10");

        }

        /// <summary>
        /// Uploads a message as full MIME so headers, formatting and attachments travel together:
        /// Aspose writes it to a temporary .eml file, the bytes are read back and the file deleted,
        /// and EWS saves the bytes as MIME content in the target folder. It is an instance method
        /// because it reads tempPath.
        /// </summary>
        private void SaveEmailAsMime(FolderId Root, MapiMessage mm)
        {
            try
            {
                string emlfile = tempPath + @"\" + GetFormNumber() + ".eml";

                mm.Save(emlfile, Aspose.Email.SaveOptions.DefaultEml);

                EmailMessage ob = new EmailMessage(objExchangeService);
                byte[] attachmentContent = System.IO.File.ReadAllBytes(emlfile);
                // Deleted right after reading and before the upload, so a failed save leaves no
                // temporary file behind.
                File.Delete(emlfile);
                ob.MimeContent = new MimeContent("UTF-8", attachmentContent);

                // The message-flags property is set on the same item, so it is sent in the same
                // Save call as the MIME content.
                ExtendedPropertyDefinition PidTagMessageFlags = new ExtendedPropertyDefinition(0xE07, Microsoft.Exchange.WebServices.Data.MapiPropertyType.Integer);

                ob.SetExtendedProperty(PidTagMessageFlags, 1);

                try
                {
                    ob.Save(Root);
                }
                catch (Exception ex)
                {
                    // Rethrown so LoadData skips the file and leaves its saved count unchanged.
                    throw;
                }

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Decodes the bytes with StreamReader's defaults: UTF-8 unless a byte order mark names
        /// another encoding. An empty array gives an empty string; a null array throws.
        /// </summary>
        private static string BytesToText(byte[] file)
        {
            using (MemoryStream ms = new MemoryStream(file))
            {
                using (StreamReader sr = new StreamReader(ms))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Removes each CR and LF instead of replacing them, so lines run together: a, CRLF, b
        /// becomes ab. A null input throws.
        /// </summary>
        private string RemoveLineBreaks(string Filein)
        {
            Filein = Filein.Replace("\r", "");
            return Filein.Replace("\n", string.Empty);
        }

        /// <summary>
        /// Creates or overwrites the file with the whole array and reports success as a bool; any
        /// exception is written to the console and gives false instead of propagating.
        /// </summary>
        public bool ByteArrayToFile(string _FileName, byte[] _ByteArray)
        {
            try
            {
                System.IO.FileStream _FileStream = new System.IO.FileStream(_FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                // Writes a block of bytes to this stream using data from a byte array.
                _FileStream.Write(_ByteArray, 0, _ByteArray.Length);

                // close file stream
                _FileStream.Close();

                return true;
            }
            catch (Exception _Exception)
            {
                Console.WriteLine("Exception caught in process: {0}", _Exception.ToString());
            }

            // error occured, return false
            return false;
        }

        /// <summary>
        /// Builds a multipart/mixed MIME message from flat strings, with here as the From list, and
        /// writes it to fileName, returning that name. Addresses, date, attachments and body each
        /// have their own catch, so a bad part is dropped and the rest is still written; the outer
        /// catch hides a failed write, so the returned name does not prove the file exists.
        /// </summary>
        private string CreateEML(string fileName, string messageName, string Body, string BodyType, string attachment, string here, string to, string cc, string bcc, string send_date, string subject)
        {
            string attachmentName = "";

            try
            {
                // Create a new empty message.
                Mime message = new Mime();

                MimeEntity mainEntity = message.MainEntity;

                mainEntity.To = new AddressList();
                // A null to throws here and ends the method through the outer catch, so no file is
                // written.
                to = to.Trim();
                if (to != "")
                {
                    try
                    {
                        // Recipients must be separated by a comma followed by one space; a bare
                        // comma keeps both addresses in one entry.
                        string[] tos = System.Text.RegularExpressions.Regex.Split(to, ", ");
                        foreach (var toMail in tos)
                        {
                            if (toMail != "")
                            {
                                // Splitting at < separates display name from address. Example:
                                // Sales <box> gives the display name Sales with its trailing space
                                // kept and the address box once > is removed; text without < is
                                // used whole as the address.
                                string[] displayEmail = System.Text.RegularExpressions.Regex.Split(toMail, "<");

                                int count = displayEmail.Length;
                                string displayName = "", email = "";
                                if (count == 1)
                                {
                                    mainEntity.To.Add(new MailboxAddress(toMail));
                                }
                                else
                                {
                                    if (count > 1)
                                    {
                                        displayName = displayEmail[0];
                                        email = displayEmail[1];
                                        email = email.Replace(">", "");
                                    }
                                    // When both halves match, as in box<box>, only the
                                    // single-argument address form is added.
                                    if (displayName == email)
                                    {
                                        mainEntity.To.Add(new MailboxAddress(displayName));
                                    }
                                    else
                                    {
                                        mainEntity.To.Add(new MailboxAddress(displayName, email));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    { }
                }

                // From, Cc and Bcc use the same parsing as To, but each list is created only when
                // its input is not empty, while To is always set. Here the test comes before Trim,
                // so whitespace-only input yields an empty From list.
                if (here != "")
                {
                    try
                    {
                        mainEntity.From = new AddressList();
                        here = here.Trim();
                        string[] froms = System.Text.RegularExpressions.Regex.Split(here, ", ");
                        foreach (var fromMail in froms)
                        {
                            if (fromMail != "")
                            {
                                string[] displayEmail = System.Text.RegularExpressions.Regex.Split(fromMail, "<");

                                int count = displayEmail.Length;
                                if (count == 1)
                                {
                                    mainEntity.From.Add(new MailboxAddress(fromMail));
                                }
                                else
                                {
                                    string displayName = "", email = "";
                                    if (count > 1)
                                    {
                                        displayName = displayEmail[0];
                                        email = displayEmail[1];
                                        email = email.Replace(">", "");
                                    }
                                    if (displayName == email)
                                    {
                                        mainEntity.From.Add(new MailboxAddress(displayName));
                                    }
                                    else
                                    {
                                        mainEntity.From.Add(new MailboxAddress(displayName, email));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    { }
                }

                if (cc != "")
                {
                    try
                    {
                        mainEntity.Cc = new AddressList();
                        cc = cc.Trim();
                        string[] ccs = System.Text.RegularExpressions.Regex.Split(cc, ", ");
                        foreach (var CCMail in ccs)
                        {
                            if (CCMail != "")
                            {
                                string[] displayEmail = System.Text.RegularExpressions.Regex.Split(CCMail, "<");

                                int count = displayEmail.Length;
                                if (count == 1)
                                {
                                    mainEntity.Cc.Add(new MailboxAddress(CCMail));
                                }
                                else
                                {
                                    string displayName = "", email = "";
                                    if (count > 1)
                                    {
                                        displayName = displayEmail[0];
                                        email = displayEmail[1];
                                        email = email.Replace(">", "");
                                    }
                                    if (displayName == email)
                                    {
                                        mainEntity.Cc.Add(new MailboxAddress(displayName));
                                    }
                                    else
                                    {
                                        mainEntity.Cc.Add(new MailboxAddress(displayName, email));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    { }
                }

                if (bcc != "")
                {
                    try
                    {
                        mainEntity.Bcc = new AddressList();
                        bcc = bcc.Trim();
                        string[] bccs = System.Text.RegularExpressions.Regex.Split(bcc, ", ");
                        foreach (var BCCMail in bccs)
                        {
                            if (BCCMail != "")
                            {
                                string[] displayEmail = System.Text.RegularExpressions.Regex.Split(BCCMail, "<");

                                int count = displayEmail.Length;
                                if (count == 1)
                                {
                                    mainEntity.Bcc.Add(new MailboxAddress(BCCMail));
                                }
                                else
                                {
                                    string displayName = "", email = "";
                                    if (count > 1)
                                    {
                                        displayName = displayEmail[0];
                                        email = displayEmail[1];
                                        email = email.Replace(">", "");
                                    }
                                    if (displayName == email)
                                    {
                                        mainEntity.Bcc.Add(new MailboxAddress(displayName));
                                    }
                                    else
                                    {
                                        mainEntity.Bcc.Add(new MailboxAddress(displayName, email));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    { }
                }

                // DateTime.Parse uses the current culture; text it cannot read is ignored and no
                // date is assigned.
                if (send_date != null && send_date != "")
                {
                    try
                    {
                        mainEntity.Date = DateTime.Parse(send_date);
                    }
                    catch
                    { }
                }

                if (subject != null)
                {
                    mainEntity.Subject = subject;
                }

                try
                {
                    // Set before any parts are added; the attachments become the first children
                    // and the body part the last.
                    mainEntity.ContentType = MediaType_enum.Multipart_mixed;

                    if (attachment != "")
                    {
                        // Attachment paths are separated by semicolons, and each becomes a base64
                        // application/octet-stream part named after the file. One catch covers the
                        // loop, so a missing file drops it and every later attachment.
                        string[] files = System.Text.RegularExpressions.Regex.Split(attachment, ";");
                        foreach (var file in files)
                        {
                            if (file != "")
                            {
                                attachmentName = System.IO.Path.GetFileName(file);
                                MimeEntity attachmentEntity = mainEntity.ChildEntities.Add();
                                attachmentEntity.ContentType = MediaType_enum.Application_octet_stream;
                                attachmentEntity.ContentDisposition = ContentDisposition_enum.Attachment;
                                attachmentEntity.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;

                                attachmentEntity.ContentDisposition_FileName = attachmentName;
                                attachmentEntity.DataFromFile(file);
                            }
                        }
                    }
                }
                catch
                { }

                try
                {
                    // The body part is added before its type is tested, so a BodyType other than
                    // text or html, both matched exactly, leaves an empty part in the message.
                    MimeEntity bodyEntity = mainEntity.ChildEntities.Add();
                    if (BodyType == "text")
                    {
                        bodyEntity.ContentType = MediaType_enum.Text_plain;
                        bodyEntity.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        bodyEntity.ContentDisposition = ContentDisposition_enum.Inline;
                        bodyEntity.DataText = Body;
                    }
                    else if (BodyType == "html")
                    {
                        bodyEntity.ContentType = MediaType_enum.Text_html;
                        bodyEntity.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        bodyEntity.ContentDisposition = ContentDisposition_enum.Inline;
                        bodyEntity.DataText = Body;
                    }
                }
                catch
                { }

                // Reached only if no earlier step escaped to the outer catch; the method returns
                // fileName either way.
                message.ToFile(fileName);
            }
            catch (Exception ex)
            {
            }

            return fileName;
        }

        /// <summary>
        /// Reads the whole file as UTF-8, or in the encoding its byte order mark names, dropping
        /// every NUL character: a, NUL, b reads as ab. The file must exist.
        /// </summary>
        private static string ReadFileText(string fileName)
        {
            StreamReader reader = new StreamReader(fileName, System.Text.Encoding.UTF8, true);
            string content = "";
            while (!reader.EndOfStream)
            {
                char ch = (char)reader.Read();
                if (Convert.ToInt32(ch) != 0)
                {
                    content = content + ch;
                }
            }
            reader.Close();
            reader.Dispose();
            return content;
        }

        /// <summary>
        /// Turns HTML into rough plain text through a fixed series of regex replacements whose
        /// order matters. Example: &lt;p&gt;Hi&lt;br&gt;there &amp;amp; you&lt;/p&gt; becomes Hi, a
        /// newline, then there &amp; you.
        /// </summary>
        public static string ConvertHtmlToText(string source)
        {
            // Source line breaks and tabs go first: the .*? patterns below do not cross newlines,
            // so removing them lets a head, script or style block spanning several lines match
            // whole, and afterwards only br tags produce newlines.
            string result = source.Replace("\r", "");
            result = result.Replace("\n", "");
            result = result.Replace("\t", string.Empty);
            result = Regex.Replace(result,
                                   @"<head.*?</head>", "");

            //Remove all <script> blocks
            result = Regex.Replace(result,
                                   @"<script.*?</script>", ""
                                   , RegexOptions.IgnoreCase);

            //remove all <style> blocks
            result = Regex.Replace(result,
                                   @"<style.*?</style>", ""
                                   , RegexOptions.IgnoreCase);

            //remove all <xml> blocks
            result = Regex.Replace(result,
                                   @"<xml.*?</xml>", ""
                                   , RegexOptions.IgnoreCase);

            //Convert new<br> lines into \n before removing html which may have breaklines because of wordwrap
            result = Regex.Replace(result,
                                   @"<br.*?>", "\n"
                                   , RegexOptions.IgnoreCase);

            //remove remaining tags like <a>, links, images,
            //comments etc - anything thats enclosed inside < >
            result = Regex.Replace(result,
                                    @"<.*?>", ""
                                    , RegexOptions.IgnoreCase);


            //replace matches of these regexes with string.empty
            result = Regex.Replace(result,
                        @"<BODY[^>]*?>.*?</BODY>", "",
                        RegexOptions.IgnoreCase);
            result = Regex.Replace(result,
                        @"<!--.*?-->", "",
                        RegexOptions.IgnoreCase);
            // Named and numeric forms of a few entities are decoded here; others, such as &lt;,
            // stay as written.
            result = Regex.Replace(result,
                     @"&(quot|#34);", "\"",
                     RegexOptions.IgnoreCase);
            result = Regex.Replace(result,
                        @"&(amp|#38);", "&",
                        RegexOptions.IgnoreCase);
            result = Regex.Replace(result,
                       @"&copy;", "\x00A9",
                       RegexOptions.IgnoreCase);
            result = Regex.Replace(result,
                       @"&(reg|#174);", "\x00AE",
                       RegexOptions.IgnoreCase);
            result = Regex.Replace(result,
                       @"&(nbsp|#160);", " ",
                       RegexOptions.IgnoreCase);
            result = Regex.Replace(result,
                       @"&(iexcl|#161);", "\x00A1",
                       RegexOptions.IgnoreCase);
            result = Regex.Replace(result,
                       @"&(cent|#162);", "\x00A2",
                       RegexOptions.IgnoreCase);
            result = Regex.Replace(result,
                       @"&(pound|#163);", "\x00A3",
                       RegexOptions.IgnoreCase);
            result = Regex.Replace(result,
                       @"&(euro|#8364);", "\x20AC",
                       RegexOptions.IgnoreCase);
            result = Regex.Replace(result,
                       @"&(yen|#165);", "\x00A5",
                       RegexOptions.IgnoreCase);
            result = Regex.Replace(result,
                       @"<br><br>|<br>", " ",
                       RegexOptions.IgnoreCase);
            result = Regex.Replace(result,
                       @"&(copy|#169);", "",
                       RegexOptions.IgnoreCase);

            string target = "&#";
            string target2 = "&amp;#";

            for (int i = 0; i < result.Length; i++)
            {
                result = result.Replace(target, "&#");
                result = result.Replace(target2, "&#");
                target += "\r";
                target2 += "\t";
            }

            return result;
        }

        /// <summary>
        /// Keeps only ASCII letters, digits, underscore and dot: Q3 report (final).msg becomes
        /// Q3reportfinal.msg. Accented letters are removed as well, and a null input throws.
        /// </summary>
        public string RemoveSpecialCharacters(string str)
        {
            return Regex.Replace(str, "[^a-zA-Z0-9_.]+", "", RegexOptions.Compiled);
        }

        /// <summary>
        /// Decodes base64 and reads the bytes as UTF-8; text that is not valid base64 throws
        /// FormatException.
        /// </summary>
        private string StringDecodeNew(string encodeValue)
        {
            var data = Convert.FromBase64String(encodeValue);
            return System.Text.Encoding.UTF8.GetString(data);
        }

        /// <summary>
        /// Null gives an empty string; anything else must be an object array with at least one
        /// element, and the first element's text is returned, so an array holding 5 and x gives 5.
        /// A non-array, an empty array or a null first element throws.
        /// </summary>
        private static string nullToEmpty(object objValue)
        {
            if (objValue == null)
            {
                return "";
            }
            else
            {
                Object[] Arr = (Object[])objValue;
                return Arr[0].ToString();
            }
        }

        /// <summary>
        /// Depth-first search that checks each node before its children and returns the first node
        /// whose FullPath equals path exactly, or null. FullPath joins node texts from the root
        /// with the tree's PathSeparator, so path must use that separator.
        /// </summary>
        public TreeNode GetNodeFromPath(TreeNodeCollection nodes, string path)
        {
            TreeNode nodeTest = null;

            foreach (TreeNode node in nodes)
            {
                if (node.FullPath == path)
                {
                    return node;
                }

                if (node.Nodes.Count > 0)
                {
                    nodeTest = GetNodeFromPath(node.Nodes, path);
                }
                if (nodeTest != null)
                {
                    return nodeTest;
                }
            }

            return null;
        }

        /// <summary>
        /// Asks for confirmation; on Yes it raises the stop flag so LoadData returns before its
        /// next file, then closes the form, which runs FormClosing as well.
        /// </summary>
        private void btn_exit_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Resources.exportexit, Resources.info, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                AskCancel = 1;
                // Any exception from the thread handling is swallowed so the form still closes.
                try
                {
                    if (thread1.ThreadState == System.Threading.ThreadState.Running)
                    {
                        if (thread1 != null)
                        {
                            thread1.Suspend();
                            RunObject = null;
                        }
                    }
                }
                catch
                { }

                this.Close();
            }
        }

        /// <summary>
        /// Raises the stop flag for every way of closing, including the title bar and btn_close, so
        /// the loader returns at its next file check.
        /// </summary>
        private void ExportOffice365_FormClosing(object sender, FormClosingEventArgs e)
        {
            AskCancel = 1;
            try
            {
                if (thread1.ThreadState == System.Threading.ThreadState.Running)
                {
                    if (thread1 != null)
                    {
                        thread1.Suspend();
                        RunObject = null;
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Accepts only a bare address: MailAddress must parse the text and its Address must equal
        /// the input exactly, so a display-name form such as Name &lt;address&gt;, or text with
        /// surrounding spaces, returns false.
        /// </summary>
        private bool IsValidEmail(string emailaddress)
        {
            try
            {
                MailAddress m = new MailAddress(emailaddress);

                return m.Address == emailaddress;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs the connection test on a separate thread and pumps UI messages every 100 ms until
        /// it ends. The window therefore repaints, but this method returns only after the test
        /// finishes. Results come back through retVal.
        /// </summary>
        private void check_office365_connection(string username, string password, string version, string host)
        {
            // version is read by CheckVersion and host forms the endpoint, both only for the
            // other-version option.
            loginuser = username;
            loginpassword = password;
            destinationversion = version;
            destinationhost = host;
            // Cleared first so a result left from an earlier attempt cannot count as success.
            retVal = false;
            strCheckDuplicateInOutput = "";

            Thread t = new Thread(new ThreadStart(CheckOffice365_Connection_Thread));
            t.Start();

            // DoEvents also lets the UI thread run the Invoke calls the test thread makes to show
            // errors; without this pumping those calls would wait on a UI thread blocked in this
            // loop.
            while (t.IsAlive)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Clears the shared service before testing, so if neither option is checked it stays null.
        /// Exceptions are swallowed, leaving retVal false as set before the thread started.
        /// </summary>
        private void CheckOffice365_Connection_Thread()
        {
            try
            {
                objExchangeService = null;
                retVal = Check_Connection(loginuser, loginpassword, destinationhost);
            }
            catch
            { }
        }

        /// <summary>
        /// One service object shared by every instance and by the static save methods; each login
        /// attempt replaces it, so items are written with the credentials of the latest attempt.
        /// </summary>
        private static ExchangeService objExchangeService = new ExchangeService();
        /// <summary>
        /// The chosen login option picks the endpoint: the Office 365 one, or for the other version
        /// the given host. Listing the root folders serves as the login test, so a
        /// success means the credentials can read the mailbox.
        /// </summary>
        private bool Check_Connection(string emailaddress, string password, string host)
        {
            retVal = false;

            try
            {
                if (rd_office365.Checked)
                {
                    objExchangeService = new ExchangeService();
                    objExchangeService.Credentials = new Microsoft.Exchange.WebServices.Data.WebCredentials(emailaddress, password);
                    objExchangeService.Url = new Uri("https://outlook.office365.com/EWS/Exchange.asmx");

                    try
                    {
                        // Asks for all top-level folders; the result is discarded and only success
                        // or failure counts.
                        objExchangeService.FindFolders(WellKnownFolderName.MsgFolderRoot, new FolderView(int.MaxValue));

                        retVal = true;
                    }
                    catch (Exception ex)
                    {
                        // Runs on the test thread, so the message box is marshalled to the UI
                        // thread, which the waiting loop in check_office365_connection keeps
                        // pumping.
                        Invoke((MethodInvoker)delegate { MessageBox.Show(ex.Message); });
                        retVal = false;
                    }
                }

                if (rd_another_version.Checked)
                {
                    ExchangeVersion ExchangeVersionID = CheckVersion(destinationversion);
                    objExchangeService = new ExchangeService(ExchangeVersionID);

                    // Default Windows credentials are turned off so that the given login is the
                    // one sent.
                    objExchangeService.UseDefaultCredentials = false;
                    objExchangeService.Credentials = new Microsoft.Exchange.WebServices.Data.WebCredentials(emailaddress, password);
                    // host is placed between the scheme and the EWS path, so it must be a bare
                    // host name, optionally with a port, with no scheme or slash.
                    objExchangeService.Url = new Uri("https://" + host + "/ews/Exchange.asmx");

                    try
                    {
                        objExchangeService.FindFolders(WellKnownFolderName.MsgFolderRoot, new FolderView(int.MaxValue));

                        retVal = true;
                    }
                    catch (Exception ex)
                    {
                        Invoke((MethodInvoker)delegate { MessageBox.Show(ex.Message); });
                        retVal = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Invoke((MethodInvoker)delegate { MessageBox.Show(ex.Message); });
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Maps the version text from the combo box to a service schema version; any text not
        /// listed falls through to the last branch.
        /// </summary>
        private static ExchangeVersion CheckVersion(string Test)
        {
            ExchangeVersion exchVer = new ExchangeVersion();
            {
                if (Test == "Exchange2007")
                {
                    exchVer = ExchangeVersion.Exchange2007_SP1;
                }
                else if (Test == "Exchange2007SP1")
                {
                    exchVer = ExchangeVersion.Exchange2010;
                }
                else if (Test == "Exchange2010")
                {
                    exchVer = ExchangeVersion.Exchange2010_SP1;
                }
                else if (Test == "Exchange2010SP1")
                {
                    exchVer = ExchangeVersion.Exchange2010_SP2;
                }
                else if (Test == "Exchange2010SP2")
                {
                    exchVer = ExchangeVersion.Exchange2013;
                }
                else if (Test == "Exchange2013")
                {
                    exchVer = ExchangeVersion.Exchange2013_SP1;
                }
                else
                {
                    exchVer = ExchangeVersion.Exchange2010_SP1;
                }
            }

            return exchVer;
        }

        /// <summary>
        /// The password is masked. On success the inputs are locked and LoadData starts on a
        /// BackgroundWorker. Without a successful login, no export is started.
        /// </summary>
        private void btn_office365_login_Click(object sender, EventArgs e)
        {
            // The Office 365 path checks email, password and address format; the other path checks
            // domain, version, email and password, but not the address format.
            if (rd_office365.Checked)
            {
                if (string.IsNullOrEmpty(txt_user_email.Text))
                {
                    MessageBox.Show(Resources.emptyloginid, ProductInfo.pd_title);
                    txt_user_email.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(txt_user_password.Text))
                {
                    MessageBox.Show(Resources.emptypassword, ProductInfo.pd_title);
                    txt_user_password.Focus();
                    return;
                }

                if (!IsValidEmail(txt_user_email.Text))
                {
                    MessageBox.Show(Resources.invalidloginid, ProductInfo.pd_title);
                    txt_user_email.Focus();
                    return;
                }

                lbl_connection_status.Visible = true;

                // The Office 365 endpoint is fixed, so the host is passed empty; the version text
                // is passed but only the other option reads it.
                check_office365_connection(txt_user_email.Text, txt_user_password.Text, cmb_destination_office365.Text, "");

                if (retVal)
                {
                    lbl_connection_status.Text = Resources.connected;
                    // Disabling the group locks the credentials, option and login button while the
                    // export runs, so a second login cannot replace the shared service mid-export.
                    // btn_exit is in this group too, so during an export only btn_close or the
                    // title bar stops it.
                    groupBox2.Enabled = false;
                    try
                    {
                        // LoadData runs on a thread-pool thread; no completion handler is
                        // attached, so the end of the export is signalled only by LoadData's own
                        // message box.
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.DoWork += new DoWorkEventHandler(LoadData);
                        worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    { }
                }
                else
                {
                    lbl_connection_status.Text = Resources.notconnected;
                    MessageBox.Show(Resources.connectfailed1 + strCheckDuplicateInOutput + Resources.connectfailed2, ProductInfo.pd_title);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(txt_destination_domain.Text))
                {
                    // Uses a fixed English text and caption, unlike the resource strings of the
                    // other prompts.
                    MessageBox.Show(this, "Please enter the destination domain.", "Information", MessageBoxButtons.OK);
                    txt_destination_domain.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(cmb_destination_office365.Text))
                {
                    MessageBox.Show(Resources.emptyoffice365version, ProductInfo.pd_title);
                    cmb_destination_office365.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(txt_user_email.Text))
                {
                    MessageBox.Show(Resources.emptyloginid, ProductInfo.pd_title);
                    txt_user_email.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(txt_user_password.Text))
                {
                    MessageBox.Show(Resources.emptypassword, ProductInfo.pd_title);
                    txt_user_password.Focus();
                    return;
                }

                check_office365_connection(txt_user_email.Text, txt_user_password.Text, cmb_destination_office365.Text, txt_destination_domain.Text);

                if (retVal)
                {
                    lbl_connection_status.Text = Resources.connected;
                    groupBox2.Enabled = false;
                    try
                    {
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.DoWork += new DoWorkEventHandler(LoadData);
                        worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    { }
                }
                else
                {
                    MessageBox.Show(Resources.connectfailed1 + strCheckDuplicateInOutput + Resources.connectfailed2, ProductInfo.pd_title);
                }
            }
        }

        /// <summary>
        /// Closes the form; FormClosing then runs as usual.
        /// </summary>
        private void btn_close_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
