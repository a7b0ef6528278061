/*
 * Reads the display names of fixed dictionary and address-book folder objects from the session.
 * Each property getter calls _GetName, which asks the server for the DisplayName property of one
 * OID. Nothing is cached, so every read of a property makes a fresh request.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using PropTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.NodeNames
{
  internal class NodeNamesManager : INodeNamesManager
  {
    public NodeNamesManager(IJalmeZoSession session)
    {
      if (session == null)
        throw new ArgumentNullException("session");

      _Session = session;
    }

    private string _GetName(OID id)
    {
      IPropertyValueHolder[] value = _Session.GetObjectProperties(id, new TPropertyTag[] { PropTags.DisplayName });

      IPropertyValueHolder ph;
      // Yields an empty string, not null, when the result is null or empty, when its first holder
      // is null, or when the property does not exist.
      if (value != null && value.Length > 0 && (ph = value[0]) != null && ph.Exists)
        return ph.Property.GetstrVal();

      return string.Empty;
    }

    public string DepartmentDictionaryName
    {
      get { return this._GetName(DepartmentDictionary.Folder.OID); }
    }

    public string SpecialExecutorsDictionaryName
    {
      get { return this._GetName(SpecialExecutors.DictionaryID); }
    }

    public string DepartmentHeadsDictionaryName
    {
      get { return this._GetName(DepartmentHeadsDictionary.DictionaryID); }
    }

    public string DistributionGroupEDMSDictionaryName
    {
      get { return this._GetName(DistributionGroup.DISTRIBUTION_GROUPS_DICTIONARY_ID); }
    }

    public string GlobalAddressBookName
    {
      get { return this._GetName(GlobalAddressBook.Objects.GlobalAddressBookOID); }
    }

    public string ContactPersonsDictionaryName
    {
      get { return this._GetName(AddrBooks.Schema.ContactPersonsDictionaryID); }
    }

    private IJalmeZoSession _Session;
  }
}
