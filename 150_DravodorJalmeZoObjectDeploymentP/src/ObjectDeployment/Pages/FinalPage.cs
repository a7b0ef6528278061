/*
 * Last wizard page. On show it clears the restart check box and enables the save-log button only
 * if the Deployer has a log. Leaving the page with the box checked restarts the wizard instead of
 * finishing, and the button writes the log to a file the user picks.
 */
using System;

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment.Pages
{
    /// <summary>
    /// Final page of the child wizard
    /// </summary>
    partial class FinalPage : Dravodor.FUIS.Wizard.Page
    {
        #region Fields

        /// <summary>
        /// Wizard instance
        /// </summary>
        private Wizard _Wizard;

        /// <summary>
        /// Dialog for saving the log
        /// </summary>
        private System.Windows.Forms.SaveFileDialog _SaveFileDialog;

        #endregion

        #region Ctors

        /// <summary>
        /// Constructor
        /// </summary>
        public FinalPage()
        {
            InitializeComponent();
        }

        #endregion

        #region Events Handlers
         
        private void FinalPage_ShowPage(object sender, ShowEventArgs e)
        {
            _AgainCheckBox.Checked = false;
            // Cached for _SaveLogButton_Click, which can only run after this page has been shown.
            _Wizard = (Wizard)Master;
            _SaveLogButton.Enabled = _Wizard.Deployer.Log != null; 
        }

        private void FinalPage_ValidatePage(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_AgainCheckBox.Checked)
            {
                // Cancelling keeps the wizard from finishing; Restart then jumps to the page the
                // Wizard names.
                e.Cancel = true;
                Master.Restart((Master as Wizard).FirstPageAfterRestart);
            }
        }

        private void _SaveLogButton_Click(object sender, EventArgs e)
        {
            if (null == _SaveFileDialog)
            {
                _SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
                _SaveFileDialog.Title = Resource.LogFileName;
            }

            if (System.Windows.Forms.DialogResult.OK != _SaveFileDialog.ShowDialog())
            {
                return;
            }

            // Rewinds the log so that its full Length is read from the start.
            _Wizard.Deployer.Log.Position = 0;
            using (System.IO.FileStream stream = System.IO.File.Create(_SaveFileDialog.FileName))
            {
                byte[] data = _Wizard.Deployer.Log.ReadData((int)_Wizard.Deployer.Log.Length);
                stream.Write(data, 0, data.Length);
                stream.SetLength(stream.Position);
            }
        }

        #endregion
    }
}
