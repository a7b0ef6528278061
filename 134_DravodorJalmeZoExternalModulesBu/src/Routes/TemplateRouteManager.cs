/*
 * Exports and imports route templates, setting the current thread's culture and UI culture to the
 * solution culture before each call. Export hands the template OID to an Exporter and returns its
 * stream. Import returns a stream object over a new temporary file, built with the parent and
 * container tag, for the caller to fill.
 */
using System.IO;
using System.Globalization;
using System.Threading;
using Ionic.Zip;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.ImportExport;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
	public class TemplateRouteManager : DisposableMarshalByRefObject, ITemplateRouteManager
	{
		private ISession _Session;
		/// <summary>
		/// Read once in the constructor; later culture changes are not picked up.
		/// </summary>
		private CultureInfo _ServerCulture;

		public TemplateRouteManager(ISession session)
		{
			_Session = session;
			_ServerCulture = _Session.LocalizationManager.SolutionCultureInfo;
		}

		private void _SetupThreadCulture()
		{
			// The culture stays set on the thread after the call returns.
			Thread.CurrentThread.CurrentCulture = _ServerCulture;
			Thread.CurrentThread.CurrentUICulture = _ServerCulture;
		}

		public Dravodor.JalmeZo.ApplicationServer.IO.StreamEx Export(OID routeTemplateOID)
		{
			_SetupThreadCulture();
			Routes.ImportExport.Exporter expAttach = new Routes.ImportExport.Exporter(_Session, routeTemplateOID);
			return expAttach.Export();
		}
		public StreamEx Import(OID parent, TPropertyTag containerPropertTag)
		{
			_SetupThreadCulture();
			// GetTempFileName creates an empty file, and File.Create truncates and opens it; the
			// returned stream object receives both the handle and the file name.
			string sFileName = Path.GetTempFileName();
			return new Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.ImportExport.ImportTemplateStreamEx(new BufferedStream(File.Create(sFileName)), sFileName, _Session, parent, containerPropertTag);
		}
	}

}
