/*
 * A user control that wraps one ProgressBar and exposes its maximum, step, value, visibility and
 * step advance through IProgress. Every member first checks the bar's InvokeRequired. If it is
 * true, the member passes SynchronizeInvoker.Invoke a lambda that repeats the same access, and the
 * bar is only touched directly once InvokeRequired is false. The bar is the only state, and it is
 * created by InitializeComponent in the constructor.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

using Dravodor.JalmeZo.EDMS.Reporting.Plugin.Interface;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.Components {
    /// <summary>
    /// Компонент "Progress".
    /// </summary>
    internal partial class Progress : UserControl, IProgress {
        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public Progress() {
            InitializeComponent();
        }

        
        public int Maximum {
            get {
                if (progressBar.InvokeRequired) {
                    // The getter passes the control itself as the target and the setter passes the
                    // bar; both are created together by InitializeComponent.
                    return SynchronizeInvoker.Invoke(this, () => Maximum);
                }
                else {
                    return progressBar.Maximum;
                }
            }
            set {
                if (progressBar.InvokeRequired) {
                    SynchronizeInvoker.Invoke(progressBar, () => { Maximum = value; });
                }
                else {
                    // On a WinForms ProgressBar, a negative maximum throws
                    // ArgumentOutOfRangeException, and a maximum below the current Value pulls
                    // Value down to match.
                    progressBar.Maximum = value;
                }
            }
        }

        public int Step {
            get {
                if (progressBar.InvokeRequired) {
                    return SynchronizeInvoker.Invoke(this, () => Step);
                }
                else {
                    return progressBar.Step;
                }
            }
            set {
                if (progressBar.InvokeRequired) {
                    SynchronizeInvoker.Invoke(progressBar, () => { Step = value; });
                }
                else {
                    progressBar.Step = value;
                }
            }
        }

        public int Value {
            get {
                if (progressBar.InvokeRequired) {
                    return SynchronizeInvoker.Invoke(this, () => Value);
                }
                else {
                    return progressBar.Value;
                }
            }
            set {
                if (progressBar.InvokeRequired) {
                    SynchronizeInvoker.Invoke(progressBar, () => { Value = value; });
                }
                else {
                    // A value outside the bar's Minimum to Maximum range throws
                    // ArgumentOutOfRangeException, so set Maximum first.
                    progressBar.Value = value;
                }
            }
        }

        /// <summary>
        /// This hides Control.Visible with new, so only callers holding a Progress or an IProgress
        /// reach it; it shows or hides the inner bar, not the user control.
        /// </summary>
        public new bool Visible {
            get {
                if (progressBar.InvokeRequired) {
                    return SynchronizeInvoker.Invoke(this, () => Visible);
                }
                else {
                    return progressBar.Visible;
                }
            }
            set {
                if (progressBar.InvokeRequired) {
                    SynchronizeInvoker.Invoke(progressBar, () => { Visible = value; });
                }
                else {
                    progressBar.Visible = value;
                }
            }
        }

        public void PerformStep() {
            if (progressBar.InvokeRequired) {
                SynchronizeInvoker.Invoke(progressBar, () => { PerformStep(); });
                // Return here so the direct call below runs only when no marshalling was needed.
                return;
            }
            // The bar adds Step to Value and stops at Maximum: with Maximum 100, Step 30 and Value
            // 90, Value becomes 100.
            progressBar.PerformStep();
            return;
        }
    }
}
