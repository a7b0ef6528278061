using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.FUIS.Properties;

namespace Dravodor.FUIS.Wizard.Blocks
{
    /// <summary>
    /// Lists, before the actions page, what the wizard is about to do: the confirmation lines of
    /// this page and of every earlier page that implements IActionsConfirmationPageSupplier.
    /// </summary>
    public class ActionsConfirmationPage : Page
    {
        private readonly TextBox _TextBox;

        public ActionsConfirmationPage()
        {
            _TextBox = new TextBox();
            _TextBox.Multiline = true;
            _TextBox.ReadOnly = true;
            _TextBox.ScrollBars = ScrollBars.Vertical;
            _TextBox.Dock = DockStyle.Fill;
            _TextBox.TabStop = false;
            Controls.Add(_TextBox);
            _TextBox.BringToFront();
            PageTitle = LocalizableResources.ActionsConfirmationPageTitle;
            PageDescription = LocalizableResources.ActionsConfirmationPageDescription;
        }

        /// <summary>
        /// The lines are collected anew on every show, so they follow the choices made on the
        /// earlier pages.
        /// </summary>
        protected override void OnShowPage(ShowEventArgs e)
        {
            List<string> lines = new List<string>();
            foreach (Page page in PreviousAndCurrentPages)
            {
                IActionsConfirmationPageSupplier supplier = page as IActionsConfirmationPageSupplier;
                if (supplier == null)
                    continue;
                string[] descriptions = supplier.ActionConfirmationDescriptions;
                if (descriptions != null)
                    lines.AddRange(descriptions);
            }
            _TextBox.Lines = lines.ToArray();
            base.OnShowPage(e);
        }
    }
}
