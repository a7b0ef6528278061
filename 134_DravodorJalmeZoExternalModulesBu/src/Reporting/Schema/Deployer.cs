/*
 * Loads the reporting module's schema into the session from XML files embedded in this assembly.
 * Deploy logs a start message and imports six files in a fixed order: the dictionary and report
 * categories, then the report and dictionary objects, then the report-storage category and its
 * objects. It then logs a finish message. Every import goes through _ImportXMLData. That method
 * sends category files to the category deployer and object files to the object deployer. Where a
 * resource set name is given, the import is localized with it. The session and trace source are
 * shared by all calls and held until Dispose.
 */
using DS;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema
{
	class Deployer : IDisposable
	{
		#region Fields

		SessionHolder _Session;
		TraceSource _TraceSource;
		#endregion

		#region Constructor

		public Deployer(SessionHolder session, TraceSource traceSource)
		{
			_Session = session;
			_TraceSource = traceSource;
		}

		#endregion
		#region Private function

		/// <summary>
		/// Opens the embedded stream named xmlFileName, which the using block disposes after the
		/// import. A null resourcesFileName means the import runs with no resource manager, so the
		/// file's strings are not localized. isCategories chooses which deployer receives the
		/// stream.
		/// </summary>
		void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
		{
			using (var s = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
			{
				var resourceMan = (resourcesFileName == null) ? null :
					new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());

				try
				{
					if (isCategories)
						_Session.CategoryManager.Deployer.Import(s, resourceMan, false);
					else
						_Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(s, resourceMan);
				}
				finally
				{
					// This runs in finally, so the resource manager is released even when the
					// import throws.
					Disposable.TryDisposeAndClear(ref resourceMan);
				}
			}
		}

		#endregion

		#region Public function

		public void Deploy()
		{
			// The trace text comes from the Reporting.Resources strongly typed class, so it
			// follows that class's Culture setting.
			_TraceSource.TraceInformation(Reporting.Resources.LoadingSchemaStart);

			// Импорт отчетов.
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema.Category.Reporting.Dictionary.xml",
					"Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema.Category.Reporting.Dictionary",
					true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema.Category.Reporting.Report.xml",
					"Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema.Category.Reporting.Report",
					true);
			// The report object file is imported with no resource set, unlike the other files.
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema.Objects.Reporting.Report.xml",
					null, false);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema.Objects.Reporting.Dictionary.xml",
					"Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema.Objects.Reporting.Dictionary", false);

			// Импорт хранилища отчетов
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema.Category.Reporting.Report storage.xml",
					"Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema.Category.Reporting.Report storage",
					true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema.Objects.Reporting.Report storage.xml",
					"Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema.Objects.Reporting.Report storage", false);

			_TraceSource.TraceInformation(Reporting.Resources.LoadingSchemaFinish);
		}

		#endregion

		#region IDisposable Members
		/// <summary>
		/// Dispose only drops the references and does not dispose the session or trace source,
		/// which stay owned by the caller. Deploy must not be called after Dispose, since the
		/// fields are then null.
		/// </summary>
		public void Dispose()
		{
			_Session = null;
			_TraceSource = null;

			GC.SuppressFinalize(this);
		}
		#endregion


	}
}
