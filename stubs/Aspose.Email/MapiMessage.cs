// Stand-in for Aspose.Email's MapiMessage: reading hands on to MsgReader, writing .eml to MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;
using MsgReader.Outlook;
using MsgStorage = MsgReader.Outlook.Storage;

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

        /// <summary>
        /// The .msg file's bytes, which the storage file keeps and the item conversions read again.
        /// </summary>
        internal byte[] Content { get; private set; }

        public static MapiMessage FromFile(string fileName)
        {
            return FromContent(File.ReadAllBytes(fileName));
        }

        internal static MapiMessage FromContent(byte[] content)
        {
            MapiMessage message = new MapiMessage { Content = content };
            using (MsgStorage.Message msg = new MsgStorage.Message(new MemoryStream(content), FileAccess.Read, false))
            {
                message.Subject = msg.Subject;
                message.SenderName = msg.Sender?.DisplayName;
                message.SenderEmailAddress = msg.Sender?.Email;
                message.MessageClass = msg.GetMapiProperty("001A") as string;
                message.DeliveryTime = (msg.ReceivedOn ?? msg.SentOn)?.LocalDateTime ?? DateTime.MinValue;
                message.ClientSubmitTime = msg.SentOn?.LocalDateTime ?? DateTime.MinValue;
                message.Body = msg.BodyText;
                message.BodyHtml = msg.BodyHtml;
                message.BodyRtf = msg.BodyRtf;
                foreach (MsgStorage.Recipient recipient in msg.Recipients)
                {
                    MapiRecipientType type = recipient.Type == RecipientType.Cc ? MapiRecipientType.MAPI_CC
                        : recipient.Type == RecipientType.Bcc ? MapiRecipientType.MAPI_BCC : MapiRecipientType.MAPI_TO;
                    message.Recipients.Add(recipient.Email, recipient.DisplayName, type);
                }
                foreach (MsgStorage.Attachment attachment in msg.Attachments.OfType<MsgStorage.Attachment>())
                {
                    message.Attachments.Add(new MapiAttachment { FileName = attachment.FileName, BinaryData = attachment.Data });
                }
            }
            return message;
        }

        /// <summary>
        /// Writes the message as MIME: sender, recipients, subject, date, the text and HTML bodies
        /// (multipart/alternative when both are there) and the attachments.
        /// </summary>
        public void Save(string fileName, SaveOptions options)
        {
            MimeMessage mime = new MimeMessage();
            if (!string.IsNullOrEmpty(SenderEmailAddress))
            {
                mime.From.Add(new MailboxAddress(SenderName, SenderEmailAddress));
            }
            foreach (MapiRecipient recipient in Recipients)
            {
                InternetAddressList list = recipient.RecipientType == MapiRecipientType.MAPI_CC ? mime.Cc
                    : recipient.RecipientType == MapiRecipientType.MAPI_BCC ? mime.Bcc : mime.To;
                list.Add(new MailboxAddress(recipient.DisplayName, recipient.EmailAddress ?? ""));
            }
            mime.Subject = Subject ?? "";
            DateTime date = ClientSubmitTime != DateTime.MinValue ? ClientSubmitTime : DeliveryTime;
            if (date != DateTime.MinValue)
            {
                mime.Date = date;
            }
            BodyBuilder body = new BodyBuilder { TextBody = Body, HtmlBody = BodyHtml };
            foreach (MapiAttachment attachment in Attachments)
            {
                body.Attachments.Add(attachment.FileName, attachment.BinaryData);
            }
            mime.Body = body.ToMessageBody();
            mime.WriteTo(fileName);
        }

        /// <summary>
        /// The contact, calendar or task item that the message class names, read from the .msg;
        /// any other message is its own item.
        /// </summary>
        public IMapiMessageItem ToMapiMessageItem()
        {
            string messageClass = MessageClass ?? "";
            bool contact = messageClass.StartsWith("IPM.Contact"), calendar = messageClass.StartsWith("IPM.Appointment"), task = messageClass.StartsWith("IPM.Task");
            if (!contact && !calendar && !task)
            {
                return this;
            }
            using (MsgStorage.Message msg = new MsgStorage.Message(new MemoryStream(Content), FileAccess.Read, false))
            {
                if (contact)
                {
                    return MapiContact.FromMsg(msg);
                }
                if (calendar)
                {
                    return new MapiCalendar { Subject = Subject, Body = Body, Location = msg.Appointment?.Location, StartDate = msg.Appointment?.Start?.LocalDateTime ?? DateTime.MinValue, EndDate = msg.Appointment?.End?.LocalDateTime, Attachments = Attachments };
                }
                return new MapiTask { Subject = Subject, Body = Body, StartDate = msg.Task?.StartDate?.LocalDateTime, DueDate = msg.Task?.DueDate?.LocalDateTime, Attachments = Attachments };
            }
        }
    }
}
