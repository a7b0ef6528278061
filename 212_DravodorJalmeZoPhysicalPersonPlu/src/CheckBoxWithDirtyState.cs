using System.Windows.Forms;

namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
    /// <summary>
    /// CheckBox witk changing Text change property
    /// </summary>
    internal class CheckBoxWithDirtyState : CheckBox
    {
        /// <summary>
        /// Defaults to false, so an unchecked box is clean before any InitializeValue is assigned.
        /// </summary>
        private bool _initValue;

        public bool InitializeValue
        {
            get
            {
                return _initValue;
            }
            set
            {
                _initValue = value;

                Checked = _initValue;
            }
        }

        /// <summary>
        /// changets values in textBox TEXT was putted dirty=true = value incorrect(if values is equals text is not dirty)
        /// </summary>
        public bool Dirty
        {
            get
            {
                // Unlike the text controls, there is no uninitialised state here: any difference
                // from the stored value counts as dirty.
                if (_initValue != Checked)
                    return true;
                else
                {                    
                    return false;
                }
            }
        }
    }
}
