/*
 * Builds the rows of a control report, one ControlableDocument per document and task pair, from
 * objects in the document store. Setting SourceDataObject triggers the load: a task is paired with
 * its parent document, a resolution with its parent and extra resolution and outgoing-letter
 * fields, and an incoming letter shows a dialog where the user picks its tasks. _FillReportData
 * reads the fields through the base helper's value getters and appends each row to a list that
 * DocumentData exposes. Rows are never cleared, so setting the source again adds to the rows
 * already there.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.Control
{
    using System;
    using System.Collections.Generic;
    using Schema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using DocumentType = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType;
    using Routes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.EDMS.Reporting.Plugin;
    using System.Windows.Forms;
    using Controllable = Dravodor.JalmeZo.ExternalModules.EDMS.Controllable;

    /// <summary>
    /// Формирует отчет для объекта контроля документа.
    /// </summary>
    internal class ControlableDocumentLocalReport : LocalReportHelper
    {
        /// <summary>
        /// Collects every row built by _FillReportData in the order the loads ran; DocumentData
        /// copies it out as an array.
        /// </summary>
        List<ControlableDocument> _ControlableDocument = new List<ControlableDocument>();

        public ControlableDocumentLocalReport(IReportingInplaceForm reportingInplaceForm)
            : base(reportingInplaceForm)
        {
        }

        public DS.OID ReportOID { get; set; }

        public override IObjectHolder SourceDataObject
        {
            get
            {
                return base.SourceDataObject;
            }
            // The base value is stored first, because the branches below read it back through the
            // SourceDataObject getter. The three category checks are independent, so a category
            // matching more than one adds rows from each, and a category matching none adds
            // nothing. A null value leaves the rows as they are.
            set
            {
                base.SourceDataObject = value;

                if (value != null)
                {
                    // A task is paired with its parent object as the document, so a task adds
                    // exactly one row.
                    if (SourceDataObject.Category.IsOrInheritedFrom(Schema.CA_Task.CategoryId))
                    {
                        _LoadReportDataForTask(SourceDataObject);

                        this.Session.ObjectDataManager.GetChildren(this.SourceDataObject.Category.Id,
                            DocumentType.Attributes.Templates.Tag);
                    }

                    if (SourceDataObject.Category.IsOrInheritedFrom(Schema.CA_IncomingLetter.CategoryId))
                    {
                        _LoadReportDataForDocument(SourceDataObject);
                    }

                    if (SourceDataObject.Category.IsOrInheritedFrom(Schema.Resolution.Category.OID))
                    {
                        _LoadReportDataForResolution(SourceDataObject);
                    }
                }
            }
        }

        /// <summary>
        /// The resolution's parent is the document and the resolution fills the task side; passing
        /// true also adds the resolution and outgoing-letter fields.
        /// </summary>
        private void _LoadReportDataForResolution(IObjectHolder sourceDataObjectHolder)
        {
            this._FillReportData(sourceDataObjectHolder.Parent, sourceDataObjectHolder, true);
        }

        public System.IO.Stream ReportEmbeddedResource { get; set; }

        private void _LoadReportDataForDocument(IObjectHolder objectHolder)
        {
            // The dialog lists tasks of this document, and each selected OID becomes one row; the
            // form is disposed when the method ends.
            using (TaskChoisedForm taskChoisedForm = new TaskChoisedForm())
            {
                taskChoisedForm.Session = objectHolder.Session;
                taskChoisedForm.Document = objectHolder;

                // Обязательно обновление формы!.
                //
                taskChoisedForm.Refresh();

                // The settings key is the report class's full name, so every instance of this
                // report shares the dialog's stored settings.
                System.Configuration.IPersistComponentSettings settings = taskChoisedForm as System.Configuration.IPersistComponentSettings;
                if (settings != null)
                {
                    settings.SettingsKey = this.GetType().FullName;
                    settings.LoadComponentSettings();
                }

                if (taskChoisedForm.ShowDialog() == DialogResult.OK)
                {
                    // OK with nothing selected saves the settings and returns without adding any
                    // row.
                    if (taskChoisedForm.SelectedItems.Length == 0)
                    {
                        if (settings != null)
                        {
                            settings.SaveComponentSettings();
                        }
                        return;
                    }

                    this._PrepearReportForDocument(taskChoisedForm.SelectedItems, objectHolder);
                }
                else
                {
                    // Cancelling throws instead of returning, so the settings save below is
                    // skipped and the caller sees the load abort.
                    throw new OperationCanceledException();
                }

                if (settings != null)
                {
                    settings.SaveComponentSettings();
                }
            }
        }

        /// <summary>
        /// Each call returns a new array, so later loads do not change an array already handed out.
        /// </summary>
        public ControlableDocument[] DocumentData
        {
            get
            {
                return _ControlableDocument.ToArray();
            }
        }

        /// <summary>
        /// Each selected task is opened through the document holder, paired with that document, and
        /// its holder is disposed once its row is filled.
        /// </summary>
        private void _PrepearReportForDocument(DS.OID[] taskOIDs, IObjectHolder objectHolder)
        {
            for (int i = 0; i < taskOIDs.Length; i++)
            {
                using (IObjectHolder holder = objectHolder.OpenObject(null, taskOIDs[i]))
                {
                    _FillReportData(objectHolder, holder, false);
                }
            }
        }

        private void _LoadReportDataForTask(IObjectHolder objectHolder)
        {
            this._FillReportData(objectHolder.Parent, objectHolder, false);
        }

        /// <summary>
        /// Document supplies the letter fields and Task the task and control fields. With
        /// isResolution true, the registration number, creation date and content read from Document
        /// are then overwritten with the hidden copies stored on the resolution.
        /// </summary>
        private void _FillReportData(IObjectHolder Document, IObjectHolder Task, bool isResolution)
        {
            ControlableDocument controlableDocument = new ControlableDocument();

            // The document fields read through property tags of different letter categories
            // (incoming for number and date, outgoing for content), all against the same Document
            // holder.
            controlableDocument.PR_REGNUMBER = _GetStringValue(Schema.PropertyTags.CA_IncomingLetter.PR_REGNUMBER, Document);
            controlableDocument.EDMS_FIELD_DATE_CREATION = _GetDateValue(Schema.PropertyTags.CA_IncomingLetter.
                EDMS_FIELD_DATE_CREATION, Document);
            controlableDocument.EDMS_FIELD_DOCUMENT_CONTENT = _GetStringValue(Schema.PropertyTags.CA_OutgoingLetter.
                EDMS_FIELD_DOCUMENT_CONTENT, Document);
            controlableDocument.DocumentCategory = _GetObjectDisplayNameValue(Schema.PropertyTags.Object.Category,
                Document);


            // Поля объекта задания.
            //
            controlableDocument.TaskContent = _GetStringValue(Schema.PropertyTags.CA_Task.
                EDMS_FIELD_DOCUMENT_CONTENT, Task);
            
            controlableDocument.ExecutorName = _GetObjectDisplayNameValue(Schema.PropertyTags.CA_Task.
                EDMS_FIELD_EXECUTOR, Task);

            controlableDocument.ExecutorReport = _GetStringValue(Schema.PropertyTags.CA_Task.
                EDMS_FIELD_EXECUTOR_REPORT, Task);

            // The three execution dates and the removal grounds come from the controllable
            // attributes of the task, not from the task category tags.
            controlableDocument.FinishDate = _GetDateValue(Controllable.Schema.
                Controllable.Attributes.ActualDateOfExecution.Tag, Task);

            controlableDocument.PlanFinishDate = _GetDateValue(Controllable.Schema.
                Controllable.Attributes.PlannedDateOfExecution.Tag, Task);

            controlableDocument.AdvancedDateOfExecution = _GetDateValue(Controllable.Schema.
                 Controllable.Attributes.AdvancedDateOfExecution.Tag, Task);

            controlableDocument.GrounndsForRemovalRfomControl = _GetStringValue(Controllable.Schema.
                Controllable.Attributes.GroundsForRemovalFromControl.Tag, Task);

            controlableDocument.TaskAuthor = _GetObjectDisplayNameValue(Schema.PropertyTags.CA_Task.
                EDMS_FIELD_WORKER, Task);


            // Поля объекта Резулоции.
            //
            if (isResolution)
            {
                // These hidden values replace the document's own number, date and content set
                // above, so a resolution row shows what is stored on the resolution.
                controlableDocument.PR_REGNUMBER = _GetStringValue(Schema.PropertyTags.EDMS_HiddenDocumentInformation.
                    HiddenRegistrationNumber, Task);

                controlableDocument.EDMS_FIELD_DATE_CREATION = _GetDateValue(Schema.PropertyTags.
                    EDMS_HiddenDocumentInformation.HiddenRegistrationDate, Task);

                controlableDocument.EDMS_FIELD_DOCUMENT_CONTENT = _GetStringValue(Schema.PropertyTags.
                    EDMS_HiddenDocumentInformation.HiddenDocumentContent, Task);

                // Correspondent, source number and date, incoming type and security type are read
                // from the document only in the resolution case; for plain tasks these row fields
                // are left unset.
                controlableDocument.EDMS_FIELD_KORRESPONDENT = _GetObjectDisplayNameValue(Schema.PropertyTags.
                    CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT, Document);

                controlableDocument.PR_REGNUMBER_SOURCE = _GetStringValue(Schema.PropertyTags.CA_IncomingLetter.
                    PR_REGNUMBER_SOURCE, Document);

                controlableDocument.EDMS_FIELD_CREATION_DATE_SOURCE = _GetDateValue(Schema.PropertyTags.
                    CA_IncomingLetter.EDMS_FIELD_CREATION_DATE_SOURCE, Document);

                controlableDocument.EDMS_FIELD_TO_NUMBER = _GetStringValue(Schema.PropertyTags.CA_IncomingLetter.
                    EDMS_FIELD_TO_NUMBER, Document);

                controlableDocument.EDMS_FIELD_COMPOSITION = _GetStringValue(Schema.PropertyTags.
                    CA_IncomingLetter.EDMS_FIELD_COMPOSITION, Document);

                controlableDocument.EDMS_FIELD_CONTROL = _GetObjectDisplayNameValue(Controllable.
                    Schema.Controllable.Attributes.Control.Tag, Task);

                controlableDocument.EDMS_FIELD_INCOMING_TYPE = _GetObjectDisplayNameValue(Schema.
                    PropertyTags.CA_IncomingLetter.EDMS_FIELD_INCOMING_TYPE, Document);

                controlableDocument.EDMS_FIELD_SECURITY_TYPE = _GetObjectDisplayNameValue(Schema.
                    PropertyTags.CA_IncomingLetter.EDMS_FIELD_SECURITY_TYPE, Document);

                // The resolution author is the resolution's route-point executor, while
                // ResolutionExecutors collects the executors of the next route points.
                controlableDocument.ReslutionAuthor = _GetObjectDisplayNameValue(Routes.Schema.
                    RoutePoint.Attributes.Executor.Tag, Task);

                controlableDocument.TextOfResolution = _GetStringValue(Schema.Resolution.Attributes.
                    EDMS_FIELD_DOCUMENT_CONTENT.Tag, Task);

                controlableDocument.ResolutionExecutors = _GetExecutorNames(Task);

                // Only the resolution case looks for a linked outgoing letter.
                _FillOutGoingFilds(Document, controlableDocument);
            }

            // Exactly one row is appended per call, whatever the branch.
            _ControlableDocument.Add(controlableDocument);
        }

        /// <summary>
        /// Fills the outgoing-letter fields from the first linked document that belongs to the
        /// outgoing letter category; with no links or no such document the row fields are left
        /// unset.
        /// </summary>
        private void _FillOutGoingFilds(IObjectHolder Document, ControlableDocument controlableDocument)
        {
            DS.OID[] taskOIDs = null;

            if (Document[Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_LINKED_DOCUMENTS] != null &&
                Document[Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_LINKED_DOCUMENTS].Exists)
            {
                taskOIDs = Document[Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_LINKED_DOCUMENTS].OIDs;
            }

            // A missing attribute and an empty link list both end here.
            if (taskOIDs == null ||
                taskOIDs.Length == 0)
            {
                return;
            }

            // The result is read by index against taskOIDs. Example: links [A incoming, B
            // outgoing, C outgoing] give [false, true, true], so the list below becomes [B, C].
            bool[] belongs = Session.ObjectDataCategoriesManager.AreObjectsBelongToCategory(
               taskOIDs, Schema.CA_OutgoingLetter.CategoryId, false);

            List<DS.OID> nevviOids = new List<DS.OID>();

            for (int i = 0; i < belongs.Length; i++)
            {
                if (belongs[i])
                {
                    nevviOids.Add(taskOIDs[i]);
                }
            }

            // No linked document belongs to the outgoing category, so nothing is filled.
            if (nevviOids.Count == 0)
            {
                return;
            }

            // This holder is wrapped in a using block, like the task holders opened in
            // _PrepearReportForDocument.
            using (IObjectHolder task = Document.OpenObject(null, nevviOids[0]))
            {
            // Only nevviOids[0] is read; in the example B fills the row and C is ignored.
            controlableDocument.OutGoingDateSend = _GetDateValue(Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DATE_CREATION, task);
            controlableDocument.OutGoingNumber = _GetStringValue(Schema.PropertyTags.CA_OutgoingLetter.PR_REGNUMBER, task);
            controlableDocument.OutGoingTo = _GetObjectDisplayNameValue(Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS, task);
            controlableDocument.DeliveryType = _GetObjectDisplayNameValue(Schema.PropertyTags.CA_OutgoingLetter.ViewDelivery, task);
            }
        }

        /// <summary>
        /// Returns the display names of the executors of the next route points, joined by ";" with
        /// no space, or an empty string when that attribute is missing.
        /// </summary>
        private string _GetExecutorNames(IObjectHolder Task)
        {
            string[] objectDisplayNames = null;

            if (Task[Routes.Schema.RoutePoint.Attributes.NextRoutePoints.Tag] != null &&
                Task[Routes.Schema.RoutePoint.Attributes.NextRoutePoints.Tag].Exists)
            {
                DS.OID[] nextRoutPoints = Task[Routes.Schema.RoutePoint.Attributes.NextRoutePoints.Tag].OIDs;
                // GetChildren takes one tag per parent OID, so the same executor tag is repeated;
                // two route points give a two-element tag array.
                DS.TPropertyTag[] propertyTags = new DS.TPropertyTag[nextRoutPoints.Length];

                for (int i = 0; i < nextRoutPoints.Length; i++)
                {
                    propertyTags[i] = Schema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR;
                }

                DS.OID[] taskOIds = Session.ObjectDataManager.GetChildren(nextRoutPoints, propertyTags,
                    default(DS.TableRestriction), true, true);
                objectDisplayNames = Session.ObjectDataManager.GetObjectDisplayNames(taskOIds);

                return string.Join(";", objectDisplayNames);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns an empty string when the attribute is missing, otherwise the display name or
        /// names of the referenced objects.
        /// </summary>
        private string _GetObjectDisplayNameValue(DS.TPropertyTag attributeTag, IObjectHolder objectHolder)
        {
            string retStr = string.Empty;

            if (objectHolder[attributeTag] != null &&
                objectHolder[attributeTag].Exists)
            {

                // A tag whose Type casts to 7936 is read as an OID array and its names are joined
                // with "; "; any other tag is read as a single OID.
                if ((int)attributeTag.Type == 7936)
                {
                    DS.OID[] oIDs = objectHolder[attributeTag].OIDs;

                    string[] displayText = objectHolder.Session.ObjectDataManager.GetObjectDisplayNames(oIDs);

                    retStr = string.Join("; ", displayText);

                    return retStr;
                }
                DS.OID oID = objectHolder[attributeTag].OID;

                retStr = objectHolder.Session.ObjectDataManager.GetObjectDisplayName(oID);
            }
            return retStr;
        }
    }
}
