namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using Dravodor.JalmeZo.ApplicationServer.Messaging;

	/// <summary>
	/// Dialog shown when a distribution list is expanded in a recipient field: lists the list's
	/// members not yet in the field, all ticked, and returns the ticked ones in CheckedAddress.
	/// Written for the rebuild from the caller in MailRecipientsContainer; built in code, no
	/// designer.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class SelectRecipientsForm : Form {
		private readonly AddressDescription2[] _Addresses;
		private readonly CheckedListBox _ListBox = new CheckedListBox();

		public SelectRecipientsForm(AddressDescription2[] addresses) {
			this._Addresses = addresses ?? new AddressDescription2[0];

			this._InitializeComponent();

			for (int i = 0; i < this._Addresses.Length; i++) {
				this._ListBox.Items.Add(_GetText(this._Addresses[i]), true);
			}

			FontApplier.ApplyFont(this);
		}

		/// <summary>
		/// The ticked members, in list order; empty when none is ticked.
		/// </summary>
		public AddressDescription2[] CheckedAddress {
			get {
				List<AddressDescription2> result = new List<AddressDescription2>();

				for (int i = 0; i < this._Addresses.Length; i++) {
					if (this._ListBox.GetItemChecked(i)) {
						result.Add(this._Addresses[i]);
					}
				}

				return result.ToArray();
			}
		}

		private static string _GetText(AddressDescription2 address) {
			if (address == null) {
				return string.Empty;
			}

			if (string.IsNullOrEmpty(address.Name) || string.Equals(address.Name, address.Address, StringComparison.OrdinalIgnoreCase)) {
				return address.Address ?? string.Empty;
			}

			return string.Format("{0} <{1}>", address.Name, address.Address);
		}

		private void _InitializeComponent() {
			this.SuspendLayout();

			this._ListBox.Dock = DockStyle.Fill;
			this._ListBox.CheckOnClick = true;
			this._ListBox.IntegralHeight = false;

			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Dock = DockStyle.Bottom;
			buttons.AutoSize = true;

			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;

			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);

			this.Controls.Add(this._ListBox);
			this.Controls.Add(buttons);

			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.ClientSize = new Size(380, 300);
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = Resource.AddressSelectFormCaptionText;

			this.ResumeLayout(false);
		}
	}
}
