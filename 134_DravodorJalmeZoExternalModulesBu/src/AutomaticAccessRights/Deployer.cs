/*
 * Installs the automatic access rights schema from resources embedded in this assembly. Deploy
 * imports two category definitions, each with its localization resources, and then one object
 * definition without resources. It then tries to remove the AutomaticAccessRights category from
 * the Document category's parent categories, ignoring any failure. Dispose only drops the
 * references to the session and trace source and does not dispose them.
 */
using System;
using System.Diagnostics;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

using System.Reflection;


using Dravodor.TemplateLibrary;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.AutomaticAccessRights
{
	public class Deployer : IDisposable
	{
		public Deployer(SessionHolder session, TraceSource traceSource)
		{
			_Session = session;
			_TraceSources = traceSource;
		}

		/// <summary>
		/// xmlFileName is a manifest resource name. A ResourceManager is created only when
		/// resourcesFileName is not null, and it is disposed in finally even if the import throws.
		/// isCategories chooses between the category deployer and the localizable object importer.
		/// </summary>
		private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
		{
			using (StreamEx xmlDataStream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
			{
				ResourceManager resourceManager = resourcesFileName == null ? null : new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());
				try
				{
					if (isCategories)
					{
						_Session.CategoryManager.Deployer.Import(xmlDataStream, resourceManager, false);
					}
					else
					{
						_Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xmlDataStream, resourceManager);
					}
				}
				finally
				{
					Disposable.TryDisposeAndClear(ref resourceManager);
				}
			}
		}

		public void Deploy()
		{
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.AutomaticAccessRights.Schema.Category.Automatic access rights applying.xml",
				"Dravodor.JalmeZo.ExternalModules.BusinessLogic.AutomaticAccessRights.Schema.Category.Automatic access rights applying",
				true);

			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.AutomaticAccessRights.Schema.Category.Automatic access rights applying.Settings.xml",
				"Dravodor.JalmeZo.ExternalModules.BusinessLogic.AutomaticAccessRights.Schema.Category.Automatic access rights applying.Settings",
				true);

			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.AutomaticAccessRights.Schema.Object.Automatic access rights applying.xml",
				null,
				false);

			// Any exception is discarded, so Deploy completes whether or not that parent link
			// exists.
			try
			{
				_Session.ObjectDataManager.RemoveChild(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Category.OID, PropertyTags.ParentCategories, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.AutomaticAccessRights.Category.OID);
			}
			catch (Exception)
			{
			}
		}

		public void Dispose()
		{
			_Session = null;
			_TraceSources = null;
		}

		private SessionHolder _Session;
		private TraceSource _TraceSources;
	}
}
