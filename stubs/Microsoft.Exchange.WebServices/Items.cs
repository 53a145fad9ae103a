// Stand-in for the EWS item classes (mail, contact, appointment, task). Saving an item writes one
// file into its mailbox folder: the MIME content as it is, or else each property the program set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum BodyType
    {
        HTML,
        Text
    }

    public enum MapiPropertyType
    {
        Integer
    }

    public enum FileAsMapping
    {
        SurnameCommaGivenName
    }

    public enum PhysicalAddressKey
    {
        Business,
        Home,
        Other
    }

    public enum EmailAddressKey
    {
        EmailAddress1,
        EmailAddress2,
        EmailAddress3
    }

    public enum PhoneNumberKey
    {
        AssistantPhone,
        BusinessFax,
        BusinessPhone,
        BusinessPhone2,
        Callback,
        CarPhone,
        CompanyMainPhone,
        HomeFax,
        HomePhone,
        HomePhone2,
        Isdn,
        MobilePhone,
        OtherTelephone,
        Pager,
        PrimaryPhone,
        RadioPhone,
        Telex,
        TtyTddPhone
    }

    public class MessageBody
    {
        public MessageBody(BodyType bodyType, string text)
        {
            BodyType = bodyType;
            Text = text;
        }

        public BodyType BodyType { get; }
        public string Text { get; }

        public static implicit operator MessageBody(string textBody)
        {
            return new MessageBody(BodyType.HTML, textBody);
        }
    }

    public class MimeContent
    {
        public MimeContent(string characterSet, byte[] content)
        {
            CharacterSet = characterSet;
            Content = content;
        }

        public string CharacterSet { get; }
        public byte[] Content { get; }
    }

    public class ExtendedPropertyDefinition
    {
        public ExtendedPropertyDefinition(int tag, MapiPropertyType mapiType)
        {
            Tag = tag;
            MapiType = mapiType;
        }

        public int Tag { get; }
        public MapiPropertyType MapiType { get; }
    }

    public class PhysicalAddressEntry
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string CountryOrRegion { get; set; }
        public string PostalCode { get; set; }
    }

    public class EmailAddress
    {
        public string Name { get; set; }
        public string Address { get; set; }
    }

    public class AttachmentCollection : List<KeyValuePair<string, byte[]>>
    {
        public void AddFileAttachment(string name, byte[] content)
        {
            Add(new KeyValuePair<string, byte[]>(name, content));
        }
    }

    /// <summary>
    /// Keeps each property the program sets, in the order set; Save writes them to the item's file.
    /// </summary>
    public abstract class Item
    {
        private readonly ExchangeService service;
        private readonly List<KeyValuePair<string, object>> set = new List<KeyValuePair<string, object>>();

        protected Item(ExchangeService service)
        {
            this.service = service;
        }

        public MessageBody Body { get => Get<MessageBody>(); set => Set(value); }
        public string Subject { get => Get<string>(); set => Set(value); }
        public string ItemClass { get => Get<string>(); set => Set(value); }
        public MimeContent MimeContent { get => Get<MimeContent>(); set => Set(value); }
        public AttachmentCollection Attachments { get; } = new AttachmentCollection();

        protected T Get<T>([CallerMemberName] string name = null)
        {
            object value = set.LastOrDefault(p => p.Key == name).Value;
            return value == null ? default(T) : (T)value;
        }

        protected void Set(object value, [CallerMemberName] string name = null)
        {
            set.RemoveAll(p => p.Key == name);
            set.Add(new KeyValuePair<string, object>(name, value));
        }

        public void SetExtendedProperty(ExtendedPropertyDefinition definition, object value)
        {
            Set(value, "ExtendedProperty 0x" + definition.Tag.ToString("X4"));
        }

        /// <summary>
        /// Writes one new file into the folder: the MIME content as .eml, else a text file of
        /// "Property: value" lines (lines after the first of a value start with a space).
        /// </summary>
        public void Save(FolderId parentFolderId)
        {
            service.MailboxPath();
            // Each call writes a new file under a fresh GUID name, so saving the same item twice
            // gives two files, whereas EWS refuses a second Save of an item that already has an
            // ID.
            string path = Path.Combine(parentFolderId.Path, Guid.NewGuid().ToString("N"));
            if (MimeContent != null)
            {
                File.WriteAllBytes(path + ".eml", MimeContent.Content);
                return;
            }
            List<string> lines = new List<string> { "Item: " + GetType().Name };
            foreach (KeyValuePair<string, object> property in set.Where(p => p.Value != null))
            {
                if (property.Value is MessageBody body)
                {
                    lines.Add("BodyType: " + body.BodyType);
                }
                lines.Add(property.Key + ": " + Text(property.Value));
            }
            foreach (PropertyInfo dictionary in GetType().GetProperties().Where(p => typeof(IDictionary).IsAssignableFrom(p.PropertyType)))
            {
                IDictionary values = (IDictionary)dictionary.GetValue(this, null);
                lines.AddRange(values.Keys.Cast<object>().Select(key => dictionary.Name + "[" + key + "]: " + Text(values[key])));
            }
            foreach (KeyValuePair<string, byte[]> attachment in Attachments)
            {
                // Only each attachment's name and byte count are written, not its content, whereas
                // EWS stores the attachment data with the item.
                lines.Add("Attachment: " + attachment.Key + " (" + (attachment.Value?.Length ?? 0) + " bytes)");
            }
            File.WriteAllLines(path + ".txt", lines);
        }

        private static string Text(object value)
        {
            string text = value is MessageBody body ? body.Text ?? ""
                : value is DateTime date ? date.ToString("yyyy-MM-dd HH:mm:ss")
                : value is PhysicalAddressEntry address ? string.Join(", ", new[] { address.Street, address.City, address.State, address.PostalCode, address.CountryOrRegion }.Where(t => !string.IsNullOrEmpty(t)))
                : value is EmailAddress email ? (email.Name + " <" + email.Address + ">").Trim()
                : value.ToString();
            return text.Replace("\r\n", "\n").Replace("\n", "\n ");
        }
    }

    public class EmailMessage : Item
    {
        public EmailMessage(ExchangeService service) : base(service)
        {
        }
    }

    public class Contact : Item
    {
        public Contact(ExchangeService service) : base(service)
        {
        }

        public string DisplayName { get => Get<string>(); set => Set(value); }
        public string GivenName { get => Get<string>(); set => Set(value); }
        public string MiddleName { get => Get<string>(); set => Set(value); }
        public string Surname { get => Get<string>(); set => Set(value); }
        public string Initials { get => Get<string>(); set => Set(value); }
        public string NickName { get => Get<string>(); set => Set(value); }
        public FileAsMapping FileAsMapping { get => Get<FileAsMapping>(); set => Set(value); }
        public string CompanyName { get => Get<string>(); set => Set(value); }
        public string Department { get => Get<string>(); set => Set(value); }
        public string Manager { get => Get<string>(); set => Set(value); }
        public string OfficeLocation { get => Get<string>(); set => Set(value); }
        public string Profession { get => Get<string>(); set => Set(value); }
        public string JobTitle { get => Get<string>(); set => Set(value); }
        public string AssistantName { get => Get<string>(); set => Set(value); }
        public string BusinessHomePage { get => Get<string>(); set => Set(value); }
        public string SpouseName { get => Get<string>(); set => Set(value); }
        public Dictionary<PhysicalAddressKey, PhysicalAddressEntry> PhysicalAddresses { get; } = new Dictionary<PhysicalAddressKey, PhysicalAddressEntry>();
        public Dictionary<EmailAddressKey, EmailAddress> EmailAddresses { get; } = new Dictionary<EmailAddressKey, EmailAddress>();
        public Dictionary<PhoneNumberKey, string> PhoneNumbers { get; } = new Dictionary<PhoneNumberKey, string>();
    }

    public class Appointment : Item
    {
        public Appointment(ExchangeService service) : base(service)
        {
        }

        public DateTime Start { get => Get<DateTime>(); set => Set(value); }
        public DateTime End { get => Get<DateTime>(); set => Set(value); }
        public string Location { get => Get<string>(); set => Set(value); }
    }

    public class Task : Item
    {
        public Task(ExchangeService service) : base(service)
        {
        }

        public DateTime? StartDate { get => Get<DateTime?>(); set => Set(value); }
        public DateTime? DueDate { get => Get<DateTime?>(); set => Set(value); }
    }
}
