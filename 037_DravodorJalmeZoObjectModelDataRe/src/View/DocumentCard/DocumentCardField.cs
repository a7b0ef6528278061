/*
 * Binds one attribute of a document card to a row of a controls grid and keeps the row's editor in
 * step with that attribute's settings. The constructor stores the attribute data and view, then
 * sets ControlsGridRow, which subscribes to the row's creation, value-change and read-only events.
 * ApplyAttributeDescription2 copies flags and limits into the row; currency symbol, bounds and
 * decimal places are kept in fields and pushed to the editor only once its control is created, so
 * the same refresh methods run both from the setters and again from the control-created handler.
 * Value changes are forwarded to the view's data site, which can veto a change before it happens.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.ControlsGrid;
using Dravodor.FUIS.ControlsGrid.Interface;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Cells;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    /// <summary>
    /// Base class for document card fields
    /// </summary>
    //////////////////////////////////////////////////////////////////////
    public class DocumentCardField : IDocumentCardGridField
    {
        #region Variables

        private readonly IAttributeDescriptionHolder _AttributeDescriptionHolder;
        private readonly IDocumentCardView _DocumentCardView;
        private readonly AttributeDescription2 _AttributeDescription2;

        private ControlsGridRow _ControlsGridRow;
        private string _CurrencySymbol;
        private double? _Minimum, _Maximim;
        private int? _NumberOfDecimalPlaces;

        #endregion //Variables

        #region Constructors ...........................................

        /// <summary>
        /// The fields are assigned before ControlsGridRow because that setter wires event handlers
        /// that read _DocumentCardView; the setter does not refresh the editor, so formatting waits
        /// for the row's control-created event or a later property set.
        /// </summary>
        public DocumentCardField(ControlsGridRow controlsGridRow, IAttributeDescriptionHolder attributeDescriptionHolder, AttributeDescription2 attributeDescription2, IDocumentCardView documentCardView)
        {
            _AttributeDescription2 = attributeDescription2;
            _AttributeDescriptionHolder = attributeDescriptionHolder;
            _DocumentCardView = documentCardView;
            ControlsGridRow = controlsGridRow;
        }

        #endregion //Constructors

        #region Events .................................................

        //////////////////////////////////////////////////////////////////////
        private void ControlsGridRow_OnControlCreated(object sender, EventArgs e)
        {
            _RefreshBackColor();
            _RefreshCurrencySymbol();
            _RefreshMinMax();
            _RefreshNumberOfDecimalPlaces();
        }

        #endregion //Events

        #region IDocumentCardField Members .............................

        //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Defines the text name of the label element of the on screen control
        /// </summary>
        /// <remarks>Typically the label of the attribute on the screen</remarks>
        public string DisplayName
        {
            get { return ControlsGridRow.Label.Text; }
            set { ControlsGridRow.Label.Text = value; }
        }

        public ControlsGridRow ControlsGridRow
        {
            get { return this._ControlsGridRow; }
            internal set
            {
                // The early return keeps the same row from getting a second set of handlers, which
                // would raise every notification twice.
                if (_ControlsGridRow == value) { return; }

                // Handlers are removed from the previous row so it stops notifying this field once
                // it is replaced.
                if (_ControlsGridRow != null)
                {
                    _ControlsGridRow.OnControlCreated -= ControlsGridRow_OnControlCreated;
                    _ControlsGridRow.Edit.AfterValueChanged -= Edit_AfterValueChanged;
                    _ControlsGridRow.Edit.BeforeValueChanging -= Edit_BeforeValueChanging;
                    _ControlsGridRow.Edit.ReadOnlyChanged -= Edit_ReadOnlyChanged;
                }

                _ControlsGridRow = value;

                if (_ControlsGridRow != null)
                {
                    _ControlsGridRow.OnControlCreated += ControlsGridRow_OnControlCreated;
                    _ControlsGridRow.Edit.AfterValueChanged += Edit_AfterValueChanged;
                    _ControlsGridRow.Edit.BeforeValueChanging += Edit_BeforeValueChanging;
                    _ControlsGridRow.Edit.ReadOnlyChanged += Edit_ReadOnlyChanged;
                }
            }
        }

        //////////////////////////////////////////////////////////////////////
        private void Edit_ReadOnlyChanged(object sender, EventArgs e)
        {
            _RefreshBackColor();
        }

        //////////////////////////////////////////////////////////////////////
        private void Edit_BeforeValueChanging(object sender, CancelEventValueArgs e)
        {
            if (_DocumentCardView.ReadOnly) { return; }

            if (_DocumentCardView.DocumentCardDataSite != null)
            {
                bool cancel;
                _DocumentCardView.DocumentCardDataSite.BeforeValueChanged(_DocumentCardView.ObjectHolder, this, out cancel);
                e.Cancel = cancel;
            }
        }

        //////////////////////////////////////////////////////////////////////
        private void Edit_AfterValueChanged(object sender, EventArgs e)
        {
            if (_DocumentCardView.ReadOnly) { return; }

            if (_DocumentCardView.DocumentCardDataSite != null)
            {
                _DocumentCardView.DocumentCardDataSite.AfterValueChanged(_DocumentCardView.ObjectHolder, this);
            }

            _RefreshBackColor();
        }

        //////////////////////////////////////////////////////////////////////
        private void _RefreshBackColor()
        {
            const int red = 181;  // HEX B5
            const int green = 234;  // HEX EA
            const int blue = 173;  // HEX AD

            if (ControlsGridRow.Edit.Control == null) { return; }

            if (ControlsGridRow.Edit.IsEmpty && ValueRequired && !ReadOnly)
            {
                ControlsGridRow.Edit.Control.BackColor = Color.FromArgb(red, green, blue);
                ControlsGridRow.Label.TextColor = Color.Green;
                return;
            }
            else if (!ControlsGridRow.Edit.ControlCreated)
            {
                return;
            }
            else if (ReadOnly || ControlsGridRow.Edit.Control is CheckBox)
            {
                ControlsGridRow.Edit.Control.BackColor = SystemColors.Control;
            }
            else
            {
                ControlsGridRow.Edit.Control.BackColor = SystemColors.Window;
            }
            ControlsGridRow.Label.TextColor = SystemColors.ControlText;
        }

        //////////////////////////////////////////////////////////////////////
        public IAttributeDescriptionHolder Attribute
        {
            get { return _AttributeDescriptionHolder; }
        }

        //////////////////////////////////////////////////////////////////////
        public AttributeDescription2 AttributeDescription
        {
            get { return _AttributeDescription2; }
        }

        //////////////////////////////////////////////////////////////////////
        public virtual void ApplyAttributeDescription2(AttributeDescription2 attributeDescription2, IJalmeZoSession session)
        {
            Hidden = attributeDescription2.Hidden;
            Visible = !attributeDescription2.Hidden;
            ReadOnly = attributeDescription2.ReadOnly;
            ValueRequired = attributeDescription2.ValueRequired;

            if (!ReadOnly && attributeDescription2.UsersThatCanModify != null)
            {
                ReadOnly = !attributeDescription2.CanModify(session.ActAsUserOID);
            }

            CurrencySymbol = attributeDescription2.CurrencySymbol;
            Minimum = attributeDescription2.Minimum;
            Maximim = attributeDescription2.Maximum;
            NumberOfDecimalPlaces = attributeDescription2.NumberOfDecimalPlaces == -1
                                         ? 0
                                         : attributeDescription2.NumberOfDecimalPlaces;
        }

        //////////////////////////////////////////////////////////////////////
        public IDocumentCardView DocumentCardView
        {
            get { return _DocumentCardView; }
        }
        
        //////////////////////////////////////////////////////////////////////
        public virtual bool ValueRequired
        {
            get
            {
                return ControlsGridRow.ValueRequired;
            }
            set
            {
                ControlsGridRow.ValueRequired = value;
                _RefreshBackColor();
            }
        }

        //////////////////////////////////////////////////////////////////////
        public virtual bool Visible
        {
            get
            {
                return ControlsGridRow.Visible;
            }
            set
            {
                ControlsGridRow.Visible = value;
            }
        }

        //////////////////////////////////////////////////////////////////////
        public virtual bool ReadOnly
        {
            get
            {
                if (_DocumentCardView.ReadOnly) { return true; }
                return ControlsGridRow.ReadOnly;
            }
            set
            {
                ControlsGridRow.ReadOnly = value;
                _RefreshBackColor();
            }
        }

        //////////////////////////////////////////////////////////////////////
        public virtual bool Hidden
        {
            get
            {
                return ControlsGridRow.Hidden;
            }
            set
            {
                ControlsGridRow.Hidden = value;
            }
        }

        //////////////////////////////////////////////////////////////////////
        public virtual object Value
        {
            get
            {
                return ControlsGridRow.Value;
            }
            set
            {
                ControlsGridRow.Value = value;
            }
        }

        //////////////////////////////////////////////////////////////////////
        public virtual int DisplayIndex
        {
            get
            {
                return ControlsGridRow.DisplayIndex;
            }
            set
            {
                ControlsGridRow.DisplayIndex = value;
            }
        }

        //////////////////////////////////////////////////////////////////////
        public virtual bool Empty
        {
            get
            {
                return ControlsGridRow.Edit.IsEmpty;
            }
        }

        #endregion //IDocumentCardField Members

        #region Properties .............................................

        //////////////////////////////////////////////////////////////////////
        public string CurrencySymbol
        {
            get { return _CurrencySymbol; }
            set
            {
                _CurrencySymbol = value;
                _RefreshCurrencySymbol();
            }
        }

        //////////////////////////////////////////////////////////////////////
        private void _RefreshCurrencySymbol()
        {
            if (!ControlsGridRow.Edit.ControlCreated) { return; }

            var controlsGridCellCurrency = ControlsGridRow.Edit as ControlsGridCellCurrency;
            if (controlsGridCellCurrency != null && CurrencySymbol != null)
            {
                var currencySymbol = CurrencySymbol;

                if (!DisplayName.Contains(string.Format("({0}):", currencySymbol)))
                {
                    var indexOfLastColon = DisplayName.LastIndexOf(":");
                    var labelText = indexOfLastColon >= 0 ? DisplayName.Substring(0, indexOfLastColon) : DisplayName;

                    var text = string.Format("{0} ({1}):", labelText, currencySymbol);
                    ControlsGridRow.Label.Text = text;
                }
                // The editor's own symbol is cleared so it is not shown a second time inside the
                // edit box.
                controlsGridCellCurrency.CurrencySymbol = string.Empty;
            }
        }

        //////////////////////////////////////////////////////////////////////
        public double? Minimum
        {
            get { return _Minimum; }
            set
            {
                _Minimum = value;
                _RefreshMinMax();
            }
        }

        //////////////////////////////////////////////////////////////////////
        public double? Maximim
        {
            get { return _Maximim; }
            set
            {
                _Maximim = value;
                _RefreshMinMax();
            }
        }

        //////////////////////////////////////////////////////////////////////
        private void _RefreshMinMax()
        {
            if (!ControlsGridRow.Edit.ControlCreated) { return; }

            var controlsGridCellDecimal = ControlsGridRow.Edit as ControlsGridCellDecimal;
            if (controlsGridCellDecimal != null)
            {
                controlsGridCellDecimal.MinimumValue = Minimum.HasValue ? (decimal)Minimum.GetValueOrDefault() : (decimal?)null;
                controlsGridCellDecimal.MaximumValue = Maximim.HasValue ? (decimal)Maximim.GetValueOrDefault() : (decimal?)null;
            }
            else
            {
                var controlsGridCellTextBox = ControlsGridRow.Edit as ControlsGridCellTextBox;
                if (controlsGridCellTextBox != null)
                {
                    controlsGridCellTextBox.MaxLength = Maximim.HasValue ? (int)Maximim.GetValueOrDefault() : (int?)null;
                    controlsGridCellTextBox.MinLength = Minimum.HasValue ? (int)Minimum.GetValueOrDefault() : (int?)null;
                }
            }
        }

        //////////////////////////////////////////////////////////////////////
        public int? NumberOfDecimalPlaces
        {
            get { return _NumberOfDecimalPlaces; }
            set
            {
                _NumberOfDecimalPlaces = value;
                _RefreshNumberOfDecimalPlaces();
            }
        }

        //////////////////////////////////////////////////////////////////////
        private void _RefreshNumberOfDecimalPlaces()
        {
            if (!ControlsGridRow.Edit.ControlCreated) { return; }

            var controlsGridCellDecimal = ControlsGridRow.Edit as ControlsGridCellDecimal;
            if (controlsGridCellDecimal != null)
            {
                controlsGridCellDecimal.NumberOfDecimalPlaces = NumberOfDecimalPlaces.HasValue ? NumberOfDecimalPlaces.Value : 0;
            }
        }

        //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Whether the value object is to be processed via the data
        /// model binder
        /// </summary>
        //////////////////////////////////////////////////////////////////////
        public bool DontProcessValue
        {
            get; set;
        }

        //////////////////////////////////////////////////////////////////////
        public override string ToString()
        {
            if (ControlsGridRow == null)
            {
                return base.ToString();
            }
            return ControlsGridRow.ToString();
        }

        #endregion //Properties
    }
}
