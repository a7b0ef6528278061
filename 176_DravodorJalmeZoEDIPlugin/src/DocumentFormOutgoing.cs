/*
 * Shows an outgoing document's Records as a read-only table of send records, and adds a Send
 * action that saves the document and passes it to Send.Sender. LoadView builds the columns from
 * four categories that _LoadCategory looks up once and caches, then sorts newest send first.
 * UpdateActionsButtons shows Send and hides the open, create, preview, move and view-adjust
 * actions. Deleting and moving are turned off by both flags and by empty overrides. ActionPerform
 * lets the base class handle the action name first and then runs the send when the name matches
 * ActionSendName.
 */
using System;
using System.Windows.Forms;

using Dravodor.JalmeZo.ExternalModules.EDI;

using Doc = Dravodor.JalmeZo.ObjectModel;
using FUIS = Dravodor.FUIS;

using EDISchema = Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using DSSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using MessageSchema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.EDI.Plugin
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class DocumentFormOutgoing : Doc::DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm.PreviewInplaceContainerForm
    {
        #region variable
        /// <summary>
        /// The type's full name, returned as FormUniqueName.
        /// </summary>
        public static string UniqueName = typeof(DocumentFormOutgoing).FullName;

        /// <summary>
        /// The key ActionPerform matches against and UpdateActionsButtons looks up to show the
        /// action.
        /// </summary>
        public static string ActionSendName = "EDI.Plugin.DocumentFormOutgoing.Send";

        /// <summary>
        /// Filled together by _LoadCategory; the column tags in _InitializeColumns are resolved
        /// against them.
        /// </summary>
        Doc::Data.ICategoryDescriptionHolder _CategoryObject;
        Doc::Data.ICategoryDescriptionHolder _CategorySystem;
        Doc::Data.ICategoryDescriptionHolder _CategoryMessage;
        Doc::Data.ICategoryDescriptionHolder _CategorySendRecordBase;

        #endregion

        #region override

        //логический контейнер таблицы представления
        public override Doc::Data.IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                // Null until a holder is assigned; otherwise the Records attribute whose rows fill
                // the table.
                if (ObjectHolder == null)
                    return null;
                return ObjectHolder.Category[EDISchema.DocumentOutgoing.Attributes.Records.Tag];
            }
        }

        //унікальное имя представления
        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        protected override void LoadView()
        {
            // When called off the UI thread, LoadView re-invokes itself through SynchronizeInvoker
            // and returns, so the columns are only ever built on the UI thread.
            if (InvokeRequired)
            {
                TemplateLibrary.SynchronizeInvoker.Invoke(this, delegate
                {
                    LoadView();
                });
                return;
            }

            _InitializeColumns();
        }

        /// <summary>
        /// Nothing is stored here; the columns are rebuilt by _InitializeColumns on every load.
        /// </summary>
        protected override void SaveView()
        {
        }

        #endregion

        void _InitializeColumns()
        {
            // Clearing first keeps repeated loads from adding the columns twice.
            ObjectContainerView.Columns.Clear();
            _LoadCategory();
            ObjectContainerView.Columns.Add(_CategorySystem[DSSchema::PropertyTags.ObjectCategoryOID], typeof(DataGridViewTextBoxColumn));
            ObjectContainerView.Columns.Add(_CategoryMessage[MessageSchema::Message.PR_HAS_ATTACH], typeof(DataGridViewTextBoxColumn));
            ObjectContainerView.Columns.Add(_CategoryObject[DSSchema::PropertyTags.DisplayName], typeof(DataGridViewTextBoxColumn));
            ObjectContainerView.Columns.Add(_CategorySendRecordBase[EDISchema::BaseRecord.Attributes.RcvEdrpou.Tag], typeof(DataGridViewTextBoxColumn));
            ObjectContainerView.Columns.Add(_CategorySendRecordBase[EDISchema::BaseRecord.Attributes.RcvDept.Tag], typeof(DataGridViewTextBoxColumn));
            ObjectContainerView.Columns.Add(_CategorySendRecordBase[EDISchema::BaseRecord.Attributes.ResultUniqueFileName.Tag], typeof(DataGridViewTextBoxColumn));
            // The send-date column is kept so the sort below can refer to it.
            var atr = ObjectContainerView.Columns.Add(_CategorySendRecordBase[EDISchema::BaseRecord.Attributes.SendDate.Tag], typeof(DataGridViewTextBoxColumn));
            ObjectContainerView.Columns.Add(_CategorySendRecordBase[EDISchema::BaseRecord.Attributes.DeliveredDate.Tag], typeof(DataGridViewTextBoxColumn));
            ObjectContainerView.Columns.Add(_CategorySendRecordBase[EDISchema::BaseRecord.Attributes.AcceptDate.Tag], typeof(DataGridViewTextBoxColumn));
            ObjectContainerView.Columns.Add(_CategorySendRecordBase[EDISchema::BaseRecord.Attributes.RejectDate.Tag], typeof(DataGridViewTextBoxColumn));
            ObjectContainerView.Columns.Add(_CategorySendRecordBase[EDISchema::BaseRecord.Attributes.ErrorText.Tag], typeof(DataGridViewTextBoxColumn));
            ObjectContainerView.Columns.Add(_CategorySendRecordBase[EDISchema::BaseRecord.Attributes.ErrorCode.Tag], typeof(DataGridViewTextBoxColumn));

            // A single-key descending sort on send date puts the most recently sent records at the
            // top.
            this.ObjectContainerView.Sort(new Doc::DataRepresentation.View.ObjectContainer.IDataGridViewFieldSettings[] { atr },
                new SortOrder[] { SortOrder.Descending });
        }

        void _LoadCategory()
        {
            // Once all four are cached, no further lookup is made.
            if (_CategoryObject != null && _CategorySystem != null && _CategoryMessage != null && _CategorySendRecordBase != null)
                return;

            // The order matters: each result is taken by the same index as its name.
            var categoryNames = new string[] { "JalmeZo.System.Object", 
                "JalmeZo.System.Category", MessageSchema::Message.CategoryName, 
                "JalmeZo.EDI.Send record.Base" };
            var holders = ObjectHolder.Session.CategoriesManager.FindCategories(categoryNames);
            // The holders are assigned only when four non-null results come back, so a partial
            // result leaves the fields unset and the next call tries again.
            if (holders.Length != categoryNames.Length || holders[0] == null || holders[1] == null || holders[2] == null || holders[3] == null)
                return;

            _CategoryObject = holders[0];
            _CategorySystem = holders[1];
            _CategoryMessage = holders[2];
            _CategorySendRecordBase = holders[3];
        }

        /// <summary>
        /// Deletion is refused by this flag, by DeleteAllowed and by the empty
        /// DoDeleteSelectedObjects together.
        /// </summary>
        protected override bool _DeleteNotAllowed
        {
            get
            {
                return true;
            }
        }

        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();

            // Send is only made visible, while the other actions below are hidden and, where both
            // are set, also disabled; any action the manager lacks is skipped.
            Doc::DataRepresentation.Plugins.Commands.IAction actionSend = _FindActionByName(ActionSendName);
            if (actionSend != null)
                actionSend.Visible = true;

            Doc::DataRepresentation.Plugins.Commands.IAction actionOpenObject =
                _FindActionByName(Doc::DataRepresentation.View.ObjectContainer.InplaceForm.Actions.OpenObjects);
            if (actionOpenObject != null)
            {
                actionOpenObject.Visible = false;
                actionOpenObject.Enabled = false;
            }

            Doc::DataRepresentation.Plugins.Commands.IAction actionCreateObject =
                _FindActionByName(Doc::DataRepresentation.View.ObjectContainer.InplaceForm.Actions.CreateObject);
            if (actionCreateObject != null)
            {
                actionCreateObject.Visible = false;
                actionCreateObject.Enabled = false;
            }

            Doc::DataRepresentation.Plugins.Commands.IAction actionPreviewBottom =
                _FindActionByName(Doc::DataRepresentation.View.ObjectContainer.InplaceForm.Actions.ShowPreviewBottom);
            if (actionPreviewBottom != null)
                actionPreviewBottom.Visible = actionPreviewBottom.Enabled = false;

            Doc::DataRepresentation.Plugins.Commands.IAction actionPreviewRight =
                _FindActionByName(Doc::DataRepresentation.View.ObjectContainer.InplaceForm.Actions.ShowPreviewRight);
            if (actionPreviewRight != null)
                actionPreviewRight.Visible = actionPreviewRight.Enabled = false;

            Doc::DataRepresentation.Plugins.Commands.IAction actionHidePreview =
                _FindActionByName(Doc::DataRepresentation.View.ObjectContainer.InplaceForm.Actions.HidePreview);
            if (actionHidePreview != null)
                actionHidePreview.Visible = actionHidePreview.Enabled = false;

            Doc::DataRepresentation.Plugins.Commands.IAction actionMove =
                _FindActionByName(Doc::DataRepresentation.View.ObjectContainer.InplaceForm.Actions.MoveToFolder);
            if (actionMove != null)
                actionMove.Visible = false;

            if (_ActionAdjustViewMenu != null)
                _ActionAdjustViewMenu.Visible = false;
        }

        /// <summary>
        /// Returns null while there is no action manager, so each caller checks for null.
        /// </summary>
        Doc::DataRepresentation.Plugins.Commands.IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// The requested orientation is ignored; the base class is always called with null.
        /// </summary>
        protected override void ShowFormPreview(Nullable<System.Windows.Forms.Orientation> orientation)
        {
            base.ShowFormPreview(null);
        }

        public override bool DeleteAllowed
        {
            get
            {
                return false;
            }
        }

        protected override void DoDeleteSelectedObjects(bool moveToWasteBasket, params DS.OID[] objectOIDs)
        {
        }

        /// <summary>
        /// Left empty so moving records to a folder does nothing.
        /// </summary>
        protected override void DoMoveSelectedObjectsToFolder(DS.OID destinationFolderOID, params DS.OID[] objectOIDs)
        {
        }

        #region Action

        void _ActionSend_Perform()
        {
            try
            {
                // The document is saved before sending; a failed save stops the send.
                if (ObjectSite.SaveObject() == Doc::DataRepresentation.ActionStatus.Failed)
                    return;
                var sender = new Send.Sender(ObjectHolder.Session);
                // A false result from Sender ends the action without the success message.
                if (!sender.Send(Parent, ObjectHolder))
                    return;
                System.Windows.Forms.MessageBox.Show(Parent, Resource.SendDone, Resource.SendDocument, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch (Exception e)
            {
                // Both the short message and the full exception text are passed to the error form.
                FUIS::ErrorUI.ExceptionForm.ShowException(e.Message, e.ToString(), Resource.SendDocument);
            }
        }
        #endregion

        #region actionProvider

        public override void ActionPerform(string actionUniqueName)
        {
            // The base class sees every action name first; only ActionSendName leads on to the
            // send.
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == ActionSendName)
            {
                _ActionSend_Perform();
                return;
            }
        }

        #endregion

    }
}
