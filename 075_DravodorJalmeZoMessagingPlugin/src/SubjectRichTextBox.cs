/*
 * Rich text box for a message subject in which copy, cut and paste go through plain text only,
 * whether started from keys or from its own context menu. Copy and cut place only SelectedText on
 * the clipboard. Paste inserts only in text format. Menu items are enabled per right-click from
 * the selection, the clipboard and ReadOnly. ShutDown and Dispose tear down the menu.
 */
using System;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
	using System.Windows.Forms;
	using System.ComponentModel;
	using Dravodor.FUIS.Controls;
	using Dravodor.FUIS.Controls.RichTextBoxExtended;

	internal class SubjectRichTextBox : RichTextBoxExtended
	{
		public SubjectRichTextBox()
		{
			InitializeComponent();
			InitializeContextMenu();
		}

		/// <summary>
		/// Adding to the container lets the designer's container dispose this box together with its
		/// owner.
		/// </summary>
		public SubjectRichTextBox(IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
			InitializeContextMenu();
		}

		private void InitializeContextMenu()
		{
			// Item indexes 0, 1 and 2 are copy, paste and cut; OnMouseDown and ShutDown address
			// the items by these positions.
			ContextMenuStrip = new ContextMenuStrip();
			ContextMenuStrip.Items.Add(Resource.CopyText, Resource.CopyImage);
			ContextMenuStrip.Items[0].Click += new EventHandler(Copy_Click);
			ContextMenuStrip.Items.Add(Resource.PasteText, Resource.PasteImage);
			ContextMenuStrip.Items[1].Click += new EventHandler(Paste_Click);
			ContextMenuStrip.Items.Add(Resource.CutText, Resource.CutImage);
			ContextMenuStrip.Items[2].Click += new EventHandler(Cut_Click);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Copy keys are taken over here, and returning true keeps the base control from
			// running its own rich-format copy.
			if (keyData == (Keys.Control | Keys.C) || keyData == (Keys.Control | Keys.Insert))
			{
				_ProcessCopy();
				return true;
			}
			// Cut keys are always consumed, so in read-only mode they do nothing at all.
			if (keyData == (Keys.Shift | Keys.Delete) || keyData == (Keys.Control | Keys.X))
			{
				if (!ReadOnly)
				{
					_ProcessCut();
				}
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void Copy_Click(object sender, EventArgs e)
		{
			_ProcessCopy();
		}

		private void Paste_Click(object sender, EventArgs e)
		{
			_ProcessClipboardPaste();
		}

		private void Cut_Click(object sender, EventArgs e)
		{
			_ProcessCut();
		}
		
		private void _ProcessCopy()
		{
			// Passing true keeps the data after the application exits, and the call retries up to
			// 5 times, 500 ms apart, if the clipboard is busy.
			Clipboard.SetDataObject(SelectedText, true, 5, 500);
		}

		private void _ProcessCut()
		{
			_ProcessCopy();
			SelectedText = string.Empty;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && ContextMenuStrip != null)
			{
				// Menu state is refreshed on each right-click: copy needs a selection, paste needs
				// text on the clipboard and an editable box, and cut needs both a selection and an
				// editable box.
				ContextMenuStrip.Items[0].Enabled = !string.IsNullOrEmpty(SelectedText);
				ContextMenuStrip.Items[1].Enabled = Clipboard.ContainsText() && !ReadOnly;
				ContextMenuStrip.Items[2].Enabled = !string.IsNullOrEmpty(SelectedText) && !ReadOnly;
			}
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Hides the base property so that setting it also changes the look: ButtonFace with no
		/// border when read-only, and Window with a 3D border when editable.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				return base.ReadOnly;
			}
			set
			{
				base.ReadOnly = value;			
				BackColor = value ? System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ButtonFace) : System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Window);
				BorderStyle = value ? BorderStyle.None : BorderStyle.Fixed3D;
			}
		}

		/// <summary>
		/// Unhooks the menu handlers, detaches and disposes the menu, then empties the text and
		/// clears Modified. Removing a new delegate works because delegates compare equal by target
		/// and method.
		/// </summary>
		public void ShutDown()
		{
			if (ContextMenuStrip != null && ContextMenuStrip.Items.Count > 0)
			{
				ContextMenuStrip.Items[0].Click -= new EventHandler(Copy_Click);
				ContextMenuStrip.Items[1].Click -= new EventHandler(Paste_Click);
				ContextMenuStrip.Items[2].Click -= new EventHandler(Cut_Click);
			}
			ContextMenuStrip contextMenu = ContextMenuStrip;
			ContextMenuStrip = null;
			if (contextMenu != null)
			{
				contextMenu.Dispose();
			}
			
			Clear();
			Modified = false;
		}

		/// <summary>
		/// Shift+Insert and Ctrl+V are routed to the plain-text paste and marked handled.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Insert:
					if (e.Shift)
					{
						_ProcessClipboardPaste();
						e.Handled = true;
					}
					break;
				case Keys.V:
					if (e.Control)
					{
						_ProcessClipboardPaste();
						e.Handled = true;
					}
					break;
			}
			base.OnKeyDown(e);
		}

		private void _ProcessClipboardPaste()
		{
			if (!Clipboard.ContainsText())
			{
				return;
			}
			// Pasting in the Text format inserts only plain text, which drops any formatting the
			// source carried.
			DataFormats.Format format = DataFormats.GetFormat(DataFormats.Text);
			Paste(format);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.DetectUrls = false;
		}
		#endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Also disposes the context menu in case ShutDown was never called.
			if (disposing && ContextMenuStrip != null)
			{
				ContextMenuStrip.Dispose();
			}
			base.Dispose(disposing);
		}

		private IContainer components;
	}
}
