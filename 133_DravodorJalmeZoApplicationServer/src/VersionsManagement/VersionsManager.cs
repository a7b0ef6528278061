/*
 * Per-session entry point for versioning: both operations reject an empty or unspecified OID and
 * then delegate to the shared IVersionController, passing the session given to the constructor.
 * CreateVersion also requires the object to belong to the versioned category, to exist and not to
 * have tracking switched off before the controller copies it.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object;
using static Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes;
using Dravodor.TemplateLibrary;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.VersionsManagement
{    
    internal class VersionsManager : DisposableMarshalByRefObject, IVersionsManagerInternal
    {
        #region Fields

        /// <summary>
        /// Session whose acting user takes the lock and is recorded as the version author.
        /// </summary>
        private ISession _Session;
        private IVersionController _Controller;      
          
        #endregion Fields

        #region Constructor

        public VersionsManager(ISession session, IVersionController controller)
        {
            _Session = session ?? throw new ArgumentNullException("session");
            _Controller = controller ?? throw new ArgumentNullException("controller");
        }

        #endregion Constructor

        #region IVersionsManager Members

        public void CreateFirstVersion(OID objectID)
        {
            if (Converters.OID.IsEmptyOrUnspecified(objectID))
            {
                throw new ArgumentException("objectID");
            }
            _Controller.CreateFirstVersion(_Session, objectID);
        }

        public OID CreateVersion(OID objectID, string versionDescription)
        {
            if (Converters.OID.IsEmptyOrUnspecified(objectID))
            {
                throw new ArgumentException("objectID");
            }

            IObjectDataManager odm = _Session.ObjectDataManager;
            // The category is checked before any property is read, so a non-versioned object
            // reports ObjectIsNotVersionObject rather than a property error.
            if (!odm.CategoriesManager.IsObjectBelongsToCategory(objectID, Schema.Object.Category.OID, true))
            {
                throw new JalmeZoException(string.Format(Resource.ObjectIsNotVersionObject, Converters.OID.ToString(objectID)));
            }

            ObjectProperty[] properties = odm.GetProperties(objectID, new TPropertyTag[] { Schema.Object.Attributes.TrackVersions.Tag });
            // A null result is taken to mean the object does not exist.
            if (properties == null)
            {
                throw new ObjectDataManagment.ObjectNotExists(objectID.ToStringRepresentation());
            }
            // Only an explicit false blocks versioning; a TrackVersions value that is absent or of
            // another type lets the call proceed.
            if ((properties[0].PropertyTag.Type == Schema.Object.Attributes.TrackVersions.Tag.Type) && !properties[0].Value.GetbVal())
            {
                throw new JalmeZoException(string.Format(Resource.ObjectCannotBeVersioned, Converters.OID.ToString(objectID)));
            }        

            return _Controller.CreateVersion(_Session, objectID, versionDescription);
        }

        #endregion IVersionsManager Members       

        #region DisposableMarshalByRefObject Members

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the references are dropped; neither the session nor the controller is
                // disposed here.
                _Session = null;
                _Controller = null;
            }
            base.Dispose(disposing);
        }

        #endregion DisposableMarshalByRefObject Members                
    }
}
