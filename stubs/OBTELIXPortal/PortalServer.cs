// Stand-in for the OBTELIX portal (the outside server the "BrimeTro" module talks to at the URL of a department's portal settings): an
// HttpListener on this machine. The module posts each exchange XML (a document, or an acknowledgement such as a rejection) to
// `<url>/messages` with its system id in the "OBTELIX-System" header; the portal keeps it under the department it is addressed to
// (the header's to_department) and answers 200 ("<ok />"); a message that is no XML is answered 400, one with no system id 401.
// `GET <url>/messages?department=X` gives back the messages left for department X as one <messages> element, `DELETE` with `&msg_id=Y`
// takes message Y off (the module's documents' loading task, once it has taken it in). `GET <url>/addressbook` gives back the portal's
// address book: the organisations that joined it (Join), each with its departments. The listener itself is stubs/Shared/PortalListener.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace OBTELIXPortal
{
	public sealed class PortalServer : PortalStandIns.PortalListener
	{
		readonly List<KeyValuePair<string, XElement>> _Messages = new List<KeyValuePair<string, XElement>>();
		readonly XElement _AddressBook = new XElement("addressbook");

		/// <summary>The stand-in at the address a department's portal settings name as the OBTELIX service URL (Url).</summary>
		public PortalServer()
			: base("obtelix", "OBTELIXPortal")
		{
		}

		/// <summary>The messages kept for a department (its to_department), in the order they came.</summary>
		public XElement[] Messages(string department)
		{
			lock (_Messages) return _Messages.Where(m => m.Key == department).Select(m => m.Value).ToArray();
		}

		/// <summary>Leaves a message for a department, as another organisation's system would send it.</summary>
		public void Leave(XElement message)
		{
			lock (_Messages) _Messages.Add(new KeyValuePair<string, XElement>((string)message.Attribute("to_department"), message));
		}

		/// <summary>An organisation's department joins the portal's address book, as another organisation's system registers there.</summary>
		public void Join(string organizationID, string organizationName, string departmentID, string departmentName)
		{
			lock (_AddressBook)
			{
				XElement organization = _AddressBook.Elements().FirstOrDefault(o => (string)o.Attribute("id") == organizationID);
				if (organization == null)
					_AddressBook.Add(organization = new XElement("organization", new XAttribute("id", organizationID), new XAttribute("name", organizationName)));
				organization.Add(new XElement("department", new XAttribute("id", departmentID), new XAttribute("name", departmentName)));
			}
		}

		protected override string Answer(HttpListenerRequest request, ref int status)
		{
			if (request.HttpMethod == "GET" && request.Url.AbsolutePath.EndsWith("/addressbook"))
				lock (_AddressBook) return _AddressBook.ToString();
			if (request.HttpMethod == "GET")
				return new XElement("messages", Messages(request.QueryString["department"])).ToString();
			if (request.HttpMethod == "DELETE")
			{
				lock (_Messages) _Messages.RemoveAll(m => m.Key == request.QueryString["department"] && (string)m.Value.Attribute("msg_id") == request.QueryString["msg_id"]);
				return "<ok />";
			}
			if (string.IsNullOrEmpty(request.Headers["OBTELIX-System"]))
			{
				status = 401;
				return new XElement("error", "No system id").ToString();
			}
			using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
				Leave(XElement.Parse(reader.ReadToEnd()));
			return "<ok />";
		}
	}
}
