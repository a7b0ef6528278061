/*
 * Wraps a docked ProgressBar in a UserControl that implements IProgress, so code on any thread can
 * drive it. Each property and PerformStep checks the bar's InvokeRequired and, when it is true,
 * hands a delegate that calls the same member to SynchronizeInvoker. Otherwise it works on the bar
 * directly. The getters pass the control itself to SynchronizeInvoker, while the setters and
 * PerformStep pass the bar.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EDMS.Reporting.Components
{
    using Dravodor.JalmeZo.EDMS.Reporting.Interface;
    using Dravodor.TemplateLibrary;

    public partial class Progress : UserControl, IProgress
    {
        #region Constructors (1)

        public Progress()
        {
            // Creates progressBar, which every member below dereferences, so this must run before
            // any of them is used.
            InitializeComponent();
        }

        #endregion

        #region Properties (4)

        public int Maximum
        {
            get
            {
                // The delegate calls Maximum again rather than reading the bar, so the marshalled
                // call repeats the InvokeRequired check before it returns the bar's value.
                return progressBar.InvokeRequired
                    ? SynchronizeInvoker.Invoke<int>(this, new SynchronizeInvoker.Invoker<int>(delegate { return Maximum; }))
                    : progressBar.Maximum;
            }
            set
            {
                if (progressBar.InvokeRequired) SynchronizeInvoker.Invoke(progressBar, new SynchronizeInvoker.VoidInvoker(delegate { Maximum = value; }));
                else progressBar.Maximum = value;
            }
        }

        public int Step
        {
            get
            {
                return progressBar.InvokeRequired
                    ? SynchronizeInvoker.Invoke<int>(this, new SynchronizeInvoker.Invoker<int>(delegate { return Step; }))
                    : progressBar.Step;
            }
            set
            {
                if (progressBar.InvokeRequired) SynchronizeInvoker.Invoke(progressBar, new SynchronizeInvoker.VoidInvoker(delegate { Step = value; }));
                else progressBar.Step = value;
            }
        }

        public int Value
        {
            get
            {
                return progressBar.InvokeRequired
                    ? SynchronizeInvoker.Invoke<int>(this, new SynchronizeInvoker.Invoker<int>(delegate { return Value; }))
                    : progressBar.Value;
            }
            set
            {
                // ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum,
                // so set Maximum before pushing a larger value.
                if (progressBar.InvokeRequired) SynchronizeInvoker.Invoke(progressBar, new SynchronizeInvoker.VoidInvoker(delegate { Value = value; }));
                else progressBar.Value = value;
            }
        }

        /// <summary>
        /// Reads and sets the inner bar's visibility, not the UserControl's own.
        /// </summary>
        public bool Visible
        {
            get
            {
                return progressBar.InvokeRequired
                    ? SynchronizeInvoker.Invoke<bool>(this, new SynchronizeInvoker.Invoker<bool>(delegate { return Visible; }))
                    : progressBar.Visible;
            }
            set
            {
                if (progressBar.InvokeRequired) SynchronizeInvoker.Invoke(progressBar, new SynchronizeInvoker.VoidInvoker(delegate { Visible = value; }));
                else progressBar.Visible = value;
            }
        }

        #endregion

        #region Methods (1)

        public void PerformStep()
        {
            // The bar adds Step to Value and clamps at Maximum: with Maximum 100, Step 30 and
            // Value 90, the result is 100.
            if (progressBar.InvokeRequired) SynchronizeInvoker.Invoke(progressBar, new SynchronizeInvoker.VoidInvoker(delegate { PerformStep(); }));
            else progressBar.PerformStep();
        }

        #endregion
    }
}
