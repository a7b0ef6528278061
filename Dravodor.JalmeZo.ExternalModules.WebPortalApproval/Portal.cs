// The approval portal as the module reaches it: the address, database and user of its library object (156 Schema.Library), to which
// each send is posted as a form.
using System;
using System.Collections.Specialized;
using System.Net;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Library = Dravodor.JalmeZo.ExternalModules.WebPortalApproval.Schema.Library;

namespace Dravodor.JalmeZo.ExternalModules.WebPortalApproval
{
	class Portal
	{
		public readonly string ServerUrl;
		readonly string _DatabaseName;
		readonly string _UserName;

		/// <summary>Reads the library object's settings with the module's own session (the library stands among the system dictionaries).</summary>
		public Portal(ISession moduleSession)
		{
			ObjectProperty[] properties = moduleSession.ObjectDataManager.GetProperties(Library.Objects.LibraryOID,
				new[] { Library.Attributes.ServerUrl.Tag, Library.Attributes.DatabaseName.Tag, Library.Attributes.UserName.Tag });
			ServerUrl = _String(properties, 0, Library.Attributes.ServerUrl.Tag);
			_DatabaseName = _String(properties, 1, Library.Attributes.DatabaseName.Tag);
			_UserName = _String(properties, 2, Library.Attributes.UserName.Tag);
		}

		static string _String(ObjectProperty[] properties, int index, TPropertyTag tag)
		{
			return properties != null && properties[index].PropertyTag.IsEquals(tag) ? properties[index].Value.GetstrVal() : string.Empty;
		}

		/// <summary>Posts the fields to the portal's page of the action (e.g. "document"), with the portal's database and user.</summary>
		public void Send(string action, NameValueCollection fields)
		{
			if (string.IsNullOrEmpty(ServerUrl))
				throw new ApplicationException(Resource.ServerUrlNotSet);
			fields.Add("database", _DatabaseName);
			fields.Add("user", _UserName);
			using (var client = new WebClient())
				client.UploadValues(new Uri(new Uri(ServerUrl.EndsWith("/") ? ServerUrl : ServerUrl + "/"), action), fields);
			ExternalModule.Trace.TraceInformation("Sent to the portal: {0} {1}", action, fields["id"]);
		}
	}
}
