/*
 * Document card for internal letters. It adds a send-internal action, fills in the author's
 * department automatically, and can block saving when the author is not an employee. Sending goes
 * through _Deliver, which is called either directly from the action or from SaveCompleted after a
 * save on a document that was not yet registered; _SendDeliver carries that decision from
 * SaveRoutine to SaveCompleted. _Deliver merges the stored user settings with an optional
 * AskSendForm dialog and writes the choices back to the settings. If a route is requested, it
 * builds DeliverFields flags for _DeliverDocument, which calls the EDMS module and reports any
 * errors.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.Internal
{
    [ToolboxItem(false), Browsable(false)]
    public partial class InternalForm : Dravodor.JalmeZo.EDMS.Plugins.Documents.DocumentProjectForm
    {
        /// <summary>
        /// Full type name of the form. InternalFormInfo.UniqueName returns it to identify this
        /// form.
        /// </summary>
        public static string UniqueName = typeof (InternalForm).FullName;

        public InternalForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the base refresh first, then disables sending for a new document, because delivery
        /// needs a stored object. The action may be absent, for example when no action manager
        /// exists yet.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            IAction action = _FindActionByName( ActionNames.ActionSendInternal );
            if ( action != null )
            {
                action.Enabled = !IsNew;
            }
        }

        private IAction _FindActionByName(string name)
        {
            if ( _ActionManager == null )
                return null;

            return _ActionManager.FindAction( name );
        }

        /// <summary>
        /// When the internal author field changes, the department field follows it. It gets the
        /// author's department if the author is an employee with a Department value, and is cleared
        /// otherwise. If the card has no department field, nothing changes.
        /// </summary>
        protected override void DocumentForm_AfterFieldChanged(object sender, FieldChangeEventArgs e)
        {
            if ( e.DocumentCardField != null && e.DocumentCardField.Attribute != null )
            {
                if ( e.DocumentCardField.Attribute.Tag.IsEquals( Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingInternal.EDMS_FIELD_INTERNAL_AUTHOR ) )
                {
                    IDocumentCardGridField gridField = Fields[ Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingInternal.EDMS_FIELD_DEPARTMENT_AUTHOR ];
                    if ( gridField == null )
                    {
                        return;
                    }

                    // Stays false on every path that cannot yield a department, so those cases all
                    // end up clearing the field below.
                    bool setted = false;

                    if ( !e.DocumentCardField.Empty )
                    {
                        // The author value is an object id. The object is opened only for this
                        // lookup and released by the using block.
                        OID oid = ( OID )e.DocumentCardField.Value;
                        using ( Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder objectHolder = Session.OpenObject( oid ) )
                        {
                            if ( objectHolder.Category != null )
                            {
                                // Only employee objects, or objects of categories derived from
                                // Employee, carry a usable department. Any other category falls
                                // through to the clearing branch.
                                if ( objectHolder.Category.IsOrInheritedFrom( Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID ) )
                                {
                                    Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder departmentPropertyHolder = objectHolder
                                        [ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag ];
                                    if ( departmentPropertyHolder != null && departmentPropertyHolder.Exists )
                                    {
                                        OID departmentId = departmentPropertyHolder.OID;
                                        gridField.Value = departmentId;
                                        setted = true;
                                    }
                                }
                            }
                        }
                    }

                    if ( !setted )
                    {
                        gridField.Value = null;
                    }
                }
            }
        }

        /// <summary>
        /// Checked only once the form is activated. If an author is set and the object is not of
        /// the Employee category or one derived from it, the getter shows a warning naming the
        /// field and returns false before base.CanSave runs. Every read in that state therefore
        /// shows the message box again. An empty author field skips the check.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                if ( Activated == false )
                {
                    return base.CanSave;
                }

                IDocumentCardGridField authorField = Fields[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingInternal.EDMS_FIELD_INTERNAL_AUTHOR ];
                if ( authorField != null && authorField.Empty == false )
                {
                    OID oid = ( OID )authorField.Value;
                    using ( Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder objectHolder = ObjectHolder.Session.OpenObject( oid ) )
                    {
                        if ( objectHolder.Category.IsOrInheritedFrom( Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID ) == false )
                        {
                            string message = string.Format( Resources.OnlyEmployeesAccepted, authorField.DisplayName );
                            MessageBox.Show( this, message,
                                             ObjectHolder.Category.DisplayName, MessageBoxButtons.OK,
                                             MessageBoxIcon.Exclamation );
                            return false;
                        }
                    }
                }

                return base.CanSave;
            }
        }

        private void _ActionSendInternal_Perform()
        {
            _Deliver( true );
        }

        /// <summary>
        /// Set by SaveRoutine and read and reset by SaveCompleted, so the delivery prompt runs
        /// once, after the save has finished.
        /// </summary>
        private bool _SendDeliver = false;

        protected override void SaveRoutine()
        {
            // Only a save on a document that is not yet registered triggers the automatic
            // delivery. Later saves of a registered document do not prompt.
            if (_RegistrationHelper != null && _RegistrationHelper.DocumentRegisted == false)
            {
                _SendDeliver = true;
            }

            base.SaveRoutine();
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();
            // Called with calledByUserDirectly false, so the registration check below is skipped
            // and the dialog honours the don't-show setting. The flag is cleared afterwards so the
            // next save does not deliver again.
            if (_SendDeliver)
            {
                _Deliver(false);
                _SendDeliver = false;
            }
        }

        /// <summary>
        /// calledByUserDirectly is true from the menu action and false after a registering save. It
        /// decides both whether registration is checked and whether the dialog can be skipped.
        /// </summary>
        protected void _Deliver(bool calledByUserDirectly)
        {
            if (ObjectHolder == null)
            {
                return;
            }

            // A direct send while the project is still being created is refused with a message
            // unless registration records already exist.
            if (calledByUserDirectly == true && (this.ProjectState & Dravodor.JalmeZo.ExternalModules.EDMS.DocumentProjectState.CreatingProject) != 0)
            {
                if (!ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag].Exists)
                {
                    MessageBox.Show(this.Parent, Resources.NonRegisteredNoDelivery, Resources.ActionSendInternal, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            // These stored values are the defaults when the dialog is shown, and the values
            // actually used when it is skipped.
            bool createRoute = SettingsInternal.Default.AskSendForm_CreateRoute;
            bool dontStartRoute = SettingsInternal.Default.AskSendForm_DontStartRoute;
            bool dontShowAfterRegistration = SettingsInternal.Default.AskSendForm_DontShowAfterRegistration;
            bool sendAuthorToVise = SettingsInternal.Default.AskSendForm_SendAuthorToVise;

            // The array holds one entry, for the single group asked about. A user outside that
            // group cannot turn off sending to the author: the value is forced to true, and the
            // checkbox is disabled below.
            bool visiPerformPermition = this.Session.IsUserInGroups(new DS.OID[] { Groups.UserGroupSendTaskBehalfAnotherPerson })[0];
            if (!visiPerformPermition)
                sendAuthorToVise = true;

            // The dialog is skipped only when don't-show is stored and the call comes after a
            // save. For example, stored true with calledByUserDirectly false gives !(true &&
            // true), which is false, so no dialog appears and the stored options are used. A
            // direct call always shows the dialog.
            if (!(SettingsInternal.Default.AskSendForm_DontShowAfterRegistration && !calledByUserDirectly))
            {
                AskSendForm form = new AskSendForm();
                form.DontShowAfterRegistration = dontShowAfterRegistration;
                form.DontStartRoute = dontStartRoute;
                form.CreateRoute = createRoute;
                form.SendToAuthorForApproval = sendAuthorToVise;
                form.SendToAuthorForApprovalEnabled = visiPerformPermition;

                // Cancel aborts the whole send, and no settings are saved.
                if (form.ShowDialog(this) == DialogResult.Cancel)
                {
                    form.Dispose();
                    return;
                }

                createRoute = form.CreateRoute;
                dontStartRoute = form.DontStartRoute;
                dontShowAfterRegistration = form.DontShowAfterRegistration;
                sendAuthorToVise = form.SendToAuthorForApproval;
                form.Dispose();

                // The choices become the next defaults. A value forced to true by the group check
                // is saved the same way.
                SettingsInternal.Default.AskSendForm_DontShowAfterRegistration = dontShowAfterRegistration;
                SettingsInternal.Default.AskSendForm_DontStartRoute = dontStartRoute;
                SettingsInternal.Default.AskSendForm_CreateRoute = createRoute;
                SettingsInternal.Default.AskSendForm_SendAuthorToVise = sendAuthorToVise;
                SettingsInternal.Default.Save();
            }

            // With no route requested, nothing is delivered. Otherwise each option adds one flag.
            // For example, don't-start set with author approval off gives DoNotStartExecution |
            // NotSendAuthorToVise, while both options at their other value leave None.
            if (createRoute)
            {
                Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.DeliverFields deliverFields = Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.DeliverFields.None;
                if (dontStartRoute)
                {
                    deliverFields |= Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.DeliverFields.DoNotStartExecution;
                }
                if (!sendAuthorToVise)
                {
                    deliverFields |= Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.DeliverFields.NotSendAuthorToVise;
                }

                _DeliverDocument(deliverFields);

            }
        }

        /// <summary>
        /// Gets the EDMS documents interface from the external module manager, disposes it after
        /// use, and delivers this one object with the given flags. The error descriptions of every
        /// non-success result are joined, each followed by "\r"; two failures "A" and "B" give
        /// "A\rB\r". One error window shows them all, and nothing is shown when every result
        /// succeeds.
        /// </summary>
        protected void _DeliverDocument(Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.DeliverFields deliverFields)
        {
            using (Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.IDocumentsManagement documentsManagement =
                ( IDocumentsManagement )this.ObjectHolder.Session.Session.ExternalModulesManager.GetExternalModuleInterface("EDMS", typeof(Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.IDocumentsManagement).FullName))
            {
                OperationResult[] results = documentsManagement.DeliverDocuments(new DS.OID[] {this.ObjectHolder.Id}, new Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.DeliverFields[] {deliverFields});
                string errors = string.Empty;
                for (int i = 0; i < results.Length; i++)
                {
                    if (results[i].ResultErrorCode != Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.ErrorCode.Success)
                    {
                        errors += results[i].ErrorDescription + "\r";
                    }
                }
                if (!string.IsNullOrEmpty(errors))
                    Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(string.Format(Resources.MemorandumNonDeliver, errors), errors, Resources.MemorandumNonDeliverCaption);
            }
        }


        /// <summary>
        /// The base handles the shared actions first. The send-internal name is then checked
        /// against the same ActionNames constant that InternalFormInfo registers.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == ActionNames.ActionSendInternal)
            {
                _ActionSendInternal_Perform();
                return;
            }
        }
    }
}
