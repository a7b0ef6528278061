/*
 * Collects a change reason, a document date and a document number from the user and stores them in
 * a PhysicalPersonChangeReason that the caller reads after the dialog closes. On load, a boolean
 * setting read through the session decides whether the input group is editable. The reason list is
 * filled lazily from a dictionary object the first time it is opened. While the fields are
 * editable, each edit re-runs both validators, which show error icons and enable OK only when both
 * the reason and the number are non-empty. OK copies the field values into the result object.
 */
using System;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Interfaces;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;


using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;

using Dravodor.JalmeZo.ObjectModel;

namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
    public partial class QuestionMoveDocuments : Form
    {
        //******************************************************************
        // private fields
        //******************************************************************
        private IJalmeZoSession _JalmeZoSession;
        /// <summary>
        /// The same instance is returned by the public property; its fields are written only by the
        /// OK handler.
        /// </summary>
        private PhysicalPersonChangeReason _PhysicalPersonChangeReason;

        /// <summary>
        /// Attribute name used to reach both the dictionary's child container and its category when
        /// loading reasons.
        /// </summary>
        protected string _UniqueNameAtrebute = "Records";

        //******************************************************************
        // ctor
        //******************************************************************
        public QuestionMoveDocuments(IJalmeZoSession jalmeZoSession)
        {
            _JalmeZoSession = jalmeZoSession;

            // Created up front so the property never returns null, even after Cancel, when it
            // keeps whatever this constructor gave it.
            _PhysicalPersonChangeReason = new PhysicalPersonChangeReason();

            InitializeComponent();
        }

        //******************************************************************
        // Public methods and accessors
        //******************************************************************
        public PhysicalPersonChangeReason PhysicalPersonChangeReason { get { return _PhysicalPersonChangeReason; } }

        /// <summary>
        /// Copies the values at click time; the button's DialogResult then closes the dialog with
        /// OK.
        /// </summary>
        private void _Button_OK_Click(object sender, EventArgs e)
        {
            // For a DropDownList combo this is the displayed text of the selected item, not the
            // item object itself.
            _PhysicalPersonChangeReason.ChangeReason = _ComboBox_ChangeReason.Text;
            _PhysicalPersonChangeReason.DocumentDate = _DateTimePicker_DateDocument.Value;
            _PhysicalPersonChangeReason.DocumentNumber = _TextBox_NumberDocument.Text;
        }

        bool _ComboBox_ChangeReason_Validate()
        {
            if (string.IsNullOrEmpty(_ComboBox_ChangeReason.Text))
            {
                // Negative padding draws the icon over the control's edge instead of beside it.
                errorProvider.SetIconPadding(_ComboBox_ChangeReason, -34);
                errorProvider.SetError(_ComboBox_ChangeReason, Resources.SelectChangeReason);
                return false;
            }
            // An empty message removes the error icon.
            errorProvider.SetError(_ComboBox_ChangeReason, string.Empty);
            return true;
        }

        bool _TextBox_NumberDocument_Validate()
        {
            if (string.IsNullOrEmpty(_TextBox_NumberDocument.Text))
            {
                errorProvider.SetIconPadding(_TextBox_NumberDocument, -17);
                errorProvider.SetError(_TextBox_NumberDocument, Resources.InputNumberDocument);
                return false;
            }
            errorProvider.SetError(_TextBox_NumberDocument, string.Empty);
            return true;
        }

        private void _ComboBox_ChangeReason_TextUpdate(object sender, EventArgs e)
        {
            // Because of the short-circuit, the number box's icon is refreshed only once a reason
            // is present.
            _Button_OK.Enabled = _ComboBox_ChangeReason_Validate() && _TextBox_NumberDocument_Validate();
        }

        private void _ComboBox_ChangeReason_DropDown(object sender, EventArgs e)
        {
            // Loads only while the list is empty, so a failed or empty load is retried on the next
            // drop-down.
            if (_ComboBox_ChangeReason.Items.Count != 0)
                return;
            if (_JalmeZoSession == null)
                return;

            _FillChangeReasonComboBox(_JalmeZoSession);
        }

        private void _FillChangeReasonComboBox(IJalmeZoSession jalmeZoSession)
        {
            using (var systemWaitCursor = new SystemWaitCursor())
            {
                try
                {
                    // clear all items
                    _ComboBox_ChangeReason.Items.Clear();

                    // Every early return below leaves the combo empty.
                    var oid = Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.Objects.ReasonExceptionDictionaryOID;

                    // open dictionaty of reson exceptions
                    using (var reasonExceptionDictionary = jalmeZoSession.OpenObject(oid))
                    {
                        try
                        {
                            if (reasonExceptionDictionary == null)
                                return;

                            var propertyValueHolder = reasonExceptionDictionary[_UniqueNameAtrebute];
                            if ((propertyValueHolder == null) || (propertyValueHolder.Exists == false))
                                return;

                            // Each item added to the combo comes from the dictionary's child
                            // container under the Records attribute.
                            using (var phisicalPersonsContainer = reasonExceptionDictionary[_UniqueNameAtrebute].OpenChildrenObjectsContainer())
                            {
                                if (phisicalPersonsContainer == null)
                                    return;

                                phisicalPersonsContainer.AutoDisposeQueryObjects = false;

                                // obtain nameAttribute
                                var displayAttribute = reasonExceptionDictionary.Category[_UniqueNameAtrebute].ContainedCategory.DisplayAttribute;
                                if (displayAttribute == null)
                                    return;

                                // Only the display attribute is fetched, and sorting ascends on
                                // that same attribute, so items appear ordered by the text they
                                // show.
                                phisicalPersonsContainer.FetchedAttributes.Clear();
                                phisicalPersonsContainer.FetchedAttributes.Add(displayAttribute);
                                // create SortOrder using NameAttribure
                                var propertySort = new DS.PropertySort();
                                propertySort.SetPropertyTag(displayAttribute.Tag);

                                var sortOrder = new DS.SortOrder(propertySort, DS.TABLE_SORT_ASCEND.ConstVal);
                                phisicalPersonsContainer.SortOrders.Add(sortOrder);

                                // Query all objects of the container
                                var objects = phisicalPersonsContainer.QueryObjects(0, false);
                                if (objects == null)
                                    return;

                                for (int i = 0; i < objects.Length; i++)
                                {
                                    _ComboBox_ChangeReason.Items.Add(objects[i]);
                                }
                            }
                        }
                        catch (Exception exp)
                        {
                            // Catches failures after the dictionary is opened; the dictionary is
                            // still disposed by the enclosing using.
                            ExceptionForm.ShowException(exp, Resources.DictionaryReasonException);
                        }
                    }
                }
                catch (Exception exp)
                {
                    // Catches failures in clearing the list or opening the dictionary; the wait
                    // cursor is disposed either way.
                    ExceptionForm.ShowException(exp, Resources.DictionaryReasonException);
                }
            }
        }

        private void _TextBox_NumberDocument_TextChanged(object sender, EventArgs e)
        {
            _Button_OK.Enabled = _ComboBox_ChangeReason_Validate() && _TextBox_NumberDocument_Validate();
        }

        private void QuestionMoveDocuments_Load(object sender, EventArgs e)
        {
            // One object and one property are asked for, so the result is read as values[0][0].
            var values = _JalmeZoSession.GetObjectsProperties(new[] { Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.Objects.PhysicalPersonSubsystemFolderOID },
                                                              new[] { PropertyTags.ObligatoryFieldsAtADelete });
            if (values != null && values[0] != null && values[0][0] != null && values[0][0].Exists)
            {
                var proprty = values[0][0].Property;

                // A value of any other type falls through to the default below.
                if (proprty.Discriminator == DS.ptBoolean.ConstVal) 
                {
                    // When the flag is true, the fields are editable and OK stays disabled until
                    // both validators pass; when false, the fields are locked and OK is enabled,
                    // so the user can confirm with empty values.
                    groupBox1.Enabled = values[0][0].Property.GetbVal();
                    _Button_OK.Enabled = !values[0][0].Property.GetbVal();
                    return;
                }
            }

            // Used when the property is absent or not boolean: the fields are locked and OK is
            // enabled.
            groupBox1.Enabled = false;
            _Button_OK.Enabled = true;
        }
    }
}
