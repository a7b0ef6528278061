/*
 * A user control for picking one PDF action from four radio buttons, each holding its PDFActions
 * value in Tag, plus a delete check box that only matters together with the attach-to-card button.
 * SelectedAction reads and writes this state, folding the attach button and a checked delete box
 * into AttachToDocumentCardAndDeleteBase and splitting that value back apart. Both Hidden flags
 * must be set before the control loads, because Load is the only place they become visibility.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.QRCodes.Plugin;

namespace Dravodor.JalmeZo.QRCodes.UI
{
	public class PdfActionControl
		: UserControl
	{
		#region Поля
		/// <summary>
		/// Filled in the constructor after InitializeComponent, so the buttons and their Tag values
		/// already exist; SelectedAction scans only these four buttons.
		/// </summary>
		private RadioButton[] _RadioButtons;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox _DeleteCheckBox;
		private System.Windows.Forms.RadioButton _SaveToCardRadioButton;
		private System.Windows.Forms.RadioButton _OpenRadioButton;
		private System.Windows.Forms.RadioButton _SaveToClipboardRadioButton;
		private System.Windows.Forms.RadioButton _SendByMailRadioButton;
		private System.Windows.Forms.GroupBox _ActionsGroupBox;

		#endregion

		public PdfActionControl()
		{
			InitializeComponent();

			_RadioButtons = new RadioButton[] {
				_OpenRadioButton,
				_SaveToCardRadioButton,
				_SaveToClipboardRadioButton,
				_SendByMailRadioButton
			};
		}

		#region Свойства

		public bool DeleteBaseFileHidden { get; set; }
		/// <summary>
		/// Возвращает или устанавливает прячется ли пункт Отправить по почте.
		/// </summary>
		public bool SendByMailHidden { get; set; }
		/// <summary>
		/// Возвращает или устанавливает выбранное действия.
		/// </summary>
		public PDFActions SelectedAction
		{
			get
			{
				// If no button is checked, the getter falls back to OpenFile.
				PDFActions action = PDFActions.OpenFile;
				foreach( RadioButton rb in _RadioButtons)
				{
					if( rb.Checked)
					{
						action = (PDFActions)rb.Tag;
						break;
					}
				}
				// The delete box counts only with the attach button and only when it is not
				// hidden, so a checked but hidden box still yields plain AttachToDocumentCard.
				if( action == PDFActions.AttachToDocumentCard && _DeleteCheckBox.Checked && !DeleteBaseFileHidden)
				{
					action = PDFActions.AttachToDocumentCardAndDeleteBase;
				}
				return action;
			}
			set
			{
				PDFActions action = value;
				// Split the combined action back into the AddToCard button and the delete box; the
				// box stays unchecked when hidden or for any other action.
				if( action == PDFActions.AttachToDocumentCardAndDeleteBase)
				{
					if( DeleteBaseFileHidden)
					{
						_DeleteCheckBox.Checked = false;
					}
					else
					{
						_DeleteCheckBox.Checked = true;
					}
					action = PDFActions.AttachToDocumentCard;
				}
				else
				{
					_DeleteCheckBox.Checked = false;
				}

				// An action that matches no button's Tag leaves the buttons as they were.
				foreach( RadioButton rb in _RadioButtons)
				{
					if( ((PDFActions)rb.Tag) == action)
					{
						rb.Checked = true;
						break;
					}
				}
			}
		}

		#endregion

		#region Методы

		private void PdfActionControl_Load( object sender, EventArgs e)
		{
			// These flags are read only here, so changing either one after Load has no visible
			// effect.
			_DeleteCheckBox.Visible = !DeleteBaseFileHidden;
			_SendByMailRadioButton.Visible = !SendByMailHidden;
		}

		#region Designer

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing);
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( PdfActionControl));
			this._DeleteCheckBox = new System.Windows.Forms.CheckBox();
			this._SaveToCardRadioButton = new System.Windows.Forms.RadioButton();
			this._OpenRadioButton = new System.Windows.Forms.RadioButton();
			this._SaveToClipboardRadioButton = new System.Windows.Forms.RadioButton();
			this._SendByMailRadioButton = new System.Windows.Forms.RadioButton();
			this._ActionsGroupBox = new System.Windows.Forms.GroupBox();
			this._ActionsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _DeleteCheckBox
			// 
			resources.ApplyResources( this._DeleteCheckBox, "_DeleteCheckBox");
			this._DeleteCheckBox.Name = "_DeleteCheckBox";
			this._DeleteCheckBox.UseVisualStyleBackColor = true;
			// 
			// _SaveToCardRadioButton
			// 
			resources.ApplyResources( this._SaveToCardRadioButton, "_SaveToCardRadioButton");
			this._SaveToCardRadioButton.Name = "_SaveToCardRadioButton";
			this._SaveToCardRadioButton.TabStop = true;
			this._SaveToCardRadioButton.UseVisualStyleBackColor = true;
			this._SaveToCardRadioButton.Tag = PDFActions.AttachToDocumentCard;
			// 
			// _OpenRadioButton
			// 
			resources.ApplyResources( this._OpenRadioButton, "_OpenRadioButton");
			this._OpenRadioButton.Checked = true;
			this._OpenRadioButton.Name = "_OpenRadioButton";
			this._OpenRadioButton.TabStop = true;
			this._OpenRadioButton.UseVisualStyleBackColor = true;
			this._OpenRadioButton.Tag = PDFActions.OpenFile;
			// 
			// _SaveToClipboardRadioButton
			// 
			resources.ApplyResources( this._SaveToClipboardRadioButton, "_SaveToClipboardRadioButton");
			this._SaveToClipboardRadioButton.Name = "_SaveToClipboardRadioButton";
			this._SaveToClipboardRadioButton.UseVisualStyleBackColor = true;
			this._SaveToClipboardRadioButton.Tag = PDFActions.SaveToClipboard;
			// 
			// _SendByMailRadioButton
			// 
			resources.ApplyResources( this._SendByMailRadioButton, "_SendByMailRadioButton");
			this._SendByMailRadioButton.Name = "_SendByMailRadioButton";
			this._SendByMailRadioButton.UseVisualStyleBackColor = true;
			this._SendByMailRadioButton.Tag = PDFActions.SendByEmail;
			// 
			// _ActionsGroupBox
			// 
			this._ActionsGroupBox.Controls.Add( this._DeleteCheckBox);
			this._ActionsGroupBox.Controls.Add( this._SaveToCardRadioButton);
			this._ActionsGroupBox.Controls.Add( this._OpenRadioButton);
			this._ActionsGroupBox.Controls.Add( this._SaveToClipboardRadioButton);
			this._ActionsGroupBox.Controls.Add( this._SendByMailRadioButton);
			resources.ApplyResources( this._ActionsGroupBox, "_ActionsGroupBox");
			this._ActionsGroupBox.Name = "_ActionsGroupBox";
			this._ActionsGroupBox.TabStop = false;
			// 
			// PdfActionControl
			// 
			resources.ApplyResources( this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this._ActionsGroupBox);
			this.Name = "PdfActionControl";
			this.Load += new System.EventHandler(this.PdfActionControl_Load);
			this._ActionsGroupBox.ResumeLayout( false);
			this._ActionsGroupBox.PerformLayout();
			this.ResumeLayout( false);
		}
		#endregion

		#endregion
	}
}
