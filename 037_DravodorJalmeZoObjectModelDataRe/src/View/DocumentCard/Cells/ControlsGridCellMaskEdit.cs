/*
 * Base grid cell that edits its value in a DevAge masked text box and leaves value handling to
 * subclasses through virtual hooks. CreateControl builds the box once, lets the subclass configure
 * it, wires TextChanged, makes the box the cell's control and then asks the subclass to push its
 * current value. Each text change is trimmed, read as a value, reported through
 * ComponentValueChanged and stored via _InternalValueSet. An ArgumentOutOfRangeException calls
 * _RestoreLastValue instead.
 */
using System;
using System.Windows.Forms;
using DevAge.Windows.Forms;
using Dravodor.FUIS.ControlsGrid;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Cells
{
    /// <summary>
    /// Базовый класс для ячеек грида, для ввода с использованием маски.
    /// </summary>
    public class ControlsGridCellMaskEdit : ControlsGridCellEditBase
    {
        #region Поля

        /// <summary>
        /// Null until CreateControl runs; subclasses check it before touching the box.
        /// </summary>
        protected DevAgeMaskedTextBox _DevAgeMaskedTextBox = null;

        #endregion

        #region Методы

        public override void CreateControl()
        {
            // Repeated calls keep the first box.
            if (_DevAgeMaskedTextBox != null)
            {
                return;
            }
            _InitializationComponent();
        }

        private void _InitializationComponent()
        {
            _DevAgeMaskedTextBox = new DevAgeMaskedTextBox();
            _DevAgeMaskedTextBox.SuspendLayout();
            _DevAgeMaskedTextBox.Location = this.DefaultLocation;
            _DevAgeMaskedTextBox.Anchor =
                AnchorStyles.Right |
                AnchorStyles.Left |
                AnchorStyles.Top;
            _DevAgeMaskedTextBox.ResumeLayout();

            _DevAgeMaskedTextBox.AccessibleName = AccessibleName;
            // Subclass setup runs before the TextChanged handler is attached, so changes it makes
            // are not reported as edits.
            _InitializationMaskedTextBox();

            _DevAgeMaskedTextBox.TextChanged += 
                new EventHandler(_DevAgeMaskedTextBox_TextChanged);

            this.Control = _DevAgeMaskedTextBox;
            // Runs last, so a value set before the box existed reaches it once the handler and
            // Control are in place.
            _ApplyValue();
        }

        /// <summary>
        /// Вызывается для применения значения к элементу управления.
        /// </summary>
        protected virtual void _ApplyValue()
        {}

        private void _DevAgeMaskedTextBox_TextChanged(
            object sender,
            EventArgs e)
        {
            try
            {
                string newText = _DevAgeMaskedTextBox.Text.Trim();
                // Reassigning the trimmed text raises TextChanged again, and that second pass
                // reads the value. For example, " 12 " becomes "12", and only "12" is reported.
                if (!String.Equals(newText, _DevAgeMaskedTextBox.Text))
                {
                    _DevAgeMaskedTextBox.Text = newText;
                    return;
                }
                object value = _DevAgeMaskedTextBox.Value;
                // The value is reported to the cell first and then stored by the subclass.
                ComponentValueChanged(value);
                _InternalValueSet(value);
            }
            catch (ArgumentOutOfRangeException)
            {
                // Out-of-range input is replaced by the subclass's last correct value.
                _RestoreLastValue();
            }
        }

        /// <summary>
        /// Вызывается для восстановления последнего коректного значения.
        /// </summary>
        protected virtual void _RestoreLastValue()
        {
        }

        /// <summary>
        /// Вызывается для обновления внутренних данных объекта, после изменения значения из интерфейса пользователя.
        /// </summary>
        protected virtual void _InternalValueSet(object value)
        {
        }

        /// <summary>
        /// Вызывается для инициализации элемента управления.
        /// </summary>
        protected virtual void _InitializationMaskedTextBox()
        {
        }

        #endregion

        #region Свойства

        public override bool IsEmpty
        {
            // Subclasses override this to reflect their own value.
            get { return false; }
        }

        public override bool ReadOnly
        {
            get
            {
                // Requires CreateControl to have run, since the box is null before that.
                return _DevAgeMaskedTextBox.ReadOnly;
            }
            set
            {
                _DevAgeMaskedTextBox.ReadOnly = value;
                // The change is raised only after the box has been updated.
                RaiseReadOnlyChanged();
            }
        }

        #endregion
    }
}
