/*
 * Dialog for choosing one correspondent from a dictionary and one of its e-mail contacts. On load
 * it requires Session, finds the correspondents category and sets up the reference editor. Each
 * change of the editor's value rebuilds SelectedCorrespondent and the contacts list, then checks
 * the correspondent again. A close with DialogResult.OK and CloseReason.None runs full validation,
 * which can keep the form open; otherwise SelectedContact is taken from the selected contacts.
 */
namespace BrimeTro.Express.Plugin
{
    using System;
    using System.Windows.Forms;
    using DS;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
    using ICategoryDescriptionHolder = Dravodor.JalmeZo.ObjectModel.Data.ICategoryDescriptionHolder;

    public partial class SelectCorrespondentForm : Form
    {

        public SelectCorrespondentForm()
        {
            InitializeComponent();
        }

        public IJalmeZoSession Session { get; set; }

        public Client.Components.Correspondent SelectedCorrespondent { get; private set; }

        public Client.Components.ContactEmail SelectedContact { get; private set; }

        private void SelectCorrespondentForm_Load(object sender, EventArgs e)
        {
            // Every later step reads Session, so loading fails at once with ArgumentNullException
            // when it was not set before showing.
            if(this.Session == null)
                throw new ArgumentNullException("Session");

            // Only the first category returned for the single requested name is used.
            ICategoryDescriptionHolder correspondentsCategory = this.Session.CategoriesManager.FindCategories(new string[] { @"JalmeZo.Business logic.Korrespondent dictionary" })[0];

            if (correspondentsCategory == null)
                throw new ApplicationException(@"Correspondents dictionary not exists");

            IAttributeDescriptionHolder attribute = correspondentsCategory[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag];

            this._CorrespondentControl.DictionaryOID = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Dictionaries.KorrespondentsDictionary;
            this._CorrespondentControl.Attribute = attribute;
            this._CorrespondentControl.DictionaryContainerContents = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag;
            this._CorrespondentControl.DictionaryContainerHierarchy = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag;
            this._CorrespondentControl.UseObjectModelForm = true;

            // The handler is attached after the editor is configured, so events raised while
            // setting the properties above do not reach it.
            this._CorrespondentControl.OnValueChanged += this._CorrespondentControl_OnValueChanged;
        }

        void _CorrespondentControl_OnValueChanged(object sender, EventArgs e)
        {
            // A cleared editor empties the contacts list and the selection, so the check below
            // reports MustSelectCorrespondent.
            if (this._CorrespondentControl.Value == null)
            {
                this._ContactsControl.Initialize(null);
                this.SelectedCorrespondent = null;
            }
            else
            {
                // The value is cast directly to OID; any other type throws InvalidCastException.
                OID oid = (OID) this._CorrespondentControl.Value;
                this.SelectedCorrespondent = new Client.Components.Correspondent(this.Session, oid);
                this._ContactsControl.Initialize(this.SelectedCorrespondent.Emails);
            }

            // Contacts are not checked here, because the user has only just changed the
            // correspondent.
            this._Validate(false);
        }

        /// <summary>
        /// Clears both error icons and sets them again; returns true only when a correspondent is
        /// set, its IdHost is not blank and, if validateContact, exactly one contact is selected.
        /// Example: IdHost "  " with two contacts selected gives two errors and false.
        /// </summary>
        bool _Validate(bool validateContact)
        {
            this._ErrorProvider.SetError(this._ContactsControl, null);
            this._ErrorProvider.SetError(this._CorrespondentControl, null);
            bool result = true;
            if (this.SelectedCorrespondent == null)
            {
                this._ErrorProvider.SetError(this._CorrespondentControl, Resource.MustSelectCorrespondent);
                result = false;
            }
            else if (String.IsNullOrWhiteSpace(this.SelectedCorrespondent.IdHost))
            {
                this._ErrorProvider.SetError(this._CorrespondentControl, Resource.CorrespondentDontHaveIdHost);
                result = false;
            }

            if (validateContact)
            {
                Client.Components.ContactEmail[] contacts = this._ContactsControl.GetSelectedContacts();

                if(contacts == null || contacts.Length !=1)
                {
                    this._ErrorProvider.SetError(this._ContactsControl, Resource.MustSelectOnlyOneContact);
                    result = false;
                }
            }
            return result;
        }

        private void SelectCorrespondentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any result other than OK closes without validation and leaves SelectedContact as it
            // was.
            if(this.DialogResult != DialogResult.OK)
                return;

            // Closes with any other reason, such as CloseReason.UserClosing, skip validation.
            if(e.CloseReason != CloseReason.None)
                return;

            if(!this._Validate(true))
            {
                // Cancelling the close keeps the dialog open with its error icons visible.
                e.Cancel = true;
                return;
            }

            Client.Components.ContactEmail[] contacts = this._ContactsControl.GetSelectedContacts();

            // Validation above has just required exactly one selected contact, so index 0 is that
            // contact.
            if (contacts != null && contacts.Length != 0)
                this.SelectedContact = contacts[0];

        }


    }
}
