using System.Web.Services;
using System.CodeDom.Compiler;

namespace GarroVex.com.ixmezo
{
	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1434")]
	public delegate void PostOrdersCompletedEventHandler(object sender, PostOrdersCompletedEventArgs e);
}
