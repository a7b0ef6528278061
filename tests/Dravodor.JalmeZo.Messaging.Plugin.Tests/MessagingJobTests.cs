using System;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ServerHarness;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.Messaging.Plugin.Tests
{
    /// <summary>
    /// The messaging plug-in's job in a client logged in to the server: a message written in its form to another user arrives
    /// in that user's inbox (delivered by the server's own messaging), and is answered and forwarded from there.
    /// </summary>
    public class MessagingJobTests : IClassFixture<ServerProcess>
    {
        /// <summary>
        /// The client looks for *plugin.dll under its Plugins folder; here the plug-in stands beside the tests. The
        /// loader skips an assembly that is loaded already, so this runs before any test touches the plug-in's types.
        /// </summary>
        internal static void LoadPlugins()
        {
            PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
            PluginManagment.GetFormInfo(FormContext.Inplace, new[] { Message.CategoryName }, null);
        }

        static MessagingJobTests()
        {
            LoadPlugins();
        }

        static IOutboundMessageForm OutboundForm(IWindowForm window)
        {
            return ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>()
                .Select(view => view.InplaceForm).OfType<IOutboundMessageForm>().Single();
        }

        static void ClickSend(IOutboundMessageForm form)
        {
            var button = (Button)((Control)form).Controls.Find("_SendButton", true).Single();
            button.PerformClick();
        }

        static IObjectHolder[] Inbox(IJalmeZoSession session)
        {
            using (var inbox = session.OpenObject(session.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox)))
            {
                var oids = session.Session.ObjectDataManager.GetChildren(new[] { inbox.Id }, new[] { MessagesFolder.PR_CONTAINER_CONTENTS },
                    default(DS.TableRestriction), default(DS.SortOrderSet));
                return oids.Select(session.OpenObject).ToArray();
            }
        }

        [Fact]
        public void MessageWrittenToAnotherUserArrivesInItsInbox()
        {
            DS.OID annOID, bobOID;
            string ann = ClientLogin.CreateUser("Ann", "Secret-1", out annOID);
            string bob = ClientLogin.CreateUser("Bob", "Secret-2", out bobOID);
            string subject = "Plan " + Guid.NewGuid().ToString("N");

            using (var annSession = ClientLogin.Login(ann, "Secret-1"))
            using (var helper = new MessagingHelper(annSession, null))
            {
                Assert.NotNull(helper.OutboundMessageCategory);
                Assert.NotNull(helper.DraftsFolder);
                IObjectHolder draft;
                IWindowForm window = helper.CreateNewOutboundMessageForm(out draft);
                window.Show();
                IOutboundMessageForm form = OutboundForm(window);
                form.Subject = subject;
                form.MailRecipientsContainer.RecipientListControlTo.RichTextBox.RichTextBox.Text = bob;
                ClickSend(form);
            }

            using (var bobSession = ClientLogin.Login(bob, "Secret-2"))
            {
                IObjectHolder received = null;
                for (int i = 0; i < 60 && received == null; i++, System.Threading.Thread.Sleep(500))
                    received = Inbox(bobSession).FirstOrDefault(m => BaseMailMessageHelper.GetSubject(m) == subject);
                Assert.NotNull(received);
                Assert.True(received.Category.IsOrInheritedFrom(InboundMessage.CategoryOID));
            }
        }
    }
}
