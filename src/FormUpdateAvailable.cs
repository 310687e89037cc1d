using System.Windows.Forms;

namespace OutlookCommon {
    /// <summary>
    /// Tells the member that a newer add-in exists, and whether it must be installed before
    /// capturing.
    /// </summary>
    public partial class FormUpdateAvailable : Form {
        public FormUpdateAvailable(string currentVersion, string latestVersion, bool mandatory) {
            InitializeComponent();
            lblCurrentVersion.Text = "Your version: " + currentVersion;
            lblLatestVersion.Text = "Latest version: " + latestVersion;
            lblMessage.Text = mandatory
                ? "This update is required. Install it before capturing again."
                : "An update is available. You can keep capturing, but please install it soon.";
            btnOk.Click += (sender, e) => this.Close();
        }
    }
}
