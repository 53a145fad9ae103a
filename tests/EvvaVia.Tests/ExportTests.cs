using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using MimeKit;
using Welbelix;
using Xunit;

namespace EvvaVia.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Opens Export from the File menu, picks the output folder (when given) and the action, and
        /// clicks OK.
        /// </summary>
        private static ExportMSGOptions Start(string output, string action)
        {
            ToolStripMenuItem file = Ui.Get<ToolStripMenuItem>(Ui.Main, "mnuFileEx");
            Ui.Post(() => file.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Export").PerformClick());
            ExportMSGOptions dialog = Ui.OpenForm<ExportMSGOptions>();
            Ui.Do(() =>
            {
                typeof(ExportMSGOptions).GetField("SelectedPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, output);
                Ui.Get<TextBox>(dialog, "txtSelectedPath").Text = output;
                Ui.Get<ComboBox>(dialog, "selectAction").SelectedItem = action;
            });
            Ui.Post(() => Ui.Get<Button>(dialog, "btnOk").PerformClick());
            return dialog;
        }

        /// <summary>
        /// Runs the action and answers the trial notice and the completion message. Each ticked
        /// folder's log row counts the messages handled: 1, 1, 3 and 30 of 31 (trial), unless other
        /// rows are given. Gives the output folder.
        /// </summary>
        private static string Export(string action, params int[] rows)
        {
            string output = TestData.NewFolder("export-out");
            ExportMSGOptions dialog = Start(output, action);
            Button ok = Ui.Get<Button>(dialog, "btnOk");
            Assert.StartsWith("Trial version", Ui.AnswerMessageBox());
            Assert.StartsWith("Export completed", Ui.AnswerMessageBox());
            Ui.Do(() =>
            {
                FastObjectListView log = Ui.Get<FastObjectListView>(dialog, "listLog");
                Assert.Equal(rows.Length > 0 ? rows : new[] { 1, 1, 3, 30 }, Enumerable.Range(0, log.GetItemCount()).Select(row =>
                {
                    log.SelectedIndices.Clear();
                    log.SelectedIndices.Add(row);
                    return ((savingLogProgress)log.SelectedObject).saved_message_count;
                }).OrderBy(count => count));
                Assert.Equal("Close", ok.Text);
                ok.PerformClick();
            });
            Ui.WaitFor(() => !dialog.Visible);
            return output;
        }

        private static string[] Files(string folder, string pattern)
        {
            return Directory.GetFiles(folder, pattern, SearchOption.AllDirectories).Select(f => f.Substring(folder.Length + 1)).OrderBy(f => f, System.StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void ExportWritesTheTickedFoldersForEachAction()
        {
            // root: one mail; Inbox: a mail with an attachment; Inbox/Sub: a contact, an appointment
            // and a mail; Bulk: 31 mails; Skip: a mail in an unticked folder.
            string root = TestData.NewFolder("export");
            string inbox = Directory.CreateDirectory(Path.Combine(root, "Inbox")).FullName;
            string sub = Directory.CreateDirectory(Path.Combine(inbox, "Sub")).FullName;
            string bulk = Directory.CreateDirectory(Path.Combine(root, "Bulk")).FullName;
            string skip = Directory.CreateDirectory(Path.Combine(root, "Skip")).FullName;
            TestData.Mail(root, "top.msg", "Top");
            TestData.Mail(inbox, "a.msg", "With attachment", TestData.TextFile(root, "notes.txt", "attached text"));
            TestData.Contact(sub, "contact.msg");
            TestData.Appointment(sub, "appointment.msg");
            TestData.Mail(sub, "c.msg", "In sub");
            for (int i = 0; i < 31; i++)
            {
                TestData.Mail(bulk, "m" + i.ToString("00") + ".msg", "Bulk " + i);
            }
            TestData.Mail(skip, "s.msg", "Skipped");
            TreeView tree = BrowseTests.OpenFolder(root);
            Ui.Do(() => tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Skip").Checked = false);
            string store = Path.GetFileName(root);

            // One storage file: the store's name, the folder tree and the .msg files, 30 at most.
            string output = Export("PST -> MSG");
            using (ZipArchive zip = Ui.WaitFor(() => OpenZip(Path.Combine(output, store + ".pst"))))
            {
                Assert.Equal(new[] { store + ".pst" }, Files(output, "*"));
                string[] names = zip.Entries.Select(e => e.FullName).ToArray();
                Assert.Equal(store, new StreamReader(zip.GetEntry("store.txt").Open()).ReadToEnd());
                Assert.Subset(new HashSet<string>(names), new HashSet<string> { "Inbox/", "Inbox/Sub/", "Bulk/", "Deleted Items/", "Sent Items/" });
                Assert.DoesNotContain("Skip/", names);
                Assert.Equal(new[] { "1.msg" }, names.Where(n => Regex.IsMatch(n, @"^[^/]+\.msg$")));
                Assert.Equal(3, names.Count(n => Regex.IsMatch(n, @"^Inbox/Sub/[^/]+\.msg$")));
                Assert.Equal(30, names.Count(n => Regex.IsMatch(n, @"^Bulk/[^/]+\.msg$")));
                Assert.True(names.Where(n => n.EndsWith("/")).All(n => names.Contains(n + "class.txt")));
                // The predefined folders are mail folders, each of its own kind.
                foreach (string predefined in new[] { "Deleted Items", "Drafts", "Inbox", "Outbox", "Sent Items", "Junk Mail", "Search Root" })
                {
                    Assert.Equal("IPF.Note", new StreamReader(zip.GetEntry(predefined + "/class.txt").Open()).ReadToEnd());
                }
                MemoryStream stored = new MemoryStream();
                zip.GetEntry("Inbox/1.msg").Open().CopyTo(stored);
                Assert.Equal(File.ReadAllBytes(Path.Combine(inbox, "a.msg")), stored.ToArray());
            }

            // One .eml per message in a copy of the folder tree.
            output = Export("PST -> EML");
            string[] emls = Files(output, "*");
            Assert.Equal(new[] { "Inbox/Sub/appointment.eml", "Inbox/Sub/c.eml", "Inbox/Sub/contact.eml", "Inbox/a.eml", "top.eml" }, emls.Where(f => !f.StartsWith("Bulk")));
            Assert.Equal(30, emls.Count(f => f.StartsWith("Bulk/")));
            MimeMessage mail = MimeMessage.Load(Path.Combine(output, "Inbox", "a.eml"));
            string Who(InternetAddressList list) => string.Join(", ", list.Mailboxes.Select(m => m.Name + " <" + m.Address + ">"));
            Assert.Equal("Alice Sender <alice@example.com>", Who(mail.From));
            Assert.Equal("Bob To <bob@example.com>", Who(mail.To));
            Assert.Equal("Carol Cc <carol@example.com>", Who(mail.Cc));
            Assert.Equal("With attachment", mail.Subject);
            Assert.Equal("Body of With attachment", mail.TextBody.Trim());
            Assert.Contains("<p>Body of With attachment</p>", mail.HtmlBody);
            MimePart attachment = (MimePart)mail.Attachments.Single();
            Assert.Equal("notes.txt", attachment.FileName);
            Assert.Equal("attached text", new StreamReader(attachment.Content.Open()).ReadToEnd());

            // The appointment as an iCalendar file and one text file per folder: every message as
            // EML after a START: line. Each folder has a log row for each of the two.
            output = Export("PST -> ICS", 1, 1, 1, 1, 3, 3, 30, 30);
            Assert.Equal(new[] { "Bulk/Bulk.csv", "Inbox/Inbox.csv", "Inbox/Sub/Sub.csv", "Inbox/Sub/appointment.ics", store + ".csv" }, Files(output, "*"));
            string[] lines = File.ReadAllLines(Path.Combine(output, "Bulk", "Bulk.csv"));
            Assert.Equal(30, lines.Count(l => l.StartsWith("START:")));
            Assert.Equal(30, lines.Count(l => l.StartsWith("Subject: Bulk ")));

            // Contacts only as vCards, appointments only as iCalendar files.
            string vcard = File.ReadAllText(Path.Combine(Export("PST -> VCF"), "Inbox", "Sub", "contact.vcf"));
            Assert.Contains("\r\nFN:Dana Contact\r\n", vcard);
            Assert.Contains("\r\nN:Contact;Dana;;;\r\n", vcard);
            Assert.Contains("\r\nEMAIL;TYPE=INTERNET:dana@example.com\r\n", vcard);
            Assert.Contains("\r\nTEL;TYPE=CELL:+1 555 0100\r\n", vcard);
            Assert.Contains("\r\nADR;TYPE=HOME:;;1 Main Street;Springfield;;;\r\n", vcard);
            Assert.Contains("\r\nNOTE:Met at the fair", vcard);
            output = Export("OST -> ICS");
            Assert.Equal(new[] { "Inbox/Sub/appointment.ics" }, Files(output, "*"));
            string ics = File.ReadAllText(Path.Combine(output, "Inbox", "Sub", "appointment.ics"));
            Assert.Contains("\r\nDTSTART:20260506T090000Z\r\nDTEND:20260506T100000Z\r\nSUMMARY:Planning meeting\r\nLOCATION:Room 7\r\n", ics);
            Assert.Contains("\r\nDESCRIPTION:Agenda: plans", ics);

            // "OST -> EML" writes the same .eml files.
            Assert.Equal(emls, Files(Export("OST -> EML"), "*"));
        }

        [Fact]
        public void ExportAsksForAnOutputFolderAndReportsAnUnusableOne()
        {
            string root = TestData.NewFolder("export-errors");
            TestData.Mail(root, "a.msg", "A");
            BrowseTests.OpenFolder(root);

            ExportMSGOptions dialog = Start(null, "PST -> EML");
            Assert.Equal("Please select the output folder.", Ui.AnswerMessageBox());
            Ui.Do(() => Assert.Equal(0, Ui.Get<FastObjectListView>(dialog, "listLog").GetItemCount()));
            Ui.Do(() => dialog.Close());

            // A file where the output folder should be: the error is shown and OK can be used again.
            dialog = Start(TestData.TextFile(root, "not-a-folder", ""), "PST -> EML");
            Assert.StartsWith("Trial version", Ui.AnswerMessageBox());
            Assert.DoesNotContain("Export completed", Ui.AnswerMessageBox());
            Ui.Do(() =>
            {
                Button ok = Ui.Get<Button>(dialog, "btnOk");
                Assert.True(ok.Enabled);
                Assert.Equal("OK", ok.Text);
                dialog.Close();
            });
        }

        [Fact]
        public void ClosingDuringAnExportStopsItAndReleasesTheStore()
        {
            string root = TestData.ManyFolders("export-close", 50);
            BrowseTests.OpenFolder(root);
            string output = TestData.NewFolder("export-close-out");
            ExportMSGOptions dialog = Start(output, "PST -> MSG");
            Assert.StartsWith("Trial version", Ui.AnswerMessageBox());

            // Close once the first folder of 30 has begun. The program's thread is held a moment
            // first, so the export waits at its next progress report and the store holds what is
            // exported so far: the file written at once on closing holds just that, and no
            // completion follows.
            FastObjectListView log = Ui.Get<FastObjectListView>(dialog, "listLog");
            int exported = 0;
            Ui.DoOnceTrue(() => log.GetItemCount() >= 2, () =>
            {
                Thread.Sleep(500);
                exported = Messages(Ui.Get<PersonalStorage>(dialog, "pst").RootFolder);
                dialog.Close();
            });
            using (ZipArchive zip = Ui.WaitFor(() => OpenZip(Path.Combine(output, Path.GetFileName(root) + ".pst")), 10))
            {
                Assert.Equal(exported, zip.Entries.Count(e => e.FullName.EndsWith(".msg")));
            }
            Thread.Sleep(1000);
            Assert.Null(Ui.Call(Ui.ShownMessageBox));
        }

        private static int Messages(FolderInfo folder)
        {
            return folder.GetContents().Count + folder.EnumerateFolders().Sum(Messages);
        }

        private static ZipArchive OpenZip(string path)
        {
            try
            {
                return new ZipArchive(new MemoryStream(File.ReadAllBytes(path)));
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
