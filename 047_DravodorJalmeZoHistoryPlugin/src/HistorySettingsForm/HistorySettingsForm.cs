/*
 * Edits the history module's settings inside an inplace properties container: an on/off flag, an
 * operators user group, and which categories sit under the Document category. ActivateRoutine
 * loads this state through the ObjectHolder and its session. SaveRoutine writes category changes
 * back and deletes the separate "Modifications history" attributes of unchecked document types.
 * The Enabled flag is written as soon as the checkbox changes. The category selector keeps its own
 * dirty flag, which is forwarded through DirtyChanged, ORed into Dirty and reset after saving or
 * clearing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using DS;
using Dravodor.JalmeZo.ExternalModules.History;
using Schema = Dravodor.JalmeZo.ExternalModules.History.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.History.Plugin.HistorySettingsForm
{
    /// <exclude/>
    [ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public partial class HistorySettingsForm : BasePropertiesControl
    {
        /// <summary>
        /// Also returned by HistorySettingsFormInfo.UniqueName and by FormUniqueName, so the form
        /// and its descriptor are matched through this one string.
        /// </summary>
        public const string UniqueName = "{68E4F2E7-2F23-4849-9CF2-FEF58CB2F97A}";
        /// <summary>
        /// SaveRoutine only searches unchecked categories whose CategoryCategoryOID equals this
        /// value for history attributes to delete.
        /// </summary>
        private static readonly DS.OID _DocumentTypeCategoryOID = OID.FromString("0000000458925B5007B14F9E8701BF31A503D7D9");

        public HistorySettingsForm()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
            // Relays the selector's dirty changes as this form's own DirtyChanged, matching Dirty
            // below, which includes the selector's flag.
            _AdvancedCategorySelectionControl.DirtyChanged += new EventHandler(_AdvancedCategorySelectionControl_DirtyChanged);
        }

        public override void Activate()
        {
            base.Activate();
            _HideButton();
        }

        private void _HideButton()
        {
            // If the container control is null, nothing is hidden, and the action is also left
            // alone when the action manager has no action by that name.
            var containerControl = (InplaceFormCollectionContainerControl)InplaceFormCollectionContainer.Control;

            if (containerControl != null)
            {
                IAction action = containerControl.ActionManager.FindAction(StandardActionNames.ActionPersonalDesignMode);

                if (action != null)
                {
                    action.Visible = false;
                }
            }
        }

        private void _AdvancedCategorySelectionControl_DirtyChanged(object sender, EventArgs e)
        {
            RaiseDirtyChanged(EventArgs.Empty);
        }

        protected override string MessageBoxCaption
        {
            get { return Resources.History; }
        }

        protected override string CreationFormText
        {
            get { return Resources.HistorySettingsCreationFormText; }
        }

        protected override string FormText
        {
            get { return Resources.HistorySettings; }
        }

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // The user group editor is bound to the history operators group through the same
            // ObjectHolder.
            _HistoryUserGroupEditControl.Initialize(ObjectHolder, Schema.OperatorsGroup.OID);

            IObjectPropertyHolder property = this.ObjectHolder["Enabled"];

            // A missing or nonexistent property leaves the box unchecked. Assigning Checked raises
            // CheckedChanged when the value differs, so the handler writes the loaded value back
            // to the settings object.
            _HistoryEnabledCheckBox.Checked = property != null && property.Exists && property.BoolValue;

            IJalmeZoSession session = ObjectHolder.Session;

            _AdvancedCategorySelectionControl.Session = session;
            
            DS.OID[] categories =
                session.ObjectDataCategoriesManager.GetChildCategories(Schema.Document.Category.OID, false);

            // The current children of the Document category are shown as selected before
            // UpdateControl is called.
            _AdvancedCategorySelectionControl.SelectedCategoriesOIDs = categories;

            _AdvancedCategorySelectionControl.UpdateControl();
        }

        protected override void SaveRoutine()
        {
            base.SaveRoutine();
            DS.OID[] checkedCategories =
                _AdvancedCategorySelectionControl.CheckedCategoryOIDs;
            // Checked categories are attached under the Document category, and the length check
            // skips the call when nothing was checked.
            if (checkedCategories.Length != 0)
            {
                ObjectHolder.Session.ObjectDataCategoriesManager.AppendParentCategories(
                    checkedCategories,
                    new[] {Schema.Document.Category.OID});
            }

            DS.OID[] uncheckedCategories = _AdvancedCategorySelectionControl.UncheckedCategoryOIDs;
            if (uncheckedCategories.Length != 0)
            {
                // Unchecked categories are detached from the Document category before their own
                // history attributes are looked up.
                ObjectHolder.Session.ObjectDataCategoriesManager.RemoveParentCategories(
                    uncheckedCategories,
                    new[] {Schema.Document.Category.OID});

                ICategoryDescriptionHolder[] uncheckedCategoriesDescriptions =
                    ObjectHolder.Session.CategoriesManager.GetCategories(uncheckedCategories);

                var historyOIDs = new List<DS.OID>(uncheckedCategories.Length);

                for (int i = 0; i < uncheckedCategoriesDescriptions.Length; i++)
                {
                    ICategoryDescriptionHolder description = uncheckedCategoriesDescriptions[i];
                    // Only document type categories with a non-null Attributes list are searched,
                    // and other unchecked categories are just detached.
                    if (OID.Equals(description.Category.CategoryCategoryOID, _DocumentTypeCategoryOID) &&
                        description.Attributes != null)
                    {
                        foreach (IAttributeDescriptionHolder ad in description.CloseAttributes)
                        {
                            // Picks attributes named "Modifications history" other than the
                            // schema's own ModificationsHistory attribute. For example, unchecking
                            // two document types that each carry one collects two OIDs, which are
                            // deleted in one call.
                            if (ad.Name == "Modifications history" &&
                                !OID.Equals(
                                     ad.AttributeDescription.AttributeOID,
                                     Schema.Document.Attributes.ModificationsHistory.OID))
                            {
                                historyOIDs.Add(ad.AttributeDescription.AttributeOID);
                            }
                        }
                    }
                }

                if (historyOIDs.Count != 0)
                {
                    // An ObjectNotExists from the delete is caught and ignored, so SaveRoutine
                    // still finishes normally when it is thrown.
                    try
                    {
                        ObjectHolder.Session.ObjectDataManager.DeleteObjects(historyOIDs.ToArray());
                    }
                    catch (ObjectNotExists)
                    {

                    }
                }
            }
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();
            // The selector's own dirty flag is reset here and in Clear, so Dirty does not stay
            // true after a save or clear.
            _AdvancedCategorySelectionControl.ResetDirtyState();
        }

        public override bool Dirty
        {
            get { return base.Dirty || _AdvancedCategorySelectionControl.Dirty; }
        }

        protected override void Clear()
        {
            base.Clear();
            _AdvancedCategorySelectionControl.ResetDirtyState();
        }

        void _HistoryEnabledCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Writes Enabled straight to the settings object on every toggle, outside SaveRoutine,
            // so the change does not wait for Save.
            ObjectHolder.Session.ObjectDataManager.SetProperties(
                Schema.Settings.Object.OID,
                new[] { ObjectPropertyBuilder.Create(_HistoryEnabledCheckBox.Checked, Schema.Settings.Attributes.Enabled.Tag) });
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
    }
}
