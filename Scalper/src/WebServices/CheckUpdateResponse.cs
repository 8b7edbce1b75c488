using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Scalper.WebServices
{
	[GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlRootAttribute("CheckUpdateResponse", Namespace = "http://auth.example/bot/auth-soap", IsNullable = false)]
	public partial class CheckUpdateResponse
	{
		public string version;

		public string url;

		public string modules;

		public string description;
	}
}
