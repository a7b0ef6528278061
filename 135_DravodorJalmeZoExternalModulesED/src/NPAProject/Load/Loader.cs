/*
 * Builds an NPADocument from stored object data. LoadNPA asks the object data manager for six NPA
 * attributes in a single call and reads the answer by position, checking each slot's tag before
 * copying its value. It then makes a second call to turn the project type reference into the
 * type's unique name. A missing object raises ObjectNotExists, and a missing or malformed project
 * type raises ApplicationException.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Schema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using CategoriesSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;




namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject.Load
{
  /// <summary>
  /// Stateless apart from the injected manager, so one instance can serve repeated LoadNPA calls.
  /// </summary>
  public class Loader : ILoader
  {

    #region Ctor
    private IObjectDataManager _Obj;
    /// <summary>
    /// A null manager is rejected here, so LoadNPA never has to check _Obj.
    /// </summary>
    public Loader(IObjectDataManager obj)
    {
      if (obj == null)
        throw new ArgumentNullException("obj");
      _Obj = obj;
      
    }
    #endregion


    #region LoadNPA

    /// <summary>
    /// Загрузка НПА
    /// </summary>
    /// <param name="npaDocumentID">ID НПА.</param>
    /// <exception cref="ObjectNotExists">Если объект отсутствыует.</exception>
    public NPADocument LoadNPA(DS.OID npaDocumentID)
    {
      NPADocument doc = new NPADocument();
      doc.ID = npaDocumentID;
      // The requested tag order fixes the slot order the checks below rely on: 0 GUID, 1 stage, 2
      // name, 3 content, 4 project type, 5 URN.
      DS.ObjectProperty[] propList =  _Obj.GetProperties(npaDocumentID,
        new[]{  Schema.SEV.NPADocument.Attributes.NPAGuid.Tag,
                Schema.SEV.NPADocument.Attributes.NPAStage.Tag,
                Schema.SEV.NPADocument.Attributes.DocumentName.Tag,
                Schema.SEV.NPADocument.Attributes.Content.Tag,
                Schema.SEV.NPADocument.Attributes.ProjectType.Tag,
                Schema.SEV.NPADocument.Attributes.URN.Tag}
        );
      // A null result is treated as "object absent", not as "no properties".
      if(propList == null)
        throw new ObjectNotExists("npaDocumentID: " + npaDocumentID.ToStringRepresentation());

      // For slots 0 to 3 and 5, a tag that does not match just leaves that NPADocument property at
      // its default (null, or 0 for Stage) instead of failing.
      if(Schema.SEV.NPADocument.Attributes.NPAGuid.Tag.IsEquals(propList[0].PropertyTag))
        doc.NPAGuid = propList[0].Value.GetstrVal();
      if (Schema.SEV.NPADocument.Attributes.NPAStage.Tag.IsEquals(propList[1].PropertyTag))
        doc.Stage = propList[1].Value.GetlVal();
      if (Schema.SEV.NPADocument.Attributes.DocumentName.Tag.IsEquals(propList[2].PropertyTag))
        doc.Name = propList[2].Value.GetstrVal();
      if (Schema.SEV.NPADocument.Attributes.Content.Tag.IsEquals(propList[3].PropertyTag))
        doc.Description = propList[3].Value.GetstrVal();
      

      string npaTypeUniqueName;
      // Unlike the other attributes, the project type is mandatory: without it the else branch
      // throws, so TypeCode is never left unset on a returned document.
      if (Schema.SEV.NPADocument.Attributes.ProjectType.Tag.IsEquals(propList[4].PropertyTag))
      {
        DS.OID projTypeID = propList[4].Value.GetoidVal();
        // The project type attribute holds an OID of a category record, which is looked up again
        // to get its UniqueName.
        DS.ObjectProperty[] projTypeAttrList = _Obj.GetProperties(projTypeID
          , new[] { CategoriesSchema.PropertyTags.UniqueName }
          );
        
        if(projTypeAttrList == null)
          throw new ObjectNotExists("projTypeID: " + projTypeID.ToStringRepresentation());
        // The single requested tag must come back in slot 0, otherwise the type record counts as
        // malformed.
        if (!CategoriesSchema.PropertyTags.UniqueName.IsEquals(projTypeAttrList[0].PropertyTag))
          throw new ApplicationException("NPA project type record " + projTypeID.ToStringRepresentation() + " must have unique name property");

        // UniqueName is read as a wide string, while the NPA's own text attributes above are read
        // with GetstrVal.
        npaTypeUniqueName = projTypeAttrList[0].Value.GetwstrVal();
      }
      else
        throw new ApplicationException("NPA Project has no 'SEV NPA Project Type' " + npaDocumentID.ToStringRepresentation());

      doc.TypeCode = npaTypeUniqueName;


      if (Schema.SEV.NPADocument.Attributes.URN.Tag.IsEquals(propList[5].PropertyTag))
        doc.URN = propList[5].Value.GetstrVal();


      


      return doc;
    }
    #endregion
  }
}
