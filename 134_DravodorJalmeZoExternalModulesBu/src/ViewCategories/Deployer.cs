/*
 * Imports the view-display category definitions from one embedded XML resource, with its matching
 * resource set, into the session's category store, tracing start and finish on the given trace
 * source.
 */
using System;
using System.Diagnostics;
using System.Reflection;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.TemplateLibrary;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.ViewCategories
{
	internal class Deployer : IDisposable
	{
		#region .ctor
		public Deployer(SessionHolder session, TraceSource traceSource)
		{
			_Session = session;
			_TraceSource = traceSource;
		}
		#endregion

		#region _ImportXMLData
		/// <summary>
		/// Works like the schema loader's import helper, but categories go through the holder's
		/// CategoryManager; a null resourcesFileName means no resource manager, and one that is
		/// created is disposed in finally.
		/// </summary>
		private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
		{
			using (StreamEx schemaStream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
			{
				ResourceManager resourcesSchema = resourcesFileName == null ? null : new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());
				try
				{
					if (isCategories)
						_Session.CategoryManager.Deployer.Import(schemaStream, resourcesSchema, false);
					else
						_Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(schemaStream, resourcesSchema);
				}
				finally
				{
					Disposable.TryDisposeAndClear(ref resourcesSchema);
				}
			}
		}
		#endregion


		public void Deploy()
		{
			_TraceSource.TraceInformation(Resource.LoadingSchemaStart);
			_ImportXMLData(
				"Dravodor.JalmeZo.ExternalModules.BusinessLogic.ViewCategories.Category.xml",
				"Dravodor.JalmeZo.ExternalModules.BusinessLogic.ViewCategories.Category",
				true);
			_TraceSource.TraceInformation(Resource.LoadingSchemaFinish);
		}
		
		/// <summary>
		/// Only drops the references and disposes neither the session nor the trace source; Deploy
		/// after Dispose would fail on the null fields.
		/// </summary>
		public void Dispose()
		{
			_Session = null;
			_TraceSource = null;

			GC.SuppressFinalize(this);
		}


		#region Data
		private SessionHolder _Session;
		private TraceSource _TraceSource;
		#endregion		
	}
}
