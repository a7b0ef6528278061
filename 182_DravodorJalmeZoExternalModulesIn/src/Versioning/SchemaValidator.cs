/*
 * Removes obsolete categories identified by fixed OIDs, after moving their objects into current
 * categories. FixSchema checks whether six OIDs exist in one call. One category is deleted without
 * moving anything. For each of the other five that exists, _ReplaceCategotyAndRemoveCategory finds
 * the objects linked to it through _GetObjectOIDsByCategoryOIDs, assigns them the matching current
 * category in one call, and then deletes the old category.
 */
using DS;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Versioning
{	
    class SchemaValidator
    {
        internal static void FixSchema(ApplicationServer.ISession session)
        {
            DS.OID contactCategoryOID = ApplicationServer.Converters.OID.FromString(@"00000004AC0A120A311249B8892FFBB40893DEE6");
            DS.OID addressBookContainerCategoryOID = ApplicationServer.Converters.OID.FromString(@"000000044FB0CA81B2BD4C56BCC0E9C6F5368D3A");
            DS.OID fabCategoryOID = ApplicationServer.Converters.OID.FromString("00000004AB5E44318E704F98A68E9F698CAE1F17");
            DS.OID certificateCategoryOID = ApplicationServer.Converters.OID.FromString("00000004196D1995ED4942D09A479DC520AC5A05");
            DS.OID gabCategoryOID = ApplicationServer.Converters.OID.FromString("000000040DF28340E40C444D9CE407B6F1754ABD");
            DS.OID pop3CategoryOID = ApplicationServer.Converters.OID.FromString("0000000129F722F7D4D44585BA14058AE0A4081B");

            // The returned flags follow the order of this array, so index 0 is the contact
            // category and index 5 is the POP3 category.
            bool[] existanceMatrix = session.ObjectDataManager.GetExistance(
                new DS.OID[] 
                    { 
                        contactCategoryOID, 
                        addressBookContainerCategoryOID,
                        fabCategoryOID,
                        certificateCategoryOID,
                        gabCategoryOID,
                        pop3CategoryOID
                    });

            if (existanceMatrix[5])
            {
                // This category is deleted directly, without moving any objects to another
                // category.
                session.ObjectDataManager.DeleteObjects(new DS.OID[] { pop3CategoryOID });
            }
                      

            if (existanceMatrix[0])
            {
                _ReplaceCategotyAndRemoveCategory(session, contactCategoryOID, ApplicationServer.Messaging.Schema.MailUser.CategoryOID);
            }

            if (existanceMatrix[1])
            {
                _ReplaceCategotyAndRemoveCategory(session, addressBookContainerCategoryOID, ApplicationServer.Messaging.Schema.AddressBookFolder.Category.OID);
            }

            if (existanceMatrix[2])
            {
                _ReplaceCategotyAndRemoveCategory(session, fabCategoryOID, ApplicationServer.Messaging.Schema.FAB.Category.OID);
            }

            if (existanceMatrix[3])
            {
                _ReplaceCategotyAndRemoveCategory(session, certificateCategoryOID, ApplicationServer.Encryption.Schema.Certificate.Category.OID);
            }

            if (existanceMatrix[4])
            {
                _ReplaceCategotyAndRemoveCategory(session, gabCategoryOID, ApplicationServer.Messaging.Schema.GlobalAddressBook.Category.OID);
            }
        }

        private static void _ReplaceCategotyAndRemoveCategory(ApplicationServer.ISession session, DS.OID oldCategoryOID, DS.OID newCategoryOID)
        {
            // Example: if three objects are found, the Select builds an array of three copies of
            // newCategoryOID, giving each object the same new category.
            DS.OID[] foundObjectForConvertion = _GetObjectOIDsByCategoryOIDs(session, oldCategoryOID);
            if (foundObjectForConvertion != null
                && foundObjectForConvertion.Length > 0)
            {
                session.ObjectDataManager.CategoriesManager.SetObjectCategories(
                    foundObjectForConvertion,
                    foundObjectForConvertion.Select(item => newCategoryOID).ToArray());
            }

            // The old category is deleted even when no objects were found for it.
            session.ObjectDataManager.DeleteObjects(new DS.OID[] { oldCategoryOID });
        }

        private static DS.OID[] _GetObjectOIDsByCategoryOIDs(ApplicationServer.ISession session, DS.OID contactCategoryOID)
        {
            // Looks up, one level only, the objects linked to the given category OID through the
            // ObjectCategoryOID property. The empty restriction filters none of them out.
            return session.ObjectDataManager.GetParents(
                new DS.OID[] { contactCategoryOID }, 
                new DS.TPropertyTag[] { PropertyTags.ObjectCategoryOID }, 
                new DS.TableRestriction(), 
                oneLevelOnly: true, 
                includeContainerPropertyTags: false);
        }
    }
}
