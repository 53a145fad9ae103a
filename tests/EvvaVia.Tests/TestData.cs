/*
 * Writes the input folders for the UI tests and gives back full paths. NewFolder makes a fresh
 * folder under the temp directory, and each item method saves one .msg into a given folder and
 * disposes the item. The items use fixed names, addresses, dates and text, which ExportTests
 * compares against the exported output. ManyFolders saves one mail and then copies it into each
 * subfolder.
 */
using System;
using System.IO;
using MsgKit;

namespace EvvaVia.Tests
{
    /// <summary>
    /// Makes folders of .msg files with MsgKit: the input a user would open. MsgKit declares Save
    /// anew in each item class, so each one is saved through its own type.
    /// </summary>
    public static class TestData
    {
        public static string NewFolder(string name)
        {
            // Eight hex digits of a new GUID follow the name, as in "export-out-" plus eight
            // digits, so no call meets files from an earlier call or run.
            string path = Path.Combine(Path.GetTempPath(), "evvavia-tests", name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// A mail from Alice to Bob with Carol in CC and the given files attached.
        /// </summary>
        public static string Mail(string folder, string fileName, string subject, params string[] attachments)
        {
            // ExportTests asserts these exact values in the exported .eml: From, To and Cc as name
            // plus address, and both bodies. Changing any of them means changing those asserts.
            Email email = new Email(new Sender("alice@example.com", "Alice Sender"), subject);
            email.Recipients.AddTo("bob@example.com", "Bob To");
            email.Recipients.AddCc("carol@example.com", "Carol Cc");
            email.BodyText = "Body of " + subject;
            email.BodyHtml = "<html><body><p>Body of " + subject + "</p></body></html>";
            // A fixed UTC time, so the message date does not depend on the clock or time zone of
            // the machine.
            email.SentOn = new DateTime(2026, 3, 4, 10, 30, 0, DateTimeKind.Utc);
            foreach (string attachment in attachments)
            {
                // Each entry must be the path of an existing file. The export test passes one made
                // by TextFile.
                email.Attachments.Add(attachment);
            }
            string path = Path.Combine(folder, fileName);
            email.Save(path);
            email.Dispose();
            return path;
        }

        public static string Contact(string folder, string fileName)
        {
            // The vCard test expects FN from the display name and N built from SurName and
            // GivenName. It also checks the Email1 address, the mobile number as TEL;TYPE=CELL,
            // the street and city in ADR, and BodyText as NOTE.
            Contact contact = new Contact(new Sender("alice@example.com", "Alice Sender"), "Dana Contact");
            contact.GivenName = "Dana";
            contact.SurName = "Contact";
            contact.Title = "Engineer";
            contact.DepartmentName = "Research";
            contact.Email1 = new Address("dana@example.com", "Dana Contact");
            contact.MobileTelephoneNumber = "+1 555 0100";
            contact.Home = new ContactHome { City = "Springfield", Street = "1 Main Street" };
            contact.BodyText = "Met at the fair";
            string path = Path.Combine(folder, fileName);
            contact.Save(path);
            contact.Dispose();
            return path;
        }

        public static string Appointment(string folder, string fileName)
        {
            Appointment appointment = new Appointment(new Sender("alice@example.com", "Alice Sender"), "Planning meeting");
            appointment.Location = "Room 7";
            // Because both times are UTC, the ICS export gives DTSTART:20260506T090000Z and
            // DTEND:20260506T100000Z.
            appointment.MeetingStart = new DateTime(2026, 5, 6, 9, 0, 0, DateTimeKind.Utc);
            appointment.MeetingEnd = new DateTime(2026, 5, 6, 10, 0, 0, DateTimeKind.Utc);
            appointment.BodyText = "Agenda: plans";
            string path = Path.Combine(folder, fileName);
            appointment.Save(path);
            appointment.Dispose();
            return path;
        }

        public static string Task(string folder, string fileName)
        {
            Task task = new Task(new Sender("alice@example.com", "Alice Sender"), "Write report");
            task.StartDate = new DateTime(2026, 7, 1, 0, 0, 0, DateTimeKind.Utc);
            task.DueDate = new DateTime(2026, 7, 8, 0, 0, 0, DateTimeKind.Utc);
            task.BodyText = "Quarterly numbers";
            string path = Path.Combine(folder, fileName);
            task.Save(path);
            task.Dispose();
            return path;
        }

        /// <summary>
        /// A folder with one mail and the given number of subfolders of 30 copies of it each: more
        /// than an export or upload finishes at once.
        /// </summary>
        public static string ManyFolders(string name, int folders)
        {
            string root = NewFolder(name);
            string mail = Mail(root, "0.msg", "Many");
            // Subfolders run from F1 to F{folders}, each with 0.msg to 29.msg. With 50, as the
            // close test uses, that is 1 + 50 × 30 = 1501 messages.
            for (int folder = 1; folder <= folders; folder++)
            {
                string sub = Directory.CreateDirectory(Path.Combine(root, "F" + folder)).FullName;
                for (int i = 0; i < 30; i++)
                {
                    File.Copy(mail, Path.Combine(sub, i + ".msg"));
                }
            }
            return root;
        }

        public static string TextFile(string folder, string fileName, string text)
        {
            string path = Path.Combine(folder, fileName);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// A mail of another message class (IPM.Post); MsgKit keeps the class in an internal field.
        /// </summary>
        public static string Post(string folder, string fileName, string subject)
        {
            // Unlike Mail, this sets no recipients, HTML body, send time or attachments.
            Email email = new Email(new Sender("alice@example.com", "Alice Sender"), subject);
            email.BodyText = "Body of " + subject;
            // If MsgKit has no field by this name, GetField gives null and the call on it throws.
            typeof(Message).GetField("Class", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(email, MsgKit.Enums.MessageClass.IPM_Post);
            string path = Path.Combine(folder, fileName);
            email.Save(path);
            email.Dispose();
            return path;
        }
    }
}
