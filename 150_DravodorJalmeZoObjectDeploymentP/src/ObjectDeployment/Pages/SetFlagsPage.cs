/*
 * Copies the page's reference and depth options into the wizard on validation. The depth spinner
 * is enabled only while its checkbox is ticked.
 */
using Dravodor.FUIS.Wizard;
using System;


namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment.Pages
{
    partial class SetFlagsPage : Page
    {
        #region Constructors

        public SetFlagsPage()
        {
            InitializeComponent();
        }

        #endregion

        #region Private Methods

        private void SetFlagsPage_ValidatedPage(object sender, EventArgs e)
        {
            (Master as Wizard).ImplicitChildren = _CheckBoxNoRefs.Checked;
            (Master as Wizard).DeepLevelEnabled = _DeepLevelCheckBox.Checked;

            // The depth is written only when enabled, so unticking leaves the wizard's previous
            // DeepLevel untouched; the designer limits the spinner to 1 through 10000.
            if (_DeepLevelCheckBox.Checked)
                (Master as Wizard).DeepLevel = (int)_DeepLevelRangeControl.Value;
        }

        private void _DeepLevelCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _DeepLevelRangeControl.Enabled = _DeepLevelCheckBox.Checked;
        }
        #endregion
    }
}
