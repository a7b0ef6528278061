/*
 * Provides a property page that edits three attributes held in ObjectHolder: whether file types
 * are limited, the list of allowed extensions, and the display name. ActivateRoutine reads the
 * stored values as a baseline, fills the controls and only then subscribes the event handlers.
 * Each handler reports an edit to ProcessValueChanged as a pair of baseline value and current
 * value. SaveCompleted makes the current values the new baseline, and Shutdown removes the
 * handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FileHandlingSettings
{
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Schema;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TextEditorForm;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

    public class DocTypeAllowedFileExtensionsForm : BasePropertiesControl
    {
        public const string UniqueName = "FileHandlingSettings.DocTypeAllowedFileExtensionsForm";

        private IContainer components;
        protected PictureBox _PictureBox;
        private Label _LabelName;
        private TextBox _TextBoxName;
        private AllowedFileExtensionsControl _AllowedFileExtensionsControl;

        private bool _EnabledLimitInitializeValue = false;
        private string[] _FileExtsInitial = null;
        /// <summary>
        /// This is the working copy of the extension list. It seeds the editor dialog and is kept
        /// apart from the _FileExtsInitial baseline until a save.
        /// </summary>
        private string[] _FileExtsLastValue = null;
        private string _NameInitial = null;
        private ErrorProvider _ErrorProvider;
        
        public DocTypeAllowedFileExtensionsForm()
        {
            InitializeComponent();
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // The baseline is reset on every activation, so an attribute missing from this object
            // does not keep a value from an earlier activation.
            _EnabledLimitInitializeValue = false;
            _FileExtsInitial = null;
            _FileExtsLastValue = null;
            _NameInitial = null;

            _ErrorProvider.SetError(_TextBoxName, null);
            var enableHolder = ObjectHolder[FileHandlingSettings.Attributes.EnabledLimitOnTheTypesOfFiles.Tag];
            if ((enableHolder != null) && (enableHolder.Exists))
            {
                _EnabledLimitInitializeValue = enableHolder.BoolValue;
            }

            var holder = ObjectHolder[FileHandlingSettings.Attributes.LimitOnTheTypesOfFiles.Tag];
            if ((holder != null) && (holder.Exists))
            {
                _FileExtsInitial = holder.StringValues;
                _FileExtsLastValue = holder.StringValues;
            }

            var displayName = ObjectHolder[PropertyTags.DisplayName];
            if ((displayName != null) && (displayName.Exists))
            {
                _NameInitial = displayName.StringValue;
            }

            // The controls are filled before _SubscribeEvents runs, so loading values does not
            // fire the handlers or report changes.
            _AllowedFileExtensionsControl.EnableCheckBox.Checked = _EnabledLimitInitializeValue;
            _AllowedFileExtensionsControl.ConfigureButton.Enabled = _EnabledLimitInitializeValue;
            _TextBoxName.Text = _NameInitial;

            _AllowedFileExtensionsControl.UpdateExtLabel(_FileExtsInitial);

            _SubscribeEvents();
        }

        private void _SubscribeEvents()
        {
            _AllowedFileExtensionsControl.EnableCheckBox.CheckedChanged += _EnableCheckBox_CheckedChanged;
            _AllowedFileExtensionsControl.ConfigureButton.Click += _ConfigureButton_Click;
            _TextBoxName.TextChanged += _TextBoxName_TextChanged;
        }

        private void _UnsubscribeEvents()
        {
            _AllowedFileExtensionsControl.EnableCheckBox.CheckedChanged -= _EnableCheckBox_CheckedChanged;
            _AllowedFileExtensionsControl.ConfigureButton.Click -= _ConfigureButton_Click;
            _TextBoxName.TextChanged -= _TextBoxName_TextChanged;
        }

        private void _EnableCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The configure button is usable only while limiting is switched on.
            _AllowedFileExtensionsControl.ConfigureButton.Enabled = _AllowedFileExtensionsControl.EnableCheckBox.Checked;
            this.ProcessValueChanged(FileHandlingSettings.Attributes.EnabledLimitOnTheTypesOfFiles.Tag, _EnabledLimitInitializeValue, _AllowedFileExtensionsControl.EnableCheckBox.Checked);
        }

        private void _ConfigureButton_Click(object sender, EventArgs e)
        {
            // The dialog opens with the working copy, so reopening it shows edits that have not
            // been saved yet.
            using (var _Form = new TextEditorForm(Resource.ListOfFileTypesFormText, Resource.InfoText, _FileExtsLastValue, false))
            {
                // If the dialog is cancelled, nothing changes and nothing is reported.
                if (_Form.ShowDialog() != DialogResult.OK) return;

                var values = _Form.Values;
                if (values != null)
                {
                    // Extensions are stored in lower case, so "PDF" becomes "pdf".
                    _FileExtsLastValue = values.Select((val) => val.ToLowerInvariant()).ToArray();
                }
                else
                {
                    // A null result from the dialog clears the working list, and the label is then
                    // emptied by UpdateExtLabel.
                    _FileExtsLastValue = null;
                }
            }

            // The change is reported against the baseline, not the previous edit, and the label is
            // refreshed from the new list.
            this.ProcessValueChanged(FileHandlingSettings.Attributes.LimitOnTheTypesOfFiles.Tag, _FileExtsInitial, _FileExtsLastValue);
            _AllowedFileExtensionsControl.UpdateExtLabel(_FileExtsLastValue);
        }

        private void _TextBoxName_TextChanged(object sender, EventArgs e)
        {
            this.ProcessValueChanged(PropertyTags.DisplayName, _NameInitial, _TextBoxName.Text);

            // Validation runs on every text change, so the error icon appears or clears while the
            // user types.
            _ValidateCanSave();
        }

        private bool _ValidateCanSave()
        {
            // A name that is empty or only whitespace is invalid. Any old error is cleared first,
            // so the error is set only while the name stays invalid.
            bool isValid = !string.IsNullOrWhiteSpace(_TextBoxName.Text);
            _ErrorProvider.SetError(_TextBoxName, null);
            if (!isValid)
            {
                _ErrorProvider.SetError(_TextBoxName, Resource.NameIsRequired);
            }

            return isValid;
        }

        public override bool CanSave
        {
            get
            {
                // Before activation the controls hold no loaded data, so the base class decides.
                return (Activated) ? _ValidateCanSave() : base.CanSave;
            }
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();

            // After a save, the saved values become the baseline for later comparisons.
            _NameInitial = _TextBoxName.Text;
            _EnabledLimitInitializeValue = _AllowedFileExtensionsControl.EnableCheckBox.Checked;
            _FileExtsInitial = _FileExtsLastValue;
        }

        public override void Shutdown()
        {
            // The handlers are detached before the base shutdown runs, which matches the
            // subscription made in ActivateRoutine.
            _UnsubscribeEvents();

            base.Shutdown();
        }


        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocTypeAllowedFileExtensionsForm));
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._LabelName = new System.Windows.Forms.Label();
            this._TextBoxName = new System.Windows.Forms.TextBox();
            this._AllowedFileExtensionsControl = new AllowedFileExtensionsControl();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _LabelName
            // 
            resources.ApplyResources(this._LabelName, "_LabelName");
            this._LabelName.Name = "_LabelName";
            // 
            // _TextBoxName
            // 
            resources.ApplyResources(this._TextBoxName, "_TextBoxName");
            this._TextBoxName.Name = "_TextBoxName";
            // 
            // _AllowedFileExtensionsControl
            // 
            resources.ApplyResources(this._AllowedFileExtensionsControl, "_AllowedFileExtensionsControl");
            this._AllowedFileExtensionsControl.Name = "_AllowedFileExtensionsControl";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // DocTypeAllowedFileExtensionsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._AllowedFileExtensionsControl);
            this.Controls.Add(this._TextBoxName);
            this.Controls.Add(this._LabelName);
            this.Controls.Add(this._PictureBox);
            this.Name = "DocTypeAllowedFileExtensionsForm";
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
