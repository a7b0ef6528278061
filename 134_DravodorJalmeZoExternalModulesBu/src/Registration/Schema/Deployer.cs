/*
 * Installs the registration module's schema into the server by importing XML resources embedded in
 * this assembly. It then grants the Registrators group read and create-children rights on the
 * records storage. Deploy runs three imports in a fixed order, category schema, then object
 * schema, then the registration container view, each localized through an optional resource base
 * name. _ImportXMLData does the stream and resource handling for each import and chooses the
 * category deployer or the object deployer. The SessionHolder is only borrowed, and Dispose merely
 * drops the references.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using TplUtils = Dravodor.TemplateLibrary.Disposable;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema;

using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema
{
    internal class Deployer : IDisposable
    {
        private SessionHolder _Session;
        private TraceSource _TraceSource;

        #region ctor dtor

        public Deployer( SessionHolder session, TraceSource traceSource )
        {
            _Session = session;
            _TraceSource = traceSource;
        }

        #endregion

        #region import xml

        /// <summary>
        /// Opens the named manifest resource, builds a resource manager when resourcesFileName is
        /// given, and passes both to the category deployer or the object deployer, as isCategories
        /// selects. The resource manager is released in finally and the stream by using, so both
        /// are released even when an import throws.
        /// </summary>
        private void _ImportXMLData( string xmlFileName, string resourcesFileName, bool isCategories )
        {
            using ( JalmeZo.ApplicationServer.IO.StreamEx source = new StreamExWrapper( Assembly.GetExecutingAssembly().GetManifestResourceStream( xmlFileName ) ) )
            {
                // A null resourcesFileName gives a null resource manager, which is passed to the
                // import as is.
                var rm = resourcesFileName == null ? null : new ResourceManager( resourcesFileName, Assembly.GetExecutingAssembly() );

                try
                {
                    if ( isCategories )
                    {
                        // The category import is called with its third argument set to false.
                        _Session.CategoryManager.Deployer.Import( source, rm, false );
                    }
                    else
                    {
                        _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport( source, rm );
                    }
                }
                finally
                {
                    TplUtils.TryDisposeAndClear( ref rm );
                }
            }
        }

        #endregion

        #region deployment actions

        /// <summary>
        /// Imports run in this order, and a throwing import stops the rest, so the ACL at the end
        /// is only set when all three imports succeed. The ACL mask names only the Read and
        /// CreateChildren fields, so only those two permissions are set for Registrators.
        /// </summary>
        public void Deploy()
        {
            // Category schema and object schema share the same "Schema" resource base name for
            // their localized strings.
            _ImportXMLData(
                             "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.CategorySchema.xml",
                             "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Schema",
                             true
                          );

            _ImportXMLData(
                             "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.ObjectSchema.xml",
                             "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Schema",
                             false
                          );
            
             // The container view uses its own resource base name rather than the shared "Schema"
             // one.
             _ImportXMLData( 
                            
                             "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Object.Registration.ContainerView.xml",
                             "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Object.Registration.ContainerView",
                             false
                          );

            // The registrars write the registration records (Registration.cs, acting as the registrar) into the records storage.
            _Session.ObjectDataManager.AccessControlManager.SetACL( EntryStorage.OID, Groups.Registrators,
                new ApplicationServer.ObjectDataManagment.AccessControl.ACL { Read = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed,
                    CreateChildren = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed },
                ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.Read | ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.CreateChildren );
        }

        /// <summary>
        /// Clears the references without disposing the SessionHolder, which stays owned by the
        /// caller.
        /// </summary>
        public void Dispose()
        {
            _Session = null;
            _TraceSource = null;
            GC.SuppressFinalize( this );
        }

        #endregion
    }
}
