/*
 * Shows an outgoing letter's acknowledgements attribute as an in-place container and adds a
 * command that sends the letter through the ISEVManager external module. Opening, creating,
 * deleting, moving and the preview controls are suppressed. UpdateActionsButtons hides their
 * buttons after the base sets them up, and the delete and move overrides do nothing. The
 * delete-cancel handler is attached in ActivateRoutine and detached in Shutdown, so these two
 * calls pair up. ActionPerform lets the base handle each action first and then runs the send
 * routine when the name equals ActionSendToSEVName, the name SEVFormInfo gives its toolbar
 * command.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.EDMS.Plugins.Mailing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public class SEVForm: PreviewInplaceContainerForm
    {
        #region public static members
        /// <summary>
        /// Класс является формой
        /// </summary>
        public static string UniqueName = typeof(SEVForm).FullName;
        /// <summary>
        /// SEVFormInfo builds its ActionInfo with this name and ActionPerform compares against it,
        /// so both sides read this one field.
        /// </summary>
        public static string ActionSendToSEVName = "SendToSEV";
        #endregion

        public override ObjectModel.Data.IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                // With no object loaded there is no category to look up, so the container has no
                // attribute.
                if (ObjectHolder == null)
                {
                    return null;
                }
                return ObjectHolder.Category[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.OutgoingLetterExt.Attributes.Acknowledgements.Tag];
            }
        }

        #region overrides
        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            BeforeDeleteSelectedObjects += SEVForm_BeforeDeleteSelectedObjects;
        }

        public override void Shutdown()
        {
            base.Shutdown();
            BeforeDeleteSelectedObjects -= SEVForm_BeforeDeleteSelectedObjects;
        }
        #endregion

        #region Reg actions
        private void SEVForm_BeforeDeleteSelectedObjects(object sender, CancelEventArgs e)
        {
            // Every delete request raised through BeforeDeleteSelectedObjects is cancelled. This
            // works alongside _DeleteNotAllowed, DeleteAllowed and the empty
            // DoDeleteSelectedObjects.
            e.Cancel = true;
        }
        #endregion

        protected override bool _DeleteNotAllowed
        {
            get
            {
                return true;
            }
        }

        protected override void UpdateActionsButtons()
        {
            // The base runs first so the states set below replace whatever it assigned; each
            // lookup can return null when there is no action manager or no such action, hence the
            // checks.
            base.UpdateActionsButtons();

            IAction action = _FindActionByName(Actions.OpenObjects);
            if (action != null)
            {
                action.Visible = false;
                action.Enabled = false;
            }
            action = _FindActionByName(Actions.CreateObject);
            if (action != null)
            {
                action.Visible = false;
                action.Enabled = false;
            }

            action = _FindActionByName(Actions.PreviewManageButton);
            if (action != null)
            {
                action.Visible = action.Enabled = false;
            }

            action = _FindActionByName(Actions.ShowPreviewRight);
            if (action != null)
            {
                action.Visible = action.Enabled = false;
            }

            action = _FindActionByName(Actions.HidePreview);
            if (action != null)
            {
                action.Visible = action.Enabled = false;
            }

            action = _FindActionByName(Actions.MoveToFolder);
            if (action != null)
            {
                // Only hidden: Enabled keeps whatever the base set, unlike the five actions above.
                action.Visible = false;
            }
        }

        /// <summary>
        /// Открыть объект на просмотр
        /// </summary>
        public override void OpenSelectedObjects()
        {
            //ничего не делаем
        }

        protected override void ShowFormPreview(Orientation? orientation)
        {
            // The requested orientation is dropped and null is always passed to the base.
            base.ShowFormPreview(null);
        }

        public override bool DeleteAllowed
        {
            get
            {
                return false;
            }
        }

        #region Обработка действий
        protected override void DoDeleteSelectedObjects(bool moveToWasteBasket, params DS.OID[] objectOIDs)
        {
            //ничего не делаем, объекты тут не удаляются.
        }

        protected override void DoMoveSelectedObjectsToFolder(DS.OID destinationFolderOID, params DS.OID[] objectOIDs)
        {
            //ничего не делаем
        }

        private void _ActionSendToSEV_Perform()
        {
            try
            {
                //сохраняем объект
                if (ObjectSite.SaveObject() == ActionStatus.Failed)
                {
                    return;
                }
                IJalmeZoSession session = ((ISessionHolder)ObjectHolder).Session;
                DS.OID[] korrespondents = null;
                bool needCorrespondents = false;
                // Correspondent selection is offered in the dialog only when the correspondents
                // property is missing or does not exist; otherwise korrespondents stays null and
                // SendDocumentToSEV3 receives null.
                IObjectPropertyHolder korProp = ObjectHolder[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS];
                if ((korProp == null) || (korProp.Exists) == false)
                {
                    needCorrespondents = true;
                }
                //получаем интерфейс СЭВ
                using (ISEVManager sev =
                    (ISEVManager)
                    session.ExternalModuleManager.GetExternalModuleInterface("EDMS",
                                                                                  typeof (ISEVManager).FullName))
                {
                    //проверяем можно ли отправлять документ
                    ReadyValidationResult validationResult = sev.DocumentReadyForSend2(ObjectHolder.Id);
                    // Any result other than Success shows the module's message and stops before
                    // the dialog opens.
                    if (validationResult.Result != Dravodor.JalmeZo.ExternalModules.EDMS.ExportImportDocumentXML.DocumentCheckResult.Success)
                    {
                        MessageBox.Show(this, validationResult.Message, Text, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                        return;
                    }
                    // The dialog gets the signatures found by validation. Its Session is this
                    // form's Session, while the module interface came from the object holder's
                    // session.
                    using (SendToSEVForm2 form = new SendToSEVForm2
                    {
                        Session = Session,
                        ShowCorrespondentsSelection = needCorrespondents,
                        DigitalSignatures = validationResult.DigitalSignatures
                    })
                    {
                        FontApplier.ApplyFont(form);
                        // Closing the dialog with anything but OK sends nothing.
                        if (form.ShowDialog(this) != DialogResult.OK)
                        {
                            return;
                        }
                        if (needCorrespondents)
                        {
                            korrespondents = form.SelectedCorrespondents;
                        }
                        DS.OID[] digS = form.SelectedDigitalSignatures;
                        // Defaults to the done message and switches to the queue message when the
                        // user chose queued sending.
                        string resultMessage = Resources.SendToSEVServiceDone;
                        using (new SystemWaitCursor())
                        {
                            bool useQueue = form.SendWithQueue;
                            // The selected signature OIDs, the chosen correspondents (when
                            // selection was shown) and the queue flag are passed while the wait
                            // cursor is up.
                            sev.SendDocumentToSEV3(ObjectHolder.Id, digS, korrespondents, useQueue);
                            if (useQueue)
                            {
                                resultMessage = Resource.AddedToSEVQueue;

                            }
                        }
                        MessageBox.Show(Parent, resultMessage, Resource.ActionSendToSEVText, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from saving, getting the module, validation, the dialog or sending
                // is caught here and shown with its message and full text.
                ExceptionForm.ShowException(ex.Message, ex.ToString(),
                                                Resources.CreateMessageToSEV);
            }
        }
        #endregion

        #region helpers
        private IAction _FindActionByName(String name)
        {
            // Returns null before an action manager exists, so every caller checks the result for
            // null.
            if (_ActionManager == null)
            {
                return null;
            }
            return _ActionManager.FindAction(name);
        }
        #endregion

        #region  IForm Members

        #region обработка действий по умолчанию

        public override void ActionPerform(string actionUniqueName)
        {
            // The base handles every action name first, including the send action, and the send
            // routine runs after it.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionSendToSEVName)
            {
                _ActionSendToSEV_Perform();
                return;
            }
        }
        #endregion
        #endregion
    }
}
