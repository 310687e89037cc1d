namespace OutlookCommon
{
    partial class SelectCompanyForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblContact = new System.Windows.Forms.Label();
            this.lstCompanies = new System.Windows.Forms.ListBox();
            this.btnCaptureNow = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblContact
            // 
            this.lblContact.Location = new System.Drawing.Point(12, 9);
            this.lblContact.Name = "lblContact";
            this.lblContact.Size = new System.Drawing.Size(360, 30);
            this.lblContact.TabIndex = 0;
            // 
            // lstCompanies
            // 
            this.lstCompanies.Location = new System.Drawing.Point(12, 42);
            this.lstCompanies.Name = "lstCompanies";
            this.lstCompanies.Size = new System.Drawing.Size(360, 95);
            this.lstCompanies.TabIndex = 1;
            // 
            // btnCaptureNow
            // 
            this.btnCaptureNow.Location = new System.Drawing.Point(116, 146);
            this.btnCaptureNow.Name = "btnCaptureNow";
            this.btnCaptureNow.Size = new System.Drawing.Size(125, 30);
            this.btnCaptureNow.TabIndex = 2;
            this.btnCaptureNow.Text = "Capture";
            this.btnCaptureNow.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(247, 146);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(125, 30);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SelectCompanyForm
            // 
            this.AcceptButton = this.btnCaptureNow;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 188);
            this.Controls.Add(this.lblContact);
            this.Controls.Add(this.lstCompanies);
            this.Controls.Add(this.btnCaptureNow);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SelectCompanyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Company";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblContact;
        private System.Windows.Forms.ListBox lstCompanies;
        private System.Windows.Forms.Button btnCaptureNow;
        private System.Windows.Forms.Button btnCancel;
    }
}
