/*
 * An information dialog that the caller fills through SetProduct, SetLicense and SetEdition. Each
 * setter only writes label text, so they can be called in any order and before or after the dialog
 * is shown. A null product or licence blanks its labels through the null-conditional reads.
 * AddFact builds each caption and value pair on a grid of 25-pixel rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvvaVia
{
    /// <summary>
    /// Shows the product, the licence and the edition the program runs as. Facts not known show empty.
    /// </summary>
    public class LicenseDialog : Form
    {
        private Label lblTitle;
        private Label lblVersion;
        private Label lblPlan;
        private Label lblEmail;
        private Label lblSerial;
        private Label lblStartDate;
        private Label lblExpireDate;
        private Label lblStatus;
        private Label lblEdition;
        private Button btnClose;

        public LicenseDialog()
        {
            this.InitializeComponent();
        }

        public void SetProduct(Product product)
        {
            this.lblTitle.Text = product?.pd_title;
            this.lblVersion.Text = product?.pd_version;
        }

        public void SetLicense(Lisense license)
        {
            this.lblPlan.Text = license?.Plan;
            this.lblEmail.Text = license?.email_id;
            this.lblSerial.Text = license?.serial_no;
            this.lblStartDate.Text = license?.start_date;
            this.lblExpireDate.Text = license?.expire_date;
            this.lblStatus.Text = license?.STATUS;
        }

        public void SetEdition(string edition)
        {
            this.lblEdition.Text = edition;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Adds a caption and an empty value label on the given row of the parent; gives the value label.
        /// The activation dialog lays out its licence facts the same way.
        /// </summary>
        internal static Label AddFact(Control parent, string caption, int row)
        {
            Label label = new Label();
            label.AutoSize = true;
            // Rows are 25 pixels apart: row 0 sits at y 15 and row 8 at 15 + 200 = 215, above the
            // Close button at 245.
            label.Location = new Point(12, 15 + row * 25);
            label.Text = caption;
            Label value = new Label();
            // Long values are cut with an ellipsis inside the fixed 270-pixel width instead of
            // widening the dialog.
            value.AutoEllipsis = true;
            value.Location = new Point(120, 15 + row * 25);
            value.Size = new Size(270, 20);
            // The caption is added before the value, and both go straight into the parent's
            // Controls, so the caller needs no further step to show them.
            parent.Controls.Add(label);
            parent.Controls.Add(value);
            return value;
        }

        /// <summary>
        /// Builds nine fact rows, numbered 0 to 8, then the Close button; Close is both
        /// AcceptButton and CancelButton, so Enter and Esc each close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblTitle = AddFact(this, "Product", 0);
            this.lblVersion = AddFact(this, "Version", 1);
            this.lblPlan = AddFact(this, "Plan", 2);
            this.lblEmail = AddFact(this, "E-mail", 3);
            this.lblSerial = AddFact(this, "Serial", 4);
            this.lblStartDate = AddFact(this, "Start date", 5);
            this.lblExpireDate = AddFact(this, "Expiry date", 6);
            this.lblStatus = AddFact(this, "Status", 7);
            this.lblEdition = AddFact(this, "Edition", 8);
            // 
            // btnClose
            // 
            this.btnClose = new System.Windows.Forms.Button();
            this.btnClose.Location = new System.Drawing.Point(315, 245);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 28);
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // LicenseDialog
            // 
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(404, 285);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseDialog";
            this.ShowInTaskbar = false;
            this.Text = "Licence";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
