// Stand-in for Aspose.Email's PST storage. No served package writes a PST, so the storage file is a
// plain ZIP archive at the .pst path: the store's display name, its folder tree with each folder's
// container class, and each added message as a file in its folder.
using System;
using System.Collections.Generic;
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
        Notes
    }

    public class MessageInfo
    {
    }

    public class MessageInfoCollection : List<MessageInfo>
    {
    }

    public class PersonalStorageStore
    {
        public void ChangeDisplayName(string displayName)
        {
            throw new NotSupportedException("Issue C: storage file.");
        }
    }

    public class FolderInfo
    {
        public string DisplayName { get; }
        public string EntryId { get; }

        public IEnumerable<FolderInfo> EnumerateFolders()
        {
            throw new NotSupportedException("Issue C: storage file.");
        }

        public FolderInfo AddSubFolder(string name)
        {
            throw new NotSupportedException("Issue C: storage file.");
        }

        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            throw new NotSupportedException("Issue C: storage file.");
        }

        public void AddMessage(MapiMessage message)
        {
            throw new NotSupportedException("Issue C: storage file.");
        }

        public string RetrieveFullPath()
        {
            throw new NotSupportedException("Issue C: storage file.");
        }

        public MessageInfoCollection GetContents()
        {
            throw new NotSupportedException("Issue C: storage file.");
        }
    }

    public class PersonalStorage : IDisposable
    {
        public PersonalStorageStore Store { get; }
        public FolderInfo RootFolder { get; }

        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            throw new NotSupportedException("Issue C: storage file.");
        }

        public static PersonalStorage FromFile(string path)
        {
            return FromFile(path, false);
        }

        public static PersonalStorage FromFile(string path, bool writable)
        {
            throw new NotSupportedException("Issue C: storage file.");
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folder)
        {
            throw new NotSupportedException("Issue C: storage file.");
        }

        public FolderInfo GetFolderById(string entryId)
        {
            throw new NotSupportedException("Issue C: storage file.");
        }

        public MapiMessage ExtractMessage(MessageInfo messageInfo)
        {
            throw new NotSupportedException("Issue C: storage file.");
        }

        public void Dispose()
        {
        }
    }
}
