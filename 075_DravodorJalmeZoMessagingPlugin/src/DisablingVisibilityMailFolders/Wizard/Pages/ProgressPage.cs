/*
 * Wizard page that applies the changes listed on ConfirmationActors. Perform first revokes: for
 * each user to remove it reads the folder referenced by the user's private entry point, removes
 * the user from that folder's actors and makes the administrator its owner. Then it grants: for
 * each user to add it sets a fully allowed ACL for the user on that folder and makes the user its
 * owner. Ownership is what WelcomePage tests on a later run, so these owner changes decide who
 * counts as visible afterwards. BeginTransaction, CommitTransaction and RollbackTransaction do no
 * work.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.CommandExtension;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;


namespace Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.Wizard.Pages
{
    internal class ProgressPage : Dravodor.FUIS.Wizard.Blocks.ActionsPage, Dravodor.FUIS.Wizard.Blocks.IAction
    {
        private IJalmeZoSession _JalmeZoSession;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// An empty description is returned for this action.
        /// </summary>
        public String Description
        {
            get { return "";}
        }
        public ProgressPage(IJalmeZoSession jalmeZoSession)
        {
            InitializeComponent();

            _JalmeZoSession = jalmeZoSession;
        }

        #region IAction

        public void BeginTransaction()
        {
        }

        public void Perform(Dravodor.FUIS.ActionProgress.INotificatable actionProgressNotificatable)
        {
            // Uses the arrays built when the confirmation descriptions were read; both are null if
            // that never happened, which the checks below allow for.
            ConfirmationActors confirmationLocations = (ConfirmationActors)this.GetPreviousPage(typeof(ConfirmationActors));

            // The three progress steps, 30, 30 and 40, add up to 100.
            actionProgressNotificatable.Progress += 30;

            #region UsersRemoveVisibilityPrivateEntryPoint

            if (confirmationLocations.UsersRemoveVisibilityPrivateEntryPoint != null  && confirmationLocations.UsersRemoveVisibilityPrivateEntryPoint.Length > 0)
            {
                actionProgressNotificatable.Description = Resource.ActionDisabled;

                Dravodor.JalmeZo.ObjectModel.Data.IPropertyValueHolder[][] propertyValueHoldersUserPrivateEntryPoint;
                // One property is requested per user, so row k answers the k-th OID in the array
                // passed in and [k][0] is its single requested tag.
                propertyValueHoldersUserPrivateEntryPoint = _JalmeZoSession.GetObjectsProperties(confirmationLocations.UsersRemoveVisibilityPrivateEntryPoint, 
                    new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint });

                if (propertyValueHoldersUserPrivateEntryPoint != null && propertyValueHoldersUserPrivateEntryPoint.Length > 0)
                {
                    for (int k = 0; k < propertyValueHoldersUserPrivateEntryPoint.Length; k++)
                    {
                        DS.OID userOID = confirmationLocations.UsersRemoveVisibilityPrivateEntryPoint[k];

                        // A user without a private entry point stops the run with an
                        // ApplicationException carrying the user's display name; users earlier in
                        // the loop have already been changed.
                        if (!propertyValueHoldersUserPrivateEntryPoint[k][0].Exists)
                        {
                            throw new ApplicationException(String.Format(Resource.NotLinkRootPersonalFoldersText, _JalmeZoSession.GetObjectsDisplayNames(new DS.OID[] { userOID })[0]));
                        }

                        // OID of the folder that the user's private entry point refers to.
                        DS.OID actorVisibleMailFolder = propertyValueHoldersUserPrivateEntryPoint[k][0].Property.GetoidVal();

                        // The user is removed from the folder's actors before ownership passes to
                        // the administrator.
                        _JalmeZoSession.ObjectDataManager.AccessControlManager.RemoveActor(actorVisibleMailFolder, userOID);
                        _JalmeZoSession.ObjectDataManager.AccessControlManager.SetOwner(actorVisibleMailFolder, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID);
                    }
                }
            }

            #endregion UsersRemoveVisibilityPrivateEntryPoint

            actionProgressNotificatable.Progress += 30;

            #region UsersAddVisibilityPrivateEntryPoint

            if (confirmationLocations.UsersAddVisibilityPrivateEntryPoint != null && confirmationLocations.UsersAddVisibilityPrivateEntryPoint.Length > 0)
            {
                actionProgressNotificatable.Description = Resource.ActionEnabled;

                Dravodor.JalmeZo.ObjectModel.Data.IPropertyValueHolder[][] propertyValueHoldersUserPrivateEntryPoint;
                propertyValueHoldersUserPrivateEntryPoint = _JalmeZoSession.GetObjectsProperties(confirmationLocations.UsersAddVisibilityPrivateEntryPoint,
                    new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint });

                if (propertyValueHoldersUserPrivateEntryPoint != null && propertyValueHoldersUserPrivateEntryPoint.Length > 0)
                {
                    for (int k = 0; k < propertyValueHoldersUserPrivateEntryPoint.Length; k++)
                    {
                        DS.OID userOID = confirmationLocations.UsersAddVisibilityPrivateEntryPoint[k];
                        
                        if (!propertyValueHoldersUserPrivateEntryPoint[k][0].Exists)
                        {
                            throw new ApplicationException(String.Format(Resource.NotLinkRootPersonalFoldersText, _JalmeZoSession.GetObjectsDisplayNames(new DS.OID[] { userOID }) [0]));
                        }

                        DS.OID actorVisibleMailFolder = propertyValueHoldersUserPrivateEntryPoint[k][0].Property.GetoidVal();

                        // Every permission in this ACL is allowed, and ACL.Fields.All is passed as
                        // the field selection to SetACL.
                        ACL aCL = new ACL();
                        aCL.ChangeOwner = PermissionState.Allowed;
                        aCL.CreateChildren = PermissionState.Allowed;
                        aCL.Delegate = PermissionState.Allowed;
                        aCL.Delete = PermissionState.Allowed;
                        aCL.DeleteChildren = PermissionState.Allowed;
                        aCL.Modify = PermissionState.Allowed;
                        aCL.ModifyAccessRights = PermissionState.Allowed;
                        aCL.Read = PermissionState.Allowed;
                        ACL.Fields fields = ACL.Fields.All;

                        _JalmeZoSession.ObjectDataManager.AccessControlManager.SetACL(actorVisibleMailFolder, userOID, aCL, fields);
                        // Making the user the owner is what lets WelcomePage list this user as
                        // visible next time.
                        _JalmeZoSession.ObjectDataManager.AccessControlManager.SetOwner(actorVisibleMailFolder, userOID);
                    }
                }
            }

            #endregion UsersAddVisibilityPrivateEntryPoint

            actionProgressNotificatable.Progress += 40;
        }

        /// <summary>
        /// Commit and rollback do nothing, so any change Perform has made before an exception is
        /// not undone here.
        /// </summary>
        public void CommitTransaction()
        {
            
        }

        public void RollbackTransaction()
        {

        }

        #endregion IAction

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion
    }
}
