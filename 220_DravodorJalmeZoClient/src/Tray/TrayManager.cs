/*
 * Links a form to a notify icon and tells a single left click on the icon from a double click.
 * Setting AttachedForm once creates the icon and the click timer and starts tracking the form's
 * window state. Left clicks and double clicks raise a shared counter, and when the timer ticks the
 * count picks ActionOnSingleClick or OpenFormOnDoubleClick. The empty virtual hooks and
 * ContextMenuStrip are meant to be overridden, and Dispose unhooks every handler this class added.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.Client.Tray {
    public class TrayManager : Disposable {

        private NotifyIcon _NotifyIcon;

        public NotifyIcon NotifyIcon {
            get {
                return this._NotifyIcon;
            }
        }

        protected Form _AttachedForm;

        public Form AttachedForm {
            get {
                return this._AttachedForm;
            }
            // Can be set only once, because the notify icon already exists after the first set.
            // The icon goes into the form's component container when it has one.
            set {
                if (this._NotifyIcon != null) {
                    throw new InvalidOperationException();
                }
                this._AttachedForm = value;
                this._CreateNotifyIcon(this._AttachedForm.Container);
                this._SetupAttachedForm();
            }
        }

        private FormWindowState _AttachedFormInitialState;

        /// <summary>
        /// A Minimized starting state is saved as Normal, so restoring a minimized form never
        /// leaves it minimized.
        /// </summary>
        private void _SetupAttachedForm() {
            this._AttachedFormInitialState = this.AttachedForm.WindowState;
            if (this._AttachedFormInitialState == FormWindowState.Minimized) {
                this._AttachedFormInitialState = FormWindowState.Normal;
            }
            this.AttachedForm.SizeChanged += new EventHandler(this.AttachedForm_SizeChanged);
        }

        /// <summary>
        /// The derived hooks run first. Then the last non-minimized state is saved, so a form
        /// maximized before minimizing comes back maximized.
        /// </summary>
        private void AttachedForm_SizeChanged(object sender, EventArgs e) {
            this.UpdateShowInTaskbarFormState();
            this.UpdateMenuItems();
            if (this.AttachedForm.WindowState != FormWindowState.Minimized) {
                this._AttachedFormInitialState = this.AttachedForm.WindowState;
            }
        }

        protected virtual void UpdateShowInTaskbarFormState() {
        }

        protected virtual void UpdateMenuItems() {
        }

        /// <summary>
        /// The ContextMenuStrip getter is read only here. In the base class it yields a new, empty
        /// strip. The timer is the Windows Forms timer, so its Tick runs on the UI thread.
        /// </summary>
        protected void _CreateNotifyIcon(IContainer container) {
            if (this._NotifyIcon != null) {
                throw new InvalidOperationException();
            }
            if (container != null) {
                this._NotifyIcon = new NotifyIcon(container);
            } else {
                this._NotifyIcon = new NotifyIcon();
            }
            this._NotifyIcon.ContextMenuStrip = this.ContextMenuStrip;
            this._NotifyIcon.MouseDoubleClick += new MouseEventHandler(this.NotifyIcon_MouseDoubleClick);
            this._NotifyIcon.MouseClick += new MouseEventHandler(this.NotifyIcon_MouseClick);
            this._MouseClickTimer = new Timer();
            this._MouseClickTimer.Tick += new EventHandler(this._MouseClickTimer_Tick);
            // The 300 ms window is how long further clicks can still join the current count.
            this._MouseClickTimer.Interval = 300;
        }

        /// <summary>
        /// The first left click in a window resets the count and starts the timer. The second check
        /// is then true, so that click counts as 1.
        /// </summary>
        protected virtual void NotifyIcon_MouseClick(object sender, MouseEventArgs e) {
            if (e.Button != MouseButtons.Left) {
                return;
            }
            if (!this._MouseClickTimer.Enabled) {
                this._Clicks = 0;
                this._MouseClickTimer.Start();
            }
            if (this._MouseClickTimer.Enabled) {
                this._Clicks++;
            }
        }

        /// <summary>
        /// A double click adds to the count of the current window, so the tick sees more than 1.
        /// </summary>
        protected virtual void NotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e) {
            if (e.Button != MouseButtons.Left) {
                return;
            }
            this._Clicks++;
        }

        protected virtual void ActionOnSingleClick() {
        }

        private int _Clicks;

        private Timer _MouseClickTimer;

        /// <summary>
        /// The count is at least 1 whenever the timer runs. For example, 1 at the tick runs the
        /// single-click action, while 2 (click plus double click) runs the double-click action.
        /// Either way the timer stops and waits for the next first click.
        /// </summary>
        private void _MouseClickTimer_Tick(object sender, EventArgs e) {
            if (this._Clicks == 1) {
                this.ActionOnSingleClick();
                this._MouseClickTimer.Stop();
            }
            if (this._Clicks > 1) {
                this._MouseClickTimer.Stop();
                this.OpenFormOnDoubleClick();
            }
        }

        protected virtual void OpenFormOnDoubleClick() {
        }

        protected virtual ContextMenuStrip ContextMenuStrip {
            get {
                return new ContextMenuStrip();
            }
        }

        /// <summary>
        /// Restoring uses the saved state, which is never Minimized.
        /// </summary>
        protected virtual void ToggelAttachedFormWindowState() {
            if (this.AttachedForm.WindowState == FormWindowState.Minimized) {
                this.AttachedForm.WindowState = this._AttachedFormInitialState;
                return;
            }
            this.AttachedForm.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Handlers are removed before disposal, so no event can reach a half-disposed manager.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (this._NotifyIcon != null) {
                this._NotifyIcon.MouseClick -= new MouseEventHandler(this.NotifyIcon_MouseClick);
                this._NotifyIcon.MouseDoubleClick -= new MouseEventHandler(this.NotifyIcon_MouseDoubleClick);
                this._NotifyIcon.Dispose();
                this._NotifyIcon = null;
            }
            if (this._MouseClickTimer != null) {
                this._MouseClickTimer.Stop();
                this._MouseClickTimer.Tick -= new EventHandler(this._MouseClickTimer_Tick);
                this._MouseClickTimer.Dispose();
            }
            if (this._AttachedForm != null) {
                this._AttachedForm.SizeChanged -= new EventHandler(this.AttachedForm_SizeChanged);
            }
            this._AttachedForm = null;
            base.Dispose(disposing);
        }
    }
}
