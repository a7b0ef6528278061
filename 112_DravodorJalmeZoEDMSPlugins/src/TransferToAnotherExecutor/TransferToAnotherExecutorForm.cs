/*
 * Provides an editor for a transfer-of-overdue-tasks dictionary object. ActivateRoutine lists the
 * concrete child categories of the route point category as a checklist and loads two stored
 * properties into a check box and a numeric field. The check marks, the check box and the number
 * are compared against values captured at load to compute Dirty. SaveRoutine turns each changed
 * check mark into adding or removing the RoutePointTransferToAnotherExecutor parent category and
 * writes only the properties that changed. SaveCompleted then makes the saved values the new
 * baseline.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.TransferToAnotherExecutor;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using static Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace Dravodor.JalmeZo.EDMS.Plugins.TransferToAnotherExecutor
{
    [ToolboxItem(false), Browsable(false)]
    public class TransferToAnotherExecutorForm : BasePropertiesControl
    {
        /// <summary>
        /// Used as a set, so the values are always null. Categories listed here are left out of the
        /// checklist even if they are abstract and also appear in _IncludeCategory, because this
        /// check runs after the abstract filter.
        /// </summary>
        private static Dictionary<OID, object> ExclusionCategory = new Dictionary<OID, object>(EqualityComparer.Instance)
        {
            {EDMS_Routes_CopyReferencePoint.CategoryID,null},
            {ScriptRoutePoint.Category.OID,null},
            {PublicationOfDocumentInFolder.Category.OID,null},
            {Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.ApprovalWithAddOthers.Category.ID,null},
            {ExaminationPoint.Category.OID,null}
            
        };

        /// <summary>
        /// Used as a set. An abstract category is listed only if its OID is here, and non-abstract
        /// categories are listed regardless.
        /// </summary>
        private static Dictionary<OID, object> _IncludeCategory = new Dictionary<OID, object>(EqualityComparer.Instance)
        {
            {Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CA_Task.CategoryId,null},
        };
        /// <summary>
        /// Keyed by the position of the matching item in PointsCategoryListView. ItemCheck relies
        /// on this, so it only holds while items are added solely by the ActivateRoutine loop and
        /// the list is never sorted or reordered.
        /// </summary>
        private Dictionary<int, PointCategory> PointsCategory = new Dictionary<int, PointCategory>();
        /// <summary>
        /// Baselines captured at load and reset by SaveCompleted. Dirty and SaveRoutine compare the
        /// controls against them.
        /// </summary>
        private bool _ExtendTaskExecutionTimeInitialValue;
        private int _TermInDaysInitialValue;

        private IContainer components;
        private GroupBox groupBox1;
        private ListView PointsCategoryListView;
        private ColumnHeader ColumnDisplayName;
        private CheckBox _ExtendTaskExecutionTimeCheckBox;
        private Label _TermInDaysLabel;
        private NumericUpDown _TermInDaysNumericUpDown;

        public TransferToAnotherExecutorForm()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
            // Item ImageIndex values set in ActivateRoutine are indexes into this shared image
            // list.
            PointsCategoryListView.SmallImageList = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.ImageList;
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            var _Manager = Session.ObjectDataManager.CategoriesManager;
            // The false argument is passed straight to GetChildCategories, and the result feeds
            // the description lookup below.
            var _ChildCategories = _Manager.GetChildCategories(RoutePoint.Category.OID, false);
            var _Descriptions = _Manager.GetCategoryDescriptions(_ChildCategories, CategoryDescription.Fields.DisplayName | CategoryDescription.Fields.Name | CategoryDescription.Fields.CategoryOID | CategoryDescription.Fields.Abstract | CategoryDescription.Fields.ParentCategoryOIDs, AttributeDescription.Fields.None, false);
            // A null result is replaced with an empty array, so the loop simply adds no items.
            if (null == _Descriptions)
                _Descriptions = new CategoryDescription[0];

            // Counter kept in step with the ListView item index: each accepted description gets
            // the next key and is added as the next item.
            var i = 0;

            foreach (var _Description in _Descriptions)
            {
                if (_Description.Abstract && !_IncludeCategory.ContainsKey(_Description.CategoryOID))
                    continue;
                if (ExclusionCategory.ContainsKey(_Description.CategoryOID))
                    continue;
                
                var pointCategory = new PointCategory(_Description);
                PointsCategory.Add(i++, pointCategory);
                var item = new ListViewItem(pointCategory.DisplayName);
                item.ImageIndex = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.GetIconIndex(Session, pointCategory.OID);
                item.Tag = pointCategory;
                // The initial check mark comes from the State that PointCategory derives from the
                // description, which lets SaveRoutine detect a change by comparing State with
                // OldState.
                item.Checked = pointCategory.State;

                PointsCategoryListView.Items.Add(item);
            }

           
            IObjectPropertyHolder extendTaskExecutionTimeProperty;
            // If the property is missing or does not exist, the baseline stays false and the check
            // box keeps its designer default.
            if ((extendTaskExecutionTimeProperty = ObjectHolder[TransferOfOverdueTasksDictionary.Attributes.ExtendTaskExecutionTime.Tag]) != null && extendTaskExecutionTimeProperty.Exists)
            {
                _ExtendTaskExecutionTimeInitialValue = extendTaskExecutionTimeProperty.BoolValue; 
                _ExtendTaskExecutionTimeCheckBox.Checked = _ExtendTaskExecutionTimeInitialValue;
            }

            IObjectPropertyHolder extendTaskExecutionTermProperty;
            if ((extendTaskExecutionTermProperty = ObjectHolder[TransferOfOverdueTasksDictionary.Attributes.TermInDays.Tag]) != null && extendTaskExecutionTermProperty.Exists)
            {
                _TermInDaysInitialValue = extendTaskExecutionTermProperty.IntValue;
                // The stored term must fit between the control's Minimum of 1 and its Maximum.
                // NumericUpDown throws ArgumentOutOfRangeException for a value outside that range.
                _TermInDaysNumericUpDown.Value = _TermInDaysInitialValue;
            }

            // The term field follows the loaded flag. When no flag is stored, the baseline is
            // false, so the field starts disabled.
            _TermInDaysNumericUpDown.Enabled = _ExtendTaskExecutionTimeInitialValue;
        }


        /// <summary>
        /// ItemCheck fires before the check state changes, so e.NewValue is read rather than the
        /// item's Checked property. The index is looked up in PointsCategory to reach the matching
        /// category.
        /// </summary>
        private void PointsCategoryListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            PointCategory pointCategory;
            if(PointsCategory.TryGetValue(e.Index, out pointCategory))
            {
                if (e.NewValue == CheckState.Checked)
                {
                    pointCategory.State = true;
                }
                else
                {
                    pointCategory.State = false;
                }

            }
            RaiseDirtyChanged(EventArgs.Empty); 
        }

        /// <summary>
        /// Returns true at the first difference found. The order is: any category whose Сhange is
        /// set, then the check box against its baseline, then the term. The term counts only while
        /// the box is checked, so with an unchecked box changing the term from 5 to 7 still leaves
        /// the form clean.
        /// </summary>
        private bool _CheckDirty()
        {
            foreach (var item in PointsCategory)
            {
                if (item.Value.Сhange)
                    return true;
            }

            if (!_ExtendTaskExecutionTimeInitialValue.Equals(_ExtendTaskExecutionTimeCheckBox.Checked))
                return true;

            if (_ExtendTaskExecutionTimeCheckBox.Checked)
            {
                int value = (int)_TermInDaysNumericUpDown.Value;
                if (_TermInDaysInitialValue != value)
                    return true;
            }

            return false;
        }

        public override bool Dirty
        {
            get
            {
                return _CheckDirty();
            }
        }

        /// <summary>
        /// Each category whose check mark went from on to off loses
        /// RoutePointTransferToAnotherExecutor as a parent, and each that went from off to on gains
        /// it. Its OldState is then synced so a second save issues no calls. Properties are written
        /// separately and only when they differ from the baselines, and the term is written only
        /// while the box is checked.
        /// </summary>
        protected override void SaveRoutine()
        {
            base.SaveRoutine();
            foreach (var item in PointsCategory)
            {
                PointCategory pointCategory = item.Value;

                if (pointCategory.OldState && !pointCategory.State)
                {
                    Session.ObjectDataManager.CategoriesManager.RemoveParentCategories(pointCategory.OID, new DS.OID[] { RoutePointTransferToAnotherExecutor.Category.ID });
                }

                if (!pointCategory.OldState && pointCategory.State)
                {
                    Session.ObjectDataManager.CategoriesManager.AppendParentCategories(pointCategory.OID, new DS.OID[] { RoutePointTransferToAnotherExecutor.Category.ID });
                }

                pointCategory.OldState = pointCategory.State;
            }

            if (!_ExtendTaskExecutionTimeInitialValue.Equals(_ExtendTaskExecutionTimeCheckBox.Checked))
            {
                Session.ObjectDataManager.SetProperties(ObjectHolder.Id, new[] { ObjectPropertyBuilder.Create(_ExtendTaskExecutionTimeCheckBox.Checked, TransferOfOverdueTasksDictionary.Attributes.ExtendTaskExecutionTime.Tag) });
                
            }

            if (_ExtendTaskExecutionTimeCheckBox.Checked)
            {
                int value = (int)_TermInDaysNumericUpDown.Value;
                if (_TermInDaysInitialValue != value)
                    Session.ObjectDataManager.SetProperties(ObjectHolder.Id, new[] { ObjectPropertyBuilder.Create(value, TransferOfOverdueTasksDictionary.Attributes.TermInDays.Tag) });
            }
        }

        /// <summary>
        /// Runs after a save to reset both property baselines to the current control values.
        /// Without this, Dirty would keep reporting the just-saved edits.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            _ExtendTaskExecutionTimeInitialValue = _ExtendTaskExecutionTimeCheckBox.Checked;
            _TermInDaysInitialValue = (int) _TermInDaysNumericUpDown.Value;
        }
        
        public override void Shutdown()
        {
            // Clears the index map along with the items, so a later ActivateRoutine starts its
            // keys from zero again and they still match the list indexes.
            PointsCategory.Clear();
            PointsCategoryListView.Items.Clear();
            base.Shutdown();
        }

        private void PointsCategoryListView_Resize(object sender, EventArgs e)
        {
            // Keeps the single column just narrower than the list. For example, a 300-pixel-wide
            // list gives a 285-pixel column.
            PointsCategoryListView.Columns[0].Width = PointsCategoryListView.Width - 15;
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
        
        private void _ExtendTaskExecutionTimeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Enables the term field only while extension is on, matching the rule that the term
            // is saved only while the box is checked.
            _TermInDaysNumericUpDown.Enabled = _ExtendTaskExecutionTimeCheckBox.Checked;
            RaiseDirtyChanged(EventArgs.Empty); 
        }

        private void _TermInDaysNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            RaiseDirtyChanged(EventArgs.Empty); 
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the ItemCheck, Resize, CheckedChanged and ValueChanged
        /// handlers. Layout and texts come from the form's resources. The term field gets both its
        /// Minimum and its starting Value set to 1.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TransferToAnotherExecutorForm));
            groupBox1 = new GroupBox();
            PointsCategoryListView = new ListView();
            ColumnDisplayName = new ColumnHeader();
            _ExtendTaskExecutionTimeCheckBox = new CheckBox();
            _TermInDaysLabel = new Label();
            _TermInDaysNumericUpDown = new NumericUpDown();
            groupBox1.SuspendLayout();
            ((ISupportInitialize)_TermInDaysNumericUpDown).BeginInit();
            SuspendLayout();

            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(PointsCategoryListView);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;

            resources.ApplyResources(PointsCategoryListView, "PointsCategoryListView");
            PointsCategoryListView.CheckBoxes = true;
            PointsCategoryListView.Columns.AddRange(new ColumnHeader[] { ColumnDisplayName });
            PointsCategoryListView.GridLines = true;
            PointsCategoryListView.HideSelection = false;
            PointsCategoryListView.Name = "PointsCategoryListView";
            PointsCategoryListView.UseCompatibleStateImageBehavior = false;
            PointsCategoryListView.View = View.Details;
            PointsCategoryListView.ItemCheck += new ItemCheckEventHandler(PointsCategoryListView_ItemCheck);
            PointsCategoryListView.Resize += new EventHandler(PointsCategoryListView_Resize);

            resources.ApplyResources(ColumnDisplayName, "ColumnDisplayName");

            resources.ApplyResources(_ExtendTaskExecutionTimeCheckBox, "_ExtendTaskExecutionTimeCheckBox");
            _ExtendTaskExecutionTimeCheckBox.Name = "_ExtendTaskExecutionTimeCheckBox";
            _ExtendTaskExecutionTimeCheckBox.UseVisualStyleBackColor = true;
            _ExtendTaskExecutionTimeCheckBox.CheckedChanged += new EventHandler(_ExtendTaskExecutionTimeCheckBox_CheckedChanged);

            resources.ApplyResources(_TermInDaysLabel, "_TermInDaysLabel");
            _TermInDaysLabel.Name = "_TermInDaysLabel";

            resources.ApplyResources(_TermInDaysNumericUpDown, "_TermInDaysNumericUpDown");
            _TermInDaysNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            _TermInDaysNumericUpDown.Name = "_TermInDaysNumericUpDown";
            _TermInDaysNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            _TermInDaysNumericUpDown.ValueChanged += new EventHandler(_TermInDaysNumericUpDown_ValueChanged);

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_TermInDaysNumericUpDown);
            Controls.Add(_TermInDaysLabel);
            Controls.Add(_ExtendTaskExecutionTimeCheckBox);
            Controls.Add(groupBox1);
            Name = "TransferToAnotherExecutorForm";
            groupBox1.ResumeLayout(false);
            ((ISupportInitialize)_TermInDaysNumericUpDown).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
