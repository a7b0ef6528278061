/*
 * Keeps a combo box's selection off TitleItem header rows by passing each SelectedIndexChanged
 * event to TitleItem.ComboBox_SelectedIndexChanged. The state field carries the previously
 * selected index from one event to the next, which lets that handler tell whether the user moved
 * down or up. The handler updates state in place through its ref parameter.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox
{
    internal partial class AgileComboBoxTitleItemTracker : Component
    {
        public AgileComboBoxTitleItemTracker()
        {
            InitializeComponent();
        }

        public AgileComboBoxTitleItemTracker(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        private ComboBox _AttachedComboBox;

        [DefaultValue(null)]
        public ComboBox AttachedComboBox
        {
            get
            {
                return _AttachedComboBox;
            }

            set
            {
                if (ReferenceEquals(value, _AttachedComboBox))
                {
                    return;
                }

                if (_AttachedComboBox != null)
                {
                    _AttachedComboBox.SelectedIndexChanged -= ComboBox_SelectedIndexChanged;
                }

                _AttachedComboBox = value;

                if (_AttachedComboBox != null)
                {
                    _AttachedComboBox.SelectedIndexChanged += ComboBox_SelectedIndexChanged;
                }
            }
        }

        /// <summary>
        /// The previously selected index, read and written by TitleItem's handler. It is 0 until
        /// the first selection.
        /// </summary>
        private int state;

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            TitleItem.ComboBox_SelectedIndexChanged(sender, e, ref state);
        }
    }
}
