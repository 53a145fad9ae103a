/*
 * A licence dialog. It shows the current licence read-only and takes an e-mail address and a
 * serial key. It answers every attempt with a message box only. The caller assigns lc before
 * showing it, and the Load handler copies lc's fields into the fact labels, so a null lc leaves
 * every fact empty. The six fact rows are laid out by LicenseDialog.AddFact, and the entry boxes
 * and buttons sit below them.
 */
using System;
using System.Windows.Forms;

namespace EvvaVia
{
    /// <summary>
    /// Shows the licence and takes an e-mail address and a serial key to activate. There is no licence
    /// server to ask, so every activation is refused: nothing is stored and the licence stays as it is.
    /// </summary>
    public class ActivateSoftware : Form
    {
        public Product pd;
        public Lisense lc;

        private Label lblPlan;
        private Label lblEmail;
        private Label lblSerial;
        private Label lblStartDate;
        private Label lblExpireDate;
        private Label lblStatus;
        private Label label1;
        private Label label2;
        private TextBox txtEmail;
        private TextBox txtSerial;
        private Button btnActivate;
        private Button btnClose;

        public ActivateSoftware()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs once on Load, so lc must be set before the dialog is shown; changes to lc
        /// afterwards are not reflected in the labels.
        /// </summary>
        private void ActivateSoftware_Load(object sender, EventArgs e)
        {
            this.lblPlan.Text = lc?.Plan;
            this.lblEmail.Text = lc?.email_id;
            this.lblSerial.Text = lc?.serial_no;
            this.lblStartDate.Text = lc?.start_date;
            this.lblExpireDate.Text = lc?.expire_date;
            this.lblStatus.Text = lc?.STATUS;
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            // Trim makes whitespace-only input count as empty; once both boxes hold any text, the
            // else branch refuses whatever was typed.
            if (this.txtEmail.Text.Trim() == "" || this.txtSerial.Text.Trim() == "")
            {
                MessageBox.Show("Please enter the e-mail address and the serial key.", this.Text);
            }
            else
            {
                MessageBox.Show("The activation was refused: there is no licence server to confirm the key. The program stays in trial.", this.Text);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblPlan = LicenseDialog.AddFact(this, "Plan", 0);
            this.lblEmail = LicenseDialog.AddFact(this, "E-mail", 1);
            this.lblSerial = LicenseDialog.AddFact(this, "Serial", 2);
            this.lblStartDate = LicenseDialog.AddFact(this, "Start date", 3);
            this.lblExpireDate = LicenseDialog.AddFact(this, "Expiry date", 4);
            this.lblStatus = LicenseDialog.AddFact(this, "Status", 5);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.txtSerial = new System.Windows.Forms.TextBox();
            this.btnActivate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 178);
            this.label1.Name = "label1";
            this.label1.Text = "Your e-mail";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(120, 175);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(270, 20);
            this.txtEmail.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 208);
            this.label2.Name = "label2";
            this.label2.Text = "Serial key";
            // 
            // txtSerial
            // 
            this.txtSerial.Location = new System.Drawing.Point(120, 205);
            this.txtSerial.Name = "txtSerial";
            this.txtSerial.Size = new System.Drawing.Size(270, 20);
            this.txtSerial.TabIndex = 1;
            // 
            // btnActivate
            // 
            this.btnActivate.Location = new System.Drawing.Point(234, 245);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(75, 28);
            this.btnActivate.TabIndex = 2;
            this.btnActivate.Text = "Activate";
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(315, 245);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 28);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ActivateSoftware
            // 
            this.AcceptButton = this.btnActivate;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(404, 285);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtSerial);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivateSoftware";
            this.ShowInTaskbar = false;
            this.Text = "Activate";
            this.Load += new System.EventHandler(this.ActivateSoftware_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
