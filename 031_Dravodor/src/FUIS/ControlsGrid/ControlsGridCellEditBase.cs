using System;
using System.Windows.Forms;
using Dravodor.FUIS.ControlsGrid;
using System.Drawing;
using Dravodor.FUIS.ControlsGrid.Interface;

namespace Dravodor.FUIS.ControlsGrid
{
    /// <summary>
    /// Base class for grid editors.
    /// </summary>
    public abstract class ControlsGridCellEditBase : IControlsGridCellEdit
    {
        #region Required Overrideable

        /// <summary>
        /// Return or set the common value for cell.
        /// </summary>
        protected object CellValue;

        /// <summary>
        /// Сalled when the value of the component (wlen) is changed and not use when set value manually.
        /// It indicates that method call must be ignored.  
        /// </summary>
        protected bool ValueManualChaning;

        /// <summary>
        /// Indicate when object don't initialization.
        /// </summary>
        public abstract bool IsEmpty { get;}

        /// <summary>
        /// Get or set the edit mode.
        /// </summary>
        public abstract bool ReadOnly { get; set; }

        /// <summary>
        /// Create edit object control. Called when control need to show.
        /// </summary> 
        public abstract void CreateControl();

        #endregion

        #region Virtual Overrideable

        /// <summary>
        /// Return or set the common value for cell. 
        /// </summary> 
        /// <remarks>See <see cref="CellValue"/></remarks>
        protected virtual object ValueFromComponentInCell { get { return CellValue; } set { CellValue = value; } }

        /// <summary>
        /// Call :<see cref="BeforeValueChanging"/> event.
        /// </summary>
        /// <param name="value">Value being set.</param>
        protected void RaiseBeforeValueChanging(object value)
        {
            // With no subscriber, a change is never cancelled.
            if (this.BeforeValueChanging != null)
            {
                CancelEventValueArgs args = new CancelEventValueArgs();
                args.Value = value;

                this.BeforeValueChanging(this, args);

                // Cancellation is signalled by an exception, so setters can unwind. Every caller
                // must catch SetValueCanceledException.
                if (args.Cancel)
                    throw new SetValueCanceledException();
            }
        }

        /// <summary>
        /// Call :<see cref="AfterValueChanged"/> event.
        /// </summary>
        protected void RaiseAfterValueChanged()
        {
            if (this.AfterValueChanged != null)
                this.AfterValueChanged(this, new EventArgs());
        }

        /// <summary>
        /// Call when value changed in external Control.
        /// Method used searially <see cref="RaiseAfterValueChanged"/> and <see cref="RaiseAfterValueChanged"/> events.
        /// When method called and RaiseBeforeValueChanging throw <see cref="SetValueCanceledException"/> generate,
        /// methot return back value in <see cref="ValueFromComponentInCell"/> and control value.
        /// Called from External Control event.
        /// </summary> 
        /// <param name="value">Value being set.</param>  
        protected void ComponentValueChanged(object value)
        {
            // Guards against recursion. Restoring the old value below changes the component, which
            // raises its change event again.
            if (ValueManualChaning) return;
            try
            {
                RaiseBeforeValueChanging(value);
                // Reads the value back through ValueFromComponentInCell so a subclass's conversion
                // is what gets stored, such as the time-only picker value.
                CellValue = this.ValueFromComponentInCell;
            }
            catch (SetValueCanceledException)
            {
                // On cancel, CellValue is pushed back into the component. The flag makes the
                // resulting change event return at once.
                ValueManualChaning = true;
                this.ValueFromComponentInCell = CellValue;
                ValueManualChaning = false;
            }
            // Raised even when the change was cancelled and rolled back.
            RaiseAfterValueChanged();
        }

        /// <summary>
        /// Return or set the common value for cell. 
        /// Editor raised <see cref="BeforeValueChanging"/> and <see cref="AfterValueChanged"/> for focus is editor.
        /// Set value via Value, not via ValueFromComponentInCell. 
        /// </summary>
        /// <remarks>See <see cref="CellValue"/></remarks>
        public object Value
        {
            get
            {
                return this.CellValue;
            }
            set
            {
                try
                {
                    // On cancel, CellValue stays as it was and no after event is raised.
                    RaiseBeforeValueChanging(value);
                    this.ValueFromComponentInCell = value;
                }
                catch (SetValueCanceledException)
                {
                    return;
                }
                // Taken from the component rather than from value, so the stored form matches what
                // the component reports.
                this.CellValue = this.ValueFromComponentInCell;
                RaiseAfterValueChanged();
            }
        }

        /// <summary>
        /// Call :<see cref="ReadOnlyChanged"/> event. Set after change state ReadOnly.
        /// </summary>
        protected void RaiseReadOnlyChanged()
        {
            if (this.ReadOnlyChanged != null)
                this.ReadOnlyChanged(this, new EventArgs());
        }

        #region Virtual Event

        /// <summary>
        /// The event to be raised before value changed.
        /// Native component events cannot be used, since the class CheckBox does not raise an event before changing.
        /// For example, TextBox.Text.Changing, CheckBox.CheckedChanging and other native component changed events 
        /// can be raised before the actual change of value. (User went to write text in the TextBox or checked the CheckBox).
        /// ControlsGridVirtualRow.OnBeforeCellValueChanging raised after this and user don't able change Cell value from code.
        /// For used BeforeValueChanging need raised native event, call ValueFromComponentInCell method and raised the BeforeValueChanging event.
        /// If it happens SetValueCanceledException, value will be  dropped.
        /// </summary>
        public event CancelEventValueHandler BeforeValueChanging;

        /// <summary>
        /// The event to be raised after value changed.
        /// Usually used after call ComponentValueChanged method.
        /// </summary>
        /// <remarks>See <see cref="ComponentValueChanged(object)"/></remarks>
        public event EventHandler AfterValueChanged;

        /// <summary>
        /// The event to be raised after ReadOnly changed.
        /// </summary>
        /// <remarks>See <see cref="ReadOnly"/></remarks>
        public event EventHandler ReadOnlyChanged;

        #endregion

        /// <summary>
        /// Грешка, която съдържа информация за местоположението на грешката.<br/>
        /// Това е връща стойността на отместването от позицията определена за Control.<br/>
        /// Автоматично местоположение (-24), а ако се изисква, може да се промени.<br/>
        /// </summary>
        public virtual int ErrorProviderPosition { get { return -24; } }

        /// <summary>
        /// Създаден е Control?<br/>
        /// Ако е Control != null.
        /// </summary>
        public virtual bool ControlCreated { get { return Control != null; } }

        /// <summary>
        /// Единична таблица. Компонент вътре в клетка.
        /// </summary>
        public virtual Control Control { get; protected set; }

        /// <summary>
        /// Потребителски данни, свързани с клетката.
        /// </summary>
        public virtual object Tag
        {
            get
            { return _Tag; }
            set 
            { 
                _Tag = value;
            }
        }

        private object _Tag;

        /// <summary>
        /// Предварително зададена стойност, за това, че отстъпът (при предефиниране Control) ще бъде еднакъв. <br/>
        /// Базовата стойност е (3, 4).<br/>
        /// </summary>
        public virtual Point DefaultLocation 
        {   
            get 
            { 
                // A new point each call, so callers cannot alter a shared default.
                return new Point(3, 4);
            }
        }

        /// <summary>
        /// Предприема интерфейс за избора на елемент. <br/> 
        /// Базовата реализация, не прави нищо!
        /// </summary>
        public virtual void ChoiceObject()
        { 
        }

        #endregion

        /// <summary>
        /// Базова реализация
        /// </summary>
        protected ControlsGridCellEditBase()
        {
        }
        /// <summary>
        /// This will define the name for a AccessibleName
        /// </summary>
        public string AccessibleName { get; set; }
    }
}
