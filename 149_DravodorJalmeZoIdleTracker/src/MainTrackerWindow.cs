/*
 * A hidden WinForms control whose window handle is handed to the native idle tracker through
 * IdleTrackerInit. Its window procedure catches the tracker's window-activated message and passes
 * the message's WParam, as a window handle, to UserWorkTracker.WorkTracker.ActivateWindow. Every
 * message, handled or not, still goes to the base procedure.
 */
namespace Dravodor.JalmeZo.IdleTracker {
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    using NativeMethods = Dravodor.JalmeZo.IdleTracker.PInvoke.IdleTracker;

    /// <summary>
    /// Main control for notification on Windows accessibility events.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Main control for notification on Windows accessibility events.
    /// </para>
    /// </remarks>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class MainTrackerWindow : UserControl {
        
        private System.ComponentModel.IContainer components;

        public MainTrackerWindow() {
            InitializeComponent();
        }

        protected override void WndProc(ref Message m) {
            // Only this one message number is handled. Any other message needs no work here.
            if(m.Msg == NativeMethods.WM_TRACKING_WINDOW_ACTIVATED) {
                UserWorkTracker
                               .WorkTracker
                               .ActivateWindow(m.WParam);
            }
            base.WndProc(ref m);
        }
        
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }

}
