using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;


using Dravodor.FUIS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
	/// <summary>
	/// This class represents a user control that is responsible for 
	/// displaying/hiding view/filter informations, which are displayed 
	/// at the top of the View-Layout in the View-Tab.
	/// </summary>
	public class ViewsFilterInfoControl : UserControl
	{
		public ViewsFilterInfoControl()
			: base()
		{
			this.InitializeComponent();

			this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
		}

		//************************************************************************
		// Event Handling
		//************************************************************************

		#region Event Handling

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			// Without a view name, the label and the strip's minimum size are left as they are.
			if (!_TextExist)
			{
				return;
			}

			Size size;

			// Change ViewName label width.
			if (_ViewNameLabel.MinimumSize.Width < (this.Width / 2) && _ViewNameLabelRequiredWidth > _ViewNameLabel.Size.Width
				|| _ViewNameLabel.Size.Width > (this.Width / 2) && _ViewNameLabel.Size.Width >= (_ViewNameLabelRequiredWidth / 2))
			{
				Size tempSize = Size.Empty;
				tempSize.Width = (this.Width / 2);
				_ViewNameLabel.Size = tempSize;
			}

			// Change this control's min size.
			size = this.MinimumSize;
			// Keeps the strip from getting narrower than the name label plus the toolbar, with 10
			// pixels to spare.
			size.Width = _ViewNameLabel.Size.Width + _ViewContextMenu.Width + 10;
			this.MinimumSize = size;
		}
		#endregion Event Handling

		//************************************************************************
		// Public Methods
		//************************************************************************

		#region Public Methods

		public String ViewName
		{
			set
			{
				_ViewNameLabel.Text = value;

				Size tempSize = Size.Empty;
				if (!String.IsNullOrEmpty(value))
				{
					_TextExist = true;

					Size textSize = GdiTextUtils.MeasureText(Rectangle.Empty, _ViewNameLabel.Font, (int)TextFormatFlags.SingleLine, value);

					// The measured text plus 23 pixels of padding is remembered for OnSizeChanged.
					// For text measuring 300 in a 400-wide strip, this stores 323 and the label
					// gets 200.
					tempSize.Width = _ViewNameLabelRequiredWidth = textSize.Width + 23;
					if (tempSize.Width > (this.Width / 2))
					{
						tempSize.Width = (this.Width / 2);
					}
				}
				else
				{
					_TextExist = false;
				}

				// MinimumSize is set before Size, so a smaller Size is not held up by the previous
				// minimum. Empty text collapses the label to zero width.
				_ViewNameLabel.MinimumSize = tempSize;
				_ViewNameLabel.Size = tempSize;
			}
		}

		public String ViewNameLableToolTipText
		{
			set
			{
				_Tooltip.SetToolTip(_ViewNameLabel, value);
			}
		}

		public String FilterText
		{
			set
			{
				String filterText = value;

				// With no filter, the name label sizes to its own text instead of the width set by
				// ViewName.
				if (String.IsNullOrEmpty(filterText))
				{
					_ViewNameLabel.AutoSize = true;
				}
				else
				{
					_ViewNameLabel.AutoSize = false;
				}

				_FilterLabel.Text = filterText;
			}
		}

		public String FilterToolTipText
		{
			set
			{
				_Tooltip.SetToolTip(_FilterLabel, value);
			}
		}

		public ToolStripItem SplitButton
		{
			get
			{
				// In case we only have 1 item, that is from our split button project
				// it will be returning that, otherwise it will be returning null.
				if (_ViewContextMenu.Items.Count == 0)
				{
					return null;
				}
				else
				{
					return _ViewContextMenu.Items[0];
				}
			}
			set
			{
				// Here we make sure that the split button has only 1 object which is our
				// menu button from which user can show filters. Currently the value is 
				// considered button so that's what we add to our contextualmenu.
				if (_ViewContextMenu.Items.Count == 0)
				{
					_ViewContextMenu.SuspendLayout();
					_ViewContextMenu.Items.Clear();
					_ViewContextMenu.Items.Add(value);
					this.IsInitialized = true;
					_ViewContextMenu.ResumeLayout(true);
				}
			}
		}

		public void ClearToolstrip()
		{
			_ViewContextMenu.SuspendLayout();
			_ViewContextMenu.Items.Clear();
			// Lets the next SplitButton assignment be accepted.
			this.IsInitialized = false;
			_ViewContextMenu.ResumeLayout(true);
		}

		public bool IsInitialized { get; set; }

		#endregion Public Methods

		#region Private Methods
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._FilterLabel = new System.Windows.Forms.Label();
			this._Tooltip = new System.Windows.Forms.ToolTip(this.components);
			this._ViewNameLabel = new System.Windows.Forms.Label();
			this._ViewContextMenu = new System.Windows.Forms.ToolStrip();
			this.SuspendLayout();
			// 
			// _FilterLabel
			// 
			this._FilterLabel.AutoEllipsis = true;
			this._FilterLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FilterLabel.Location = new System.Drawing.Point(169, 0);
			this._FilterLabel.Name = "_FilterLabel";
			this._FilterLabel.Size = new System.Drawing.Size(198, 28);
			this._FilterLabel.TabIndex = 0;
			this._FilterLabel.Text = "Filter Text";
			this._FilterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _ViewNameLabel
			// 
			this._ViewNameLabel.AutoEllipsis = true;
			this._ViewNameLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this._ViewNameLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._ViewNameLabel.Location = new System.Drawing.Point(0, 0);
			this._ViewNameLabel.Name = "_ViewNameLabel";
			this._ViewNameLabel.Size = new System.Drawing.Size(169, 28);
			this._ViewNameLabel.TabIndex = 1;
			this._ViewNameLabel.Text = "View Name Text";
			this._ViewNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _ViewContextMenu
			// 
			this._ViewContextMenu.AutoSize = false;
			this._ViewContextMenu.Dock = System.Windows.Forms.DockStyle.Right;
			this._ViewContextMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._ViewContextMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this._ViewContextMenu.Location = new System.Drawing.Point(367, 0);
			this._ViewContextMenu.Name = "_ViewContextMenu";
			this._ViewContextMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this._ViewContextMenu.Size = new System.Drawing.Size(33, 28);
			this._ViewContextMenu.TabIndex = 0;
			this._ViewContextMenu.Text = "toolStrip1";
			// 
			// ViewsFilterInfoControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._FilterLabel);
			this.Controls.Add(this._ViewContextMenu);
			this.Controls.Add(this._ViewNameLabel);
			this.Name = "ViewsFilterInfoControl";
			this.Size = new System.Drawing.Size(400, 28);
			this.ResumeLayout(false);

		}

		#endregion Windows Form Designer generated code

		#endregion Private Methods

		private int _ViewNameLabelRequiredWidth;
		private bool _TextExist = false;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Label _FilterLabel;
		private ToolTip _Tooltip;
		private Label _ViewNameLabel;
		private ToolStrip _ViewContextMenu;
	}
}
