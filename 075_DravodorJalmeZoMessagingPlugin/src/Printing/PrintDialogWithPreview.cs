/*
 * Shows a modal preview of one or more messages as HTML in a read-only body control and prints all
 * of them, the one shown, or a typed list or range. On first activation it loads the first
 * message. After that, the arrow buttons and the number box move `_CurrentMessage`, and each move
 * refreshes both the navigation panel and the preview. Each message's HTML is built once and
 * cached by OID in `_MessageOIDToItHtmlAndBody`, and the preview and print paths both read that
 * cache. Printing from the body control fires BeginPrint, which closes the form; closing saves the
 * window size and location, and `OnShown` restores them.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.Messaging.Plugin.Interfaces;
using Dravodor.JalmeZo.Messaging.Plugin.BodyEditor;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using System.IO;
using System.Net;
using System.Drawing;
using System.Linq.Expressions;
using DS;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;

namespace Dravodor.JalmeZo.Messaging.Plugin.Printing
{
    /// <summary>
    /// Print Dialog with preview functionality.
    /// </summary>
    public partial class PrintDialogWithPreview : Form
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="printWithHeaders">True - print with headers. False - print only the body.</param>
        /// <param name="messagesToPrint">Array of messages to print.</param>
        public PrintDialogWithPreview(bool printWithHeaders, params IObjectHolder[] messagesToPrint)
        {
            this.InitializeComponent();
            // When the body control reports that printing has begun, the dialog closes itself,
            // which in turn saves its size and location through `OnClosing`.
            this._BodyControl.BeginPrint += new EventHandler(_BodyControl_BeginPrint);
            this.Activated += new EventHandler(PrintDialogWithPreview_Activated);

            _MessagesToPrint = messagesToPrint;

            this._CountLabel.Text = string.Format(Resources.CountFormat, _MessagesToPrint.Length.ToString());
            // This call must come after `_MessagesToPrint` is assigned, because it reads the
            // array's `Length` to decide which navigation controls to enable.
            _UpdateNavigatePanelState();
            
            this.radioButtonAll.Checked = true;

            // The settings key keeps this form's stored size and location apart from other users
            // of the same settings class. It is set here so that it is already in place when
            // `OnShown` calls `LoadSettings`.
            this._Settings.SettingsKey = typeof(PrintDialogWithPreview).FullName;
        }

        /// <summary>
        /// Loads settings
        /// </summary>
        private void LoadSettings()
        {
            // Until a value has been saved, the defaults from `Settings` apply: a size of 563×380
            // and a location of 0,0.
            this.Size = this._Settings.Size;
            this.Location = this._Settings.Location;
        }

        /// <summary>
        /// Called after form is shown.
        /// </summary>
        /// <param name="e">Event args.</param>
        protected override void OnShown(EventArgs e)
        {
            // Settings are applied on `Shown` rather than in the constructor, so the stored size
            // and location replace whatever the designer layout set.
            this.LoadSettings();
            
            base.OnShown(e);
        }

        /// <summary>
        /// Called when form is closing.
        /// </summary>
        /// <param name="e">Event args.</param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Size and location are saved on every close, whether it comes from Cancel, from the
            // window's close box or from `_BodyControl_BeginPrint`.
            this.SaveSettinga();

            base.OnClosing(e);
        }

        /// <summary>
        /// Clear body control and delete all temporary files.
        /// </summary>
        private void _Clear()
        {
            // A set of directories is used so that a folder holding several attachment files is
            // removed only once, after all of its files are gone.
            HashSet<string> directoriesToDelete = new HashSet<string>();
            foreach (var o in this._MessageOIDToItHtmlAndBody)
            {
                // `Item3` maps each content ID to the local file path that `GetHtmlToPrint`
                // substituted into the HTML. Each file is deleted on its own, so one failure does
                // not stop the rest.
                foreach (var f in o.Value.Item3)
                {
                    try
                    {
                        string dir = Path.GetDirectoryName(f.Value);
                        if (!directoriesToDelete.Contains(dir))
                            directoriesToDelete.Add(dir);

                        File.Delete(f.Value);
                    }
                    catch { }
                }
            }

            try
            {
                foreach (string dir in directoriesToDelete)
                {
                    try
                    {
                        // `Directory.Delete` without the recursive flag removes only empty
                        // folders. A folder that still holds files raises an exception, which is
                        // swallowed here.
                        if(!string.IsNullOrEmpty(dir) && Directory.Exists(dir))
                            Directory.Delete(dir);
                    }
                    catch { }
                }
                directoriesToDelete.Clear();
            }
            catch { }
        }

        /// <summary>
        /// Save current Size & Location.
        /// </summary>
        private void SaveSettinga()
        {
            this._Settings.Size = this.Size;
            this._Settings.Location = this.Location;
            // `Save` writes the values through the settings provider declared on the `Settings`
            // class.
            this._Settings.Save();
        }

        /// <summary>
        /// Close dialog when printing begins.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void _BodyControl_BeginPrint(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Update navigation panel state based on <see cref="_CurrentMessage"/> field.
        /// </summary>
        private void _UpdateNavigatePanelState()
        {
            // The box shows a 1-based number while `_CurrentMessage` is 0-based, so index 2 is
            // shown as "3".
            this.textBox2.Text = (this._CurrentMessage + 1).ToString();
            if (this._MessagesToPrint.Length == 1)
            {
                // With a single message there is nothing to choose between or navigate to, so the
                // range group is hidden and the arrows and number box are disabled.
                this._PrintRangeGroupBox.Visible = this._MoveLeftButton.Enabled = this._MoveRightButton.Enabled = this.textBox2.Enabled = false;                
                return;
            }

            // Example with 3 messages: index 0 enables only Right, index 2 enables only Left, and
            // index 1 falls through to enable both. This keeps the arrow handlers inside the array
            // bounds.
            if (this._CurrentMessage == 0)
            {
                this._MoveLeftButton.Enabled = false;
                this._MoveRightButton.Enabled = true;
                return;
            }

            if (this._CurrentMessage == this._MessagesToPrint.Length - 1)
            {
                this._MoveLeftButton.Enabled = true;
                this._MoveRightButton.Enabled = false;
                return;
            }

            this._MoveLeftButton.Enabled = this._MoveRightButton.Enabled = true;
        }

        /// <summary>
        /// Called when form is activated.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void PrintDialogWithPreview_Activated(object sender, EventArgs e)
        {
            try
            {
                // The `Activated` event fires each time the form regains focus, so the flag limits
                // the initial load to the first activation.
                if (!this._Activated)
                {
                    this._BodyControl.ReadOnly = true;
                    IObjectHolder objectHolder = null;
                    if (this._MessagesToPrint != null && this._MessagesToPrint.Length > 0)
                        objectHolder = this._MessagesToPrint[0];
                    // The body control is initialised with the first message, or with null when
                    // there are none. The preview then loads the message at `_CurrentMessage`,
                    // which is 0 at this point.
                    this._BodyControl.InitNew(objectHolder);
                    this._UpdatePreview(false);
                }
            }
            finally
            {
                // The flag is set in `finally`, so even if the first load throws, later
                // activations do not try it again.
                this._Activated = true;
            }
        }

        /// <summary>
        /// Get HTML to print for <paramref name="message"/>.
        /// </summary>
        /// <param name="message">Message to generate HTML for.</param>
        /// <param name="body">Body of the <paramref name="message"/> that is independent of the converted HTML in HTMLBodyControl.</param>
        /// <returns>HTML to print for <paramref name="message"/>.</returns>
        private string GetHtmlToPrint(IObjectHolder message, out string body, out Dictionary<string, string> htmlAttachmentContentIDs)
        {
            // Encoding defaults to UTF-8 and is replaced by the message's `PR_INTERNET_CPID` code
            // page when that property exists.
            Encoding encoding = Encoding.UTF8;
            IObjectPropertyHolder propertyExternCpidHolder = message[Message.PR_INTERNET_CPID];
            if (propertyExternCpidHolder != null && propertyExternCpidHolder.Exists)
                encoding = Encoding.GetEncoding(propertyExternCpidHolder.IntValue);
            htmlAttachmentContentIDs = new Dictionary<string, string>();
            string htmlBody = BaseMailMessageHelper.GetSourceBody(message, encoding);
            IObjectPropertyHolder propertyMessageAttachments = message[Message.PR_MESSAGE_ATTACHMENTS];
            string imagesAreLinks = string.Empty;
            if (propertyMessageAttachments.Exists)
            {
                // This fills `htmlAttachmentContentIDs` with content ID to file path pairs and
                // returns the text used for the attachments line. Each `cid:` reference in the
                // body is then rewritten to its path, so the HTML view can load the image. For
                // example, `cid:img1` becomes the path that is stored under the key `img1`.
                imagesAreLinks = BodyControl.MatchAttachmentIDsToImages(propertyMessageAttachments, htmlAttachmentContentIDs);
                
                foreach (var kvPair in htmlAttachmentContentIDs)
                    htmlBody = htmlBody.Replace("cid:" + kvPair.Key, kvPair.Value);
            }

            IObjectPropertyHolder propertySenderName = message[Message.PR_SENDER_NAME];
            IObjectPropertyHolder propertyDisplayTo = message[Message.PR_DISPLAY_TO];
            IObjectPropertyHolder propertySubject = message[Message.PR_SUBJECT];
            IObjectPropertyHolder clientSubmitTime = message[Message.PR_CLIENT_SUBMIT_TIME];
            // Each header field is trimmed and HTML-encoded before it is placed into its resource
            // format. A missing or blank field gives an empty string, so that header line
            // disappears from the output.
            string senderName = (propertySenderName.Exists && !string.IsNullOrEmpty(propertySenderName.StringValue.Trim())) ? string.Format(Resources.From, WebUtility.HtmlEncode(propertySenderName.StringValue.Trim())) : string.Empty;
            string to = (propertyDisplayTo.Exists && !string.IsNullOrEmpty(propertyDisplayTo.StringValue.Trim())) ? string.Format(Resources.To, WebUtility.HtmlEncode(propertyDisplayTo.StringValue.Trim())) : string.Empty;
            string sent = (clientSubmitTime.Exists) ? string.Format(Resources.Sent, WebUtility.HtmlEncode(clientSubmitTime.DateValue.ToString())) : string.Empty;
            string subject = (propertySubject.Exists && !string.IsNullOrEmpty(propertySubject.StringValue.Trim())) ? string.Format(Resources.Subject, WebUtility.HtmlEncode(propertySubject.StringValue.Trim())) : string.Empty;

            string displayName = string.Empty;
            // The printed-by name is taken from the display name of the current user's default
            // address object. It falls back to the session's display name for the user's OID when
            // that lookup gives nothing.
            var defaultAddressPropertyValues = message.Session.ObjectDataManager.GetProperties(message.Session.AccessControlManager.CurrentUserOID, new TPropertyTag[] { ObjectWithAddresses.DefaultAddressTag });
            if (defaultAddressPropertyValues != null && defaultAddressPropertyValues.Length > 0 && defaultAddressPropertyValues[0].PropertyTag.IsEquals(ObjectWithAddresses.DefaultAddressTag))
            {
                var addressOid = defaultAddressPropertyValues[0].Value.GetoidVal();
                var displayNamePropertyValues = message.Session.ObjectDataManager.GetProperties(addressOid, new TPropertyTag[] { PropertyTags.DisplayName });
                if (displayNamePropertyValues != null && displayNamePropertyValues.Length > 0 && displayNamePropertyValues[0].PropertyTag.IsEquals(PropertyTags.DisplayName))
                {
                    displayName = displayNamePropertyValues[0].Value.GetstrVal();
                }
            }

            if (string.IsNullOrEmpty(displayName))
            {
                displayName = message.Session.GetObjectsDisplayNames(new OID[] { message.Session.AccessControlManager.CurrentUserOID })[0];
            }
            displayName = WebUtility.HtmlEncode(displayName);

            string attachments = string.IsNullOrEmpty(imagesAreLinks) ? string.Empty : string.Format(Resources.Attachments, imagesAreLinks);
            // This full HTML page includes `_StyleMargin` and is what the preview shows. The
            // `body` out value below uses the same header values without the page wrapper, so
            // several messages can be joined into a single print document.
            var result = string.Format(Resources.MessageWithFullHtml
                            , _StyleMargin
                            , displayName
                            , senderName
                            , sent
                            , to
                            , subject
                            , attachments
                            , htmlBody);
            body = string.Format(Resources.MessageWithHeader, displayName, senderName, sent, to, subject, attachments, htmlBody);
            return result;
        }

        /// <summary>
        /// Update preview with current message.
        /// </summary>
        private void _UpdatePreview(bool textBoxValidating)
        {
            Tuple<string, string, Dictionary<string, string>> txtAndBody;
            // Messages are looked up by OID, so moving back to a message that was already shown
            // reuses its HTML and attachment map instead of rebuilding them.
            if (!this._MessageOIDToItHtmlAndBody.TryGetValue(this._MessagesToPrint[this._CurrentMessage].Id, out txtAndBody))
            {
                Dictionary<string, string> htmlAttachmentContentIDs;
                string body;
                txtAndBody = new Tuple<string, string, Dictionary<string, string>>(this.GetHtmlToPrint(this._MessagesToPrint[this._CurrentMessage], out body, out htmlAttachmentContentIDs),
                                                                                      body,
                                                                                      htmlAttachmentContentIDs);
                this._MessageOIDToItHtmlAndBody[this._MessagesToPrint[this._CurrentMessage].Id] = txtAndBody;
            }
            this._BodyControl.LoadHtmlBody(txtAndBody.Item1);
            // When the change came from validating the number box, focus is put back on that box
            // after the body control loads.
            if (textBoxValidating)
                this.textBox2.Focus();
        }

        /// <summary>
        /// Preview next message.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void _MoveRightButton_Click(object sender, EventArgs e)
        {
            // The bounds check depends on `_UpdateNavigatePanelState`, which disables Right at the
            // last index. Left is handled the same way at index 0.
            this._CurrentMessage++;
            this._UpdateNavigatePanelState();
            this._UpdatePreview(false);
        }

        /// <summary>
        /// Preview previous message.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void _MoveLeftButton_Click(object sender, EventArgs e)
        {
            this._CurrentMessage--;
            this._UpdateNavigatePanelState();
            this._UpdatePreview(false);
        }

        /// <summary>
        /// Decide what to print based on the selected print range.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void _PrintButton_Click(object sender, EventArgs e)
        {
            // Pressing Enter in the number box activates the `AcceptButton`, which is this Print
            // button. While that box has focus, the click is ignored, so typing a number and
            // pressing Enter does not print.
            if (this.textBox2.Focused)
                return;
            string finalHtml = string.Empty;
            if (radioButtonAll.Checked)
            {
                if (this._MessagesToPrint.Length == 1)
                {
                    // With one message, the preview already holds its full HTML, so it is printed
                    // as it stands.
                    this._BodyControl.Print();
                    return;
                }
                foreach (var message in this._MessagesToPrint)
                {
                    // The first message uses `MessageTag` and every later one uses
                    // `MessageTagPageBreak`. This gives each message after the first its own page
                    // through `_StyleBreak`.
                    if (string.IsNullOrEmpty(finalHtml))
                        finalHtml += this.GetHtmlToPrint(Resources.MessageTag, message);
                    else
                        finalHtml += this.GetHtmlToPrint(Resources.MessageTagPageBreak, message);
                }
            }
            else if (this._CurrentRadioButton.Checked)
            {
                this._BodyControl.Print();
                return;
            }
            else if (this.radioButtonPages.Checked)
            {
                string textToParse = this.textBox1.Text.Trim();
                if (string.IsNullOrEmpty(textToParse))
                {
                    MessageBox.Show(Resources.SetPagesToPrint, "JalmeZo");
                    this.textBox1.Focus();
                    return;
                }
                // A dash means a range. Only the first two parts are read, so "2-4-9" is treated
                // as "2-4". Example with 5 messages: "2-4" adds indices 1, 2 and 3. With "4-2", or
                // with an end greater than 5, nothing is added and the prompt below is shown.
                string[] separated = textToParse.Split('-');
                List<int> itemsToPrint = new List<int>();
                if (separated.Length > 1)
                {
                    int start, end;
                    if (int.TryParse(separated[0].Trim(), out start) && int.TryParse(separated[1].Trim(), out end)
                        && start > 0 && end <= this._MessagesToPrint.Length)
                    {
                        while (start <= end)
                        {
                            itemsToPrint.Add(start - 1);
                            start++;
                        }
                    }
                }
                else
                {
                    // Without a dash, the text is read as a comma list, and entries that are not
                    // numbers or are out of range are skipped. For example, "1,x,3" gives indices
                    // 0 and 2. Repeated numbers are kept, so "2,2" prints that message twice.
                    separated = textToParse.Split(',');
                    int page;
                    for (int i = 0; i < separated.Length; ++i)
                        if (int.TryParse(separated[i], out page) && page > 0 && page <= this._MessagesToPrint.Length)
                            itemsToPrint.Add(page - 1);
                }

                if (itemsToPrint.Count == 0)
                {
                    MessageBox.Show(Resources.SetPagesToPrint, "JalmeZo");
                    this.textBox1.Focus();
                    return;
                }

                foreach (int itemIndex in itemsToPrint)
                {
                    if (string.IsNullOrEmpty(finalHtml))
                        finalHtml += this.GetHtmlToPrint(Resources.MessageTag, this._MessagesToPrint[itemIndex]);
                    else
                        finalHtml += this.GetHtmlToPrint(Resources.MessageTagPageBreak, this._MessagesToPrint[itemIndex]);
                }
            }

            // The joined bodies are wrapped in one HTML document with the page-break style.
            // Loading it replaces the preview content before `Print` starts.
            finalHtml = string.Format(Resources.MessaegeHtmlHeader, this._StyleBreak, finalHtml);
            this._BodyControl.LoadHtmlBody(finalHtml);
            this._BodyControl.Print();
        }

        /// <summary>
        /// Get HTML to print for <paramref name="item"/> with title set by <paramref name="format"/>.
        /// </summary>
        /// <param name="format">Message Title.</param>
        /// <param name="item">Message to get HTML.</param>
        /// <returns>HTML to print for <paramref name="item"/> with title set by <paramref name="format"/>.</returns>
        private string GetHtmlToPrint(string format, IObjectHolder item)
        {
            Tuple<string, string, Dictionary<string, string>> txtAndBody;
            if (!this._MessageOIDToItHtmlAndBody.TryGetValue(item.Id, out txtAndBody))
            {
                Dictionary<string, string> htmlAttachmentContentIDs;
                string body;
                txtAndBody = new Tuple<string, string, Dictionary<string, string>>(this.GetHtmlToPrint(item, out body, out htmlAttachmentContentIDs),
                                                                                          body,
                                                                                          htmlAttachmentContentIDs);
                this._MessageOIDToItHtmlAndBody[item.Id] = txtAndBody;
            }
            // `Item2` is the body with its header lines, used instead of the full preview page so
            // that many messages can sit inside one outer document.
            return string.Format(format, txtAndBody.Item2);
        }

        /// <summary>
        /// Validate textbox that is indicating current preview message.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void textBox2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int number;
            // Only a whole number from 1 to the message count is accepted, and it is turned into a
            // 0-based index. Anything else puts back the current number, so with 5 messages,
            // typing "7" restores the number that was there before. `e.Cancel` is never set, so
            // focus can always leave the box.
            if (int.TryParse(this.textBox2.Text.Trim(), out number))
            {
                if (number <= this._MessagesToPrint.Length && number > 0)
                {
                    number--;
                    // Re-entering the number already shown does not reload the preview.
                    if (this._CurrentMessage != number)
                    {
                        this._CurrentMessage = number;
                        this._UpdateNavigatePanelState();
                        this._UpdatePreview(true);
                    }
                    return;
                }
            }
            this.textBox2.Text = (this._CurrentMessage + 1).ToString();
        }

        /// <summary>
        /// Called when radioButtonPages.CheckedChanged.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void radioButtonPages_CheckedChanged(object sender, EventArgs e)
        {
            // The page list box can be edited only while the Pages option is selected. When that
            // option is selected, the box is pre-filled with the number of the message currently
            // shown, so by default only that message is printed.
            this.textBox1.Enabled = this.radioButtonPages.Checked;
            if(this.textBox1.Enabled)
            {
                this.textBox1.Text = this.textBox2.Text;
            }
        }
    }
}
