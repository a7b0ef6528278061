/*
 * Confirmation page of the wizard: it compares the actors chosen on SelectActorsToConfigure with
 * the users that WelcomePage found owning their private entry point folder, and splits the
 * difference into users to grant and users to revoke. Both lists are stored in public arrays that
 * ProgressPage reads later, and are also rendered into the two description texts shown for
 * confirmation. When neither list has entries, the page disables Next.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.CommandExtension;


namespace Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.Wizard.Pages
{
    internal class ConfirmationActors : Dravodor.FUIS.Wizard.Blocks.ActionsConfirmationPage, Dravodor.FUIS.Wizard.Blocks.IActionsConfirmationPageSupplier
    {
        private IJalmeZoSession _JalmeZoSession;

        /// <summary>
        /// Filled only when ActionConfirmationDescriptions is read, and null before that;
        /// ProgressPage checks for null before using them.
        /// </summary>
        public DS.OID[] UsersAddVisibilityPrivateEntryPoint;
        public DS.OID[] UsersRemoveVisibilityPrivateEntryPoint;

        private System.ComponentModel.IContainer components;


        public ConfirmationActors(IJalmeZoSession jalmeZoSession)
        {
            InitializeComponent();

            _JalmeZoSession = jalmeZoSession;
        }


        #region IActionsConfirmationPageSupplier

        /// <summary>
        /// This getter has side effects: each read recomputes both public arrays and may disable
        /// Next. Example: users {A, B, C}, visible {A, B}, selected {B, C} gives add [C] and remove
        /// [A], so entry 0 is the enabled-visibility text plus a line for C and entry 1 the
        /// disabled-visibility text plus a line for A.
        /// </summary>
        public string[] ActionConfirmationDescriptions
        {
            get {
                List<DS.OID> usersAddVisibilityPrivateEntryPoint = new List<DS.OID>();
                List<DS.OID> usersRemoveVisibilityPrivateEntryPoint = new List<DS.OID>();

                // Relies on both pages preceding this one in the wizard; the casts assume
                // GetPreviousPage finds them.
                SelectActorsToConfigure selectActorsToConfigure = (SelectActorsToConfigure)GetPreviousPage(typeof(SelectActorsToConfigure));
                WelcomePage welcomePage = (WelcomePage)this.GetPreviousPage(typeof(WelcomePage));

                List<DS.OID> selectedActors = new List<DS.OID>();
                selectedActors.AddRange(selectActorsToConfigure.SelectedActors);

                List<DS.OID> userVisibleMailFolders = welcomePage.UsersVisibleMailFolders;
                DS.OID[] users = welcomePage.Users;

                // Grants go to every selected actor not already in the visible list.
                for (int k = 0; k < selectedActors.Count; k++)
                {
                    if (!(userVisibleMailFolders.Contains(selectedActors[k])))
                    {
                        usersAddVisibilityPrivateEntryPoint.Add(selectedActors[k]);
                    }
                }

                // Revocations are drawn from the user list only: a user that is visible now but no
                // longer selected.
                for (int i = 0; i < users.Length; i++)
                {
                    DS.OID user = users[i];

                    if (userVisibleMailFolders.Contains(user) && !(selectedActors.Contains(user)))
                    {
                       usersRemoveVisibilityPrivateEntryPoint.Add(user);
                    }
                }

                this.UsersAddVisibilityPrivateEntryPoint = new DS.OID[usersAddVisibilityPrivateEntryPoint.Count];
                this.UsersRemoveVisibilityPrivateEntryPoint = new DS.OID[usersRemoveVisibilityPrivateEntryPoint.Count];

                usersAddVisibilityPrivateEntryPoint.CopyTo(this.UsersAddVisibilityPrivateEntryPoint);
                usersRemoveVisibilityPrivateEntryPoint.CopyTo(this.UsersRemoveVisibilityPrivateEntryPoint);


                string[] returned = new string[2];

                // Entry 1 holds revocations and entry 0 grants; += on a null entry yields just the
                // appended text, since C# concatenation treats null as empty.
                if (usersRemoveVisibilityPrivateEntryPoint.Count > 0)
                {
                    returned[1] += Resource.ActionDisabledVisibility;

                    for (int k = 0; k < usersRemoveVisibilityPrivateEntryPoint.Count; k++)
                    {
                        returned[1] += "\n" + _JalmeZoSession.ObjectDataManager.GetObjectDisplayName(usersRemoveVisibilityPrivateEntryPoint[k]);
                    }
                }

                if (usersAddVisibilityPrivateEntryPoint.Count > 0)
                {
                    returned[0] += Resource.ActionEnabledVisibility;

                    for (int k = 0; k < usersAddVisibilityPrivateEntryPoint.Count; k++)
                    {
                        returned[0] += "\n" + _JalmeZoSession.ObjectDataManager.GetObjectDisplayName(usersAddVisibilityPrivateEntryPoint[k]);
                    }
                }

                // With no change the text goes to entry 0, entry 1 stays null, and Next is
                // disabled; nothing in this getter enables it again.
                if (usersAddVisibilityPrivateEntryPoint.Count == 0 && usersRemoveVisibilityPrivateEntryPoint.Count == 0)
                {
                    returned[0] += Resource.ActionNotEnabledDisabled;

                    this.Master.NextEnabled = false;
                }

                return returned;
            }
        }

        #endregion IActionsConfirmationPageSupplier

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
