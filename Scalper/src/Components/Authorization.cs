/*
 * Asks a SOAP service whether a newer program version exists and raises NewVersionAvailable when
 * the server reports a version above the running assembly's. The static constructor builds the one
 * shared AuthService client, sets its timeout and proxy, and hooks the completion handler, so all
 * of this is in place before CheckUpdateAsync sends anything. SetProxy builds the proxy from
 * application settings, and a change to any proxy setting rebuilds it on the client. Replies
 * arrive in WS_CheckUpdateCompleted, which logs failures instead of raising the event.
 */
using System;
using System.Net;
using System.Reflection;
using Scalper.Components.Log;
using Scalper.WebServices;

namespace Scalper.Components
{
	internal static class Authorization
	{
		private static AuthService WS;
		/// <summary>
		/// Raised with a null sender, and only when the reply's version is strictly newer.
		/// </summary>
		public static event EventHandler<NewVersionEventArgs> NewVersionAvailable;

		static Authorization()
		{
			WS = new AuthService();
			ConfigureService();
			WS.CheckUpdateCompleted += WS_CheckUpdateCompleted;
			// Keeps the client's proxy in step with the settings while the program runs.
			Properties.Settings.Default.PropertyChanged += Default_PropertyChanged;
		}

        private static void Default_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ProxyUse" ||
               e.PropertyName == "ProxyHttp" ||
               e.PropertyName == "ProxyHttpPort" ||
               e.PropertyName == "ProxyUseLoginPassword" ||
               e.PropertyName == "ProxyLogin" ||
               e.PropertyName == "ProxyPassword")
            {
                WS.Proxy = SetProxy();
            }
        }

		private static void ConfigureService()
		{
			// A process-wide setting: requests send their body at once instead of first waiting
			// for an HTTP 100 Continue reply.
			ServicePointManager.Expect100Continue = false;
			// Milliseconds, so a call gives up after 15 seconds.
			WS.Timeout = 15000;
			WS.Proxy = SetProxy();
		}

		public static void CheckUpdateAsync()
        {
            var request = new CheckUpdateRequest { version = Assembly.GetExecutingAssembly().GetName().Version.ToString() };

			WS.CheckUpdateAsync(request);
		}

		private static void WS_CheckUpdateCompleted(object sender, CheckUpdateCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				// A failed call is only logged as a warning, and no event is raised.
				LogHelper.WarnException(e.Error.Message, e.Error);
			}
			else
			{
				if (e.Result != null)
				{
					// A reply missing any of the four fields is ignored without notice.
					if (e.Result.version != null && e.Result.url != null && e.Result.modules != null && e.Result.description != null)
					{
						var version = new Version(e.Result.version);
						var description = e.Result.description;
						// The download link comes base64-encoded and is decoded here;
						// Crypt.base64Decode throws on input that is not valid base64.
						var strurl = Crypt.base64Decode(e.Result.url);

						var selfVersion = Assembly.GetExecutingAssembly().GetName().Version;

						if (selfVersion.CompareTo(version) < 0)
						{
							if (NewVersionAvailable != null)
							{
                                NewVersionAvailable(null, new NewVersionEventArgs(new LastVersion(version, description, strurl)));
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns a proxy built from the settings only when proxy use is on, a host is set and the
		/// port is non-zero. Otherwise it returns a WebProxy with no address, which sends requests
		/// directly.
		/// </summary>
		public static IWebProxy SetProxy()
		{
			IWebProxy wp;
            if (Properties.Settings.Default.ProxyUse && 
                Properties.Settings.Default.ProxyHttp != string.Empty && 
                Properties.Settings.Default.ProxyHttpPort != 0)
            {
                try
                {
                    wp = new WebProxy(Properties.Settings.Default.ProxyHttp, Properties.Settings.Default.ProxyHttpPort);

                    if (Properties.Settings.Default.ProxyUseLoginPassword &&
                        Properties.Settings.Default.ProxyLogin != string.Empty && 
                        Properties.Settings.Default.ProxyPassword != string.Empty)
                    {
                        // Credentials are attached only when all three login settings are present.
                        // The stored password is base64-decoded first.
                        wp.Credentials = new NetworkCredential(Properties.Settings.Default.ProxyLogin, Crypt.base64Decode(Properties.Settings.Default.ProxyPassword));
                    }
                }
                catch (Exception e)
                {
                    // A failure here, such as a bad host string, falls back to the same
                    // addressless proxy.
                    LogHelper.WarnException(e.Message, e);
                    wp = new WebProxy
                    {
                        BypassProxyOnLocal = false,
                        UseDefaultCredentials = false,
                    };
                }

            }
            else
			{
				wp = new WebProxy
				{
					BypassProxyOnLocal = false,
					UseDefaultCredentials = false,
				};
			}
			return wp;
		}
    }
}
