// Stand-in for the EWS client (Microsoft.Exchange.WebServices.Data) and the Office 365 server behind
// it: each mailbox is a local folder, <root>/<login address>/, where <root> is the environment
// variable EWS_STANDIN_DIR, else "ews-standin" under the system temp folder. No network is used.
using System;
using System.Collections.Generic;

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

    public class Mailbox
    {
        public Mailbox(string address)
        {
            Address = address;
        }

        public string Address { get; }
    }

    public class FolderView
    {
        public FolderView(int pageSize)
        {
            PageSize = pageSize;
        }

        public int PageSize { get; }
    }

    public class FolderId
    {
    }

    public class FindFoldersResults : List<Folder>
    {
    }

    public class ExchangeService
    {
        public ExchangeService()
        {
        }

        public ExchangeService(ExchangeVersion requestedServerVersion)
        {
        }

        public WebCredentials Credentials { get; set; }
        public Uri Url { get; set; }
        public bool UseDefaultCredentials { get; set; }

        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            throw new NotSupportedException("Issue D: Exchange stand-in.");
        }

        public FindFoldersResults FindFolders(WellKnownFolderName parentFolderName, FolderView view)
        {
            throw new NotSupportedException("Issue D: Exchange stand-in.");
        }
    }

    public class Folder
    {
        public Folder(ExchangeService service)
        {
        }

        public FolderId Id { get; }
        public string DisplayName { get; set; }
        public string FolderClass { get; set; }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            throw new NotSupportedException("Issue D: Exchange stand-in.");
        }

        public void Save(FolderId parentFolderId)
        {
            throw new NotSupportedException("Issue D: Exchange stand-in.");
        }
    }
}
