/*
 * Turns imported text into references to dictionary records for an attribute of the given
 * category. GetRecord handles single-valued OID attributes and GetRecords multi-valued ones. Both
 * check that the attribute's contained category derives from the dictionary document category and
 * that a dictionary folder is set. They then resolve each name through Dictionary.GetRecordByName,
 * which creates missing records.
 */
using System;
using System.Collections.Generic;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.FileImport.Plugin.CSV
{
/// <summary>
/// Вспомогательный класс для импорта справочных значений
/// </summary>
internal class DictionaryFieldsImporter
{
private const int OIDPropertyType = 0x0F00;   // тип однозначного OID-атрибута
private const int MVOIDPropertyType = 0x1F00; // тип многозначного OID-атрибута

/// <summary>
/// Конструктор
/// </summary>
/// <param name="session">Сессия, в рамках которой происходит работа</param>
/// <param name="category">Описание категории объектов, для которых происходит импорт</param>
public DictionaryFieldsImporter(IJalmeZoSession session, ICategoryDescriptionHolder category)
{
    // Both arguments are required; the session is used only through its Session property for
    // lookups.
    if(session == null)
        throw new ArgumentNullException("session");
    if(category == null)
        throw new ArgumentNullException("category");

    _Session = session;
    _Category = category;
}

/// <summary>
/// Обработать значение одного атрибута
/// </summary>
/// <param name="tag">Тэг аттрибута</param>
/// <param name="recordName">Входное строковое значение</param>
/// <returns>OID объекта справочника или Unspecified</returns>
public OID GetRecord(TPropertyTag tag, string recordName)
{
    // Blank input returns Unspecified before the tag type is checked, so a wrong tag with blank
    // text does not throw.
    if (string.IsNullOrWhiteSpace(recordName))
        return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

    if (tag.Type != OIDPropertyType)
        throw new ArgumentException(string.Format("{0} not OID type", tag.ToStringRepresentation()), "tag");
    // An attribute unknown to the category, one not based on dictionary documents, or one without
    // a dictionary folder yields Unspecified rather than an error.
    var attributeFieldDescription = _Category[tag];
    if (attributeFieldDescription == null)
        return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
    if (!attributeFieldDescription.ContainedCategory.IsOrInheritedFrom(DictionaryDocument.Category.OID))
        return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

    var dictionaryFolder = attributeFieldDescription.AttributeDescription.DictionaryOID;
    if (dictionaryFolder.IsEmptyOrUnspecified())
        return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

    // A name not yet in the folder is created there, so this call can add dictionary records.
    return Dictionary.GetRecordByName
        (_Session.Session, dictionaryFolder, recordName, attributeFieldDescription.ContainedCategory.Id);
    
}


/// <summary>
/// Обработать значения одного многозначного атрибута
/// </summary>
/// <param name="tag">Тэг аттрибута</param>
/// <param name="recordNames">Входные строковые значения</param>
/// <returns>Массив OID объектов справочника</returns>
public OID[] GetRecords(TPropertyTag tag, string recordNames)
{
    // Same checks as GetRecord, but blank input and failed checks return null instead of
    // Unspecified.
    if (string.IsNullOrWhiteSpace(recordNames))
        return null;
    if (tag.Type != MVOIDPropertyType)
        throw new ArgumentException(string.Format("{0} not mvOID type", tag.ToStringRepresentation()), "tag");
    
    var attributeFieldDescription = _Category[tag];
    if (attributeFieldDescription == null)
        return null;
    if (!attributeFieldDescription.ContainedCategory.IsOrInheritedFrom(DictionaryDocument.Category.OID))
        return null;

    var dictionaryFolder = attributeFieldDescription.AttributeDescription.DictionaryOID;
    if (dictionaryFolder.IsEmptyOrUnspecified())
        return null;

    var result = new List<OID>();
    // Values are separated by carriage returns, and each piece is trimmed, which also drops a
    // following line feed. Example: "A\r\n B\r\r" gives "A" and "B" and skips the two empty
    // pieces. A repeated name yields the same OID twice.
    var recordNamesArr = recordNames.Split('\r');
    if (recordNamesArr.Length > 0)
    {
        for (int i = 0; i < recordNamesArr.Length; i++)
        {
            var recordName = recordNamesArr[i];
            if (string.IsNullOrWhiteSpace(recordName))
                continue;

            var name = recordName.Trim();
            var record = Dictionary.GetRecordByName(_Session.Session, dictionaryFolder, name,
                                                    attributeFieldDescription.ContainedCategory.Id);
            if (!record.IsEmptyOrUnspecified())
            {
                result.Add(record);
            }
        }
    }

    // Returns null, not an empty array, when no record was resolved.
    if (result.Count > 0)
    {
        return result.ToArray();
    }
    return null;
}

private readonly IJalmeZoSession _Session; // текущая сессия
private readonly ICategoryDescriptionHolder _Category; //Описание категории объектов, для которых происходит импорт
}
}
