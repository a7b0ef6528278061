/*
 * Edits the decimal-places setting of an integer document type field through a combo box whose
 * entries are automatic and 1 to 5. Initialize loads the stored attribute from an object holder,
 * derives the format and selects the matching entry. The selection handler turns the selected
 * index back into a count, derives the format again and tracks whether the value differs from the
 * loaded one. FillObjectHolder writes the count back, while the Format setter and TagType tie the
 * count to the field's format code. The count field holds -2 until a value is loaded and -1 for
 * automatic.
 */
using System;
using System.Windows.Forms;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Drawing;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls
{
    public partial class IntegerSettingsContol : SimpleSettingsControl
    {
        /// <summary>
        /// Size captured right after InitializeComponent, before any later change, and returned by
        /// ContolSize.
        /// </summary>
        private Size _ContolSize;

        /// <summary>
        /// Format code read and written through Format; _ChangeFormatIfItsNeeded sets it to 1007 or
        /// 1008 from the count.
        /// </summary>
        private int _AttributeFormat;

        /// <summary>
        /// -2 until a value is loaded, -1 for automatic, otherwise a count equal to the selected
        /// index.
        /// </summary>
        private int _NumberOfDecimalPlaces = -2;

        /// <summary>
        /// Value loaded by Initialize; the selection handler compares the new count with it to set
        /// the dirty flag.
        /// </summary>
        private int _NumberOfDecimalPlacesInitialValue = -2;

        private bool _NumberOfDecimalPlacesDirty;


        public IntegerSettingsContol()
        {
            InitializeComponent();

            _ContolSize = Size;
            ShowMinMax = true;

            _NumberOfDecimalPlacesLabel.Text = Resources.NumberOfDecimalPlaces;

            // Places the combo box just right of the label, using the label's width after the
            // resource text is set plus the combo's left margin, so a longer text does not overlap
            // it.
            _NumberOfDecimalPlacesComboBox.Location = new Point(_NumberOfDecimalPlacesLabel.Location.X + 
                _NumberOfDecimalPlacesLabel.Width + 
                _NumberOfDecimalPlacesComboBox.Margin.Left,
                _NumberOfDecimalPlacesComboBox.Location.Y);

            _NumberOfDecimalPlacesComboBox.Items.AddRange(new object[]{Resources.Automatic,
                "1", "2", "3", "4", "5"});

            // Selecting before subscribing means construction raises no change through the
            // handler.
            _NumberOfDecimalPlacesComboBox.SelectedIndex = 0;
            _NumberOfDecimalPlacesComboBox.SelectedValueChanged += 
                new EventHandler(_NumberOfDecimalPlacesComboBox_SelectedValueChanged);
        }

        #region Window events

        private void _NumberOfDecimalPlacesComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // Reset first, so a selection that returns to the loaded value clears the flag again.
            _NumberOfDecimalPlacesDirty = false;

            // Only a selection that differs from the current count updates it; for example, with
            // count 3 and index 3 chosen, the count and format stay as they are, but the change is
            // still reported.
            if (IntegerSettingsDirty)
            {
                if (_NumberOfDecimalPlacesComboBox.SelectedIndex == 0)
                {
                    _NumberOfDecimalPlaces = -1;
                }
                else
                {
                    // Index k holds the text "k", so the index is the count.
                    _NumberOfDecimalPlaces = _NumberOfDecimalPlacesComboBox.SelectedIndex;
                }
                _ChangeFormatIfItsNeeded();

                if (_NumberOfDecimalPlacesInitialValue != _NumberOfDecimalPlaces)
                {
                    _NumberOfDecimalPlacesDirty = true;
                }
            }
            _FireValueChanged();
        }

        private void _ChangeFormatIfItsNeeded()
        {
            // For example, 2 places gives 1008, while automatic (-1) or not loaded (-2) gives
            // 1007.
            if (_NumberOfDecimalPlaces > 0)
            {
                _AttributeFormat = 1008;
            }
            else
            {
                _AttributeFormat = 1007;
            }
        }

        #endregion

        #region Public members

        public int NumberOfDecimalPlaces
        {
            get
            {
                // Turns the not-loaded -2 into automatic -1 in the field itself, so callers never
                // see -2.
                if (_NumberOfDecimalPlaces < -1)
                {
                    _NumberOfDecimalPlaces = -1;
                }
                return _NumberOfDecimalPlaces;
            }
        }

        public override bool Dirty
        {
            get
            {
                // Also true when the selection differs from the current count before the handler
                // has applied it.
                return base.Dirty || IntegerSettingsDirty || NumberOfDecimalPlacesDirty;
            }
        }

        public override Size ContolSize
        {
            get
            {
                return _ContolSize;
            }
        }

        /// <summary>
        /// Initializes the control with the specified object holder.
        /// </summary>
        public override void Initialize(IObjectHolder objectHolder)
        {
            base.Initialize(objectHolder);

            _NumberOfDecimalPlacesDirty = false;
            // Reset so that a holder without the attribute leaves the count as not loaded.
            _NumberOfDecimalPlacesInitialValue = _NumberOfDecimalPlaces = -2;

            if(objectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes.NumberOfDecimalPlaces.Tag].Exists)
            {
                _NumberOfDecimalPlacesInitialValue = _NumberOfDecimalPlaces =
                    objectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes.NumberOfDecimalPlaces.Tag].IntValue;
            }

            // A count outside -1 to 5 has no entry; a count below -1 becomes -1 through the
            // getter, and the method returns before the format or selection changes.
            if(_NumberOfDecimalPlaces < -1 || _NumberOfDecimalPlaces > 5)
            {
                _NumberOfDecimalPlacesInitialValue = _NumberOfDecimalPlaces = NumberOfDecimalPlaces;
                return;
            }

            // The format is derived before the selection changes, because setting SelectedIndex
            // raises SelectedValueChanged. Only the plain and decimal formats follow the decimal
            // places; another type's format, set just before, is kept.
            if (_AttributeFormat == 1007 || _AttributeFormat == 1008)
            {
                _ChangeFormatIfItsNeeded();
            }

            // Automatic and not loaded both select index 0.
            if(_NumberOfDecimalPlaces < 0)
            {
                _NumberOfDecimalPlacesComboBox.SelectedIndex = 0;
            }
            else
            {
                _NumberOfDecimalPlacesComboBox.SelectedIndex = _NumberOfDecimalPlaces;
            }
        }

        /// <summary>
        /// Fills the object holder with the values from the control.
        /// </summary>
        public override void FillObjectHolder(IObjectHolder objectHolder)
        {
            base.FillObjectHolder(objectHolder);
            // Written through the getter, so an unloaded count is stored as -1.
            objectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes.NumberOfDecimalPlaces.Tag].IntValue = NumberOfDecimalPlaces;
            _NumberOfDecimalPlacesDirty = false;
        }

        public override int Format
        {
            get
            {
                return _AttributeFormat;
            }
            set
            {
                _AttributeFormat = value;
                switch (value) //based on _AttributeFormat
                {
                    case 1007:
                    case 1017:
                    case 1037:
                    case 1038:
                    case 1047:
                    case 1048:
                        // These formats keep an explicit count; only an automatic or unloaded
                        // count resets the selection to automatic.
                        if (_NumberOfDecimalPlaces < 0)
                        {
                            _NumberOfDecimalPlacesComboBox.SelectedIndex = 0;
                        }
                        break;

                    case 1008:
                        // Forces at least one place: index 0 moves to 1, which the handler turns
                        // into a count of 1 and format 1008.
                        if (_NumberOfDecimalPlacesComboBox.SelectedIndex < 1)
                        {
                            _NumberOfDecimalPlacesComboBox.SelectedIndex = 1;
                        }
                        break;

                    default:
                        // Any format not listed above resets the combo box to automatic; the
                        // selection handler derives 1007 then, so the assigned format is set again.
                        _NumberOfDecimalPlacesComboBox.SelectedIndex = 0;
                        _AttributeFormat = value;
                        break;
                }
            }
        }

        public override Control Control
        {
            get
            {
                return this;
            }
        }

        public override bool CanSave
        {
            get
            {
                return base.CanSave;
            }
        }

        public bool IntegerSettingsDirty
        {
            get
            {
                // -2 is compared as automatic. For example, count 2 with index 0 selected is
                // dirty, but count -2 with index 0 is not.
                int _InitialValue = _NumberOfDecimalPlaces;
                if (_InitialValue == -2)
                {
                    _InitialValue = -1;
                }

                if (_InitialValue == -1)
                {
                    return _NumberOfDecimalPlacesComboBox.SelectedIndex != 0;
                }
                else
                {
                    return _NumberOfDecimalPlacesComboBox.SelectedIndex != _InitialValue;
                }
            }
        }
        public bool NumberOfDecimalPlacesDirty
        {
            get
            {
                return _NumberOfDecimalPlacesDirty;
            }
        }

        public override short TagType
        {
            get
            {
                // Maps format 1007 to 3, 1047 to 20 and 1008 to 5; any other format uses the base
                // value.
                if (Format == 1007)
                {
                    return 3;
                }
                if (Format == 1047)
                {
                    return 20;
                }

                if (Format == 1008)
                {
                    return 5;
                }

                return base.TagType;
            }
        }

        #endregion
    }
}
