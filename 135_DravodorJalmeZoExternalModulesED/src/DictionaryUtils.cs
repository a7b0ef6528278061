/*
 * Resolves and creates dictionary records through IObjectDataManager. Correspondent reads an
 * organization code and display name from stored objects, either in bulk for a list of IDs or from
 * one queue record, and its constructor validates every instance. Dictionary.FindOrCreateRecord
 * first accepts an existing record ID. It then locates the dictionary bound to a document category
 * field and searches it by unique name, by contact person code and by display name. Only after all
 * of these miss does it create a record, and _CreateDictionaryRecord chooses that record's
 * category from the folder's allowed types or from the dictionary's category schema.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using DS;
using OID = DS.OID;
using OIDHelper = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;


namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
  /// <summary>
  /// Immutable after construction: the setters are private and the constructor rejects an empty or
  /// unspecified ID and a null or empty name or code, so every instance carries all three values.
  /// </summary>
  public class Correspondent
  {
    public  Correspondent(OID id, string name, string code)
    {
      if (id.IsEmptyOrUnspecified())
        throw new ArgumentException("id");
      if (string.IsNullOrEmpty(name))
        throw new ArgumentException("name");
      if (string.IsNullOrEmpty(code))
        throw new ArgumentException("code");
      ID = id;
      Name = name;
      Code = code;
    }
    public string Name { get; private set; }
    
    public string Code { get; private set; }

    public OID ID { get; private set; }

    /// <summary>
    /// Загружает справочные данные с корреспондентами
    /// </summary>
    public static System.Collections.Generic.Dictionary<OID, Correspondent> Load(IObjectDataManager obj, OID[] correspIDs)
    {
      if (obj == null)
        throw new ArgumentNullException("obj");
      if ((correspIDs == null) || (correspIDs.Length == 0))
        throw new ArgumentException("correspIDs");

      // The result is keyed with the comparer from the converters' OID helper. Assigning through
      // the indexer means a duplicate ID in correspIDs leaves a single entry, the last one read.
      var result = new System.Collections.Generic.Dictionary<OID, Correspondent>(OIDHelper.EqualityComparer.Instance);
      // One batched read: allValues[i] holds the properties of correspIDs[i], and within each row
      // index 0 is OrganizationId and index 1 is DisplayName, in the order requested here. The
      // loop depends on both of these orders.
      var allValues = obj.GetProperties(correspIDs, Schema.SEV.Correspondent.OrganizationId.Tag, PropertyTags.DisplayName);
      for (var i = 0; i < correspIDs.Length; i++)
      {
        var corrID = correspIDs[i];
        var values = allValues[i];
        // A null row means the object does not exist, and this aborts the whole load rather than
        // skipping that one ID.
        if (values == null)
          throw new ObjectNotExists("corrID:" + corrID.ToStringRepresentation());

        // A different tag in the first slot is treated as the object having no OrganizationId.
        // Such an ID is silently left out, so the result can hold fewer entries than correspIDs.
        if (!values[0].PropertyTag.IsEquals(Schema.SEV.Correspondent.OrganizationId.Tag))
          continue;

        // Without a DisplayName the name falls back to the OID's string form, so the constructor's
        // non-empty name check still passes.
        var name = corrID.ToStringRepresentation();
        if (values[1].PropertyTag.IsEquals(PropertyTags.DisplayName))
          name = values[1].Value.GetstrVal();
        // The code is read as a wide string. An empty value here makes the constructor throw,
        // which ends the whole load.
        var code = values[0].Value.GetwstrVal();
        result[corrID] = new Correspondent(corrID, name, code);
      }
      return result;
    }

    public static Correspondent[] LoadFromQueueRecord(IObjectDataManager obj, OID queueRecordID)
    {
      if (obj == null)
        throw new ArgumentNullException("obj");
      if (queueRecordID.IsEmptyOrUnspecified())
        throw new ArgumentException("queueRecordID.IsEmptyOrUnspecified", "queueRecordID");
      // Unlike Load, both OrganizationID and OrganizationName are mandatory here: a missing one
      // throws instead of being skipped or replaced by a fallback.
      var values = obj.GetProperties(queueRecordID, Schema.SEV.Acknowledgement.Attributes.OrganizationID.Tag, Schema.SEV.Acknowledgement.Attributes.OrganizationName.Tag);
      if (values == null)
        throw new ObjectNotExists("queueRecordID:" + queueRecordID.ToStringRepresentation());
      if (!values[0].PropertyTag.IsEquals(Schema.SEV.Acknowledgement.Attributes.OrganizationID.Tag))
        throw new ApplicationException("queueRecordID: " + queueRecordID.ToStringRepresentation() + " has no OrganizationID.Tag property");

      if (!values[1].PropertyTag.IsEquals(Schema.SEV.Acknowledgement.Attributes.OrganizationName.Tag))
        throw new ApplicationException("queueRecordID: " + queueRecordID.ToStringRepresentation() + " has no OrganizationName.Tag property");

      var code = values[0].Value.GetstrVal();
      var name = values[1].Value.GetstrVal();

      // The queue record's own ID becomes the correspondent ID, and the result is always a
      // one-element array.
      var result = new Correspondent(queueRecordID, name, code);

      return new[] {result};
    }
  }

  /// <summary>
  /// Wraps one IObjectDataManager; every lookup and creation goes through it, and nothing is cached
  /// between calls.
  /// </summary>
  public class Dictionary : IJalmeZoDictionary
  {
    private IObjectDataManager _Obj;
    public Dictionary(IObjectDataManager obj)
    {
      _Obj = obj ?? throw new ArgumentNullException("obj");
    }

    /// <summary>
    /// Runs the same search without the contact-person step, because contactsSearchCode is passed
    /// as null.
    /// </summary>
    public OID FindOrCreateRecord(OID recordID, string recordUniqueName, string recordName, OID documentTypeCategory, TPropertyTag propertyTag)
    {
      return FindOrCreateRecord(recordID, recordUniqueName, recordName, documentTypeCategory, propertyTag, null);
    }

    /// <summary>
    /// Ищет в справочнике запись с заданным ID или recordUniqueName. Если не находит, то создает новую.
    /// </summary>
    /// <param name="recordID">ID записи</param>
    /// <param name="recordUniqueName">Код записи</param>
    /// <param name="recordName">Имя записи</param>
    /// <param name="documentTypeCategory">Категория документа с прототипом поля</param>
    /// <param name="propertyTag">Тэг ПОЛЯ</param>
    /// <returns>OID.Unspecified если справочник не найден</returns>
    public OID FindOrCreateRecord(OID recordID, string recordUniqueName, string recordName, OID documentTypeCategory, TPropertyTag propertyTag, string contactsSearchCode)
    {
      // если идентификатор указан, и есть в базе, то вернем его
      if (!recordID.IsEmptyOrUnspecified() && _Obj.GetExistance(recordID))
          return recordID;

      // выберем справочник запись которого нам нужно найти
      var dictionaryOID = _GetDictionaryFromPropertyTag(documentTypeCategory, propertyTag);
      // A recordID that is set but absent from the store falls through to here and is not reused
      // later, so a created record always gets a fresh OID.
      if (dictionaryOID.IsEmptyOrUnspecified())
        return OIDHelper.Unspecified;

      // По Уникальному имени ищем в справочнике
      var resultRecordID = GetRecordByName(dictionaryOID, recordUniqueName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
      // The searches run in a fixed order (unique name, then contact persons, then display name)
      // and the first hit wins. A unique-name match therefore takes precedence over a record with
      // the same display name.
      if (!resultRecordID.IsEmptyOrUnspecified())
        return resultRecordID;

      // Ищем по контактным лицам
      if (!string.IsNullOrWhiteSpace(contactsSearchCode))
      {
        // Matches UniqueName case-insensitively on the entries in each record's contact persons
        // field. The outer resSubRestriction applies the inner AND to that sub-table of the
        // dictionary's documents.
        var subRestriction = new ContentRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, contactsSearchCode,
            flIgnoreCase.ConstVal);
        var innerRestrictions = new TableRestrictionHelper(resAND.ConstVal,
            new IRestrictionHelper[] {subRestriction});
        var subRestrictions = new SubRestrictionHelper(Schema.PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS, innerRestrictions);
        var resRestriction = new TableRestrictionHelper(resSubRestriction.ConstVal,
            new IRestrictionHelper[] {subRestrictions});
        var foundIDs = _Obj.GetChildren(new[] {dictionaryOID}, new[] {BusinessLogic.Schema.Dictionary.Attributes.Documents.Tag}, resRestriction);
        // Only the first match is used when several records share the contact code.
        if (foundIDs != null && foundIDs.Length > 0)
          return foundIDs[0];
      }

      // По отображаемому имени ищем в справочнике
      resultRecordID = GetRecordByName(dictionaryOID, recordName, PropertyTags.DisplayName);
      if (!resultRecordID.IsEmptyOrUnspecified())
        return resultRecordID;

      // запись не найдена - создадим ее
      resultRecordID = _CreateDictionaryRecord(OIDHelper.Unspecified, recordName, dictionaryOID, recordUniqueName);

      return resultRecordID;
    }

    public OID GetRecordByName(OID dictionaryID, string displayName, TPropertyTag displayNameTag)
    {
      var strDisplayNameProp = ObjectPropertyBuilder.Create(displayName, displayNameTag);
      // flFullString requires the whole stored value to equal the given text rather than contain
      // it. The first child found is returned, or Unspecified when there is none.
      var displayNameRes = new ContentRestrictionHelper(displayNameTag, strDisplayNameProp, flFullString.ConstVal);
      var res = new TableRestrictionHelper(resAND.ConstVal, displayNameRes);
      var children = _Obj.GetChildren(
        new[] { dictionaryID }, 
        new[] { BusinessLogic.Schema.Dictionary.Attributes.Documents.Tag }, 
        res);
      
      return children == null || children.Length == 0 ? OIDHelper.Unspecified : children[0];
    }

    /// <summary>
    /// Выбирает и создает справочник по категории документа и событию
    /// </summary>
    /// <param name="categoryOID">Категория документа</param>
    /// <param name="tag">Тэг события</param>
    /// <returns>OID родителя для событий, OID.Unspecified если не найден </returns>
    private OID _GetDictionaryFromPropertyTag(OID categoryOID, TPropertyTag tag)
    {
      var result = OIDHelper.Unspecified;
      // Without a category or a tag there is no field to look up, so the result stays Unspecified.
      if (categoryOID.IsEmptyOrUnspecified() || tag.IsEmpty())
        return result;
      // Asks the category schema for the description of the tag's attribute in this category. Only
      // DictionaryOID of the first description is used, and any missing level of the jagged result
      // leaves Unspecified.
      AttributeDescription[][] categoryAttributesDesc = _Obj.CategoriesManager.GetAttributeDescriptionFromPropertyIds(
                      new []{categoryOID}, 
                      new[]{new[] {tag.Id}}, 
                      AttributeDescription.Fields.ContainedCategoryOID
                      | AttributeDescription.Fields.ParentCategoryOID
                      | AttributeDescription.Fields.DictionaryOID);
      
      if(categoryAttributesDesc == null)
        return result;
      if(categoryAttributesDesc != null && categoryAttributesDesc.Length > 0 && 
        categoryAttributesDesc[0] != null && categoryAttributesDesc[0].Length > 0)
      {
        var attrDesc = categoryAttributesDesc[0][0];
        if(attrDesc != null)
          result = attrDesc.DictionaryOID;
      }
      return result;
    }

    /// <summary>
    /// Создает запись в справочнике
    /// </summary>
    /// <param name="recordID">OID будущей записи, если не указан ожидается что его выберет сервер</param>
    /// <param name="recordName">Имя записи</param>
    /// <param name="dictionaryID">OID справочника в котором создавать запись</param>
    /// <returns>OID созданной записи</returns>
    private OID _CreateDictionaryRecord(OID recordID, string recordName, OID dictionaryID, string recordUniqueName)
    {
      // The new OID is generated on the dictionary's _base, so the record lives in the same base
      // as its dictionary.
      if (recordID.IsEmptyOrUnspecified())
        recordID = OIDHelper.NewOID(dictionaryID._base);
      var documentCategory = DictionaryDocument.Category.OID;
      var documentsTag = BusinessLogic.Schema.Dictionary.Attributes.Documents.Tag;
      // по его категории выясняем какой тип папки можно создавать в нем
      var dictionaryCategory = _Obj.CategoriesManager.GetObjectCategory(dictionaryID);
      var availableTypes = _Obj.GetChildren(dictionaryID, BusinessLogic.Schema.Folder.Attributes.DocumentTypesAvailableToCreate.Tag);
      // The record category is the folder's single allowed document type when there is exactly
      // one. Otherwise it is the ContainedCategoryOID of the Documents attribute in the
      // dictionary's category, and if that lookup yields nothing the DictionaryDocument category
      // set above remains.
      if (availableTypes != null && availableTypes.Length == 1)
      {
        documentCategory = availableTypes[0];
      }
      else
      {
        AttributeDescription[][] categoryAttributesDesc = _Obj.CategoriesManager.GetAttributeDescriptionFromPropertyIds(
                      new[] { dictionaryCategory },
                      new[] { new[] { documentsTag.Id } },
                      AttributeDescription.Fields.ContainedCategoryOID
                      | AttributeDescription.Fields.ParentCategoryOID
                      | AttributeDescription.Fields.DictionaryOID);
        if (categoryAttributesDesc != null && categoryAttributesDesc.Length > 0 &&
            categoryAttributesDesc[0] != null && categoryAttributesDesc[0].Length > 0)
        {
          var attrDesc = categoryAttributesDesc[0][0];
          if (attrDesc != null)
            documentCategory = attrDesc.ContainedCategoryOID;
        }
      }

      var createData = new List<ObjectProperty>();
      createData.Add(ObjectPropertyBuilder.Create(documentCategory, PropertyTags.ObjectCategoryOID));
      // The display name falls back to the unique name. For example, a blank recordName with
      // recordUniqueName "A1" stores DisplayName "A1" and UniqueName "A1"; with both blank, only
      // the category is stored.
      if (string.IsNullOrWhiteSpace(recordName))
        recordName = recordUniqueName;
      if (!string.IsNullOrWhiteSpace(recordName))
        createData.Add(ObjectPropertyBuilder.Create(recordName, PropertyTags.DisplayName));
      if (!string.IsNullOrWhiteSpace(recordUniqueName))
        createData.Add(ObjectPropertyBuilder.Create(recordUniqueName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName));

      // Creates the record under the dictionary's Documents attribute with the chosen OID, and
      // that same OID is returned.
      _Obj.CreateObjectWithOID(dictionaryID, documentsTag, recordID, createData.ToArray());
      return recordID;
    }
  }
}
