using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;


namespace Scalper.WebServices
{
	[GeneratedCodeAttribute("System.Web.Services", "4.7.2612.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name="AuthSoap", Namespace="http://auth.example/bot/auth-soap")]
    public partial class AuthService : SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback CheckUpdateOperationCompleted;
        
        public event CheckUpdateCompletedEventHandler CheckUpdateCompleted;

        [DebuggerHiddenAttribute()]
        [SoapDocumentMethodAttribute("http://auth.example/bot/auth-soap/CheckUpdate", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("CheckUpdateResponse", Namespace="http://auth.example/bot/auth-soap")]
        public CheckUpdateResponse CheckUpdate([XmlElementAttribute("CheckUpdateRequest", Namespace="http://auth.example/bot/auth-soap")] CheckUpdateRequest request) {
            return ((CheckUpdateResponse)(this.Invoke("CheckUpdate", new object[] {
                        request})[0]));
        }
        
        public void CheckUpdateAsync(CheckUpdateRequest request) {
            this.CheckUpdateAsync(request, null);
        }
        
        public void CheckUpdateAsync(CheckUpdateRequest request, object userState) {
            if ((this.CheckUpdateOperationCompleted == null)) {
                this.CheckUpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckUpdateOperationCompleted);
            }
            this.InvokeAsync("CheckUpdate", new object[] {
                        request}, this.CheckUpdateOperationCompleted, userState);
        }
        
        private void OnCheckUpdateOperationCompleted(object arg) {
            if ((this.CheckUpdateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckUpdateCompleted(this, new CheckUpdateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
