/*
 * Extends the message recipient form with a reference editor for the recipient's correspondent,
 * bound to the EDMS correspondent attribute and limited to the correspondents dictionary. Init
 * binds the editor. Each activation reloads its value from the object holder and records the
 * loaded OID as a baseline. Each change passes the baseline, the editor and the attribute tag to
 * the inherited ProcessObjectReferenceValueChanged. SaveCompleted moves the baseline to the saved
 * value, and Shutdown detaches the change handler.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailUser;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Messaging;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin
{
    /// <summary>
    /// Класс, реализующий расширенную форму просмотра и редактирования адресата сообщения.
    /// Добавляется возможность указания корреспондента адреса.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public partial class MailUser2 : MailUser
    {
        /// <summary>
        /// The correspondent's value as last loaded or saved; Unspecified stands for "no
        /// correspondent".
        /// </summary>
        private OID _CompanyInitialValueOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        
        public MailUser2()
        {
            this.InitializeComponent();

            // The inherited text box for the company is hidden; the reference editor added by
            // InitializeComponent takes its place.
            _CompanyTextBox.Visible = false;            
        }

        /// <summary>
		/// Условный код данной формы.
		/// </summary>
		protected override string FormUniqueName
		{			
            get { return MailUser2Info.UniqueName; }			
		}

        /// <summary>
		/// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.IForm.Init"/>.
		/// </summary>
		protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
		{
			base.Init(objectHolder, objectSite, creation);
            // Runs after base Init because the binding needs the ObjectHolder's category and the
            // FormManager.
            InitializeControls();
		}

        private void InitializeControls()
        {
            _Company.Attribute = ObjectHolder.Category[EDMSMailUser.Attributes.EDMS_FIELD_KORRESPONDENT.Tag];
            _Company.FormManager = this.FormManager;
            _Company.DictionaryOID = Dictionaries.KorrespondentsDictionary;
        }

        /// <summary>
        /// Загрузка, активизация формы.
        /// </summary>
        protected override void ActivateRoutine()
        {
            // Values are loaded before the base activation runs.
            this._LoadControlsValues();

            base.ActivateRoutine();
        }

        /// <summary>
        /// Загрузка значений в полях формы.
        /// </summary>
        private void _LoadControlsValues()
        {
            // Detaching first keeps the handler from being attached twice across activations;
            // detaching a handler that is not attached does nothing.
            this._UnadviseOnValueChangedEvents();
            if (this.IsNew)
                this._AdviseOnValueChangedEvents();

            // Reset to null first, so an object without a stored correspondent shows an empty
            // editor rather than the previous value.
            _Company.Value = null;

            IObjectPropertyHolder corropOPH = this.ObjectHolder[EDMSMailUser.Attributes.EDMS_FIELD_KORRESPONDENT.Tag];

            if (corropOPH != null && corropOPH.Exists)
                _Company.Value = corropOPH.OID;

            if (!this.IsNew)
            {
                // For an existing object, the baseline becomes the loaded OID, or Unspecified if
                // empty. The handler is attached only afterwards, so loading the value itself
                // reaches the handler only for new objects.
                this._CompanyInitialValueOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                if (_Company.Value != null)
                    this._CompanyInitialValueOID = (OID)_Company.Value;
                
                this._AdviseOnValueChangedEvents();
            }
		}

        private void _Company_OnValueChanged(object sender, EventArgs e)
        {
            // The baseline is passed along with the editor and the attribute tag, so the inherited
            // logic can compare the current value against the last saved one.
            this.ProcessObjectReferenceValueChanged(this._CompanyInitialValueOID, _Company, EDMSMailUser.Attributes.EDMS_FIELD_KORRESPONDENT.Tag);
            
        }

        private void _AdviseOnValueChangedEvents()
        {
            _Company.OnValueChanged += new EventHandler(_Company_OnValueChanged);
        }

        private void _UnadviseOnValueChangedEvents()
        {
            _Company.OnValueChanged -= new EventHandler(_Company_OnValueChanged);
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();

            // После сохранения объекта обновляем данные в формах.
            this._CompanyInitialValueOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            // After a save, the current value becomes the baseline, so later edits are compared
            // with what was just saved.
            if (_Company.Value != null)
                this._CompanyInitialValueOID = (OID)_Company.Value;
        }

        public override void Shutdown()
        {
            // The handler is detached before the base shutdown, so no change event reaches a form
            // that is shutting down.
            this._UnadviseOnValueChangedEvents();
            
            base.Shutdown();
        }

		/// <summary>
		/// Выполнение команды данной формы, unique name которой передано в качестве параметра.
		/// Команда может быть унаследована от другой формы, например, при участии в работе
		/// IFormInfoOverride.
		/// </summary>
		/// <param name="actionUniqueName">Unique name команды.</param>
		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);
		}
    }
}
