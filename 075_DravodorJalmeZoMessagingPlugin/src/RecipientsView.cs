/*
 * A dialog listing message recipients with their display names and e-mail addresses and letting
 * the user copy the names to the clipboard. The constructor only stores the object IDs and the
 * session; on Load it asks the session's ObjectDataManager for two properties of each ID, adds one
 * list row per result and builds the text of names. The copy button puts that text on the
 * clipboard.
 */
using System;
using System.Windows.Forms;

using DS;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
    public class RecipientsView : Form
    {
        private DS.OID[] UserOID;
        private IJalmeZoSession _Session;
        /// <summary>
        /// Stays null until Load adds a name; each name is followed by ";" and a line break.
        /// </summary>
        private string AllUsers;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Button CopyButton;

        public RecipientsView(DS.OID[] oid, IJalmeZoSession session)
        {
            InitializeComponent();

            FontApplier.ApplyFont(this);
            UserOID = oid;
            _Session = session;
        }

        private void RecipientsView_Load(object sender, EventArgs e)
        {
            // Requested in the order display name then e-mail address, and the loop below reads
            // them by those positions 0 and 1.
            ObjectProperty[][] Res = _Session.ObjectDataManager.GetProperties(UserOID,
                new TPropertyTag[] { Address.PR_DISPLAY_NAME, Address.PR_EMAIL_ADDRESS });

            if (Res != null && Res.Length != 0)
            {
                for (Int32 indx = 0; indx < Res.Length; indx++)
                {
                    ObjectProperty[] Resolve = Res[indx];
                    String DisplayName = String.Empty;
                    String EmailAddress = String.Empty;
                    // The tag is checked before the value is used, so a result whose tag does not
                    // match leaves that column empty.
                    if (Resolve[0].PropertyTag.IsEquals(Address.PR_DISPLAY_NAME))
                    {
                        DisplayName = Resolve[0].Value.GetstrVal();
                    }
                    if (Resolve[1].PropertyTag.IsEquals(Address.PR_EMAIL_ADDRESS))
                    {
                        EmailAddress = Resolve[1].Value.GetstrVal();
                    }

                    // For recipients A and B the text becomes "A;" newline "B;" newline, using
                    // Environment.NewLine.
                    AllUsers += String.Format("{0};", DisplayName);
                    AllUsers += Environment.NewLine;
                    RecipientsListView.Items.Add(new ListViewItem(new string[] { DisplayName, EmailAddress }));
                }
            }
        }

        private void CopyButton_Click(object sender, EventArgs e)
        {
            // When Load found no recipients the text is still null, so the click does nothing.
            if (!String.IsNullOrEmpty(AllUsers))
                Clipboard.SetText(AllUsers);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecipientsView));
            this.CloseButton = new System.Windows.Forms.Button();
            this.CopyButton = new System.Windows.Forms.Button();
            this.RecipientsListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // CloseButton
            // 
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            // 
            // CopyButton
            // 
            resources.ApplyResources(this.CopyButton, "CopyButton");
            this.CopyButton.Name = "CopyButton";
            this.CopyButton.UseVisualStyleBackColor = true;
            this.CopyButton.Click += new System.EventHandler(this.CopyButton_Click);
            // 
            // RecipientsListView
            // 
            resources.ApplyResources(this.RecipientsListView, "RecipientsListView");
            this.RecipientsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.RecipientsListView.GridLines = true;
            this.RecipientsListView.Name = "RecipientsListView";
            this.RecipientsListView.UseCompatibleStateImageBehavior = false;
            this.RecipientsListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // RecipientsView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.Controls.Add(this.RecipientsListView);
            this.Controls.Add(this.CopyButton);
            this.Controls.Add(this.CloseButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RecipientsView";
            this.Load += new System.EventHandler(this.RecipientsView_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ListView RecipientsListView;
    }
}
