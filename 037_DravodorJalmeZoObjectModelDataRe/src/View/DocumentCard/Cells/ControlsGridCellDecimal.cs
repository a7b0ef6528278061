/*
 * A grid cell that edits a number in a masked text box. It keeps the value as a nullable decimal
 * and hands it out converted to the cell's chosen type: short, int, long, float or decimal. A
 * ValidatorTypeConverter built in the constructor holds the type, the bounds and a writable copy
 * of the current culture, and is attached to the box when the base class creates the control. A
 * value set before the box exists waits in _Value until _ApplyValue pushes it, and user edits come
 * back through _InternalValueSet. When the box's value cannot be read, the cached _Value is used
 * or written back.
 */
using System;
using DevAge.Windows.Forms;
using Dravodor.FUIS.ControlsGrid;
using DevAge.ComponentModel.Validator;
using System.Windows.Forms;
using SourceGrid;
using System.Globalization;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Cells
{
    /// <summary>
    /// Класс ячейки грида для представления дробных чисел.
    /// </summary>
    public class ControlsGridCellDecimal : ControlsGridCellMaskEdit
    {
        #region Поля

        /// <summary>
        /// Target type for values read out of the cell. It must be set before
        /// _CreateValidatorTypeConverter runs, because the base version builds the converter from
        /// it.
        /// </summary>
        private Type _Type;

        /// <summary>
        /// Shared with derived cells, which may build their own converter in an override of
        /// _CreateValidatorTypeConverter.
        /// </summary>
        protected ValidatorTypeConverter _ValidatorTypeConverter = null;

        /// <summary>
        /// Last correct value, held as decimal whatever _Type is. It is the only store while no box
        /// exists, and the fallback when reading the box throws.
        /// </summary>
        private decimal? _Value = null;

        #endregion

        #region Конструкторы

        public ControlsGridCellDecimal()
        {
            _Type = typeof(decimal);
            // The virtual call runs any override before a derived constructor's body, so a derived
            // class can set its own bounds after this default range.
            _CreateValidatorTypeConverter();
            _ValidatorTypeConverter.MaximumValue =
                decimal.MaxValue;
            _ValidatorTypeConverter.MinimumValue =
                decimal.MinValue;
        }

        #endregion

        #region Методы

        /// <summary>
        /// A new CultureInfo built from the current culture's name is writable, so this cell can
        /// change its NumberFormat without touching the thread's culture. Null values are allowed
        /// and shown as an empty string.
        /// </summary>
        protected virtual void _CreateValidatorTypeConverter()
        {
            _ValidatorTypeConverter =
                new ValidatorTypeConverter(_Type);
            _ValidatorTypeConverter.CultureInfo =
                new CultureInfo(CultureInfo.CurrentCulture.Name);
            _ValidatorTypeConverter.AllowNull = true;
            _ValidatorTypeConverter.NullString = "";
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает или задает количество десятичных знаков в ячейке.
        /// </summary>
        public int NumberOfDecimalPlaces
        {
            get
            {
                // Reads and writes the digit count on this cell's own culture copy, so cells do
                // not share the setting.
                return _ValidatorTypeConverter.CultureInfo.NumberFormat.NumberDecimalDigits;
            }
            set
            {
                _ValidatorTypeConverter.CultureInfo.NumberFormat.NumberDecimalDigits = value;
            }
        }

        #endregion

        #region Конструкторы

        /// <summary>
        /// Создает новый класс с границами значения <paramref name="maxValue"/> - <paramref name="minValue"/>
        /// в формате <paramref name="type"/>
        /// </summary>
        public ControlsGridCellDecimal(Type type, object maxValue, object minValue)
        {
            // The bounds are objects passed to the validator unchanged. As in the other
            // constructor, _Type is set before the converter is built.
            _Type = type;
            _CreateValidatorTypeConverter();
            _ValidatorTypeConverter.MaximumValue =
                maxValue;
                
            _ValidatorTypeConverter.MinimumValue =
                minValue;
        }

        #endregion

        #region Переопределяемые методы

        /// <summary>
        /// Вызывается для инициализации элемента управления.
        /// </summary>
        protected override void _InitializationMaskedTextBox()
        {
            // Runs from the base class while the box is being created, before its TextChanged
            // handler is attached.
            _DevAgeMaskedTextBox.Validator = _ValidatorTypeConverter;
            _DevAgeMaskedTextBox.FormatValue = true;
        }

        protected override object ValueFromComponentInCell
        {
            get
            {
                // With no box the cached value is returned. Otherwise the box's value is read,
                // falling back to the cached value on ArgumentOutOfRangeException, and either
                // result is converted to _Type.
                object rtnValue;
                if (_DevAgeMaskedTextBox == null)
                {
                    rtnValue = _Value;
                }
                else
                {
                    try
                    {
                        rtnValue = _DevAgeMaskedTextBox.Value;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        rtnValue = _Value;
                    }
                }
                return _ConvertValue(rtnValue);
            }
            set
            {
                // Any non-null input is stored as decimal, and Convert.ToDecimal throws if it
                // cannot convert. _ApplyValue then pushes the value to the box if one exists.
                if (value == null)
                {
                    _Value = null;
                }
                else
                {
                    _Value = Convert.ToDecimal(value);
                }
                _ApplyValue();
            }
        }

        /// <summary>
        /// Преобразует значение <paramref name="value"/> к типу ячейки.
        /// </summary>
        private object _ConvertValue(object value)
        {
            if (value == null)
            {
                return null;
            }
            // Convert rounds to the nearest whole number with halves going to even, and throws
            // OverflowException past the type's range. With _Type int, 2.5m gives 2 and 3.5m gives
            // 4. Any type other than these four falls through to decimal.
            if (_Type == typeof(short))
            {
                return Convert.ToInt16(value);
            }
            if (_Type == typeof(int))
            {
                return Convert.ToInt32(value);
            }
            if (_Type == typeof(long))
            {
                return Convert.ToInt64(value);
            }
            if (_Type == typeof(float))
            {
                return Convert.ToSingle(value);
            }
            return Convert.ToDecimal(value);
        }

        /// <summary>
        /// Вызывается для применения значения к элементу управления.
        /// </summary>
        protected override void _ApplyValue()
        {
            // With no box the value stays in _Value; the base class calls this again after it
            // creates the box.
            if (_DevAgeMaskedTextBox == null)
            {
                return;
            }
            // An empty box and a null value already agree, so no change events are raised.
            if (String.IsNullOrEmpty(_DevAgeMaskedTextBox.Text) &&
                _Value == null)
            {
                return;
            }
            // Both sides are converted to _Type before comparing, so an int cell showing 5 against
            // a cached 5.0m counts as equal and raises nothing.
            if (_DevAgeMaskedTextBox.Value != null &&
                Equals(_ConvertValue(_DevAgeMaskedTextBox.Value),
                _ConvertValue(_Value)))
            {
                return;
            }

            // Before-change handlers see the new value first. If setting the box throws
            // SetValueCanceledException, the method returns without raising the after-change
            // event.
            RaiseBeforeValueChanging(_Value);
            try
            {
                if (_Value != null)
                {
                    _DevAgeMaskedTextBox.Value = _ConvertValue(_Value);
                }
                else
                {
                    // A null value clears the text instead of setting Value.
                    _DevAgeMaskedTextBox.Text = String.Empty;
                }
            }
            catch (SetValueCanceledException)
            {
                return;
            }
            RaiseAfterValueChanged();
        }

        /// <summary>
        /// Вызывается для обновления внутренних данных объекта, после изменения значения из интерфейса пользователя.
        /// </summary>
        protected override void _InternalValueSet(object value)
        {
            // A null value from the box stays null; any other value is held as decimal.
            _Value = value == null ? (decimal?)null : Convert.ToDecimal(value);
        }

        /// <summary>
        /// Вызывается для восстановления последнего коректного значения.
        /// </summary>
        protected override void _RestoreLastValue()
        {
            // Called by the base TextChanged handler when reading the box throws
            // ArgumentOutOfRangeException. It writes back the cached value, or null if there is
            // none.
            _DevAgeMaskedTextBox.Value = _ConvertValue(_Value);
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Максимальное значение ячейки
        /// </summary>
        public decimal? MaximumValue
        {
            get;
            set;
        }

        /// <summary>
        /// Минимальное значение ячейки
        /// </summary>
        public decimal? MinimumValue
        {
            get;
            set;
        }

        #endregion



        /// <summary>
        /// Unlike the base, which always reports non-empty, this is true until the box exists and
        /// then follows the box's text.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                if (_DevAgeMaskedTextBox == null)
                {
                    return true;
                }
                return String.IsNullOrEmpty(_DevAgeMaskedTextBox.Text);
            }
        }

    }
}
