
/*
 * Gives access control over one user connection: construction checks the license terms and builds
 * the ACL cache, while the actors cache is created on first use under a lock.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
    using DatabaseProviderGlue = ObjectDataManagment.DatabaseProviderGlue;
    using AccessControl = AccessControl;
    class Assistant : Dravodor.TemplateLibrary.Disposable, AccessControl.IAssistant
    {
        private DatabaseProviderGlue.IUserConnection _UserConnection;
        private IActorsAssistant _ActorsAssistant;
        private object _LockRoot = new object();
        /// <summary>
        /// The license guard runs before any field is set, so a violated term stops construction
        /// before a connection is kept.
        /// </summary>
        public Assistant(DatabaseProviderGlue.IUserConnection userConnection, Licensing.License license)
        {
            //Validate the necessary licensing terms at that point
            var guard = new UserAccountAndSchemaLicenseTermsGuard(license, userConnection);
            guard.EnsureTermsNotViolated();

            _UserConnection = userConnection;
            // Compose a Internal components
            ACLCache = new ObjectACLCache(userConnection);
        }
        #region Public.

        public AccessControl.IObjectACLCache ACLCache { get; protected set; }
        /// <summary>
        /// The first access builds ActorsAssistant, which loads from the database; later accesses
        /// return that same instance.
        /// </summary>
        public AccessControl.IActorsAssistant ActorsAssistant { get { lock (_LockRoot) { if (_ActorsAssistant == null) _ActorsAssistant = new ActorsAssistant(_UserConnection); return _ActorsAssistant; } } }

        #endregion

        // > protected
        protected override void Dispose(bool disposing)
        {
            // Only drops the references, so any ActorsAssistant access after disposal builds and
            // loads a new instance.
            if (disposing)
                lock (_LockRoot)
                {
                    _ActorsAssistant = null;
                    ACLCache = null;
                }
        }
    }
}
