using System.CodeDom.Compiler;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Scalper.WebServices
{
	[GeneratedCodeAttribute("System.Web.Services", "4.7.2612.0")]
	public delegate void CheckUpdateCompletedEventHandler(object sender, CheckUpdateCompletedEventArgs e);
}
