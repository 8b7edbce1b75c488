using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Scalper.WebServices
{
	[GeneratedCodeAttribute("System.Web.Services", "4.7.2612.0")]
	public partial class CheckUpdateCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal CheckUpdateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
			base(exception, cancelled, userState)
		{
			this.results = results;
 		}

		public CheckUpdateResponse Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((CheckUpdateResponse)(this.results[0]));
			}
		}
	}
}
