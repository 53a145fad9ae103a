// Stand-in for Aspose.Email's PST storage. No served package writes a PST, so the storage file is a
// plain ZIP archive at the .pst path: the store's display name, its folder tree with each folder's
// container class, and each added message as a file in its folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion
    {
        Unicode
    }

    public enum StandardIpmFolder
    {
        Inbox,
        Journal,
        Outbox,
        Appointments,
        DeletedItems,
        Drafts,
        Notes,
        SentItems,
        JunkEmail,
        Unspecified
    }

    public class MessageInfo
    {
        internal MessageInfo(byte[] content)
        {
            Content = content;
        }

        internal byte[] Content { get; }
    }

    public class MessageInfoCollection : List<MessageInfo>
    {
    }

    public class PersonalStorageStore
    {
        internal string DisplayName { get; private set; } = "";

        public void ChangeDisplayName(string displayName)
        {
            DisplayName = displayName;
        }
    }

    public class FolderInfo
    {
        private readonly FolderInfo parent;
        private readonly List<FolderInfo> folders = new List<FolderInfo>();
        internal readonly List<byte[]> Messages = new List<byte[]>();

        internal FolderInfo(FolderInfo parent, string displayName, string containerClass)
        {
            this.parent = parent;
            DisplayName = displayName;
            ContainerClass = containerClass;
        }

        public string DisplayName { get; }
        internal string ContainerClass { get; set; }

        /// <summary>
        /// The folder's path in the archive, for example "Inbox/Sub/"; the root's is "".
        /// </summary>
        public string EntryId => parent == null ? "" : parent.EntryId + DisplayName + "/";

        public IEnumerable<FolderInfo> EnumerateFolders()
        {
            return folders.ToList();
        }

        public FolderInfo AddSubFolder(string name)
        {
            return AddSubFolder(name, "IPF.Note");
        }

        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("A folder needs a name.");
            }
            FolderInfo folder = new FolderInfo(this, name, containerClass);
            folders.Add(folder);
            return folder;
        }

        public void AddMessage(MapiMessage message)
        {
            // Only the bytes the message was read from are kept, so property changes made after
            // FromFile are not stored, whereas Aspose.Email adds the message as it stands.
            Messages.Add(message.Content);
        }

        public string RetrieveFullPath()
        {
            return parent == null ? "" : parent.RetrieveFullPath() + "\\" + DisplayName;
        }

        public MessageInfoCollection GetContents()
        {
            MessageInfoCollection contents = new MessageInfoCollection();
            contents.AddRange(Messages.Select(m => new MessageInfo(m)));
            return contents;
        }

        internal FolderInfo Find(string entryId, bool create)
        {
            FolderInfo folder = this;
            foreach (string name in entryId.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                FolderInfo sub = folder.folders.FirstOrDefault(f => f.DisplayName == name);
                if (sub == null && !create)
                {
                    return null;
                }
                folder = sub ?? folder.AddSubFolder(name, "");
            }
            return folder;
        }

        /// <summary>
        /// Writes the folder entry, its class, its messages numbered 1.msg, 2.msg, ... and then
        /// its subfolders.
        /// </summary>
        internal void Write(ZipArchive zip)
        {
            if (parent != null)
            {
                zip.CreateEntry(EntryId);
                PersonalStorage.WriteEntry(zip, EntryId + "class.txt", Encoding.UTF8.GetBytes(ContainerClass ?? ""));
            }
            for (int i = 0; i < Messages.Count; i++)
            {
                PersonalStorage.WriteEntry(zip, EntryId + (i + 1) + ".msg", Messages[i]);
            }
            foreach (FolderInfo folder in folders)
            {
                folder.Write(zip);
            }
        }
    }

    /// <summary>
    /// The store is held in memory: FromFile reads the whole archive, and a store made by Create or
    /// opened writable is written back when disposed.
    /// </summary>
    public class PersonalStorage : IDisposable
    {
        private readonly string path;
        private readonly bool writable;

        private PersonalStorage(string path, bool writable)
        {
            this.path = path;
            this.writable = writable;
        }

        public PersonalStorageStore Store { get; } = new PersonalStorageStore();
        public FolderInfo RootFolder { get; } = new FolderInfo(null, "", "");

        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            return new PersonalStorage(path, true);
        }

        public static PersonalStorage FromFile(string path)
        {
            return FromFile(path, false);
        }

        public static PersonalStorage FromFile(string path, bool writable)
        {
            PersonalStorage pst = new PersonalStorage(path, writable);
            using (ZipArchive zip = new ZipArchive(File.OpenRead(path), ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string name = entry.FullName;
                    int slash = name.LastIndexOf('/') + 1;
                    FolderInfo folder = pst.RootFolder.Find(name.Substring(0, slash), true);
                    if (name == "store.txt")
                    {
                        pst.Store.ChangeDisplayName(Encoding.UTF8.GetString(ReadEntry(entry)));
                    }
                    else if (name.EndsWith("/class.txt"))
                    {
                        folder.ContainerClass = Encoding.UTF8.GetString(ReadEntry(entry));
                    }
                    else if (name.EndsWith(".msg"))
                    {
                        folder.Messages.Add(ReadEntry(entry));
                    }
                }
            }
            return pst;
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folder)
        {
            string containerClass = folder == StandardIpmFolder.Appointments ? "IPF.Appointment"
                : folder == StandardIpmFolder.Journal ? "IPF.Journal"
                : folder == StandardIpmFolder.Notes ? "IPF.StickyNote" : "IPF.Note";
            return RootFolder.AddSubFolder(name, containerClass);
        }

        public FolderInfo GetFolderById(string entryId)
        {
            return RootFolder.Find(entryId, false);
        }

        public MapiMessage ExtractMessage(MessageInfo messageInfo)
        {
            return MapiMessage.FromContent(messageInfo.Content);
        }

        public void Dispose()
        {
            // Nothing reaches the file until Dispose, and a store opened with writable false is
            // never written, whereas Aspose.Email commits each change to the PST file as it is
            // made.
            if (writable)
            {
                using (ZipArchive zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
                {
                    WriteEntry(zip, "store.txt", Encoding.UTF8.GetBytes(Store.DisplayName));
                    RootFolder.Write(zip);
                }
            }
        }

        internal static void WriteEntry(ZipArchive zip, string name, byte[] content)
        {
            using (Stream stream = zip.CreateEntry(name).Open())
            {
                stream.Write(content, 0, content.Length);
            }
        }

        private static byte[] ReadEntry(ZipArchiveEntry entry)
        {
            using (Stream stream = entry.Open())
            {
                MemoryStream content = new MemoryStream();
                stream.CopyTo(content);
                return content.ToArray();
            }
        }
    }
}
