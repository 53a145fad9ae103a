// Stand-in for the LumiSoft-style MIME classes (Mime, MimeEntity, AddressList, MailboxAddress):
// parsing and writing hand on to MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using EvvaVia;
using MimeKit;

namespace Welbelix
{
    public enum MediaType_enum
    {
        Text_plain,
        Text_html,
        Multipart_mixed,
        Application_octet_stream
    }

    public enum ContentTransferEncoding_enum
    {
        Base64,
        QuotedPrintable
    }

    public class Address
    {
    }

    public class MailboxAddress : Address
    {
        public MailboxAddress(string emailAddress) : this("", emailAddress)
        {
        }

        public MailboxAddress(string displayName, string emailAddress)
        {
            DisplayName = displayName ?? "";
            EmailAddress = emailAddress ?? "";
        }

        public string DisplayName { get; }
        public string EmailAddress { get; }

        public string MailboxString
        {
            get { return DisplayName == "" ? "<" + EmailAddress + ">" : "\"" + DisplayName + "\" <" + EmailAddress + ">"; }
        }
    }

    public class AddressList : List<Address>
    {
    }

    public class MimeEntityCollection : List<MimeEntity>
    {
        public MimeEntity Add()
        {
            MimeEntity entity = new MimeEntity();
            Add(entity);
            return entity;
        }
    }

    public class MimeEntity
    {
        public AddressList From { get; set; }
        public AddressList To { get; set; }
        public AddressList Cc { get; set; }
        public AddressList Bcc { get; set; }
        public string Subject { get; set; }
        public DateTime Date { get; set; }
        public MediaType_enum ContentType { get; set; } = MediaType_enum.Text_plain;
        public ContentDisposition_enum ContentDisposition { get; set; } = ContentDisposition_enum.NotSpecified;
        public ContentTransferEncoding_enum ContentTransferEncoding { get; set; } = ContentTransferEncoding_enum.QuotedPrintable;
        public string ContentDisposition_FileName { get; set; }
        public MimeEntityCollection ChildEntities { get; } = new MimeEntityCollection();
        public byte[] Data { get; set; }

        public string DataText
        {
            get { return Data == null ? null : Encoding.UTF8.GetString(Data); }
            set { Data = value == null ? null : Encoding.UTF8.GetBytes(value); }
        }

        public void DataFromFile(string fileName)
        {
            Data = File.ReadAllBytes(fileName);
        }

        internal static MimeEntity FromMimeKit(MimeKit.MimeEntity part)
        {
            MimeEntity entity = new MimeEntity();
            // Every multipart subtype, alternative and related included, becomes Multipart_mixed
            // here and is written back as multipart/mixed, and every type other than text/plain
            // and text/html becomes Application_octet_stream. LumiSoft's MediaType_enum keeps
            // these types apart.
            if (part is Multipart multipart)
            {
                entity.ContentType = MediaType_enum.Multipart_mixed;
                foreach (MimeKit.MimeEntity child in multipart)
                {
                    entity.ChildEntities.Add(FromMimeKit(child));
                }
                return entity;
            }
            entity.ContentType = part.ContentType.IsMimeType("text", "plain") ? MediaType_enum.Text_plain
                : part.ContentType.IsMimeType("text", "html") ? MediaType_enum.Text_html : MediaType_enum.Application_octet_stream;
            if (part.ContentDisposition != null)
            {
                entity.ContentDisposition = part.ContentDisposition.IsAttachment ? ContentDisposition_enum.Attachment : ContentDisposition_enum.Inline;
            }
            if (part is MimePart mimePart)
            {
                entity.ContentDisposition_FileName = mimePart.FileName;
                entity.ContentTransferEncoding = mimePart.ContentTransferEncoding == ContentEncoding.Base64 ? ContentTransferEncoding_enum.Base64 : ContentTransferEncoding_enum.QuotedPrintable;
                using (MemoryStream data = new MemoryStream())
                {
                    mimePart.Content?.DecodeTo(data);
                    entity.Data = data.ToArray();
                }
            }
            return entity;
        }

        internal MimeKit.MimeEntity ToMimeKit()
        {
            if (ContentType == MediaType_enum.Multipart_mixed)
            {
                Multipart multipart = new Multipart("mixed");
                foreach (MimeEntity child in ChildEntities)
                {
                    multipart.Add(child.ToMimeKit());
                }
                return multipart;
            }
            MimePart part = ContentType == MediaType_enum.Text_plain ? new TextPart("plain")
                : ContentType == MediaType_enum.Text_html ? new TextPart("html") : new MimePart("application", "octet-stream");
            if (part is TextPart)
            {
                part.ContentType.Charset = "utf-8";
            }
            part.Content = new MimeContent(new MemoryStream(Data ?? new byte[0]));
            part.ContentTransferEncoding = ContentTransferEncoding == ContentTransferEncoding_enum.Base64 ? ContentEncoding.Base64 : ContentEncoding.QuotedPrintable;
            if (ContentDisposition == ContentDisposition_enum.Attachment || ContentDisposition == ContentDisposition_enum.Inline)
            {
                part.ContentDisposition = new ContentDisposition(ContentDisposition == ContentDisposition_enum.Attachment ? "attachment" : "inline");
            }
            if (ContentDisposition_FileName != null)
            {
                part.FileName = ContentDisposition_FileName;
            }
            return part;
        }
    }

    public class Mime
    {
        public Mime()
        {
            MainEntity = new MimeEntity();
        }

        public MimeEntity MainEntity { get; private set; }

        /// <summary>
        /// The main entity and every entity below it, depth first.
        /// </summary>
        public MimeEntity[] MimeEntities
        {
            get
            {
                List<MimeEntity> all = new List<MimeEntity>();
                Collect(MainEntity, all);
                return all.ToArray();
            }
        }

        public MimeEntity[] Attachments
        {
            get { return MimeEntities.Where(e => e.ContentDisposition == ContentDisposition_enum.Attachment || e.ContentDisposition_FileName != null).ToArray(); }
        }

        public static Mime Parse(string fileName)
        {
            MimeMessage message = MimeMessage.Load(fileName);
            MimeEntity main = MimeEntity.FromMimeKit(message.Body ?? new TextPart("plain"));
            main.From = ToAddressList(message.From);
            main.To = ToAddressList(message.To);
            main.Cc = ToAddressList(message.Cc);
            main.Bcc = ToAddressList(message.Bcc);
            main.Subject = message.Subject;
            main.Date = message.Date.LocalDateTime;
            return new Mime { MainEntity = main };
        }

        public void ToFile(string fileName)
        {
            MimeMessage message = new MimeMessage();
            AddAddresses(message.From, MainEntity.From);
            AddAddresses(message.To, MainEntity.To);
            AddAddresses(message.Cc, MainEntity.Cc);
            AddAddresses(message.Bcc, MainEntity.Bcc);
            message.Subject = MainEntity.Subject ?? "";
            if (MainEntity.Date != DateTime.MinValue)
            {
                message.Date = MainEntity.Date;
            }
            message.Body = MainEntity.ToMimeKit();
            message.WriteTo(fileName);
        }

        private static void Collect(MimeEntity entity, List<MimeEntity> all)
        {
            all.Add(entity);
            foreach (MimeEntity child in entity.ChildEntities)
            {
                Collect(child, all);
            }
        }

        private static AddressList ToAddressList(InternetAddressList addresses)
        {
            if (addresses.Count == 0)
            {
                return null;
            }
            AddressList list = new AddressList();
            foreach (MimeKit.MailboxAddress address in addresses.Mailboxes)
            {
                list.Add(new MailboxAddress(address.Name, address.Address));
            }
            return list;
        }

        private static void AddAddresses(InternetAddressList target, AddressList addresses)
        {
            if (addresses == null)
            {
                return;
            }
            foreach (MailboxAddress address in addresses.OfType<MailboxAddress>())
            {
                target.Add(new MimeKit.MailboxAddress(address.DisplayName, address.EmailAddress));
            }
        }
    }
}
