using System;
using System.Windows.Forms;
using Dravodor.TemplateLibrary;
using System.Resources;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder
{
    /// <summary>
    /// Input for an unique folder name for sharing.
    /// </summary>
    public partial class UniqueFolderNameForSharingForm : Form
    {
        /// <summary>
        /// Folder name the form was opened with.
        /// </summary>
        private string _InitialUniqueFolderName = string.Empty;

        /// <summary>
        /// Inits a new instance of <see cref="UniqueFolderNameForSharingForm"/>.
        /// </summary>
        /// <param name="uniqueFolderName">Initial unique folder name.</param>
        public UniqueFolderNameForSharingForm(string uniqueFolderName)
        {
            InitializeComponent();
            // A null or empty starting name disables OK until the user types something.
            if (string.IsNullOrEmpty(uniqueFolderName))
            {
                _ButtonOK.Enabled = false;
            }

            // Assignment runs right to left. The text box is set first, while
            // _InitialUniqueFolderName is still empty, and any TextChanged this raises sees no
            // initial name. A null argument leaves the field null, which IsNullOrEmpty allows for.
            _InitialUniqueFolderName = UniqueFolderName = uniqueFolderName;
        }

        /// <summary>
        /// Gets or sets the unique folder name.
        /// </summary>
        public string UniqueFolderName
        {
            get
            {
                return _UniqueFolderNameTextBox.Text;
            }
            set
            {
                _UniqueFolderNameTextBox.Text = value;
            }
        }

        private void _UniqueFolderNameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Every edit enables OK again. It is disabled only when the dialog opened without a
            // name and the box is now empty. If it opened with a name, clearing the box still
            // leaves OK enabled.
            _ButtonOK.Enabled = true;
            if (string.IsNullOrEmpty(_InitialUniqueFolderName) && string.IsNullOrEmpty(UniqueFolderName))
            {
                _ButtonOK.Enabled = false;
            }
        }
    }
}
