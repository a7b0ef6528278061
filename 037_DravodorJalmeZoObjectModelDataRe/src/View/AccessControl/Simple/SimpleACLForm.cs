/*
 * Shows a modal dialog that edits the access control list of one object holder through an embedded
 * SimpleACLControl. Load must be called once with the holder before ShowModal, which loads the
 * control's data, sets the Apply button state and opens the dialog. Each change in the control
 * raises its value-changed event, which enables Apply while unsaved changes exist and the form is
 * editable. OK, Apply and the Advanced button save through one helper that sets WasSaved on
 * success and a failure flag that OK checks before closing. Advanced closes this dialog and opens
 * the full setup form for the same holder, preselecting the actor chosen here.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

#endregion // Using directives

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Simple
{
    /// <summary>
    /// Form for setup access control list for object holders and their contained objects.
    /// </summary>
    public class SimpleACLForm : Form, ISetupObjectACLForm, IWindowForm, IForm
    {
        #region Private attributes

        /// <summary>
        /// Set once by Load; a non-null value also marks the form as loaded, so a second Load
        /// throws.
        /// </summary>
        private IObjectHolder _ObjectToSetupALC; // the object to setup the ACL for
        /// <summary>
        /// Read by the OK handler right after a save so the dialog stays open when saving threw.
        /// </summary>
        private bool _SaveFailed; // the last save attempt threw

        private IContainer components;
        private Button _ButtonAdvanced;
        private Button _ButtonOK;
        private Button _ButtonCancel;
        private Button _ButtonExtend;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private Button _ButtonApply;
        private SimpleACLControl _SimpleACLControl;

        #endregion

        #region Public interface

        /// <summary>
        /// Extend the view, showing the advanced simple acl view, the setup
        /// object acl view.
        /// </summary>
        public bool Extended
        {
            get
            {
                return _SimpleACLControl.Extended;
            }
            set
            {
                // The early return skips the control, button and image updates; because the
                // designer starts the control extended, the Extended = false in Load still reaches
                // them on the first load.
                if(Extended == value)
                {
                    return;
                }

                _SimpleACLControl.Extended = value;

                // The Advanced button is offered only in the extended view.
                _ButtonAdvanced.Visible = value;

                // The up arrow shows while extended (click to collapse), the down arrow while
                // collapsed.
                _ButtonExtend.Image = value ? Properties.Resources.navigate_up18x18 : Properties.Resources.navigate_down18x18; 
            }
        }

        /// <summary>
        /// Was the access control list changed and saved.
        /// </summary>
        public bool WasSaved { get; protected set; }

        #endregion Public interface

        #region Constructor

        /// <summary>
        /// Simple acl form constructor.
        /// </summary>
        public SimpleACLForm()
        {
            this.InitializeComponent();

            // Subscribed after InitializeComponent because the control is created there.
            _SimpleACLControl.OnValueChanged += _SimpleACLControl_OnValueChanged;
        }

        #endregion Constructor

        #region Event handlers

        private void _SimpleACLControl_OnValueChanged(object sender, EventArgs e)
        {
            _UpdateButtonState();
        }

        private void _ButtonAdvanced_Click(object sender, EventArgs e)
        {
            // Saves only when the control has unsaved changes and the user answers Yes; with No
            // the changes are not saved, and a failed save shows its error but does not stop the
            // switch below.
            if(_SimpleACLControl.Dirty && MessageBox.Show(Resource.SaveChanges, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                _SaveSimpleACL();
            }

            // This dialog is closed first, then the advanced form is opened on the same holder
            // with this form passed as its parent.
            this.Close();

            SetupObjectACLForm setupObjectACLForm = new SetupObjectACLForm();
            setupObjectACLForm.Load(_ObjectToSetupALC);
            setupObjectACLForm.StartPosition = FormStartPosition.CenterParent;
            // Hooked before showing so the actor selection is applied to the advanced form before
            // it becomes visible.
            setupObjectACLForm.OnBeforeShow += setupObjectACLForm_OnBeforeShow;
            setupObjectACLForm.ShowModal(this);
            // The advanced form is disposed here once the modal call returns.
            setupObjectACLForm.Dispose();
        }

        private void setupObjectACLForm_OnBeforeShow(object sender, EventArgs e)
        {
            SetupObjectACLForm setupObjectACLForm = sender as SetupObjectACLForm;
            if(setupObjectACLForm == null)
            {
                return;
            }

            // Carries the actor selected in the simple view over to the advanced form.
            DS.OID actorOID = _SimpleACLControl.SelectedActorOID;
            setupObjectACLForm.SelectActor(actorOID);
        }

        private void _SaveSimpleACL()
        {
            // Cleared first so an earlier failure does not block a later OK.
            _SaveFailed = false;
            try
            {
                _SimpleACLControl.Save();

                // Within this class WasSaved is only ever set to true, so after one successful
                // save it stays true even if the dialog is later cancelled.
                this.WasSaved = true;

                // Recomputes the Apply button from the control's Dirty state after saving.
                _UpdateButtonState();
            }
            catch(Exception exc)
            {
                _SaveFailed = true;
                // The exception is shown and swallowed; callers learn of the failure only through
                // _SaveFailed.
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exc, this.Text);
            }
        }

        private void _ButtonExtend_Click(object sender, EventArgs e)
        {
            Extended = !Extended;
        }

        #endregion // Event handlers

        #region ISetupObjectACLForm interface implementation

        /// <summary>
        /// Load an object/object holder for access control list setup.
        /// </summary>
        /// <param name="objectToSetupALC"></param>
        public void Load(IObjectHolder objectToSetupALC)
        {
            if(objectToSetupALC == null)
            {
                throw new ArgumentNullException("objectToSetupALC");
            }

            // A form can be loaded with only one holder; reuse for another holder throws.
            if(_ObjectToSetupALC != null)
            {
                throw new InvalidOperationException();
            }

            // The control is initialized before the field is stored, so if Initialize throws the
            // form stays unloaded and Load may be called again.
            _SimpleACLControl.Initialize(objectToSetupALC);

            _ObjectToSetupALC = objectToSetupALC;

            // Every load starts in the collapsed view, hiding the Advanced button.
            Extended = false;

            // The title is built from a resource format string and the holder's display name.
            this.Text = String.Format(Resource.PermissonsSettings, _ObjectToSetupALC.DisplayName);
        }

        /// <summary>
        /// Show form modally without a parent window.
        /// </summary>
        /// <returns>The <see cref="DialogResult"/>.</returns>
        public DialogResult ShowModal()
        {
            return ShowModal(null);
        }

        /// <summary>
        /// Show form modally with the given parent window.
        /// </summary>
        /// <param name="parent"></param>
        /// <returns>The <see cref="DialogResult"/>.</returns>
        public DialogResult ShowModal(IWin32Window parent)
        {
            // The control's data is loaded on each show, so Load must already have been called
            // with a holder.
            _SimpleACLControl.Load();

            _UpdateButtonState();

            // With a null parent, ShowDialog uses the currently active window as owner.
            return ShowDialog(parent);
        }

        #endregion // ISetupObjectACLForm interface implementation

        #region IFdForm interface implementation

        /// <summary>
        /// Gets or sets a value indicating whether the form is in 'read only' mode.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _SimpleACLControl.ReadOnly;
            }
            set
            {
                _SimpleACLControl.ReadOnly = value;
            }
        }

        #region IWindowForm

        /// <summary>
        /// Returns the form.
        /// </summary>
        public Form Form
        {
            get 
            {
                return this;
            }
        }

        /// <summary>
        /// Gets or sets the Form's Icon property.
        /// </summary>
        public Icon FormIcon
        {
            get
            {
                // Always reports no icon; the setter ignores any value.
                return null;
            }
            set
            {
                // Ignore this setter as this system control does not change its icon.
            }
        }

        /// <summary>
        /// Sets the view site.
        /// </summary>
        /// <param name="formSite"></param>
        public void SetSite(IViewSite formSite)
        {
        }

        /// <summary>
        /// Queries if this form can shut down.
        /// </summary>
        /// <param name="shutdownMode">The  <see cref="ShutdownMode"/> specifying the reason why the form is shut down.</param>
        /// <returns></returns>
        public ShutdownStatus QueryShutdown(ShutdownMode shutdownMode)
        {
            // Never refuses a shutdown request, whatever the mode.
            return ShutdownStatus.Done;
        }

        /// <summary>
        /// The form begins shutting down, is about to be closed.
        /// </summary>
        public void Shutdown()
        {
        }

        /// <summary>
        /// Invokes before the form is closed down.
        /// </summary>
        public event CancelEventHandler OnBeforeShutdown;

        /// <summary>
        /// Invokes after the form is closed down and shutdown operations are complete.
        /// </summary>
        public event EventHandler OnAfterShutdown;

        #endregion // IWindowForm

        #endregion // IFdForm interface implementation

        private void _ButtonOK_Click(object sender, EventArgs e)
        {
            _SaveSimpleACL();
            // On a failed save the dialog stays open so the user can retry or cancel.
            if(_SaveFailed)
            {
                return;
            }

            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void _UpdateButtonState()
        {
            // For example, a dirty control in read-only mode leaves Apply disabled; it is enabled
            // only when both editable and dirty.
            _ButtonApply.Enabled = (!ReadOnly && _SimpleACLControl.Dirty);
        }

        private void _ButtonApply_Click(object sender, EventArgs e)
        {
            _SaveSimpleACL();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the control starts extended and editable, OK and Cancel are the accept
        /// and cancel buttons, and Cancel closes with DialogResult.Cancel; the two grid columns are
        /// created but not added to the form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleACLForm));
            this._ButtonAdvanced = new System.Windows.Forms.Button();
            this._ButtonOK = new System.Windows.Forms.Button();
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._ButtonExtend = new System.Windows.Forms.Button();
            this._ButtonApply = new System.Windows.Forms.Button();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._SimpleACLControl = new SimpleACLControl();
            this.SuspendLayout();
            // 
            // _ButtonAdvanced
            // 
            resources.ApplyResources(this._ButtonAdvanced, "_ButtonAdvanced");
            this._ButtonAdvanced.Name = "_ButtonAdvanced";
            this._ButtonAdvanced.UseVisualStyleBackColor = true;
            this._ButtonAdvanced.Click += new System.EventHandler(this._ButtonAdvanced_Click);
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            this._ButtonOK.Click += new System.EventHandler(this._ButtonOK_Click);
            // 
            // _ButtonCancel
            // 
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _ButtonExtend
            // 
            resources.ApplyResources(this._ButtonExtend, "_ButtonExtend");
            this._ButtonExtend.Image = Properties.Resources.navigate_up18x18;
            this._ButtonExtend.Name = "_ButtonExtend";
            this._ButtonExtend.UseVisualStyleBackColor = true;
            this._ButtonExtend.Click += new System.EventHandler(this._ButtonExtend_Click);
            // 
            // _ButtonApply
            // 
            resources.ApplyResources(this._ButtonApply, "_ButtonApply");
            this._ButtonApply.Name = "_ButtonApply";
            this._ButtonApply.UseVisualStyleBackColor = true;
            this._ButtonApply.Click += new System.EventHandler(this._ButtonApply_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // _SimpleACLControl
            // 
            resources.ApplyResources(this._SimpleACLControl, "_SimpleACLControl");
            this._SimpleACLControl.Extended = true;
            this._SimpleACLControl.Name = "_SimpleACLControl";
            this._SimpleACLControl.ReadOnly = false;
            // 
            // SimpleACLForm
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._SimpleACLControl);
            this.Controls.Add(this._ButtonApply);
            this.Controls.Add(this._ButtonExtend);
            this.Controls.Add(this._ButtonCancel);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonAdvanced);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SimpleACLForm";
            this.ResumeLayout(false);
        }

        #endregion // Windows Form Designer generated code

        #region Methods / elements needed by the wrapper class implementing the explicit interface

        /// <summary>
        /// IWindowForm implementation.
        /// </summary>
        void IWindowForm.Show()
        {
            // Calls Form.Show directly through base.
            base.Show();
        }

        /// <summary>
        /// IWindowForm implementation.
        /// </summary>
        /// <param name="parent"></param>
        void IWindowForm.Show(IWin32Window parent)
        {
            // Resolves to Form.Show with an owner window.
            Show(parent);
        }

        /// <summary>
        /// IWindowForm implementation.
        /// </summary>
        void IWindowForm.Activate()
        {
            Activate();
        }
        #endregion Methods / elements needed by the wrapper class implementing the explicit interface
    }
}
