// Stand-in for Aspose.Email's MapiMessage: reading hands on to MsgReader, writing .eml to MimeKit.
using System;
using System.Collections.Generic;
using Aspose.Email.Calendar;

namespace Aspose.Email.Mapi
{
    public interface IMapiMessageItem
    {
    }

    public enum MapiRecipientType
    {
        MAPI_TO,
        MAPI_CC,
        MAPI_BCC
    }

    public enum ContactSaveFormat
    {
        VCard
    }

    public class MapiRecipient
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public MapiRecipientType RecipientType { get; set; }
    }

    public class MapiRecipientCollection : List<MapiRecipient>
    {
        public void Add(string emailAddress, string displayName, MapiRecipientType recipientType)
        {
            Add(new MapiRecipient { EmailAddress = emailAddress, DisplayName = displayName, RecipientType = recipientType });
        }
    }

    public class MapiAttachment
    {
        public string FileName { get; set; }
        public byte[] BinaryData { get; set; }
    }

    public class MapiAttachmentCollection : List<MapiAttachment>
    {
    }

    public class MapiMessage : IMapiMessageItem
    {
        public string Subject { get; set; }
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public MapiRecipientCollection Recipients { get; } = new MapiRecipientCollection();
        public DateTime DeliveryTime { get; set; }
        public DateTime ClientSubmitTime { get; set; }
        public string MessageClass { get; set; }
        public string Body { get; set; }
        public string BodyHtml { get; set; }
        public string BodyRtf { get; set; }
        public MapiAttachmentCollection Attachments { get; } = new MapiAttachmentCollection();

        public static MapiMessage FromFile(string fileName)
        {
            throw new NotSupportedException("Issue B: reading .msg files.");
        }

        public void Save(string fileName, SaveOptions options)
        {
            throw new NotSupportedException("Issue C: writing .eml files.");
        }

        public IMapiMessageItem ToMapiMessageItem()
        {
            throw new NotSupportedException("Issue C: contact, calendar and task items.");
        }
    }
}
