/*
 * Runs a dialog that sends the current mail item to a remote site as a sales activity or a service
 * ticket, once the member is signed in by password, single sign-on or a second factor. Leaving the
 * site, company or user box rechecks whether SSO applies and which second factor the member uses,
 * and shows the matching input panel. A capture runs validation, an SSO check, URL and codebase
 * resolution, a version gate and an optional contact-to-company lookup, then gets a member hash
 * and posts through the webService proxy. On success a browser form logs in with the form's fields
 * and redirects to the new record. SetMailItem must be called before the form loads, and Load must
 * run before any SSO or browser form opens, since Load captures the UI scheduler.
 */
using System;
using System.Text;
using System.Web;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;
using OutlookCommon.Activity_Capture_IO;
using System.Threading.Tasks;
using System.Threading;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using RestSharp;
using System.Collections.Specialized;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;

namespace OutlookCommon {
    public partial class ActivityCaptureForm : Form {
        /// <summary>
        /// Loaded in Load and written back by saveApplicationSettings; it also holds the member
        /// hash that every authentication check reads and SetMemberHash overwrites.
        /// </summary>
        private AppSettings applicationSettings;
        private ActivityCaptureMailItem mailItem;
        /// <summary>
        /// Compared with the server's version strings in VersionTooOldAsync, so it must stay in a
        /// form that System.Version can parse.
        /// </summary>
        private const string VERSION = "24.1";
        /// <summary>
        /// Base site URL from the last SetUrlAsync call; getParamWithHash and the capture path
        /// rebuild it from the text box rather than reading this field.
        /// </summary>
        private string url;
        /// <summary>
        /// The trimmed site, company and user values seen when each box last lost focus; the Leave
        /// handlers compare against them so the hash is cleared and the rechecks run only on a real
        /// change.
        /// </summary>
        private string site;
        private string company;
        private string user;
        /// <summary>
        /// UI-thread scheduler captured in Load; the SSO and browser forms are started on it so
        /// that they are created on the thread that owns this form.
        /// </summary>
        private TaskScheduler scheduler;
        /// <summary>
        /// Holds the token of the SSO check in flight; starting a new check cancels the old one, so
        /// an earlier, slower lookup cannot overwrite the result of a newer one.
        /// </summary>
        private CancellationTokenSource _ssoCheckTokenSource;
        /// <summary>
        /// The second-factor mode last set from the server's answer; GetMFACode and the send-code
        /// button read it to choose which input counts.
        /// </summary>
        private TwoFactorAuthenticationType twoFactorAuthenticationType;
        /// <summary>
        /// Static, so it is shared by every instance of the form for the life of the process; the
        /// key joins base URL, company and member, and a null value records that no SSO redirect
        /// applies.
        /// </summary>
        private static Dictionary<string, string> ssoSignInUrls = new Dictionary<string, string>();
        /// <summary>
        /// Also static and process-wide, keyed by host name and company; only successful
        /// company-info responses are stored, so a failed lookup is retried next time.
        /// </summary>
        private static Dictionary<string, JObject> companyInfosCache = new Dictionary<string, JObject>();

        /// <summary>
        /// Each member except NONE has its own input panel in the layout, and
        /// updateTwoFactorAuthenticationControlVisibility shows only the panel of the current
        /// member.
        /// </summary>
        private enum TwoFactorAuthenticationType
        {
            NONE,
            AUTH_ANVIL,
            GOOGLE_AUTHENTICATOR,
            EMAIL
        }

        /// <summary>
        /// Lets SetTwoFactorAuthenticationTypeControls post the panel update through BeginInvoke,
        /// since it can be reached from web service completion callbacks.
        /// </summary>
        private delegate void UpdateTwoFactorAuthenticationControlVisibility(TwoFactorAuthenticationType twoFactorAuthenticationType);

        public ActivityCaptureForm() {
            // ServicePointManager is process-wide, so this limits every later request in the
            // process, including the proxy and login probe calls here, to TLS 1.2 or 1.3.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls13 | SecurityProtocolType.Tls12;
            InitializeComponent();
            // Handlers are attached here rather than in the designer; Dispose detaches the same
            // set, so a handler added here needs a matching removal there.
            btnCancel.Click += handleCancelClicked;
            btnCaptureToCW.Click += handleCaptureToCwClickedAsync;
            btnSendMFAEmail.Click += handleSendMFAEmailClickedAsync;
            // Shown as the full year form, matching the "v20" prefix that VersionTooOldAsync adds
            // when naming versions in the update form.
            lblVersion.Text = "v2024.1";
            // Enter in any of these boxes starts a capture through handleEnterPressed.
            cboContact.KeyPress += handleEnterPressed;
            txtCompanyID.KeyPress += handleEnterPressed;
            txtCompanyID.Leave += handleCompanyIDLeaveAsync;
            txtPassword.KeyPress += handleEnterPressed;
            txtPsaSiteUrl.KeyPress += handleEnterPressed;
            txtPsaSiteUrl.Leave += handlePsaSiteLeaveAsync;
            txtUsername.KeyPress += handleEnterPressed;
            txtUsername.Leave += handleUsernameLeaveAsync;
            // Any edit to the password drops the stored hash, so the next capture signs in with
            // the typed password instead.
            txtPassword.TextChanged += handlePasswordTextChanged;
            txtPin.KeyPress += handleEnterPressed;
            txtToken.KeyPress += handleEnterPressed;
            txtGoogleAuthenticatorCode.KeyPress += handleEnterPressed;
            txtEmailAuthenticatorCode.KeyPress += handleEnterPressed;
        }

        /// <summary>
        /// Fills the boxes from saved settings and the mail item, then decides how the password box
        /// and the second-factor panels start out.
        /// </summary>
        private async void ActivityCaptureForm_LoadAsync(System.Object sender, System.EventArgs e) {
            // Must come first: the SSO form and the browser form are later scheduled on this
            // scheduler.
            scheduler = TaskScheduler.FromCurrentSynchronizationContext();
            if (mailItem == null) {
                // Throwing here means SetMailItem was not called before the form was shown; every
                // later step reads the mail item.
                throw new Exception("Mail Item is not set in Outlook Add-in Form.");
            }

            this.applicationSettings = AppSettings.GetSettings();

            var psaSite = Utils.TrimString(this.applicationSettings.PsaSiteUrl);
            var companyName = Utils.TrimString(this.applicationSettings.CompanyName);
            var userName = Utils.TrimString(this.applicationSettings.MemberID);

            txtPsaSiteUrl.Text = psaSite;
            txtCompanyID.Text = companyName;
            txtUsername.Text = userName;
            txtSubject.Text = mailItem.Subject;
            // With no saved site the password box starts empty, whatever the designer or earlier
            // state held.
            if (string.IsNullOrEmpty(psaSite))
            {
                txtPassword.Text = string.Empty;
            }

            // Seeds the last-seen values so that leaving a box unchanged does not count as an
            // edit.
            site = psaSite;
            company = companyName;
            user = userName;

            this.setActivityType(this.applicationSettings.ActivityType);
            lblCurrentMAPIName.Text = Utils.TrimString(this.mailItem.CurrentUserMAPIName);
            loadContactComboBox(mailItem);

            this.SetCookies();
            // Stays false when no URL can be built, so the stored-hash check still runs; a null
            // result means the SSO check was cancelled and skips that check.
            bool? ssoEnabled = false;
            if (await SetUrlAsync())
            {
                ssoEnabled = await CheckSSOAsync();
            } else
            {
                lblPassword.Enabled = true;
            }
            
            if (ssoEnabled == false)
            {
                // With no SSO, a stored hash that the server still accepts disables the password
                // box, since no password is then needed.
                await DisablePasswordIfAlreadyAuthenticated(txtCompanyID.Text, txtUsername.Text, applicationSettings.MemberHash);
            }

            // Runs last so the second-factor panel reflects the site, company and user just filled
            // in.
            await CheckIfMemberUsingAuthAnvilAsync();
        }

        /// <summary>
        /// Only a changed site clears the hash and reruns the second-factor and SSO checks; the
        /// last-seen value is updated afterwards in either case.
        /// </summary>
        private async void handlePsaSiteLeaveAsync(System.Object sender, System.EventArgs e) {
            if (site != Utils.TrimString(txtPsaSiteUrl.Text))
            {
                SetMemberHash(null);
                await CheckIfMemberUsingAuthAnvilAsync();
                await CheckSSOAsync();
            }
            site = Utils.TrimString(txtPsaSiteUrl.Text);
        }

        private async void handleCompanyIDLeaveAsync(System.Object sender, System.EventArgs e) {
            if (company != Utils.TrimString(txtCompanyID.Text))
            {
                // The codebase cache is keyed by company, so a new company must not reuse entries
                // resolved under the old one.
                codeBases.Clear();
                SetMemberHash(null);
                await CheckIfMemberUsingAuthAnvilAsync();
                await CheckSSOAsync();
            }
            company = Utils.TrimString(txtCompanyID.Text);
        }

        private async void handleUsernameLeaveAsync(System.Object sender, System.EventArgs e) {
            if (user != Utils.TrimString(txtUsername.Text))
            {
                SetMemberHash(null);
                await CheckIfMemberUsingAuthAnvilAsync();
                await CheckSSOAsync();
            }
            user = Utils.TrimString(txtUsername.Text);
        }

        /// <summary>
        /// The hash belongs to the credentials that produced it; SetMemberHash also re-enables the
        /// password box.
        /// </summary>
        private void handlePasswordTextChanged(System.Object sender, System.EventArgs e)
        {
            SetMemberHash(null);
        }

        /// <summary>
        /// Asks the server which second factor the member uses; until site, company and user are
        /// all filled, every second-factor panel is hidden.
        /// </summary>
        private async Task CheckIfMemberUsingAuthAnvilAsync() {
            if (
                string.IsNullOrEmpty(txtPsaSiteUrl.Text) ||
                string.IsNullOrEmpty(this.txtCompanyID.Text) ||
                string.IsNullOrEmpty(this.txtUsername.Text)
            )
            {
                SetTwoFactorAuthenticationTypeControls(TwoFactorAuthenticationType.NONE);
                return;
            }

            // Points the proxy at the asmx endpoint under the company's codebase before calling
            // it.
            await SetUrlAsync();

            var param = getParametersFromForm();

            SetCookies();

            await GetMemberAuthServiceFromAsmxServiceAsync(param);
        }

        /// <summary>
        /// Wraps the proxy's event-based call in a task: the completion source goes in as user
        /// state and the callback finishes it. Any failure is swallowed here, and the handler is
        /// detached in finally so repeated calls do not pile up subscriptions.
        /// </summary>
        private async Task GetMemberAuthServiceFromAsmxServiceAsync(ActivityCaptureParameters captureParameters)
        {
            var tcs = new TaskCompletionSource<ActivityCaptureAuthenticationServiceDetails>();

            try
            {
                this.webService.GetMemberAuthServiceCompleted += GetMemberAuthCallbackAsync;
                this.webService.GetMemberAuthServiceAsync(captureParameters, tcs);

                await tcs.Task;
            }
            catch (Exception)
            {
            }
            finally
            {
                this.webService.GetMemberAuthServiceCompleted -= GetMemberAuthCallbackAsync;
            }
        }

        /// <summary>
        /// Turns the server's answer into a second-factor mode; a failed call falls back to NONE,
        /// and the task is still completed so the awaiting caller resumes.
        /// </summary>
        private async void GetMemberAuthCallbackAsync(object sender, GetMemberAuthServiceCompletedEventArgs e)
        {
            // The user state is the completion source passed in by
            // GetMemberAuthServiceFromAsmxServiceAsync; TrySet calls keep a second run of this
            // handler from throwing.
            TaskCompletionSource<ActivityCaptureAuthenticationServiceDetails> tcs = (TaskCompletionSource <ActivityCaptureAuthenticationServiceDetails>)e.UserState;

            if (e.Cancelled)
            {
                tcs.TrySetCanceled();
            }
            else if (e.Error != null)
            {
                SetTwoFactorAuthenticationType(TwoFactorAuthenticationType.NONE);
                tcs.TrySetException(e.Error);
            } else
            {
                // When the stored hash is still accepted no new second factor is asked for; the
                // current mode's controls are reapplied unchanged.
                if (await IsAuthenticatedAsync(txtCompanyID.Text, txtUsername.Text, applicationSettings.MemberHash))
                {
                    SetTwoFactorAuthenticationTypeControls(twoFactorAuthenticationType);
                    tcs.TrySetResult(e.Result);
                    return;
                }

                // Matched by exact name from the server, for example "Email MFA" selects EMAIL;
                // any other name, including a differently cased one, gives NONE.
                switch (e.Result.Name)
                {
                    case "AuthAnvil":
                        SetTwoFactorAuthenticationType(TwoFactorAuthenticationType.AUTH_ANVIL);
                        break;
                    case "Google Authenticator":
                        SetTwoFactorAuthenticationType(TwoFactorAuthenticationType.GOOGLE_AUTHENTICATOR);
                        break;
                    case "Email MFA":
                        SetTwoFactorAuthenticationType(TwoFactorAuthenticationType.EMAIL);
                        break;
                    default:
                        SetTwoFactorAuthenticationType(TwoFactorAuthenticationType.NONE);
                        break;
                }
                tcs.TrySetResult(e.Result);
            }
        }

        /// <summary>
        /// With SSO the password box is disabled and every second-factor panel hidden, because
        /// sign-in then happens in the SSO form.
        /// </summary>
        private void SetSsoControls(bool isSSO)
        {
            if (isSSO)
            {
                txtPassword.Enabled = false;
                SetTwoFactorAuthenticationType(TwoFactorAuthenticationType.NONE);
                return;
            }
            txtPassword.Enabled = true;
        }

        /// <summary>
        /// Stores the mode for GetMFACode and the send-code button, then updates the panels and
        /// clears the other inputs.
        /// </summary>
        private void SetTwoFactorAuthenticationType(TwoFactorAuthenticationType type)
        {
            twoFactorAuthenticationType = type;
            SetTwoFactorAuthenticationTypeControls(twoFactorAuthenticationType);
        }

        /// <summary>
        /// Called with a stored mode when an authenticated member needs no change; the stored field
        /// is left alone in that case.
        /// </summary>
        private void SetTwoFactorAuthenticationTypeControls(TwoFactorAuthenticationType twoFactorAuthenticationType)
        {
            // BeginInvoke posts the visibility change to the UI thread and returns at once, so the
            // panels may change after this method has returned.
            BeginInvoke(new UpdateTwoFactorAuthenticationControlVisibility(updateTwoFactorAuthenticationControlVisibility), new object[] { twoFactorAuthenticationType });

            // Clearing inactive inputs means switching modes never leaves an old code behind; for
            // example switching from EMAIL to NONE empties the security code box.
            if (twoFactorAuthenticationType != TwoFactorAuthenticationType.AUTH_ANVIL)
            {
                txtPin.Text = string.Empty;
                txtToken.Text = string.Empty;
            }

            if (twoFactorAuthenticationType != TwoFactorAuthenticationType.GOOGLE_AUTHENTICATOR)
            {
                txtGoogleAuthenticatorCode.Text = string.Empty;
            }

            if (twoFactorAuthenticationType != TwoFactorAuthenticationType.EMAIL)
            {
                txtEmailAuthenticatorCode.Text = string.Empty;
            }
        }

        /// <summary>
        /// Each panel is set only when its visibility differs from the wanted state; as the mode
        /// holds one value, at most one of the three panels, which share one layout cell, ends up
        /// visible.
        /// </summary>
        private void updateTwoFactorAuthenticationControlVisibility(TwoFactorAuthenticationType twoFactorAuthenticationType)
        {
            bool authAnvil = twoFactorAuthenticationType == TwoFactorAuthenticationType.AUTH_ANVIL;
            // The non-short-circuit OR of the two cases is true exactly when Visible differs from
            // authAnvil.
            if ((!tlpAuthAnvilPanel.Visible && authAnvil) | (tlpAuthAnvilPanel.Visible && !authAnvil))
            {
                tlpAuthAnvilPanel.Visible = authAnvil;
            }

            bool googleAuthenticator = twoFactorAuthenticationType == TwoFactorAuthenticationType.GOOGLE_AUTHENTICATOR;
            if ((!tlpGoogleAuthenticatorPanel.Visible && googleAuthenticator) | (tlpGoogleAuthenticatorPanel.Visible && !googleAuthenticator))
            {
                tlpGoogleAuthenticatorPanel.Visible = googleAuthenticator;
            }

            bool emailAuthenticator = twoFactorAuthenticationType == TwoFactorAuthenticationType.EMAIL;
            if ((!tlpEmailAuthenticatorPanel.Visible && emailAuthenticator) | (tlpEmailAuthenticatorPanel.Visible && !emailAuthenticator))
            {
                tlpEmailAuthenticatorPanel.Visible = emailAuthenticator;
            }
        }

        /// <summary>
        /// Enter acts like the capture button, so all of its validation runs again on each press.
        /// </summary>
        private void handleEnterPressed(System.Object sender, KeyPressEventArgs e) {
            if (e.KeyChar == ((char)Keys.Enter)) {
                this.handleCaptureToCwClickedAsync(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Must be called before the form is shown, since Load throws when no mail item is set.
        /// </summary>
        public void SetMailItem(ActivityCaptureMailItem item) {
            this.mailItem = item;
        }

        /// <summary>
        /// Focus goes to the contact box each time the form is activated, not only the first time.
        /// </summary>
        protected override void OnActivated(System.EventArgs e) {
            base.OnActivated(e);
            this.cboContact.Focus();
        }

        /// <summary>
        /// The steps run in a fixed order: basic fields, cookies, SSO check, password and
        /// second-factor fields, service URL, version gate, then the contact lookup and capture.
        /// Each failing step shows its own message or returns quietly, and later steps never run.
        /// </summary>
        private async void handleCaptureToCwClickedAsync(System.Object sender, System.EventArgs e) {
            if (!this.validateInput())
            {
                return;
            }

            SetCookies();
            var ssoEnabled = await CheckSSOAsync();
            // A null result means this SSO check was cancelled by a newer one, so the click is
            // dropped.
            if (!ssoEnabled.HasValue || !validateConditionalInput(ssoEnabled.Value)) {
                return;
            }

            try
            {
                if (!await SetUrlAsync())
                {
                    return;
                }

                if (await VersionTooOldAsync())
                {
                    return;
                }

                // Trimmed twice, so surrounding spaces are removed even if TrimString leaves them.
                var contact = Utils.TrimString(this.cboContact.Text).Trim();
                if (contact != "") {
                    var captureParams = this.getParametersFromForm();
                    await getParamWithHash(captureParams, async result =>
                    {
                        // A failed lookup returns null, and is handled like no match: the capture
                        // goes ahead without a company.
                        MyReturnType[] possibleCompanies = await GetContactCompaniesFromAsmxServiceAsync(contact, result.Company, result.Member, result.MemberHash);

                        if (possibleCompanies == null || possibleCompanies.Length == 0)
                        {
                            await CaptureNowAsync(new CaptureArgs());
                        }
                        else if (possibleCompanies.Length == 1)
                        {
                            // A single match is used without asking; its company and contact ids
                            // go into the capture parameters.
                            await CaptureNowAsync(new CaptureArgs(possibleCompanies[0]));
                        }
                        else
                        {
                            // When several companies match, the member must still be signed in
                            // before the chooser opens, which then sends the only capture. A
                            // rejected sign-in shows the error and the chooser is not opened.
                            if (!await IsAuthenticatedAsync(result.Company, result.Member, result.MemberHash))
                            {
                                // Invoke runs the message on the UI thread, since this lambda may
                                // run after an SSO dialog callback.
                                Invoke(new Action(() => showGenericErrorMessage()));
                                return;
                            }
                            Invoke(new Action(() => showSelectCompanyForm(contact, possibleCompanies)));
                        }
                    });
                    return;
                }

                await CaptureNowAsync(new CaptureArgs());
            }
            catch (Exception) {
                this.showGenericErrorMessage();
            }
        }

        /// <summary>
        /// Asks the server to email a security code; it applies only in EMAIL mode, and
        /// validateConditionalInput is told not to require the code that is still being sent.
        /// </summary>
        private async void handleSendMFAEmailClickedAsync(System.Object sender, System.EventArgs e)
        {
            if (twoFactorAuthenticationType != TwoFactorAuthenticationType.EMAIL || !validateInput() || !validateConditionalInput(false, true))
            {
                return;
            }

            // The button is disabled while the request is in flight, and finally restores it on
            // every path, including the silent return on an exception.
            btnSendMFAEmail.Enabled = false;
            btnSendMFAEmail.Text = "Sending...";
            try
            {
                var psaSite = getBaseBaseUrl();
                var codeBase = await GetCodeBaseAsync();
                var companyId = Utils.TrimString(txtCompanyID.Text);
                var response = await SendMFAEmailAsync(psaSite, codeBase, companyId);
                var data = response?["Data"];
                // Counts as sent only when the JSON holds Data.Success set to true; a null
                // response from a failed request shows the generic error.
                if (data != null && data["Success"] != null && data["Success"].Value<bool>())
                {
                    MessageBox.Show(this, "Code sent.", "VelriRen Manage Outlook Add-in");
                } else
                {
                    showGenericErrorMessage();
                }
            }
            catch (Exception)
            {
                return;
            } finally
            {
                btnSendMFAEmail.Enabled = true;
                btnSendMFAEmail.Text = "Send Code";
            }
        }

        /// <summary>
        /// Same task wrapper as the other proxy calls: handler attached, call started with the
        /// completion source as user state, handler detached in finally. Any failure gives 0, which
        /// PerformActivityCaptureAsync treats as a failed capture.
        /// </summary>
        private async Task<int> CaptureFromAsmxServiceAsync(OutlookCommon.Activity_Capture_IO.ActivityCaptureParameters captureParameters)
        {
            var tcs = new TaskCompletionSource<int>();

            try
            {
                this.webService.CaptureCompleted += CaptureCallback;
                this.webService.CaptureAsync(captureParameters, tcs);
                return await tcs.Task;
            }
            catch (Exception)
            {
            }
            finally
            {
                this.webService.CaptureCompleted -= CaptureCallback;
            }
            return 0;
        }

        /// <summary>
        /// Completes the task from the proxy's completion event, passing cancellation and errors
        /// through; TrySet calls make a duplicate event harmless.
        /// </summary>
        private void CaptureCallback(object sender, CaptureCompletedEventArgs e)
        {
            TaskCompletionSource<int> tcs = (TaskCompletionSource<int>)e.UserState;
            if (e.Cancelled)
            {
                tcs.TrySetCanceled();
            }
            else if (e.Error != null)
            {
                tcs.TrySetException(e.Error);
            }
            else
            {
                tcs.TrySetResult(e.Result);
            }
        }

        /// <summary>
        /// Returns the companies that the server links to the contact, or null if the call fails.
        /// </summary>
        private async Task<MyReturnType[]> GetContactCompaniesFromAsmxServiceAsync(string contact, string company, string member, string memberHash)
        {
            var tcs = new TaskCompletionSource<MyReturnType[]>();

            try
            {
                this.webService.GetContactCompaniesCompleted += GetContactCompaniesCallback;
                this.webService.GetContactCompaniesAsync(contact, company, member, memberHash, tcs);
                return await tcs.Task;
            }
            catch (Exception)
            {
            }
            finally
            {
                this.webService.GetContactCompaniesCompleted -= GetContactCompaniesCallback;
            }
            return null;
        }

        private void GetContactCompaniesCallback(object sender, GetContactCompaniesCompletedEventArgs e)
        {
            TaskCompletionSource<MyReturnType[]> tcs = (TaskCompletionSource<MyReturnType[]>)e.UserState;
            if (e.Cancelled)
            {
                tcs.TrySetCanceled();
            }
            else if (e.Error != null)
            {
                tcs.TrySetException(e.Error);
            }
            else
            {
                tcs.TrySetResult(e.Result);
            }
        }

        /// <summary>
        /// The chooser is modal and disposed once it closes; it raises OnCaptureNow with a
        /// CaptureArgs for the chosen company, which handleCaptureNowAsync casts back.
        /// </summary>
        private void showSelectCompanyForm(string contact, MyReturnType[] possibleCompanies)
        {
            using (var selectCompanyForm = new SelectCompanyForm(contact, possibleCompanies))
            {
                selectCompanyForm.OnCaptureNow += handleCaptureNowAsync;
                selectCompanyForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Puts the company name and a fixed MemberContext cookie into the proxy's cookie container
        /// for the site's base URL; with no site entered nothing happens.
        /// </summary>
        private void SetCookies()
        {
            if (webService == null || string.IsNullOrEmpty(txtPsaSiteUrl.Text)) return;

            if (webService.CookieContainer == null)
            {
                webService.CookieContainer = new CookieContainer();
            }
            // getBaseBaseUrl may probe the site over the network when no scheme was typed.
            var uriBuilder = new UriBuilder(getBaseBaseUrl());
            var cookies = webService.CookieContainer.GetCookies(uriBuilder.Uri);
            if (cookies["companyName"] == null)
            {
                // Uses the company field, which holds the last value seen on leaving the box, not
                // the text box itself.
                var cookieCompName = new System.Net.Cookie("companyName", company, "/");
                webService.CookieContainer.Add(uriBuilder.Uri, cookieCompName);
            }
            else
            {
                // Existing cookies are updated in place, so repeated calls keep one cookie of each
                // name.
                cookies["companyName"].Value = company;
            }

            if (cookies["MemberContext"] == null)
            {
                var memberContext = new System.Net.Cookie("MemberContext", "outlook_add_in", "/");
                webService.CookieContainer.Add(uriBuilder.Uri, memberContext);
            }
            else
            {
                cookies["MemberContext"].Value = "outlook_add_in";
            }
        }

        /// <summary>
        /// Returns true when the capture must stop: a mandatory update, or any failure in reading
        /// or parsing the server's version.
        /// </summary>
        private async Task<bool> VersionTooOldAsync()
        {
            try
            {
                // The server answers "minimum|current"; for example with "23.2|24.3" the app's
                // 24.1 falls between them and gets the optional prompt. A null answer or one
                // without a bar throws, and the catch shows the generic error and stops the
                // capture.
                var tmpArray = (await GetVersionFromAsmxServiceAsync()).Split(new char[] { '|' });
                var currentVersion = tmpArray[1];
                var appVersion = new Version(VERSION);
                var clientMinVersion = new Version(tmpArray[0]);
                var serverCurrentVersion = new Version(currentVersion);

                // Versions compare by component, so "24.1" >= "24.0" is true and "24.1" < "24.10"
                // is also true. Being at or above the server's current version needs no prompt.
                // From the client minimum up to current, an optional update is offered and capture
                // goes on. Below the client minimum, a mandatory update is shown and true stops the
                // capture.
                if (appVersion >= serverCurrentVersion) return false;
                if (appVersion >= clientMinVersion)
                {
                    // The "v20" prefix turns "24.1" into "v2024.1", the form shown on the version
                    // label.
                    var updateForm = new FormUpdateAvailable("v20" + VERSION, "v20" + currentVersion, false);
                    updateForm.Show();
                    return false;
                }
                // The true flag marks this update form as mandatory; falling through to the final
                // return stops the capture.
                var updateForm2 = new FormUpdateAvailable("v20" + VERSION, "v20" + currentVersion, true);
                updateForm2.Show();
            }
            catch (Exception)
            {
                this.showGenericErrorMessage();
            }
            return true;
        }

        /// <summary>
        /// Refreshes the cookies first, then fetches the version string through the proxy; any
        /// failure gives null.
        /// </summary>
        private async Task<string> GetVersionFromAsmxServiceAsync()
        {
            try
            {
                SetCookies();
                var tcs = new TaskCompletionSource<String>();
                this.webService.GetVersionCompleted += GetVersionCallback;
                this.webService.GetVersionAsync(tcs);
                return await tcs.Task;
            }
            catch (Exception)
            {
            }
            finally
            {
                this.webService.GetVersionCompleted -= GetVersionCallback;
            }
            return null;
        }

        /// <summary>
        /// Completes the version task from the proxy's event, with the same cancel and error
        /// handling as the other callbacks.
        /// </summary>
        private void GetVersionCallback(object sender, GetVersionCompletedEventArgs e)
        {
            TaskCompletionSource<string> tcs = (TaskCompletionSource<string>)e.UserState;
            if (e.Cancelled)
            {
                tcs.TrySetCanceled();
            }
            else if (e.Error != null)
            {
                tcs.TrySetException(e.Error);
            }
            else
            {
                tcs.TrySetResult(e.Result);
            }
        }

        /// <summary>
        /// Returns false only when no site is entered; otherwise the proxy's URL becomes the asmx
        /// endpoint under the company's codebase path on that site.
        /// </summary>
        private async Task<bool> SetUrlAsync() {
            this.url = this.getBaseBaseUrl();
            if (String.IsNullOrEmpty(this.url))
            {
                return false;
            }

            // Comes from the per-company cache or a company-info request, with a fixed fallback
            // name when the lookup fails.
            string codeBase = await GetCodeBaseAsync();

            var uriBuilder = new UriBuilder(this.url)
            {
                Path = Path.Combine(codeBase, "services/system_io/activitycapture_io.asmx")
            };

            this.webService.Url = uriBuilder.Uri.ToString();
            return true;
        }

        /// <summary>
        /// Returns the site with a scheme and without trailing slashes, and writes that back into
        /// the text box, so later reads see the normalized value.
        /// </summary>
        private string getBaseBaseUrl() {
            var psaSite = Utils.TrimString(this.txtPsaSiteUrl.Text);
            var company = Utils.TrimString(this.txtCompanyID.Text);

            if (String.IsNullOrEmpty(psaSite))
            {
                return "";
            }

            // A site typed without http or https is probed once for SSL support; if the probe
            // throws, the site is left as typed and later calls fail on it.
            if (!protocolSpecifiedOnSite(psaSite))
            {
                try
                {
                    psaSite = this.siteIsUsingSsl(psaSite, company) ? "https://" + psaSite : "http://" + psaSite;
                }
                catch (Exception)
                {
                    //do nothing - let it leave it as is and fail later.
                }
            }
            // A site ending in one or more slashes loses them all, so joining with "/" later never
            // yields a double slash.
            psaSite = psaSite.TrimEnd(new char[] { '/' });
            this.txtPsaSiteUrl.Text = psaSite;

            return psaSite;
        }

        /// <summary>
        /// Handler for the company chooser; it captures against the chosen company and contact,
        /// then saves the settings and closes this form when the capture works.
        /// </summary>
        private async void handleCaptureNowAsync(object sender, EventArgs e)
        {
            MyReturnType companyAndContact;
            try
            {
                companyAndContact = ((CaptureArgs)e).CompanyAndContact;
                var param = getParametersFromForm(companyAndContact);
                await getParamWithHash(param, async result =>
                {
                    if (await PerformActivityCaptureAsync(companyAndContact, result))
                    {
                        this.saveApplicationSettings();
                        this.Close();
                    }
                });
            }
            catch (Exception)
            {
                this.showGenericErrorMessage();
            }
        }

        /// <summary>
        /// Same flow as handleCaptureNowAsync, but awaited from the capture button; an empty
        /// CaptureArgs leaves the company and contact ids at 0.
        /// </summary>
        private async Task CaptureNowAsync(CaptureArgs e)
        {
            MyReturnType companyAndContact;
            try
            {
                companyAndContact = e.CompanyAndContact;
                var param = getParametersFromForm(companyAndContact);
                await getParamWithHash(param, async result =>
                {
                    if (await PerformActivityCaptureAsync(companyAndContact, result))
                    {
                        this.saveApplicationSettings();
                        this.Close();
                    }
                });
            }
            catch (Exception)
            {
                this.showGenericErrorMessage();
            }
        }

        /// <summary>
        /// Only the fields needed to refill the form next time are written; the password is never
        /// saved here.
        /// </summary>
        private void saveApplicationSettings()
        {
            this.applicationSettings.ActivityType = this.getActivityType();
            this.applicationSettings.CompanyName = this.txtCompanyID.Text.Trim();
            this.applicationSettings.MemberID = this.txtUsername.Text.Trim();
            this.applicationSettings.PsaSiteUrl = this.txtPsaSiteUrl.Text.Trim();
            this.applicationSettings.Save();
        }

        private ActivityCaptureParameters getParametersFromForm()
        {
            return getParametersFromForm(null);
        }

        /// <summary>
        /// Reads every field from the form and the mail item; with no chosen company both record
        /// ids are 0.
        /// </summary>
        private ActivityCaptureParameters getParametersFromForm(MyReturnType companyAndContact) {
            var activityType = this.getActivityType() == ActivityTypes.SalesActivity ? "sales" : "service";
            var server = Utils.TrimString(this.txtPsaSiteUrl.Text);
            var company = Utils.TrimString(this.txtCompanyID.Text);
            var member = Utils.TrimString(this.txtUsername.Text);
            var password = Utils.TrimString(this.txtPassword.Text);
            var sender = Utils.TrimString(this.cboContact.Text);
            // The first To recipient is the receiver; a mail with no To recipients sends an empty
            // string.
            var receiver = this.mailItem.To.Count > 0 ? Utils.TrimString(this.mailItem.To[0]) : string.Empty;
            var subject = Utils.TrimString(this.txtSubject.Text);
            var body = Utils.TrimString(this.mailItem.Body);

            // Truncate sender and receiver
            sender = sender.Length > 150 ? sender.Substring(0, 150) : sender;
            // Both are cut to their first 150 characters; a 200-character address keeps characters
            // 0 to 149 only.
            receiver = receiver.Length > 150 ? receiver.Substring(0, 150) : receiver;

            return new ActivityCaptureParameters
            {
                Body = body,
                Company = company,
                CompanyRecId = companyAndContact == null ? 0 : companyAndContact.CompanyRecId,
                Member = member,
                Password = password,
                MemberHash = applicationSettings.MemberHash,
                Receiver = receiver,
                Sender = sender,
                SenderRecid = companyAndContact == null ? 0 : companyAndContact.ContactRecId,
                Server = server,
                Subject = subject,
                Type = activityType,
                Pin = GetMFACode(),
                Token = Utils.TrimString(txtToken.Text)
            };
        }

        /// <summary>
        /// The Pin field carries the code of whichever second factor is active; with NONE it is
        /// empty.
        /// </summary>
        private String GetMFACode()
        {
            switch(twoFactorAuthenticationType)
            {
                case TwoFactorAuthenticationType.AUTH_ANVIL:
                    return Utils.TrimString(txtPin.Text);
                case TwoFactorAuthenticationType.GOOGLE_AUTHENTICATOR:
                    return Utils.TrimString(txtGoogleAuthenticatorCode.Text);
                case TwoFactorAuthenticationType.EMAIL:
                    return Utils.TrimString(txtEmailAuthenticatorCode.Text);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// True when a sign-in URL exists, false when not, and null when a newer check cancelled
        /// this one; other exceptions reach the caller.
        /// </summary>
        private async Task<bool?> CheckSSOAsync()
        {
            try
            {
                return !string.IsNullOrWhiteSpace(await getSSOURLAsync());
            } catch (OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// Cancels any check in flight before starting this one, so only the newest check can
        /// return a result.
        /// </summary>
        private async Task<string> getSSOURLAsync()
        {
            if (_ssoCheckTokenSource != null)
            {
                _ssoCheckTokenSource.Cancel();
            }
            _ssoCheckTokenSource = new CancellationTokenSource();
            return await CheckSSOWithCancellationTokenAsync(_ssoCheckTokenSource.Token);
        }

        /// <summary>
        /// With no token, as from getParamWithHash, the check cannot be cancelled. The result is
        /// cached per site, company and member, and the password box and panels are updated to
        /// match.
        /// </summary>
        private async Task<string> CheckSSOWithCancellationTokenAsync(CancellationToken? ct = null)
        {
            var baseUrl = getBaseBaseUrl();
            var companyName = Utils.TrimString(txtCompanyID.Text);
            var memberId = Utils.TrimString(txtUsername.Text);

            // All three values are needed; if any is blank there is no SSO and the password box is
            // enabled.
            if(string.IsNullOrWhiteSpace(Utils.TrimString(txtPsaSiteUrl.Text)) ||
                string.IsNullOrWhiteSpace(companyName) ||
                string.IsNullOrWhiteSpace(memberId)
            )
            {
                SetSsoControls(false);
                return "";
            }

            var key = $"{baseUrl}_{companyName}_{memberId}";
            // A cached null URL answers "no SSO" without a request.
            if(ssoSignInUrls.TryGetValue(key, out string url))
            {
                SetSsoControls(!string.IsNullOrWhiteSpace(url));
                return url;
            }

            var companyInfo = await GetCompanyInfoAsync(baseUrl, companyName);
            // Checked after each await, so a superseded check stops before it touches the cache or
            // the controls.
            ct?.ThrowIfCancellationRequested();

            // No company info, after a failed or non-success request, is treated as no SSO and is
            // not cached.
            if (companyInfo == null)
            {
                SetSsoControls(false);
                return "";
            }

            var codeBase = companyInfo["Codebase"].ToString();
            var ssoSettingsData = await GetSsoSettingsAsync(baseUrl, codeBase, companyName, memberId);
            ct?.ThrowIfCancellationRequested();
            var data = ssoSettingsData?["Data"];
            // Each flag counts only when present; a value that bool.Parse cannot read throws out
            // of this method.
            var ssoEnabled = data != null && data["Enabled"] != null && bool.Parse(data["Enabled"].ToString());
            var needsRedirectToSso = data != null && data["Redirect"] != null && bool.Parse(data["Redirect"].ToString());
            var signInUrl = data == null ? null : (data["SignInUrl"] == null ? null : data["SignInUrl"].ToString());

            // A redirect needs all three: enabled, redirect set, and a non-blank URL; otherwise
            // null is cached, including when the settings request failed.
            url = ssoEnabled && needsRedirectToSso && !string.IsNullOrWhiteSpace(signInUrl) ? signInUrl : null;
            ssoSignInUrls[key] = url;
            SetSsoControls(!string.IsNullOrWhiteSpace(url));

            return url;
        }

        /// <summary>
        /// Uses the host name only, so the same host reached by http or https, or on another port,
        /// shares one cache entry.
        /// </summary>
        private string getCompanyInfoCacheKey(string site, string companyName)
        {
            var uriBuilder = new UriBuilder(site);
            var hostname = uriBuilder.Uri.Host;
            return $"{hostname}_{companyName}";
        }

        /// <summary>
        /// Returns the cached JSON when there is one; otherwise fetches it and caches it on
        /// success. A non-success status returns null without caching, and an exception returns
        /// null.
        /// </summary>
        private async Task<JObject> GetCompanyInfoAsync(string site, string companyName)
        {
            var companyInfoKey = getCompanyInfoCacheKey(site, companyName);
            JObject companyInfo = null;
            if (companyInfosCache.TryGetValue(companyInfoKey, out companyInfo))
            {
                return companyInfo;
            }

            // Port -1 makes UriBuilder drop any port number from the built URL.
            var uriBuilder = new UriBuilder(site + "/login/companyinfo/" + companyName)
            {
                Port = -1
            };
            var url = uriBuilder.Uri;

            using (var httpClient = new HttpClient())
            {
                try
                {
                    using (var response = await httpClient.GetAsync(url))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            var responseContent = await response.Content.ReadAsStringAsync();
                            companyInfo = JObject.Parse(responseContent);
                            companyInfosCache[companyInfoKey] = companyInfo;
                        }
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return companyInfo;
        }

        /// <summary>
        /// Fetches the member's SSO settings from the codebase's auth endpoint; any failure or
        /// non-success status returns null.
        /// </summary>
        private async Task<JObject> GetSsoSettingsAsync(string site, string codebase, string companyName, string memberId)
        {
            var uriBuilder = new UriBuilder(site + "/" + codebase + "/auth/" + companyName + "/settings?memberId=" + memberId + "&context=outlook_add_in")
            {
                Port = -1
            };
            var url = uriBuilder.Uri;

            using (var httpClient = new HttpClient())
            {
                try
                {
                    using (var response = await httpClient.GetAsync(url))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            var responseContent = await response.Content.ReadAsStringAsync();
                            return JObject.Parse(responseContent);
                        }
                    }
                }
                catch (Exception) { }
            }
            return null;
        }

        /// <summary>
        /// Posts the member's id, company and password as a form body to start the email code; any
        /// failure returns null.
        /// </summary>
        private async Task<JObject> SendMFAEmailAsync(string site, string codebase, string companyName)
        {
            var uriBuilder = new UriBuilder(site + "/" + codebase + "/auth/" + companyName + "/initMFA")
            {
                Port = -1
            };
            var url = uriBuilder.Uri;

            using (var httpClient = new HttpClient())
            {
                try
                {
                    using (var response = await httpClient.PostAsync(url, new FormUrlEncodedContent(buildSendMFAEmailParams())))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            var responseContent = await response.Content.ReadAsStringAsync();
                            return JObject.Parse(responseContent);
                        }
                    }
                }
                catch (Exception) { }
            }
            return null;
        }

        /// <summary>
        /// Hands the callback parameters with a valid member hash. A hash that the server accepts
        /// is reused. Otherwise an SSO sign-in URL leads to the SSO form, whose result supplies the
        /// hash; without one the hash is fetched from the proxy using the password and code in the
        /// parameters.
        /// </summary>
        private async Task getParamWithHash(ActivityCaptureParameters param, Action<ActivityCaptureParameters> callback) {
            if (await IsAuthenticatedAsync(param.Company, param.Member, param.MemberHash)) {
                callback(param);
                return;
            }

            // Cancels any Leave-triggered SSO check so its result cannot change the controls while
            // this sign-in runs.
            if (_ssoCheckTokenSource != null)
            {
                _ssoCheckTokenSource.Cancel();
            }

            String ssoSignInUrl = await CheckSSOWithCancellationTokenAsync();
            if (!string.IsNullOrWhiteSpace(ssoSignInUrl)) {
                // Runs on the UI scheduler captured in Load, because the SSO form is created and
                // shown modally from here.
                await Task.Factory.StartNew(async () => {
                    using (var singleSignOnForm = new SingleSignOnForm())
                    {
                        await singleSignOnForm.InitBrowser(ssoSignInUrl, result => {
                            // fromSso keeps the password box in its SSO-disabled state rather than
                            // enabling it again.
                            SetMemberHash(result.Hash, true);
                            param.MemberHash = applicationSettings.MemberHash;
                            callback(param);
                        });
                        singleSignOnForm.ShowDialog(this);
                    }
                }, CancellationToken.None, TaskCreationOptions.None, scheduler);
            } else
            {
                // A synchronous proxy call; its result is stored even if empty, and the callback
                // still runs with it.
                SetMemberHash(webService.GetMemberHash(param));
                param.MemberHash = applicationSettings.MemberHash;
                callback(param);
            }
        }

        /// <summary>
        /// Posts the capture and, on a positive result, opens a browser that logs in and redirects
        /// to the new record; returns true only in that case.
        /// </summary>
        private async Task<bool> PerformActivityCaptureAsync(MyReturnType companyAndContact, ActivityCaptureParameters param) {
            try {
                var url = this.getBaseBaseUrl();
                var codeBase = await GetCodeBaseAsync();

                // The browser first opens the codebase's login page, which receives the
                // credentials as POST data.
                var uriBuilder = new UriBuilder(url)
                {
                    Path = Path.Combine(codeBase, "login/login.aspx")
                };

                var result = await this.CaptureFromAsmxServiceAsync(param);

                if (result > 0) {
                    // The positive result is passed on as outlookAddinTempRecID for the view page.
                    var contactRecId = result;
                    var targetPath = "";
                    var queryString = "";
                    var parametersData = "";

                    switch (param.Type.ToLower())
                    {
                        case "sales":
                            targetPath = Uri.EscapeUriString("services/system_io/myactivities/view_SO_Activity_From_Outlook_Addin.rails");
                            queryString = "?outlookAddinTempRecID=" + contactRecId + "&contactrecid=" + (companyAndContact == null || companyAndContact.ContactRecId == 0 ? "" : companyAndContact.ContactRecId.ToString());
                            // Escaping "&" keeps contactrecid inside the RedirectTo value; for
                            // example result 42 and contact 7 give
                            // "?outlookAddinTempRecID=42%26contactrecid=7".
                            queryString = queryString.Replace("&", "%26");
                            break;
                        case "service":
                            targetPath = Uri.EscapeUriString("services/system_io/Service/viewTicketFromOutlookAddin.rails");
                            queryString = "?outlookAddinTempRecID=" + contactRecId;
                            break;
                        default:
                            break;
                    }

                    // The login page gets Redirect=true and a RedirectTo path under the codebase;
                    // an unknown type leaves both path and query empty.
                    parametersData = "?Redirect=true" + "&RedirectTo=" + url + "/" + Path.Combine(codeBase, targetPath + queryString);
                    var postData = this.GetPostData(param);

                    // Saves the settings, including any new member hash, before the browser opens.
                    this.applicationSettings.Save();
                    // The browser is shown through Invoke on the UI thread, and this method
                    // returns true without waiting for it.
                    this.Invoke(new Action(async () => await showActivityCaptureBrowser(uriBuilder.Uri.AbsoluteUri + parametersData, new MemoryStream(postData))));
                    return true;
                } else {
                    this.showGenericErrorMessage();
                    return false;
                }
            } catch (Exception ex) {
                // Unlike the other failures, this shows the exception's own message.
                MessageBox.Show(this, ex.Message, "VelriRen Manage Outlook Add-in Error");
                return false;
            }
        }

        /// <summary>
        /// Creates the browser form on the UI scheduler and shows it without owner or modality, so
        /// it can outlive this form.
        /// </summary>
        private async Task showActivityCaptureBrowser(string url, System.IO.Stream postData) {
            await Task.Factory.StartNew(async () => {
                var browserForm = new BrowserForm();
                await browserForm.InitBrowser(url, postData);
                browserForm.Show();
            }, CancellationToken.None, TaskCreationOptions.None, scheduler);
        }

        /// <summary>
        /// Builds an application/x-www-form-urlencoded body: keys and values are URL-encoded, pairs
        /// joined by "&amp;", and pairs with empty values left out. For example, an empty Pin drops
        /// auth_pin, and a user name "a b" gives "UserName=a+b". The text is returned as UTF-8
        /// bytes.
        /// </summary>
        private byte[] GetPostData(ActivityCaptureParameters param) {
            StringBuilder sb = new StringBuilder();
            NameValueCollection data = this.buildPostDataNameValuePairs(param);
            for (int i = 0; i < data.AllKeys.Length; i++) {
                if (!string.IsNullOrEmpty(data.Get(i))) {
                    if (sb.Length > 0) {
                        sb.Append("&");
                    }
                    sb.Append(HttpUtility.UrlEncode(data.GetKey(i)));
                    sb.Append("=");
                    sb.Append(HttpUtility.UrlEncode(data.Get(i)));
                }
            }

            var encoding = new UTF8Encoding();
            return encoding.GetBytes(sb.ToString());
        }

        /// <summary>
        /// Resolves the company's codebase, keyed by the lowercased company text; a non-OK answer
        /// caches the fixed fallback name, while an exception returns it without caching. The cache
        /// is cleared when the company box changes.
        /// </summary>
        private async Task<string> GetCodeBaseAsync()
        {
            try
            {
                // The text is not trimmed, so a trailing space makes a separate cache key and
                // request path.
                var companyid = this.txtCompanyID.Text;
                if (codeBases != null && codeBases.ContainsKey(companyid.ToLower()))
                {
                    return codeBases[companyid.ToLower()];
                }

                var client = new RestClient(this.getBaseBaseUrl());
                var request = new RestRequest("/login/companyinfo/" + this.txtCompanyID.Text);
                var response = await client.ExecuteTaskAsync<CompanyInfo>(request);
                if (response.StatusCode == HttpStatusCode.OK && response.Data != null)
                {
                    codeBases[companyid.ToLower()] = response.Data.Codebase;
                    return response.Data.Codebase;
                }
                codeBases[companyid.ToLower()] = "v4_6_Release";
                return "v4_6_Release";
            }
            catch (Exception)
            {
                return "v4_6_Release";
            }
        }

        /// <summary>
        /// Shape that RestSharp fills from the company-info response; only Codebase is read here.
        /// </summary>
        private class CompanyInfo
        {
            public string CompanyName { get; set; }
            public string Codebase { get; set; }
            public string VersionCode { get; set; }
            public string VersionNumber { get; set; }
            public string SiteUrl { get; set; }
        }

        /// <summary>
        /// Collects every missing or invalid basic field into one message box and returns false if
        /// there is any.
        /// </summary>
        private bool validateInput()
        {
            var errors = new StringBuilder();
            var psaSite = Utils.TrimString(this.txtPsaSiteUrl.Text);

            // RelativeOrAbsolute lets a bare host name without a scheme pass; getBaseBaseUrl adds
            // the scheme later.
            if (String.IsNullOrEmpty(psaSite) || !Uri.TryCreate(psaSite, UriKind.RelativeOrAbsolute, out Uri parsedSite))
            {
                errors.AppendLine("You must enter a valid site.");
            }

            if (string.IsNullOrEmpty(Utils.TrimString(this.txtCompanyID.Text))) {
                errors.AppendLine("You must enter your company's login ID.");
            }

            if (string.IsNullOrEmpty(Utils.TrimString(this.txtUsername.Text))) {
                errors.AppendLine("You need to enter your login member ID.");
            }

            if (errors.Length > 0) {
                MessageBox.Show(this, errors.ToString(), "VelriRen Manage Outlook Add-in");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks fields that depend on the sign-in mode. The password is needed only without SSO
        /// and without a stored hash, and each visible second-factor panel needs its code. When
        /// sending the email code, that code is not required.
        /// </summary>
        private bool validateConditionalInput(bool ssoEnabled, bool isSendMFAEmail = false) {
            var errors = new StringBuilder();
            if (!ssoEnabled && string.IsNullOrEmpty(Utils.TrimString(this.txtPassword.Text)) && string.IsNullOrWhiteSpace(applicationSettings.MemberHash))
            {
                errors.AppendLine("You need to enter your login password.");
            }


            if (tlpGoogleAuthenticatorPanel.Visible && string.IsNullOrEmpty(Utils.TrimString(this.txtGoogleAuthenticatorCode.Text)))
            {
                errors.AppendLine("You need to enter your Google Authenticator code.");
            }

            if (!isSendMFAEmail && tlpEmailAuthenticatorPanel.Visible && string.IsNullOrEmpty(Utils.TrimString(this.txtEmailAuthenticatorCode.Text)))
            {
                errors.AppendLine("You need to enter your Email Authenticator code.");
            }

            // This mode needs both the pin and the token.
            if (tlpAuthAnvilPanel.Visible)
            {
                if (string.IsNullOrEmpty(Utils.TrimString(this.txtPin.Text)) || string.IsNullOrEmpty(Utils.TrimString(this.txtToken.Text)))
                {
                    errors.AppendLine("You need to enter your AuthAnvil Pin and Token.");
                }
            }

            if (errors.Length > 0) {
                MessageBox.Show(this, errors.ToString(), "VelriRen Manage Outlook Add-in");
                return false;
            }

            return true;
        }

        private void handleCancelClicked(System.Object sender, System.EventArgs e) {
            this.Close();
        }

        private void showGenericErrorMessage() {
            MessageBox.Show(this, "Error: Invalid member ID, password, company or server error.  Please double-check your entered information.", "VelriRen Manage Outlook Add-in");
        }

        private static bool protocolSpecifiedOnSite(String psaSite) {
            return (psaSite.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase) || psaSite.StartsWith("http://", StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Calls SupportsSSL on the site's login endpoint over https, as a synchronous call; a
        /// failed connection throws to getBaseBaseUrl.
        /// </summary>
        private bool siteIsUsingSsl(String site, String companyName) {
            var uriBuilder = new UriBuilder(Uri.UriSchemeHttps, site)
            {
                Path = "/login/login_io.asmx"
            };
            var loginWebService = new OutlookCommon.login.Login_IO();
            loginWebService.Url = uriBuilder.Uri.ToString();
            return loginWebService.SupportsSSL(companyName);
        }

        /// <summary>
        /// Any value other than the two known types selects the sales activity.
        /// </summary>
        private void setActivityType(ActivityTypes type) {
            switch (type) {
                case ActivityTypes.SalesActivity:
                    this.rdoSalesActivity.Checked = true;
                    break;
                case ActivityTypes.ServiceTicket:
                    this.rdoServiceTicket.Checked = true;
                    break;
                default:
                    this.rdoSalesActivity.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Sales is returned whenever the service ticket button is unchecked, including when
        /// neither button is checked.
        /// </summary>
        private ActivityTypes getActivityType() {
            if (this.rdoServiceTicket.Checked) {
                return ActivityTypes.ServiceTicket;
            }
            return ActivityTypes.SalesActivity;
        }

        /// <summary>
        /// Fills the contact list in order: the sender unless it is the current user, then every To
        /// and every CC address, then the current user when the sender is blank or is that user.
        /// For example, a mail the user sent to A and B lists A, B, then the user. Duplicates stay,
        /// and the first item is selected.
        /// </summary>
        private void loadContactComboBox(ActivityCaptureMailItem item) {
            List<String> to = item.To;
            List<String> cc = item.CarbonCopy;
            String from = Utils.TrimString(item.From);
            String mapiName = Utils.TrimString(item.CurrentUserMAPIName);

            this.cboContact.BeginUpdate();

            //Don't add them if they're the sender
            if (!string.IsNullOrEmpty(from) && (String.Compare(from, mapiName, true) != 0)) {
                this.addContactItem(from);
            }

            to.ForEach(addContactItem);
            cc.ForEach(addContactItem);

            if (string.IsNullOrEmpty(from) || string.Compare(from, mapiName, true) == 0) {
                this.addContactItem(mapiName);
            }

            this.cboContact.EndUpdate();

            if (this.cboContact.Items.Count > 0) {
                this.cboContact.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Blank entries are skipped after trimming.
        /// </summary>
        private void addContactItem(string contact) {
            String tmp = Utils.TrimString(contact);
            if (!String.IsNullOrEmpty(tmp)) {
                this.cboContact.Items.Add(tmp);
            }
        }

        /// <summary>
        /// Field names here are the ones the login page reads from the POST body; GetPostData
        /// leaves out empty values.
        /// </summary>
        private NameValueCollection buildPostDataNameValuePairs(ActivityCaptureParameters param)
        {
            NameValueCollection data = new NameValueCollection();
            data.Add("auth_pin", param.Pin);
            data.Add("auth_token", param.Token);
            data.Add("UserName", param.Member);
            data.Add("CompanyName", param.Company);
            data.Add("MemberHash", param.MemberHash);
            data.Add("Password", param.Password);
            return data;
        }

        /// <summary>
        /// Body for the send-code request; Context matches the MemberContext cookie value.
        /// </summary>
        private Dictionary<String, String> buildSendMFAEmailParams()
        {
            var param = getParametersFromForm();
            Dictionary<String, String> data = new Dictionary<String, String>();
            data.Add("MemberId", param.Member);
            data.Add("Company", param.Company);
            data.Add("Context", "outlook_add_in");
            data.Add("Password", param.Password);
            return data;
        }

        /// <summary>
        /// Blank company, member or hash returns false without a request. Any false answer or
        /// failed call clears the stored hash, so the next capture asks for a fresh sign-in.
        /// </summary>
        private async Task<bool> IsAuthenticatedAsync(String companyId, String memberId, String memberHash)
        {
            if (String.IsNullOrWhiteSpace(companyId) || String.IsNullOrWhiteSpace(memberId) || String.IsNullOrWhiteSpace(memberHash))
            {
                this.SetMemberHash(null);
                return false;
            }

            var tcs = new TaskCompletionSource<bool>();
            // Detached in finally on every path, like the other proxy wrappers.
            this.webService.IsAuthenticatedCompleted += GetAuthenticationCallback;
            this.webService.IsAuthenticatedAsync(this.txtCompanyID.Text, this.txtUsername.Text, this.applicationSettings.MemberHash, tcs);
            bool res = false;

            try
            {
                res = await tcs.Task;
            } catch (Exception)
            {
            }
            finally
            {
                this.webService.IsAuthenticatedCompleted -= GetAuthenticationCallback;
            }

            if(!res)
            {
                this.SetMemberHash(null);
            }

            return res;
        }

        /// <summary>
        /// Disables the password box only when the stored hash is still accepted; the rejected case
        /// already re-enabled it through SetMemberHash.
        /// </summary>
        private async Task DisablePasswordIfAlreadyAuthenticated(String companyId, String memberId, String memberHash)
        {
            if (await IsAuthenticatedAsync(companyId, memberId, memberHash))
            {
                this.txtPassword.Enabled = false;
            }
        }

        /// <summary>
        /// Writes the hash into the settings; it is saved only when the settings are saved. Unless
        /// the hash comes from SSO, the password box is enabled again.
        /// </summary>
        private void SetMemberHash(String memberHash, bool fromSso = false)
        {
            applicationSettings.MemberHash = memberHash;
            if (!fromSso)
            {
                this.txtPassword.Enabled = true;
            }
        }

        /// <summary>
        /// Completes the authentication task from the proxy's event; cancellation and errors pass
        /// through, and a duplicate event is ignored by TrySet.
        /// </summary>
        private void GetAuthenticationCallback(object sender, IsAuthenticatedCompletedEventArgs e)
        {
            TaskCompletionSource<bool> tcs = (TaskCompletionSource<bool>)e.UserState;
            if (e.Cancelled)
            {
                tcs.TrySetCanceled();
            }
            else if (e.Error != null)
            {
                tcs.TrySetException(e.Error);
            }
            else
            {
                tcs.TrySetResult(e.Result);
            }
        }
    }
}
