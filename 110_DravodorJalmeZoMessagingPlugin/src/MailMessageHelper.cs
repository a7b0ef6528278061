namespace Dravodor.JalmeZo.Messaging.Plugin
{
    using System.ComponentModel;
    using System.Configuration;
    using System.Diagnostics.CodeAnalysis;


    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail;
    using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

    /// <summary>
    /// JalmeZo messaging Mail Message Helper
    /// </summary>
    public class MailMessageHelper : BaseMailMessageHelper
    {
        /// <summary>
        /// Creates the form for new message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        public static IWindowForm CreateFormForNewMessage(IObjectHolder message)
        {
            // Email windows can only be opened when the current context form is a browser form.
            // Any other host gets a JalmeZoMessagingException, so callers outside the workstation
            // client must be ready for it.
            IBrowserForm renderer = message.Session.ViewSite.ContextForm as IBrowserForm;

            if (renderer == null)
            {
                throw new JalmeZoMessagingException(Resources.WorkWithEmailOnlyFromClient);
            }

            IWindowForm win = renderer.FormManager.CreateNewForm((IForm)null, false, message);

            // The saver is not stored anywhere. Its event subscription on the form is the only
            // thing that keeps it reachable until the form shuts down.
            new FormSettingsSaver(win);

            return win;
        }

        /// <summary>
        /// Form Settings Saver class
        /// </summary>
        private class FormSettingsSaver
        {
            /// <summary>
            /// Subscribes in the constructor, so one saver handles exactly one form.
            /// </summary>
            public FormSettingsSaver(IForm frmNewMsgForm)
            {
                frmNewMsgForm.OnBeforeShutdown += new CancelEventHandler(OnBeforeShutdown);
            }

            /// <summary>
            /// Detaches itself before saving, so the handler runs only once per form and nothing
            /// keeps the saver alive afterwards.
            /// </summary>
            public void OnBeforeShutdown(object sender, CancelEventArgs e)
            {
                IForm form = sender as IForm;

                if (form != null)
                {
                    form.OnBeforeShutdown -= new CancelEventHandler(OnBeforeShutdown);
                }

                IPersistComponentSettings persistComponentSettings = sender as IPersistComponentSettings;

                // Forms that cannot persist component settings close without saving anything.
                if (persistComponentSettings == null)
                {
                    return;
                }

                persistComponentSettings.SaveComponentSettings();
            }
        }
    }

    /// <summary>
    /// New Mail Message Helper class
    /// </summary>
    public class NewMailMessageHelper : MailMessageHelper
    {
    }
}
