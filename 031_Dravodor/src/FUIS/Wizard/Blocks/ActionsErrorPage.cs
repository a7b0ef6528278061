using System;
using System.Windows.Forms;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS.Properties;

namespace Dravodor.FUIS.Wizard.Blocks
{
    /// <summary>
    /// Shown when the actions failed or were cancelled: the exception, and a link that starts the
    /// wizard again from its first page while RestartAllowed is set.
    /// </summary>
    public class ActionsErrorPage : Page
    {
        private readonly ExceptionControl _ExceptionControl;
        private readonly LinkLabel _RestartLinkLabel;
        private readonly ActionsPage.State _State;
        private bool _RestartAllowed = true;

        public ActionsErrorPage(ActionsPage.State state, Exception exception)
        {
            _State = state;

            _ExceptionControl = new ExceptionControl();
            _ExceptionControl.Dock = DockStyle.Fill;
            _ExceptionControl.Exception = exception;

            _RestartLinkLabel = new LinkLabel();
            _RestartLinkLabel.Text = LocalizableResources.ActionsErrorPageRestart;
            _RestartLinkLabel.Dock = DockStyle.Bottom;
            _RestartLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(_RestartLinkLabel_LinkClicked);

            Controls.Add(_RestartLinkLabel);
            Controls.Add(_ExceptionControl);
            _ExceptionControl.BringToFront();

            PageTitle = LocalizableResources.ActionsErrorPageTitle;
            PageDescription = LocalizableResources.ActionsErrorPageDescription;
            Finished = true;
        }

        /// <summary>
        /// What went wrong: the actions failed or the user cancelled them.
        /// </summary>
        public ActionsPage.State State
        {
            get { return _State; }
        }

        public Exception Exception
        {
            get { return _ExceptionControl.Exception; }
        }

        /// <summary>
        /// Whether the page offers to start the wizard again.
        /// </summary>
        public bool RestartAllowed
        {
            get { return _RestartAllowed; }
            set
            {
                _RestartAllowed = value;
                _RestartLinkLabel.Visible = value;
            }
        }

        private void _RestartLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Page[] previousPages = PreviousPages;
            if (Master != null && previousPages.Length > 0)
                Master.Restart(previousPages[0]);
        }
    }
}
