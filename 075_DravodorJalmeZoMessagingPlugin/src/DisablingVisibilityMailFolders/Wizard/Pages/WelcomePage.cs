/*
 * First wizard page; its constructor loads the employee actors under the actors dictionary and
 * records which of them own the folder their private entry point refers to. Users and
 * UsersVisibleMailFolders are public fields that later pages read: SelectActorsToConfigure uses
 * the visible list for preselection and for the Next state, and ConfirmationActors uses both to
 * work out grants and revocations. The server calls run in the constructor, so creating the page
 * waits for them.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using FUIS = Dravodor.FUIS;


namespace Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.Wizard.Pages
{
    internal class WelcomePage : Dravodor.FUIS.Wizard.Page
    {
        private IJalmeZoSession _JalmeZoSession;

        /// <summary>
        /// Employee actors found under the actors dictionary; ConfirmationActors takes its
        /// revocation candidates from this array.
        /// </summary>
        public DS.OID[] Users;

        private System.ComponentModel.IContainer components;
        private Label _Label;

        /// <summary>
        /// Users whose private entry point folder they own themselves; initialized empty, so it is
        /// an empty list rather than null when no user qualifies.
        /// </summary>
        public List<DS.OID> UsersVisibleMailFolders = new List<DS.OID>();


        public WelcomePage(IJalmeZoSession jalmeZoSession)
        {
            InitializeComponent();

            _JalmeZoSession = jalmeZoSession;


            #region Users

           DS.OID[] ActorsToGetChildren = new DS.OID[] {Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID};
           DS.TPropertyTag[] PropertyTagsForGetChildren = new DS.TPropertyTag[]{Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer};

           // Restricts the children returned to objects whose category property matches the
           // employee category OID.
           PropertyRestrictionHelper propertyRestrictionHelper = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID, 4);
           TableRestrictionHelper tableRestrictionHelper = new TableRestrictionHelper(4, propertyRestrictionHelper);
           
           Users = _JalmeZoSession.ObjectDataManager.GetChildren(ActorsToGetChildren, PropertyTagsForGetChildren, tableRestrictionHelper, true, true);

            #region UsersVisibleMailFolders

            if(Users != null && Users.Length > 0)
            {
                // One property is requested per user, so row k belongs to Users[k].
                IPropertyValueHolder[][] propertyValueHoldersUserPrivateEntryPoint = _JalmeZoSession.GetObjectsProperties(Users, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint });

                if (propertyValueHoldersUserPrivateEntryPoint != null && propertyValueHoldersUserPrivateEntryPoint.Length > 0)
                {
                    for (int k = 0; k < propertyValueHoldersUserPrivateEntryPoint.Length; k++)
                    {
                        // Users without a private entry point are skipped and count as not
                        // visible, while ProgressPage throws for such users.
                        if (propertyValueHoldersUserPrivateEntryPoint[k][0].Exists)
                        {
                            DS.OID actorVisibleMailFolder = propertyValueHoldersUserPrivateEntryPoint[k][0].Property.GetoidVal();

                            DS.OID owner = _JalmeZoSession.ObjectDataManager.AccessControlManager.GetOwner(actorVisibleMailFolder);

                            // A user counts as visible only when owning the folder; for example,
                            // if user A's folder is owned by the administrator, A is not listed.
                            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(Users[k], owner))
                            {
                                UsersVisibleMailFolders.Add(Users[k]);
                            }
                        }
                    }
                }
            }

            #endregion UsersVisibleMailFolders

            #endregion Users
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomePage));
            this._Label = new Label();
            this.SuspendLayout();
            // 
            // _Label
            // 
            resources.ApplyResources(this._Label, "_Label");
            this._Label.Name = "_Label";
            // 
            // WelcomePage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._Label);
            this.Name = "WelcomePage";
            this.PageLayout = FUIS.Wizard.PageLayout.Exterior;
            this.Controls.SetChildIndex(this._Label, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
