/*
 * Gathers the data for an incoming-letter execution report. The constructor makes one call for
 * seven header properties of the letter and writes them straight into named Word form fields, so
 * the header is filled while the object is being built. It then reads the letter's resolution
 * children and task children in batches and turns them into ResolutionRow and ExecutionRow arrays,
 * which the caller writes into tables. Stored times are Windows file times, converted to local
 * DateTime values and printed as dd.MM.yyyy. Resolutions and Tasks stay null when no matching
 * child produces a row.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.IncomingLetterEx
{
    using Word = Microsoft.Office.Interop.Word;

    /// <summary>
    /// Класс, содержащий информацию для отчета по исполнению поручений с адресацией
    /// </summary>
    partial class IncominLetterExReport
    {
        /// <summary>
        /// текущий отчет, выгружаемый в Word
        /// </summary>
        public IncominLetterExReport(IJalmeZoSession session, OID documentID, Word.FormFields wordFields)
        {
            // Общие поля
            IPropertyValueHolder[] vProperties = session.GetObjectProperties(
                documentID,
                PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT,
                PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION,
                PropertyTags.CA_IncomingLetter.PR_REGNUMBER,
                PropertyTags.CA_IncomingLetter.EDMS_FIELD_CREATION_DATE_SOURCE,
                PropertyTags.CA_IncomingLetter.PR_REGNUMBER_SOURCE,
                PropertyTags.CA_IncomingLetter.EDMS_FIELD_COMPOSITION,
                PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_CONTENT);

            // These are form field names the Word template has to contain; _SetFieldValue looks
            // each one up by name.
            const string fieldKorresp = "Field_Korresp";
            const string fieldRegNumber = "Field_RegNumber";
            const string fieldRegDate = "Field_RegDate";
            const string fieldDocIndex = "Field_DocIndex";
            const string fieldDocDate = "Field_DocDate";
            const string fieldComposition = "Field_Composition";
            const string fieldContent = "Field_Content";

            // An empty or null result means the letter could not be read, and ObjectNotExists
            // carries the text form of its id.
            if (vProperties == null || vProperties.Length == 0)
            {
                throw new ObjectNotExists(string.Format("{0}", documentID.ToStringRepresentation()));
            }

            // The indexes follow the order of the requested tags: 0 correspondent, 1 creation
            // date, 2 register number, 3 source date, 4 source register number, 5 composition, 6
            // content. Reordering the request means changing every index below. The correspondent
            // is an object reference, so its display name is what gets written.
            if (vProperties[0].Exists)
            {
                OID oidSigner = vProperties[0].Property.GetoidVal();
                this._SetFieldValue(wordFields, fieldKorresp, session.GetObjectDisplayName(oidSigner));
            }

            if (vProperties[1].Exists)
            {
                // The stored value is read as a file time and converted to a DateTime; the date
                // overload of _SetFieldValue prints it as two-digit day, two-digit month and
                // four-digit year, joined by dots.
                DateTime yourDate = DateTime.FromFileTime(vProperties[1].Property.GettVal()).ToLocalTime();
                this._SetFieldValue(wordFields, fieldRegDate, yourDate);
            }

            // Index 2, the letter's own register number, goes to Field_RegNumber. Index 4, the
            // source document's number, goes to Field_DocIndex further down.
            if (vProperties[2].Exists)
            {
                string stringValue = vProperties[2].Property.GetstrVal();
                this._SetFieldValue(wordFields, fieldRegNumber, stringValue);
            }

            // The source document's date fills Field_DocDate, not the registration date field.
            if (vProperties[3].Exists)
            {
                DateTime yourDate = DateTime.FromFileTime(vProperties[3].Property.GettVal()).ToLocalTime();
                this._SetFieldValue(wordFields, fieldDocDate, yourDate);
            }

            if (vProperties[4].Exists)
            {
                string stringValue = vProperties[4].Property.GetstrVal();
                this._SetFieldValue(wordFields, fieldDocIndex, stringValue);
            }

            if (vProperties[5].Exists)
            {
                this._SetFieldValue(wordFields, fieldComposition, vProperties[5].Property.GetstrVal());
            }

            if (vProperties[6].Exists)
            {
                this._SetFieldValue(wordFields, fieldContent, vProperties[6].Property.GetstrVal());
            }

            ////Резолюции
            OID[] vChildrenResolution = session.ObjectDataManager.GetChildren(documentID, PropertyTags.CA_IncomingLetter.EDMS_RESOLUTION);
            // GetChildren returning either null or an empty array skips the whole resolution
            // section and leaves Resolutions null.
            if (vChildrenResolution != null)
            {
                if (vChildrenResolution.Length != 0)
                {
                    // This is one batched request for all children, and row n of the result
                    // belongs to vChildrenResolution[n]. Within a row, index 0 is the date, 1 the
                    // content, and 2 the executor, which is shown as Author.
                    IPropertyValueHolder[][] vResolutionProperties = session.GetObjectsProperties(
                        vChildrenResolution,
                        Resolution.Attributes.EDMS_FIELD_DATE_CREATION.Tag,
                        Resolution.Attributes.EDMS_FIELD_DOCUMENT_CONTENT.Tag,
                        PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR);
                    List<ResolutionRow> vResList = new List<ResolutionRow>();
                    for (int n = 0; n < vChildrenResolution.Length; n++)
                    {
                        var vResolutions = vResolutionProperties[n];
                        // A null property row is skipped, so the list can end up shorter than the
                        // child array. A property that is absent leaves DateTime.MinValue or a
                        // null string in the row.
                        if (vResolutions != null)
                        {
                            var vResolutionRow = new ResolutionRow();
                            if (vResolutions[0].Exists)
                            {
                                vResolutionRow.Date = DateTime.FromFileTime(vResolutions[0].Property.GettVal()).ToLocalTime();
                            }

                            if (vResolutions[1].Exists)
                            {
                                vResolutionRow.Content = vResolutions[1].Property.GetstrVal();
                            }

                            if (vResolutions[2].Exists)
                            {
                                OID oidSigner = vResolutions[2].Property.GetoidVal();
                                vResolutionRow.Author = session.GetObjectDisplayName(oidSigner);
                            }

                            vResList.Add(vResolutionRow);
                        }
                    }

                    // Resolutions is assigned only when at least one row was built, so readers
                    // must test for null rather than for an empty array.
                    if (vResList.Count > 0)
                    {
                        this.Resolutions = vResList.ToArray();
                    }
                }
            }

            ////Задания
            OID[] vChildrenTasks = session.ObjectDataManager.GetChildren(documentID, PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_EXECUTION);
            // The same null-or-empty guard applies to the task children; either case leaves Tasks
            // null.
            if (vChildrenTasks != null)
            {
                if (vChildrenTasks.Length != 0)
                {
                    // The row indexes are 0 deadline, 1 content, 2 worker (shown as Author), 3
                    // executor, 4 executor report, 5 object category and 6 route point start date.
                    IPropertyValueHolder[][] vTasksProperties = session.GetObjectsProperties(
                        vChildrenTasks,
                        PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE,
                        Resolution.Attributes.EDMS_FIELD_DOCUMENT_CONTENT.Tag,
                        Resolution.Attributes.EDMS_FIELD_WORKER.Tag,
                        PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR,
                        PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT,
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.StartDate.Tag);
                    List<ExecutionRow> vExcList = new List<ExecutionRow>();

                    for (int n = 0; n < vChildrenTasks.Length; n++)
                    {
                        var vTasks = vTasksProperties[n];

                        if (vTasks != null)
                        {
                            // A child without a category is skipped entirely. A child whose
                            // category equals the resolution category is also left out, so
                            // resolutions stored under the execution tag never appear as tasks.
                            if (vTasks[5].Exists)
                            {
                                if (!vTasks[5].Property.GetoidVal().IsEquals(Resolution.Category.OID))
                                {
                                    var vExecutionRow = new ExecutionRow();

                                    if (vTasks[0].Exists)
                                    {
                                        // The deadline becomes DatePlanned, which reaches the
                                        // table through DatePlannedStringValue.
                                        vExecutionRow.DatePlanned = DateTime.FromFileTime(vTasks[0].Property.GettVal()).ToLocalTime();
                                    }

                                    if (vTasks[1].Exists)
                                    {
                                        vExecutionRow.Content = vTasks[1].Property.GetstrVal();
                                    }

                                    if (vTasks[2].Exists)
                                    {
                                        // The worker's display name fills Author, and the
                                        // executor's display name fills Executor.
                                        OID oidSigner = vTasks[2].Property.GetoidVal();
                                        vExecutionRow.Author = session.GetObjectDisplayName(oidSigner);
                                    }

                                    if (vTasks[3].Exists)
                                    {
                                        OID oidSigner = vTasks[3].Property.GetoidVal();
                                        vExecutionRow.Executor = session.GetObjectDisplayName(oidSigner);
                                    }

                                    if (vTasks[4].Exists)
                                    {
                                        vExecutionRow.Report = vTasks[4].Property.GetstrVal();
                                    }

                                    if (vTasks[6].Exists)
                                    {
                                        // The route point start date becomes Date; when it is
                                        // missing, Date stays DateTime.MinValue.
                                        vExecutionRow.Date = DateTime.FromFileTime(vTasks[6].Property.GettVal()).ToLocalTime();
                                    }

                                    vExcList.Add(vExecutionRow);
                                }
                            }
                        }
                    }

                    // Tasks stays null when every child was skipped.
                    if (vExcList.Count > 0)
                    {
                        this.Tasks = vExcList.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Записывает значение в поле формы Word с заданным именем
        /// </summary>
        private void _SetFieldValue(Word.FormFields wordFields, string fieldName, string value)
        {
            // FormFields.Item takes its index as a ref object, so the name is boxed into a local
            // first. A name the document lacks is not handled here, and whatever Word raises
            // leaves the constructor.
            object name = fieldName;
            wordFields.Item(ref name).Result = value;
        }

        /// <summary>
        /// Записывает дату в поле формы Word в виде дд.ММ.гггг
        /// </summary>
        private void _SetFieldValue(Word.FormFields wordFields, string fieldName, DateTime value)
        {
            // The value is formatted as dd.MM.yyyy and passed on to the string overload.
            this._SetFieldValue(wordFields, fieldName, String.Format("{0:dd.MM.yyyy}", value));
        }

        /// <summary>
        /// Резолюции
        /// </summary>
        public ResolutionRow[] Resolutions
        {
            get;
            set;
        }

        /// <summary>
        /// Задания
        /// </summary>
        public ExecutionRow[] Tasks
        {
            get;
            set;
        }
    }
}
