namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Statistic
{
    using System.Windows.Forms;
    using System;
    using Dravodor.JalmeZo.BusinessLogic;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using String = System.String;

    [System.ComponentModel.ToolboxItem(false), System.ComponentModel.Browsable(false)]
    public partial class Statistic : Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControl
    {
        /// <summary>
        /// Document type category OID of a document type tree.
        /// </summary>
        private static readonly DS.OID _DocumentTypeCategoryOID =
            OID.FromString("0000000458925B5007B14F9E8701BF31A503D7D9");

        /// <summary>
        /// Statistic form unique name.
        /// </summary>
        public const string UniqueName = "{AD773CA3-931D-4ee7-BACC-D56AF95154C7}";

        public Statistic()
        {
            this.InitializeComponent();
            this._AdvancedCategorySelectionControl.DirtyChanged +=
                new EventHandler(this._AdvancedCategorySelectionControl_DirtyChanged);
        }

        /// <summary>
        /// Selection changes are forwarded only while the form is activated. Changes made before
        /// activation do not mark the form dirty.
        /// </summary>
        private void _AdvancedCategorySelectionControl_DirtyChanged(object sender, EventArgs e)
        {
            if (!this.Activated)
            {
                return;
            }
            this.RaiseDirtyChanged(EventArgs.Empty);
        }

        public override void Activate()
        {
            base.Activate();
            _HideButton();
        }

        /// <summary>
        /// The personal design mode action is hidden on every activation. A container without a
        /// control, or without that action, is left alone.
        /// </summary>
        private void _HideButton()
        {
            // Hide design mode button.
            InplaceFormCollectionContainerControl inplace = (InplaceFormCollectionContainerControl)this.InplaceFormCollectionContainer.Control;
            if (inplace != null)
            {
                IAction action = inplace.ActionManager.FindAction(StandardActionNames.ActionPersonalDesignMode);
                if (action != null)
                {
                    action.Visible = false;
                }
            }
        }
        
        /// <summary>
        /// It allows to initialize user interface according to the newly loaded values.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            this._StatisticUserGroupEditControl.Initialize(this.ObjectHolder, Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.OperatorsGroup.OID);
            DS.TPropertyTag propertyTag = Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Attributes.CheckUserActivityTimeout.Tag;
            IObjectPropertyHolder op = this.ObjectHolder[propertyTag];

            // The loaded timeout becomes the baseline for IsTimeSpanInitValueChanged. Its ToString
            // text goes into the box, so both sides of that comparison use the same format.
            // Without the attribute the baseline keeps its previous value, which is TimeSpan.Zero
            // at first.
            if (op != null && op.Exists)
            {
                this._TimeSpanInitValue = op.TimeSpanValue;
                this.maskedTextBox1.Text = this._TimeSpanInitValue.ToString();
            }

            this._AdvancedCategorySelectionControl.Session = this.ObjectHolder.Session;
            // Get Document Type
            DS.OID[] oIDs = base.ObjectHolder.Session.ObjectDataCategoriesManager.GetChildCategories(Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Category.OID, false);
            // Document types that are already children of the statistics document category are
            // shown as selected.
            this._AdvancedCategorySelectionControl.SelectedCategoriesOIDs = oIDs;
            this._AdvancedCategorySelectionControl.UpdateControl();


        }

        /// <summary>
        /// Gets a form unique name.
        /// </summary>
        /// <value>Form unique name.</value>
        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Gets a value indicating whether data were changed.
        /// </summary>
        /// <value><c>True</c> if a data is changed; otherwise <c>false</c>.</value>
        public override bool Dirty
        {
            // The form is dirty when the base data, the timeout text or the document type
            // selection changed.
            get { return base.Dirty || this.IsTimeSpanInitValueChanged || _AdvancedCategorySelectionControl.Dirty; }
        }

        /// <summary>
        /// Gets a value indicating whether init value of timespan was changed
        /// </summary>
        /// <value>
        /// Indicates whether init value of timespan was changed - it's necessary to determine Dirty value.
        /// </value>
        private bool IsTimeSpanInitValueChanged
        {
            get
            {
                if (!this.Activated)
                {
                    return false;
                }
                // The check compares text, so "1:00:00" differs from the baseline "01:00:00"
                // although both are the same span. Before activation nothing counts as changed.
                return this.maskedTextBox1.Text != this._TimeSpanInitValue.ToString();
            }
        }

        /// <summary>
        /// Saves all data on the form.
        /// </summary>
        protected override void SaveRoutine()
        {
            base.SaveRoutine();
            try
            {

                DS.TPropertyTag propertyTag = Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Attributes.CheckUserActivityTimeout.Tag;

                // The timeout is written only when the holder exposes the attribute. Any failure,
                // including text that TimeSpan.Parse rejects, is rethrown with the resource error
                // message. That stops the save before any category changes.
                if (this.ObjectHolder != null && this.ObjectHolder[propertyTag] != null)
                {
                    TimeSpan ts = TimeSpan.Parse(this.maskedTextBox1.Text);
                    this.ObjectHolder[propertyTag].TimeSpanValue = ts;
                    // Moving the baseline to the saved value makes IsTimeSpanInitValueChanged
                    // false again.
                    this._TimeSpanInitValue = ts;
                }


            }
            catch (Exception e)
            {
                throw new Exception(Resource.Resource.ErrorMessage, e);
            }
            
            // Update document type. 
            DS.OID[] idsChecked = _AdvancedCategorySelectionControl.CheckedCategoryOIDs;
            // Each checked document type gets the statistics document category as an extra parent.
            if (idsChecked.Length > 0)
            {
                // Now inherite according to all checked types.
                base.ObjectHolder.Session.ObjectDataCategoriesManager.AppendParentCategories(idsChecked, new DS.OID[] { Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Category.OID });

                // Update list of checked if something was left after doing operation above. 
                var allCategories = base.ObjectHolder.Session.CategoriesManager.GetCategories(idsChecked);
                var statisticIds = new System.Collections.Generic.List<DS.OID>(idsChecked.Length);

                for (int i = 0; i < allCategories.Length; i++)
                {
                    if (OID.Equals(allCategories[i].Category.CategoryCategoryOID, _DocumentTypeCategoryOID))
                        statisticIds.Add(idsChecked[i]);
                }

                if(statisticIds.Count != idsChecked.Length)
                    idsChecked = statisticIds.ToArray();
            }

            DS.OID[] idsUnchecked = _AdvancedCategorySelectionControl.UncheckedCategoryOIDs;
            if (idsUnchecked.Length > 0)
            {
                // Unchecked types lose that parent. Then, for those in the document type tree,
                // close attributes that carry a required name but a different OID are collected
                // for deletion. Attributes with the schema OID itself are kept.
                base.ObjectHolder.Session.ObjectDataCategoriesManager.RemoveParentCategories(idsUnchecked, new DS.OID[] { Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Category.OID });
                // Get all document types
                var allCategories = base.ObjectHolder.Session.CategoriesManager.GetCategories(idsUnchecked);
                System.Collections.Generic.List<DS.OID> val = new System.Collections.Generic.List<DS.OID>(idsUnchecked.Length);

                // Check if attribute still exists
                DS.OID[] requiredAttributeOIDs = 
                { 
                    Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.StatisticsEntries.OID, 
                    Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.LastReviewTime.OID  
                };
                // Names and OIDs are paired by index, so both arrays must keep the same order and
                // length.
                string[] requiredAttributeNames = { Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.StatisticsEntries.Name, Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.LastReviewTime.Name };
                
                // Now there is need to remove attribute, if it was only inherited. 
                for (int i = 0; i < allCategories.Length; i++)
                {
                    ICategoryDescriptionHolder cdh = allCategories[i];
                    if (OID.Equals(cdh.Category.CategoryCategoryOID, _DocumentTypeCategoryOID) && cdh.Attributes != null)
                    {
                        // Find required attribute and compare it's name and OID.
                        foreach (Data.IAttributeDescriptionHolder attr in cdh.CloseAttributes)
                        {
                            for (int j = 0; j < requiredAttributeNames.Length; j++)
                            {
                                if (String.Equals(attr.Name, requiredAttributeNames[j]) &&
                                    !OID.Equals(attr.AttributeDescription.AttributeOID, requiredAttributeOIDs[j]))
                                {
                                    // Here only Close Attributes to the categories are possible, so remove attribute 
                                    // with such an OID from category.
                                    val.Add(attr.AttributeDescription.AttributeOID);
                                }
                            }
                        }
                    }
                }
                // Remove closed attributes.
                if (val.Count > 0)
                {
                    // An attribute that no longer exists does not fail the save.
                    try
                    {
                        base.ObjectHolder.Session.ObjectDataManager.DeleteObjects(val.ToArray());
                    }
                    catch (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists)
                    { }
                }
            }
        }

        /// <summary>
        /// It allow to update user interface after save operation was completed.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            // The selection control keeps its own dirty flag. It must be reset here and in Clear,
            // or Dirty stays true after saving.
            this._AdvancedCategorySelectionControl.ResetDirtyState();
        }

        /// <summary>
        /// It allows to clear controls.
        /// </summary>
        protected override void Clear()
        {
            base.Clear();
            this._AdvancedCategorySelectionControl.ResetDirtyState();
        }

        /// <summary>
        /// Handles changing of the text in the maskedTextBox control.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="e">Event arguments.</param>
        private void maskedTextBox1_TextChanged(object sender, EventArgs e)
        {
            // The host re-reads Dirty, which compares the text with the baseline.
            this.RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Handles the change of the value in the maskedTextBox control.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="e">Event arguments.</param>
        private void maskedTextBox1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Validation only sets or clears the error and never sets e.Cancel, so focus can leave
            // an invalid value. SaveAllowed reads this error.
            try
            {
                TimeSpan ts = TimeSpan.Parse(maskedTextBox1.Text);
                _ErrorProvider.SetError(maskedTextBox1, string.Empty);
            }
            catch
            {
                _ErrorProvider.SetError(maskedTextBox1, Resource.Resource.ErrorMessage);
            }
        }

        /// <summary>
        /// TimeSpan init value, used to compare is it change or not.
        /// </summary>
        protected TimeSpan _TimeSpanInitValue;

        /// <summary>
        /// Gets a value indicating whether it is possible to save data.
        /// </summary>
        /// <value><c>True</c> if it is possible to save data; otherwise <c>false</c>.</value>
        protected override bool SaveAllowed
        {
            get
            {
                // Before activation the timeout error is not considered.
                if (!Activated)
                    return base.SaveAllowed;

                // Any error text on the timeout box, set in maskedTextBox1_Validating, blocks
                // saving.
                return base.SaveAllowed && string.IsNullOrEmpty(this._ErrorProvider.GetError(this.maskedTextBox1));
            }
        }
    }
}
