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
	[XmlRootAttribute("CheckUpdateRequest", Namespace = "http://auth.example/bot/auth-soap", IsNullable = false)]
	public partial class CheckUpdateRequest
	{
		public string version;
	}
}
