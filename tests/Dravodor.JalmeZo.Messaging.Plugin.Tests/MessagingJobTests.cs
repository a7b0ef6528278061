using System;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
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
    public class MessagingJobTests : IClassFixture<BusinessLogicClient>, IDisposable
    {
        const string Project = "Dravodor.JalmeZo.Messaging.Plugin";

        /// <summary>The client loads the plug-in from its Plugins folder; this runs before any test touches the plug-in's types.</summary>
        internal static void LoadPlugins()
        {
            PluginClient.LoadPlugin(Project);
        }

        static MessagingJobTests()
        {
            LoadPlugins();
        }

        readonly PluginClient _Client;
        readonly System.Collections.Generic.List<JalmeZoSession> _Sessions = new System.Collections.Generic.List<JalmeZoSession>();

        public MessagingJobTests(BusinessLogicClient client)
        {
            _Client = client;
        }

        /// <summary>The users' browser windows and sessions end with the test, as the client closes them.</summary>
        public void Dispose()
        {
            _Client.OnUi(() =>
            {
                foreach (Form window in Application.OpenForms.Cast<Form>().Where(f => f is IWindowForm).ToArray())
                    window.Dispose();
                foreach (JalmeZoSession session in _Sessions)
                {
                    ((Form)session.ViewSite.ContextForm).Dispose();
                    session.Dispose();
                }
            });
        }

        /// <summary>
        /// The plug-in's form in a window. Helpers whose signatures name the plug-in's types stay out of the test class: the
        /// runner's discovery reads the test class's method signatures, which would load the plug-in before the client does.
        /// </summary>
        static object OutboundForm(IWindowForm window)
        {
            var holder = window as IDefaultWindowForm;
            return holder == null ? null : holder.InplaceFormCollectionContainer.Cast<IInplaceFormView>()
                .Select(view => view.InplaceForm).OfType<IOutboundMessageForm>().Cast<object>().SingleOrDefault();
        }

        /// <summary>The user brings the message's page of the window to the front (the page loads the message as it shows).</summary>
        static void ShowPage(object form)
        {
            Control page = (Control)form;
            while (page != null && !(page is TabPage)) page = page.Parent;
            if (page != null) ((TabControl)page.Parent).SelectedTab = (TabPage)page;
        }

        static void ClickSend(object form)
        {
            var button = (Button)((Control)form).Controls.Find("_SendButton", true).Single();
            Assert.True(button.CanSelect, "the send button cannot be clicked:\n" + PluginClient.Dump(((Control)form).FindForm()));
            button.PerformClick();
        }

        /// <summary>A window with an outbound message form that the plug-in opened (a reply or forward), as the user sees it.</summary>
        object WaitForOutboundWindow()
        {
            Form shown = _Client.WaitForForm(f => f.Visible && OutboundForm(f as IWindowForm) != null, 60);
            _Client.WaitForWindow((IWindowForm)shown);
            object shownForm = _Client.OnUi(() =>
            {
                object form = OutboundForm((IWindowForm)shown);
                ShowPage(form);
                return form;
            });
            // The quoted body loads in the background; the user answers once it shows in the editor.
            PluginClient.WaitUntil(30, () => _Client.OnUi(() => BodyShown(shownForm)), () => _Client.TraceText);
            return shownForm;
        }

        /// <summary>The received message's form in its window, its page in front; each shown recipient line's label and box.</summary>
        static Tuple<string, System.Drawing.Rectangle, System.Drawing.Rectangle>[] RecipientLines(IWindowForm window)
        {
            var form = (Control)((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>()
                .Select(view => view.InplaceForm).OfType<BaseMailForm>().Single();
            ShowPage(form);
            return form.Controls.Find("_Label", true).Where(label => label.Visible)
                .Select(label => Tuple.Create(label.Text.Trim(), label.Bounds, label.Parent.Controls.Find("AddressesText", false).Single().Bounds)).ToArray();
        }

        static bool BodyShown(object form)
        {
            return ((BaseMailForm)form).BodyControl.ReadyState == Dravodor.JalmeZo.Messaging.Plugin.Interfaces.ReadyState.Complete;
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

        static IObjectHolder WaitInInbox(IJalmeZoSession session, Func<string, bool> subject)
        {
            IObjectHolder received = null;
            for (int i = 0; i < 60 && received == null; i++, System.Threading.Thread.Sleep(500))
                received = Inbox(session).FirstOrDefault(m => subject(BaseMailMessageHelper.GetSubject(m) ?? ""));
            return received;
        }

        /// <summary>A user's client: its session, with the browser window the client's BrowserFormHolder opens for it.</summary>
        JalmeZoSession Login(string login, string password)
        {
            return _Client.OnUi(() =>
            {
                JalmeZoSession session = PluginClient.Login(ServerProcess.ConnectionString(ServerProcess.TcpUrl, login, password));
                new Dravodor.JalmeZo.Client.BrowserFormHolder(session, false, null, login, false).BrowserForm.Show();
                _Sessions.Add(session);
                return session;
            });
        }

        /// <summary>Writes a message in the plug-in's new message window and sends it.</summary>
        void Write(JalmeZoSession session, string to, string subject)
        {
            IWindowForm window = _Client.OnUi(() =>
            {
                var helper = new MessagingHelper(session, null);
                Assert.NotNull(helper.DraftsFolder);
                Assert.NotNull(helper.OutboundMessageCategory);
                IObjectHolder draft;
                IWindowForm created = helper.CreateNewOutboundMessageForm(out draft);
                Assert.NotNull(created);
                created.Show();
                return created;
            });
            _Client.WaitForWindow(window);
            var form = (IOutboundMessageForm)_Client.OnUi(() => OutboundForm(window));
            _Client.OnUi(() => ShowPage(form));
            _Client.OnUi(() =>
            {
                form.Subject = subject;
                form.MailRecipientsContainer.RecipientListControlTo.RichTextBox.RichTextBox.Text = to;
                ClickSend(form);
            });
            Assert.Empty(_Client.TakeShownMessages());
        }

        [Fact]
        public void MessageWrittenToAnotherUserArrivesInItsInbox()
        {
            DS.OID annOID, bobOID;
            string ann = ClientLogin.CreateUser("Ann", "Secret-1", out annOID);
            string bob = ClientLogin.CreateUser("Bob", "Secret-2", out bobOID);
            string subject = "Plan " + Guid.NewGuid().ToString("N");

            Write(Login(ann, "Secret-1"), bob, subject);

            IObjectHolder received = WaitInInbox(Login(bob, "Secret-2"), s => s == subject);
            Assert.True(received != null, "not delivered; the server's log:\n" + _Client.Server.Output);
            Assert.True(received.Category.IsOrInheritedFrom(InboundMessage.CategoryOID));
        }

        [Fact]
        public void ReceivedMessageIsRepliedToAndForwarded()
        {
            DS.OID annOID, bobOID, carolOID;
            string ann = ClientLogin.CreateUser("Ann", "Secret-1", out annOID);
            string bob = ClientLogin.CreateUser("Bob", "Secret-2", out bobOID);
            string carol = ClientLogin.CreateUser("Carol", "Secret-3", out carolOID);
            string subject = "Budget " + Guid.NewGuid().ToString("N");
            JalmeZoSession annSession = Login(ann, "Secret-1"), bobSession = Login(bob, "Secret-2");
            Write(annSession, bob, subject);
            IObjectHolder received = WaitInInbox(bobSession, s => s == subject);
            Assert.NotNull(received);
            Assert.Equal(ReplyForwardHelper.ReplyForwardButtonsEnum.ReplyAndForward, ReplyForwardHelper.GetReplyForwardButtonsToShow(received));

            // Forward: the message goes on to a third user. (It goes first: after a reply the sender's address waits among the
            // suggested contacts the next save adds, which a user's session cannot yet store on a fresh server.)
            _Client.OnUi(() => new ReplyForwardHelper(bobSession).DoForward(received.Clone(), false));
            var forward = (IOutboundMessageForm)WaitForOutboundWindow();
            _Client.OnUi(() =>
            {
                forward.MailRecipientsContainer.RecipientListControlTo.RichTextBox.RichTextBox.Text = carol;
                ClickSend(forward);
            });
            Assert.Empty(_Client.TakeShownMessages());
            IObjectHolder forwarded = WaitInInbox(Login(carol, "Secret-3"), s => s != subject && s.EndsWith(subject));
            Assert.NotNull(forwarded);

            // Reply: the answer goes back to the sender with the subject it answers.
            _Client.OnUi(() => new ReplyForwardHelper(bobSession).DoReply(received.Clone()));
            object reply = WaitForOutboundWindow();
            _Client.OnUi(() => ClickSend(reply));
            Assert.Empty(_Client.TakeShownMessages());
            IObjectHolder answer = WaitInInbox(annSession, s => s != subject && s.EndsWith(subject));
            Assert.NotNull(answer);
            Assert.NotEqual(BaseMailMessageHelper.GetSubject(answer), BaseMailMessageHelper.GetSubject(forwarded));
        }

        [Fact]
        public void ReceivedMessageCardNamesItsTabsAndItsFromAndToLines()
        {
            DS.OID annOID, bobOID;
            string ann = ClientLogin.CreateUser("Ann", "Secret-1", out annOID);
            string bob = ClientLogin.CreateUser("Bob", "Secret-2", out bobOID);
            string subject = "Card " + Guid.NewGuid().ToString("N");
            JalmeZoSession bobSession = Login(bob, "Secret-2");
            Write(Login(ann, "Secret-1"), bob, subject);
            IObjectHolder received = WaitInInbox(bobSession, s => s == subject);
            Assert.NotNull(received);

            // The message opened from the inbox: its window's tabs and its From and To lines read their texts, each label beside its box.
            IWindowForm window = _Client.OnUi(() => bobSession.ViewSite.CreateFormManager().OpenForm(bobSession, null, received.Id, null, true));
            _Client.WaitForWindow(window);
            string[] tabs = _Client.OnUi(() => TabsOf(window.Form));
            Assert.Contains("Message", tabs);
            Tuple<string, System.Drawing.Rectangle, System.Drawing.Rectangle>[] lines = null;
            PluginClient.WaitUntil(30, () => (lines = _Client.OnUi(() => RecipientLines(window))).Any(l => l.Item1 == "From:"),
                () => string.Join(", ", lines.Select(l => l.Item1)));
            Assert.Equal(new[] { "From:", "To:" }, lines.Select(l => l.Item1).Where(t => t == "From:" || t == "To:").OrderBy(t => t).ToArray());
            Assert.All(lines, l => Assert.True(l.Item2.Right <= l.Item3.Left, l.Item1 + " runs over its box: " + l.Item2 + " / " + l.Item3));
        }

        /// <summary>
        /// A message with an RTF body (its compressed RTF, the RTF-in-sync flag set, as a message from Outlook has it) opened in the
        /// editor, written in and saved: the text written is the message's body afterwards.
        /// </summary>
        [Fact]
        public void TextWrittenInAnRtfMessageIsSavedAsItsBody()
        {
            DS.OID annOID;
            string ann = ClientLogin.CreateUser("Ann", "Secret-1", out annOID);
            JalmeZoSession session = Login(ann, "Secret-1");
            IObjectHolder draft = null;
            var body = _Client.OnUi(() =>
            {
                var helper = new MessagingHelper(session, null);
                draft = helper.DraftsFolder.CreateObject(helper.DraftsFolder.Category[MessagesFolder.PR_CONTAINER_CONTENTS], helper.OutboundMessageCategory);
                // The RTF stored uncompressed ("MELA" after the sizes; no CRC).
                byte[] rtf = System.Text.Encoding.ASCII.GetBytes(@"{\rtf1\ansi Quarterly figures\par}");
                using (var writer = new System.IO.BinaryWriter(draft[Message.PR_RTF_COMPRESSED].OpenStream(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.ReadAndWrite, false)))
                {
                    writer.Write(rtf.Length + 12);
                    writer.Write(rtf.Length);
                    writer.Write(0x414C454D);
                    writer.Write(0);
                    writer.Write(rtf);
                }
                draft[Message.PR_RTF_IN_SYNC].BoolValue = true;
                var control = new Dravodor.JalmeZo.Messaging.Plugin.BodyEditor.BodyControl();
                control.CreateControl();
                control.LoadBody(draft, false);
                return control;
            });
            try
            {
                // The body loads in the background.
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => body.GetBodyText().Contains("Quarterly figures")), () => _Client.OnUi(() => body.GetBodyHtml()));
                string saved = _Client.OnUi(() =>
                {
                    body.SetBodyHtml("Quarterly figures for May");
                    // The message form's save (BaseMailForm calls the editor's internal SaveBody).
                    body.GetType().GetMethod("SaveBody", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(body, new object[] { draft });
                    if (!draft[Message.PR_BODY].Exists)
                        return null;
                    using (var reader = new System.IO.StreamReader(draft[Message.PR_BODY].OpenStream(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read, false)))
                        return reader.ReadToEnd();
                });
                Assert.Equal("Quarterly figures for May", saved);
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    body.Dispose();
                    draft.Dispose();
                });
            }
        }

        /// <summary>
        /// A message with a file attached, stored as the web's mail pages store it (137 MailController's new mail in the drafts, 101
        /// AttachmentController's upload into its attachments, the card's save with 011's recipients, then BaseMessagingHelper.SendMail),
        /// opened from the recipient's Inbox in his client: its window lists the file, which saves with the bytes sent.
        /// </summary>
        [Fact]
        public void MessageWithAFileSentFromTheWebShowsItsAttachment()
        {
            DS.OID annOID, bobOID;
            string ann = ClientLogin.CreateUser("Ann", "Secret-1", out annOID);
            string bob = ClientLogin.CreateUser("Bob", "Secret-2", out bobOID);
            string subject = "Web file " + Guid.NewGuid().ToString("N");
            byte[] data = System.Text.Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("A line of the note.\n", 27)));
            JalmeZoSession bobSession = Login(bob, "Secret-2");
            using (JalmeZoSession web = ClientLogin.Login(ann, "Secret-1"))
            {
                // Inbox > Create: a new mail in the drafts, kept in the web's session until the card is saved.
                DS.OID id;
                using (var helper = new BaseMessagingHelper(web))
                using (IObjectHolder draft = helper.DraftsFolder.CreateObject(helper.DraftsFolder.Category[MessagesFolder.PR_CONTAINER_CONTENTS], helper.OutboundMessageCategory))
                {
                    ((IObjectHolderExtender)draft).AllowSavingToServer = false;
                    draft.SaveChanges();
                    id = draft.Id;
                }
                // The card's Add attachment: the upload request's object in the message's attachments.
                using (IObjectHolder message = web.OpenObject(id))
                {
                    IAttributeDescriptionHolder attachments = message.Category[Message.PR_MESSAGE_ATTACHMENTS];
                    IObjectHolder file = message.CreateObject(attachments, attachments.ContainedCategory);
                    ((IObjectHolderExtender)message).CommitCreatedObject(file, !file.IsNew);
                    using (var attachment = new Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Attachment.BaseAttachment(file, true)
                        { AttachMethod = Dravodor.JalmeZo.Messaging.MailMessageAdapting.AttachMethod.ByValue })
                    {
                        attachment.SetFileName("note.txt");
                        attachment.WriteStreamToAttachment(new System.IO.MemoryStream(data));
                        attachment.Save();
                    }
                }
                // Send: the card saved (its recipients as the address editor resolves them, then to the server) and sent.
                using (IObjectHolder message = web.OpenObject(id))
                {
                    BaseMailMessageHelper.SetSubject(message, subject);
                    message.SaveChanges();
                    AddressDescription2[][] found;
                    web.Session.MessagingManager.AddressBook.ResolveNames2(new[] { bob }, out found);
                    new Dravodor.JalmeZo.ObjectModel.Data.Messaging.MailRecipientContainer.PersistRecipientTable { ToAddresses = found[0] }.Save(message);
                    ((IObjectHolderExtender)message).AllowSavingToServer = true;
                    message.SaveChanges();
                    BaseMessagingHelper.SendMail(web, message.Id);
                }
            }
            IObjectHolder received = WaitInInbox(bobSession, s => s == subject);
            Assert.True(received != null, "not delivered; the server's log:\n" + _Client.Server.Output);

            // Opened from his Inbox: the message's page lists the file; the form's attachment saves with the bytes sent.
            IWindowForm window = _Client.OnUi(() => bobSession.ViewSite.CreateFormManager().OpenForm(bobSession, null, received.Id, null, true));
            _Client.WaitForWindow(window);
            string[] listed = null;
            PluginClient.WaitUntil(30, () => (listed = _Client.OnUi(() => AttachmentsListed(window))).Any(item => item.StartsWith("note.txt")), () => string.Join(", ", listed));
            string saved = System.IO.Path.Combine(System.IO.Path.GetTempPath(), subject + ".txt");
            _Client.OnUi(() => SaveAttachment(window, "note.txt", saved));
            Assert.Equal(data, System.IO.File.ReadAllBytes(saved));
            System.IO.File.Delete(saved);
        }

        /// <summary>The received message's page in front: the items of the window's attachment list above it (name and size).</summary>
        static string[] AttachmentsListed(IWindowForm window)
        {
            ShowPage(((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>()
                .Select(view => view.InplaceForm).OfType<BaseMailForm>().Single());
            return Descendants(window.Form).OfType<ListView>().Where(list => list.Name == "_AttachmentsListView" && list.Visible)
                .SelectMany(list => list.Items.Cast<ListViewItem>()).Select(item => item.Text).ToArray();
        }

        /// <summary>The received message form's attachment of that name saved to a file (its attachments as the form hands them out).</summary>
        static void SaveAttachment(IWindowForm window, string name, string path)
        {
            var form = ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>()
                .Select(view => view.InplaceForm).OfType<BaseMailForm>().Single();
            foreach (Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.FdFormFieldsProxy.IFdAttachmentProxy attachment in form.Attachments)
                if (attachment.Name == name)
                    attachment.SaveToFile(path, null);
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control descendant in Descendants(child)) yield return descendant;
            }
        }

        static string[] TabsOf(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => (c is TabPage ? new[] { c.Text } : new string[0]).Concat(TabsOf(c))).ToArray();
        }
    }
}
