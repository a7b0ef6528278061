/*
 * Finds the wastebasket folder that goes with a container object. Messages folders, and folders
 * whose parent is a user's private storage, use the messaging service's special wastebasket.
 * Otherwise the acting user's entry point property leads to a root folder, and that folder's
 * wastebasket attribute is returned when set. When either property is missing, the messaging
 * wastebasket is used as well. Each read of WasteBasketOID repeats these lookups, making up to two
 * property queries.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Folder
{
    public class FolderFinder
    {
        private readonly IObjectHolder _ContainerObjectHolder;

        public FolderFinder(IObjectHolder containerObjectHolder)
        {
            this._ContainerObjectHolder = containerObjectHolder;
        }

        public OID WasteBasketOID
        {
            get
            {
                OID wasteBasketOID = OIDConverter.Unspecified;
                
                // A container without a category skips this check instead of failing.
                if (this._ContainerObjectHolder.Category != null
                    && this._ContainerObjectHolder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MessagesFolder.CategoryOID))
                {
                    return this._ContainerObjectHolder.Session.GetSpecialMessagingFolder(SpecialMessagingFolder.WasteBasket);
                }

                if (this._ContainerObjectHolder.Parent != null
                    && this._ContainerObjectHolder.Parent.Category != null
                    && this._ContainerObjectHolder.Parent.Category.IsOrInheritedFrom(ApplicationServer.ObjectDataManagment.Schema.Categories.CategoryUserPrivateStorageOID))
                {
                    return this._ContainerObjectHolder.Session.GetSpecialMessagingFolder(SpecialMessagingFolder.WasteBasket);
                }

                IJalmeZoSession session = this._ContainerObjectHolder.Session;
                // One object and one tag are requested, so [0][0] is the only value.
                var propertyValueHolders = session.GetObjectsProperties(new OID[] { session.ActAsUserOID }, new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint });

                if(propertyValueHolders[0][0].Exists)
                {
                    OID rootFolderOID = propertyValueHolders[0][0].Property.GetoidVal();
                    var otherPropertyValueHolders = session.GetObjectsProperties(new OID[] { rootFolderOID }, new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.WastebasketFolder.Tag});

                    if(otherPropertyValueHolders[0][0].Exists) 
                    {
                        wasteBasketOID = otherPropertyValueHolders[0][0].Property.GetoidVal();
                        return wasteBasketOID;
                    }
                }

                // Reached only when the entry point or the root folder's wastebasket attribute is
                // missing, so wasteBasketOID is still Unspecified here.
                if(OIDConverter.IsEmptyOrUnspecified(wasteBasketOID))
                    wasteBasketOID = this._ContainerObjectHolder.Session.GetSpecialMessagingFolder(SpecialMessagingFolder.WasteBasket);

                return wasteBasketOID;
            }
        }
    }
}
