/*
 * Shows the contact's companies in a list with the first one preselected. Capture raises
 * OnCaptureNow with the chosen company in a CaptureArgs, then closes. Cancel only closes. Handlers
 * receive plain EventArgs and must cast them to CaptureArgs.
 */
using System;
using System.Windows.Forms;
using OutlookCommon.Activity_Capture_IO;

namespace OutlookCommon {
    /// <summary>
    /// Lets the member choose the company when the contact belongs to several.
    /// </summary>
    public partial class SelectCompanyForm : Form {
        public event EventHandler OnCaptureNow;

        public SelectCompanyForm(string contact, MyReturnType[] companies) {
            InitializeComponent();
            lblContact.Text = contact + " belongs to several companies. Choose the one to capture for:";
            lstCompanies.DisplayMember = "CompanyName";
            lstCompanies.Items.AddRange(companies);
            // Index 0 throws when the list is empty, so callers must pass at least one company.
            lstCompanies.SelectedIndex = 0;
            btnCaptureNow.Click += handleCaptureNowClicked;
            btnCancel.Click += (sender, e) => this.Close();
        }

        private void handleCaptureNowClicked(object sender, EventArgs e) {
            OnCaptureNow?.Invoke(this, new CaptureArgs((MyReturnType)lstCompanies.SelectedItem));
            this.Close();
        }
    }
}
