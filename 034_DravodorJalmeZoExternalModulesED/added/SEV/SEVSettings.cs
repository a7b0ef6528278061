// The SEV settings of a department (096 Schema.SEV.Integration, which 112's SEVDepartmentForm edits on the department's card): its own
// when its integration is enabled, else those of the department it names to use; and the calls to SEV at their URL, the packets being
// 135's Header as XML (`stubs/SevExchange` here): POST <url>/send (a document's packet is answered with its receipt) and
// GET <url>/receive?org=<the department's organisation id>, with the department's system id and password.
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Integration = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.Integration;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.SEV
{
	class SEVSettings
	{
		static readonly TPropertyTag[] _Tags =
		{
			Integration.IntegrationEnabled.Tag, Integration.UseDepartmentSettings.Tag, Integration.URL.Tag, Integration.URL_NPA.Tag,
			Integration.SystemID.Tag, Integration.SystemPassword.Tag, Integration.FromOrgId.Tag, Integration.FromOrgName.Tag,
			Integration.Child_NPA_Organization.Tag, Integration.ZeroStageOrganizations.Tag, Integration.FistStageOrganizations.Tag,
			Integration.SecondStageOrganizations.Tag, Integration.ThirdStageOrganizations.Tag
		};

		public OID Department;
		public string URL, URL_NPA, SystemID, OrgID, OrgName;
		public byte[] Password;
		public bool ChildNPAOrganization;
		/// <summary>The organisation ids that approve NPA documents in stages 0 to 3.</summary>
		public string[][] StageOrganizations = new string[4][];

		/// <summary>The settings of the calling user's department (134's employee's department); null where it has none.</summary>
		public static SEVSettings OfUser(ISession session)
		{
			ObjectProperty user = session.ObjectDataManager.GetProperties(session.AccessControlManager.RoleManager.ActAsUserOID, BL.Employee.Attributes.Department.Tag)[0];
			return user.PropertyTag.IsEquals(BL.Employee.Attributes.Department.Tag) ? Of(session.ObjectDataManager, user.Value.GetoidVal()) : null;
		}

		/// <summary>The settings of the department: its own where its integration is enabled, else those of the department it uses; null where neither.</summary>
		public static SEVSettings Of(IObjectDataManager data, OID department)
		{
			for (int depth = 0; depth < 2; depth++)
			{
				ObjectProperty[] values = data.GetProperties(department, _Tags);
				if (values == null)
					return null;
				if (_Has(values, 0) && values[0].Value.GetbVal())
				{
					var settings = new SEVSettings
					{
						Department = department, URL = _String(values, 2), URL_NPA = _String(values, 3), SystemID = _String(values, 4),
						Password = _Has(values, 5) ? values[5].Value.GetbinVal() : null, OrgID = _String(values, 6), OrgName = _String(values, 7),
						ChildNPAOrganization = _Has(values, 8) && values[8].Value.GetbVal()
					};
					for (int stage = 0; stage < 4; stage++)
						settings.StageOrganizations[stage] = _Has(values, 9 + stage) ? values[9 + stage].Value.GetMVstrVal() : new string[0];
					if (string.IsNullOrEmpty(settings.URL) || string.IsNullOrEmpty(settings.OrgID))
						throw new ApplicationException(string.Format("The SEV settings of {0} have no service URL or organisation id.", data.GetObjectDisplayName(department)));
					return settings;
				}
				if (!_Has(values, 1))
					return null;
				department = values[1].Value.GetoidVal();
			}
			return null;
		}

		static bool _Has(ObjectProperty[] values, int index)
		{
			return values[index].PropertyTag.IsEquals(_Tags[index]);
		}

		static string _String(ObjectProperty[] values, int index)
		{
			return _Has(values, index) ? values[index].Value.GetstrVal() : null;
		}

		/// <summary>A packet's XML.</summary>
		public static byte[] Xml(Header packet)
		{
			using (var stream = new MemoryStream())
			{
				using (var writer = new StreamWriter(stream, new UTF8Encoding(false)))
					packet.Serialize(writer);
				return stream.ToArray();
			}
		}

		/// <summary>Sends a packet (its XML) to SEV, to the NPA service's URL where asked and set; the receipt SEV answers a document's packet with, else null.</summary>
		public Header Send(byte[] xml, Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager serverAccessControl, bool npa = false)
		{
			using (var client = _Client(serverAccessControl))
			{
				client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
				byte[] answer = client.UploadData((npa && !string.IsNullOrEmpty(URL_NPA) ? URL_NPA : URL).TrimEnd('/') + "/send", xml);
				return answer == null || answer.Length == 0 ? null : Header.Deserialize(new MemoryStream(answer));
			}
		}

		/// <summary>The next packet SEV holds for the department's organisation (its XML); null where none waits.</summary>
		public byte[] Receive(Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager serverAccessControl)
		{
			using (var client = _Client(serverAccessControl))
			{
				byte[] answer = client.DownloadData(URL.TrimEnd('/') + "/receive?org=" + Uri.EscapeDataString(OrgID));
				return answer == null || answer.Length == 0 ? null : answer;
			}
		}

		WebClient _Client(Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager serverAccessControl)
		{
			var client = new WebClient { Encoding = Encoding.UTF8 };
			client.Headers["SEV-System"] = SystemID ?? string.Empty;
			if (Password != null && Password.Length > 0)
				client.Headers["SEV-Password"] = (string)serverAccessControl.GetType().GetMethod("Decrypt", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(serverAccessControl, new object[] { Password });
			return client;
		}
	}
}
