using System;
using System.IO;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using JalmeZo.ClientPluginJobs;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.Request.Plugin.Tests
{
	/// <summary>
	/// The client fixture of the request card's jobs: the business logic (134, its departments, employees, routes and the document a
	/// request is), the document routing module (040, whose approval the request's approval inherits; it makes started points tasks),
	/// the Requests module (the card's "At work") and the EDMS module (034: the approval card's current user) run in the server's
	/// embedded loader, as a deployed server runs its modules;
	/// the request plug-in is loaded from the client's Plugins folder.
	/// </summary>
	public class RequestsClient : PluginClient
	{
		static RequestsClient()
		{
			Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", "BusinessLogic=");
		}

		public RequestsClient()
		{
			Embedded("Business logic", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module");
			Embedded("EDMS.RoutingDocuments", "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments");
			Embedded("Requests", "Dravodor.JalmeZo.ExternalModules.Workflows.Request");
			// The EDMS module (034's library) serves the approval card (112's, under 213's request approval form) the current user.
			Embedded("EDMS", "Dravodor.JalmeZo.ExternalModules.EDMS.Components");
		}

		void Embedded(string uniqueName, string project)
		{
			IManager modules = Session.Session.ExternalModulesManager;
			string url = PackageUrl(project);
			ExternalModuleInformation information = modules.GetExternalModules().FirstOrDefault(m => m.UniqueName == uniqueName);
			if (information == null)
				modules.RegisterExternalModule(new ExternalModuleInformation
				{
					ObjectID = OIDs.Unspecified, UniqueName = uniqueName, DisplayName = uniqueName, URL = url,
					UserAccount = OIDs.Unspecified, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
				});
			else if (information.URL != url)
			{
				if (information.Status == ExternalModuleInformation.StatusEnum.Started)
					modules.StopExternalModule(information.ObjectID);
				information.URL = url;
				modules.ChangeExternalModule(information);
			}
			information = modules.GetExternalModules().First(m => m.UniqueName == uniqueName);
			if (information.Status != ExternalModuleInformation.StatusEnum.Started)
				modules.StartExternalModule(information.ObjectID);
		}
	}
}
