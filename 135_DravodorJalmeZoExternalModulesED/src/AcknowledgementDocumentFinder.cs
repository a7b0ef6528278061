/*
 * Finds the outgoing document that an acknowledgement record belongs to, given the msg_id of the
 * forwarded message. FindDocument searches the acknowledgement containers for a record whose
 * msg_id matches, reads that record's parent object, and checks that the parent's category is the
 * outgoing-letter base category or derives from it. The constructor loads the tag and category
 * defaults from the schema, and callers may replace them through the public properties before
 * calling FindDocument. A failed search or a wrong category is logged and returns Unspecified,
 * while a missing object or property throws.
 */
using System;
using DS;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.TemplateLibrary.Queue;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;


namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
   /// <summary>
    /// Знаходить документ по msgID пересланого повідомлення.
   /// </summary>
   public class AcknowledgementDocumentFinder : IAcknowledgementDocumentFinder
    {
       /// <summary>
       /// Used for both the search and the property reads. It is never null after construction.
       /// </summary>
       private IObjectDataManager _Obj;
       /// <summary>
       /// Never null, because a do-nothing trace is used when none is supplied.
       /// </summary>
       private ITrace _Trace;

       /// <summary>
       /// Конструктор для AcknowledgementDocumentFinder
       /// </summary>
       /// <param name="obj">Обєкт для роботи з обєктами JalmeZo</param>
       /// <param name="trace">Трейс для запису інофрмації</param>
       public AcknowledgementDocumentFinder(IObjectDataManager obj, ITrace trace)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            _Obj = obj;
            // These are only defaults. The settable properties below can override them between
            // construction and FindDocument.
            TagMsgID = IncomingLetterExt.Attributes.msg_id.Tag;
            DocumentBaseCategoryID = OutgoingLetterExt.Category.ID;
            AcknowledgementsTag = OutgoingLetterExt.Attributes.Acknowledgements.Tag;
            _Trace = trace ?? new TraceDummy();
       }
       #region IAcknowledgementDocumentFinder Members

       /// <summary>
       /// Знаходить документ по msgID.
       /// </summary>
       /// <param name="msgID"></param>
       /// <param name="ackRecordID">Запис квитанції(повер. параметр)</param>
       /// <returns>ID документа з msgID або порожній ID якщо документ не знайдено.</returns>
       public DS.OID FindDocument(string msgID, out DS.OID ackRecordID)
       {
           // The out parameter is set first so that every early return leaves it Unspecified. Only
           // the successful path at the end overwrites it.
           ackRecordID = OID.Unspecified;
           ContentRestrictionHelper contentRestriction =
              new ContentRestrictionHelper(TagMsgID, msgID, 65536);
           TableRestrictionHelper restriction = new TableRestrictionHelper(DS.resContent.ConstVal,
               contentRestriction);

           // The search is limited to objects held under AcknowledgementsTag. No sort order is
           // given, so this code does not decide which match comes first.
           var records = _Obj.GetObjectsInContainers(new[] { AcknowledgementsTag }, restriction, default(DS.SortOrderSet));
           if (records == null || records.Length == 0)
           {
               _Trace.Error("AcknowledgementDocumentFinder.FindDocument запис з msgID=" + msgID + " не знайдено");
               return OID.Unspecified;
           }
           // Only the first match is used, and any other records with the same msg_id are ignored.
           var recordID = records[0];
           var props = _Obj.GetProperties(recordID, new[] { PropertyTags.ParentObjectOID });
           // A null result means the record does not exist. If the first returned property is not
           // the requested tag, the record is treated as having no parent.
           if (props == null)
           {
               throw new ObjectNotExists(recordID.ToStringRepresentation());
           }
           if (!props[0].PropertyTag.IsEquals(PropertyTags.ParentObjectOID))
           {
               throw new ApplicationException("No parent recID: " + recordID.ToStringRepresentation());
           }
           // The parent object of an acknowledgement record is taken to be its owning document.
           var docID = props[0].Value.GetoidVal();
           props = _Obj.GetProperties(docID, new[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID });
           if (props == null)
           {
               throw new ObjectNotExists("docID: " + docID.ToStringRepresentation());
           }
           if (!props[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID))
           {
               throw new ApplicationException("No category docID: " + docID.ToStringRepresentation());
           }
           var category = props[0].Value.GetoidVal();
           // The base category itself and any category inherited from it both pass. Any other
           // category gives a logged miss instead of an exception.
           if(!_Obj.CategoriesManager.IsOrInheritedFrom(category, DocumentBaseCategoryID))
           {
               _Trace.Error("AcknowledgementDocumentFinder.FindDocument обєкт " + docID.ToStringRepresentation() + " не є документом (категорія: " + category.ToStringRepresentation()+")");
               return OID.Unspecified;
           }
           _Trace.Verbose("AcknowledgementDocumentFinder.FindDocument знайдено документ " + docID.ToStringRepresentation() + " та запис " + recordID.ToStringRepresentation());
           // The record ID is returned only after its parent has been confirmed as a document.
           ackRecordID = recordID;
           return docID;
       }

       /// <summary>
       /// Тег на який накладаємо обмеження для msgID
       /// </summary>
       public DS.TPropertyTag TagMsgID { get; set; }

       /// <summary>
       /// Тег зі списком квиотанцій
       /// </summary>
       public DS.TPropertyTag AcknowledgementsTag { get; set; }

       /// <summary>
       /// Категорія яка є базовою для документів
       /// </summary>
       public DS.OID DocumentBaseCategoryID { get; set; }
       #endregion
   }
}
