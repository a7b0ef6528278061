using DevAge.ComponentModel.Converter;
using System.Globalization;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Cells
{
    /// <summary>
    /// Класс ячейки грида для представления денежных сумм.
    /// </summary>
    public class ControlsGridCellCurrency : ControlsGridCellDecimal
    {
        #region Конструкторы

        /// <summary>
        /// Limits are narrowed after the base constructor has set decimal.MinValue/MaxValue, so
        /// these values win. They are the integer part of the OLE Automation Currency range,
        /// 922337203685477.5807 truncated to whole units.
        /// </summary>
        public ControlsGridCellCurrency()
        {
            _ValidatorTypeConverter.MaximumValue =
                922337203685477m;
            _ValidatorTypeConverter.MinimumValue =
                -922337203685477m;
        }

        #endregion

        #region Переопределяемые методы

        /// <summary>
        /// Called from the base constructor before this constructor body runs, so it must not rely
        /// on fields this class sets. The member type is always decimal here, whatever _Type holds.
        /// </summary>
        protected override void _CreateValidatorTypeConverter()
        {
            _ValidatorTypeConverter =
                new DevAge.ComponentModel.Validator.ValidatorTypeConverter(
                    typeof(decimal),
                    new CurrencyTypeConverter(typeof(decimal)));
            // A new CultureInfo built from the name is writable, so changing its currency symbol
            // or decimal digits does not touch the thread's shared culture.
            _ValidatorTypeConverter.CultureInfo =
                new CultureInfo(CultureInfo.CurrentCulture.Name);
            _ValidatorTypeConverter.AllowNull = true;
            _ValidatorTypeConverter.NullString = "";
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает или задает символ валюты, отображаемый в ячейке.
        /// </summary>
        public string CurrencySymbol
        {
            get { return _ValidatorTypeConverter.CultureInfo.NumberFormat.CurrencySymbol; }
            set
            {
                _ValidatorTypeConverter.CultureInfo.NumberFormat.CurrencySymbol = value;
                // Writing the value back makes the box reformat with the new symbol. This is
                // skipped when the control has not been created yet.
                if (_DevAgeMaskedTextBox != null)
                    _DevAgeMaskedTextBox.Value = CellValue;
            }
        }

        #endregion


    }
}
