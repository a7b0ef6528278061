/*
 * Sets up the server's plugin-update packaging and passes client update requests on to a single
 * PluginArchivator. Initialize works out the deployment, plugins and updates folders from the
 * server settings, creates any that are missing, builds the archivator, and then checks whether
 * the packed archives are still current. Until Initialize has run, CheckUpdates answers
 * UpdateNotReady and GetUpdates returns null. Disposing the controller disposes the archivator.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.IO;
using System.IO;
using TSL = Dravodor.TemplateLibrary.IO;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ServerSettings;

namespace Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater
{
    internal class ApplicationUpdaterController : Dravodor.TemplateLibrary.DisposableMarshalByRefObject, IApplicationUpdaterInternal
    {
        private PluginArchivator _PluginArchivator;
        private readonly IServerSettings _ServerSettings;

        //Constructor
        public ApplicationUpdaterController(IServerSettings serverSettings)
        {
            _ServerSettings = serverSettings;
        }


        /// <summary>
        /// Returning null gives this remoting object an infinite lease, so it is not disconnected
        /// while it sits idle.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// The folders used here are &lt;server&gt;\Deployment, &lt;server&gt;\Deployment\Plugins,
        /// &lt;all-users instance&gt;\Plugins and &lt;all-users instance&gt;\Updates. Both plugins
        /// folders are scanned, and the Deployment folder is also the base for the Components,
        /// Applications and additional component folders.
        /// </summary>
        public void Initialize(string[] additComponentsFolderNames)
        {
            string applicationServerDeploymentFolderPath =
                Path.Combine(_ServerSettings.ApplicationServerFolderPath, "Deployment");

            string applicationServerPluginsPath =
                Path.Combine(applicationServerDeploymentFolderPath, "Plugins");

            string allUsersPluginsPath =
                Path.Combine(_ServerSettings.InstanceFolderPathInAllUsers, "Plugins");

            string updatesFolderPath = Path.Combine(_ServerSettings.InstanceFolderPathInAllUsers, "Updates");
            _ValidateFolderExist(applicationServerPluginsPath, allUsersPluginsPath, updatesFolderPath);

            _PluginArchivator = new PluginArchivator(applicationServerDeploymentFolderPath, additComponentsFolderNames, new String[] { applicationServerPluginsPath, allUsersPluginsPath }, updatesFolderPath);

            _ValidateUpdates();
        }

        private void _ValidateFolderExist(params string[] folderPaths)
        {
            if (folderPaths == null || folderPaths.Length == 0)
                return;

            foreach (string path in folderPaths)
            {
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// The existing x86 client archives are opened and held before NeedUpdate hashes them.
        /// Repacking later releases these handles itself before it deletes the Updates folder
        /// contents.
        /// </summary>
        private void _ValidateUpdates()
        {
            if ( _PluginArchivator == null )
                return;

            _PluginArchivator.LockClientsArchive();
            if (_PluginArchivator.NeedUpdate)
            {
                TraceSource.Instance.TraceInformation("Plugins repackaging required");
                // If the folder watcher is not idle, this does not pack at once but schedules a
                // retry on the archivator's 30-second timer.
                _PluginArchivator.PackPlugins();
            }
            else
                TraceSource.Instance.TraceInformation("Plugins validation ok");
        }

        public UpdateState CheckUpdates( ClientInformation clientInformation )
        {
            if ( _PluginArchivator == null )
                return UpdateState.UpdateNotReady;

            return _PluginArchivator.CheckUpdates( clientInformation );
        }

        public StreamEx GetUpdates( ClientInformation clientInformation )
        {
            if ( _PluginArchivator == null )
                return null;

            return _PluginArchivator.GetUpdates( clientInformation );
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                Disposable.TryDisposeAndClear( ref _PluginArchivator );
            }

            base.Dispose( disposing );
        }      
    }
}
