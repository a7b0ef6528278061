/*
 * Shows the stored context-menu setting in a checkbox each time the page appears, and writes the
 * checkbox back to the setting on validation.
 */
using Dravodor.FUIS.Wizard;


namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment.Pages
{
    partial class WelcomePage : Page
    {
        #region Constructors

        public WelcomePage()
        {
            InitializeComponent();
        }

        #endregion

        #region Overridden Methods

        protected override void OnPageShown(ShowEventArgs e)
        {
            base.OnPageShown(e);
            // The checkbox is reloaded on every show, so a change made without validating is
            // replaced by the stored value.
            _CheckBoxEnableContextMenu.Checked = MasterSettings.Default.AddDeploymentOptionToContextMenu;
        }

        protected override void OnValidatedPage(System.EventArgs e)
        {
            base.OnValidatedPage(e);
            // Only the in-memory setting changes here; this page does not call Save.
            MasterSettings.Default.AddDeploymentOptionToContextMenu = _CheckBoxEnableContextMenu.Checked;
        }
        #endregion
    }


}
