//------------------------------------------------------------------------------
// Web service proxy for services/system_io/activitycapture_io.asmx, in the form that adding a
// web reference generates, with the operations the capture form calls.
//------------------------------------------------------------------------------

namespace OutlookCommon.Activity_Capture_IO {
    using System;
    using System.ComponentModel;
    using System.Threading;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [WebServiceBinding(Name="ActivityCapture_IoSoap", Namespace="http://tempuri.org/")]
    public partial class ActivityCapture_Io : SoapHttpClientProtocol {

        /// <summary>
        /// Each callback is built on the first Async call of its operation and reused by every
        /// later one; it carries the finished InvokeAsync back to the matching On...Completed
        /// method.
        /// </summary>
        private SendOrPostCallback GetVersionOperationCompleted;

        private SendOrPostCallback GetMemberAuthServiceOperationCompleted;

        private SendOrPostCallback IsAuthenticatedOperationCompleted;

        private SendOrPostCallback GetContactCompaniesOperationCompleted;

        private SendOrPostCallback CaptureOperationCompleted;

        /// <summary>
        /// Raised once for each finished Async call of the same operation; when no handler is
        /// attached the reply is dropped.
        /// </summary>
        public event GetVersionCompletedEventHandler GetVersionCompleted;

        public event GetMemberAuthServiceCompletedEventHandler GetMemberAuthServiceCompleted;

        public event IsAuthenticatedCompletedEventHandler IsAuthenticatedCompleted;

        public event GetContactCompaniesCompletedEventHandler GetContactCompaniesCompleted;

        public event CaptureCompletedEventHandler CaptureCompleted;

        /// <summary>
        /// Blocks the calling thread until the reply arrives; Invoke serializes the arguments under
        /// the SOAP action and namespaces given here and raises a SoapException when the service
        /// returns a fault.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetVersion", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string GetVersion() {
            object[] results = this.Invoke("GetVersion", new object[0]);
            // Invoke returns the reply's values in order, so element 0 is the method's return
            // value.
            return ((string)(results[0]));
        }

        /// <summary>
        /// Returns at once; the reply comes through GetVersionCompleted, and userState is handed
        /// back in the event args so a handler can tell overlapping calls apart.
        /// </summary>
        public void GetVersionAsync(object userState) {
            // Creating the delegate lazily keeps one instance per proxy for this operation, so
            // repeated calls allocate nothing new here.
            if ((this.GetVersionOperationCompleted == null)) {
                this.GetVersionOperationCompleted = new SendOrPostCallback(this.OnGetVersionOperationCompleted);
            }
            // Two pending calls on one proxy may not share a userState, with null counted as one
            // value; a duplicate is rejected with an ArgumentException.
            this.InvokeAsync("GetVersion", new object[0], this.GetVersionOperationCompleted, userState);
        }

        /// <summary>
        /// The proxy posts this callback through the synchronization context that was current when
        /// InvokeAsync ran, so a call started on a form's thread finishes on that thread and the
        /// handler may touch controls.
        /// </summary>
        private void OnGetVersionOperationCompleted(object arg) {
            if ((this.GetVersionCompleted != null)) {
                // Error and Cancelled are copied into the typed args instead of being thrown here;
                // they only surface when a handler reads Result.
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetVersionCompleted(this, new GetVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Sends the whole parameter object as one element; the reply's Name is the only value
        /// mapped back.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetMemberAuthService", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public ActivityCaptureAuthenticationServiceDetails GetMemberAuthService(ActivityCaptureParameters parameters) {
            object[] results = this.Invoke("GetMemberAuthService", new object[] {
                        parameters});
            return ((ActivityCaptureAuthenticationServiceDetails)(results[0]));
        }

        /// <summary>
        /// Same pattern as GetVersionAsync: the reply arrives through
        /// GetMemberAuthServiceCompleted, with userState returned in the args.
        /// </summary>
        public void GetMemberAuthServiceAsync(ActivityCaptureParameters parameters, object userState) {
            if ((this.GetMemberAuthServiceOperationCompleted == null)) {
                this.GetMemberAuthServiceOperationCompleted = new SendOrPostCallback(this.OnGetMemberAuthServiceOperationCompleted);
            }
            // Reuses the callback created on first use; the parameter object travels as the single
            // argument, as in the blocking call.
            this.InvokeAsync("GetMemberAuthService", new object[] {
                        parameters}, this.GetMemberAuthServiceOperationCompleted, userState);
        }

        private void OnGetMemberAuthServiceOperationCompleted(object arg) {
            if ((this.GetMemberAuthServiceCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetMemberAuthServiceCompleted(this, new GetMemberAuthServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The wrapped request names each element after its C# parameter, so renaming companyId,
        /// memberId or memberHash changes what the service receives.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/IsAuthenticated", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool IsAuthenticated(string companyId, string memberId, string memberHash) {
            object[] results = this.Invoke("IsAuthenticated", new object[] {
                        companyId,
                        memberId,
                        memberHash});
            return ((bool)(results[0]));
        }

        public void IsAuthenticatedAsync(string companyId, string memberId, string memberHash, object userState) {
            if ((this.IsAuthenticatedOperationCompleted == null)) {
                this.IsAuthenticatedOperationCompleted = new SendOrPostCallback(this.OnIsAuthenticatedOperationCompleted);
            }
            // Sends the same three strings in the same order as IsAuthenticated; the answer
            // arrives in IsAuthenticatedCompleted.
            this.InvokeAsync("IsAuthenticated", new object[] {
                        companyId,
                        memberId,
                        memberHash}, this.IsAuthenticatedOperationCompleted, userState);
        }

        private void OnIsAuthenticatedOperationCompleted(object arg) {
            if ((this.IsAuthenticatedCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.IsAuthenticatedCompleted(this, new IsAuthenticatedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Blocks until the service replies with the hash as a string; it takes the same parameter
        /// object as Capture.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetMemberHash", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string GetMemberHash(ActivityCaptureParameters parameters) {
            object[] results = this.Invoke("GetMemberHash", new object[] {
                        parameters});
            return ((string)(results[0]));
        }

        /// <summary>
        /// Returns the contact's companies as MyReturnType, the type SelectCompanyForm lists; the
        /// four strings go in the order contact, company, member, hash.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetContactCompanies", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MyReturnType[] GetContactCompanies(string contact, string company, string member, string memberHash) {
            object[] results = this.Invoke("GetContactCompanies", new object[] {
                        contact,
                        company,
                        member,
                        memberHash});
            // The cast lets a null array through unchanged, so callers should test for null as
            // well as for zero length.
            return ((MyReturnType[])(results[0]));
        }

        public void GetContactCompaniesAsync(string contact, string company, string member, string memberHash, object userState) {
            if ((this.GetContactCompaniesOperationCompleted == null)) {
                this.GetContactCompaniesOperationCompleted = new SendOrPostCallback(this.OnGetContactCompaniesOperationCompleted);
            }
            // The reply arrives through GetContactCompaniesCompleted; a handler must check Error
            // before reading the array.
            this.InvokeAsync("GetContactCompanies", new object[] {
                        contact,
                        company,
                        member,
                        memberHash}, this.GetContactCompaniesOperationCompleted, userState);
        }

        private void OnGetContactCompaniesOperationCompleted(object arg) {
            if ((this.GetContactCompaniesCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetContactCompaniesCompleted(this, new GetContactCompaniesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Blocks until the service replies; the int answer is read by unboxing element 0.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/Capture", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int Capture(ActivityCaptureParameters parameters) {
            object[] results = this.Invoke("Capture", new object[] {
                        parameters});
            return ((int)(results[0]));
        }

        /// <summary>
        /// Non-blocking form of Capture; the finished call raises CaptureCompleted with the int in
        /// Result.
        /// </summary>
        public void CaptureAsync(ActivityCaptureParameters parameters, object userState) {
            if ((this.CaptureOperationCompleted == null)) {
                this.CaptureOperationCompleted = new SendOrPostCallback(this.OnCaptureOperationCompleted);
            }
            this.InvokeAsync("Capture", new object[] {
                        parameters}, this.CaptureOperationCompleted, userState);
        }

        private void OnCaptureOperationCompleted(object arg) {
            if ((this.CaptureCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                // Each completion builds fresh typed args from the untyped
                // InvokeCompletedEventArgs the proxy passes in.
                this.CaptureCompleted(this, new CaptureCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }

    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ActivityCaptureParameters {
        /// <summary>
        /// XmlSerializer leaves a string property that is still null out of the request, while an
        /// int field that was never set goes as 0.
        /// </summary>
        public string Body { get; set; }
        public string Company { get; set; }
        public int CompanyRecId { get; set; }
        public string Member { get; set; }
        public string Password { get; set; }
        public string MemberHash { get; set; }
        public string Receiver { get; set; }
        public string Sender { get; set; }
        public int SenderRecid { get; set; }
        public string Server { get; set; }
        public string Subject { get; set; }
        public string Type { get; set; }
        public string Pin { get; set; }
        public string Token { get; set; }
    }

    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ActivityCaptureAuthenticationServiceDetails {
        /// <summary>
        /// The only field read from GetMemberAuthService's reply; XmlSerializer skips any other
        /// elements in it.
        /// </summary>
        public string Name { get; set; }
    }

    [XmlType(Namespace="http://tempuri.org/")]
    public partial class MyReturnType {
        /// <summary>
        /// CompanyName is the ListBox DisplayMember in SelectCompanyForm, so renaming it leaves
        /// that list without company names.
        /// </summary>
        public int CompanyRecId { get; set; }
        public string CompanyName { get; set; }
        public int ContactRecId { get; set; }
    }

    public delegate void GetVersionCompletedEventHandler(object sender, GetVersionCompletedEventArgs e);

    public partial class GetVersionCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the reply array from Invoke; Result reads element 0 only after checking for an
        /// error or a cancel.
        /// </summary>
        private object[] results;

        /// <summary>
        /// Internal, so only the proxy's completion method builds these; exception, cancelled and
        /// userState go to AsyncCompletedEventArgs.
        /// </summary>
        internal GetVersionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Before the cast, RaiseExceptionIfNecessary throws a TargetInvocationException wrapping
        /// Error, or an InvalidOperationException when Cancelled is set, so a handler should check
        /// Error first.
        /// </summary>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    public delegate void GetMemberAuthServiceCompletedEventHandler(object sender, GetMemberAuthServiceCompletedEventArgs e);

    public partial class GetMemberAuthServiceCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetMemberAuthServiceCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Throws on failure like the other Result properties; on success it returns an object
        /// whose Name is the only mapped value.
        /// </summary>
        public ActivityCaptureAuthenticationServiceDetails Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ActivityCaptureAuthenticationServiceDetails)(this.results[0]));
            }
        }
    }

    public delegate void IsAuthenticatedCompletedEventHandler(object sender, IsAuthenticatedCompletedEventArgs e);

    public partial class IsAuthenticatedCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal IsAuthenticatedCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// On failure this throws rather than returning false, so a failed call is never read as a
        /// plain "not authenticated".
        /// </summary>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    public delegate void GetContactCompaniesCompletedEventHandler(object sender, GetContactCompaniesCompletedEventArgs e);

    public partial class GetContactCompaniesCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetContactCompaniesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// A handler gets the array only when Error is null and Cancelled is false; otherwise
        /// reading this property throws.
        /// </summary>
        public MyReturnType[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((MyReturnType[])(this.results[0]));
            }
        }
    }

    public delegate void CaptureCompletedEventHandler(object sender, CaptureCompletedEventArgs e);

    public partial class CaptureCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal CaptureCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Unboxes the int from element 0; like the other Result properties, it throws before
        /// reading when the call failed or was cancelled.
        /// </summary>
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
}
