/*
 * Imports an XML object definition and its localized resources, both embedded in the executing
 * assembly, into the session's data managers. Deploy passes fixed manifest resource names to
 * _ImportXMLData. That method opens the resource stream, builds an optional resource manager and
 * hands both to the category deployer or the XML object deployer, depending on isCategories.
 */
using System;
using System.Reflection;
using OT = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Res = Dravodor.JalmeZo.ApplicationServer.Resources;
using TraceSource = System.Diagnostics.TraceSource;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Profiles
{
	internal class Deployer : IDisposable
	{
		private ApplicationServer.Utilities.SessionHolder _Session;
		TraceSource _TraceSource;

		public Deployer(ApplicationServer.Utilities.SessionHolder session, TraceSource traceSource)
		{
			this._Session = session;
			this._TraceSource = traceSource;
		}

		private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
		{
			using (ApplicationServer.IO.StreamEx stream = new ApplicationServer.IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
			{
                // No resource manager is created when resourcesFileName is null, so the importer
                // receives null in its place.
                Res.ResourceManager rm = resourcesFileName == null ? null : new Res.ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());
                try
                {
                    if (isCategories)
                        this._Session.CategoryManager.Deployer.Import(stream, rm, false);
                    else
                        this._Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(stream, rm);
                }
                finally
                {
                    // Runs even when the import throws, releasing rm and setting it to null; the
                    // stream is released by the enclosing using.
                    TemplateLibrary.Disposable.TryDisposeAndClear(ref rm);
                }
			}
		}

		public void Deploy()
		{
            // Both names refer to resources embedded in this assembly; false routes the stream to
            // the XML object deployer, not the category deployer.
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Profiles.Schema.Objects.Profiles.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Profiles.Schema.Objects.Profiles", false);
		}

		#region IDisposable Members
		public void Dispose()
		{
			// Only drops the references; the session and trace source are not disposed here.
			this._Session = null;
			this._TraceSource = null;
		}
		#endregion
	}
}
