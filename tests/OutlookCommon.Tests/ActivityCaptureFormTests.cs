using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using OutlookCommon.Activity_Capture_IO;
using Xunit;

namespace OutlookCommon.Tests
{
    /// <summary>
    /// Drives the capture form as a user would, against the Manage stand-in.
    /// </summary>
    [Collection("capture")]
    public class ActivityCaptureFormTests : IDisposable
    {
        private const string Site = "http://localhost";
        /// <summary>
        /// Only the start of the error for a wrong password or code; tests compare it with
        /// StartsWith, so the rest of the text can change.
        /// </summary>
        private const string Generic = "Error: Invalid member ID";
        private readonly CaptureFixture fx;
        private ActivityCaptureForm form;

        public ActivityCaptureFormTests(CaptureFixture fixture)
        {
            fx = fixture;
        }

        public void Dispose() => CloseAll();

        /// <summary>
        /// The open forms are copied into a list first, because closing a form removes it from
        /// Application.OpenForms, which would otherwise change while it is being enumerated.
        /// </summary>
        private void CloseAll() => fx.Ui(() => Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.Close()));

        /// <summary>
        /// Default mail: sender alice, two To addresses (the first is the current user) and one Cc,
        /// which gives the four-entry contact list the first test expects.
        /// </summary>
        private static ActivityCaptureMailItem Mail(string from = "alice@client-one.example") => new ActivityCaptureMailItem
        {
            Subject = "Printer jammed",
            Body = "The printer is jammed again.",
            From = from,
            To = { "you@acme.example", "helpdesk@acme.example" },
            CarbonCopy = { "bob@shared.example" },
            CurrentUserMAPIName = "you@acme.example"
        };

        /// <summary>
        /// The settings are saved before the form is constructed so that it loads them; with none
        /// given, a new AppSettings is saved in their place.
        /// </summary>
        private void Open(AppSettings settings = null, ActivityCaptureMailItem mail = null)
        {
            (settings ?? new AppSettings()).Save();
            form = fx.Ui(() =>
            {
                var f = new ActivityCaptureForm();
                f.SetMailItem(mail ?? Mail());
                f.Show();
                return f;
            });
            fx.Settle();
        }

        /// <summary>
        /// Find searches the whole control tree, and Single throws if the name is missing or found
        /// twice, so a renamed control fails the test at once.
        /// </summary>
        private T Get<T>(string name) where T : Control => fx.Ui(() => (T)form.Controls.Find(name, true).Single());

        private string TextOf(string name) => fx.Ui(() => Get<Control>(name).Text);

        // Focus moves into the box as a user's click would, so the previous box sees Leave. The
        // site comes after the company: the form asks whether a site typed without a scheme uses
        // SSL as soon as the site box is left, for the company typed by then.
        private void Type(string name, string text)
        {
            fx.Ui(() =>
            {
                var box = Get<Control>(name);
                box.Focus();
                box.Text = text;
            });
        }

        /// <summary>
        /// The order matters: company before site, so the SSL question on leaving the site box uses
        /// the right company, and a null password types an empty box.
        /// </summary>
        private void SignIn(string company, string member, string password = null, string site = Site)
        {
            Type("txtCompanyID", company);
            Type("txtUsername", member);
            Type("txtPsaSiteUrl", site);
            Type("txtPassword", password ?? "");
            // Retyping the contact box's own text changes nothing, but it moves focus out of the
            // password box, so that box gets its Leave too before the test goes on.
            Type("cboContact", TextOf("cboContact"));
            fx.Settle();
        }

        /// <summary>
        /// The button is looked up under the form passed in, so the same helper clicks buttons on
        /// dialogs such as the company chooser.
        /// </summary>
        private void Click(Form owner, string name) => fx.Post(() => ((Button)owner.Controls.Find(name, true).Single()).PerformClick());

        private void Capture() => Click(form, "btnCaptureToCW");

        private bool Visible(string panel) => fx.Ui(() => Get<Control>(panel).Visible);

        private string BrowserPage(string path)
        {
            string text = null;
            fx.WaitFor(() => Application.OpenForms.OfType<BrowserForm>()
                .Select(b => (WebView2)b.Controls.Find("webView", true).Single())
                .Any(w => w.Source != null && w.Source.AbsolutePath.EndsWith(path) && (text = w.Controls[0].Text) != null));
            return text;
        }

        /// <summary>
        /// A modeless form is disposed when it closes, so IsDisposed tells whether the form has
        /// closed.
        /// </summary>
        private bool Closed => fx.Ui(() => form.IsDisposed);

        /// <summary>
        /// Gets the current code from the oathtool program (base32 secret, default 30-second,
        /// six-digit TOTP), so oathtool must be on the PATH. The server accepts the steps before
        /// and after too, so a step boundary between here and the check does no harm.
        /// </summary>
        private static string Totp(string secret)
        {
            var oathtool = Process.Start(new ProcessStartInfo("oathtool", "--totp -b " + secret) { UseShellExecute = false, RedirectStandardOutput = true });
            return oathtool.StandardOutput.ReadToEnd().Trim();
        }

        /// <summary>
        /// Settings for a member of acme at the local site; a null hash means none is saved, and
        /// the activity type defaults to a sales activity.
        /// </summary>
        private static AppSettings Saved(string member, string hash = null, ActivityTypes type = ActivityTypes.SalesActivity) =>
            new AppSettings { PsaSiteUrl = Site, CompanyName = "acme", MemberID = member, MemberHash = hash, ActivityType = type };

        /// <summary>
        /// Gets a member hash straight from the server with the right password, so a test can open
        /// the form holding a hash the server accepts. The first path segment must be a codebase
        /// from the data file, or the server answers 404.
        /// </summary>
        private static string IssuedHash(string member, string password)
        {
            var service = new ActivityCapture_Io { Url = Site + "/v2024_1/services/system_io/activitycapture_io.asmx" };
            return service.GetMemberHash(new ActivityCaptureParameters { Company = "acme", Member = member, Password = password });
        }

        [Fact]
        public void OpeningPrefillsSettingsMailAndContactList()
        {
            Open(Saved("jsmith", type: ActivityTypes.ServiceTicket));
            Assert.Equal(Site, TextOf("txtPsaSiteUrl"));
            Assert.Equal("acme", TextOf("txtCompanyID"));
            Assert.Equal("jsmith", TextOf("txtUsername"));
            Assert.True(fx.Ui(() => Get<RadioButton>("rdoServiceTicket").Checked));
            Assert.Equal("Printer jammed", TextOf("txtSubject"));
            Assert.Equal("you@acme.example", TextOf("lblCurrentMAPIName"));
            var contacts = Get<ComboBox>("cboContact");
            // Order: the sender, then To, then Cc, with the sender selected.
            Assert.Equal(new[] { "alice@client-one.example", "you@acme.example", "helpdesk@acme.example", "bob@shared.example" }, fx.Ui(() => contacts.Items.Cast<string>().ToArray()));
            Assert.Equal(0, fx.Ui(() => contacts.SelectedIndex));
            fx.Ui(() => form.Close());

            // The user as sender is not listed first but after To and Cc.
            Open(Saved("jsmith"), Mail(from: "YOU@acme.example"));
            Assert.Equal(new[] { "you@acme.example", "helpdesk@acme.example", "bob@shared.example", "you@acme.example" }, fx.Ui(() => Get<ComboBox>("cboContact").Items.Cast<string>().ToArray()));
        }

        [Fact]
        public void SalesActivityWithPasswordIsStoredOpenedAndSaved()
        {
            Open();
            SignIn("acme", "jsmith", "Summer2024");
            Capture();
            var page = BrowserPage("view_SO_Activity_From_Outlook_Addin.rails");
            Assert.Contains("Sales Activity", page);
            Assert.Contains("Signed in as jsmith", page);
            var record = fx.Records().Last();
            // The company and contact ids are the ones the form sent with the capture, from its
            // contact lookup.
            Assert.Equal(("sales", 501, 1001, "Printer jammed"), ((string)record["Type"], (int)record["CompanyRecId"], (int)record["ContactRecId"], (string)record["Subject"]));
            // The form closes after a successful capture; the settings are read only once it has.
            fx.WaitFor(() => Closed);
            var settings = AppSettings.GetSettings();
            Assert.Equal((Site, "acme", "jsmith"), (settings.PsaSiteUrl, settings.CompanyName, settings.MemberID));
            Assert.False(string.IsNullOrEmpty(settings.MemberHash));
        }

        [Fact]
        public void ServiceTicketOpensTicketPage()
        {
            Open();
            SignIn("acme", "jsmith", "Summer2024");
            fx.Ui(() => Get<RadioButton>("rdoServiceTicket").Checked = true);
            Capture();
            Assert.Contains("Service Ticket", BrowserPage("viewTicketFromOutlookAddin.rails"));
            Assert.Equal("service", (string)fx.Records().Last()["Type"]);
            // The chosen activity type is saved with the settings.
            Assert.Equal(ActivityTypes.ServiceTicket, AppSettings.GetSettings().ActivityType);
        }

        [Fact]
        public void ContactInSeveralCompaniesCapturesTheChosenOne()
        {
            var before = fx.Records().Count;
            Open();
            SignIn("acme", "jsmith", "Summer2024");
            Type("cboContact", "bob@shared.example");
            Capture();
            var chooser = fx.WaitForForm("SelectCompanyForm");
            var list = (ListBox)fx.Ui(() => chooser.Controls.Find("lstCompanies", true).Single());
            Assert.Equal(new[] { "Client One Ltd", "Client Two Inc" }, fx.Ui(() => list.Items.Cast<MyReturnType>().Select(c => c.CompanyName).ToArray()));
            fx.Ui(() => list.SelectedIndex = 1);
            Click(chooser, "btnCaptureNow");
            Assert.Contains("Client Two Inc", BrowserPage("view_SO_Activity_From_Outlook_Addin.rails"));
            var records = fx.Records();
            Assert.Equal(before + 1, records.Count);
            Assert.Equal((502, 2001), ((int)records.Last()["CompanyRecId"], (int)records.Last()["ContactRecId"]));
        }

        [Fact]
        public void UnknownContactIsCapturedWithoutCompany()
        {
            Open();
            SignIn("acme", "jsmith", "Summer2024");
            Type("cboContact", "stranger@nowhere.example");
            Capture();
            BrowserPage("view_SO_Activity_From_Outlook_Addin.rails");
            var record = fx.Records().Last();
            // An address with no contact match is sent with 0 for both ids; the server then finds
            // no company name and its record page shows (none).
            Assert.Equal(("stranger@nowhere.example", 0, 0), ((string)record["Sender"], (int)record["CompanyRecId"], (int)record["ContactRecId"]));
        }

        [Fact]
        public void AcceptedSavedHashDisablesPasswordAndCapturesWithoutIt()
        {
            // The hash is issued before the form opens, so the form accepts it, disables the
            // password box, and the capture goes through with no password.
            Open(Saved("jsmith", IssuedHash("jsmith", "Summer2024")));
            Assert.False(fx.Ui(() => Get<TextBox>("txtPassword").Enabled));
            var before = fx.Records().Count;
            Capture();
            BrowserPage("view_SO_Activity_From_Outlook_Addin.rails");
            Assert.Equal(before + 1, fx.Records().Count);
        }

        [Fact]
        public void SecondFactorPanelFollowsTheMemberAndTheRightCodeCaptures()
        {
            Open();
            SignIn("acme", "aanvil", "Anvil2024");
            Assert.True(Visible("tlpAuthAnvilPanel"));
            Type("txtPin", "4321");
            // The pin and token both have to match for an AuthAnvil member.
            Type("txtToken", Totp("JBSWY3DPEHPK3PXP"));
            Capture();
            BrowserPage("view_SO_Activity_From_Outlook_Addin.rails");
            Assert.Equal("aanvil", (string)fx.Records().Last()["Member"]);
            CloseAll();

            Open();
            // Typing a different member swaps the panel: emailer shows the Email panel, and
            // ggoogle then shows the Google panel and hides the Email one.
            SignIn("acme", "emailer", "Email2024");
            Assert.True(Visible("tlpEmailAuthenticatorPanel"));
            SignIn("acme", "ggoogle", "Google2024");
            Assert.True(Visible("tlpGoogleAuthenticatorPanel"));
            Assert.False(Visible("tlpEmailAuthenticatorPanel"));
            Type("txtGoogleAuthenticatorCode", Totp("KRSXG5CTMVRXEZLU"));
            Capture();
            BrowserPage("view_SO_Activity_From_Outlook_Addin.rails");
            Assert.Equal("ggoogle", (string)fx.Records().Last()["Member"]);
        }

        [Fact]
        public void SendCodeMailsACodeThatCaptures()
        {
            Open();
            SignIn("acme", "emailer", "Email2024");
            Click(form, "btnSendMFAEmail");
            Assert.Equal("Code sent.", fx.TakeMessage());
            var mail = File.ReadAllLines(Path.Combine(fx.StateFolder, "outbox.txt")).Last();
            Assert.StartsWith("To: emailer@acme.example", mail);
            Type("txtEmailAuthenticatorCode", mail.Substring(mail.Length - 6));
            Capture();
            BrowserPage("view_SO_Activity_From_Outlook_Addin.rails");
            Assert.Equal("emailer", (string)fx.Records().Last()["Member"]);
        }

        [Fact]
        public void SingleSignOnDialogReturnsTheHashAndTheCaptureCompletes()
        {
            Open();
            // ssouser uses single sign-on, so no password is typed and the form disables its box.
            SignIn("acme", "ssouser");
            Assert.False(fx.Ui(() => Get<TextBox>("txtPassword").Enabled));
            Capture();
            Assert.Contains("Signed in as ssouser", BrowserPage("view_SO_Activity_From_Outlook_Addin.rails"));
            // The sign-on dialog has closed after returning the hash.
            Assert.Null(fx.OpenForm<SingleSignOnForm>());
            Assert.Equal("ssouser", (string)fx.Records().Last()["Member"]);
            Assert.False(string.IsNullOrEmpty(AppSettings.GetSettings().MemberHash));
        }

        [Fact]
        public void VersionCheckShowsUpdateAndStopsOnlyWhenMandatory()
        {
            // The data file's version must contain "24.0|24.1" exactly, or Replace changes
            // nothing. The server re-reads the file at each request, so each change takes effect
            // at once. With 24.1|24.2 the update notice shows and the capture still completes;
            // with 24.2|24.3 the notice says required, nothing is stored and the form stays open.
            // The finally puts the original file back for later tests.
            var data = File.ReadAllText(fx.DataFile);
            try
            {
                File.WriteAllText(fx.DataFile, data.Replace("\"24.0|24.1\"", "\"24.1|24.2\""));
                Open();
                SignIn("acme", "jsmith", "Summer2024");
                Capture();
                BrowserPage("view_SO_Activity_From_Outlook_Addin.rails");
                Assert.Contains("An update is available", fx.Ui(() => fx.OpenForm<FormUpdateAvailable>().Controls.Find("lblMessage", true).Single().Text));
                CloseAll();

                File.WriteAllText(fx.DataFile, data.Replace("\"24.0|24.1\"", "\"24.2|24.3\""));
                var before = fx.Records().Count;
                Open();
                SignIn("acme", "jsmith", "Summer2024");
                Capture();
                var update = fx.WaitForForm("FormUpdateAvailable");
                Assert.Contains("required", fx.Ui(() => update.Controls.Find("lblMessage", true).Single().Text));
                fx.Settle();
                Assert.Equal(before, fx.Records().Count);
                Assert.False(Closed);
            }
            finally
            {
                File.WriteAllText(fx.DataFile, data);
            }
        }

        [Fact]
        public void SiteWithoutSchemeFollowsTheCompanySslSetting()
        {
            Open();
            SignIn("securecorp", "tlsuser", "Secure2024", site: "localhost");
            Assert.Equal("https://localhost", TextOf("txtPsaSiteUrl"));
            Type("cboContact", "carol@client-three.example");
            Capture();
            BrowserPage("view_SO_Activity_From_Outlook_Addin.rails");
            var record = fx.Records().Last();
            Assert.Equal(("securecorp", 601), ((string)record["Company"], (int)record["CompanyRecId"]));
            CloseAll();

            Open();
            SignIn("acme", "jsmith", "Summer2024", site: "localhost/");
            Assert.Equal("http://localhost", TextOf("txtPsaSiteUrl"));
        }

        [Fact]
        public void CancelClosesAndEnterInABoxCaptures()
        {
            Open();
            Click(form, "btnCancel");
            fx.WaitFor(() => Closed);

            Open();
            SignIn("acme", "jsmith", "Summer2024");
            var before = fx.Records().Count;
            // OnKeyPress is protected, so reflection raises Enter ('\r') on the password box as a
            // key press would, and this starts a capture without the button.
            fx.Post(() => typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<TextBox>("txtPassword"), new object[] { new KeyPressEventArgs('\r') }));
            BrowserPage("view_SO_Activity_From_Outlook_Addin.rails");
            Assert.Equal(before + 1, fx.Records().Count);
        }

        [Fact]
        public void MissingInputIsReportedAndNothingIsSent()
        {
            var before = fx.Records().Count;
            Open();
            Capture();
            // With nothing typed, the site, company and member messages come in one message.
            var message = fx.TakeMessage();
            Assert.Contains("You must enter a valid site.", message);
            Assert.Contains("You must enter your company's login ID.", message);
            Assert.Contains("You need to enter your login member ID.", message);

            SignIn("acme", "jsmith");
            Capture();
            Assert.Equal("You need to enter your login password.", fx.TakeMessage().Trim());

            SignIn("acme", "aanvil", "Anvil2024");
            Capture();
            Assert.Equal("You need to enter your AuthAnvil Pin and Token.", fx.TakeMessage().Trim());

            SignIn("acme", "ggoogle", "Google2024");
            Capture();
            Assert.Equal("You need to enter your Google Authenticator code.", fx.TakeMessage().Trim());

            SignIn("acme", "emailer", "Email2024");
            Capture();
            Assert.Equal("You need to enter your Email Authenticator code.", fx.TakeMessage().Trim());
            // No attempt stored a record or closed the form.
            Assert.Equal(before, fx.Records().Count);
            Assert.False(Closed);
        }

        [Fact]
        public void WrongPasswordOrCodeShowsTheGenericErrorAndStoresNothing()
        {
            var before = fx.Records().Count;
            Open();
            SignIn("acme", "jsmith", "wrong");
            Capture();
            Assert.StartsWith(Generic, fx.TakeMessage());

            SignIn("acme", "ggoogle", "Google2024");
            // Picks a code other than the current one: 000000, or 111111 if 000000 happens to be
            // current.
            Type("txtGoogleAuthenticatorCode", "000000" == Totp("KRSXG5CTMVRXEZLU") ? "111111" : "000000");
            Capture();
            Assert.StartsWith(Generic, fx.TakeMessage());
            Assert.Equal(before, fx.Records().Count);
            Assert.False(Closed);
        }

        [Fact]
        public void SavedHashIsDroppedWhenRejectedOrWhenTheMemberChanges()
        {
            // The server never issued this hash, so the form keeps the password box enabled and a
            // capture asks for the password.
            Open(Saved("jsmith", "not-a-hash-the-server-issued"));
            Assert.True(fx.Ui(() => Get<TextBox>("txtPassword").Enabled));
            Capture();
            Assert.Equal("You need to enter your login password.", fx.TakeMessage().Trim());
            fx.Ui(() => form.Close());

            Open(Saved("jsmith", IssuedHash("jsmith", "Summer2024")));
            Assert.False(fx.Ui(() => Get<TextBox>("txtPassword").Enabled));
            // Changing the member drops the saved hash; typing jsmith back does not bring it back,
            // so the password is needed again.
            SignIn("acme", "JSmith2");
            Assert.True(fx.Ui(() => Get<TextBox>("txtPassword").Enabled));
            SignIn("acme", "jsmith");
            Capture();
            Assert.Equal("You need to enter your login password.", fx.TakeMessage().Trim());
        }
    }
}
