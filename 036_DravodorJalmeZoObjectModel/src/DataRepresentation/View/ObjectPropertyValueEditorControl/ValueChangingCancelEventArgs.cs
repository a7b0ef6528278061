namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditorControl
{
    /// <summary>
    /// Intance of this class contains the additional value for CanceChanging event of editor control
    /// </summary>
    public class ValueChangingCancelEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>
        /// the new value after editing and not yet applyed
        /// </summary>
        private object _NewValue;

        /// <summary>
        /// Cancel defaults to false. NewValue has no setter, so a handler can veto the edit but not
        /// replace the value.
        /// </summary>
        public ValueChangingCancelEventArgs(object newValue)
            : this(false, newValue)
        {
        }

        public ValueChangingCancelEventArgs(bool cancel, object newValue)
            : base(cancel)
        {
            _NewValue = newValue;
        }

        /// <summary>
        /// access to new value after editing and but not applyed
        /// </summary>
        public object NewValue
        {
            get
            {
                return _NewValue;
            }
        }
    }
}
