using System.Threading;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{
    /// <summary>
    /// Runs a work method in a background thread while a ProgressForm shows its progress; the
    /// properties pass through to the form, so the work method can report progress and poll the
    /// stop button. As an IProgressInfo it passes the step counting on to the form too.
    /// </summary>
    public partial class ProgressExecutor : IProgressExecutor, IProgressInfo
    {
        private readonly ProgressForm _ProgressForm = new ProgressForm();

        public bool DisableUserClose
        {
            get { return _ProgressForm.DisableClose; }
            set { _ProgressForm.DisableClose = value; }
        }

        public int Progress
        {
            get { return _ProgressForm.Progress; }
            set { _ProgressForm.Progress = value; }
        }

        public string ProgressString
        {
            get { return _ProgressForm.ProgressString; }
            set { _ProgressForm.ProgressString = value; }
        }

        public string Text
        {
            get { return _ProgressForm.Text; }
            set { _ProgressForm.Text = value; }
        }

        public bool ManualProgress
        {
            get { return _ProgressForm.ManualProgress; }
            set { _ProgressForm.ManualProgress = value; }
        }

        public bool ShowStopButton
        {
            get { return _ProgressForm.ShowStopButton; }
            set { _ProgressForm.ShowStopButton = value; }
        }

        /// <summary>
        /// True once the user has pressed the stop button; the work method stops on its own.
        /// </summary>
        public bool StopProgress
        {
            get { return _ProgressForm.StopProgress; }
        }

        public double TotalSteps
        {
            get { return _ProgressForm.TotalSteps; }
        }

        public void AppendSteps(double stepsCount)
        {
            _ProgressForm.AppendSteps(stepsCount);
        }

        public string StatusMessage
        {
            get { return _ProgressForm.StatusMessage; }
            set { _ProgressForm.StatusMessage = value; }
        }

        public void DoStep()
        {
            _ProgressForm.DoStep();
        }

        public IProgressForm ProgressForm
        {
            get { return _ProgressForm; }
        }

        /// <summary>
        /// Shows the progress form over parent until d has run in the background thread (with the
        /// caller's cultures). An exception thrown by d is thrown here once the form has closed.
        /// </summary>
        public void ExecuteWithProgressForm(IWin32Window parent, MethodInvoker d)
        {
            _ProgressForm.WorkMethodInvoker = d;
            _ProgressForm.CurrentCultureInfo = Thread.CurrentThread.CurrentCulture;
            _ProgressForm.CurrentUICultureInfo = Thread.CurrentThread.CurrentUICulture;
            _ProgressForm.ShowDialog(parent);
            if (_ProgressForm.BackgroundWorkerException != null)
                throw _ProgressForm.BackgroundWorkerException;
        }
    }
}
