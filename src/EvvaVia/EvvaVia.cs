using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.Net.Security;
using System.Xml.Linq;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using System.Security.Cryptography;
using Welbelix;
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;

namespace EvvaVia
{
    public class EvvaVia : System.Windows.Forms.Form
    {
        private String folderPath;
        private String fileRecoveryType;
        private String strUser;
        private String tempFile;
        private String fileERROR;
        private String fileS;
        private String filePath;
        private List<Mime> mimeList;
        private List<clsMessageHeader> messageHeaderList;
        private List<Mime> mimeOST;
        private List<clsMessageHeader> messageHeaderOST;
        private List<Mime> mimeDUMMY;
        private List<clsMessageHeader> messageHeaderMSG;
        private PersonalStorage pst;
        private List<clsFolderList> folderList;
        private List<MapiMessage> mapiMessageList;
        public List<ExMailHeaderClass> tempMessageHeaderList;
        private clsFolderList selectedFolderList;
        private EvvaVia form;
        BackgroundWorker loadmsg_backgroundWorker;
        BackgroundWorker loading_backgroundWorker;
        private bool getHTMLBody;

        private string mailClient;
        private string KEY_NAME;
        private string REGISTRY_SUBKEY;

        /// <summary>
        /// Static, so every instance shares it; validation replaces it with pd_title.
        /// </summary>
        public static string PdName = "Bellano SYLANIX MSG To Office365 Converter";
        private Lisense lc;
        private Product pd;
        public string EDBTempPath;

        private List<ExMailBoxFolderTreeClass> exMailBoxFolderList;
        private List<ExMailBoxDetailsClass> exMailBoxDetailsList;
        private List<ExMailHeaderClass> exMailBoxHeaderList;
        private ImageList imageListSmall;
        private ImageList imageListLarge;
        private IconListManager iconManager;

        /// <summary>
        /// Static, so it is shared by every instance of the form.
        /// </summary>
        private static List<ExMailBoxTableList> ExMailBoxTableConstList = new List<ExMailBoxTableList>();
        private List<ExMailBoxTableColumnList> storeFolderFieldsList;
        private Hashtable htWorkingFolderDetails;
        /// <summary>
        /// Static, so it is shared by every instance, unlike htWorkingFolderDetails.
        /// </summary>
        private static Hashtable htOriginalFolderDetails = new Hashtable();

        #region Embedded controls
        IContainer components;
        private MenuStrip mnu;
        private ToolStrip tlbrMain;
        private StatusStrip stsStatus;
        private SplitContainer spContainer1;
        private SplitContainer spContainer2;
        private ToolStripMenuItem mnuFileEx;
        private ToolStripMenuItem mnuFile1;
        private TreeView treeView1;
        private FastObjectListView listView1;
        private OLVColumn olvColumn1;
        private OLVColumn olvColumn2;
        private OLVColumn olvColumn3;
        private OLVColumn olvColumn4;
        private OLVColumn olvColumn5;
        private WebBrowser webBrowser1;
        private OLVColumn olvColumn7;
        private ListView listViewAttachments;
        private Label label16;
        private Label label15;
        private Label label14;
        private Label label13;
        private Label label12;
        private TextBox tbCC;
        private TextBox tbTO;
        private TextBox tbSubject;
        private TextBox tbFrom;
        private TextBox tbDate;
        private Panel panel1;
        private ToolStripButton tlsImportMSG;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tlsSupport;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton tlsLicense;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tlsExit;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem mnuHelp;
        private ToolStripMenuItem HelpToolStripMenuItem;
        private ToolStripMenuItem PurchaseToolStripMenuItem;
        private ToolStripMenuItem AboutUsToolStripMenuItem;
        private ToolStripStatusLabel statusLabel2;
        private ImageList imageList_Folder;
        private ImageList imageList_Messages;
        private ToolStripProgressBar pbExport;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private ToolStripButton tlsUpload;
        private ToolStripSeparator toolStripSeparator2;
        private PictureBox picHeader;
        #endregion

        #region Event based methods/functions
        /// <summary>
        /// The pointer size is 8 bytes only in a 64-bit process.
        /// </summary>
        private static bool Is64BitProcess
        {
            get { return IntPtr.Size == 8; }
        }

        public EvvaVia()
        {
            folderPath = "";
            fileRecoveryType = "MSG";
            strUser = "";
            tempFile = "";
            fileERROR = "";
            fileS = "";
            filePath = "";
            mimeList = new List<Mime>();
            messageHeaderList = new List<clsMessageHeader>();
            mimeOST = new List<Mime>();
            messageHeaderOST = new List<clsMessageHeader>();
            mimeDUMMY = new List<Mime>();
            messageHeaderMSG = new List<clsMessageHeader>();
            folderList = new List<clsFolderList>();
            mapiMessageList = new List<MapiMessage>();
            tempMessageHeaderList = new List<ExMailHeaderClass>();
            mailClient = Strings.hefbG21ElZ(20262);
            KEY_NAME = Strings.hefbG21ElZ(20274);
            REGISTRY_SUBKEY = Strings.hefbG21ElZ(20316);
            lc = new Lisense();
            pd = new Product();
            exMailBoxFolderList = new List<ExMailBoxFolderTreeClass>();
            exMailBoxDetailsList = new List<ExMailBoxDetailsClass>();
            exMailBoxHeaderList = new List<ExMailHeaderClass>();
            imageListSmall = new ImageList();
            imageListLarge = new ImageList();
            storeFolderFieldsList = new List<ExMailBoxTableColumnList>();
            htWorkingFolderDetails = new Hashtable();
            InitializeComponent();

            try
            {
                // If this assignment throws, the empty catch also skips Run(), and the certificate
                // callback is never registered.
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                Run();
            }
            catch
            {
            }
        }

        public void Run()
        {
            // ServicePointManager is process-wide, so the callback covers every WebClient and
            // HttpWebRequest in the process, including the download in Validate_SWITCH_DATA. Each
            // constructed form adds one more handler.
            System.Net.ServicePointManager.ServerCertificateValidationCallback += new System.Net.Security.RemoteCertificateValidationCallback(ValidateServerCertificate);
        }

        /// <summary>
        /// Accepts a server certificate only when there are no policy errors, the same outcome as
        /// default validation.
        /// </summary>
        public static Boolean ValidateServerCertificate(Object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        private void initFolderHeaderImageList()
        {
            olvColumn1.ImageKey = Strings.hefbG21ElZ(20376);
            olvColumn2.ImageKey = Strings.hefbG21ElZ(20400);
            this.olvColumn1.ImageGetter = new ImageGetterDelegate(this.listView1_AttachmentImageGetter);
            this.olvColumn2.ImageGetter = new ImageGetterDelegate(this.listView1_TypeImageGetter);
        }

        /// <summary>
        /// Returns an image key from imageList_Messages, or -1 for no image. The row type must
        /// match fileRecoveryType: clsMessageHeader for the three listed types, ExMailHeaderClass
        /// otherwise. A mismatch throws InvalidCastException and is caught as -1.
        /// </summary>
        private object listView1_AttachmentImageGetter(object rowObject)
        {
            try
            {
                if (rowObject != null)
                {
                    if (this.fileRecoveryType == Strings.hefbG21ElZ(20412) || this.fileRecoveryType == "OST" || this.fileRecoveryType == "MSG")
                    {
                        clsMessageHeader header = (clsMessageHeader)rowObject;
                        if (header.szATTSTAT != Strings.hefbG21ElZ(20434))
                        {
                            return Strings.hefbG21ElZ(20376);
                        }
                        else
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        ExMailHeaderClass header = (ExMailHeaderClass)rowObject;
                        if (header.szATTSTAT != Strings.hefbG21ElZ(20434))
                        {
                            return Strings.hefbG21ElZ(20376);
                        }
                        else
                        {
                            return -1;
                        }
                    }
                }
                else
                {
                    return -1;
                }
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// For clsMessageHeader rows every row gets the same key; only ExMailHeaderClass rows vary
        /// by message class.
        /// </summary>
        private object listView1_TypeImageGetter(object rowObject)
        {
            try
            {
                if (rowObject != null)
                {
                    if (this.fileRecoveryType == Strings.hefbG21ElZ(20412) || this.fileRecoveryType == "OST" || this.fileRecoveryType == "MSG")
                    {
                        clsMessageHeader header = (clsMessageHeader)rowObject;
                        return Strings.hefbG21ElZ(20400);
                    }
                    else
                    {
                        ExMailHeaderClass header = (ExMailHeaderClass)rowObject;
                        // These are substring tests on the message class, and the first match
                        // wins. When adding branches, keep narrower classes ahead of broader ones.
                        if (header.szTYPE.Contains("IPM.Note") || header.szTYPE.Contains("IPM.Post"))
                        {
                            return Strings.hefbG21ElZ(20448);
                        }
                        else if (header.szTYPE.Contains("IPM.Contact") || header.szTYPE.Contains(Strings.hefbG21ElZ(11308)) || header.szTYPE.Contains(Strings.hefbG21ElZ(20458)) || header.szTYPE.Contains(Strings.hefbG21ElZ(20486)))
                        {
                            return Strings.hefbG21ElZ(20514);
                        }
                        else if (header.szTYPE.Contains("IPM.Task") || header.szTYPE.Contains(Strings.hefbG21ElZ(11368)))
                        {
                            return Strings.hefbG21ElZ(972);
                        }
                        else if (header.szTYPE.Contains("IPM.Appointment") || header.szTYPE.Contains("IPM.Schedule"))
                        {
                            return Strings.hefbG21ElZ(20524);
                        }
                        else if (header.szTYPE.Contains(Strings.hefbG21ElZ(1124)) || header.szTYPE.Contains(Strings.hefbG21ElZ(11288)))
                        {
                            return Strings.hefbG21ElZ(20400);
                        }
                        else
                        {
                            return Strings.hefbG21ElZ(20534);
                        }
                    }
                }
                else
                {
                    return -1;
                }
            }
            catch
            {
                return -1;
            }
        }

        //validate valid DATA
        private void performSouceCodeValidation()
        {
            // There is no RunWorkerCompleted handler. BackgroundWorker catches any exception
            // thrown in DoWork, and with no handler it is never seen.
            BackgroundWorker validation_backgroundWorker = new BackgroundWorker();
            validation_backgroundWorker.DoWork += new DoWorkEventHandler(loading_backgroundWorker_DoWork);
            validation_backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// This runs on a worker thread, so once the handle exists InvokeRequired is true. The
        /// whole delegate, including Validate_SWITCH_DATA and its download, then runs on the UI
        /// thread. On success mailClient becomes Strings.hefbG21ElZ(88); otherwise it becomes
        /// Strings.hefbG21ElZ(20262), the value the constructor set. The title is pd_title, then a
        /// suffix, then pd_version.
        /// </summary>
        private void loading_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            MethodInvoker method = null;
            if (this.InvokeRequired)
            {
                if (method == null)
                {
                    method = delegate
                    {
                        if (Validate_SWITCH_DATA())
                        {
                            try
                            {
                                PdName = pd.pd_title;
                                this.mailClient = Strings.hefbG21ElZ(88);
                                this.Text = PdName + Strings.hefbG21ElZ(20550) + pd.pd_version;
                            }
                            catch (Exception duex)
                            {
                                MessageBox.Show(duex.Message, pd.pd_title);
                            }
                        }
                        else
                        {
                            try
                            {
                                this.mailClient = Strings.hefbG21ElZ(20262);
                                PdName = pd.pd_title;
                                this.Text = PdName + Strings.hefbG21ElZ(33000) + pd.pd_version;
                            }
                            catch (Exception duex)
                            {
                                MessageBox.Show(duex.Message, pd.pd_title);
                            }
                        }
                    };
                }
                this.Invoke(method);
            }
            else
            {

                if (Validate_SWITCH_DATA())
                {
                    try
                    {
                        this.mailClient = Strings.hefbG21ElZ(88);
                        PdName = pd.pd_title;
                        this.Text = PdName + Strings.hefbG21ElZ(20550) + pd.pd_version;
                    }
                    catch (Exception duex)
                    {
                        MessageBox.Show(duex.Message, pd.pd_title);
                    }
                }
                else
                {
                    try
                    {
                        this.mailClient = Strings.hefbG21ElZ(20262);
                        PdName = pd.pd_title;
                        this.Text = PdName + Strings.hefbG21ElZ(20588) + pd.pd_version;
                    }
                    catch (Exception duex)
                    {
                        MessageBox.Show(duex.Message, pd.pd_title);
                    }
                }
            }
        }

        /// <summary>
        /// After Base64 decoding, the expected layout is a 4-byte length of the uncompressed text
        /// in machine byte order (little-endian on x86/x64), followed by GZip data. For example,
        /// leading bytes 0C 00 00 00 give a 12-byte buffer. Fewer than 4 decoded bytes make ToInt32
        /// throw.
        /// </summary>
        private String DecompressString(String Encrypt)
        {
            byte[] compressedBytes = Convert.FromBase64String(Encrypt);
            using (var outStream = new MemoryStream())
            {
                int dataLength = BitConverter.ToInt32(compressedBytes, 0);
                // Skips the length prefix so the stream holds only GZip data.
                outStream.Write(compressedBytes, 4, compressedBytes.Length - 4);

                var buffer = new byte[dataLength];

                // Rewinds after the write. Without it the GZip reader starts at the end and yields
                // nothing.
                outStream.Position = 0;
                using (var zipStream = new GZipStream(outStream, CompressionMode.Decompress))
                {
                    zipStream.Read(buffer, 0, buffer.Length);
                }

                // The text is UTF-8. The buffer size comes from the prefix, so the prefix must
                // match the real uncompressed length.
                return Encoding.UTF8.GetString(buffer);
            }
        }

        /// <summary>
        /// Decrypts a base64 encoded AES cipher text.
        /// </summary>
        /// <param name="cipherText"></param>
        /// <returns></returns>
        private static string DecryptString(string cipherText)
        {
            // The input is Base64 of AES ciphertext, and the plaintext is read as UTF-16LE. In
            // this class the result always goes on to DecompressString, so the plaintext is itself
            // Base64 text.
            string passPhrase = "PASSPHRASE_PLACEHOLDER";

            // Puts back '+' characters that arrived as spaces. Base64 decoding skips whitespace,
            // so leaving them would make decoding fail or give different bytes.
            cipherText = cipherText.Replace(" ", "+");
            byte[] cipherBytes = Convert.FromBase64String(cipherText);

            using (Aes EncryptorDecryptor = Aes.Create())
            {
                // Key and IV come from one derived byte stream: the first 32 bytes are the AES-256
                // key and the next 16 are the IV. Changing the call order or the lengths changes
                // both and breaks decryption of existing data.
                Rfc2898DeriveBytes password = new Rfc2898DeriveBytes(passPhrase,
                    new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
                EncryptorDecryptor.Key = password.GetBytes(32);
                EncryptorDecryptor.IV = password.GetBytes(16);
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream,
                        EncryptorDecryptor.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(cipherBytes, 0, cipherBytes.Length);
                        // Closing the CryptoStream writes the final block and removes padding;
                        // reading the bytes before this would miss the last block.
                        // MemoryStream.ToArray still works after the stream has been closed.
                        cryptoStream.Close();
                    }
                    // Encoding.Unicode is UTF-16LE. Text encrypted in any other encoding decodes
                    // to garbage here.
                    cipherText = Encoding.Unicode.GetString(memoryStream.ToArray());

                }
            }
            return cipherText;
        }


        /// <summary>
        /// Returns true only when three things hold: the per-user registry key exists, the stored
        /// user value decodes to XML, and a License element's STATUS equals
        /// Strings.hefbG21ElZ(23818). Every other path returns false, including the first run. As
        /// side effects it fills pd from the product XML and lc from the license XML.
        /// </summary>
        private Boolean Validate_SWITCH_DATA()
        {
            String temp = "", prod_string = "";
            var managementObjSearcher = new System.Management.ManagementObjectSearcher("Select * from Win32_Processor");
            foreach (System.Management.ManagementObject managementObj in managementObjSearcher.Get())
            {
                managementObj[Strings.hefbG21ElZ(20750)].ToString();
            }
            using (Microsoft.Win32.RegistryKey regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGISTRY_SUBKEY))
            {
                // This is the first run for this user, so there is no key yet. The product XML is
                // downloaded, or a built-in fallback is used. extractCompanyXML then creates the
                // key, so the next run takes the registry branch and does not download.
                if (regkey == null)
                {
                    if (prod_string == "")
                    {
                        string url = Strings.hefbG21ElZ(20778) + KEY_NAME;
                        byte[] response = null;
                        try
                        {
                            using (WebClient client = new WebClient())
                            {
                                response = client.DownloadData(url);
                            }
                        }
                        catch { }
                        // response stays null when DownloadData throws, for example with no
                        // network or on an HTTP error. The fallback keeps prod_string non-empty,
                        // so pd is still parsed.
                        if (response != null)
                        {
                            prod_string = Encoding.GetEncoding(Strings.hefbG21ElZ(20900)).GetString(response);
                        }
                        else
                        {
                            prod_string = Strings.hefbG21ElZ(20928);
                        }
                        // Writes the XML to the registry, whether it was downloaded or is the
                        // fallback. Later runs reuse it until that value is cleared.
                        extractCompanyXML(prod_string);
                    }

                    if (prod_string != "")
                    {
                        try
                        {
                            XDocument doc = XDocument.Parse(prod_string);
                            if (doc != null)
                            {
                                // Elements on the document yields only the root, so this loop runs
                                // at most once, and only when the root is named Product. Every
                                // listed child is required. A missing one makes .Value throw, the
                                // catch below swallows it, and pd keeps only the fields set before
                                // it.
                                foreach (XElement g in doc.Elements("Product"))
                                {
                                    pd.pd_title = g.Element("pd_title").Value.ToString();
                                    pd.pd_version = g.Element("pd_version").Value.ToString();
                                    pd.pd_buyurl = g.Element("pd_buyurl").Value.ToString();
                                    pd.pd_sales = g.Element("pd_sales").Value.ToString();
                                    pd.pd_support = g.Element("pd_support").Value.ToString();
                                    pd.pd_helpurl = g.Element("pd_helpurl").Value.ToString();
                                    pd.pd_support_url = g.Element("pd_support_url").Value.ToString();
                                    pd.pd_about_url = g.Element("pd_about_url").Value.ToString();
                                    pd.pd_contact_url = g.Element("pd_contact_url").Value.ToString();
                                    pd.pd_demo_url = g.Element("pd_demo_url").Value.ToString();
                                }
                            }
                        }
                        catch { }
                    }
                    // Even with product data loaded, the first run never counts as validated.
                    return false;
                }
                else
                {
                    string[] valueNames = regkey.GetValueNames();
                    // Only two value names are read; any other values under the key are ignored.
                    foreach (string name in valueNames)
                    {
                        Object value = regkey.GetValue(name);
                        if (name == Strings.hefbG21ElZ(23308))
                        {
                            strUser = value.ToString();
                        }

                        if (name == Strings.hefbG21ElZ(23324))
                        {
                            prod_string = value.ToString();
                        }

                    }

                    // The stored user value is decoded in two stages: AES decryption, then the
                    // length-prefixed GZip. If either stage throws, temp keeps the raw stored
                    // text, the XML parse below fails, and lc keeps its earlier values. With no
                    // stored value, temp is "" and the method returns false.
                    try
                    {
                        temp = strUser;
                        temp = DecompressString(DecryptString((temp)));
                    }
                    catch { }

                    // The key exists but holds no product XML, so it is fetched again exactly as
                    // on first run.
                    if (prod_string == "")
                    {
                        string url = Strings.hefbG21ElZ(20778) + KEY_NAME;
                        byte[] response = null;
                        try
                        {
                            using (WebClient client = new WebClient())
                            {
                                response = client.DownloadData(url);
                            }
                        }
                        catch { }
                        if (response != null)
                        {
                            prod_string = Encoding.GetEncoding(Strings.hefbG21ElZ(20900)).GetString(response);
                        }
                        else
                        {
                            prod_string = Strings.hefbG21ElZ(20928);
                        }
                        extractCompanyXML(prod_string);
                    }

                    if (prod_string != "")
                    {
                        try
                        {
                            XDocument doc = XDocument.Parse(prod_string);
                            if (doc != null)
                            {
                                foreach (XElement g in doc.Elements("Product"))
                                {
                                    pd.pd_title = g.Element("pd_title").Value.ToString();
                                    pd.pd_version = g.Element("pd_version").Value.ToString();
                                    pd.pd_buyurl = g.Element("pd_buyurl").Value.ToString();
                                    pd.pd_sales = g.Element("pd_sales").Value.ToString();
                                    pd.pd_support = g.Element("pd_support").Value.ToString();
                                    pd.pd_helpurl = g.Element("pd_helpurl").Value.ToString();
                                    pd.pd_support_url = g.Element("pd_support_url").Value.ToString();
                                    pd.pd_about_url = g.Element("pd_about_url").Value.ToString();
                                    pd.pd_contact_url = g.Element("pd_contact_url").Value.ToString();
                                    pd.pd_demo_url = g.Element("pd_demo_url").Value.ToString();
                                }
                            }
                        }
                        catch { }
                    }

                    if (temp != "")
                    {
                        if (temp != null)
                        {
                            try
                            {
                                XDocument doc = XDocument.Parse(temp);
                                if (doc != null)
                                {
                                    // Here License elements are children of the root, unlike the
                                    // product XML where the root itself is read. The root's own
                                    // name is not checked.
                                    foreach (XElement g in doc.Root.Elements("License"))
                                    {
                                        lc.Product = g.Element(Strings.hefbG21ElZ(23368)).Value.ToString();
                                        lc.Plan = g.Element("Plan").Value.ToString();
                                        lc.email_id = g.Element("email_id").Value.ToString();
                                        lc.machine_id = g.Element("machine_id").Value.ToString();
                                        lc.serial_no = g.Element("serial_no").Value.ToString();
                                        lc.start_date = g.Element("start_date").Value.ToString();
                                        lc.expire_date = g.Element("expire_date").Value.ToString();
                                        lc.STATUS = g.Element("STATUS").Value.ToString();
                                        // pd_type and the fileSupport fields are optional. A
                                        // missing one throws and skips the rest of this block, but
                                        // signature below is still read.
                                        try
                                        {
                                            lc.pd_type = g.Element("pd_type").Value.ToString();
                                            if (lc.pd_type == Strings.hefbG21ElZ(23548))
                                            {
                                                lc.fileSupportEDB = g.Element("fileSupportEDB").Value.ToString();
                                                lc.fileSupportOST = g.Element("fileSupportOST").Value.ToString();
                                                lc.fileSupportPST = g.Element("fileSupportPST").Value.ToString();
                                                lc.fileSupportNSF = g.Element("fileSupportNSF").Value.ToString();
                                                lc.fileSupportMBOX = g.Element("fileSupportMBOX").Value.ToString();
                                                lc.fileSupportEML = g.Element("fileSupportEML").Value.ToString();
                                                lc.fileSupportMSG = g.Element("fileSupportMSG").Value.ToString();
                                            }
                                        }
                                        catch { }
                                        // signature is required. Without it the exception leaves
                                        // the loop through the outer catch, after the fields above
                                        // have already been copied into lc.
                                        lc.signature = g.Element("signature").Value.ToString();
                                    }
                                }
                            }
                            catch { }
                        }
                        // The outcome rests only on STATUS. If parsing failed, STATUS still holds
                        // whatever it had before.
                        if (lc.STATUS == Strings.hefbG21ElZ(23818))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return false;
                }
            }
        }


        /// <summary>
        /// Returns the lowercase hex of the MD5 digest, always 32 characters. Encoding.Default is
        /// the ANSI code page on .NET Framework, so non-ASCII input can hash differently on
        /// machines with different code pages.
        /// </summary>
        private string md5Fne(string value)
        {

            MD5 md5_obj = MD5.Create();
            byte[] hashed_data = md5_obj.ComputeHash(Encoding.Default.GetBytes(value));
            StringBuilder sb = new StringBuilder();
            for (var i = 0; i < hashed_data.Length; i++)
            {
                sb.Append(hashed_data[i].ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// CreateSubKey opens the key or creates it. Creating it here is what sends later
        /// Validate_SWITCH_DATA runs down the registry branch.
        /// </summary>
        private void extractCompanyXML(string tempXML)
        {
            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(REGISTRY_SUBKEY);
            regKey.SetValue(Strings.hefbG21ElZ(23324), tempXML, Microsoft.Win32.RegistryValueKind.String);
        }

        /// <summary>
        /// Stores the value that Validate_SWITCH_DATA reads as strUser. It must be in a form
        /// DecryptString and then DecompressString accept, or no license is loaded.
        /// </summary>
        private void saveLoginToRegistry(string strUser)
        {
            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(REGISTRY_SUBKEY);
            regKey.SetValue(Strings.hefbG21ElZ(23308), strUser, Microsoft.Win32.RegistryValueKind.String);
        }

        /// <summary>
        /// These fixed widths replace the auto-sized ones. The unit is one fifteenth of the list
        /// width, at least 1. A 644-px list gives 42, so columns 0–2 get 42 each and columns 3–5
        /// get 168 each, 630 px in all. At least six columns must exist, or Columns[5] throws.
        /// </summary>
        private void resizeListViewColumns(FastObjectListView listView1)
        {
            listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            int temp_width = (listView1.Width / 15) == 0 ? 1 : (listView1.Width / 15);
            listView1.Columns[0].Width = temp_width;
            listView1.Columns[1].Width = temp_width;
            listView1.Columns[2].Width = temp_width;
            listView1.Columns[3].Width = temp_width * 4;
            listView1.Columns[4].Width = temp_width * 4;
            listView1.Columns[5].Width = temp_width * 4;
        }
        #endregion

        /// <summary>
        /// The FormClosed handler runs before ShowDialog returns, and it starts a load only when
        /// the dialog was not cancelled. Each load gets a new worker; one still running from an
        /// earlier load is not stopped.
        /// </summary>
        private void mnuFile1_Click(object sender, EventArgs e)
        {
            BrowseLoadDialog dlg = new BrowseLoadDialog();
            dlg.Owner = this;
            dlg.pd = pd;
            dlg.StartPosition = FormStartPosition.CenterScreen;
            dlg.FormClosed += delegate (object send, FormClosedEventArgs arg)
            {
                if (dlg != null && !dlg.CancelProcess)
                {
                    EDBTempPath = dlg.EDBTempPath;
                    this.fileRecoveryType = dlg.FileRecoveryType;
                    folderPath = dlg.MSGFolderPath;
                    this.getHTMLBody = false;
                    loadmsg_backgroundWorker = new BackgroundWorker();
                    loadmsg_backgroundWorker.DoWork += new DoWorkEventHandler(loadmsg_backgroundWorker_DoWork);
                    loadmsg_backgroundWorker.RunWorkerAsync();
                    dlg = null;
                }
            };
            dlg.ShowDialog();
        }

        /// <summary>
        /// DoWork runs on a pool thread. The final message box is marshalled without an
        /// InvokeRequired check, so the tree's handle must already exist.
        /// </summary>
        private void loadmsg_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)delegate { pbExport.Visible = true; });
            }
            else
            {
                pbExport.Visible = true;
            }
            loadFile(folderPath);
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)delegate { pbExport.Visible = false; });
            }
            else
            {
                pbExport.Visible = false;
            }
            treeView1.Invoke((MethodInvoker)delegate { MessageBox.Show(Strings.hefbG21ElZ(23842), pd.pd_title); });
        }

        /// <summary>
        /// folderList is cleared before the tree is rebuilt, dropping every cached folder entry
        /// along with its loaded messages.
        /// </summary>
        private void loadFile(string path)
        {
            try
            {
                folderList.Clear();
                if (treeView1.InvokeRequired)
                {
                    treeView1.Invoke((MethodInvoker)delegate
                    {
                        treeView1.Nodes.Clear();
                        treeView1.Enabled = true;
                    });
                }
                else
                {
                    treeView1.Nodes.Clear();
                    treeView1.Enabled = true;
                }
                PopulateTreeView();
            }
            catch (Exception duex)
            {
                MessageBox.Show(duex.Message);
            }
        }

        /// <summary>
        /// Both branches run the same steps, so the tree is built the same way for every
        /// fileRecoveryType. When the folder is missing, rootNode stays null and the progress reset
        /// still runs.
        /// </summary>
        private void PopulateTreeView()
        {
            TreeNode rootNode = null;
            if (fileRecoveryType == "MSG")
            {
                if (Directory.Exists(folderPath))
                {
                    int imageIndex = 0;
                    if (treeView1.InvokeRequired)
                    {
                        // The keyed overload gives the root folderPath as its text. Because
                        // treeView1.PathSeparator is the directory separator, the FullPath of any
                        // descendant is then a real directory path: root "C:\Mail" plus child
                        // "Inbox" gives "C:\Mail\Inbox". getEMLEmailHeader and loadMSGEmailHeader
                        // pass that FullPath straight to DirectoryInfo. The lambda assigns the
                        // captured rootNode, and Invoke waits for it to finish, so rootNode is
                        // already set when the next statement runs.
                        treeView1.Invoke((MethodInvoker)delegate { rootNode = treeView1.Nodes.Add(folderPath, folderPath, imageIndex, imageIndex); rootNode.Checked = true; });
                    }
                    else
                    {
                        // This branch uses the same text as the invoked one, so FullPath is still
                        // a filesystem path. This overload sets no key and leaves the default
                        // image.
                        rootNode = treeView1.Nodes.Add(folderPath);
                        rootNode.Checked = true;
                    }
                    try
                    {
                        createMAPIObject();
                        loadEMLFolderTree(folderPath, rootNode);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

                if (treeView1.InvokeRequired)
                {
                    treeView1.Invoke((MethodInvoker)delegate
                    {
                        pbExport.Value = 0;
                        if (rootNode != null)
                        {
                            rootNode.Expand();
                        }
                    });
                }
                else
                {
                    pbExport.Value = 0;
                    if (rootNode != null)
                    {
                        rootNode.Expand();
                    }
                }

            }
            else
            {
                if (Directory.Exists(folderPath))
                {
                    int imageIndex = 0;
                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke((MethodInvoker)delegate { rootNode = treeView1.Nodes.Add(folderPath, folderPath, imageIndex, imageIndex); rootNode.Checked = true; });
                    }
                    else
                    {
                        rootNode = treeView1.Nodes.Add(folderPath);
                        rootNode.Checked = true;
                    }
                    try
                    {
                        createMAPIObject();
                        loadEMLFolderTree(folderPath, rootNode);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

                if (treeView1.InvokeRequired)
                {
                    treeView1.Invoke((MethodInvoker)delegate
                    {
                        pbExport.Value = 0;
                        if (rootNode != null)
                        {
                            rootNode.Expand();
                        }
                    });
                }
                else
                {
                    pbExport.Value = 0;
                    if (rootNode != null)
                    {
                        rootNode.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// The root is added to folderList before its children, so a click on it can be matched in
        /// treeView1_AfterSelect. All errors are swallowed.
        /// </summary>
        private void loadEMLFolderTree(string directoryPath, TreeNode rootNode)
        {
            clsFolderList temp_folderList;
            try
            {
                temp_folderList = new clsFolderList();
                temp_folderList.TreeNode = rootNode;
                folderList.Add(temp_folderList);

                EMLPopulateFolderTreeView(directoryPath, rootNode);

                if (treeView1.InvokeRequired)
                {
                    treeView1.Invoke((MethodInvoker)delegate
                    {
                        if (rootNode != null)
                        {
                            rootNode.Expand();
                            // Setting SelectedNode raises AfterSelect, so the root folder's
                            // messages start loading as soon as the tree is built.
                            treeView1.SelectedNode = rootNode;
                        }
                    });
                }
                else
                {
                    if (rootNode != null)
                    {
                        rootNode.Expand();
                        treeView1.SelectedNode = rootNode;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A depth-first walk; each subdirectory gets a node and a clsFolderList entry matched
        /// later by node identity. Checked is set before the node joins a TreeView, so no
        /// AfterCheck fires for it.
        /// </summary>
        public void EMLPopulateFolderTreeView(string directoryValue, TreeNode parentNode)
        {
            try
            {
                string[] directoryArray = Directory.GetDirectories(directoryValue);
                if (directoryArray.Length > 0)
                {
                    foreach (string directory in directoryArray)
                    {
                        try
                        {
                            // Takes the last path segment: "C:\Mail\Inbox" gives "Inbox". Node
                            // text must be the bare name so that FullPath rebuilds the real path.
                            string directoryName = directory.Substring(directory.LastIndexOf(Path.DirectorySeparatorChar) + 1, directory.Length - directory.LastIndexOf(Path.DirectorySeparatorChar) - 1);
                            TreeNode childNode = new TreeNode(directoryName);
                            childNode.ImageIndex = 0;
                            childNode.StateImageIndex = 0;
                            childNode.SelectedImageIndex = 0;
                            childNode.Checked = true;

                            clsFolderList temp_folderList;
                            temp_folderList = new clsFolderList();
                            temp_folderList.TreeNode = childNode;
                            folderList.Add(temp_folderList);

                            if (treeView1.InvokeRequired)
                            {
                                treeView1.Invoke((MethodInvoker)delegate { parentNode.Nodes.Add(childNode); });
                            }
                            else
                            {
                                parentNode.Nodes.Add(childNode);
                            }
                            try
                            {
                                // A failure below this folder does not stop its siblings.
                                EMLPopulateFolderTreeView(directory, childNode);
                            }
                            catch { }
                        }
                        catch (UnauthorizedAccessException)
                        {
                            // An unreadable folder becomes a placeholder node with no
                            // clsFolderList entry, so selecting it loads nothing.
                            parentNode.Nodes.Add(Strings.hefbG21ElZ(23928));
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                parentNode.Nodes.Add(Strings.hefbG21ElZ(23928));
            }
        }

        /// <summary>
        /// Same as loadEMLFolderTree, but the walk is done by PopulateFolderTreeView.
        /// </summary>
        private void loadFolderTree(string directoryPath, TreeNode rootNode)
        {
            clsFolderList temp_folderList;
            try
            {
                temp_folderList = new clsFolderList();
                temp_folderList.TreeNode = rootNode;
                folderList.Add(temp_folderList);

                PopulateFolderTreeView(directoryPath, rootNode);

                if (treeView1.InvokeRequired)
                {
                    treeView1.Invoke((MethodInvoker)delegate
                    {
                        if (rootNode != null)
                        {
                            rootNode.Expand();
                            treeView1.SelectedNode = rootNode;
                        }
                    });
                }
                else
                {
                    if (rootNode != null)
                    {
                        rootNode.Expand();
                        treeView1.SelectedNode = rootNode;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Differs from EMLPopulateFolderTreeView in three ways: entries are tagged "IPF.Note",
        /// nodes are left unchecked, and errors below a folder are shown in a message box.
        /// </summary>
        public void PopulateFolderTreeView(string directoryValue, TreeNode parentNode)
        {
            try
            {
                string[] directoryArray = Directory.GetDirectories(directoryValue);
                if (directoryArray.Length > 0)
                {
                    foreach (string directory in directoryArray)
                    {
                        try
                        {
                            string directoryName = directory.Substring(directory.LastIndexOf(Path.DirectorySeparatorChar) + 1, directory.Length - directory.LastIndexOf(Path.DirectorySeparatorChar) - 1);
                            TreeNode childNode = new TreeNode(directoryName);
                            childNode.ImageIndex = 0;
                            childNode.StateImageIndex = 0;
                            childNode.SelectedImageIndex = 0;

                            clsFolderList temp_folderList;
                            temp_folderList = new clsFolderList();
                            temp_folderList.TreeNode = childNode;
                            temp_folderList.type = "IPF.Note";
                            folderList.Add(temp_folderList);

                            if (treeView1.InvokeRequired)
                            {
                                treeView1.Invoke((MethodInvoker)delegate { parentNode.Nodes.Add(childNode); });
                            }
                            else
                            {
                                parentNode.Nodes.Add(childNode);
                            }
                            try
                            {
                                PopulateFolderTreeView(directory, childNode);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
                        catch (UnauthorizedAccessException)
                        {
                            parentNode.Nodes.Add(Strings.hefbG21ElZ(23928));
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                parentNode.Nodes.Add(Strings.hefbG21ElZ(23928));
            }
        }

        /// <summary>
        /// Builds or reuses one chain of nodes for a separator-delimited path. Each node's key is
        /// the path up to and including its segment, plus a trailing separator: "Root -
        /// Mailbox/Inbox" with '/' gives keys "Root - Mailbox/" and "Root - Mailbox/Inbox/". Find
        /// searches every level, so paths with a shared prefix reuse nodes. An empty segment, such
        /// as from a doubled separator, becomes a node with empty text.
        /// </summary>
        private void PopulateTreeView(TreeView treeView, string path, char separator)
        {
            TreeNode[] folderList;
            TreeNode lastNode = null;
            int folderType = 0;
            string subPathAgg = String.Empty;

            string[] tempKeywordsArray = path.Split(separator);

            for (int nodeIndex = 0; nodeIndex < tempKeywordsArray.Length; ++nodeIndex)
            {
                string subPath = tempKeywordsArray[nodeIndex];
                subPathAgg += subPath + separator;
                folderList = treeView.Nodes.Find(subPathAgg, true);


                if (folderList.Length == 0)
                {
                    // The image index into imageList_Folder is chosen by exact segment name. The
                    // first match wins, and unlisted names get 0.
                    if (subPath == "Root - Mailbox")
                    {
                        folderType = 0;
                    }
                    else if (subPath == Strings.hefbG21ElZ(23990))
                    {
                        folderType = 5;
                    }
                    else if (subPath == Strings.hefbG21ElZ(24004))
                    {
                        folderType = 12;
                    }
                    else if (subPath == Strings.hefbG21ElZ(24016))
                    {
                        folderType = 3;
                    }
                    else if (subPath == Strings.hefbG21ElZ(24060))
                    {
                        folderType = 8;
                    }
                    else if (subPath == "Conflicts")
                    {
                        folderType = 2;
                    }
                    else if (subPath == Strings.hefbG21ElZ(24080))
                    {
                        folderType = 10;
                    }
                    else if (subPath == "Tasks")
                    {
                        folderType = 6;
                    }
                    else if (subPath == Strings.hefbG21ElZ(706))
                    {
                        folderType = 4;
                    }
                    else if (subPath == "Contacts")
                    {
                        folderType = 3;
                    }
                    else if (subPath == Strings.hefbG21ElZ(24102))
                    {
                        folderType = 0;
                    }
                    else if (subPath == Strings.hefbG21ElZ(24112))
                    {
                        folderType = 3;
                    }
                    else if (subPath == Strings.hefbG21ElZ(24128))
                    {
                        folderType = 3;
                    }
                    else if (subPath == Strings.hefbG21ElZ(24146))
                    {
                        folderType = 0;
                    }
                    else if (subPath == Strings.hefbG21ElZ(24166))
                    {
                        folderType = 0;
                    }
                    else if (subPath == Strings.hefbG21ElZ(510))
                    {
                        folderType = 0;
                    }
                    else if (subPath == Strings.hefbG21ElZ(726) || subPath.Contains(Strings.hefbG21ElZ(24190)) || subPath.Contains(Strings.hefbG21ElZ(24216)))
                    {
                        folderType = 7;
                    }
                    else
                    {
                        folderType = 0;
                    }

                    // The lambda assigns the captured lastNode. Invoke waits for it, so the next
                    // segment sees the new node.
                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke((MethodInvoker)delegate
                        {
                            if (lastNode == null)
                            {
                                lastNode = treeView.Nodes.Add(subPathAgg, subPath, folderType, folderType);
                            }
                            else
                            {
                                lastNode = lastNode.Nodes.Add(subPathAgg, subPath, folderType, folderType);
                            }
                        });
                    }
                    else
                    {
                        if (lastNode == null)
                        {
                            lastNode = treeView.Nodes.Add(subPathAgg, subPath, folderType, folderType);
                        }
                        else
                        {
                            lastNode = lastNode.Nodes.Add(subPathAgg, subPath, folderType, folderType);
                        }
                    }
                }
                else
                {
                    lastNode = folderList[0];
                }
            }
            lastNode = null;
        }

        private void createMAPIObject()
        {
            try
            {
                String file;

                try
                {
                    // Sets the Aspose.Email license from the embedded blob: decrypt, then
                    // decompress, then pass the text as a stream to License.SetLicense. Any
                    // failure is swallowed, so loading goes on with no license set. It runs before
                    // loadEMLFolderTree, so it is in place before any MapiMessage is read.
                    file = "LICENSE_BLOB_PLACEHOLDER";
                    Aspose.Email.License license = new Aspose.Email.License();
                    // Decrypt first, then decompress. This is the same two-stage encoding as the
                    // stored user value.
                    file = DecryptString(file);
                    string licenseText = DecompressString(file);
                    Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(licenseText));
                    stream.Seek(0, SeekOrigin.Begin);
                    license.SetLicense(stream);
                    stream.Close();

                }
                catch { }


            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Returns an image index into imageList_Folder. Tests run in order and the first match
        /// wins. Some branches also test containerClass substrings, so a container class can choose
        /// the index when the name is unlisted. containerClass must be non-null whenever no earlier
        /// name test matches, or Contains throws.
        /// </summary>
        private int setSelectedNodeImage(string ChildNodeName, string containerClass)
        {
            int index = 0;
            if (ChildNodeName == Strings.hefbG21ElZ(23990) || ChildNodeName == "Deleted Items")
            {
                index = 5;
            }
            else if (ChildNodeName == Strings.hefbG21ElZ(24004) || ChildNodeName == "Notes")
            {
                index = 12;
            }
            else if (ChildNodeName == Strings.hefbG21ElZ(24016))
            {
                index = 3;
            }
            else if (ChildNodeName == Strings.hefbG21ElZ(24060))
            {
                index = 8;
            }
            else if (ChildNodeName == "Conflicts")
            {
                index = 2;
            }
            else if (ChildNodeName == Strings.hefbG21ElZ(24080))
            {
                index = 10;
            }
            else if (ChildNodeName == "Tasks")
            {
                index = 6;
            }
            else if (ChildNodeName == Strings.hefbG21ElZ(706) || containerClass.Contains("IPM.Contact") || containerClass.Contains(Strings.hefbG21ElZ(11308)))
            {
                index = 4;
            }
            else if (ChildNodeName == "Contacts" || containerClass.Contains("IPM.Note") || containerClass.Contains("IPM.Post"))
            {
                index = 3;
            }
            else if (ChildNodeName == Strings.hefbG21ElZ(1004) || containerClass.Contains("IPM.Appointment") || containerClass.Contains("IPM.Schedule"))
            {
                index = 9;
            }
            else if (ChildNodeName == Strings.hefbG21ElZ(726) || containerClass.Contains(Strings.hefbG21ElZ(24190)) || containerClass.Contains(Strings.hefbG21ElZ(24216)))
            {
                index = 7;
            }
            else if (ChildNodeName == Strings.hefbG21ElZ(24102))
            {
                index = 0;
            }
            else if (ChildNodeName == Strings.hefbG21ElZ(24128) || ChildNodeName == Strings.hefbG21ElZ(24112) || ChildNodeName == Strings.hefbG21ElZ(960) || containerClass.Contains("IPM.Task") || containerClass.Contains(Strings.hefbG21ElZ(11368)))
            {
                index = 13;
            }
            else if (ChildNodeName == Strings.hefbG21ElZ(24146))
            {
                index = 0;
            }
            else if (ChildNodeName == Strings.hefbG21ElZ(24166))
            {
                index = 0;
            }
            else if (ChildNodeName == Strings.hefbG21ElZ(510))
            {
                index = 0;
            }
            else
            {
                index = 0;
            }
            return index;
        }

        /// <summary>
        /// The first matching container class wins; anything unmatched gets the default
        /// Strings.hefbG21ElZ(29690). containerClass must not be null.
        /// </summary>
        private string getFolderTypeName(string containerClass)
        {
            string folderType = Strings.hefbG21ElZ(29690);
            if (containerClass.Contains("IPM.Note") || containerClass.Contains("IPM.Post"))
            {
                folderType = Strings.hefbG21ElZ(840);
            }
            else if (containerClass.Contains(Strings.hefbG21ElZ(24190)) || containerClass.Contains(Strings.hefbG21ElZ(24216)))
            {
                folderType = Strings.hefbG21ElZ(914);
            }
            else if (containerClass.Contains("IPM.Contact") || containerClass.Contains(Strings.hefbG21ElZ(11308)))
            {
                folderType = Strings.hefbG21ElZ(29702);
            }
            else if (containerClass.Contains(Strings.hefbG21ElZ(20458)) || containerClass.Contains(Strings.hefbG21ElZ(20486)))
            {
                folderType = Strings.hefbG21ElZ(29722);
            }
            else if (containerClass.Contains("IPM.Task") || containerClass.Contains(Strings.hefbG21ElZ(11368)) || containerClass.Contains(Strings.hefbG21ElZ(29742)) || containerClass.Contains(Strings.hefbG21ElZ(29776)))
            {
                folderType = Strings.hefbG21ElZ(29810);
            }
            else if (containerClass.Contains("IPM.Appointment") || containerClass.Contains("IPM.Schedule"))
            {
                folderType = Strings.hefbG21ElZ(1018);
            }
            else
            {
                folderType = Strings.hefbG21ElZ(29690);
            }
            return folderType;
        }

        /// <summary>
        /// Returns the text unchanged unless it contains one of two markers, compared in lower
        /// case; then RTF is stripped. Null input or a failure in the stripper gives "".
        /// </summary>
        private static string GetStringFromBase64(string Decrypt)
        {
            try
            {
                if (Decrypt.ToLower().Contains(Strings.hefbG21ElZ(29824)) || Decrypt.ToLower().Contains("/*E*/"))
                {
                    return RichTextStripper.StripRichTextFormat(Decrypt);
                }
                else
                {
                    return Decrypt;
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Folders are matched by TreeNode identity, and nodes not in folderList are ignored. Fresh
        /// lists are created before the loader runs because the loader stores these references on
        /// the selected clsFolderList, so each folder keeps its own lists.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                var selectedNode = treeView1.SelectedNode;
                tempFile = "";
                String path = selectedNode.FullPath;
                selectedFolderList = null;
                foreach (clsFolderList folder in folderList)
                {
                    if (folder.TreeNode == selectedNode)
                    {
                        selectedFolderList = folder;
                        break;
                    }
                }
                if (selectedFolderList != null)
                {
                    this.listView1.ClearObjects();
                    this.messageHeaderMSG = new List<clsMessageHeader>();
                    this.mapiMessageList = new List<MapiMessage>();
                    // A folder whose MessageHeaderList is already set is shown from that cache;
                    // otherwise the MSG loader runs.
                    if (selectedFolderList.MessageHeaderList == null)
                    {
                        BackgroundWorker load_backgroundWorker = new BackgroundWorker();
                        load_backgroundWorker.DoWork += new DoWorkEventHandler(load_msgbackgroundWorker_DoWork);
                        load_backgroundWorker.RunWorkerAsync();
                    }
                    else
                    {
                        // The tree is disabled while cached rows are added, so another selection
                        // cannot interleave.
                        treeView1.Enabled = false;
                        this.listView1.AddObjects(selectedFolderList.MessageHeaderList);
                        treeView1.Enabled = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The tree stays disabled for the whole load, so no second selection can start another
        /// loader on selectedFolderList.
        /// </summary>
        private void load_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)delegate { treeView1.Enabled = false; });
            }
            else
            {
                treeView1.Enabled = false;
            }
            getEMLEmailHeader(selectedFolderList);
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)delegate { treeView1.Enabled = true; });
            }
            else
            {
                treeView1.Enabled = true;
            }
        }

        /// <summary>
        /// Reads the .eml files in the folder named by the node's FullPath. The count covers all
        /// files, so the progress maximum also counts non-.eml files. Maximum is count + 1 while
        /// Value reaches at most count: 5 files give Maximum 6 and values 0 to 5.
        /// </summary>
        private void getEMLEmailHeader(clsFolderList tempFolderList)
        {
            try
            {
                DirectoryInfo d = new DirectoryInfo(tempFolderList.TreeNode.FullPath);
                if (d.GetFiles().Count() > 0)
                {
                    int totalMessageCount = d.GetFiles().Count();
                    if (totalMessageCount > 0)
                    {
                        if (label13.InvokeRequired)
                        {
                            label13.Invoke((MethodInvoker)delegate
                            {
                                pbExport.Maximum = totalMessageCount + 1;
                                statusLabel2.Text = Strings.hefbG21ElZ(29854) + tempFolderList.TreeNode.FullPath + "...";
                            });
                        }
                        else
                        {
                            pbExport.Maximum = totalMessageCount + 1;
                            statusLabel2.Text = Strings.hefbG21ElZ(29854) + tempFolderList.TreeNode.FullPath + "...";
                        }
                        if (totalMessageCount > 0)
                        {
                            int MessageNo = 0;
                            foreach (var file in d.GetFiles())
                            {

                                string FileExtension = file.Extension;
                                if (FileExtension == ".eml")
                                {
                                    try
                                    {
                                        Mime m = Mime.Parse(file.FullName);
                                        mimeOST.Add(m);

                                        clsMessageHeader messageHeader = new clsMessageHeader();

                                        string From = "";
                                        string ccList = "";
                                        string bccList = "";
                                        string subject = "";
                                        string toList = "";
                                        string Date = "";
                                        MimeEntity[] temp = m.MimeEntities;

                                        if (temp != null)
                                        {
                                            // Addresses from every MIME entity are appended, each
                                            // followed by ';', as in "a;b;". An entry that is not
                                            // a MailboxAddress fails the cast and is skipped. The
                                            // subject of the last entity that has one wins.
                                            for (int i = 0, l = temp.Length; i < l; i++)
                                            {

                                                if (temp[i].From != null)
                                                {
                                                    try
                                                    {
                                                        AddressList addressList = temp[i].From;
                                                        for (int j = 0; j < addressList.Count; j++)
                                                        {

                                                            if (addressList[j] != null)
                                                            {
                                                                try
                                                                {
                                                                    MailboxAddress test = (MailboxAddress)addressList[j];
                                                                    if (test != null)
                                                                    {
                                                                        From = From + test.MailboxString + ";";
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }

                                                if (temp[i].Cc != null)
                                                {
                                                    try
                                                    {
                                                        AddressList addressList = temp[i].Cc;
                                                        for (int j = 0; j < addressList.Count; j++)
                                                        {
                                                            if (addressList[j] != null)
                                                            {
                                                                try
                                                                {
                                                                    MailboxAddress test = (MailboxAddress)addressList[j];
                                                                    if (test != null)
                                                                    {
                                                                        ccList = ccList + test.MailboxString + ";";
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }

                                                if (temp[i].Bcc != null)
                                                {
                                                    try
                                                    {
                                                        AddressList addressList = temp[i].Bcc;
                                                        for (int j = 0; j < addressList.Count; j++)
                                                        {
                                                            if (addressList[j] != null)
                                                            {
                                                                try
                                                                {
                                                                    MailboxAddress test = (MailboxAddress)addressList[j];
                                                                    if (test != null)
                                                                    {
                                                                        bccList = bccList + test.MailboxString + ";";
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }

                                                if (temp[i].To != null)
                                                {
                                                    try
                                                    {
                                                        AddressList addressList = temp[i].To;
                                                        for (int j = 0; j < addressList.Count; j++)
                                                        {
                                                            if (addressList[j] != null)
                                                            {
                                                                try
                                                                {
                                                                    MailboxAddress test = (MailboxAddress)addressList[j];
                                                                    if (test != null)
                                                                    {
                                                                        toList = toList + test.MailboxString + ";";
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }

                                                if (temp[i].Subject != null)
                                                {
                                                    subject = temp[i].Subject;
                                                }
                                            }

                                            // The date comes from the main entity only, and stays
                                            // "" when MimeEntities is null.
                                            Date = m.MainEntity.Date.ToString();
                                        }
                                        // Starts as the no-attachment marker; any attachment with
                                        // a file name switches it.
                                        messageHeader.szATTSTAT = Strings.hefbG21ElZ(20434);
                                        for (int i = 0, l = m.Attachments.Length; i < l; i++)
                                        {
                                            if (m.Attachments[i].ContentDisposition_FileName != null)
                                            {
                                                messageHeader.szATTSTAT = Strings.hefbG21ElZ(29900);
                                            }
                                        }
                                        // This is the position among parsed files in this folder;
                                        // a file that throws does not advance MessageNo.
                                        messageHeader.no = MessageNo;
                                        messageHeader.szDate = Date;
                                        messageHeader.szFrom = From;
                                        messageHeader.szSubject = subject;

                                        if (listView1.InvokeRequired)
                                        {
                                            listView1.Invoke((MethodInvoker)delegate
                                            {
                                                pbExport.Value = MessageNo;
                                                listView1.AddObject(messageHeader);
                                            });
                                        }
                                        else
                                        {
                                            pbExport.Value = MessageNo;
                                            listView1.AddObject(messageHeader);
                                        }
                                        messageHeaderOST.Add(messageHeader);

                                        MessageNo++;
                                        if (label13.InvokeRequired)
                                        {
                                            label13.Invoke((MethodInvoker)delegate
                                            {
                                                pbExport.Value = MessageNo;
                                                if (subject != null)
                                                    statusLabel2.Text = Strings.hefbG21ElZ(29912) + MessageNo + "/" + totalMessageCount + Strings.hefbG21ElZ(376) + subject + "...";
                                            });
                                        }
                                        else
                                        {
                                            if (subject != null)
                                                statusLabel2.Text = Strings.hefbG21ElZ(29912) + MessageNo + "/" + totalMessageCount + Strings.hefbG21ElZ(376) + subject + "...";
                                        }
                                    }
                                    catch { }
                                }
                            }
                        }
                    }

                    tempFolderList.MBOXMessageList = mimeOST;
                    tempFolderList.MBOXMessageHeaderList = messageHeaderOST;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void load_msgbackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)delegate { treeView1.Enabled = false; });
            }
            else
            {
                treeView1.Enabled = false;
            }
            loadMSGEmailHeader(selectedFolderList);
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)delegate { treeView1.Enabled = true; });
            }
            else
            {
                treeView1.Enabled = true;
            }
        }

        /// <summary>
        /// Same flow as getEMLEmailHeader, for .msg files read with MapiMessage.FromFile.
        /// </summary>
        private void loadMSGEmailHeader(clsFolderList tempFolderList)
        {
            try
            {
                DirectoryInfo d = new DirectoryInfo(tempFolderList.TreeNode.FullPath);
                if (d.GetFiles().Count() > 0)
                {
                    int totalMessageCount = d.GetFiles().Count();
                    if (totalMessageCount > 0)
                    {
                        if (label13.InvokeRequired)
                        {
                            label13.Invoke((MethodInvoker)delegate
                            {
                                pbExport.Maximum = totalMessageCount + 1;
                                statusLabel2.Text = Strings.hefbG21ElZ(29854) + tempFolderList.TreeNode.FullPath + "...";
                            });
                        }
                        else
                        {
                            pbExport.Maximum = totalMessageCount + 1;
                            statusLabel2.Text = Strings.hefbG21ElZ(29854) + tempFolderList.TreeNode.FullPath + "...";
                        }
                        if (totalMessageCount > 0)
                        {
                            int MessageNo = 0;

                            foreach (var file in d.GetFiles())
                            {
                                string FileExtension = file.Extension;
                                if (FileExtension == ".msg")
                                {
                                    try
                                    {
                                        MapiMessage m = MapiMessage.FromFile(file.FullName);
                                        clsMessageHeader messageHeader = new clsMessageHeader();

                                        String From = "";
                                        String CC = "";
                                        String BCC = "";
                                        String Subject = "";
                                        String To = "";
                                        String Date = "";

                                        if (m.SenderName != null)
                                        {
                                            // Gives "Name<address>", or the bare address when
                                            // there is no display name.
                                            From = m.SenderName + "<" + m.SenderEmailAddress + ">";
                                        }
                                        else
                                        {
                                            From = m.SenderEmailAddress;
                                        }

                                        foreach (MapiRecipient recipient in m.Recipients)
                                        {
                                            if (recipient.RecipientType == MapiRecipientType.MAPI_TO)
                                            {
                                                // Each recipient is appended as "Name<address>;" to
                                                // its own list.
                                                To = To + recipient.DisplayName + "<" + recipient.EmailAddress + ">;";
                                            }
                                            if (recipient.RecipientType == MapiRecipientType.MAPI_CC)
                                            {
                                                CC = CC + recipient.DisplayName + "<" + recipient.EmailAddress + ">;";
                                            }
                                            if (recipient.RecipientType == MapiRecipientType.MAPI_BCC)
                                            {
                                                BCC = BCC + recipient.DisplayName + "<" + recipient.EmailAddress + ">;";
                                            }
                                        }

                                        Subject = m.Subject;
                                        Date = m.DeliveryTime.ToString();
                                        messageHeader.szATTSTAT = Strings.hefbG21ElZ(20434);

                                        for (int i = 0, l = m.Attachments.Count; i < l; i++)
                                        {
                                            if (m.Attachments[i].FileName != null)
                                            {
                                                messageHeader.szATTSTAT = Strings.hefbG21ElZ(29900);
                                            }
                                        }
                                        // no must equal this message's index in both
                                        // messageHeaderMSG and mapiMessageList, because
                                        // displayMessage uses it to index both. MessageNo only
                                        // advances after a file has parsed, so a failed file
                                        // leaves no gap. For example, a.msg parses, b.msg throws
                                        // and c.msg parses: they get numbers 0 and 1.
                                        messageHeader.no = MessageNo;
                                        messageHeader.szDate = Date;
                                        messageHeader.szFrom = From;
                                        messageHeader.szSubject = Subject;
                                        messageHeader.szTO = To;
                                        messageHeader.szCC = CC;

                                        if (listView1.InvokeRequired)
                                        {
                                            listView1.Invoke((MethodInvoker)delegate
                                            {
                                                pbExport.Value = MessageNo;
                                                listView1.AddObject(messageHeader);
                                            });
                                        }
                                        else
                                        {
                                            pbExport.Value = MessageNo;
                                            listView1.AddObject(messageHeader);
                                        }
                                        // Keep these two adds together and ahead of MessageNo++.
                                        // Adding them anywhere else would break the index that
                                        // displayMessage shares with both lists.
                                        mapiMessageList.Add(m);
                                        messageHeaderMSG.Add(messageHeader);
                                        MessageNo++;
                                        if (label13.InvokeRequired)
                                        {
                                            label13.Invoke((MethodInvoker)delegate
                                            {
                                                pbExport.Value = MessageNo;
                                                if (Subject != null)
                                                    statusLabel2.Text = Strings.hefbG21ElZ(29912) + MessageNo + "/" + totalMessageCount + Strings.hefbG21ElZ(376) + Subject + "...";
                                            });
                                        }
                                        else
                                        {
                                            if (Subject != null)
                                                statusLabel2.Text = Strings.hefbG21ElZ(29912) + MessageNo + "/" + totalMessageCount + Strings.hefbG21ElZ(376) + Subject + "...";
                                        }
                                    }
                                    catch { }
                                }
                            }
                        }
                    }
                    // Stores on this folder the lists created in treeView1_AfterSelect.
                    tempFolderList.MessageList = mapiMessageList;
                    tempFolderList.MBOXMessageHeaderList = messageHeaderMSG;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The progress bar uses Blocks for the counted load, then goes back to Marquee and is
        /// hidden.
        /// </summary>
        private void load_pstbackgroundWorker_DoWork_New(object sender, DoWorkEventArgs e)
        {
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)delegate
                {
                    treeView1.Enabled = false;
                    pbExport.Style = ProgressBarStyle.Blocks;
                    pbExport.Visible = true;
                });
            }
            else
            {
                treeView1.Enabled = false;
                pbExport.Visible = true;
                pbExport.Style = ProgressBarStyle.Blocks;
            }
            loadPSTFolderData(selectedFolderList);
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)delegate
                {
                    treeView1.Enabled = true;
                    pbExport.Visible = false;
                    pbExport.Style = ProgressBarStyle.Marquee;
                });
            }
            else
            {
                treeView1.Enabled = true;
                pbExport.Style = ProgressBarStyle.Marquee;
                pbExport.Visible = false;
            }
        }

        /// <summary>
        /// Opens the PST at filePath on every call. The using block disposes it, while the
        /// extracted MapiMessage objects stay in mapiMessageList. The folder is found by the
        /// EntryId stored on the clsFolderList. Progress and status are reset at the end even after
        /// an error was shown.
        /// </summary>
        public void loadPSTFolderData(clsFolderList rootNode)
        {
            try
            {
                using (pst = PersonalStorage.FromFile(this.filePath))
                {
                    FolderInfo folderInfo = pst.GetFolderById(rootNode.folderInfo.EntryId);
                    if (folderInfo != null)
                    {
                        MessageInfoCollection messageInfoCollection = folderInfo.GetContents();

                        if (treeView1.InvokeRequired)
                        {
                            treeView1.Invoke((MethodInvoker)delegate
                            {
                                pbExport.Maximum = messageInfoCollection.Count + 1;
                                statusLabel2.Text = Strings.hefbG21ElZ(29854) + folderInfo.RetrieveFullPath() + "...";
                            });
                        }
                        else
                        {
                            pbExport.Maximum = messageInfoCollection.Count + 1;
                            statusLabel2.Text = Strings.hefbG21ElZ(29854) + folderInfo.RetrieveFullPath() + "...";
                        }
                        if (messageInfoCollection.Count > 0)
                        {
                            int messageNo = 0;
                            int total = messageInfoCollection.Count;
                            foreach (MessageInfo messageInfo in messageInfoCollection)
                            {
                                try
                                {
                                    MapiMessage m = pst.ExtractMessage(messageInfo);
                                    mapiMessageList.Add(m);

                                    ExMailHeaderClass header = new ExMailHeaderClass();
                                    // For PST messages any attachment counts, with or without a
                                    // file name.
                                    if (m.Attachments.Count > 0)
                                    {
                                        header.szATTSTAT = Strings.hefbG21ElZ(29900);
                                    }
                                    else
                                    {
                                        header.szATTSTAT = Strings.hefbG21ElZ(20434);
                                    }
                                    header.szNo = messageNo;
                                    header.szDate = m.DeliveryTime.ToString();
                                    header.szFrom = m.SenderName;
                                    header.szTYPE = m.MessageClass;
                                    // The address is appended only when non-empty, giving
                                    // "Name<address>" or just the name.
                                    if (!(m.SenderEmailAddress == "") && m.SenderEmailAddress != null)
                                    {
                                        header.szFrom = header.szFrom + "<" + m.SenderEmailAddress + ">";
                                    }
                                    header.szSubject = m.Subject;

                                    if (listView1.InvokeRequired)
                                    {
                                        listView1.Invoke((MethodInvoker)delegate
                                        {
                                            pbExport.Value = messageNo;
                                            listView1.AddObject(header);
                                        });
                                    }
                                    else
                                    {
                                        pbExport.Value = messageNo;
                                        listView1.AddObject(header);
                                    }
                                    tempMessageHeaderList.Add(header);
                                    messageNo++;
                                    if (treeView1.InvokeRequired)
                                    {
                                        treeView1.Invoke((MethodInvoker)delegate
                                        {
                                            pbExport.Value = messageNo;
                                            if (m.Subject != null)
                                            {
                                                statusLabel2.Text = Strings.hefbG21ElZ(29912) + messageNo + "/" + total + Strings.hefbG21ElZ(376) + m.Subject + "...";
                                            }
                                        });
                                    }
                                    else if (m.Subject != null)
                                    {
                                        statusLabel2.Text = Strings.hefbG21ElZ(29912) + messageNo + "/" + total + Strings.hefbG21ElZ(376) + m.Subject + "...";
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    rootNode.MessageList = this.mapiMessageList;
                    rootNode.MessageHeaderList = this.tempMessageHeaderList;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            if (label13.InvokeRequired)
            {
                label13.Invoke((MethodInvoker)delegate
                {
                    pbExport.Value = 0;
                    stsStatus.Text = "";
                });
            }
            else
            {
                pbExport.Value = 0;
                stsStatus.Text = "";
            }
        }

        /// <summary>
        /// Setting a child's Checked raises AfterCheck for that child as well, so the cascade also
        /// runs through this handler. BeginUpdate calls nest.
        /// </summary>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            treeView1.BeginUpdate();
            if (e.Node.Checked)
                checkStatus(e.Node, true);
            else
                checkStatus(e.Node, false);
            treeView1.EndUpdate();
        }

        /// <summary>
        /// No path returns true, so the loop always visits every descendant and the result is
        /// always false.
        /// </summary>
        private bool checkStatus(TreeNode node, bool status)
        {
            if (node.Nodes.Count == 0)
                return false;
            foreach (TreeNode subNode in node.Nodes)
            {
                subNode.Checked = status;
                if (checkStatus(subNode, status))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Order matters: the image lists and iconManager exist before any message can be
        /// displayed. Validation starts last, once the handle its Invoke needs exists.
        /// </summary>
        private void EvvaVia_Load(object sender, EventArgs e)
        {
            resizeListViewColumns(listView1);
            imageListSmall.ColorDepth = ColorDepth.Depth32Bit;
            imageListLarge.ColorDepth = ColorDepth.Depth32Bit;
            imageListSmall.ImageSize = new System.Drawing.Size(16, 16);
            imageListLarge.ImageSize = new System.Drawing.Size(16, 16);
            iconManager = new IconListManager(imageListSmall, imageListLarge);
            listViewAttachments.SmallImageList = imageListSmall;
            listViewAttachments.LargeImageList = imageListLarge;
            initFolderHeaderImageList();

            form = this;
            performSouceCodeValidation();

            this.MaximizeBox = true;
        }

        /// <summary>
        /// The selected row must be a clsMessageHeader; an ExMailHeaderClass row fails the cast.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selected = listView1.SelectedObject;
            if (selected == null)
            {
                return;
            }
            clsMessageHeader messageHeader = (clsMessageHeader)selected;
            displayMessage(messageHeader);
        }

        /// <summary>
        /// Copies raw UTF-16 code units, two bytes per char in little-endian order: "AB" gives 41
        /// 00 42 00. Null throws. It hands BodyRtf to the decompressor as bytes.
        /// </summary>
        private static byte[] getStringBytes(string value)
        {
            byte[] bytes = new byte[value.Length * 2];
            System.Buffer.BlockCopy(value.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// FileMode.Create overwrites any existing file. Returns false after logging when the write
        /// fails.
        /// </summary>
        private bool ByteArrayToFile(string fileName, byte[] byteArray)
        {
            try
            {
                using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    fileStream.Write(byteArray, 0, byteArray.Length);
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(Strings.hefbG21ElZ(618), ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// selectedHeader.no indexes both messageHeaderMSG and selectedFolderList.MessageList, so
        /// both must have been built for the current folder in the same order. Any failure is
        /// swallowed and leaves the preview partly filled.
        /// </summary>
        private void displayMessage(clsMessageHeader selectedHeader)
        {
            if (selectedHeader != null)
            {
                try
                {
                    int index = selectedHeader.no;
                    clsMessageHeader messageHeader = messageHeaderMSG[index];
                    MapiMessage message = selectedFolderList.MessageList[index];
                    tbFrom.Text = messageHeader.szFrom;
                    tbSubject.Text = messageHeader.szSubject;
                    tbDate.Text = messageHeader.szDate;
                    tbTO.Text = messageHeader.szTO;
                    tbCC.Text = messageHeader.szCC;
                    listViewAttachments.Items.Clear();
                    string bodyPath = "";
                    try
                    {
                        listViewAttachments.Items.Clear();
                        for (int i = 0, l = message.Attachments.Count; i < l; i++)
                        {
                            if (message.Attachments[i].FileName != null)
                            {
                                string fileName = message.Attachments[i].FileName;
                                fileName = fileName.Replace(Strings.hefbG21ElZ(1216), "");
                                // EDBTempPath is joined by plain concatenation, so it must end
                                // with a separator: "C:\Temp\" + "a.pdf". GetFileName drops any
                                // directory part of the attachment name, so the file lands in the
                                // temp folder.
                                string attachmentPath = EDBTempPath + Path.GetFileName(fileName);
                                try
                                {
                                    if (message.Attachments[i].BinaryData != null)
                                    {
                                        ByteArrayToFile(attachmentPath, message.Attachments[i].BinaryData);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                try
                                {
                                    // The icon is taken from the file just written. The name is
                                    // listed even if that write failed.
                                    listViewAttachments.Items.Add(fileName, iconManager.AddFileIcon(attachmentPath));
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        // The HTML body is preferred, then plain text, then decompressed RTF. Each
                        // is written to a fixed file name in EDBTempPath, replacing the previous
                        // message's body.
                        if (message.BodyHtml != null)
                        {
                            bodyPath = EDBTempPath + Strings.hefbG21ElZ(29962);
                            if (File.Exists(bodyPath))
                            {
                                File.Delete(bodyPath);
                            }
                            using (StreamWriter writer = new StreamWriter(bodyPath, false, Encoding.UTF8))
                            {
                                writer.Write(message.BodyHtml);
                                writer.Close();
                            }
                        }
                        else if (message.Body != null)
                        {
                            bodyPath = EDBTempPath + Strings.hefbG21ElZ(29984);
                            if (File.Exists(bodyPath))
                            {
                                File.Delete(bodyPath);
                            }
                            using (StreamWriter writer = new StreamWriter(bodyPath, false, Encoding.UTF8))
                            {
                                writer.Write(message.Body);
                                writer.Close();
                            }
                        }
                        else
                        {
                            bodyPath = EDBTempPath + Strings.hefbG21ElZ(29962);
                            if (File.Exists(bodyPath))
                            {
                                File.Delete(bodyPath);
                            }
                            using (StreamWriter writer = new StreamWriter(bodyPath, false, Encoding.UTF8))
                            {
                                RtfDecompressor decompressor = new RtfDecompressor();
                                writer.Write(decompressor.Lzfu_decomress(getStringBytes(message.BodyRtf)));
                                writer.Close();
                            }
                        }
                        if (bodyPath != "" && File.Exists(bodyPath))
                        {
                            // new Uri needs an absolute path. A relative EDBTempPath throws, and
                            // the catch leaves the previous page shown.
                            webBrowser1.Url = new Uri(bodyPath);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                catch
                {
                }
            }
        }

        #region Menu and toolbar events
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
        private void exitToolStripButton_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
        private void productDemoToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            LicenseDialog dlg = new LicenseDialog();
            dlg.StartPosition = FormStartPosition.CenterParent;
            dlg.SetProduct(pd);
            dlg.SetLicense(lc);
            dlg.SetEdition(mailClient);
            dlg.FormClosed += delegate { };
            dlg.ShowDialog();
        }
        private void ribbonOrbMenuItemHelp_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Runs only after a tree has been loaded. The destination store name is the last folder
        /// name in folderPath, with a fallback when that name is empty.
        /// </summary>
        private void nextButtonFromConverter(object sender, EventArgs e)
        {
            if (this.treeView1.Nodes.Count > 0)
            {
                string destinationName = (new DirectoryInfo(folderPath)).Name;
                if (destinationName == "" || destinationName == null)
                {
                    destinationName = Strings.hefbG21ElZ(30004);
                }
                ExportMSGOptions converter = new ExportMSGOptions();
                converter.Owner = this;
                converter.tempPath = EDBTempPath;
                converter.treeView = this.treeView1;
                converter.FolderList = folderList;
                converter.LicenseProduct = pd;
                converter.SourceFolderPath = folderPath;
                converter.SoftwareAs = mailClient;
                converter.DestinationStoreName = destinationName;
                converter.StartPosition = FormStartPosition.CenterScreen;
                converter.FormClosed += delegate
                {
                };
                converter.ShowDialog();
            }
        }

        private void tlsImportMSG_Click(object sender, EventArgs e)
        {
            mnuFile1_Click(null, null);
        }

        private void ribbonOrbMenuItem1_Click(object sender, System.EventArgs e)
        {

        }

        private void SupportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The URLs come from the product XML and stay unset until Validate_SWITCH_DATA has
            // loaded it.
            Process.Start(pd.pd_support_url);
        }

        private void HelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start(pd.pd_helpurl);
        }

        private void PurchaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start(pd.pd_buyurl);
        }

        private void AboutUsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start(pd.pd_about_url);
        }

        private void mnuExport_Click(object sender, EventArgs e)
        {
            nextButtonFromConverter(null, null);
        }

        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ActivateSoftware dlg = new ActivateSoftware();
            dlg.StartPosition = FormStartPosition.CenterParent;
            dlg.pd = pd;
            dlg.lc = lc;
            dlg.FormClosed += delegate (object send, FormClosedEventArgs arg)
            {
            };
            dlg.ShowDialog();
        }

        /// <summary>
        /// A plan matching Strings.hefbG21ElZ(24146) gets a notice and is forced to edition
        /// Strings.hefbG21ElZ(20262). Other plans use mailClient as set by validation.
        /// </summary>
        private void importOffice365ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ExportOffice365 dlg = new ExportOffice365();
            if (lc != null)
            {
                if (lc.Plan == Strings.hefbG21ElZ(24146))
                {
                    MessageBox.Show(Strings.hefbG21ElZ(30032), pd.pd_title);
                    dlg.SoftwareAs = Strings.hefbG21ElZ(20262);
                }
                else
                {
                    dlg.SoftwareAs = mailClient;
                }
            }
            else
            {
                dlg.SoftwareAs = mailClient;
            }
            dlg.StartPosition = FormStartPosition.CenterParent;
            dlg.tempPath = EDBTempPath;
            dlg.SourceFolderPath = folderPath;
            dlg.treeView = treeView1;
            dlg.ProductInfo = pd;
            dlg.SERVER = "Exchange2013";
            dlg.FolderList = folderList;
            dlg.FormClosed += delegate
            {
            };
            dlg.ShowDialog();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. treeView1.PathSeparator is set to the directory separator, which the
        /// FullPath-as-directory logic depends on. listView1 runs in virtual mode. Its column order
        /// is olvColumn7 (1 px, header checkbox), attachment, type, then three text columns, and
        /// resizeListViewColumns relies on that order. imageList_Folder holds 15 images, indices 0
        /// to 14, which the folder image code uses.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EvvaVia));
            this.mnu = new System.Windows.Forms.MenuStrip();
            this.mnuFileEx = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFile1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PurchaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutUsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tlbrMain = new System.Windows.Forms.ToolStrip();
            this.tlsImportMSG = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tlsUpload = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tlsSupport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tlsLicense = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tlsExit = new System.Windows.Forms.ToolStripButton();
            this.stsStatus = new System.Windows.Forms.StatusStrip();
            this.pbExport = new System.Windows.Forms.ToolStripProgressBar();
            this.statusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.spContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList_Folder = new System.Windows.Forms.ImageList(this.components);
            this.spContainer2 = new System.Windows.Forms.SplitContainer();
            this.listView1 = new Welbelix.FastObjectListView();
            this.olvColumn7 = new Welbelix.OLVColumn();
            this.olvColumn1 = new Welbelix.OLVColumn();
            this.olvColumn2 = new Welbelix.OLVColumn();
            this.olvColumn3 = new Welbelix.OLVColumn();
            this.olvColumn4 = new Welbelix.OLVColumn();
            this.olvColumn5 = new Welbelix.OLVColumn();
            this.imageList_Messages = new System.Windows.Forms.ImageList(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.listViewAttachments = new System.Windows.Forms.ListView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbDate = new System.Windows.Forms.TextBox();
            this.tbCC = new System.Windows.Forms.TextBox();
            this.tbTO = new System.Windows.Forms.TextBox();
            this.tbSubject = new System.Windows.Forms.TextBox();
            this.tbFrom = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.picHeader = new System.Windows.Forms.PictureBox();
            this.mnu.SuspendLayout();
            this.tlbrMain.SuspendLayout();
            this.stsStatus.SuspendLayout();
            this.spContainer1.Panel1.SuspendLayout();
            this.spContainer1.Panel2.SuspendLayout();
            this.spContainer1.SuspendLayout();
            this.spContainer2.Panel1.SuspendLayout();
            this.spContainer2.Panel2.SuspendLayout();
            this.spContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listView1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).BeginInit();
            this.SuspendLayout();
            // 
            // mnu
            // 
            this.mnu.BackColor = System.Drawing.SystemColors.ControlLight;
            this.mnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileEx,
            this.mnuHelp});
            this.mnu.Location = new System.Drawing.Point(0, 0);
            this.mnu.Name = Strings.hefbG21ElZ(30232);
            this.mnu.Size = new System.Drawing.Size(921, 24);
            this.mnu.TabIndex = 0;
            this.mnu.Text = Strings.hefbG21ElZ(30232);
            // 
            // mnuFileEx
            // 
            this.mnuFileEx.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile1,
            new System.Windows.Forms.ToolStripMenuItem("Export", null, this.mnuExport_Click),
            this.exitToolStripMenuItem});
            this.mnuFileEx.Name = Strings.hefbG21ElZ(30256);
            this.mnuFileEx.Size = new System.Drawing.Size(67, 20);
            this.mnuFileEx.Text = Strings.hefbG21ElZ(30302);
            // 
            // mnuFile1
            // 
            this.mnuFile1.Name = Strings.hefbG21ElZ(30334);
            this.mnuFile1.Size = new System.Drawing.Size(103, 22);
            this.mnuFile1.Text = Strings.hefbG21ElZ(30380);
            this.mnuFile1.Click += new System.EventHandler(this.mnuFile1_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = Strings.hefbG21ElZ(30392);
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.exitToolStripMenuItem.Text = Strings.hefbG21ElZ(30438);
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HelpToolStripMenuItem,
            this.PurchaseToolStripMenuItem,
            this.AboutUsToolStripMenuItem,
            this.checkForUpdatesToolStripMenuItem});
            this.mnuHelp.Name = Strings.hefbG21ElZ(30450);
            this.mnuHelp.Size = new System.Drawing.Size(44, 20);
            this.mnuHelp.Text = Strings.hefbG21ElZ(30496);
            // 
            // HelpToolStripMenuItem
            // 
            this.HelpToolStripMenuItem.Name = Strings.hefbG21ElZ(30508);
            this.HelpToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.HelpToolStripMenuItem.Text = Strings.hefbG21ElZ(30570);
            this.HelpToolStripMenuItem.Click += new System.EventHandler(this.HelpToolStripMenuItem_Click);
            // 
            // PurchaseToolStripMenuItem
            // 
            this.PurchaseToolStripMenuItem.Name = Strings.hefbG21ElZ(30600);
            this.PurchaseToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.PurchaseToolStripMenuItem.Text = Strings.hefbG21ElZ(30654);
            this.PurchaseToolStripMenuItem.Click += new System.EventHandler(this.PurchaseToolStripMenuItem_Click);
            // 
            // AboutUsToolStripMenuItem
            // 
            this.AboutUsToolStripMenuItem.Name = Strings.hefbG21ElZ(30676);
            this.AboutUsToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.AboutUsToolStripMenuItem.Text = Strings.hefbG21ElZ(30728);
            this.AboutUsToolStripMenuItem.Click += new System.EventHandler(this.AboutUsToolStripMenuItem_Click);
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = Strings.hefbG21ElZ(30748);
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.checkForUpdatesToolStripMenuItem.Text = Strings.hefbG21ElZ(30818);
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // tlbrMain
            // 
            this.tlbrMain.AutoSize = false;
            this.tlbrMain.BackColor = System.Drawing.Color.FloralWhite;
            this.tlbrMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlsImportMSG,
            this.toolStripSeparator1,
            this.tlsUpload,
            this.toolStripSeparator2,
            this.tlsSupport,
            this.toolStripSeparator4,
            this.tlsLicense,
            this.toolStripSeparator3,
            this.tlsExit});
            this.tlbrMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tlbrMain.Location = new System.Drawing.Point(0, 24);
            this.tlbrMain.Name = Strings.hefbG21ElZ(30856);
            this.tlbrMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.tlbrMain.Size = new System.Drawing.Size(921, 62);
            this.tlbrMain.TabIndex = 1;
            this.tlbrMain.Text = Strings.hefbG21ElZ(30856);
            // 
            // tlsImportMSG
            // 
            this.tlsImportMSG.Image = ((System.Drawing.Image)(resources.GetObject(Strings.hefbG21ElZ(30880))));
            this.tlsImportMSG.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tlsImportMSG.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlsImportMSG.Name = Strings.hefbG21ElZ(30928);
            this.tlsImportMSG.Size = new System.Drawing.Size(61, 59);
            this.tlsImportMSG.Text = Strings.hefbG21ElZ(30964);
            this.tlsImportMSG.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tlsImportMSG.Click += new System.EventHandler(this.tlsImportMSG_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = Strings.hefbG21ElZ(30990);
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 62);
            // 
            // tlsUpload
            // 
            this.tlsUpload.Image = ((System.Drawing.Image)(resources.GetObject(Strings.hefbG21ElZ(31032))));
            this.tlsUpload.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tlsUpload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlsUpload.Name = Strings.hefbG21ElZ(31080);
            this.tlsUpload.Size = new System.Drawing.Size(76, 59);
            this.tlsUpload.Text = Strings.hefbG21ElZ(31116);
            this.tlsUpload.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tlsUpload.Click += new System.EventHandler(this.importOffice365ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = Strings.hefbG21ElZ(31148);
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 62);
            // 
            // tlsSupport
            // 
            this.tlsSupport.Image = ((System.Drawing.Image)(resources.GetObject(Strings.hefbG21ElZ(31190))));
            this.tlsSupport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tlsSupport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlsSupport.Name = Strings.hefbG21ElZ(31238);
            this.tlsSupport.Size = new System.Drawing.Size(77, 59);
            this.tlsSupport.Text = Strings.hefbG21ElZ(31274);
            this.tlsSupport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tlsSupport.Click += new System.EventHandler(this.SupportToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = Strings.hefbG21ElZ(31308);
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 62);
            // 
            // tlsLicense
            // 
            this.tlsLicense.Image = ((System.Drawing.Image)(resources.GetObject(Strings.hefbG21ElZ(31350))));
            this.tlsLicense.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tlsLicense.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlsLicense.Name = Strings.hefbG21ElZ(31398);
            this.tlsLicense.Size = new System.Drawing.Size(81, 59);
            this.tlsLicense.Text = Strings.hefbG21ElZ(31434);
            this.tlsLicense.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tlsLicense.Click += new System.EventHandler(this.productDemoToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = Strings.hefbG21ElZ(31468);
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 62);
            // 
            // tlsExit
            // 
            this.tlsExit.Image = ((System.Drawing.Image)(resources.GetObject(Strings.hefbG21ElZ(31510))));
            this.tlsExit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tlsExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlsExit.Name = Strings.hefbG21ElZ(31558);
            this.tlsExit.Size = new System.Drawing.Size(54, 59);
            this.tlsExit.Text = Strings.hefbG21ElZ(31594);
            this.tlsExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tlsExit.Click += new System.EventHandler(this.exitToolStripButton_Click);
            // 
            // stsStatus
            // 
            this.stsStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pbExport,
            this.statusLabel2});
            this.stsStatus.Location = new System.Drawing.Point(0, 677);
            this.stsStatus.Name = Strings.hefbG21ElZ(31622);
            this.stsStatus.Size = new System.Drawing.Size(921, 22);
            this.stsStatus.TabIndex = 2;
            this.stsStatus.Text = Strings.hefbG21ElZ(31622);
            // 
            // pbExport
            // 
            this.pbExport.Name = Strings.hefbG21ElZ(2954);
            this.pbExport.Size = new System.Drawing.Size(400, 16);
            // 
            // statusLabel2
            // 
            this.statusLabel2.Name = Strings.hefbG21ElZ(31650);
            this.statusLabel2.Size = new System.Drawing.Size(0, 17);
            // 
            // spContainer1
            // 
            this.spContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.spContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.spContainer1.Location = new System.Drawing.Point(6, 89);
            this.spContainer1.Name = Strings.hefbG21ElZ(31688);
            // 
            // spContainer1.Panel1
            // 
            this.spContainer1.Panel1.Controls.Add(this.treeView1);
            // 
            // spContainer1.Panel2
            // 
            this.spContainer1.Panel2.Controls.Add(this.spContainer2);
            this.spContainer1.Size = new System.Drawing.Size(909, 585);
            this.spContainer1.SplitterDistance = 259;
            this.spContainer1.TabIndex = 3;
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.Color.White;
            this.treeView1.CheckBoxes = true;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList_Folder;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = Strings.hefbG21ElZ(31722);
            this.treeView1.PathSeparator = System.IO.Path.DirectorySeparatorChar.ToString();
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(259, 585);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // imageList_Folder
            // 
            this.imageList_Folder.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(Strings.hefbG21ElZ(31744))));
            this.imageList_Folder.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_Folder.Images.SetKeyName(0, Strings.hefbG21ElZ(31792));
            this.imageList_Folder.Images.SetKeyName(1, Strings.hefbG21ElZ(31824));
            this.imageList_Folder.Images.SetKeyName(2, Strings.hefbG21ElZ(31860));
            this.imageList_Folder.Images.SetKeyName(3, Strings.hefbG21ElZ(31882));
            this.imageList_Folder.Images.SetKeyName(4, Strings.hefbG21ElZ(31910));
            this.imageList_Folder.Images.SetKeyName(5, Strings.hefbG21ElZ(31938));
            this.imageList_Folder.Images.SetKeyName(6, Strings.hefbG21ElZ(31964));
            this.imageList_Folder.Images.SetKeyName(7, Strings.hefbG21ElZ(31986));
            this.imageList_Folder.Images.SetKeyName(8, Strings.hefbG21ElZ(32012));
            this.imageList_Folder.Images.SetKeyName(9, Strings.hefbG21ElZ(32040));
            this.imageList_Folder.Images.SetKeyName(10, Strings.hefbG21ElZ(32062));
            this.imageList_Folder.Images.SetKeyName(11, Strings.hefbG21ElZ(32086));
            this.imageList_Folder.Images.SetKeyName(12, Strings.hefbG21ElZ(32110));
            this.imageList_Folder.Images.SetKeyName(13, Strings.hefbG21ElZ(32138));
            this.imageList_Folder.Images.SetKeyName(14, Strings.hefbG21ElZ(32158));
            // 
            // spContainer2
            // 
            this.spContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.spContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.spContainer2.Location = new System.Drawing.Point(0, 0);
            this.spContainer2.Name = Strings.hefbG21ElZ(32188);
            this.spContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // spContainer2.Panel1
            // 
            this.spContainer2.Panel1.Controls.Add(this.listView1);
            // 
            // spContainer2.Panel2
            // 
            this.spContainer2.Panel2.BackColor = System.Drawing.Color.White;
            this.spContainer2.Panel2.Controls.Add(this.tabControl1);
            this.spContainer2.Panel2.Controls.Add(this.panel1);
            this.spContainer2.Panel2.Controls.Add(this.tbDate);
            this.spContainer2.Panel2.Controls.Add(this.tbCC);
            this.spContainer2.Panel2.Controls.Add(this.tbTO);
            this.spContainer2.Panel2.Controls.Add(this.tbSubject);
            this.spContainer2.Panel2.Controls.Add(this.tbFrom);
            this.spContainer2.Panel2.Controls.Add(this.label16);
            this.spContainer2.Panel2.Controls.Add(this.label15);
            this.spContainer2.Panel2.Controls.Add(this.label14);
            this.spContainer2.Panel2.Controls.Add(this.label13);
            this.spContainer2.Panel2.Controls.Add(this.label12);
            this.spContainer2.Size = new System.Drawing.Size(646, 585);
            this.spContainer2.SplitterDistance = 253;
            this.spContainer2.TabIndex = 0;
            // 
            // listView1
            // 
            this.listView1.AllColumns.Add(this.olvColumn7);
            this.listView1.AllColumns.Add(this.olvColumn1);
            this.listView1.AllColumns.Add(this.olvColumn2);
            this.listView1.AllColumns.Add(this.olvColumn3);
            this.listView1.AllColumns.Add(this.olvColumn4);
            this.listView1.AllColumns.Add(this.olvColumn5);
            this.listView1.AllowColumnReorder = true;
            this.listView1.AllowDrop = true;
            this.listView1.AlternateRowBackColor = System.Drawing.Color.MintCream;
            this.listView1.BackColor = System.Drawing.Color.White;
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView1.CellEditTabChangesRows = true;
            this.listView1.CellEditUseWholeCell = false;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn7,
            this.olvColumn1,
            this.olvColumn2,
            this.olvColumn3,
            this.olvColumn4,
            this.olvColumn5});
            this.listView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HeaderUsesThemes = true;
            this.listView1.HeaderWordWrap = true;
            this.listView1.HideSelection = false;
            this.listView1.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.listView1.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.listView1.IncludeColumnHeadersInCopy = true;
            this.listView1.LargeImageList = this.imageList_Messages;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = Strings.hefbG21ElZ(3126);
            this.listView1.RowHeight = 20;
            this.listView1.SelectColumnsOnRightClickBehaviour = Welbelix.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.listView1.ShowGroups = false;
            this.listView1.ShowImagesOnSubItems = true;
            this.listView1.Size = new System.Drawing.Size(644, 251);
            this.listView1.SmallImageList = this.imageList_Messages;
            this.listView1.StateImageList = this.imageList_Messages;
            this.listView1.TabIndex = 0;
            this.listView1.UnfocusedSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.listView1.UnfocusedSelectedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.UseSubItemCheckBoxes = true;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.VirtualMode = true;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // olvColumn7
            // 
            this.olvColumn7.AspectName = "";
            this.olvColumn7.HeaderCheckBox = true;
            this.olvColumn7.HeaderCheckBoxUpdatesRowCheckBoxes = false;
            this.olvColumn7.MaximumWidth = 1;
            this.olvColumn7.Text = " ";
            this.olvColumn7.Width = 1;
            // 
            // olvColumn1
            // 
            this.olvColumn1.AspectName = "";
            this.olvColumn1.ButtonMaxWidth = 80;
            this.olvColumn1.HeaderImageKey = Strings.hefbG21ElZ(20376);
            this.olvColumn1.ImageAspectName = "";
            this.olvColumn1.MaximumWidth = 80;
            this.olvColumn1.Text = "";
            this.olvColumn1.ToolTipText = Strings.hefbG21ElZ(20376);
            this.olvColumn1.Width = 16;
            // 
            // olvColumn2
            // 
            this.olvColumn2.AspectName = "";
            this.olvColumn2.ButtonMaxWidth = 90;
            this.olvColumn2.HeaderImageKey = Strings.hefbG21ElZ(32222);
            this.olvColumn2.MaximumWidth = 90;
            this.olvColumn2.Text = "";
            this.olvColumn2.Width = 11;
            // 
            // olvColumn3
            // 
            this.olvColumn3.AspectName = Strings.hefbG21ElZ(32238);
            this.olvColumn3.Text = Strings.hefbG21ElZ(32254);
            this.olvColumn3.Width = 209;
            // 
            // olvColumn4
            // 
            this.olvColumn4.AspectName = Strings.hefbG21ElZ(32266);
            this.olvColumn4.FillsFreeSpace = true;
            this.olvColumn4.Text = Strings.hefbG21ElZ(32288);
            this.olvColumn4.Width = 277;
            // 
            // olvColumn5
            // 
            this.olvColumn5.AspectName = Strings.hefbG21ElZ(32306);
            this.olvColumn5.Text = Strings.hefbG21ElZ(32322);
            this.olvColumn5.Width = 200;
            // 
            // imageList_Messages
            // 
            this.imageList_Messages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(Strings.hefbG21ElZ(32334))));
            this.imageList_Messages.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_Messages.Images.SetKeyName(0, Strings.hefbG21ElZ(20534));
            this.imageList_Messages.Images.SetKeyName(1, Strings.hefbG21ElZ(20400));
            this.imageList_Messages.Images.SetKeyName(2, Strings.hefbG21ElZ(20376));
            this.imageList_Messages.Images.SetKeyName(3, Strings.hefbG21ElZ(20448));
            this.imageList_Messages.Images.SetKeyName(4, Strings.hefbG21ElZ(20514));
            this.imageList_Messages.Images.SetKeyName(5, Strings.hefbG21ElZ(32382));
            this.imageList_Messages.Images.SetKeyName(6, Strings.hefbG21ElZ(20524));
            this.imageList_Messages.Images.SetKeyName(7, Strings.hefbG21ElZ(972));
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(-1, 77);
            this.tabControl1.Name = Strings.hefbG21ElZ(32392);
            this.tabControl1.Padding = new System.Drawing.Point(12, 9);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(645, 250);
            this.tabControl1.TabIndex = 17;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.webBrowser1);
            this.tabPage1.Location = new System.Drawing.Point(4, 34);
            this.tabPage1.Name = Strings.hefbG21ElZ(32418);
            this.tabPage1.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage1.Size = new System.Drawing.Size(637, 212);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = Strings.hefbG21ElZ(32438);
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(2, 2);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = Strings.hefbG21ElZ(32466);
            this.webBrowser1.Size = new System.Drawing.Size(633, 208);
            this.webBrowser1.TabIndex = 2;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.listViewAttachments);
            this.tabPage2.Location = new System.Drawing.Point(4, 34);
            this.tabPage2.Name = Strings.hefbG21ElZ(32492);
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(637, 212);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = Strings.hefbG21ElZ(32512);
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // listViewAttachments
            // 
            this.listViewAttachments.BackColor = System.Drawing.Color.White;
            this.listViewAttachments.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewAttachments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewAttachments.Location = new System.Drawing.Point(3, 3);
            this.listViewAttachments.Name = Strings.hefbG21ElZ(32538);
            this.listViewAttachments.Size = new System.Drawing.Size(631, 206);
            this.listViewAttachments.TabIndex = 9;
            this.listViewAttachments.UseCompatibleStateImageBehavior = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel1.Location = new System.Drawing.Point(0, 75);
            this.panel1.Name = Strings.hefbG21ElZ(32560);
            this.panel1.Size = new System.Drawing.Size(644, 1);
            this.panel1.TabIndex = 16;
            // 
            // tbDate
            // 
            this.tbDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDate.BackColor = System.Drawing.Color.White;
            this.tbDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDate.Enabled = false;
            this.tbDate.Location = new System.Drawing.Point(512, 4);
            this.tbDate.Name = Strings.hefbG21ElZ(32576);
            this.tbDate.Size = new System.Drawing.Size(130, 13);
            this.tbDate.TabIndex = 14;
            // 
            // tbCC
            // 
            this.tbCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCC.BackColor = System.Drawing.Color.White;
            this.tbCC.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCC.Enabled = false;
            this.tbCC.Location = new System.Drawing.Point(49, 57);
            this.tbCC.Name = Strings.hefbG21ElZ(32606);
            this.tbCC.Size = new System.Drawing.Size(592, 13);
            this.tbCC.TabIndex = 13;
            // 
            // tbTO
            // 
            this.tbTO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTO.BackColor = System.Drawing.Color.White;
            this.tbTO.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbTO.Enabled = false;
            this.tbTO.Location = new System.Drawing.Point(49, 38);
            this.tbTO.Name = Strings.hefbG21ElZ(32632);
            this.tbTO.Size = new System.Drawing.Size(592, 13);
            this.tbTO.TabIndex = 12;
            // 
            // tbSubject
            // 
            this.tbSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSubject.BackColor = System.Drawing.Color.White;
            this.tbSubject.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbSubject.Enabled = false;
            this.tbSubject.Location = new System.Drawing.Point(50, 21);
            this.tbSubject.Name = Strings.hefbG21ElZ(32658);
            this.tbSubject.Size = new System.Drawing.Size(591, 13);
            this.tbSubject.TabIndex = 11;
            // 
            // tbFrom
            // 
            this.tbFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFrom.BackColor = System.Drawing.Color.White;
            this.tbFrom.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbFrom.Enabled = false;
            this.tbFrom.Location = new System.Drawing.Point(50, 4);
            this.tbFrom.Name = Strings.hefbG21ElZ(32694);
            this.tbFrom.Size = new System.Drawing.Size(421, 13);
            this.tbFrom.TabIndex = 10;
            // 
            // label16
            // 
            this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(475, 3);
            this.label16.Name = Strings.hefbG21ElZ(10872);
            this.label16.Size = new System.Drawing.Size(39, 13);
            this.label16.TabIndex = 8;
            this.label16.Text = Strings.hefbG21ElZ(32724);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(4, 56);
            this.label15.Name = Strings.hefbG21ElZ(10830);
            this.label15.Size = new System.Drawing.Size(29, 13);
            this.label15.TabIndex = 7;
            this.label15.Text = Strings.hefbG21ElZ(32742);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(3, 38);
            this.label14.Name = Strings.hefbG21ElZ(10576);
            this.label14.Size = new System.Drawing.Size(29, 13);
            this.label14.TabIndex = 6;
            this.label14.Text = Strings.hefbG21ElZ(32756);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(2, 19);
            this.label13.Name = Strings.hefbG21ElZ(3098);
            this.label13.Size = new System.Drawing.Size(52, 13);
            this.label13.TabIndex = 5;
            this.label13.Text = Strings.hefbG21ElZ(32770);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(3, 3);
            this.label12.Name = Strings.hefbG21ElZ(3050);
            this.label12.Size = new System.Drawing.Size(39, 13);
            this.label12.TabIndex = 4;
            this.label12.Text = Strings.hefbG21ElZ(32794);
            // 
            // picHeader
            // 
            this.picHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picHeader.BackColor = System.Drawing.Color.FloralWhite;
            this.picHeader.Image = ((System.Drawing.Image)(resources.GetObject(Strings.hefbG21ElZ(32812))));
            this.picHeader.Location = new System.Drawing.Point(536, 33);
            this.picHeader.Name = Strings.hefbG21ElZ(32850);
            this.picHeader.Size = new System.Drawing.Size(374, 47);
            this.picHeader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picHeader.TabIndex = 4;
            this.picHeader.TabStop = false;
            // 
            // EvvaVia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(921, 699);
            this.Controls.Add(this.picHeader);
            this.Controls.Add(this.spContainer1);
            this.Controls.Add(this.stsStatus);
            this.Controls.Add(this.tlbrMain);
            this.Controls.Add(this.mnu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(Strings.hefbG21ElZ(3442))));
            this.MainMenuStrip = this.mnu;
            this.Name = Strings.hefbG21ElZ(32876);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Strings.hefbG21ElZ(32934);
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.EvvaVia_Load);
            this.mnu.ResumeLayout(false);
            this.mnu.PerformLayout();
            this.tlbrMain.ResumeLayout(false);
            this.tlbrMain.PerformLayout();
            this.stsStatus.ResumeLayout(false);
            this.stsStatus.PerformLayout();
            this.spContainer1.Panel1.ResumeLayout(false);
            this.spContainer1.Panel2.ResumeLayout(false);
            this.spContainer1.ResumeLayout(false);
            this.spContainer2.Panel1.ResumeLayout(false);
            this.spContainer2.Panel2.ResumeLayout(false);
            this.spContainer2.Panel2.PerformLayout();
            this.spContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listView1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
