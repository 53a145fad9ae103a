/*
 * Creates and lays out the window's controls, binds the three log columns to the log row fields,
 * fills the version list and wires the event handlers.
 */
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportOffice365));
            this.btn_exit = new Button();
            this.progressBar1 = new ProgressBar();
            this.lbl_Progress = new Label();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.lbl_version = new Label();
            this.lbl_log = new Label();
            this.objectListView1 = new FastObjectListView();
            this.olvColumn1 = new OLVColumn();
            this.olvColumn2 = new OLVColumn();
            this.olvColumn3 = new OLVColumn();
            this.lbl_mailbox_export_status = new Label();
            this.groupBox2 = new GroupBox();
            this.label6 = new Label();
            this.cmb_destination_office365 = new ComboBox();
            this.txt_destination_domain = new TextBox();
            this.Label1 = new Label();
            this.rd_another_version = new RadioButton();
            this.rd_office365 = new RadioButton();
            this.txt_user_password = new TextBox();
            this.txt_user_email = new TextBox();
            this.Label5 = new Label();
            this.Label4 = new Label();
            this.btn_office365_login = new Button();
            this.lbl_connection_status = new Label();
            this.lbl_not_connected = new Label();
            this.btn_close = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.objectListView1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            this.btn_exit.Image = ((Image)(global::EvvaVia.Properties.Resources.exit1));
            this.btn_exit.Location = new Point(381, 164);
            this.btn_exit.Name = "btn_exit";
            this.btn_exit.Size = new Size(85, 32);
            this.btn_exit.TabIndex = 15;
            this.btn_exit.Text = "Exit";
            this.btn_exit.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btn_exit.UseVisualStyleBackColor = true;
            this.btn_exit.Click += new EventHandler(this.btn_exit_Click);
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
            this.lbl_log.AutoSize = true;
            this.lbl_log.BackColor = Color.Transparent;
            this.lbl_log.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lbl_log.Location = new Point(7, 264);
            this.lbl_log.Name = "lbl_log";
            this.lbl_log.Size = new Size(37, 14);
            this.lbl_log.TabIndex = 26;
            this.lbl_log.Text = "Log";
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
            this.groupBox2.Controls.Add(this.txt_destination_domain);
            this.groupBox2.Controls.Add(this.Label1);
            this.groupBox2.Controls.Add(this.rd_another_version);
            this.groupBox2.Controls.Add(this.rd_office365);
            this.groupBox2.Controls.Add(this.txt_user_password);
            this.groupBox2.Controls.Add(this.txt_user_email);
            this.groupBox2.Controls.Add(this.Label5);
            this.groupBox2.Controls.Add(this.Label4);
            this.groupBox2.Controls.Add(this.btn_exit);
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
            this.txt_destination_domain.Enabled = false;
            this.txt_destination_domain.Location = new Point(151, 53);
            this.txt_destination_domain.Name = "txt_destination_domain";
            this.txt_destination_domain.Size = new Size(429, 20);
            this.txt_destination_domain.TabIndex = 10;
            this.Label1.AutoSize = true;
            this.Label1.Enabled = false;
            this.Label1.Location = new Point(20, 55);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(98, 13);
            this.Label1.TabIndex = 9;
            this.Label1.Text = "Destination Domain";
            this.rd_another_version.AutoSize = true;
            this.rd_another_version.Location = new Point(358, 29);
            this.rd_another_version.Name = "rd_another_version";
            this.rd_another_version.Size = new Size(107, 17);
            this.rd_another_version.TabIndex = 7;
            this.rd_another_version.Text = "Another version";
            this.rd_another_version.UseVisualStyleBackColor = true;
            this.rd_another_version.CheckedChanged += new EventHandler(this.rd_another_version_CheckedChanged);
            this.rd_office365.AutoSize = true;
            this.rd_office365.Checked = true;
            this.rd_office365.Location = new Point(151, 29);
            this.rd_office365.Name = "rd_office365";
            this.rd_office365.Size = new Size(117, 17);
            this.rd_office365.TabIndex = 6;
            this.rd_office365.TabStop = true;
            this.rd_office365.Text = "Office 365 Version";
            this.rd_office365.UseVisualStyleBackColor = true;
            this.txt_user_password.Location = new Point(151, 138);
            this.txt_user_password.Name = "txt_user_password";
            this.txt_user_password.Size = new Size(429, 20);
            this.txt_user_password.TabIndex = 5;
            this.txt_user_password.UseSystemPasswordChar = true;
            this.txt_user_email.Location = new Point(151, 109);
            this.txt_user_email.Name = "txt_user_email";
            this.txt_user_email.Size = new Size(429, 20);
            this.txt_user_email.TabIndex = 4;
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
            this.lbl_connection_status.AutoSize = true;
            this.lbl_connection_status.BackColor = Color.Transparent;
            this.lbl_connection_status.Font = new Font("Arial Narrow", 10.25f, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            this.lbl_connection_status.ForeColor = Color.Green;
            this.lbl_connection_status.Location = new Point(501, 9);
            this.lbl_connection_status.Name = "lbl_connection_status";
            this.lbl_connection_status.Size = new Size(92, 13);
            this.lbl_connection_status.TabIndex = 33;
            this.lbl_connection_status.Text = "Connected !!!";
            this.lbl_not_connected.AutoSize = true;
            this.lbl_not_connected.BackColor = Color.Transparent;
            this.lbl_not_connected.Font = new Font("Arial Narrow", 10.25f, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            this.lbl_not_connected.ForeColor = SystemColors.ActiveCaptionText;
            this.lbl_not_connected.Location = new Point(415, 9);
            this.lbl_not_connected.Name = "lbl_not_connected";
            this.lbl_not_connected.Size = new Size(90, 13);
            this.lbl_not_connected.TabIndex = 32;
            this.lbl_not_connected.Text = "Not Connected";
            this.btn_close.FlatStyle = FlatStyle.Flat;
            this.btn_close.Location = new Point(225, 557);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new Size(123, 28);
            this.btn_close.TabIndex = 34;
            this.btn_close.Text = "Exit";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new EventHandler(this.btn_close_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(623, 613);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.lbl_connection_status);
            this.Controls.Add(this.lbl_not_connected);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.lbl_mailbox_export_status);
            this.Controls.Add(this.lbl_log);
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
