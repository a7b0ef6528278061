/*
 * Shows and edits eight contact attributes (business, home and mobile telephone, fax, IP phone,
 * phone notes, e-mail, web page) of the object held in the base class's ObjectHolder. On
 * activation it either blanks every text box for a new object, or rebuilds the holder's
 * fetched-attribute list from its category and copies each attribute's value into its box. The
 * TextChanged handlers wired in the designer part write edited text back through base-class
 * helpers, but only while Activated is true. Saving is always allowed, deletion returns Ignored,
 * and the delete action is hidden from the standard actions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.Properties;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Human
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class ContactsPropertyControl: BasePropertiesControl, IContactsPropertyControl
    {
        #region Attribute names

        /// <summary>
        /// Each name is used twice: to look up the attribute description in the object's category
        /// when fetching, and to read or write the value through ObjectHolder, so it must match the
        /// category's attribute name exactly.
        /// </summary>
        private const string _BusinessPhoneAttributeName
            =
            "Business telephone number";

        private const string _HomePhoneAttributeName
            =
            "Home telephone number";

        private const string _MobilePhoneAttributeName
            =
            "Mobile telephone number";

        private const string _FaxAttributeName
            =
            "Fax";

        private const string _IPPhoneAttributeName
            =
            "IP phone";

        private const string _PhoneNotesAttributeName
            =
            "Phone notes";

        private const string _EMailAttributeName
            =
            "E-mail";

        private const string _WebPageAttributeName
            =
            "Web page";

        #endregion
        /// <summary>
        /// Reuses the contacts form's unique name, so this control and that form share one
        /// identifier.
        /// </summary>
        public static readonly string UniqueName = Forms.Contacts.UniqueName;

        public ContactsPropertyControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent, because the font can only be applied once the child
            // controls exist.
            FontApplier.ApplyFont(this);
        }

        #region Activating

        protected override string MessageBoxCaption
        {
            get
            {
                return Properties.Resources.HumanManagementMessageBoxCaption;
            }
        }

        protected override string CreationFormText
        {
            get
            {
                return FormText;
            }
        }

        protected override string FormText
        {
            get
            {
                return Properties.Resources.Contacts;
            }
        }

        /// <summary>
        /// For an existing object the order matters: fetched attributes are cleared, refilled with
        /// the eight descriptions from the category, and only then are values read from
        /// ObjectHolder into the boxes.
        /// </summary>
        protected override void ActivateRoutine()
        {
            // A new object has no stored values, so the boxes are just emptied.
            if (IsNew)
            {
                // No contacts

                _BusinessTelephoneNumberTextBox.Text = String.Empty;
                _HomePhoneTextBox.Text = String.Empty;
                _MobilePhoneTextBox.Text = String.Empty;
                _FaxTextBox.Text = String.Empty;
                _IPPhoneTextBox.Text = String.Empty;
                _PhoneNotesTextBox.Text = String.Empty;
                _EMailTextBox.Text = String.Empty;
                _WebPageTextBox.Text = String.Empty;
                // Returning here leaves ObjectHolder.FetchedAttributes as it was, since the fetch
                // setup below is skipped for new objects.
                return;
            }

            ////// Fetching

            ICategoryDescriptionHolder categoryDescriptionHolder
                =
                ObjectHolder.Category;

            // Deleting current fetches
            ObjectHolder.FetchedAttributes.Clear();

            ///// Fetches to create
            // Fetching BusinessPhoneAttribute
            ObjectHolder.FetchedAttributes.Add(
                categoryDescriptionHolder[_BusinessPhoneAttributeName]);

            // Fetching HomePhoneAttribute
            ObjectHolder.FetchedAttributes.Add(
                categoryDescriptionHolder[_HomePhoneAttributeName]);

            // Fetching MobilePhoneAttribute
            ObjectHolder.FetchedAttributes.Add(
                categoryDescriptionHolder[_MobilePhoneAttributeName]);

            // Fetching FaxAttribute
            ObjectHolder.FetchedAttributes.Add(
                categoryDescriptionHolder[_FaxAttributeName]);

            // Fetching IPPhoneAttribute
            ObjectHolder.FetchedAttributes.Add(
                categoryDescriptionHolder[_IPPhoneAttributeName]);

            // Fetching PhoneNotesAttribute
            ObjectHolder.FetchedAttributes.Add(
                categoryDescriptionHolder[_PhoneNotesAttributeName]);

            // Fetching EMailAttribute
            ObjectHolder.FetchedAttributes.Add(
                categoryDescriptionHolder[_EMailAttributeName]);

            // Fetching WebPageAttribute
            ObjectHolder.FetchedAttributes.Add(
                categoryDescriptionHolder[_WebPageAttributeName]);

            // Visualizing values
            _BusinessTelephoneNumberTextBox.Text =
                GetFirstStringValue(ObjectHolder[_BusinessPhoneAttributeName]);
            // Single-line boxes show only the first string value of their attribute, even if the
            // attribute holds several.
            _HomePhoneTextBox.Text = GetFirstStringValue(ObjectHolder[_HomePhoneAttributeName]);
            _MobilePhoneTextBox.Text = GetFirstStringValue(ObjectHolder[_MobilePhoneAttributeName]);
            _FaxTextBox.Text = GetFirstStringValue(ObjectHolder[_FaxAttributeName]);
            _IPPhoneTextBox.Text = GetFirstStringValue(ObjectHolder[_IPPhoneAttributeName]);
            // Phone notes is the one multi-line field, so all its values are joined for display
            // rather than taking the first one.
            _PhoneNotesTextBox.Text = GetMultiLineStringValue(ObjectHolder[_PhoneNotesAttributeName]);
            _EMailTextBox.Text = GetFirstStringValue(ObjectHolder[_EMailAttributeName]);
            _WebPageTextBox.Text = GetFirstStringValue(ObjectHolder[_WebPageAttributeName]);
        }

        /// <summary>
        /// The getter always returns the contacts icon from resources, and the setter discards any
        /// value assigned, so callers cannot replace the icon.
        /// </summary>
        public override Icon FormIcon
        {
            // according to http://support.microsoft.com/?scid=kb%3Ben-us%3B326962&x=13&y=15
            // its no use to change icons programmatically
            get
            {
                return Resources.IconHumanContacts;
            }
            set
            {
            }

        }

        #endregion

        #region Saving, Deletion

        /// <summary>
        /// Always true, so saving is never blocked by this control.
        /// </summary>
        protected override bool SaveAllowed
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Changes no data and reports Ignored, so any delete request made through this control has
        /// no effect.
        /// </summary>
        protected override ActionStatus DeleteRoutine()
        {
            ////// This category can't be deleted safely 
            return ActionStatus.Ignored;
        }

        #endregion

        #region Handlers of changing values

        /// <summary>
        /// Every handler returns early while Activated is false, so text set while the control is
        /// not activated is not written back to the object; once active, the box text is stored as
        /// the attribute's first string value.
        /// </summary>
        private void _HomePhoneTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!Activated)
            {
                return;
            }
            ProcessFirstStringValueChanged(_HomePhoneTextBox,
                                           _HomePhoneAttributeName);
        }

        private void _MobilePhoneTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!Activated)
            {
                return;
            }
            ProcessFirstStringValueChanged(_MobilePhoneTextBox,
                                           _MobilePhoneAttributeName);
        }

        private void _FaxTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!Activated)
            {
                return;
            }
            ProcessFirstStringValueChanged(_FaxTextBox,
                                           _FaxAttributeName);
        }

        private void _IPPhoneTextBox_TextChanged(object sender, System.EventArgs e)
        {
            if (!Activated)
            {
                return;
            }
            ProcessFirstStringValueChanged(_IPPhoneTextBox,
                                           _IPPhoneAttributeName);
        }

        /// <summary>
        /// Uses ProcessStringValueChanged instead of the first-value variant, matching the
        /// multi-line read in ActivateRoutine.
        /// </summary>
        private void _PhoneNotesTextBox_TextChanged(object sender, System.EventArgs e)
        {
            if (!Activated)
            {
                return;
            }
            ProcessStringValueChanged(_PhoneNotesTextBox,
                                           _PhoneNotesAttributeName);
        }

        private void _EMailTextBox_TextChanged(object sender, System.EventArgs e)
        {
            if (!Activated)
            {
                return;
            }
            ProcessFirstStringValueChanged(_EMailTextBox,
                                           _EMailAttributeName);
        }

        private void _WebPageTextBox_TextChanged(object sender, System.EventArgs e)
        {
            if (!Activated)
            {
                return;
            }
            ProcessFirstStringValueChanged(_WebPageTextBox,
                                           _WebPageAttributeName);
        }

        /// <summary>
        /// Handles the business telephone box, which is also exposed below as WorkPhoneTextBox.
        /// </summary>
        private void _BusinessTelephoneNumberTextBox_TextChanged(
            object sender,
            System.EventArgs e)
        {
            if (!Activated)
            {
                return;
            }
            ProcessFirstStringValueChanged(_BusinessTelephoneNumberTextBox,
                                           _BusinessPhoneAttributeName);

        }
        #endregion

        /// <summary>
        /// There is no separate work phone field; this returns the business telephone text box
        /// itself, so callers that change it affect the same box the handler above watches.
        /// </summary>
        public TextBox WorkPhoneTextBox
        {
            get
            {
                return _BusinessTelephoneNumberTextBox;
            }
        }

        /// <summary>
        /// Builds a new array on each get, listing only the delete-object action, which keeps the
        /// action hidden to match DeleteRoutine ignoring deletion.
        /// </summary>
        protected override String[] StandardActionNamesToHide
        {
            get
            {
                return
                    new String[] {
                        StandardActionNames.
                            ActionDeleteObject
                    };
            }
        }
    }
}
