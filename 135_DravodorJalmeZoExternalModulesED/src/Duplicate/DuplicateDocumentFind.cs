/*
 * Finds incoming letters in one folder that duplicate an arriving document. Find first looks for
 * letters whose sender document id equals the given one. Only if that lookup yields null or an
 * empty array does it fall back to a second search: letters with the same sender registration
 * index, created in the system no earlier than three months before the document date, whose stored
 * source creation date falls on the same calendar day. Both searches run through
 * IObjectDataManager.GetChildren over the folder's container contents with a table restriction. A
 * fallback with no match returns null rather than an empty array.
 */
using System;
using System.Collections.Generic;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DB = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using CA_IncomingLetter = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Duplicate;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Duplicate
{
    /// <summary>
    /// Поиск дубликатов документа.
    /// </summary>
    class DuplicateDocumentFind
    {
        /// <summary>
        /// Выполняет поиск дубликатов документа.
        /// </summary>
        /// <param name="obj">Интерфейс для работы с объектами EDMS.</param>
        /// <param name="incomingLettersFolderID">Идентификатор папки входящих писем для поиска документов.</param>
        /// <param name="documentSEVID">Идентификатор документа в системе отправителе.</param>
        /// <param name="documentIndexSource">Индекс документа.</param>
        /// <param name="documentDateSource">Дата документа.</param>
        /// <returns>Найденные документы-дубликаты.</returns>
        public OID[] Find(IObjectDataManager obj, OID incomingLettersFolderID, string documentSEVID, string documentIndexSource, DateTime documentDateSource)
        {
            OID[] incomingLetters = this._FindBySEVID(
                obj,
                incomingLettersFolderID,
                documentSEVID);

            // Both null and an empty array count as no match, so the fallback runs in either case.
            if (incomingLetters != null && incomingLetters.Length > 0)
            {
                return incomingLetters;
            }

            // The fallback's result is returned as is, so Find returns null when neither search
            // matches.
            incomingLetters = this._FindByRegNumberSource(
                obj,
                incomingLettersFolderID,
                documentIndexSource,
                documentDateSource);

            return incomingLetters;
        }

        /// <summary>
        /// Выполняет поиск документов по номеру документа отправителя.
        /// </summary>
        /// <param name="obj">Интерфейс для работы с объектами EDMS.</param>
        /// <param name="incomingLettersFolderID">Идентификатор папки входящих писем для поиска документов.</param>
        /// <param name="documentIndexSource">Индекс документа.</param>
        /// <param name="documentDateSource">Дата документа.</param>
        /// <returns>Найденные документы-дубликаты.</returns>
        private OID[] _FindByRegNumberSource(IObjectDataManager obj, OID incomingLettersFolderID, string documentIndexSource, DateTime documentDateSource)
        {
            // AddMonths clamps the day to the target month's length, so a document dated 31 May
            // gives 28 February (29 in a leap year) as the lower bound.
            DateTime checkDate = documentDateSource.AddMonths(-3);

            // The window filters on the object's creation time in this system, not on the sender's
            // date. A letter stored more than three months before the document date is never found
            // by this path.
            PropertyRestrictionHelper periodRestriction = new PropertyRestrictionHelper(
                DB.PropertyTags.ObjectCreationTime,
                checkDate,
                relopGE.ConstVal);

            TableRestrictionHelper periodTableRestriction = new TableRestrictionHelper(
                resProperty.ConstVal,
                new PropertyRestrictionHelper[] { periodRestriction  });

            PropertyRestrictionHelper regNumberSourceRestriction = new PropertyRestrictionHelper(
                CA_IncomingLetter.PR_REGNUMBER_SOURCE,
                documentIndexSource,
                relopEQ.ConstVal);

            TableRestrictionHelper regNumberSourceTableRestriction = new TableRestrictionHelper(
                resProperty.ConstVal,
                new PropertyRestrictionHelper[] { regNumberSourceRestriction });

            // Both conditions must hold: same registration index and created on or after the lower
            // bound.
            TableRestrictionHelper andTableRestriction = new TableRestrictionHelper(
                  resAND.ConstVal,
                  new TableRestrictionHelper[]
                {
                    regNumberSourceTableRestriction,
                    periodTableRestriction
                });

            List<OID> retValue = new List<OID>();


            // Only the single given folder is searched, and the AND restriction is applied to its
            // contents.
            OID[] incomingLetters = obj.GetChildren(
                new OID[] { incomingLettersFolderID },
                new TPropertyTag[] { MessagesFolder.PR_CONTAINER_CONTENTS },
                (TableRestriction)andTableRestriction);

            if (incomingLetters == null || incomingLetters.Length == 0)
            {
                return null;
            }

            // One property is requested per letter, so props[i] lines up with incomingLetters[i].
            ObjectProperty[][] props = obj.GetProperties(incomingLetters,
                new TPropertyTag[] { CA_IncomingLetter.EDMS_FIELD_CREATION_DATE_SOURCE });

            for (int i = 0; i < incomingLetters.Length; i++)
            {
                // A letter whose property set is null, or whose first property is not the source
                // creation date, is skipped rather than treated as a match.
                if (props[i] != null && props[i][0].PropertyTag.IsEquals(CA_IncomingLetter.EDMS_FIELD_CREATION_DATE_SOURCE))
                {
                    // The stored value is read as a Windows file time and turned into a local
                    // DateTime before its date is compared.
                    DateTime creationDateSource = DateTime.FromFileTime(props[i][0].Value.GettVal()).ToLocalTime();

                    // Only the calendar day is compared. A letter stamped 23:59 matches a document
                    // dated 00:10 on the same day, but not one dated the next day.
                    if (creationDateSource.Date == documentDateSource.Date)
                    {
                        retValue.Add(incomingLetters[i]);
                    }
                }
            }

            // The method never returns an empty array, so callers must check for null.
            if (retValue.Count > 0)
            {
                return retValue.ToArray();
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Выполняет поиск документов по идентификатору документа отправителя.
        /// </summary>
        /// <param name="obj">Интерфейс для работы с объектами EDMS.</param>
        /// <param name="incomingLettersFolderID">Идентификатор папки входящих писем для поиска документов.</param>
        /// <param name="documentSEVID">Идентификатор документа в системе отправителе.</param>
        /// <returns>Найденные документы-дубликаты.</returns>
        private OID[] _FindBySEVID(IObjectDataManager obj, OID incomingLettersFolderID, string documentSEVID)
        {
            // This is an exact equality match on the sender document id attribute, with no date
            // limit.
            PropertyRestrictionHelper documentSEVIDRestriction = new PropertyRestrictionHelper(
                IncomingLetterExt.Attributes.document_id.Tag,
                documentSEVID,
                relopEQ.ConstVal);

            TableRestrictionHelper documentSEVIDTableRestriction = new TableRestrictionHelper(
                resProperty.ConstVal,
                new PropertyRestrictionHelper[] { documentSEVIDRestriction });

            // The GetChildren result is passed back unfiltered, and Find treats null and empty
            // alike.
            return obj.GetChildren(new OID[] { incomingLettersFolderID },
                                                        new TPropertyTag[] { MessagesFolder.PR_CONTAINER_CONTENTS },
                                                        (TableRestriction)documentSEVIDTableRestriction);
        }
    }
}
