// Stand-in for the EWS client (Microsoft.Exchange.WebServices.Data) and the Office 365 server behind
// it: each mailbox is a local folder, <root>/<login address>/, where <root> is the environment
// variable EWS_STANDIN_DIR, else "ews-standin" under the system temp folder. No network is used.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion
    {
        Exchange2007_SP1,
        Exchange2010,
        Exchange2010_SP1,
        Exchange2010_SP2,
        Exchange2013,
        Exchange2013_SP1
    }

    public enum WellKnownFolderName
    {
        MsgFolderRoot,
        Inbox
    }

    public class WebCredentials
    {
        public WebCredentials(string username, string password)
        {
            Username = username;
            Password = password;
        }

        public string Username { get; }
        public string Password { get; }
    }

    public class FolderView
    {
        public FolderView(int pageSize)
        {
            PageSize = pageSize;
        }

        public int PageSize { get; }
    }

    /// <summary>
    /// Names a mailbox folder by its local directory.
    /// </summary>
    public class FolderId
    {
        internal FolderId(string path)
        {
            Path = path;
        }

        internal string Path { get; }
    }

    public class FindFoldersResults : List<Folder>
    {
    }

    public class ExchangeService
    {
        public ExchangeService()
        {
        }

        /// <summary>
        /// The requested version is ignored here, whereas the EWS client keeps it as the server
        /// version it asks for in each request.
        /// </summary>
        public ExchangeService(ExchangeVersion requestedServerVersion)
        {
        }

        public WebCredentials Credentials { get; set; }
        /// <summary>
        /// This stub only stores Url and reads mailboxes from local folders, whereas the EWS client
        /// sends every request to Url.
        /// </summary>
        public Uri Url { get; set; }
        public bool UseDefaultCredentials { get; set; }

        /// <summary>
        /// Signs in: gives the mailbox folder of the login address, any password; throws where the
        /// server has no such mailbox.
        /// </summary>
        internal string MailboxPath()
        {
            string root = Environment.GetEnvironmentVariable("EWS_STANDIN_DIR");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Path.GetTempPath(), "ews-standin");
            }
            string address = Credentials?.Username;
            if (string.IsNullOrEmpty(address) || !Directory.Exists(Path.Combine(root, address)))
            {
                throw new UnauthorizedAccessException("The server refused the credentials of \"" + address + "\" (401 Unauthorized).");
            }
            return Path.Combine(root, address);
        }

        internal FolderId WellKnownFolderId(WellKnownFolderName name)
        {
            string path = MailboxPath();
            if (name == WellKnownFolderName.Inbox)
            {
                path = Path.Combine(path, "Inbox");
                Directory.CreateDirectory(path);
            }
            return new FolderId(path);
        }

        /// <summary>
        /// The view's page size is ignored here, so all subfolders come back at once, whereas the
        /// EWS client returns at most PageSize folders per call.
        /// </summary>
        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            MailboxPath();
            FindFoldersResults results = new FindFoldersResults();
            foreach (string path in Directory.GetDirectories(parentFolderId.Path))
            {
                results.Add(new Folder(this, path));
            }
            return results;
        }

        public FindFoldersResults FindFolders(WellKnownFolderName parentFolderName, FolderView view)
        {
            return FindFolders(WellKnownFolderId(parentFolderName), view);
        }
    }

    /// <summary>
    /// A mailbox folder: a directory named by its display name; its folder class is kept in the
    /// hidden file ".folderclass" inside it.
    /// </summary>
    public class Folder
    {
        private const string ClassFile = ".folderclass";
        private readonly ExchangeService service;

        public Folder(ExchangeService service)
        {
            this.service = service;
        }

        internal Folder(ExchangeService service, string path) : this(service)
        {
            Id = new FolderId(path);
            DisplayName = Path.GetFileName(path);
            string classFile = Path.Combine(path, ClassFile);
            FolderClass = File.Exists(classFile) ? File.ReadAllText(classFile) : null;
        }

        public FolderId Id { get; private set; }
        public string DisplayName { get; set; }
        public string FolderClass { get; set; }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            return new Folder(service, service.WellKnownFolderId(name).Path);
        }

        public void Save(FolderId parentFolderId)
        {
            service.MailboxPath();
            string path = Path.Combine(parentFolderId.Path, DisplayName);
            if (Directory.Exists(path))
            {
                throw new InvalidOperationException("A folder with the specified name already exists.");
            }
            Directory.CreateDirectory(path);
            if (FolderClass != null)
            {
                File.WriteAllText(Path.Combine(path, ClassFile), FolderClass);
            }
            Id = new FolderId(path);
        }
    }
}
