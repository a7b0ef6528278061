/*
 * Adds one check box to the standard folder editing control, bound to the boolean
 * Move_The_Closed_Tasks_In_The_Folder_Finished attribute of incoming and outgoing task folders. On
 * activation the form decides whether to show the box, loads its state from the attribute of the
 * task-folder category the object belongs to, and records that state as a baseline. Each later
 * toggle goes to ProcessValueChanged with the attribute, the baseline and the new value.
 * SaveCompleted moves the baseline to the saved value, and Shutdown detaches the handler that
 * activation attached.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Folders;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.EDMS.Plugins
{
    internal class FolderForm : FolderControl          
    {
        /// <summary>
        /// Holds the last loaded or saved state of the box and is passed to ProcessValueChanged as
        /// the previous value; both fields are always assigned together, and each is read only in
        /// the branch for its own category.
        /// </summary>
        bool _MoveTasksIncomingFolder;
        bool _MoveTasksOutgoingFolder;

        /// <summary>
        /// string.Equals with two strings compares ordinally and case-sensitively, so only a folder
        /// whose unique name is exactly this value or the outgoing one gets the check box on its
        /// panel.
        /// </summary>
        private const string _UniqueNameTaskInbox = "TaskInbox";
        public const string _UniqueNameTasksOutgoing = "TaskOutBox";
        
    #region UI

        /// <summary>
        /// Created in code rather than in InitializeComponent, so it stays off the form until
        /// ActivateRoutine adds it to _MoveTasksPanel.
        /// </summary>
        CheckBox _MoveTasksCheckBox = new CheckBox();

    #endregion

        /// <summary>
        /// Holds the full type name, which FolderFormInfo.UniqueName also returns, so the
        /// registered form info and the form instance report the same identifier.
        /// </summary>
        public static string UniqName = typeof(FolderForm).FullName;

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }

        public FolderForm()
        {
            InitializeComponent();
            _MoveTasksCheckBox.Text = Resource.MoveTasksCheckBoxText;
        }

        protected override void ActivateRoutine()
        {
            #region MoveTasksCheckBox

            IObjectPropertyHolder h = ObjectHolder[PropertyTags.UniqueName];

            if (h != null && h.Exists)
            {

                string uniqueName = h.StringValue;

                if (    string.Equals(uniqueName, _UniqueNameTaskInbox)
                     || string.Equals(uniqueName, _UniqueNameTasksOutgoing)
                    )
                {
                    _MoveTasksCheckBox.Visible = true;
                    _MoveTasksPanel.Controls.Add(_MoveTasksCheckBox);
                }
            }

            // For a new object the handler is attached before the box is loaded, so if loading
            // changes the box, CheckedChanged fires and ProcessValueChanged receives a baseline of
            // false.
            if (IsNew)
            {
                _AdviseOnValueChangedEvents();
            }
            // If the category inherits from both task-folder categories, this block and the next
            // both run, and the box keeps the outgoing attribute's value.
            if (ObjectHolder.Session.ObjectDataCategoriesManager.IsOrInheritedFrom(ObjectHolder.Category.Id, TasksFolder.Category.OID))
            {
                IObjectPropertyHolder property = ObjectHolder[TasksFolder.Attribute.Move_The_Closed_Tasks_In_The_Folder_Finished];
                if (property != null && property.Exists)
                {
                    _MoveTasksCheckBox.Checked = property.BoolValue;    
                }
                else
                {
                    _MoveTasksCheckBox.Checked = false;    
                }
            }
            if (ObjectHolder.Session.ObjectDataCategoriesManager.IsOrInheritedFrom(ObjectHolder.Category.Id, TasksOutgoingFolder.Category.OID))
            {                                
                IObjectPropertyHolder property = ObjectHolder[TasksOutgoingFolder.Attribute.Move_The_Closed_Tasks_In_The_Folder_Finished];
                if (property != null && property.Exists)
                {
                    _MoveTasksCheckBox.Checked = property.BoolValue;    
                }
                else
                {
                    _MoveTasksCheckBox.Checked = false;    
                }
            }

            // For an existing object the baseline is captured before the handler is attached, so
            // loading the stored value does not count as an edit.
            if (!IsNew)
            {
                _MoveTasksIncomingFolder = _MoveTasksCheckBox.Checked;
                _MoveTasksOutgoingFolder = _MoveTasksCheckBox.Checked;
                _AdviseOnValueChangedEvents();
            }

            #endregion

            base.ActivateRoutine();
        }
        
        public override bool CanSave
        {
            get
            {
                // Before activation nothing has been loaded into the box, so the form returns true
                // without asking the base rule.
                if (!Activated)
                {
                    return true;    
                }
                return base.CanSave;
            }
        }

        private void _MoveTasksCheckBox_CheckedChanged(object sender, EventArgs e)
        {

            // The outgoing category is tested first, so an object that inherits from both
            // categories updates only the outgoing attribute; an object of neither category
            // changes nothing.
            if (ObjectHolder.Session.ObjectDataCategoriesManager.IsOrInheritedFrom(ObjectHolder.Category.Id, TasksOutgoingFolder.Category.OID))
            {                
                ProcessValueChanged(TasksOutgoingFolder.Attribute.Move_The_Closed_Tasks_In_The_Folder_Finished,
                                     _MoveTasksOutgoingFolder,
                                     _MoveTasksCheckBox.Checked);
            }
            else if (ObjectHolder.Session.ObjectDataCategoriesManager.IsOrInheritedFrom(ObjectHolder.Category.Id, TasksFolder.Category.OID))
            {                
                ProcessValueChanged(TasksFolder.Attribute.Move_The_Closed_Tasks_In_The_Folder_Finished,
                                     _MoveTasksIncomingFolder,
                                     _MoveTasksCheckBox.Checked);
            }
        }
        
        private void _AdviseOnValueChangedEvents()
        {
            _MoveTasksCheckBox.CheckedChanged += new EventHandler(_MoveTasksCheckBox_CheckedChanged);
        }

        private void _UnadviseOnValueChangedEvents()
        {
            _MoveTasksCheckBox.CheckedChanged -= new EventHandler(_MoveTasksCheckBox_CheckedChanged);
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();

            // After activation the baseline is refreshed, so the next toggle is compared with the
            // value just saved and not the one first loaded.
            if (!Activated)
            {
                return;
            }

            _MoveTasksIncomingFolder = _MoveTasksCheckBox.Checked;
            _MoveTasksOutgoingFolder = _MoveTasksCheckBox.Checked;
        }

        public override void Shutdown()
        {
            // Removing a new delegate works because delegates to the same method on the same
            // instance compare equal.
            _UnadviseOnValueChangedEvents();
            base.Shutdown();
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderForm));
            this.SuspendLayout();

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FolderForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private IContainer components;
    }
}
