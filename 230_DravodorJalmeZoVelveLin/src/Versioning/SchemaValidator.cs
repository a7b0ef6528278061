/*
 * Moves objects off three legacy categories that are identified by fixed OIDs. A single existence
 * query checks all three, and its result array is indexed in request order. For each category that
 * exists, every object assigned to it is moved to a replacement category, and the old category
 * object is then deleted. The replacements are the mail user, address book folder and certificate
 * categories.
 */
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Encryption.Schema;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Conv = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.VelveLin.Versioning
{
  internal class SchemaValidator
  {
    internal static void FixSchema(ISession session)
    {
      // Index 0, 1 and 2 of the result correspond to the three OIDs in the order they are listed
      // here.
      bool[] resExistance = session.ObjectDataManager
        .GetExistance(new[]
        {
          Conv.OID.FromString("000000042F9CF48BBB6F4AFA883883AD7CB59291")
          , Conv.OID.FromString("00000004A5C1944B24264E418F3A8958BBDECF74")
          , Conv.OID.FromString("000000044784B9C6B3904345A4CF5AD04B6FF411")
        });

      // 4. Перенести связь объектов окружения с категориями-контактами на категории из ядра
      if (resExistance[0])
      {
        _ReplaceCategotyAndRemoveCategory(session, Conv.OID.FromString("000000042F9CF48BBB6F4AFA883883AD7CB59291"), MailUser.CategoryOID);
      }
      // 5. Привести папки адресной книги Dravodor к ядровому типу AddressBookFolder.AddressBookFolder, сохранив связки пользователь-папка
      if (resExistance[1])
      {
        _ReplaceCategotyAndRemoveCategory(session, Conv.OID.FromString("00000004A5C1944B24264E418F3A8958BBDECF74"), AddressBookFolder.Category.OID);
      }
      // The third legacy category is replaced by the certificate category.
      if (resExistance[2])
      {
        _ReplaceCategotyAndRemoveCategory(session, Conv.OID.FromString("000000044784B9C6B3904345A4CF5AD04B6FF411")
          , Certificate.Category.OID);
      }
    }

    /// <summary>
    /// Objects are reassigned before the old category is deleted, and the deletion happens even
    /// when no object uses that category.
    /// </summary>
    static void _ReplaceCategotyAndRemoveCategory(ISession session, OID oldCategoryOID, OID newCategoryOID)
    {
      var objectOIDs = _GetObjectOIDsByCategoryOIDs(session, oldCategoryOID);

      if (objectOIDs != null && objectOIDs.Length > 0)
        session.ObjectDataManager.CategoriesManager.SetObjectCategories(objectOIDs, objectOIDs.Select(item => newCategoryOID).ToArray());
      
      session.ObjectDataManager.DeleteObjects(new[] { oldCategoryOID });
    }

    static OID[] _GetObjectOIDsByCategoryOIDs(ISession session, OID contactCategoryOID)
    {
      // Finds the objects whose ObjectCategoryOID property refers to the given category.
      OID[] mailUserOIDs = session.ObjectDataManager.GetParents(
      new[] { contactCategoryOID },
      new[] { PropertyTags.ObjectCategoryOID }, default(TableRestriction), true, true);
      // Empty or unspecified OIDs are dropped, so the result can be shorter than the raw list.
      return mailUserOIDs.Where(item => !item.IsEmptyOrUnspecified()).ToArray();
    }
  }
}
