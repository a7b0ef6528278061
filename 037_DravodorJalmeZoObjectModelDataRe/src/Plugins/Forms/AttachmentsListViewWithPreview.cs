/*
 * Provides an owner-drawn list control, exposed through IAttachmentsListViewWithPreview, that
 * draws rows with an optional 16-pixel icon, shows a per-row context menu and reports a preferred
 * height for its host. A right-button press records the hit row in _ContextMenuSelectedItem,
 * repaints, raises OnQueryContextMenu so a handler can assign ContextMenuStrip, then shows that
 * strip. The Closed handler clears the row and the strip again. While a row is recorded,
 * OnDrawItem highlights only that row.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.FUIS.WindowsFormsPatches.WindowsAPI;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary>
    /// Специальный ListView с предпросмотром и вертикальной линейкой
    /// </summary>
    internal class AttachmentsListViewWithPreview : ListView, IAttachmentsListViewWithPreview
    {
        [DllImport("user32")]
        public static extern bool ShowScrollBar(IntPtr hWnd, int wBar, bool bShow);

        #region Members
        /// <summary>
        /// Height captured by the first PrefferedAttachmentListViewHeight call and reused as the
        /// one-row unit; 0 means not captured yet, and later Height changes do not alter it.
        /// </summary>
        private int _InitialHeight = 0;
        #endregion

        #region Constructors
        public AttachmentsListViewWithPreview()
        {
            // Double buffering makes the owner-drawn rows paint off-screen, which reduces flicker
            // from the repeated Invalidate and Update calls around the context menu.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.DoubleBuffered = true;
        }
        #endregion
		
		#region IAttachmentsListViewWithPreview
		/// <summary>
		/// The Closed handler resets this to null after every menu, so an OnQueryContextMenu
		/// handler has to assign a strip each time.
		/// </summary>
		public override ContextMenuStrip ContextMenuStrip
		{
			get;
			set;
		}

		private ListViewItem _ContextMenuSelectedItem;
		public ListViewItem ContextMenuSelectedItem
		{
			get { return _ContextMenuSelectedItem; }
		}

		protected override void OnDrawItem(DrawListViewItemEventArgs e)
		{
			// Without OwnerDraw the default drawing is used and none of the highlighting below
			// applies.
			if (!OwnerDraw)
			{
				base.OnDrawItem(e);
				return;
			}

			int imgIndex = -1;
			if (e.Item.ImageIndex >= 0)
			{
				imgIndex = e.Item.ImageIndex;
			}
			else if (!string.IsNullOrEmpty(e.Item.ImageKey))
			{
				// An ImageIndex of 0 or more wins over ImageKey; an unknown key gives -1 and the
				// row is drawn without an icon.
				imgIndex = this.SmallImageList.Images.IndexOfKey(e.Item.ImageKey);
			}

			Rectangle textRect = e.Bounds;
			Rectangle imgRect = e.Bounds;
			// The icon takes a fixed 16 by 16 box at the row's top-left; the text moves 16 pixels
			// right only when an icon is found.
			imgRect.Width = 16;
			imgRect.Height = 16;
			if (imgIndex >= 0)
			{
				textRect.X += imgRect.Width;
				textRect.Width -= imgRect.Width;
			}

			//Text color
			Color textColor;
			// While a context-menu row is set, ordinary selection is ignored: with row 2 selected
			// and row 5 right-clicked, only row 5 is highlighted.
			if (ContextMenuSelectedItem != null && ReferenceEquals(ContextMenuSelectedItem, e.Item))
			{
				textColor = SystemColors.HighlightText;
				e.Graphics.FillRectangle(_HighlightSolidBrush, e.Bounds);
			}
			else if (e.Item.Selected && ContextMenuSelectedItem == null)
			{
				textColor = SystemColors.HighlightText;
				e.Graphics.FillRectangle(_HighlightSolidBrush, e.Bounds);
			}
			else
			{
				textColor = SystemColors.ControlText;
				e.DrawBackground();
			}

			//Draw text
			TextRenderer.DrawText(e.Graphics, e.Item.Text, e.Item.Font, textRect, textColor, TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);

			//Draw image
			if (imgIndex >= 0)
			{
				e.Graphics.DrawImage(this.SmallImageList.Images[imgIndex], imgRect);
			}
		}

		/// <summary>
		/// True, если горизонтальная полоса прокрутки присутствует
		/// </summary>
		public bool IsHorisontalScrollVisible
		{
			get
			{
				// If the state cannot be read, because support is absent or GetScrollBarInfo
				// fails, the bar is assumed visible.
				if (!Dravodor.FUIS.WindowsFormsPatches.WindowsAPI.Support.Present)
					return true;

				User.SCROLLBARINFO scrollInfo = new User.SCROLLBARINFO();
				scrollInfo.cbSize = Marshal.SizeOf(scrollInfo);
				if (User.GetScrollBarInfo(this.Handle, User.OBJID_HSCROLL, ref scrollInfo) == 0)
					return true;
				//We may skip checking buttons state

				if ((scrollInfo.rgstate[0] & User.STATE_SYSTEM_INVISIBLE) != 0) //Must be 0
					return false;
				if ((scrollInfo.rgstate[0] & User.STATE_SYSTEM_OFFSCREEN) != 0) //Must be 0
					return false;
				if ((scrollInfo.rgstate[0] & User.STATE_SYSTEM_UNAVAILABLE) != 0) //Must be 0
					return false;

				// Reached only when element 0 of rgstate, which describes the bar as a whole, is
				// neither invisible, offscreen nor unavailable.
				return true;
			}
		}

		protected override void WndProc(ref Message m)
		{
			//Intercept mouse button calls
			if (m.Msg == 513 || m.Msg == 516 || m.Msg == 519) //Mouse-left or mouse-right button pressed
			{
				// The hit test uses the current cursor position; presses on empty space return
				// without calling base, so the list never processes them.
				Point ptMouse = System.Windows.Forms.Cursor.Position;
				var info = this.HitTest(this.PointToClient(ptMouse));
				if (info.Item == null)
					return;

				if (m.Msg == 516)
				{
					// Mark the row and repaint synchronously so it appears highlighted before the
					// query handler and the menu run.
					_ContextMenuSelectedItem = info.Item;
					this.Invalidate();
					this.Update();

					if (OnQueryContextMenu != null)
					{
						OnQueryContextMenu.Invoke(this, EventArgs.Empty);
					}
					if (this.ContextMenuStrip == null)
					{
						_ContextMenuSelectedItem = null;
						this.Invalidate();
						this.Update();
						return;
					}
					
					// Each menu shown adds one Closed subscription, which ContextMenuStrip_Closed
					// removes before dropping the strip.
					this.ContextMenuStrip.Closed += new ToolStripDropDownClosedEventHandler(ContextMenuStrip_Closed);

					this.ContextMenuStrip.Show(System.Windows.Forms.Cursor.Position);
					return;
				}
			}
			base.WndProc(ref m);
		}

		void ContextMenuStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			// The mark is cleared and the list repainted before the null check, so the highlight
			// goes even if the strip was already removed.
			_ContextMenuSelectedItem = null;
			this.Invalidate();
			this.Update();

			if (this.ContextMenuStrip == null) return;

			this.ContextMenuStrip.Closed -= new ToolStripDropDownClosedEventHandler(ContextMenuStrip_Closed);
			this.ContextMenuStrip = null;
		}

		public InplaceFormCollectionContainerControl InplaceFormCollectionContainerControl
		{
			get;
			set;
		}

        /// <summary>
        /// Событие вызывается перед отображением ContextMenu. Задача обработчика - подготовить ContextMenu
        /// </summary>
        public event EventHandler OnQueryContextMenu;
		#endregion

        #region IAttachmentsListViewWithPreview Members
        /// <summary>
        /// Используется внешним кодом только чтобы добавить Layout
        /// </summary>
        public System.Windows.Forms.Control Control
        {
            get
            {
                return this;
            }
        }
		#endregion

        #region Static
        static readonly SolidBrush _HighlightSolidBrush = new SolidBrush(SystemColors.Highlight);

        private void HideBothScrollBars()
        {
            const uint SB_BOTH = 3;//  hides or shows both scroll bars.
            ShowScrollBar(this.Handle, (int)SB_BOTH, false);
        }

        /// <summary>
        /// Предпочитаемая высота ListView
        /// </summary>
        public int PrefferedAttachmentListViewHeight
        {
            get
            {
                // Any exception while measuring makes the property return 0.
                try
                {
                    if (_InitialHeight == 0)
                    {
                        _InitialHeight = this.Height;
                    }

                    if (this.Items.Count == 1)
                    {
                        using (Graphics g = this.CreateGraphics())
                        {
                            SizeF sz = new SizeF();
                            if (this.Items[0] != null)
                            {
                                sz = g.MeasureString(this.Items[0].Text, this.Items[0].Font);
                            }

                            // With one item, text wider than the width less 5 adds room for a
                            // horizontal scroll bar; otherwise both bars are hidden. E.g.
                            // 300-pixel text in a 250-pixel list gives initial height plus scroll
                            // bar height plus 3.
                            if (sz.Width > this.Width - 5)
                            {
                                return _InitialHeight + SystemInformation.HorizontalScrollBarHeight + 3;
                            }

                            this.HideBothScrollBars();
                        }

                        return _InitialHeight + 3;
                    }
                    else
                    {
                        // Each item whose bottom passes the height so far extends it to that
                        // bottom plus 2 and uses one of three extra rows; items in one row add
                        // nothing. E.g. 17-pixel rows from Y 0 give 19, 36, 53, 70, then stop: at
                        // most four rows.
                        int MaxRows = 3;
                        int NewHeight = 0;

                        //Подсчитываем вручную как это сделает Windows
                        for (int i = 0; i < this.Items.Count; i++)
                        {
                            ListViewItem lvi = this.Items[i];
                            if (lvi != null)
                            {
                                if (lvi.Index != -1)
                                {
                                    // An item scrolled above the top resets the height to the
                                    // one-row unit.
                                    if (lvi.Bounds.Y < 0)
                                    {
                                        NewHeight = _InitialHeight;
                                    }

                                    if (NewHeight == 0)
                                    {
                                        NewHeight = lvi.Bounds.Y + lvi.Bounds.Height + 2;
                                    }

                                    if (lvi.Bounds.Y + lvi.Bounds.Height > NewHeight)
                                    {
                                        NewHeight = lvi.Bounds.Y + lvi.Bounds.Height + 2;
                                        MaxRows--;
                                        if (MaxRows <= 0) break;
                                    }
                                }
                            }
                        }

                        //Если есть горизонтальная полоса прокрутки, то добавляем еще одну строку
                        if (this.IsHorisontalScrollVisible)
                            NewHeight += _InitialHeight;

                        // With no items the loop adds nothing, so the result is 4, plus one row
                        // unit if the scroll bar counts as visible.
                        NewHeight += 4;

                        return NewHeight;
                    }
                }
                catch { return 0; }
            }
        } 
        #endregion
        
        
    }
}
