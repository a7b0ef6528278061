/*
 * Lets the user pick one address from the candidates found for recipients that could not be
 * resolved, and the choice is read back through ResolvedRecipient. The parameterless constructor
 * sets single selection, hides both labels, and applies the icon and font. The other two
 * constructors chain to it and then either load the candidates into the inherited list or explain
 * the result with a label. OnLoad and OnSizeChanged cap FirstLabel's width at the form's display
 * width.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Properties;
    using System.Collections.Generic;

    public class ResolutionResultForm : EmailAddressesView, IResolutionResultForm
    {
        #region Private Fields

        private string _Recipient;
        private AddressDescription2[] _Addresses;
        /// <summary>
        /// Size changes before OnLoad are ignored, and OnLoad sets the first cap.
        /// </summary>
        private bool _Loaded = false;
        private IContainer components = null;
        private Label FirstLabel;
        private Label SecondLabel;
        #endregion Private Fields

        #region Constructors

        public ResolutionResultForm()
            : base()
        {
            this.InitializeComponent();

            this.Padding = new Padding(5, 10, 5, 0);

            this.AddressesListView.MultiSelect = false;
            this.FirstLabel.Visible = false;
            this.SecondLabel.Visible = false;

            this.Icon = Resources.IconUsers;
            FontApplier.ApplyFont(this);
        }

        public ResolutionResultForm(Dictionary<string, AddressDescription2[]> nonResolvedAdresses)
            : this()
        {
            // Null or empty input leaves the list empty and both labels hidden.
            if (nonResolvedAdresses == null || nonResolvedAdresses.Count == 0)
                return;

            // Keys "a" and "b" give "\na, b, ", trailing separator included; the names are shown
            // only when no key had any candidates.
            string recipients = "\n";
            List<AddressDescription2> addresses = new List<AddressDescription2>();
            foreach (var item in nonResolvedAdresses)
            {
                addresses.AddRange(item.Value);
                recipients += item.Key + ", ";
            }
            if (addresses.Count == 0)
            {
                FirstLabel.Visible = true;
                SecondLabel.Visible = false;
                FirstLabel.Text += recipients;
            }
            else
                this.LoadAddresses(addresses.ToArray());
        }

        public ResolutionResultForm(string recipient, AddressDescription2[] addresses, bool forOneAddress)
            : this()
        {
            FirstLabel.Visible = false;
            SecondLabel.Visible = true;
            // The recipient goes on its own line after the resource text.
            SecondLabel.Text = SecondLabel.Text + "\n" + recipient;
            this.LoadAddresses(addresses);
        }

        #endregion Constructors

        #region IResolutionResultForm Members

        private void Do(string recipient, AddressDescription2[] addresses)
        {
            _Addresses = addresses;
            _Recipient = recipient;
        }

		protected override void OnOkButtonClick()
		{

		}

        public AddressDescription2 ResolvedRecipient
        {
            get
            {
                // Single selection means at most one item; the as-cast yields null when the Tag is
                // not an AddressDescription2.
                if (AddressesListView.SelectedItems == null || AddressesListView.SelectedItems.Count == 0)
                    return null;
                else
                    return (AddressesListView.SelectedItems[0].Tag as AddressDescription2);
            }
        }

        #endregion IResolutionResultForm Members

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _Loaded = true;

            // A height of 0 sets no height limit, so only the width is bounded.
            FirstLabel.MaximumSize = new System.Drawing.Size(this.DisplayRectangle.Width, 0);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (_Loaded)
                FirstLabel.MaximumSize = new System.Drawing.Size(this.DisplayRectangle.Width, 0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each SetChildIndex to 0 moves a control to the front, leaving AddressesListView first,
        /// then SecondLabel, then FirstLabel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ResolutionResultForm));
            this.FirstLabel = new Label();
            this.SecondLabel = new Label();
            this.SuspendLayout();

            resources.ApplyResources(this.AddressesListView, "AddressesListView");

            resources.ApplyResources(this.FirstLabel, "FirstLabel");
            this.FirstLabel.Name = "FirstLabel";

            resources.ApplyResources(this.SecondLabel, "SecondLabel");
            this.SecondLabel.Name = "SecondLabel";

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.SecondLabel);
            this.Controls.Add(this.FirstLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResolutionResultForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Controls.SetChildIndex(this.FirstLabel, 0);
            this.Controls.SetChildIndex(this.SecondLabel, 0);
            this.Controls.SetChildIndex(this.AddressesListView, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
