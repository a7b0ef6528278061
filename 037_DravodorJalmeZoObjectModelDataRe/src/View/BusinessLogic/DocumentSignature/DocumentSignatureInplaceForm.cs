/*
 * Provides an embedded editor for a document signature's author and date, built on
 * BasePropertiesControl. Init binds the author editor to the signature-author attribute, and
 * ActivateRoutine loads both values from the object holder. For existing objects it records them
 * as a baseline before subscribing to change events. The change handlers pass that baseline and
 * the current value to the base, which tracks edits. SaveRoutine writes a display name from author
 * and date, and SaveCompleted moves the baseline to the saved values. Editing is allowed only when
 * the acting user belongs to the signature operators group, and CanSave requires a non-empty
 * author.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentSignature
{
    using System;
    using System.Windows.Forms;
    using System.Resources;

    using DS;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSignature.Schema;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using OID = DS.OID;

    public class DocumentSignatureInplaceForm : BasePropertiesControl
    {
        /// <summary>
        /// Hides the base UniqueName so FormUniqueName reports this form's own identifier.
        /// </summary>
        new static public string UniqueName = "DocumentSignatureInplaceForm_00000000DB799004D9A64E2280C2761CC2E0D6DD";
        private DateTime _DateInitialValue;
        private bool _UserIsInGroupSignatureOperators;
        private OID _AuthorInitialValueOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

        private System.ComponentModel.IContainer components;
        private GroupBox _GroupBox;
        private SplitContainer _SplitContainer;
        private Label _Label_Author;
        private ObjectReferenceValueEditorControl _Author;
        private DateTimePicker _Date;
        private Label _Label_Date;
        private ErrorProvider _ErrorProvider;

        public DocumentSignatureInplaceForm()
            : base()
        {
            InitializeComponent();
            _Date.Format = DateTimePickerFormat.Custom;
            // The full date-and-time pattern of the UI culture makes the time visible as well as
            // the date.
            _Date.CustomFormat = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.FullDateTimePattern;
        }

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        protected override string MessageBoxCaption
        {
            get { return Resource.DocumentSignatureInplaceForm_Text; }
        }

        protected override string CreationFormText
        {
            get { return Resource.DocumentSignatureInplaceForm_Text; }
        }

        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            base.Init(objectHolder, objectSite, creation);
            _InitializeControls();
        }

        private void _InitializeControls()
        {
            // Runs after base.Init, which receives the object holder, and configures the author
            // editor with the category's signature-author attribute, the AuthorityDocumentsSign
            // group and the form manager.
            _Author.Attribute = ObjectHolder.Category[Signature.Attributes.SignatureAuthor.Tag];
            _Author.UserGroup = Groups.AuthorityDocumentsSign.OID;
            _Author.FormManager = FormManager;
        }

        public override void Activate()
        {
            base.Activate();
            // Applies the permission flag that _LoadControlsValues computes to the controls'
            // editable state.
            UpdateControlsState();
        }

        protected override void ActivateRoutine()
        {
            // Values are loaded before the base routine runs.
            _LoadControlsValues();
            base.ActivateRoutine();
        }

        private void _LoadControlsValues()
        {
            // Membership is checked for the user the session acts as, not necessarily the
            // logged-in user.
            _UserIsInGroupSignatureOperators =
                ObjectHolder.Session.AccessControlManager.UserManagment.IsUserInGroup(
                    ObjectHolder.Session.ActAsUserOID, Groups.DocumentsSignatureOperators.OID);

            if (IsNew)
                _AdviseOnValueChangedEvents();
            IObjectPropertyHolder holder = ObjectHolder[Signature.Attributes.SignatureAuthor.Tag];
            if (holder != null && holder.Exists)
                _Author.Value = holder.OID;
            else
                _Author.Value = null;

            holder = ObjectHolder[Signature.Attributes.SignatureDate.Tag];
            if (holder != null && holder.Exists)
                _Date.Value = holder.DateValue;
            else if (IsNew)
                _Date.Value = ObjectHolder.Session.Session.UTCTime.ToLocalTime();

            // For existing objects the baseline is taken from the loaded values, and the handlers
            // are attached only afterwards, so loading is not reported as an edit.
            if (!IsNew)
            {
                if (_Author.Value != null)
                    _AuthorInitialValueOID = (OID)_Author.Value;
                else
                    _AuthorInitialValueOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified; 
                _DateInitialValue = _Date.Value; 
                _AdviseOnValueChangedEvents();
            }
        }

        private void _AdviseOnValueChangedEvents()
        {
            _Author.OnValueChanged += new EventHandler(_Author_OnValueChanged);
            _Date.ValueChanged += new EventHandler(_Date_ValueChanged);
        }

        private void _UnadviseOnValueChangedEvents()
        {
            _Author.OnValueChanged -= new EventHandler(_Author_OnValueChanged);
            _Date.ValueChanged -= new EventHandler(_Date_ValueChanged);
        }

        private void _Author_OnValueChanged(object sender, EventArgs e)
        {
            // Reports the author change against the baseline so the base can decide whether the
            // property differs.
            ProcessObjectReferenceValueChanged(_AuthorInitialValueOID, _Author, Signature.Attributes.SignatureAuthor.Tag);
        }

        private void _Date_ValueChanged(object sender, EventArgs e)
        {
            ProcessValueChanged(Signature.Attributes.SignatureDate.Tag, _DateInitialValue, _Date.Value);
        }

        public override void Shutdown()
        {
            // Passing true skips the empty-author check and only clears any error icon before the
            // handlers are removed.
            _ValidateForm(true);
            _UnadviseOnValueChangedEvents();
            base.Shutdown();
        }

        protected override void SaveRoutine()
        {
            base.SaveRoutine();
            // The display name is rebuilt on every save from the author's formatted text and the
            // picked date.
            ObjectHolder[PropertyTags.DisplayName].StringValue = Helper.GetFormattedDisplayName(_Author.FormattedValue, _Date.Value);
        }

        protected override string[] StandardActionNamesToHide
        {
            // The delete action is hidden on this form.
            get { return new string[] {StandardActionNames.ActionDeleteObject}; }
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();
            // A null author leaves the previous author baseline in place; the date baseline always
            // moves to the saved value.
            if (_Author.Value != null)
                _AuthorInitialValueOID = (OID)_Author.Value;
            _DateInitialValue = _Date.Value;
            UpdateControlsState();
        }

        public override bool CanSave
        {
            get
            {
                // An unchanged form can always be saved; before activation the base decides
                // without this form's validation.
                if (!Dirty)
                    return true;
                if (!Activated)
                    return base.CanSave;
                if (!_ValidateForm(false))
                    return false;
                return base.CanSave;
            }
        }

        private bool _ValidateForm(bool shutdown)
        {
            if (ObjectHolder == null)
                return true;

            if (!shutdown)
            {
                // Fails only when the author editor is enabled and empty; a negative padding of 64
                // pixels draws the error icon over the editor instead of beside it.
                if (_Author.Enabled && _Author.Value == null)
                {
                    _ErrorProvider.SetError(_Author, Resource.OneOrMoreFiledsAreEmpty);
                    _ErrorProvider.SetIconPadding(_Author, -64);
                    return false;
                }
            }
            // An empty message removes any error icon shown earlier.
            _ErrorProvider.SetError(_Author, string.Empty);
            return true;
        }

        protected void UpdateControlsState()
        {
            // Users outside the operators group get a read-only author and a disabled date picker.
            bool enable = _UserIsInGroupSignatureOperators;
            _Author.ReadOnly = !enable;
            _Date.Enabled = enable;
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the ErrorProvider, so it is disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a group box holding a split container with the author editor and its
        /// label in one panel and the date picker and its label in the other; sizes and texts come
        /// from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentSignatureInplaceForm));
            this._SplitContainer = new System.Windows.Forms.SplitContainer();
            this._Author = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._Label_Author = new System.Windows.Forms.Label();
            this._Date = new System.Windows.Forms.DateTimePicker();
            this._Label_Date = new System.Windows.Forms.Label();
            this._GroupBox = new System.Windows.Forms.GroupBox();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._SplitContainer.Panel1.SuspendLayout();
            this._SplitContainer.Panel2.SuspendLayout();
            this._SplitContainer.SuspendLayout();
            this._GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _SplitContainer
            // 
            resources.ApplyResources(this._SplitContainer, "_SplitContainer");
            this._SplitContainer.Name = "_SplitContainer";
            // 
            // _SplitContainer.Panel1
            // 
            this._SplitContainer.Panel1.Controls.Add(this._Author);
            this._SplitContainer.Panel1.Controls.Add(this._Label_Author);
            // 
            // _SplitContainer.Panel2
            // 
            this._SplitContainer.Panel2.Controls.Add(this._Date);
            this._SplitContainer.Panel2.Controls.Add(this._Label_Date);
            this._SplitContainer.TabStop = false;
            // 
            // _Author
            // 
            this._Author.AdditionalContentsItemOIDs = null;
            resources.ApplyResources(this._Author, "_Author");
            this._Author.ContentsRestriction = null;
            this._Author.MinimumSize = new System.Drawing.Size(0, 21);
            this._Author.Name = "_Author";
            // 
            // _Label_Author
            // 
            resources.ApplyResources(this._Label_Author, "_Label_Author");
            this._Label_Author.Name = "_Label_Author";
            // 
            // _Date
            // 
            resources.ApplyResources(this._Date, "_Date");
            this._Date.Name = "_Date";
            // 
            // _Label_Date
            // 
            resources.ApplyResources(this._Label_Date, "_Label_Date");
            this._Label_Date.Name = "_Label_Date";
            // 
            // _GroupBox
            // 
            resources.ApplyResources(this._GroupBox, "_GroupBox");
            this._GroupBox.Controls.Add(this._SplitContainer);
            this._GroupBox.Name = "_GroupBox";
            this._GroupBox.TabStop = false;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // DocumentSignatureInplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBox);
            this.Name = "DocumentSignatureInplaceForm";
            this._SplitContainer.Panel1.ResumeLayout(false);
            this._SplitContainer.Panel1.PerformLayout();
            this._SplitContainer.Panel2.ResumeLayout(false);
            this._SplitContainer.Panel2.PerformLayout();
            this._SplitContainer.ResumeLayout(false);
            this._GroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
