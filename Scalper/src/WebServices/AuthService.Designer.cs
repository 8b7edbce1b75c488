namespace Scalper.WebServices
{
    public partial class AuthService
    {
        
        /// <remarks/>
        public AuthService() {
            this.Url = global::Scalper.Properties.Settings.Default.AuthServiceUrl;
        }
    }
}
