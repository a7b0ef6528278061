/*
 * Hosts one recipient line: an address book button, or a label in read-only mode, beside a
 * RichTextBox2 holding addresses separated by ";". Dirty, ReadOnly and the recipients container
 * pass straight through to that box. Its events are relayed outward: text changes of the inner
 * rich text box raise DirtyChanged, text changes of the box raise AddressTextChanged, and
 * selection changes raise SelectedItemChanged.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

	public class RecipientListControl : UserControl, IRecipientListControl
	{
		#region Fields

		private MailField _MailField = MailField.None;

		/// <summary>
		/// The label's designer Y, kept so ReadOnly can shift the label and later restore it
		/// without drift.
		/// </summary>
		private int _OriginalLabelYLocation;

		private IMailRecipientsContainer _MailRecipientsContainer;

		private IContainer components = null;

		private Button AddressBookButton;

		private RichTextBox2 AddressesText;

		private Label _Label;

		#endregion Fields

    #region #events
    public event EventHandler DirtyChanged;
    #endregion

		#region Public constructors

		public RecipientListControl()
		{
			InitializeComponent();
			_OriginalLabelYLocation = _Label.Location.Y;
			// Every flat-style state color matches the control background, so a flat button blends
			// into the control in each state.
			AddressBookButton.FlatAppearance.BorderColor = BackColor;
			AddressBookButton.FlatAppearance.CheckedBackColor = BackColor;
			AddressBookButton.FlatAppearance.MouseDownBackColor = BackColor;
			AddressBookButton.FlatAppearance.MouseOverBackColor = BackColor;
			RichTextBox.RichTextBox.TextChanged += RichTextBox_TextChanged;
			AddressesText.SelectedItemChanged +=AddressesText_SelectedItemChanged;
		}

		public event EventHandler SelectedItemChanged;

		void AddressesText_SelectedItemChanged(object sender, EventArgs e)
		{
			// Passes on the box's own sender rather than this control.
			if (SelectedItemChanged != null)
				SelectedItemChanged(sender, e);
		}

		public IMailRecipientsContainer MailRecipientsContainer
		{
			get
			{
				return _MailRecipientsContainer;
			}
			internal set
			{
				// Assigns the field and the box in one statement so both refer to the same
				// container.
				AddressesText.MailRecipientsContainer = _MailRecipientsContainer = value;
			}
		}

		#endregion Public constructors

		#region Internal and private methods

		#region Overriden methods

    void RichTextBox_TextChanged(object sender, EventArgs e)
    {
      OnDirtyChanged(EventArgs.Empty);
    }

    protected virtual void OnDirtyChanged(EventArgs e)
    {
      if (DirtyChanged != null)
      {
        DirtyChanged(this, e);
      }
    }

		/// <summary>
		/// Stored only for reading back through MailField, and starts as MailField.None.
		/// </summary>
		internal void SetMailField(MailField mailField)
		{
			_MailField = mailField;
		}

		#endregion Overriden methods

		#endregion Internal and private methods

		#region LabelText

		/// <summary>
		/// Write-only; the same text goes to the button and the label, so whichever is visible
		/// shows it.
		/// </summary>
		public string LabelText
		{
			set
			{
				AddressBookButton.Text = value;
				_Label.Text = value;
			}
		}

		#endregion LabelText

		public Button Button
		{
			get
			{
				return AddressBookButton;
			}
		}

		public IRichTextBox RichTextBox
		{
			get { return AddressesText; }
		}

		public bool Dirty
		{
			get
			{
				return AddressesText.Dirty;
			}
			set
			{
				AddressesText.Dirty = value;
			}
		}

    public bool ReadOnly
	  {
	    // Read from the address box, which keeps the mode whether or not a parent is shown.
	    get
	    {
	      return AddressesText.ReadOnly;
	    }
      set
      {
      	// With true, the label shows and the button hides, and the label moves from its designer Y
      	// of 6 to 5; false hides the label, shows the button and puts the label back at 6.
      	var showLabel = value;
      	_Label.Visible = showLabel;
				AddressBookButton.Visible = !value;
				AddressesText.ReadOnly = value;

				var p = _Label.Location;
				//When showing the label, the text seems moved to top by one line, so we add one to Y.
				p.Y = value ? _OriginalLabelYLocation - 1 : _OriginalLabelYLocation;
        _Label.Location = p;
      }
	  }

    public Control Control
    {
			get
			{
				return this;
			}
    }

    public MailField MailField
    {
			get
			{
				return _MailField;
			}
    }

		internal event EventHandler AddressTextChanged;

		private void AddressesText_TextChanged(object sender, EventArgs e)
		{
			if (AddressTextChanged != null)
				AddressTextChanged(this, EventArgs.Empty);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			AddressBookButton = new Button();
			_Label = new Label();
			AddressesText = new RichTextBox2();
			SuspendLayout();

			AddressBookButton.FlatAppearance.BorderSize = 0;
			AddressBookButton.Location = new Point(0, 1);
			AddressBookButton.Margin = new Padding(0);
			AddressBookButton.Name = "AddressBookButton";
			AddressBookButton.Size = new Size(74, 23);
			AddressBookButton.TabIndex = 0;
			AddressBookButton.TabStop = false;

			_Label.AutoSize = true;
			_Label.Location = new Point(4, 6);
			_Label.Name = "_Label";
			_Label.Size = new Size(16, 13);
			_Label.TabIndex = 2;
			_Label.Text = "   ";
			_Label.Visible = false;

			AddressesText.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			AddressesText.BackColor = SystemColors.Window;
			AddressesText.DetectUrls = false;
			AddressesText.Dirty = false;
			AddressesText.HideSelection = false;
			AddressesText.Location = new Point(77, 3);
			AddressesText.Margin = new Padding(3, 3, 0, 3);
			AddressesText.Multiline = false;
			AddressesText.Name = "AddressesText";
			AddressesText.Separator = ";";
			AddressesText.Size = new Size(281, 20);
			AddressesText.TabIndex = 1;
			AddressesText.Text = "";
			AddressesText.WordWrap = false;
			AddressesText.TextChanged += new EventHandler(AddressesText_TextChanged);

			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_Label);
			Controls.Add(AddressesText);
			Controls.Add(AddressBookButton);
			Margin = new Padding(3, 3, 0, 3);
			MinimumSize = new Size(358, 25);
			Name = "RecipientListControl";
			Size = new Size(358, 25);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
