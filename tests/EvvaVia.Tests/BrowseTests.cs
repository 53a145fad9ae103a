/*
 * UI tests that drive the program's main window through the Ui helper: opening a folder of .msg
 * files with the load dialog, checking the folder tree it builds, listing one folder's messages
 * and previewing one, and refusing an empty or missing path, plus a direct check of
 * RtfDecompressor. OpenFolder and SelectFolder are the shared steps, and ExportTests calls
 * OpenFolder too: the first fills the tree from a folder, and the second selects a tree node and
 * waits for the message list. All tests act on the one window Ui.Main, so opening a folder
 * replaces whatever an earlier step loaded. Controls are read and changed through Ui.Do, Ui.Post
 * and Ui.Call.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Welbelix;
using Xunit;

namespace EvvaVia.Tests
{
    public class BrowseTests
    {
        /// <summary>
        /// Opens the folder through File > Open as a user does and waits until the tree is loaded.
        /// </summary>
        public static TreeView OpenFolder(string folder)
        {
            EvvaVia main = Ui.Main;
            Ui.Post(() => Ui.Get<ToolStripMenuItem>(main, "mnuFile1").PerformClick());
            BrowseLoadDialog dialog = Ui.OpenForm<BrowseLoadDialog>();
            Ui.Do(() =>
            {
                Ui.Get<TextBox>(dialog, "txtFolderPath").Text = folder;
                Ui.Get<Button>(dialog, "btnOk").PerformClick();
            });
            // The message box that follows OK is answered here, before the wait for the tree.
            Ui.AnswerMessageBox();
            TreeView tree = Ui.Get<TreeView>(main, "treeView1");
            // Loading counts as finished once the tree is enabled and holds exactly one root node,
            // the opened folder. A second OpenFolder call also ends with a single root, so the new
            // tree replaces the old one rather than adding to it.
            Ui.WaitFor(() => tree.Enabled && tree.Nodes.Count == 1);
            return tree;
        }

        private static FastObjectListView SelectFolder(TreeNode node, int messages)
        {
            FastObjectListView list = Ui.Get<FastObjectListView>(Ui.Main, "listView1");
            Ui.Do(() => node.TreeView.SelectedNode = node);
            // The wait ends only when the tree is enabled and the list shows exactly the given
            // number of messages. Both uses below pass 2: Inbox holds a.msg and b.msg, Sent holds
            // c.msg and d.msg, and Sent/Old holds none.
            Ui.WaitFor(() => node.TreeView.Enabled && list.GetItemCount() == messages);
            return list;
        }

        [Fact]
        public void OpenListAndPreviewAFolderOfMessages()
        {
            string root = TestData.NewFolder("browse");
            string inbox = Directory.CreateDirectory(Path.Combine(root, "Inbox")).FullName;
            string sent = Directory.CreateDirectory(Path.Combine(root, "Sent")).FullName;
            // Sent/Old holds no messages but must still appear in the tree below Sent.
            Directory.CreateDirectory(Path.Combine(sent, "Old"));
            string notes = TestData.TextFile(root, "notes.txt", "first attachment");
            string data = TestData.TextFile(root, "data.csv", "a;b");
            // a.msg carries both text files as attachments, b.msg none.
            TestData.Mail(inbox, "a.msg", "With attachments", notes, data);
            TestData.Mail(inbox, "b.msg", "Plain");
            TestData.Mail(sent, "c.msg", "Sent one");
            // An attachment named with a parent folder (MsgKit keeps base names, so the name is set
            // in the file afterwards; \ is a separator for the program's paths, as on Windows).
            string outside = "side-" + System.Guid.NewGuid().ToString("N") + ".txt";
            // The attachment is added as zzz plus the unique name and renamed in the file below.
            // The GUID in N format keeps the check on the system temp folder at the end about this
            // run only.
            string named = TestData.Mail(sent, "d.msg", "Named outside", TestData.TextFile(root, "zzz" + outside, "not outside"));
            Encoding bytes = Encoding.GetEncoding(28591);
            // Raw gives the UTF-16 bytes of a name, read back as text in the same byte encoding
            // the file is read with, so the name can be found in the file's text.
            string Raw(string text) => bytes.GetString(Encoding.Unicode.GetBytes(text));
            // zzz and ..\ are both three characters, so each side is six bytes of prefix plus the
            // same name and the file keeps its size. The attachment name inside d.msg becomes
            // ..\side-<guid>.txt.
            File.WriteAllBytes(named, bytes.GetBytes(bytes.GetString(File.ReadAllBytes(named)).Replace(Raw("zzz" + outside), Raw("..\\" + outside))));

            TreeView tree = OpenFolder(root);
            TreeNode rootNode = Ui.Call(() => tree.Nodes[0]);
            Ui.Do(() =>
            {
                // FullPath joins node texts with the tree's PathSeparator, so the root node's text
                // must be the whole folder path, and the nested node's path equals
                // Path.Combine(sent, "Old").
                Assert.Equal(root, rootNode.FullPath);
                Assert.Equal(new[] { "Inbox", "Sent" }, rootNode.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));
                TreeNode old = rootNode.Nodes.Cast<TreeNode>().Single(n => n.Text == "Sent").Nodes[0];
                Assert.Equal(Path.Combine(sent, "Old"), old.FullPath);
                // Folders start ticked, down to the nested Sent/Old.
                Assert.True(rootNode.Checked && old.Checked);
            });

            TreeNode inboxNode = Ui.Call(() => rootNode.Nodes.Cast<TreeNode>().Single(n => n.Text == "Inbox"));
            FastObjectListView list = SelectFolder(inboxNode, 2);
            // Exactly one of the two Inbox rows has this image key, and selecting it below shows
            // the mail with attachments.
            int withAttachments = Ui.Call(() => list.Items.Cast<ListViewItem>().ToList().FindIndex(i => i.ImageKey == "s20376"));
            Assert.True(withAttachments >= 0);
            Assert.Equal(1, Ui.Call(() => list.Items.Cast<ListViewItem>().Count(i => i.ImageKey == "s20376")));

            EvvaVia main = Ui.Main;
            // Selecting the row fills the preview fields and writes the message's files to the
            // preview folder checked below.
            Ui.Do(() => list.Items[withAttachments].Selected = true);
            Ui.Do(() =>
            {
                Assert.Equal("Alice Sender<alice@example.com>", Ui.Get<TextBox>(main, "tbFrom").Text);
                Assert.Equal("With attachments", Ui.Get<TextBox>(main, "tbSubject").Text);
                Assert.NotEqual("", Ui.Get<TextBox>(main, "tbDate").Text);
                // To and CC end with a semicolon after each address, while From has none.
                Assert.Equal("Bob To<bob@example.com>;", Ui.Get<TextBox>(main, "tbTO").Text);
                Assert.Equal("Carol Cc<carol@example.com>;", Ui.Get<TextBox>(main, "tbCC").Text);
                ListView attachments = Ui.Get<ListView>(main, "listViewAttachments");
                Assert.Equal(new[] { "data.csv", "notes.txt" }, attachments.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
                // The .csv and .txt attachments get different images.
                Assert.NotEqual(attachments.Items[0].ImageIndex, attachments.Items[1].ImageIndex);
            });
            // EDBTempPath is the folder the preview writes into: each attachment under its own
            // name, and the body in the file named s29962.
            string preview = Ui.Call(() => main.EDBTempPath);
            Assert.Equal("first attachment", File.ReadAllText(Path.Combine(preview, "notes.txt")));
            Assert.Contains("Body of With attachments", File.ReadAllText(Path.Combine(preview, "s29962")));

            // Its file stays in the preview folder.
            list = SelectFolder(Ui.Call(() => rootNode.Nodes.Cast<TreeNode>().Single(n => n.Text == "Sent")), 2);
            // Only d.msg in Sent has this image key, so Single finds it. Its attachment, named
            // with ..\ in front, must land in the preview folder under its base name.
            Ui.Do(() => list.Items.Cast<ListViewItem>().Single(i => i.ImageKey == "s20376").Selected = true);
            Assert.Equal("not outside", File.ReadAllText(Path.Combine(preview, outside)));
            // No file of that name may be written to the system temp folder.
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), outside)));

            // A second folder replaces the first one: its tree and its ticked folders only.
            string other = TestData.NewFolder("browse-other");
            // The new folder is empty, so the tree gets its root only.
            OpenFolder(other);
            Ui.Do(() => Assert.Equal(other, tree.Nodes[0].FullPath));
            // folderList, read by field name, holds a single entry for the new root. None of the
            // first folder's entries remain.
            Assert.Single(Ui.Call(() => Ui.Get<System.Collections.Generic.List<clsFolderList>>(main, "folderList").ToList()));
        }

        /// <summary>
        /// Run once with an empty path and once with a path that does not exist.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("/no/such/folder")]
        public void OpenRefusesAnEmptyOrMissingFolder(string folder)
        {
            EvvaVia main = Ui.Main;
            // The toolbar button opens the same load dialog as the File menu item in OpenFolder.
            Ui.Post(() => Ui.Get<ToolStripButton>(main, "tlsImportMSG").PerformClick());
            BrowseLoadDialog dialog = Ui.OpenForm<BrowseLoadDialog>();
            Ui.Post(() =>
            {
                Ui.Get<TextBox>(dialog, "txtFolderPath").Text = folder;
                Ui.Get<Button>(dialog, "btnOk").PerformClick();
            });
            // The message box shown after OK is answered, and the dialog must still be open
            // afterwards.
            Ui.AnswerMessageBox();
            Assert.True(Ui.Call(() => dialog.Visible));
            Ui.Do(() => Ui.Get<Button>(dialog, "btnCancel").PerformClick());
            // Closing with Cancel leaves CancelProcess set.
            Assert.True(dialog.CancelProcess);
        }

        [Fact]
        public void CompressedRtfIsExpanded()
        {
            // The example of MS-OXRTFCP: a dictionary reference, literals, and the end marker.
            byte[] compressed =
            {
                0x2d, 0x00, 0x00, 0x00, 0x2b, 0x00, 0x00, 0x00, 0x4c, 0x5a, 0x46, 0x75, 0xf1, 0xc5, 0xc7, 0xa7,
                0x03, 0x00, 0x0a, 0x00, 0x72, 0x63, 0x70, 0x67, 0x31, 0x32, 0x35, 0x42, 0x32, 0x0a, 0xf3, 0x20,
                0x68, 0x65, 0x6c, 0x09, 0x00, 0x20, 0x62, 0x77, 0x05, 0xb0, 0x6c, 0x64, 0x7d, 0x0a, 0x80, 0x0f,
                0xa0
            };
            // The compressed input expands to this RTF text, ending in CR LF.
            Assert.Equal("{\\rtf1\\ansi\\ansicpg1252\\pard hello world}\r\n", new RtfDecompressor().Lzfu_decomress(compressed));

            // The second input is a sixteen-byte header followed by the four characters of {\x} as
            // they are, and the output is those characters unchanged.
            byte[] stored = new byte[] { 0x10, 0, 0, 0, 4, 0, 0, 0, 0x4d, 0x45, 0x4c, 0x41, 0, 0, 0, 0 }.Concat(Encoding.ASCII.GetBytes("{\\x}")).ToArray();
            Assert.Equal("{\\x}", new RtfDecompressor().Lzfu_decomress(stored));
        }
    }
}
