using System;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Library = Dravodor.JalmeZo.ExternalModules.Oblero.Schema.Library;

namespace Dravodor.JalmeZo.ExternalModules.Oblero
{
	/// <summary>
	/// The supplier's portal, at the library object's server url: each message is an XML document posted to an address below it.
	/// A portal that does not take a message (no url, no answer, an error status) is an error.
	/// </summary>
	internal class Portal
	{
		private readonly string _Url;

		/// <param name="session">The module's own session, which reads the library object.</param>
		public Portal(ISession session)
		{
			DS.ObjectProperty[] url = session.ObjectDataManager.GetProperties(Library.Objects.LibraryOID, Library.Attributes.ServerUrl.Tag);
			if (url != null && url.Length > 0 && url[0].PropertyTag.IsEquals(Library.Attributes.ServerUrl.Tag))
				_Url = url[0].Value.GetstrVal();
		}

		public void Send(string address, XElement message)
		{
			if (string.IsNullOrEmpty(_Url))
				throw new InvalidOperationException("The portal's server url is not set in the Oblero library.");

			using (var client = new HttpClient())
			{
				HttpResponseMessage answer = client.PostAsync(_Url.TrimEnd('/') + "/" + address,
					new StringContent(message.ToString(), Encoding.UTF8, "text/xml")).Result;
				if (!answer.IsSuccessStatusCode)
					throw new InvalidOperationException(string.Format("The portal refused the message ({0}): {1}", (int)answer.StatusCode,
						answer.Content.ReadAsStringAsync().Result));
			}
		}
	}
}
