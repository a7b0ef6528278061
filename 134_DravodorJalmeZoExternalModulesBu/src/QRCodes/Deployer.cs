/*
 * Prepares the database for the QR-code features by importing five XML schema definitions embedded
 * in the executing assembly, then adding the QR settings category to the parent categories of the
 * Department category. The imports run in a fixed order, and the category link is made only after
 * all of them return.
 */
using System;
using System.Reflection;


using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.QRCodes
{
  /// <summary>
  /// Проект подготавливает БД к работе, обновляя структуру и добавляя необходимые объекты.
  /// </summary>
  internal class Deployer
  {
    private IObjectDataManager _Obj;

    public Deployer(IObjectDataManager obj)
    {
      if (obj == null)
        throw new ArgumentNullException("obj");
      _Obj = obj;
    }
    public void Deploy()
    {      
      Assembly assembly = Assembly.GetExecutingAssembly();
      // Each resource name is this namespace-qualified prefix plus a file name, e.g. prefix +
      // "Category.xml"; the prefix plus "Resources" is passed to every import as the resource base
      // name.
      const string prefix = "Dravodor.JalmeZo.ExternalModules.BusinessLogic.QRCodes.Schema.";
      const string prefixRU = prefix + "Resources";
      SchemaVersionUpdater.ImportXMLData(_Obj, assembly, prefix + "Category.xml", prefixRU, true);
      SchemaVersionUpdater.ImportXMLData(_Obj, assembly, prefix + "Category.QR with info.xml", prefixRU, true);
      SchemaVersionUpdater.ImportXMLData(_Obj, assembly, prefix + "Category.QR sign document and add signed PDF.xml", prefixRU, true);
      SchemaVersionUpdater.ImportXMLData(_Obj, assembly, prefix + "Category.QR with info from template.xml", prefixRU, true);
      SchemaVersionUpdater.ImportXMLData(_Obj, assembly, prefix + "Category.QR with persons who digitally signed.xml", prefixRU, true);

      // Runs only if none of the imports above threw.
      _Obj.CategoriesManager.AppendParentCategories(Department.Category.OID, new DS.OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes.Settings.Category.ID });
    }
  }
}
