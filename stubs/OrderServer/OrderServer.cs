// Stand-in for the game's order server, the web service that the program's proxy
// (src/com/ixmezo/Reference.cs) calls: it answers the SOAP 1.1 call
// PostOrders(userID, password, game, orders) on 127.0.0.1 and checks nothing of the game itself.
// Usage: mono OrderServer.exe [port]   (port 8731 by default)
namespace OrderServer
{
	using System;
	using System.IO;
	using System.Net;
	using System.Text;
	using System.Xml;

	/// <summary>
	/// Answers PostOrders from what it received: a top-level ERROR when the user id or security code
	/// is empty, otherwise one ORDER element for every order line sent, without errors.
	/// </summary>
	public class OrderServer
	{
		const string ServiceNamespace = "http://tempuri.org/";
		const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? Convert.ToInt32(args[0]) : 8731;
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("Order server stand-in listening on http://127.0.0.1:" + port + "/ws/starcon.asmx");
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				try
				{
					answer(context);
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex.Message);
					context.Response.StatusCode = 500;
				}
				context.Response.Close();
			}
		}

		static void answer(HttpListenerContext context)
		{
			XmlDocument request = new XmlDocument();
			request.XmlResolver = null;
			request.Load(context.Request.InputStream);
			XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
			ns.AddNamespace("soap", SoapNamespace);
			ns.AddNamespace("s", ServiceNamespace);
			XmlNode call = request.SelectSingleNode("/soap:Envelope/soap:Body/s:PostOrders", ns);
			if (call == null)
			{
				context.Response.StatusCode = 400;
				return;
			}
			string userId = text(call, "s:userID", ns);
			string password = text(call, "s:password", ns);
			string orders = text(call, "s:orders", ns);
			Console.WriteLine("PostOrders user " + userId + ", game " + text(call, "s:game", ns));

			// The reply that Editor.submitOrderFileMenuItem_Click reads: <RESULT><ERROR/><ORDERS>
			// with one <ORDER>text</ORDER> per line; an order that fails would carry an <ERROR>.
			XmlDocument result = new XmlDocument();
			XmlElement root = result.CreateElement("RESULT");
			result.AppendChild(root);
			XmlElement error = result.CreateElement("ERROR");
			root.AppendChild(error);
			XmlElement list = result.CreateElement("ORDERS");
			root.AppendChild(list);
			if (userId == "" || password == "")
			{
				error.InnerText = "User id and security code are required";
			}
			else
			{
				foreach (string line in orders.Split('\n'))
				{
					if (line.Trim().Length > 0)
					{
						XmlElement order = result.CreateElement("ORDER");
						order.InnerText = line.Trim();
						list.AppendChild(order);
					}
				}
			}

			// SOAP 1.1 response: PostOrdersResponse/PostOrdersResult in the service namespace,
			// as the proxy's SoapDocumentMethod attribute (wrapped, literal) expects.
			StringBuilder sb = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			using (XmlWriter w = XmlWriter.Create(sb, settings))
			{
				w.WriteStartElement("soap", "Envelope", SoapNamespace);
				w.WriteStartElement("Body", SoapNamespace);
				w.WriteStartElement("PostOrdersResponse", ServiceNamespace);
				w.WriteElementString("PostOrdersResult", ServiceNamespace, result.OuterXml);
				w.WriteEndElement();
				w.WriteEndElement();
				w.WriteEndElement();
			}
			byte[] body = new UTF8Encoding(false).GetBytes(sb.ToString());
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
		}

		static string text(XmlNode call, string name, XmlNamespaceManager ns)
		{
			XmlNode node = call.SelectSingleNode(name, ns);
			return node == null ? "" : node.InnerText;
		}
	}
}
