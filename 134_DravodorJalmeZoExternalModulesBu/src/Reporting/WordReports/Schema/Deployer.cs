/*
 * Loads the Word reports schema from two files embedded in this assembly: first the category file,
 * localized with its resource set of the same base name, then the object file with no
 * localization. Deploy brackets the two imports with start and finish trace messages from the
 * Resource class in this namespace. _ImportXMLData picks the category or object deployer and
 * releases the resource manager in finally.
 */
using DS;
using System;
using System.Diagnostics;
using System.Reflection;

using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.WordReports.Schema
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
		/// When resourcesFileName is null, no resource manager is built and the object import runs
		/// without localization.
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
					Disposable.TryDisposeAndClear(ref resourceMan);
				}
			}
		}

		#endregion

		#region Public function

		public void Deploy()
		{
			_TraceSource.TraceInformation(Resource.LoadingSchemaStartedMsg);

			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.WordReports.Schema.Category.xml",
					"Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.WordReports.Schema.Category",
					true);
			// The objects file is imported after the category file, with a null resource set.
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.WordReports.Schema.Objects.xml",
					null, false);

			_TraceSource.TraceInformation(Resource.LoadingSchemaFinishedMsg);
		}

		#endregion

		#region IDisposable Members
		/// <summary>
		/// Dispose clears the references only. Deploy must not be called afterwards.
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
