using Welbelix;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvvaVia
{
    public partial class ExportOffice365 : Form
    {
        private IContainer components = null;

        /// <summary>
        /// Managed components are released only on an explicit dispose. The base call always runs
        /// so the form's own handle is freed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The list view runs in virtual mode with filtering, so rows are added
        /// through AddObject rather than through Items.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportOffice365));
            this.btn_Export_Office365 = new Button();
            this.progressBar1 = new ProgressBar();
            this.lbl_Progress = new Label();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.lbl_version = new Label();
            this.lbl_revision = new Label();
            this.objectListView1 = new FastObjectListView();
            this.olvColumn1 = new OLVColumn();
            this.olvColumn2 = new OLVColumn();
            this.olvColumn3 = new OLVColumn();
            this.lbl_mailbox_export_status = new Label();
            this.groupBox2 = new GroupBox();
            this.label6 = new Label();
            this.cmb_destination_office365 = new ComboBox();
            this.txt_destination_username = new TextBox();
            this.Label1 = new Label();
            this.rd_91 = new RadioButton();
            this.rd_92 = new RadioButton();
            this.txt_bmailaddress = new TextBox();
            this.txt_domain = new TextBox();
            this.Label5 = new Label();
            this.Label4 = new Label();
            this.btn_office365_login = new Button();
            this.lbl_001 = new Label();
            this.lbl_0011 = new Label();
            this.lbl_test_connection = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.objectListView1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            this.btn_Export_Office365.Image = ((Image)(global::EvvaVia.Properties.Resources.exit1));
            this.btn_Export_Office365.Location = new Point(381, 164);
            this.btn_Export_Office365.Name = "btn_Export_Office365";
            this.btn_Export_Office365.Size = new Size(85, 32);
            this.btn_Export_Office365.TabIndex = 15;
            this.btn_Export_Office365.Text = "Exit";
            this.btn_Export_Office365.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btn_Export_Office365.UseVisualStyleBackColor = true;
            this.btn_Export_Office365.Click += new EventHandler(this.btn_Export_Office365_Click);
            this.progressBar1.Location = new Point(10, 533);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(601, 18);
            this.progressBar1.TabIndex = 17;
            this.lbl_Progress.BackColor = Color.Transparent;
            this.lbl_Progress.Font = new Font("Arial Narrow", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lbl_Progress.Location = new Point(198, 509);
            this.lbl_Progress.Name = "lbl_Progress";
            this.lbl_Progress.Size = new Size(372, 16);
            this.lbl_Progress.TabIndex = 18;
            this.lbl_version.AutoSize = true;
            this.lbl_version.BackColor = Color.Transparent;
            this.lbl_version.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lbl_version.Location = new Point(10, 17);
            this.lbl_version.Name = "lbl_version";
            this.lbl_version.Size = new Size(101, 14);
            this.lbl_version.TabIndex = 23;
            this.lbl_version.Text = "LotusNotes To Office365 Export-Wizard version V5.0";
            this.lbl_revision.AutoSize = true;
            this.lbl_revision.BackColor = Color.Transparent;
            this.lbl_revision.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lbl_revision.Location = new Point(7, 264);
            this.lbl_revision.Name = "lbl_revision";
            this.lbl_revision.Size = new Size(37, 14);
            this.lbl_revision.TabIndex = 26;
            this.lbl_revision.Text = "Log";
            this.objectListView1.AllColumns.Add(this.olvColumn1);
            this.objectListView1.AllColumns.Add(this.olvColumn2);
            this.objectListView1.AllColumns.Add(this.olvColumn3);
            this.objectListView1.AllowColumnReorder = true;
            this.objectListView1.AllowDrop = true;
            this.objectListView1.BorderStyle = BorderStyle.FixedSingle;
            this.objectListView1.CellEditUseWholeCell = false;
            this.objectListView1.Columns.AddRange(new ColumnHeader[] {
            this.olvColumn1,
            this.olvColumn2,
            this.olvColumn3});
            this.objectListView1.Cursor = Cursors.Default;
            this.objectListView1.FullRowSelect = true;
            this.objectListView1.GridLines = true;
            this.objectListView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.objectListView1.HeaderUsesThemes = true;
            this.objectListView1.HeaderWordWrap = true;
            this.objectListView1.HideSelection = false;
            this.objectListView1.HighlightBackgroundColor = Color.Empty;
            this.objectListView1.HighlightForegroundColor = Color.Empty;
            this.objectListView1.IncludeColumnHeadersInCopy = true;
            this.objectListView1.Location = new Point(10, 281);
            this.objectListView1.Name = "objectListView1";
            this.objectListView1.SelectColumnsOnRightClickBehaviour = ObjectListView.ColumnSelectBehaviour.Submenu;
            this.objectListView1.ShowGroups = false;
            this.objectListView1.ShowImagesOnSubItems = true;
            this.objectListView1.Size = new Size(601, 214);
            this.objectListView1.TabIndex = 25;
            this.objectListView1.UseCompatibleStateImageBehavior = false;
            this.objectListView1.UseExplorerTheme = true;
            this.objectListView1.UseFiltering = true;
            this.objectListView1.View = View.Details;
            this.objectListView1.VirtualMode = true;
            this.olvColumn1.AspectName = "mailbox_name";
            this.olvColumn1.FillsFreeSpace = true;
            this.olvColumn1.Text = "Mailbox";
            this.olvColumn1.Width = 281;
            this.olvColumn2.AspectName = "folder_path";
            this.olvColumn2.Text = "Folder";
            this.olvColumn2.Width = 150;
            this.olvColumn3.AspectName = "saved_message_count";
            this.olvColumn3.Text = "Message Saved";
            this.olvColumn3.Width = 100;
            this.lbl_mailbox_export_status.AutoSize = true;
            this.lbl_mailbox_export_status.BackColor = Color.Transparent;
            this.lbl_mailbox_export_status.Font = new Font("Microsoft Sans Serif", 12.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            this.lbl_mailbox_export_status.Location = new Point(6, 509);
            this.lbl_mailbox_export_status.Name = "lbl_mailbox_export_status";
            this.lbl_mailbox_export_status.Size = new Size(186, 16);
            this.lbl_mailbox_export_status.TabIndex = 27;
            this.lbl_mailbox_export_status.Text = "Mailbox Export Status To Office 365";
            this.groupBox2.BackColor = Color.Transparent;
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.cmb_destination_office365);
            this.groupBox2.Controls.Add(this.txt_destination_username);
            this.groupBox2.Controls.Add(this.Label1);
            this.groupBox2.Controls.Add(this.rd_91);
            this.groupBox2.Controls.Add(this.rd_92);
            this.groupBox2.Controls.Add(this.txt_bmailaddress);
            this.groupBox2.Controls.Add(this.txt_domain);
            this.groupBox2.Controls.Add(this.Label5);
            this.groupBox2.Controls.Add(this.Label4);
            this.groupBox2.Controls.Add(this.btn_Export_Office365);
            this.groupBox2.Controls.Add(this.btn_office365_login);
            this.groupBox2.Location = new Point(13, 44);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(598, 207);
            this.groupBox2.TabIndex = 31;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Export To Office365 Details";
            this.label6.AutoSize = true;
            this.label6.Enabled = false;
            this.label6.Location = new Point(20, 82);
            this.label6.Name = "label6";
            this.label6.Size = new Size(93, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "Office 365 Version";
            this.cmb_destination_office365.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmb_destination_office365.Enabled = false;
            this.cmb_destination_office365.FormattingEnabled = true;
            this.cmb_destination_office365.Items.AddRange(new object[] {
            "Exchange2007",
            "Exchange2007SP1",
            "Exchange2010",
            "Exchange2010SP1",
            "Exchange2010SP2",
            "Exchange2013"});
            this.cmb_destination_office365.Location = new Point(151, 80);
            this.cmb_destination_office365.Name = "cmb_destination_office365";
            this.cmb_destination_office365.Size = new Size(429, 21);
            this.cmb_destination_office365.TabIndex = 11;
            this.txt_destination_username.Enabled = false;
            this.txt_destination_username.Location = new Point(151, 53);
            this.txt_destination_username.Name = "txt_destination_username";
            this.txt_destination_username.Size = new Size(429, 20);
            this.txt_destination_username.TabIndex = 10;
            this.Label1.AutoSize = true;
            this.Label1.Enabled = false;
            this.Label1.Location = new Point(20, 55);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(98, 13);
            this.Label1.TabIndex = 9;
            this.Label1.Text = "Destination Domain";
            this.rd_91.AutoSize = true;
            this.rd_91.Location = new Point(358, 29);
            this.rd_91.Name = "rd_91";
            this.rd_91.Size = new Size(107, 17);
            this.rd_91.TabIndex = 7;
            this.rd_91.Text = "Another version";
            this.rd_91.UseVisualStyleBackColor = true;
            this.rd_91.CheckedChanged += new EventHandler(this.rd_91_CheckedChanged);
            this.rd_92.AutoSize = true;
            this.rd_92.Checked = true;
            this.rd_92.Location = new Point(151, 29);
            this.rd_92.Name = "rd_92";
            this.rd_92.Size = new Size(117, 17);
            this.rd_92.TabIndex = 6;
            this.rd_92.TabStop = true;
            this.rd_92.Text = "Office 365 Version";
            this.rd_92.UseVisualStyleBackColor = true;
            this.txt_bmailaddress.Location = new Point(151, 138);
            this.txt_bmailaddress.Name = "txt_bmailaddress";
            this.txt_bmailaddress.Size = new Size(429, 20);
            this.txt_bmailaddress.TabIndex = 5;
            this.txt_bmailaddress.UseSystemPasswordChar = true;
            this.txt_domain.Location = new Point(151, 109);
            this.txt_domain.Name = "txt_domain";
            this.txt_domain.Size = new Size(429, 20);
            this.txt_domain.TabIndex = 4;
            this.Label5.AutoSize = true;
            this.Label5.Location = new Point(20, 111);
            this.Label5.Name = "Label5";
            this.Label5.Size = new Size(62, 13);
            this.Label5.TabIndex = 3;
            this.Label5.Text = "User Email";
            this.Label4.AutoSize = true;
            this.Label4.Location = new Point(20, 140);
            this.Label4.Name = "Label4";
            this.Label4.Size = new Size(116, 13);
            this.Label4.TabIndex = 2;
            this.Label4.Text = "Option: User Password";
            this.btn_office365_login.Location = new Point(151, 164);
            this.btn_office365_login.Name = "btn_office365_login";
            this.btn_office365_login.Size = new Size(224, 32);
            this.btn_office365_login.TabIndex = 0;
            this.btn_office365_login.Text = "Login";
            this.btn_office365_login.UseVisualStyleBackColor = true;
            this.btn_office365_login.Click += new EventHandler(this.btn_office365_login_Click);
            this.lbl_001.AutoSize = true;
            this.lbl_001.BackColor = Color.Transparent;
            this.lbl_001.Font = new Font("Arial Narrow", 10.25f, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            this.lbl_001.ForeColor = Color.Green;
            this.lbl_001.Location = new Point(501, 9);
            this.lbl_001.Name = "lbl_001";
            this.lbl_001.Size = new Size(92, 13);
            this.lbl_001.TabIndex = 33;
            this.lbl_001.Text = "Connected !!!";
            this.lbl_0011.AutoSize = true;
            this.lbl_0011.BackColor = Color.Transparent;
            this.lbl_0011.Font = new Font("Arial Narrow", 10.25f, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            this.lbl_0011.ForeColor = SystemColors.ActiveCaptionText;
            this.lbl_0011.Location = new Point(415, 9);
            this.lbl_0011.Name = "lbl_0011";
            this.lbl_0011.Size = new Size(90, 13);
            this.lbl_0011.TabIndex = 32;
            this.lbl_0011.Text = "Not Connected";
            this.lbl_test_connection.FlatStyle = FlatStyle.Flat;
            this.lbl_test_connection.Location = new Point(225, 557);
            this.lbl_test_connection.Name = "lbl_test_connection";
            this.lbl_test_connection.Size = new Size(123, 28);
            this.lbl_test_connection.TabIndex = 34;
            this.lbl_test_connection.Text = "Exit";
            this.lbl_test_connection.UseVisualStyleBackColor = true;
            this.lbl_test_connection.Click += new EventHandler(this.lbl_test_connection_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(623, 613);
            this.Controls.Add(this.lbl_test_connection);
            this.Controls.Add(this.lbl_001);
            this.Controls.Add(this.lbl_0011);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.lbl_mailbox_export_status);
            this.Controls.Add(this.lbl_revision);
            this.Controls.Add(this.objectListView1);
            this.Controls.Add(this.lbl_version);
            this.Controls.Add(this.lbl_Progress);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportOffice365";
            this.SizeGripStyle = SizeGripStyle.Show;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Export To Office365";
            this.Load += new EventHandler(this.ExportOffice365_Load);
            this.FormClosing += new FormClosingEventHandler(this.ExportOffice365_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.objectListView1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
