/*
 * Dialog that takes a file name and a receipt name for the held object and, on Delete, passes both
 * with the object's id to DeletingReceipt on the EDI module's IDocumentManager.
 */
using System;
using System.Windows.Forms;

using Dravodor.JalmeZo.ExternalModules.EDI;

using Doc = Dravodor.JalmeZo.ObjectModel;
using FUIS = Dravodor.FUIS;

namespace Dravodor.JalmeZo.EDI.Plugin
{
    public partial class DeletingReceiptForm : Form
    {
        Doc::Data.IObjectHolder _Holder;

        /// <summary>
        /// Delete starts disabled and stays so until a non-blank file name is entered.
        /// </summary>
        public DeletingReceiptForm(Doc::Data.IObjectHolder holder)
        {
            InitializeComponent();
            _Holder = holder;
            _DeleteButton.Enabled = false;
        }

        void _DeleteButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor covers both fetching the manager and the call; the manager is
                // fetched on each click and disposed afterwards.
                using (new FUIS::SystemWaitCursor())
                {
                    using (var documentManager = (IDocumentManager)_Holder.Session.ExternalModuleManager.GetExternalModuleInterface("EDI", typeof(IDocumentManager).ToString()))
                    {
                        documentManager.DeletingReceipt(_Holder.Id, _FileNameTextBox.Text, _ReceiptNameTextBox.Text);
                        // The success message appears only after DeletingReceipt returns; the
                        // Delete button sets no DialogResult, so the dialog stays open afterwards.
                        MessageBox.Show(this, Resource.DeletingEdiDocDone, Resource.ActionDeletingReceiptText, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed cast of the module interface, is shown in the
                // error form and the dialog remains open.
                FUIS::ErrorUI.ExceptionForm.ShowException(ex, Resource.ActionDeletingReceiptText);
            }
        }

        void _ReceiptNameTextBox_TextChanged(object sender, EventArgs e)
        {
            _UpdateControls();
        }

        void _FileNameTextBox_TextChanged(object sender, EventArgs e)
        {
            _UpdateControls();
        }

        /// <summary>
        /// Only the file name governs the button; the receipt name may be left blank, and a file
        /// name of "  " keeps Delete disabled.
        /// </summary>
        void _UpdateControls()
        {
            _DeleteButton.Enabled = false;
            if (!string.IsNullOrWhiteSpace(_FileNameTextBox.Text))
                _DeleteButton.Enabled = true;
        }
    }
}
