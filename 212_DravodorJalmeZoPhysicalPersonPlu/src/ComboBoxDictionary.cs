/*
 * A combo box whose drop-down list is filled on demand from a server-side dictionary object chosen
 * by a Dictionary value, and whose text starts from a property of a bound object. Initialize or
 * InitializeEx stores the object holder, property tag and dictionary kind, then Reload reads the
 * property's display string into InitializeValue, which sets Text and a one-item list through
 * SetComponentValue. On each drop-down the handler compares Text with the last search to decide
 * whether to rebuild, then fetches the records' display attribute, sorted, and filtered by
 * case-insensitive substring when Text is not empty. A hook on the native edit child drops one
 * selection message after each resize, and Dirty compares Text with the loaded value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS;
using Objects = Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.Objects;

namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
    /// <summary>
    /// Comoboboxs for FIO
    /// </summary>
    internal class ComboBoxDictionary : ComboBox
    {
        /// <summary>
        /// Selects which OID _GetDictionaryOID returns.
        /// </summary>
        private Dictionary _PhysicalPersonDictionary;
        /// <summary>
        /// Returned only for Dictionary.TerritorialSubdivisions and set only by InitializeEx, so
        /// after Initialize alone it keeps whatever it held before.
        /// </summary>
        private OID _oidDictionary;//for territorial subdivisions
        /// <summary>
        /// Only stored and returned through CreateNewRecordInDictonary; nothing else in this class
        /// reads it.
        /// </summary>
        private bool _CreateNewValue = false;
        /// <summary>
        /// Source of the initial value and of the session used to open the dictionary; while null,
        /// the drop-down handler clears the list and stops.
        /// </summary>
        private IObjectHolder _ObjectHolder;
        private TPropertyTag _TPropertyTag;
        /// <summary>
        /// Value loaded by Reload or assigned through InitializeValue; Dirty compares Text against
        /// it, and while it is null Dirty is false.
        /// </summary>
        private string _initValue;
        /// <summary>
        /// True when the last rebuilt list was for empty text, so a second drop-down with empty
        /// text reuses that list instead of querying again.
        /// </summary>
        private bool _LastSearchIsEmptyValue;

        #region Override to fix BUG #12974 - после раскрытия пустого списка фамилий и ввода уже находящегося в базе значения, окошко раскрытия списка схлопываается, но значение НЕ вставляется

        /// <summary>
        /// Text of the last rebuild; a drop-down with the same non-empty text skips the query and
        /// shows the existing list.
        /// </summary>
        private string _SearchValue = string.Empty;
        private const int GW_CHILD = 5;

        [DllImport("user32", CharSet = CharSet.Auto)]
        private static extern IntPtr GetWindow(IntPtr hwnd, int wCmd);

        /// <summary>
        /// Subclasses the edit child so that each of its messages passes through
        /// ProcessComboBoxMessage before default handling.
        /// </summary>
        private class ComboBoxMessageSink : NativeWindow
        {
            public readonly ComboBoxDictionary ComboBox;

            public ComboBoxMessageSink(ComboBoxDictionary comboBox)
            {
                ComboBox = comboBox;
            }

            protected override void WndProc(ref Message m)
            {
                // A true result means the message is consumed and default processing is skipped.
                if (ComboBox.ProcessComboBoxMessage(ref m))
                    return;

                base.WndProc(ref m);
            }
        }

        private ComboBoxMessageSink _ComboBoxMessageSink;

        private const int WM_SIZE = 5;
        private const int EM_SETSEL = 177;

        /// <summary>
        /// Set by a WM_SIZE on the edit child and cleared by the next EM_SETSEL.
        /// </summary>
        private bool _IsFormBeingResized;

        /// <summary>
        /// Example: WM_SIZE sets the flag and passes on; the next EM_SETSEL is swallowed and the
        /// flag reset, so exactly one selection message per resize is dropped and later ones pass
        /// normally.
        /// </summary>
        private bool ProcessComboBoxMessage(ref Message m)
        {
            if (_IsFormBeingResized && m.Msg == EM_SETSEL)
            {
                _IsFormBeingResized = false;

                return true; // Eat the message when the form is being resize and the windows is trying the restore the previous selection
            }

            if (m.Msg == WM_SIZE)
                _IsFormBeingResized = true;

            return false;
        }

        /// <summary>
        /// Reset to true whenever InitializeValue is assigned; otherwise changed only through
        /// CanSave.
        /// </summary>
        private bool _CanSave = true;

        public string RecordsAttributeName
        {
            get { return _RecordsAttributeName; }
            set { _RecordsAttributeName = value; }
        }

        /// <summary>
        /// The drop-down handler uses this name both to open the records container and to find the
        /// contained category's display attribute.
        /// </summary>
        protected string _RecordsAttributeName = "Records";

        public ComboBoxDictionary()
        {
            // The list is built lazily on each drop-down rather than at initialization.
            DropDown += new EventHandler(ComboBoxDictionary_DropDown);

            _ComboBoxMessageSink = new ComboBoxMessageSink(this);
        }

        protected override void CreateHandle()
        {
            base.CreateHandle();
            // The edit child exists only once the native combo box is created, so the sink is
            // attached here and reattached for each new handle.
            _ComboBoxMessageSink.AssignHandle(GetWindow(Handle, GW_CHILD));
        }

        protected override void DestroyHandle()
        {
            base.DestroyHandle();
            _ComboBoxMessageSink.ReleaseHandle();
        }

        #endregion

        /// <summary>
        /// Trace: with Text "ab" and _SearchValue "ab" the handler returns at once; after typing
        /// "abc" the strings differ, so the list is rebuilt with a filter on "abc".
        /// </summary>
        void ComboBoxDictionary_DropDown(object sender, System.EventArgs e)
        {
            /// Все это нужно только чтобы разобраться, построил ли комбобокс список из одного эл-та с пустым текстом
            /// Если да, то нужно только раскрыть этот пустой список.
            /// Если нет, то список нужно перестраивать заново

            if ((Text != string.Empty && Text == _SearchValue) || (Text == string.Empty && _LastSearchIsEmptyValue))
            {
                // On reuse with non-empty text the flag is cleared so a later empty drop-down
                // queries again.
                if (Text != string.Empty)
                {
                    _LastSearchIsEmptyValue = false;
                    return;
                }
                else
                    return;
            }
            else
            {
                if (Text == string.Empty)
                    _LastSearchIsEmptyValue = true;
                else
                    _LastSearchIsEmptyValue = false;
            }

            _SearchValue = Text;
            // The old list is cleared before any early return, so a skipped or failed lookup
            // leaves the list empty.
            Items.Clear();

            if (null == _ObjectHolder)
            {
                return;
            }

            using (new SystemWaitCursor())
            {
                // An unmatched enum value yields the unspecified-object OID.
                OID dictionaryOID = _GetDictionaryOID(_PhysicalPersonDictionary);

                using (IObjectHolder dictionaryOH = _ObjectHolder.Session.OpenObject(dictionaryOID, new IAttributeDescriptionHolder[0]))
                {
                    if (null == dictionaryOH)
                        return;

                    try
                    {
                        using (IObjectContainer container = dictionaryOH[RecordsAttributeName].OpenChildrenObjectsContainer())
                        {
                            if (null == container)
                                return;

                            // The display attribute of the records' category supplies both the
                            // single fetched column and the sort key.
                            IAttributeDescriptionHolder displayTitle = dictionaryOH.Category[RecordsAttributeName].ContainedCategory.DisplayAttribute;

                            container.FetchedAttributes.Clear();
                            container.FetchedAttributes.Add(displayTitle);

                            DS.PropertySort sort = new DS.PropertySort();
                            sort.SetPropertyTag(displayTitle.Tag);
                            container.SortOrders.Add(new DS.SortOrder(sort, 0));

                            // With empty text no restriction is set and every record is listed.
                            if (Text != string.Empty)
                            {
                                // Case-insensitive substring match on DisplayName: text "ab"
                                // matches display names containing "AB" or "xab".
                                container.Restriction =
                                    new TableRestrictionHelper(
                                        DS.resContent.ConstVal,
                                        new IRestrictionHelper[]{
                                            new ContentRestrictionHelper(
                                                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                                                Text,
                                                (int)(DS.flSubString.ConstVal |
                                                DS.flIgnoreCase.ConstVal))}).GetTableRestriction();
                            }

                            OID[] containedOIDs = container.GetObjectOIDs(0, true);

                            if (containedOIDs.Length > 0)
                            {
                                // Reads the display property of all found records in one call.
                                IPropertyValueHolder[][] propHolders = dictionaryOH.Session.GetObjectsProperties(containedOIDs, new TPropertyTag[] { displayTitle.Tag });

                                for (int i = 0; i < propHolders.Length; ++i)
                                {
                                    // Records with no display value are left out of the list.
                                    if (propHolders[i][0].Exists)
                                        Items.Add(propHolders[i][0].Property.GetstrVal());
                                }
                            }
                        }
                    }
                    catch (Exception exept)
                    {
                        // Any failure during the query is shown to the user, and the list keeps
                        // the items added so far.
                        ExceptionForm.ShowException(exept, Resources.PhysicalPerson);
                    }
                }
            }
        }

        /// <summary>
        /// The parameter hides the field of the same name; the switch reads the parameter, while
        /// the TerritorialSubdivisions case returns the field _oidDictionary.
        /// </summary>
        private OID _GetDictionaryOID(Dictionary _PhysicalPersonDictionary)
        {
            switch (_PhysicalPersonDictionary)
            {
                case Dictionary.Country:
                    return Objects.CountryDictionaryOID;
                case Dictionary.FirstName:
                    return Objects.FirstNameDictionaryOID;
                case Dictionary.InvalidNote:
                    return Objects.InvalidnoteDictionaryOID;
                case Dictionary.Settlement:
                    return Objects.SettlementDictionaryOID;
                case Dictionary.Region:
                    return Objects.RegionDictionaryOID;
                case Dictionary.MiddleName:
                    return Objects.MiddleNameDictionaryOID;
                case Dictionary.District:
                    return Objects.DistrictDictionaryOID;
                case Dictionary.Status:
                    return Objects.StatusPhysicalPersonDictionaryOID;
                case Dictionary.Street:
                    return Objects.StreetDictionaryOID;
                case Dictionary.LastName:
                    return Objects.LastNameDictionaryOID;
                case Dictionary.ChangeReason:
                    return Objects.ChangeReasonDictionaryOID;
                case Dictionary.TerritorialSubdivisions:
                    return _oidDictionary;
                default:
                    return Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
            }
        }

        /// <summary>
        /// Leaves _oidDictionary unchanged; Reload still resets the empty-search flag through
        /// SetComponentValue.
        /// </summary>
        public void Initialize(IObjectHolder objectHolder, TPropertyTag tag, Dictionary dictionary)
        {
            _ObjectHolder = objectHolder;
            _TPropertyTag = tag;
            _PhysicalPersonDictionary = dictionary;
            Reload();
        }

        public void InitializeEx(IObjectHolder objectHolder, TPropertyTag tag, Dictionary dictionary, OID oidDictionary)
        {
            _ObjectHolder = objectHolder;
            _TPropertyTag = tag;
            _PhysicalPersonDictionary = dictionary;
            _oidDictionary = oidDictionary;
            _LastSearchIsEmptyValue = false;
            Reload();
        }
        /// <summary>
        /// Reload value
        /// </summary>
        public void Reload()
        {
            // Needs Initialize or InitializeEx to have run first, since it indexes _ObjectHolder;
            // a missing property yields empty text and an empty list.
            if (_ObjectHolder[_TPropertyTag].Exists)
                InitializeValue = _ObjectHolder[_TPropertyTag].ObjectDisplayValue.Property.GetstrVal();
            else
                InitializeValue = string.Empty;
        }
        /// <summary>
        /// if value =true create new recoed in dictionary =(else will take off other value from dictionary
        /// </summary>
        public bool CreateNewRecordInDictonary
        {
            set { _CreateNewValue = value; }
            get { return _CreateNewValue; }
        }

        /// <summary>
        /// if values is changed in comboBox dirty = true (else false) 
        /// </summary>
        public bool Dirty
        {
            get
            {
                // Example: loaded "abc", user types "abd" gives true; typing back "abc" gives
                // false.
                if (_initValue != null && _initValue != Text)
                    return true;
                else
                {
                    return false;
                }
            }
        }

        public void DeleteValue()
        {
            // Clears text and list but keeps _initValue, so afterwards Dirty is true when the
            // loaded value was non-empty.
            SetComponentValue(this, "");
        }

        public bool CanSave
        {
            set { _CanSave = value; }
            get { return _CanSave; }
        }

        /// <summary>
        /// Load data into comobobox 
        /// </summary>
        public string InitializeValue
        {
            get
            {
                return _initValue;
            }
            set
            {
                _initValue = value;
                _CanSave = true;
                SetComponentValue(this, _initValue);
            }
        }

        /// <summary>
        /// Puts the value in Text and as the only, selected list item so the closed box shows it; a
        /// null or empty value leaves the list empty, and clearing the flag makes the next empty
        /// drop-down query afresh.
        /// </summary>
        public static void SetComponentValue(ComboBoxDictionary component, string value)
        {
            component.Text = value;
            component.Items.Clear();
            component._LastSearchIsEmptyValue = false;
            if (!string.IsNullOrEmpty(value))
            {
                component.Items.Add(value);
                component.SelectedIndex = 0;
            }
        }
    }
}
