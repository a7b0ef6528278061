using System.Windows.Forms;

namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
    /// <summary>
    /// TextBox that keeps its initial value to detect changes
    /// </summary>
    internal class TextBoxWithDirtyState : TextBox
    {
        /// <summary>
        /// Null means not initialised; even empty text is then not dirty.
        /// </summary>
        private string _initValue;

        public string InitializeValue
        {
            get
            {
                return _initValue;
            }
            set
            {
                _initValue = value;

                Text = _initValue;
            }
        }

        /// <summary>
        /// dirty = true if text differs from the initial value
        /// </summary>
        public bool Dirty
        {
            get
            {
                // The comparison is ordinal and case-sensitive.
                if (_initValue != null && _initValue != Text)
                    return true;
                else
                {
                    return false;
                }
            }
        }
    }
}
