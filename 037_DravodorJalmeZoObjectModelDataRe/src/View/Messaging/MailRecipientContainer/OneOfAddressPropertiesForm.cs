/*
 * Shows one recipient's name, address and address type in read-only text boxes. The constructor
 * builds the layout from resources, applies the shared font, and then fills the boxes with the
 * values passed in. CloseButton is also the CancelButton and returns Cancel, so Escape closes the
 * dialog as well.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer
{
  public class OneOfAddressPropertiesForm : Form
  {
    private IContainer components = null;

    private Label NameLabel;

    private Label AddressLabel;

    private Label AddressTypeLabel;

    private TextBox NameTextBox;

    private TextBox AddressTextBox;

    private TextBox AddressTypeTextBox;

    private Panel panelLabels;

    private Panel panelTextEditors;

    private Button CloseButton;

    public OneOfAddressPropertiesForm(string recipientName, string recipientAddress, string addressType)
		{
			InitializeComponent();
			FontApplier.ApplyFont(this);
			NameTextBox.Text = recipientName;
			AddressTextBox.Text = recipientAddress;
			AddressTypeTextBox.Text = addressType;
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(OneOfAddressPropertiesForm));
			NameLabel = new Label();
			AddressLabel = new Label();
			AddressTypeLabel = new Label();
			NameTextBox = new TextBox();
			AddressTextBox = new TextBox();
			AddressTypeTextBox = new TextBox();
			panelLabels = new Panel();
			panelTextEditors = new Panel();
			CloseButton = new Button();
			panelLabels.SuspendLayout();
			panelTextEditors.SuspendLayout();
			SuspendLayout();

			resources.ApplyResources(NameLabel, "NameLabel");
			NameLabel.Name = "NameLabel";

			resources.ApplyResources(AddressLabel, "AddressLabel");
			AddressLabel.Name = "AddressLabel";

			resources.ApplyResources(AddressTypeLabel, "AddressTypeLabel");
			AddressTypeLabel.Name = "AddressTypeLabel";

			resources.ApplyResources(NameTextBox, "NameTextBox");
			NameTextBox.Name = "NameTextBox";
			NameTextBox.ReadOnly = true;

			resources.ApplyResources(AddressTextBox, "AddressTextBox");
			AddressTextBox.Name = "AddressTextBox";
			AddressTextBox.ReadOnly = true;

			resources.ApplyResources(AddressTypeTextBox, "AddressTypeTextBox");
			AddressTypeTextBox.Name = "AddressTypeTextBox";
			AddressTypeTextBox.ReadOnly = true;

			resources.ApplyResources(panelLabels, "panelLabels");
			panelLabels.Controls.Add(NameLabel);
			panelLabels.Controls.Add(AddressLabel);
			panelLabels.Controls.Add(AddressTypeLabel);
			panelLabels.Name = "panelLabels";

			resources.ApplyResources(panelTextEditors, "panelTextEditors");
			panelTextEditors.Controls.Add(CloseButton);
			panelTextEditors.Controls.Add(NameTextBox);
			panelTextEditors.Controls.Add(AddressTextBox);
			panelTextEditors.Controls.Add(AddressTypeTextBox);
			panelTextEditors.Name = "panelTextEditors";

			resources.ApplyResources(CloseButton, "CloseButton");
			CloseButton.DialogResult = DialogResult.Cancel;
			CloseButton.Name = "CloseButton";
			CloseButton.UseVisualStyleBackColor = true;

			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = CloseButton;
			Controls.Add(panelTextEditors);
			Controls.Add(panelLabels);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "OneOfAddressPropertiesForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			panelLabels.ResumeLayout(false);
			panelLabels.PerformLayout();
			panelTextEditors.ResumeLayout(false);
			panelTextEditors.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
  }
}
