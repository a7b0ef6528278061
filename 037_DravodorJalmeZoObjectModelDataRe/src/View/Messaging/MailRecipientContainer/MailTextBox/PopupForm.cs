/*
 * Shows a borderless, topmost list of selectable items without taking focus from the window that
 * opened it. ShowPopup makes sure a handle exists, shows the window without activating it, and
 * places it topmost at the given screen point. It then registers the form with InputSpy, and
 * HidePopup hides it and unregisters. While registered, moving the mouse over a PopupItem selects
 * that item, and a mouse-down on any window outside the popup and its children hides it. WndProc
 * refuses mouse activation, so clicking an item leaves focus where it was.
 */
using System.Windows.Forms;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox
{
    public class PopupForm : Form, IInputSpyMouseListener
    {
        private System.ComponentModel.IContainer components = null;

        private PopupItemsContainer popupItemsContainer1;

        public PopupForm()
        {
            InitializeComponent();

            // These settings run after InitializeComponent, so FixedToolWindow here replaces the
            // None set there.
            StartPosition = FormStartPosition.Manual;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;

            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public void ShowPopup(System.Drawing.Point point)
        {
            // The Win32 calls below need a real handle, even if the form has never been shown.
            if (!IsHandleCreated)
                CreateHandle();

            WinApi.ShowWindow(Handle, WinApi.SW_SHOWNOACTIVATE);
            ResumeLayout(true);
            WinApi.SetWindowPos(Handle, WinApi.HWND_TOPMOST, point.X, point.Y, Width, Height, WinApi.SWP_NOACTIVATE);
            // Pairs with the UnregisterListener call in HidePopup.
            InputSpy.RegisterListener(this);
            Invalidate(true);
        }

        public void HidePopup()
        {
            WinApi.ShowWindow(Handle, WinApi.SW_HIDE);
            InputSpy.UnregisterListener(this);
        }

        protected override void WndProc(ref Message m)
        {
            const int WM_MOUSEACTIVATE = 0x0021;
            if (m.Msg == WM_MOUSEACTIVATE)
            {
                // Returning before base.WndProc keeps the default handler from activating the form
                // on click.
                m.Result = new System.IntPtr(WinApi.MA_NOACTIVATE);

                return;
            }            

            base.WndProc(ref m);
        }

        public PopupItemsContainer ItemsContainer
        {
            get { return popupItemsContainer1; }
        }

        #region IInputSpyMouseListener Members

        public bool OnInputSpyMouseDown(InputSpyMouseEventArgs e)
        {

            // The popup hides only when the window under the pointer is known and is neither the
            // popup nor one of its children; a zero handle leaves it open.
            System.IntPtr hWnd = WinApi.WindowFromPoint(WinApi.POINT.FromPoint(e.Location));

            if (hWnd != System.IntPtr.Zero)
                if (hWnd != Handle)
                    if (WinApi.IsChild(Handle, hWnd) == 0)
                        HidePopup();


            return false;
        }

        public bool OnInputSpyMouseMove(InputSpyMouseEventArgs e)
        {
            System.IntPtr hWnd = WinApi.WindowFromPoint(WinApi.POINT.FromPoint(e.Location));
            if (hWnd == System.IntPtr.Zero)
                return false;

            // FromHandle gives null for a window with no PopupItem behind it, so only item windows
            // change the selection.
            PopupItem item = Control.FromHandle(hWnd) as PopupItem;
            if (item != null)
            {
                ItemsContainer.SetSelectedItem(item);
                item.DetermMousePos(e.Location);
                return true;
            }

            return false;
        }

        public bool OnInputSpyMouseUp(InputSpyMouseEventArgs e)
        {
            return false;
        }

        public bool OnInputSpyMouseWheel(InputSpyMouseEventArgs e)
        {
            return false;
        }

        #endregion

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
            popupItemsContainer1 = new PopupItemsContainer();
            SuspendLayout();

            popupItemsContainer1.AutoSize = true;
            popupItemsContainer1.Dock = DockStyle.Fill;
            popupItemsContainer1.Location = new System.Drawing.Point(0, 0);
            popupItemsContainer1.Name = "popupItemsContainer1";
            popupItemsContainer1.Size = new System.Drawing.Size(183, 175);
            popupItemsContainer1.TabIndex = 0;

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            ClientSize = new System.Drawing.Size(183, 175);
            ControlBox = false;
            Controls.Add(popupItemsContainer1);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CustomPopupForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.Manual;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
