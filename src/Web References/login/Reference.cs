//------------------------------------------------------------------------------
// Web service proxy for login/login_io.asmx, in the form that adding a web reference generates,
// with the operation the capture form calls.
//------------------------------------------------------------------------------

namespace OutlookCommon.login {
    using System.Web.Services;
    using System.Web.Services.Protocols;

    [WebServiceBinding(Name="Login_IOSoap", Namespace="http://tempuri.org/")]
    public partial class Login_IO : SoapHttpClientProtocol {

        [SoapDocumentMethod("http://tempuri.org/SupportsSSL", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool SupportsSSL(string companyName) {
            object[] results = this.Invoke("SupportsSSL", new object[] {
                        companyName});
            return ((bool)(results[0]));
        }
    }
}
