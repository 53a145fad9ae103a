using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MimeKit;
using Welbelix;
using Xunit;

namespace EvvaVia.Tests
{
    public class UploadTests
    {
        /// <summary>
        /// Points the Exchange stand-in at a new server folder that holds one mailbox, user@example.com.
        /// </summary>
        private static string NewServer()
        {
            string server = TestData.NewFolder("ews");
            Directory.CreateDirectory(Path.Combine(server, "user@example.com"));
            // The variable is process-wide, so each test that calls this sends every later login
            // to its own new folder.
            Environment.SetEnvironmentVariable("EWS_STANDIN_DIR", server);
            return server;
        }

        private static ExportOffice365 OpenDialog()
        {
            Ui.Post(() => Ui.Get<ToolStripButton>(Ui.Main, "tlsUpload").PerformClick());
            return Ui.OpenForm<ExportOffice365>();
        }

        private static void Login(ExportOffice365 dialog, string address, string password)
        {
            Ui.Do(() =>
            {
                Ui.Get<TextBox>(dialog, "txt_user_email").Text = address;
                Ui.Get<TextBox>(dialog, "txt_user_password").Text = password;
            });
            // Posted because the login shows message boxes that would block a call that waits.
            Ui.Post(() => Ui.Get<Button>(dialog, "btn_office365_login").PerformClick());
        }

        /// <summary>
        /// Waits until the login has gone through and the upload has been started, asking without a
        /// pause, so that the upload has not gone far yet.
        /// </summary>
        private static void WaitForUpload(ExportOffice365 dialog)
        {
            GroupBox login = Ui.Get<GroupBox>(dialog, "groupBox2");
            // Ui.Call runs on the UI thread for each check. The 60000 ms limit is one minute,
            // after which the assertion fails.
            Assert.True(SpinWait.SpinUntil(() => !Ui.Call(() => login.Enabled), 60000));
        }

        private static void Close(ExportOffice365 dialog)
        {
            Ui.Do(() => Ui.Get<Button>(dialog, "btn_close").PerformClick());
            Ui.WaitFor(() => !dialog.Visible);
        }

        /// <summary>
        /// The items saved in a mailbox folder: each file's lines, the hidden folder class left out.
        /// </summary>
        private static string[][] Items(string folder)
        {
            // Files whose names start with a dot, such as .folderclass, are not items.
            return Directory.GetFiles(folder).Where(f => !Path.GetFileName(f).StartsWith(".")).Select(File.ReadAllLines).ToArray();
        }

        [Fact]
        public void LoginRefusesEmptyFieldsAnInvalidAddressAndAnUnknownMailbox()
        {
            string server = NewServer();
            ExportOffice365 dialog = OpenDialog();
            Ui.Do(() =>
            {
                // The address box is the one labelled "User Email".
                TextBox address = Ui.Get<TextBox>(dialog, "txt_user_email");
                // The label nearest in height to the box is taken as its label.
                Assert.Equal("User Email", address.Parent.Controls.OfType<Label>().OrderBy(label => Math.Abs(label.Top - address.Top)).First().Text);
            });
            Login(dialog, "", "secret");
            Assert.Equal("Please enter the login email address.", Ui.AnswerMessageBox());
            Login(dialog, "user@example.com", "");
            Assert.Equal("Please enter the password.", Ui.AnswerMessageBox());
            Login(dialog, "user at example.com", "secret");
            Assert.Equal("Please enter a valid login email address.", Ui.AnswerMessageBox());

            Login(dialog, "nobody@example.com", "secret");
            Assert.Contains("refused", Ui.AnswerMessageBox());
            // Two boxes in this order: the server's refusal, then the dialog's own message.
            Assert.Equal("Could not connect to the mailbox. Please check the login email address and the password.", Ui.AnswerMessageBox());
            Ui.Do(() =>
            {
                Assert.Equal("Not Connected", Ui.Get<Label>(dialog, "lbl_connection_status").Text);
                Assert.True(Ui.Get<GroupBox>(dialog, "groupBox2").Enabled);
            });

            // The other-version option signs in at the host the user typed.
            Ui.Do(() =>
            {
                Ui.Get<RadioButton>(dialog, "rd_another_version").PerformClick();
                TextBox host = Ui.Get<TextBox>(dialog, "txt_destination_domain");
                Assert.True(host.Enabled);
                host.Text = "mail.example.com";
                Ui.Get<ComboBox>(dialog, "cmb_destination_office365").SelectedItem = "Exchange2013";
            });
            Login(dialog, "nobody@example.com", "secret");
            Assert.Contains("refused", Ui.AnswerMessageBox());
            // The second box is answered without a check; the point is the URL built from the
            // typed host.
            Ui.AnswerMessageBox();
            Assert.Equal("https://mail.example.com/ews/Exchange.asmx", ((Microsoft.Exchange.WebServices.Data.ExchangeService)typeof(ExportOffice365).GetField("objExchangeService", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Url.ToString());
            Close(dialog);
            // Failed logins leave only the mailbox folder made beforehand, and it stays empty.
            Assert.Equal(new[] { "user@example.com" }, Directory.GetFileSystemEntries(server).Select(Path.GetFileName));
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(server, "user@example.com")));
        }

        [Fact]
        public void UploadPutsEachTickedFolderIntoTheMailboxThirtyAtMost()
        {
            string mailbox = Path.Combine(NewServer(), "user@example.com");
            string root = TestData.NewFolder("upload");
            TestData.Mail(root, "mail.msg", "Hello mailbox");
            TestData.Contact(root, "contact.msg");
            TestData.Appointment(root, "appointment.msg");
            TestData.Task(root, "task.msg");
            TestData.Post(root, "post.msg", "Posted note");
            string sub = Directory.CreateDirectory(Path.Combine(root, "Sub")).FullName;
            for (int i = 1; i <= 32; i++)
            {
                TestData.Mail(sub, i + ".msg", "Message " + i);
            }
            BrowseTests.OpenFolder(root);

            ExportOffice365 dialog = OpenDialog();
            Login(dialog, "user@example.com", "any password");
            Assert.Equal("The export has been completed.", Ui.AnswerMessageBox());
            Ui.Do(() =>
            {
                Assert.Equal("Connected !!!", Ui.Get<Label>(dialog, "lbl_connection_status").Text);
                Assert.Equal("Export task completed!", Ui.Get<Label>(dialog, "lbl_Progress").Text);
                ListView log = Ui.Get<FastObjectListView>(dialog, "objectListView1");
                Assert.Equal(new[] { root, sub }, log.Items.Cast<ListViewItem>().Select(row => row.SubItems[1].Text));
                // The root's five items all go. Sub's 32 messages are cut to 30.
                Assert.Equal(new[] { "5", "30" }, log.Items.Cast<ListViewItem>().Select(row => row.SubItems[2].Text));
            });
            Close(dialog);

            // The opened folder itself is saved as Archive, and a subfolder keeps its name.
            Assert.Equal(new[] { "Archive", "Sub" }, Directory.GetDirectories(mailbox).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("IPF.Email", File.ReadAllText(Path.Combine(mailbox, "Archive", ".folderclass")));
            string[][] archive = Items(Path.Combine(mailbox, "Archive"));
            Assert.Equal(5, archive.Length);
            // A mail travels whole, as MIME: sender, recipients and both bodies.
            MimeMessage mail = MimeMessage.Load(Directory.GetFiles(Path.Combine(mailbox, "Archive"), "*.eml").Single(f => File.ReadAllText(f).Contains("Subject: Hello mailbox")));
            Assert.Equal("alice@example.com", mail.From.Mailboxes.Single().Address);
            Assert.Equal("bob@example.com", mail.To.Mailboxes.Single().Address);
            Assert.Equal("carol@example.com", mail.Cc.Mailboxes.Single().Address);
            Assert.Equal("Body of Hello mailbox", mail.TextBody.Trim());
            Assert.Contains("<p>Body of Hello mailbox</p>", mail.HtmlBody);
            Assert.Superset(new[] { "Item: Contact", "GivenName: Dana", "Surname: Contact", "JobTitle: Engineer", "Department: Research", "Body: Met at the fair",
                "EmailAddresses[EmailAddress1]: Dana Contact <dana@example.com>", "PhoneNumbers[MobilePhone]: +1 555 0100", "PhysicalAddresses[Home]: 1 Main Street, Springfield" }.ToHashSet(),
                archive.Single(item => item[0] == "Item: Contact").ToHashSet());
            Assert.Superset(new[] { "Item: Appointment", "Subject: Planning meeting", "Location: Room 7", "Body: Agenda: plans" }.ToHashSet(),
                archive.Single(item => item[0] == "Item: Appointment").ToHashSet());
            Assert.Superset(new[] { "Item: Task", "Subject: Write report", "Body: Quarterly numbers" }.ToHashSet(),
                archive.Single(item => item[0] == "Item: Task").ToHashSet());
            // Any other class travels as the full message (MIME) too.
            Assert.Single(archive, item => item.Contains("Subject: Posted note"));

            // The trial stops at 30 messages in a folder.
            string[][] uploaded = Items(Path.Combine(mailbox, "Sub"));
            Assert.Equal(30, uploaded.Length);
            // Thirty distinct subjects, so no message was saved twice.
            Assert.Equal(30, uploaded.Select(item => item.Single(line => line.StartsWith("Subject: Message "))).Distinct().Count());
        }

        private static int Uploaded(string mailbox)
        {
            // Counts mail files in every folder of the mailbox.
            return Directory.GetFiles(mailbox, "*.eml", SearchOption.AllDirectories).Length;
        }

        [Fact]
        public void ExitDuringAnUploadStopsIt()
        {
            string mailbox = Path.Combine(NewServer(), "user@example.com");
            // Fifty folders keep the upload running long enough to close the dialog during it.
            BrowseTests.OpenFolder(TestData.ManyFolders("upload-exit", 50));
            ExportOffice365 dialog = OpenDialog();
            Login(dialog, "user@example.com", "secret");
            WaitForUpload(dialog);

            // Exit once the first folder of 30 has begun: the message being saved then is the last.
            Ui.DoOnceTrue(() => Uploaded(mailbox) >= 2, () => Ui.Get<Button>(dialog, "btn_close").PerformClick());
            Ui.WaitFor(() => !dialog.Visible);
            int uploaded = Uploaded(mailbox);
            Thread.Sleep(1000);
            // After the dialog hides, at most one more message (the one being saved) may appear
            // within a second.
            Assert.InRange(Uploaded(mailbox), uploaded, uploaded + 1);
            // Stopping shows no message box, not even the completion one.
            Assert.Null(Ui.Call(Ui.ShownMessageBox));
        }

        [Fact]
        public void MessagesTheServerRejectsAreNotCountedAsSaved()
        {
            string mailbox = Path.Combine(NewServer(), "user@example.com");
            string root = TestData.NewFolder("upload-rejected");
            for (int i = 1; i <= 30; i++)
            {
                TestData.Mail(root, i + ".msg", "Message " + i);
            }
            BrowseTests.OpenFolder(root);
            ExportOffice365 dialog = OpenDialog();
            Login(dialog, "user@example.com", "secret");
            WaitForUpload(dialog);

            // The folder is taken away on the server as soon as it is made: later saves into it fail.
            string archive = Path.Combine(mailbox, "Archive");
            // Moved once its class file exists, so the saves of messages into it fail.
            Ui.DoOnceTrue(() => File.Exists(Path.Combine(archive, ".folderclass")), () => Directory.Move(archive, archive + "-moved"));
            Assert.Equal("The export has been completed.", Ui.AnswerMessageBox());
            int saved = Directory.GetFiles(archive + "-moved", "*.eml").Length;
            Assert.True(saved < 30);
            // The log shows the number actually saved, not the number tried.
            Ui.Do(() => Assert.Equal(saved.ToString(), Ui.Get<FastObjectListView>(dialog, "objectListView1").Items[0].SubItems[2].Text));
            Close(dialog);
        }
    }
}
