// The module's strings (Resource.resx).
using System.Resources;

namespace Dravodor.JalmeZo.ExternalModules.WebPortalApproval
{
	static class Resource
	{
		static readonly ResourceManager _Manager = new ResourceManager("Dravodor.JalmeZo.ExternalModules.WebPortalApproval.Resource", typeof(Resource).Assembly);

		public static string LicenseViolation { get { return _Manager.GetString(nameof(LicenseViolation)); } }
		public static string ServerUrlNotSet { get { return _Manager.GetString(nameof(ServerUrlNotSet)); } }
		public static string StatusSent { get { return _Manager.GetString(nameof(StatusSent)); } }
		public static string StatusAccepted { get { return _Manager.GetString(nameof(StatusAccepted)); } }
		public static string StatusRejected { get { return _Manager.GetString(nameof(StatusRejected)); } }
	}
}
