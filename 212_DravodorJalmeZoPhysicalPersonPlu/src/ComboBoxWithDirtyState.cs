using System.Windows.Forms;

namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
    /// <summary>
    /// combobox that keeps its initial value to detect changes
    /// </summary>
    internal class ComboBoxWithDirtyState : ComboBox
    {
        /// <summary>
        /// Null until InitializeValue is assigned; while null the control never reports dirty.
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

                Items.Clear();
                if (!string.IsNullOrEmpty(_initValue))
                {
                    Items.Add(_initValue);
                    SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// changets values in textBox TEXT was putted dirty=true = value incorrect(if values is equals text is not dirty)
        /// </summary>
        public bool Dirty
        {
            get
            {
                // Compares against the text, so a value typed but not selected in the list is
                // reported as dirty too.
                if ((_initValue != null) && (_initValue != Text))
                    return true;
                else
                {                    
                    return false;
                }
            }
        }
    }
}
