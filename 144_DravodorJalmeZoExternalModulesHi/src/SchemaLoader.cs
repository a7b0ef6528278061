/*
 * Deploys the history module's schema from XML resources embedded in this assembly. Before any
 * import, it prepares a data update from the current store through HistoryDataUpdater. It then
 * imports the category scheme and the deprecated category scheme, followed by the object scheme
 * and the help objects. Finally it applies the prepared update. Each step is traced with the
 * server instance name, and any failure is traced and rethrown.
 */
using System;
using System.Reflection;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

using Dravodor.JalmeZo.ExternalModules.History.Schema;
using Dravodor.JalmeZo.ExternalModules.History.Properties;
using Dravodor.JalmeZo.ExternalModules.History.VersionControl;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

namespace Dravodor.JalmeZo.ExternalModules.History
{
    /// <summary>
    /// Passes the module name and a fixed number to the schema version base; the instance name is
    /// kept only for trace messages.
    /// </summary>
    internal class SchemaLoader: SchemaVersionUpdater
    {
        string _ServerInstanceName;

        public SchemaLoader(ISession session, string serverInstanceName)
            : base(session, ExternalModule.Name, 31)
        {
            _ServerInstanceName = serverInstanceName;
        }

        /// <summary>
        /// Deploys with the session supplied to this call, not the one given to the constructor.
        /// </summary>
        public override void LoadSchema(ISession session)
        {
            _DeploySchema(session);
        }

        void _DeploySchema(ISession session)
        {
            TraceSources.History.Instance.TraceInformation(Resource.DeploySchemaStarted, EventFormatter.Time, _ServerInstanceName);
            try
            {
                SessionHolder ssh = new SessionHolder(session);
                // Runs before any import, so what it gathers reflects the store before this
                // deployment. The result is handed to Update once all schemas are in place.
                HistoryDataUpdater.DataToUpdate data = HistoryDataUpdater.PrepareUpdate(ssh);

                TraceSources.History.Instance.TraceInformation(Resource.DeployCategorySchemaStarted, EventFormatter.Time, _ServerInstanceName);
                // Each XML stream is paired with the resource set of the same base name, which
                // supplies its localized strings.
                using (StreamEx stream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.History.CategoryScheme.xml")))
                {
                    using (ResourceManager resources = new ResourceManager("Dravodor.JalmeZo.ExternalModules.History.CategoryScheme", Assembly.GetExecutingAssembly()))
                    {
                        session.ObjectDataManager.CategoriesManager.Deployer.Import(stream, resources, false);
                    }
                }
                // The deprecated category scheme is imported after the current one, in the same
                // way.
                using (StreamEx stream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.History.DeprecatedCategoryScheme.xml")))
                {
                    using (ResourceManager resources = new ResourceManager("Dravodor.JalmeZo.ExternalModules.History.DeprecatedCategoryScheme", Assembly.GetExecutingAssembly()))
                    {
                        session.ObjectDataManager.CategoriesManager.Deployer.Import(stream, resources, false);
                    }
                }
                TraceSources.History.Instance.TraceInformation(Resource.DeployCategorySchemaFinished, EventFormatter.Time, _ServerInstanceName);

                TraceSources.History.Instance.TraceInformation(Resource.DeployObjectSchemaStarted, EventFormatter.Time, _ServerInstanceName);
                // Object imports come after both category imports, so the objects they create can
                // refer to categories that already exist.
                using (StreamEx stream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.History.ObjectScheme.xml")))
                {
                    using (ResourceManager resources = new ResourceManager("Dravodor.JalmeZo.ExternalModules.History.ObjectScheme", Assembly.GetExecutingAssembly()))
                    {
                        session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(stream, resources);
                    }
                }

				// The help objects are imported the same way as the object scheme, with their own
				// localized strings.
				using (StreamEx stream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.History.historyhelp.xml")))
                {
                    using (ResourceManager resources = new ResourceManager("Dravodor.JalmeZo.ExternalModules.History.historyhelp", Assembly.GetExecutingAssembly()))
                    {
                        session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(stream, resources);
                    }
                }

                TraceSources.History.Instance.TraceInformation(Resource.DeployObjectSchemaFinished, EventFormatter.Time, _ServerInstanceName);

                // Applies the data prepared before the imports, now that the new categories and
                // objects exist.
                HistoryDataUpdater.Update(ssh, data, _ServerInstanceName);
            }
            catch (Exception ex)
            {
                TraceSources.History.Instance.TraceError(Resource.ExceptionWhileDeployingSchema, EventFormatter.Time, _ServerInstanceName, ex.ToString());
                // The exception is rethrown after tracing, so the caller sees the failure and the
                // finished message below is not traced.
                throw;
            }
            TraceSources.History.Instance.TraceInformation(Resource.DeploySchemaFinished, EventFormatter.Time, _ServerInstanceName);
        }
    }
}
