/*
 * Wraps a multiline text box with a gray label overlaid as a placeholder. The label shows when
 * focus leaves the box empty and hides when focus returns. Callers reach both controls through the
 * properties to set text and label content.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.BaseAuthorExecutorForm
{
	[Browsable(false), ToolboxItem(false)]
	public class TextBoxUserControl : UserControl
	{
		public TextBoxUserControl()
		{
			InitializeComponent();
			_TextBox.GotFocus += _TextBox_GotFocus;
		   _TextBox.LostFocus += _TextBox_LostFocus;
		}
		/// <summary>
		/// True only while the placeholder is shown after an empty focus loss, so GotFocus hides
		/// the label just in that case.
		/// </summary>
		private bool empty;
		private void _TextBox_LostFocus(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(_TextBox.Text))
			{
				empty = true;
				_Label.Visible = true;
			}
			else
			{
				empty = false;
			}
		}

	   
		private void _TextBox_GotFocus(object sender, EventArgs e)
		{
			if (empty)
			{
				empty = false;
				_Label.Visible = false;
			}
		}

		public TextBox TextBox
		{
			get
			{
				return _TextBox;
			}
		}
		public Label Label
		{
			get
			{
				return _Label;
			}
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
		/// The label starts hidden and is added before the text box, putting it on top, so the
		/// placeholder appears only after the first focus loss with empty text.
		/// </summary>
		private void InitializeComponent()
		{
			_TextBox = new TextBox();
			_Label = new Label();
			SuspendLayout();
			_TextBox.Dock = DockStyle.Fill;
			_TextBox.Location = new Point(0, 0);
			_TextBox.Multiline = true;
			_TextBox.Name = "_TextBox";
			_TextBox.Size = new Size(329, 81);
			_TextBox.TabIndex = 1;
			_Label.Anchor = AnchorStyles.None;
			_Label.AutoSize = true;
			_Label.BackColor = SystemColors.Window;
			_Label.ForeColor = Color.Gray;
			_Label.Location = new Point(12, 35);
			_Label.Name = "_Label";
			_Label.Size = new Size(37, 13);
			_Label.TabIndex = 2;
			_Label.Visible = false;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_Label);
			Controls.Add(_TextBox);
			Name = "TextBoxUserControl";
			Size = new Size(329, 81);
			ResumeLayout(false);
			PerformLayout();
		}

		private IContainer components;
		private TextBox _TextBox;
		private Label _Label;
	}
}
