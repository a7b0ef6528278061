/*
 * Edits a signature object in place through an author reference picker and a date-time picker
 * bound to the signature's author and date attributes. Init binds the author control to its
 * attribute, ActivateRoutine wires the user lookup and loads the values, and the change handlers
 * report edits to the base control against recorded initial values. CanSave allows saving only
 * with a non-empty author that has no other signature on the same document; SaveRoutine then
 * rebuilds the display name and SaveCompleted resets the baselines. Author and date are editable
 * only for members of the signature-operators group.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.TemplateLibrary;

using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;

using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using DS;

using Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentSignature;


using Dravodor.JalmeZo.EDMS.Plugins.Data;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentSignature
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public partial class DocumentSignatureInplaceForm : BasePropertiesControl
    {
        #region [.Fields.]
        /// <summary>
        /// Date loaded for an existing signature, or the last saved date; ProcessValueChanged uses
        /// it as the baseline for the date attribute.
        /// </summary>
        private DateTime _DateInitialValue;
        /// <summary>
        /// Result of the last duplicate-author check, and CanSave refuses while it is false; it
        /// starts true so an untouched form can save.
        /// </summary>
        private bool _ValidateSing = true;
        /// <summary>
        /// Author OID baseline for ProcessObjectReferenceValueChanged; Unspecified when no author
        /// was loaded.
        /// </summary>
        private OID _AuthorInitialValueOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        private bool _UserIsInGroupSignatureOperators;
        /// <summary>
        /// Lookup helper created in ActivateRoutine and disposed in Shutdown.
        /// </summary>
        private ObjectDescriptorGetter _UserGetter;
        #endregion

        #region [.Ctors.]
        public DocumentSignatureInplaceForm()
        {
            InitializeComponent();
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
            _Date.Format = DateTimePickerFormat.Custom;
            // Uses the current UI culture's full date-and-time pattern, so the picker edits the
            // time as well as the date.
            _Date.CustomFormat = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.FullDateTimePattern;
        }
        #endregion
        #region [.overrides.]
        /// <summary>
        /// имя формы
        /// </summary>
        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }
        /// <summary>
        /// заголовок сообщений
        /// </summary>
        protected override string MessageBoxCaption
        {
            get
            {
                return Resource.DocumentSignatureInplaceForm_Text;
            }
        }

        protected override string CreationFormText
        {
            get
            {
                return Resource.DocumentSignatureInplaceForm_Text;
            }
        }

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="objectHolder"></param>
        /// <param name="objectSite"></param>
        /// <param name="creation"></param>
        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            base.Init(objectHolder, objectSite, creation);
            _InitializeControls();
        }

        private void  _InitializeControls()
        {
            // Binds the author control to the SignatureAuthor attribute of the object's category
            // and to the signing-authority group; it relies on ObjectHolder and FormManager, so it
            // runs after base.Init.
            _Author.Attribute = ObjectHolder.Category[Signature.Attributes.SignatureAuthor.Tag];
            _Author.UserGroup = Groups.AuthorityDocumentsSign.OID;
            _Author.FormManager = this.FormManager;		
        }

        public override void Activate()
        {
            base.Activate();
            UpdateControlsState();
        }

        protected override void ActivateRoutine()
        {
            // The getter is built from the session on each activation and released in Shutdown,
            // together with the selection-form hook attached below.
            _UserGetter = new ObjectDescriptorGetter(Session.ExternalModuleManager);
            _Author.ObjectDescriptorsGetter = _UserGetter;
            _Author.OnBeforeSelectionFormShow += DepartmentSelectionFormShow.BeforeSelectionFormShowHelper;

            _LoadControlsValues();
            base.ActivateRoutine();
        }
           
        private void _LoadControlsValues()
        {

                // IsUserInGroups returns one flag per group passed; with a single group, element 0
                // holds the answer.
                _UserIsInGroupSignatureOperators = ObjectHolder.Session.IsUserInGroups(new OID[] { Groups.DocumentsSignatureOperators.OID })[0];

            // For a new object the handlers are attached before the values below are assigned, so
            // they see those assignments; for an existing object they are attached only after the
            // initial values are recorded.
            if (IsNew)
            {
                _AdviseOnValueChangedEvents();
            }

            IObjectPropertyHolder propCurrent = ObjectHolder[Signature.Attributes.SignatureAuthor.Tag];
            if (propCurrent != null && propCurrent.Exists)
            {
                _Author.Value = propCurrent.OID;
            }
            else
            {
                _Author.Value = null;
            }

            propCurrent = ObjectHolder[Signature.Attributes.SignatureDate.Tag];
            if (propCurrent != null && propCurrent.Exists)
            {
                _Date.Value = propCurrent.DateValue;
            }
            else if (IsNew)
            {
                // A new signature without a stored date defaults to the session's UTC time
                // converted to local time; an existing one without a date keeps whatever the
                // picker already shows.
                _Date.Value = ObjectHolder.Session.Session.UTCTime.ToLocalTime();
            }

            // The loaded values become the baselines that later edits are compared against.
            if (!IsNew)
            {
                if (_Author.Value != null)
                {
                    _AuthorInitialValueOID = (OID)_Author.Value;
                }
                else
                {
                    _AuthorInitialValueOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                }

                _DateInitialValue = _Date.Value;
                _AdviseOnValueChangedEvents();
            }
        }

        private void _AdviseOnValueChangedEvents()
        {
            _Author.OnValueChanged += _Author_OnValueChanged;
            _Date.ValueChanged += _Date_ValueChanged;
        }

        private void _UnadviseOnValueChangedEvents()
        {
            _Author.OnValueChanged -= _Author_OnValueChanged;
            _Date.ValueChanged -= _Date_ValueChanged;
        }


        /// <summary>
        /// Runs the duplicate-author check first and stores its result for CanSave, then reports
        /// the new reference against the baseline OID.
        /// </summary>
        private void _Author_OnValueChanged(object sender, EventArgs e)
        {
            _ValidateSing = _ValidateSingActor();
            this.ProcessObjectReferenceValueChanged(_AuthorInitialValueOID, _Author, Signature.Attributes.SignatureAuthor.Tag);
        }

        private void _Date_ValueChanged(object sender, EventArgs e)
        {
            this.ProcessValueChanged(Signature.Attributes.SignatureDate.Tag, _DateInitialValue, _Date.Value);
        }
        #endregion

        #region [.reundef.]
        public override void Shutdown()
        {

            // Passing true skips the empty-author check and only clears the error mark.
            _ValidateForm(true);
            _Author.OnBeforeSelectionFormShow -= DepartmentSelectionFormShow.BeforeSelectionFormShowHelper;

            Disposable.TryDisposeAndClear(ref _UserGetter);

            _UnadviseOnValueChangedEvents();

            base.Shutdown();
        }

        protected override void SaveRoutine()
        {
            base.SaveRoutine();
            
            // After the base save, the display name is rebuilt from the author's displayed text
            // and the picker date.
            ObjectHolder[PropertyTags.DisplayName].StringValue = DocumentSignatureHelper.GetFormattedDisplayName(_Author.FormattedValue, _Date.Value);
        }

        protected override string[] StandardActionNamesToHide
        {
            get { return new[] { StandardActionNames.ActionDeleteObject }; }
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();

            // The saved values become the new baselines, so further changes are compared with what
            // was just stored.
            if (_Author.Value != null)
            {
                _AuthorInitialValueOID = (OID)_Author.Value;
            }

            _DateInitialValue = _Date.Value;
            UpdateControlsState();
        }

        /// <summary>
        /// Checks that the chosen author has no other signature on the same document. Example:
        /// signature S2 of document D picks author A while D already holds S1 by A; the query
        /// returns [S1], which is not S2, so the error is shown and false is returned. New objects
        /// and objects without a document reference pass.
        /// </summary>
        private bool _ValidateSingActor()
        {
            if (!ObjectHolder.IsNew)
            {
                IObjectPropertyHolder propHolder = ObjectHolder[Signature.Attributes.Document.Tag];
                if (propHolder != null && propHolder.Exists)
                {
                    OID DocumentSignatureOID = propHolder.OID; //документ на подпись   
                    OID AuthorOID = (OID)_Author.Value;
                    // Filters on SignatureAuthor equal to the chosen OID, combined with AND, and
                    // applies the filter to the children under the document's signatures
                    // attribute.
                    PropertyRestrictionHelper AuthorHelper = new PropertyRestrictionHelper(Signature.Attributes.SignatureAuthor.Tag, AuthorOID, DS.relopEQ.ConstVal);
                    TableRestrictionHelper documentSignaturesHelper = new TableRestrictionHelper(DS.resAND.ConstVal, AuthorHelper);
                    OID[] signautres = Session.ObjectDataManager.GetChildren(new OID[] { DocumentSignatureOID }, new TPropertyTag[] { DocumentWithSignature.Attributes.DocumentSignatures.Tag }, documentSignaturesHelper);
                    //выборка подписей данного автора по данному документу

                    if (signautres != null && signautres.Length > 0)
                    {

                        // A single hit that is this very signature means the author is unchanged,
                        // not duplicated.
                        if (signautres.Length == 1 && OIDExtensions.IsEquals(signautres[0], ObjectHolder.Id))
                        {
                            _ErrorProvider.SetError(_Author, null);  //или если она и есть
                            return true;
                        }
                       
                        
                        string actorName = Session.GetObjectDisplayName(AuthorOID);
                        _ErrorProvider.SetError(_Author, string.Format(Resource.ActorSingError, actorName));
                        // Negative padding draws the error icon inside the control's bounds.
                        _ErrorProvider.SetIconPadding(_Author, -64);

                        return false;
                    }
                }
            }
            _ErrorProvider.SetError(_Author, null);
            return true;

        }

        /// <summary>
        /// признак, можно ли сохранить текущие изменения.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                // Checks run in order: an unchanged form can always save, a failed author check
                // blocks saving, an inactive form defers to the base rule, and only an active form
                // also needs a non-empty author.
                if (!Dirty)
                {
                    return true;
                }
                if (!_ValidateSing)
                {
                    return false;
                }

                if (!Activated)
                {
                    return base.CanSave;
                }
                if (!_ValidateForm(false))
                {
                    return false;
                }

                return base.CanSave;
            }
        }

        private bool _ValidateForm(bool shutdown)
        {
            // Without an object holder there is nothing to check, so the form counts as valid.
            if (ObjectHolder == null)
            {
                return true; // если формы не активированна и стала измененной
            }
            // An enabled but empty author picker fails and shows the empty-fields message; during
            // shutdown this check is skipped.
            if (!shutdown && _Author.Enabled && _Author.Value == null)
            {
                _ErrorProvider.SetError(_Author, Resource.OneOrMoreFiledsAreEmpty);
                _ErrorProvider.SetIconPadding(_Author, -64);
                return false;
            }
            _ErrorProvider.SetError(_Author, string.Empty);

            return true;
        }
        #endregion

        /// <summary>
        /// Обновление состояния элементов управления
        /// </summary>
        protected void UpdateControlsState()
        {
            // Signature operators may change author and date; everyone else sees the author
            // read-only and the date disabled.
            bool inSigningOperatorsGroup = _UserIsInGroupSignatureOperators;
            _Author.ReadOnly = !inSigningOperatorsGroup;
            _Date.Enabled = inSigningOperatorsGroup;
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
    }
}
