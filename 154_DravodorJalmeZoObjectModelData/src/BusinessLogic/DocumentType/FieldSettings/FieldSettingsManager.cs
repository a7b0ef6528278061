/*
 * Stores and reads a category's card field layout in binary properties of the category object,
 * with one property for the public layout and one for the personal layout. A switch property
 * records which of the two was last saved. LoadSettings reads that switch, and Load then
 * deserializes the chosen stream. Save writes the switch and the matching stream. Load gives null
 * instead of throwing when data is missing or unreadable, and throws only for a null object or
 * when no category is found for its id.
 */
using System;
using System.IO;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType;

using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;

using FieldsCardSettingsSwitch = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.FieldsCardSettingsSwitch;
using PublicFieldsCardSettings = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.PublicFieldsCardSettings;
using PersonalFieldsCardSettings = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.PersonalFieldsCardSettings;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings
{
    internal class FieldSettingsManager: MarshalByRefObject, IManager
    {
        public IFieldSettingsCollection LoadSettings(IObjectHolder objectHolder, IAttributeDescriptionHolder container)
        {
            bool useAdminSetings = false;
            // A missing or absent switch leaves the flag false, which selects the personal store.
            IObjectPropertyHolder propertyHolder = objectHolder[FieldsCardSettingsSwitch.Tag];

            if (propertyHolder != null && propertyHolder.Exists)
            {
                useAdminSetings = propertyHolder.BoolValue;
            }

            return Load(objectHolder, container, useAdminSetings);
        }

        public IFieldSettingsCollection Load(
                                                IObjectHolder objectHolder, IAttributeDescriptionHolder container,
                                                bool adminSetings)
        {
            if (objectHolder == null)
            {
                throw new ArgumentNullException("objectHolder");
            }

            // The category is looked up by the object's own id through the session reached via
            // ISessionHolder.
            ICategoryDescriptionHolder categoryDescriptionHolder =
                    ((ISessionHolder)objectHolder).Session.CategoriesManager.GetCategories(new[] {objectHolder.Id})[0];
            if (categoryDescriptionHolder == null)
            {
                throw new ArgumentException("objectHolder");
            }

            try
            {
                IObjectPropertyHolder propertyHolder = adminSetings
                                                            ? objectHolder[PublicFieldsCardSettings.Tag]
                                                            : objectHolder[PersonalFieldsCardSettings.Tag];

                // A missing property means no stored layout, and callers treat null as "use the
                // fallback".
                if (!propertyHolder.Exists)
                {
                    return null;
                }

                using (Stream stream = 
                    propertyHolder.OpenStream(BinaryStreamAccessMode.Read, true))
                {
                    var fieldSettingsCollection = new DocumentFieldSettingsCollection(categoryDescriptionHolder);
                    fieldSettingsCollection.Load(stream);
                    return fieldSettingsCollection;
                }
            }
            catch
            {
            }

            // Any exception while opening or deserializing the stream also ends here, so a damaged
            // layout reads as absent.
            return null;
        }

        public void Save(IObjectHolder objectHolder, IAttributeDescriptionHolder container,
                                IFieldSettingsCollection fieldSettingsCollection, bool useAdminSetings)
        {
            if (objectHolder == null)
            {
                throw new ArgumentNullException("objectHolder");
            }

            var persist = fieldSettingsCollection as IPersistStream;
            if (persist == null)
            {
                throw new ArgumentException(Resource.CollectionDontImplementIPersist);
            }

            // The switch is written to match the chosen store, so a later LoadSettings reads the
            // same store this call writes.
            objectHolder[FieldsCardSettingsSwitch.Tag].BoolValue = useAdminSetings;

            using (Stream stream = (useAdminSetings
                                        ? objectHolder[PublicFieldsCardSettings.Tag]
                                        : objectHolder[PersonalFieldsCardSettings.Tag])
                                            .OpenStream(BinaryStreamAccessMode.CreateAndReadWrite, false))
            {
                persist.Save(stream);
                // Cutting the stream at the write position drops leftover bytes from a longer
                // earlier value; an old 120-byte value overwritten with 80 bytes ends at 80.
                stream.SetLength(stream.Position);
            }
        }

        /// <summary>
        /// Under remoting, a null lease means the object is not released when a lease time runs
        /// out.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // Do not clean up on time
            return null;
        }
    }
}
