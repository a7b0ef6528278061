namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailUser {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Dialog that edits a contact's full name as its parts: prefix, given name, middle name
	/// and surname. The parts are split and joined with the rules MailUser uses for its full
	/// name box: one word is the given name, two are given and middle, three are given, middle
	/// and surname, four or more start with the prefix and join the rest into the surname.
	/// Written for the rebuild from the caller in MailUser; built in code, no designer.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class FullNameForm : Form {
		private readonly ComboBox _PrefixComboBox = new ComboBox();
		private readonly TextBox _GivenNameTextBox = new TextBox();
		private readonly TextBox _MiddleNameTextBox = new TextBox();
		private readonly TextBox _SurnameTextBox = new TextBox();

		public FullNameForm() {
			this._InitializeComponent();

			FontApplier.ApplyFont(this);
		}

		/// <summary>
		/// The name parts joined by single spaces, empty parts skipped; setting splits the text
		/// into the parts.
		/// </summary>
		public string FullName {
			get {
				List<string> parts = new List<string>();

				foreach (string part in new string[] { this._PrefixComboBox.Text, this._GivenNameTextBox.Text, this._MiddleNameTextBox.Text, this._SurnameTextBox.Text }) {
					string t = (part ?? string.Empty).Trim();

					if (t.Length != 0) {
						parts.Add(t);
					}
				}

				return string.Join(" ", parts.ToArray());
			}
			set {
				string[] names = SplitFullName(value);

				this._PrefixComboBox.Text = names[0] ?? string.Empty;
				this._GivenNameTextBox.Text = names[1] ?? string.Empty;
				this._MiddleNameTextBox.Text = names[2] ?? string.Empty;
				this._SurnameTextBox.Text = names[3] ?? string.Empty;
			}
		}

		/// <summary>
		/// Splits a full name into prefix, given, middle and surname (null where absent), by the
		/// word count as MailUser does.
		/// </summary>
		internal static string[] SplitFullName(string fullName) {
			List<string> words = new List<string>();

			foreach (string word in (fullName ?? string.Empty).Trim().Split(' ')) {
				string t = word.Trim();

				if (t.Length != 0) {
					words.Add(t);
				}
			}

			switch (words.Count) {
				case 0:
					return new string[4];
				case 1:
					return new string[] { null, words[0], null, null };
				case 2:
					return new string[] { null, words[0], words[1], null };
				case 3:
					return new string[] { null, words[0], words[1], words[2] };
				default:
					return new string[] { words[0], words[1], words[2], string.Join(" ", words.ToArray(), 3, words.Count - 3) };
			}
		}

		private void _InitializeComponent() {
			this.SuspendLayout();

			TableLayoutPanel table = new TableLayoutPanel();
			table.ColumnCount = 2;
			table.RowCount = 5;
			table.Dock = DockStyle.Fill;
			table.Padding = new Padding(8);
			table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

			this._PrefixComboBox.Items.AddRange(new object[] { Resource.Mister, Resource.Miss, Resource.Doctor, Resource.Professor, Resource.Comrade });
			this._PrefixComboBox.DropDownStyle = ComboBoxStyle.DropDown;

			this._AddRow(table, 0, "Prefix", this._PrefixComboBox);
			this._AddRow(table, 1, "Given name", this._GivenNameTextBox);
			this._AddRow(table, 2, "Middle name", this._MiddleNameTextBox);
			this._AddRow(table, 3, "Surname", this._SurnameTextBox);

			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Dock = DockStyle.Fill;
			buttons.AutoSize = true;

			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;

			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			table.Controls.Add(buttons, 0, 4);
			table.SetColumnSpan(buttons, 2);

			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.Controls.Add(table);
			this.ClientSize = new Size(360, 170);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = Resource.Name;

			this.ResumeLayout(false);
		}

		private void _AddRow(TableLayoutPanel table, int row, string caption, Control editor) {
			Label label = new Label();
			label.Text = caption;
			label.AutoSize = true;
			label.Anchor = AnchorStyles.Left;

			editor.Dock = DockStyle.Fill;

			table.Controls.Add(label, 0, row);
			table.Controls.Add(editor, 1, row);
		}
	}
}
