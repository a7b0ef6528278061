/*
 * Reads a batch of document objects with one GetProperties call and turns each document that
 * returned a property row into an SEVInfo. The SEVInfo constructor then runs its own queries over
 * that document's routes and route points to collect tasks. The four Tag properties choose which
 * attributes are read as document id, organization id, organization name and message id. They are
 * read at call time, so a caller can replace them before calling GetInformationFromDocuments.
 * Values are taken by position and checked against the expected tag. A slot with a different tag
 * is treated as absent and leaves its default.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.XMLTask.Attributes;
using CA_IncomingLetter = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Возвращает записи в журнале ВДЛ по заданным документам.
    /// </summary>
    public class SEVInfoLoader
    {
        #region Закрытые поля

        /// <summary>
        /// Сессия пользователя.
        /// </summary>
        private IObjectDataManager _Obj;

        #endregion

        #region Конструктор

        /// <summary>
        /// Инициализирует новый экземпляр.
        /// </summary>
        /// <param name="obj">Объект для работы с объектами БД.</param>
        /// <exception cref="ArgumentException">
        /// Если <paramref name="obj"/> равен <c>null</c>.
        /// </exception>
        public SEVInfoLoader(IObjectDataManager obj)
        {
            // The exception thrown is ArgumentNullException, which derives from ArgumentException,
            // so it matches the documented exception type.
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));

            // These defaults come from the IncomingLetterExt attributes. The public setters can
            // swap them, and both the request and the tag checks below use the current values.
            TagDocumentID = IncomingLetterExt.Attributes.document_id.Tag;
            TagOrgID = IncomingLetterExt.Attributes.to_org_id.Tag;
            TagOrgName = IncomingLetterExt.Attributes.to_org_name.Tag;
            TagMsgID = IncomingLetterExt.Attributes.msg_id.Tag;
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Тэг свойства идентификатора сообщения.
        /// </summary>
        public TPropertyTag TagMsgID
        {
            // Requested at index 6 and compared there before XMLMsgID is filled.
            get; set;
        }

        /// <summary>
        /// Тэг свойства идентификатора документа ВДЛ.
        /// </summary>
        public TPropertyTag TagDocumentID
        {
            // Requested at index 0. Its value becomes the XMLDocumentID passed to SEVInfo.
            get; set;
        }

        /// <summary>
        /// Тэг свойства OrgID.
        /// </summary>
        public TPropertyTag TagOrgID
        {
            // Requested at index 1 and passed to SEVInfo as OrgID.
            get; set;
        }

        /// <summary>
        /// Тэг свойства OrgName.
        /// </summary>
        public TPropertyTag TagOrgName
        {
            // Requested at index 2 and passed to SEVInfo as OrgName.
            get; set;
        }

        #endregion

        #region Открытые методы

        /// <summary>
        /// Возвращает информацию для ВДЛ (свойства заданных в качестве параметра объектов данных).
        /// </summary>
        /// <param name="documents">Идентификаторы объектов вложений.</param>
        /// <returns>Информация об объектах или <c>null</c>.</returns>
        /// <exception cref="ArgumentException">
        /// Если <paramref name="documents"/> равен <c>null</c> или его длинна равна 0.
        /// </exception>
        public SEVInfo[] GetInformationFromDocuments(OID[] documents)
        {
            // Null or empty input throws, so a null return always means that no document yielded a
            // property row.
            if(documents == null || documents.Length == 0)
            {
                throw new ArgumentException("documents", "documents");
            }

            // The order of this tag array fixes the indices 0 to 12 used below. Inserting or
            // removing a tag shifts every later index and requires updating each props[n] check.
            ObjectProperty[][] allprops = _Obj.GetProperties(documents,
                new TPropertyTag[] { TagDocumentID, TagOrgID, TagOrgName,
                CA_IncomingLetter.EDMS_FIELD_CREATION_DATE_SOURCE, CA_IncomingLetter.PR_REGNUMBER_SOURCE,
                IncomingLetterExt.Attributes.DocumentPurpose.Tag,
                TagMsgID,
                IncomingLetterExt.Attributes.NPADescription.Tag,
                IncomingLetterExt.Attributes.NPAGuid.Tag,
                IncomingLetterExt.Attributes.NPAName.Tag,
                IncomingLetterExt.Attributes.NPAProjectTypeCode.Tag,
                IncomingLetterExt.Attributes.NPAStage.Tag,
                IncomingLetterExt.Attributes.NPAURN.Tag});

            List<SEVInfo> res = new List<SEVInfo>();
            for(int i = 0; i < documents.Length; i++)
            {
                // Rows are assumed to be parallel to documents. A null row skips that document, so
                // the result can be shorter than the input and is not index-aligned with it.
                ObjectProperty[] props = allprops[i];
                if(props != null)
                {
                    string documentID = null, orgID = null, orgName = null;
                    // DateTime.MinValue stays as the marker for a missing source registration
                    // date.
                    DateTime regDateSource = DateTime.MinValue;
                    string regNumberSource = null;

                    if(props[0].PropertyTag.IsEquals(TagDocumentID))
                    {
                        documentID = props[0].Value.GetstrVal();
                    }
                    if(props[1].PropertyTag.IsEquals(TagOrgID))
                    {
                        orgID = props[1].Value.GetstrVal();
                    }
                    if(props[2].PropertyTag.IsEquals(TagOrgName))
                    {
                        orgName = props[2].Value.GetstrVal();
                    }
                    if(props[3].PropertyTag.IsEquals(CA_IncomingLetter.EDMS_FIELD_CREATION_DATE_SOURCE))
                    {
                        // The stored value is a Windows file time, a count of 100-nanosecond
                        // ticks, and it is converted to local time.
                        regDateSource = DateTime.FromFileTime(props[3].Value.GettVal()).ToLocalTime();
                    }
                    if(props[4].PropertyTag.IsEquals(CA_IncomingLetter.PR_REGNUMBER_SOURCE))
                    {
                        regNumberSource = props[4].Value.GetstrVal();
                    }

                    // SEVInfo is built before the optional fields because those have public
                    // setters. Its constructor adds extra route and point queries for each
                    // document.
                    SEVInfo sev = new SEVInfo(_Obj, documents[i], documentID, orgID, orgName, regDateSource, regNumberSource);

                    if(props[5].PropertyTag.IsEquals(IncomingLetterExt.Attributes.DocumentPurpose.Tag))
                    {
                        // The purpose is read as an object id.
                        sev.PurposeID = props[5].Value.GetoidVal();
                    }
                    else
                    {
                        // A document with no purpose attribute still gets a purpose, the
                        // PurposeInformation_0_ID default.
                        sev.PurposeID = DocumentPurpose.PurposeInformation_0_ID;
                    }

                    if( props[6].PropertyTag.IsEquals(TagMsgID))
                    {
                        // XMLMsgID stays null when the message id tag is absent.
                        sev.XMLMsgID = props[6].Value.GetstrVal();
                    }

                    if(props[7].PropertyTag.IsEquals(IncomingLetterExt.Attributes.NPADescription.Tag))
                    {
                        string val = props[7].Value.GetstrVal();
                        sev.NPADescription = val;
                    }

                    if(props[8].PropertyTag.IsEquals(IncomingLetterExt.Attributes.NPAGuid.Tag))
                    {
                        string val = props[8].Value.GetstrVal();
                        sev.NPAGuid = val;
                    }

                    if(props[9].PropertyTag.IsEquals(IncomingLetterExt.Attributes.NPAName.Tag))
                    {
                        string val = props[9].Value.GetstrVal();
                        sev.NPAName = val;
                    }

                    if(props[10].PropertyTag.IsEquals(IncomingLetterExt.Attributes.NPAProjectTypeCode.Tag))
                    {
                        string val = props[10].Value.GetstrVal();
                        sev.NPAProjectTypeCode = val;
                    }

                    if(props[11].PropertyTag.IsEquals(IncomingLetterExt.Attributes.NPAStage.Tag))
                    {
                        // NPAStage is an int read with GetlVal. It stays 0 when the attribute is
                        // absent.
                        int val = props[11].Value.GetlVal();
                        sev.NPAStage = val;
                    }

                    if(props[12].PropertyTag.IsEquals(IncomingLetterExt.Attributes.NPAURN.Tag))
                    {
                        string val = props[12].Value.GetstrVal();
                        sev.NPAURN = val;
                    }

                    res.Add(sev);
                }
            }

            // An empty result is returned as null, not as an empty array.
            return res.Count > 0 ? res.ToArray() : null;
        }
        
        #endregion
    }
}
