/*
 * Collects report rows about controlled documents and their tasks. Assigning SourceDataObject
 * picks a loading path by the object's category, and every path ends in _FillReportData, which
 * appends one ControlableDocument per task to the list that DocumentData returns. For a task, the
 * document is its parent. For an incoming letter, the user picks tasks in a modal dialog and each
 * picked task is opened and read. For a resolution, the parent document is used and extra
 * correspondent, source and outgoing-letter fields are filled. The row list is never cleared, so
 * repeated assignments append rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.EDMS;

namespace Dravodor.JalmeZo.EDMS.Reporting.Control
{
    internal class ControlableDocumentLocalReport : LocalReportHelper
    {
        /// <summary>
        /// Compared with the integer type of a property tag. A tag of this type holds several
        /// object references, and their display names are joined. A tag of any other type is read
        /// as a single reference.
        /// </summary>
        private const int MultiValuedIndexPropertyType = 7936;

        public ControlableDocumentLocalReport(IReportingInplaceForm reportingInplaceForm)
            : base(reportingInplaceForm)
        {
        }
        /// <summary>
        /// Rows built so far, in the order the tasks were processed; items are only added here,
        /// never removed.
        /// </summary>
        List<ControlableDocument> _ControlableDocument = new List<ControlableDocument>();

        public OID ReportOID { get; set; }

        public override IObjectHolder SourceDataObject
        {
            get
            {
                return base.SourceDataObject;
            }
            set
            {
                // The base setter runs first, so Session and the stored object are in place before
                // any loading; assigning null stores it and loads nothing.
                base.SourceDataObject = value;
                if (value != null)
                {
                    // The three category checks are separate ifs, not else-ifs. An object whose
                    // category inherited from more than one of these categories would be loaded
                    // once per match and add several rows.
                    if ((SourceDataObject.Category.IsOrInheritedFrom(CA_Task.CategoryId)))
                    {
                        this._LoadReportDataForTask(SourceDataObject);
                        base.Session.ObjectDataManager.GetChildren(SourceDataObject.Category.Id, JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.Templates.Tag);
                    }
                    if (SourceDataObject.Category.IsOrInheritedFrom(CA_IncomingLetter.CategoryId)) //загрузка данных для документа
                    {
                        this._LoadReportDataForDocument(SourceDataObject);
                    }
                    if (SourceDataObject.Category.IsOrInheritedFrom(SB_Resolution.CategoryId))
                    {
                        this._LoadReportDataForResolution(SourceDataObject);
                    }
                }
            }
        }

        /// <summary>
        /// Works like the task path but uses the resolution's parent as the document and sets
        /// isResolution, which adds the correspondent, source, control and outgoing-letter fields
        /// to the row.
        /// </summary>
        private void _LoadReportDataForResolution(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder sourceDataObjectHolder)
        {
            this._FillReportData(sourceDataObjectHolder.Parent, sourceDataObjectHolder, true);

        }

        public System.IO.Stream ReportEmbeddedResource { get; set; }

        /// <summary>
        /// Lets the user pick the document's tasks in TaskChoisedForm and adds one row per picked
        /// task. Confirming with no selection adds nothing. Any result other than OK throws
        /// OperationCanceledException so the caller can stop building the report.
        /// </summary>
        private void _LoadReportDataForDocument(IObjectHolder objectHolder)
        {
            using (TaskChoisedForm taskChoisedForm = new TaskChoisedForm())
            {
                taskChoisedForm.Session = objectHolder.Session;
                taskChoisedForm.Document = objectHolder;
                taskChoisedForm.Refresh();

                System.Configuration.IPersistComponentSettings persistComponentSettings = taskChoisedForm as System.Configuration.IPersistComponentSettings;
                if (persistComponentSettings != null)
                {
                    // Keying the settings by this report class's full name makes every instance of
                    // the report reuse the same saved dialog state.
                    persistComponentSettings.SettingsKey = this.GetType().FullName;

                    persistComponentSettings.LoadComponentSettings();
                }

                if (taskChoisedForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (taskChoisedForm.SelectedItems.Length == 0)
                    {
                        persistComponentSettings.SaveComponentSettings();

                        return;
                    }
                    _PrepearReportForDocument(taskChoisedForm.SelectedItems, objectHolder);

                }
                else
                {
                    // Settings are not saved on this path, so a cancelled dialog keeps the state
                    // stored before it was opened.
                    throw new OperationCanceledException();
                }
                persistComponentSettings.SaveComponentSettings();
            }
        }

        /// <summary>
        /// Свойство содержащее сформированный массив с данными для отчета
        /// </summary>
        /// <value>The document data.</value>
        public ControlableDocument[] DocumentData
        {
            // ToArray copies the list, so callers get a snapshot that later loads do not change
            // and that cannot modify the internal list.
            get { return _ControlableDocument.ToArray(); }
        }

        /// <summary>
        /// Opens each selected task by its OID through the document holder and disposes it right
        /// after its row is filled. Rows follow the order of taskOIDs, and an empty array adds no
        /// rows.
        /// </summary>
        private void _PrepearReportForDocument(OID[] taskOIDs, IObjectHolder objectHolder)
        {
            for (int taskIndex = 0; taskIndex < taskOIDs.Length; taskIndex++)
            {
                using (IObjectHolder task = objectHolder.OpenObject(null, taskOIDs[taskIndex]))
                {
                    _FillReportData(objectHolder, task, false);
                }
            }
        }

        /// <summary>
        /// A task is reported against its parent object as the document, without the resolution
        /// fields.
        /// </summary>
        private void _LoadReportDataForTask(IObjectHolder objectHolder)
        {
            this._FillReportData(objectHolder.Parent, objectHolder, false);
        }


        /// <summary>
        /// Builds one row: document-level values come from Document and task-level values from
        /// Task. Only when isResolution is true are the correspondent, source, control, resolution
        /// text, next executors and linked outgoing-letter values added; otherwise those fields
        /// keep the defaults of a new ControlableDocument. The row is appended only after every
        /// read returns, so an exception leaves the list as it was.
        /// </summary>
        private void _FillReportData(JalmeZo.ObjectModel.Data.IObjectHolder Document, JalmeZo.ObjectModel.Data.IObjectHolder Task, bool isResolution)
        {
            ControlableDocument controlableDocument = new ControlableDocument();
            // Document values are read with CA_IncomingLetter tags (content with a
            // CA_OutgoingLetter tag), whatever category the document actually has.
            controlableDocument.PR_REGNUMBER = _GetStringValue(PropertyTags.CA_IncomingLetter.PR_REGNUMBER, Document);

            controlableDocument.EDMS_FIELD_DATE_CREATION = _GetDateValue(PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION, Document);

            controlableDocument.EDMS_FIELD_DOCUMENT_CONTENT = _GetStringValue(PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DOCUMENT_CONTENT, Document);

            controlableDocument.DocumentCategory = _GetObjectDisplayNameValue(PropertyTags.Object.Category, Document);


            controlableDocument.TaskContent = _GetStringValue(PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT, Task);

            controlableDocument.ExecutorName = _GetObjectDisplayNameValue(PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR,
                Task);
            controlableDocument.ExecutorReport = _GetStringValue(PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT, Task);

            controlableDocument.FinishDate = _GetDateValue(JalmeZo.ExternalModules.BusinessLogic.Controllable.Schema.Controllable.Attributes.ActualDateOfExecution.Tag, Task);
            controlableDocument.PlanFinishDate = _GetDateValue(JalmeZo.ExternalModules.BusinessLogic.Controllable.Schema.Controllable.Attributes.PlannedDateOfExecution.Tag, Task);

            controlableDocument.AdvancedDateOfExecution = _GetDateValue(JalmeZo.ExternalModules.BusinessLogic.Controllable.Schema.Controllable.Attributes.AdvancedDateOfExecution.Tag, Task);
            controlableDocument.GrounndsForRemovalRfomControl = _GetStringValue(JalmeZo.ExternalModules.BusinessLogic.Controllable.Schema.Controllable.Attributes.GroundsForRemovalFromControl.Tag, Task);

            controlableDocument.TaskAuthor = _GetObjectDisplayNameValue(PropertyTags.CA_Task.EDMS_FIELD_WORKER, Task);
            //заполняемые данные при оброботке резолюции
            if (isResolution == true)
            {
                controlableDocument.EDMS_FIELD_KORRESPONDENT = _GetObjectDisplayNameValue(PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT, Document);

                controlableDocument.PR_REGNUMBER_SOURCE = _GetStringValue(PropertyTags.CA_IncomingLetter.PR_REGNUMBER_SOURCE, Document);

                controlableDocument.EDMS_FIELD_CREATION_DATE_SOURCE = _GetDateValue(PropertyTags.CA_IncomingLetter.EDMS_FIELD_CREATION_DATE_SOURCE, Document);
                controlableDocument.EDMS_FIELD_TO_NUMBER = _GetStringValue(PropertyTags.CA_IncomingLetter.EDMS_FIELD_TO_NUMBER, Document);
                controlableDocument.EDMS_FIELD_COMPOSITION = _GetStringValue(PropertyTags.CA_IncomingLetter.EDMS_FIELD_COMPOSITION, Document);

                controlableDocument.EDMS_FIELD_CONTROL = _GetObjectDisplayNameValue(JalmeZo.ExternalModules.BusinessLogic.Controllable.Schema.Controllable.Attributes.Control.Tag, Task);
                controlableDocument.EDMS_FIELD_INCOMING_TYPE = _GetObjectDisplayNameValue(PropertyTags.CA_IncomingLetter.EDMS_FIELD_INCOMING_TYPE, Document);
                controlableDocument.EDMS_FIELD_SECURITY_TYPE = _GetObjectDisplayNameValue(PropertyTags.CA_IncomingLetter.EDMS_FIELD_SECURITY_TYPE, Document);

                // The author is read from the route point executor attribute of Task, which on
                // this path is the resolution itself.
                controlableDocument.ReslutionAuthor = _GetObjectDisplayNameValue(JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag, Task);
                controlableDocument.TextOfResolution = _GetStringValue(PropertyTags.SB_Resolution.EDMS_FIELD_DOCUMENT_CONTENT, Task);

                controlableDocument.ResolutionExecutors = _GetExecutorNames(Task);

                _FillOutGoingFilds(Document, controlableDocument);
            }
            _ControlableDocument.Add(controlableDocument);
        }

        /// <summary>
        /// Fills the outgoing-letter fields from the first linked document that belongs to
        /// CA_OutgoingLetter. When there are no links, or none of them is an outgoing letter, the
        /// fields are left untouched.
        /// </summary>
        private void _FillOutGoingFilds(IObjectHolder Document, ControlableDocument controlableDocument)
        {
            OID[] oids = null;
            if (Document[PropertyTags.CA_IncomingLetter.EDMS_FIELD_LINKED_DOCUMENTS] != null && Document[PropertyTags.CA_IncomingLetter.EDMS_FIELD_LINKED_DOCUMENTS].Exists)
            {
                oids = Document[PropertyTags.CA_IncomingLetter.EDMS_FIELD_LINKED_DOCUMENTS].OIDs;
            }

            if (oids == null || oids.Length == 0)
            {
                return;
            }
            

            // One category check is made for the whole OID array, and the returned flags line up
            // with oids by index.
            bool[] checkArray = this.Session.ObjectDataManager.CategoriesManager.AreObjectsBelongToCategory(
                oids, CA_OutgoingLetter.CategoryId, false);
            List<OID> newOids = new List<OID>();
            // Keeps the linked OIDs whose flag is true, in link order. Example: links [A, B, C]
            // with flags [false, true, true] give [B, C], and B is the letter used below.
            for (int i = 0; i < checkArray.Length; i++)
            {
                if (checkArray[i] == true)
                {
                    newOids.Add(oids[i]);
                }
            }
            if (newOids.Count == 0)
            {
                return;
            }
            

            // Only the first outgoing letter is used. This holder is disposed, like the tasks
            // opened in _PrepearReportForDocument.
            using (IObjectHolder outGoingDocument = Document.OpenObject(null, newOids[0]))
            {
            controlableDocument.OutGoingDateSend = this._GetDateValue(PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DATE_CREATION, outGoingDocument);
            controlableDocument.OutGoingNumber = this._GetStringValue(PropertyTags.CA_OutgoingLetter.PR_REGNUMBER, outGoingDocument);
            controlableDocument.OutGoingTo = this._GetObjectDisplayNameValue(PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS, outGoingDocument);
            controlableDocument.DeliveryType = this._GetObjectDisplayNameValue(PropertyTags.CA_OutgoingLetter.ViewDelivery, outGoingDocument);
            }


        }

        /// <summary>
        /// Resolves the executors of the task's next route points. The route point OIDs are passed
        /// to GetChildren with an equally long array holding the executor tag for each of them. The
        /// resulting executor OIDs are turned into display names. Returns an empty string when the
        /// task has no next route points.
        /// </summary>
        private string _GetExecutorNames(IObjectHolder Task)
        {
            string[] objectsDisplayNames = null;
            if (Task[JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.NextRoutePoints.Tag] != null && Task[JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.NextRoutePoints.Tag].Exists)
            {
                OID[] oids = Task[JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.NextRoutePoints.Tag].OIDs;
                DS.TPropertyTag[] propertyTags = new DS.TPropertyTag[oids.Length];
                for (int i = 0; i < oids.Length; i++)
                {
                    propertyTags[i] = PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR;
                }
                
                OID[] ExecutorOIDs = Session.ObjectDataManager.GetChildren(oids, propertyTags, new DS.TableRestriction(), true, true);
                objectsDisplayNames = Session.ObjectDataManager.GetObjectDisplayNames(ExecutorOIDs);
                // Names are joined with ";" and no space, so executors named X and Y give "X;Y",
                // while the display-name helper below uses "; ".
                return String.Join(";", objectsDisplayNames);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the display name of the object that attributeTag references, or an empty string
        /// when the holder has no such attribute or it does not exist. A multi-valued tag gives all
        /// referenced names joined with "; ", so two references named X and Y give "X; Y".
        /// </summary>
        private string _GetObjectDisplayNameValue(DS.TPropertyTag attributeTag, IObjectHolder objectHolder)
        {
            string attributeValue = string.Empty;
            if (objectHolder[attributeTag] != null && objectHolder[attributeTag].Exists)
            {
                if ((int)attributeTag.Type == MultiValuedIndexPropertyType)
                {
                    //многоиндексное свойство
                    OID[] attributeIndexes = objectHolder[attributeTag].OIDs;

                    string[] indexNames = objectHolder.Session.ObjectDataManager.GetObjectDisplayNames(attributeIndexes);
                    attributeValue = String.Join("; ", indexNames);
                    return attributeValue;
                }
                //обычное свойство
                OID attributeIndex = objectHolder[attributeTag].OID;
                attributeValue = objectHolder.Session.ObjectDataManager.GetObjectDisplayName(attributeIndex);
            }
            return attributeValue;
        }
    }
}
