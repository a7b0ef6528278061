using System;
using System.Windows.Forms;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Globalization;
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{
    /// <summary>
    /// Progress window that runs a work method in a background thread
    /// </summary>
    public partial class ProgressForm : Form, IProgressForm, IProgressInfo
    {
        #region fields

        /// <summary>
        /// Total step count
        /// </summary>
        private int _TotalSteps;
        /// <summary>
        /// Current step count
        /// </summary>
        private int _CurrentStep;
        /// <summary>
        /// Progress temp value
        /// </summary>
        private double _ProgressTmp;
        /// <summary>
        /// Progress step
        /// </summary>
        private double _ProgressStep;
        /// <summary>
        /// Manual progress flag
        /// </summary>
        private bool _ManualProgress;
        /// <summary>
        /// Timer
        /// </summary>
        private Timer _Timer;
        /// <summary>
        /// Pass go exception from new thread to current thread
        /// </summary>
        private Exception _BackgroundWorkerException;
        /// <summary>
        /// Current thread culture
        /// </summary>
        private CultureInfo _CurrentCultureInfo;
        /// <summary>
        /// Current thread UI culture
        /// </summary>
        private CultureInfo _CurrentUICultureInfo;

        #endregion

        #region multithreading support

        /// <summary>
        /// Runs the delegate through Invoke only when a handle exists and the caller is off the UI
        /// thread. Before the handle is created, it runs directly on the calling thread.
        /// </summary>
        public void MyVoidInvoke(TemplateLibrary.SynchronizeInvoker.VoidInvoker invoker)
        {
            if (IsHandleCreated && InvokeRequired)
            {
                Invoke(invoker);
            }
            else
            {
                invoker.Invoke();
            }
        }

        /// <summary>
        /// Same marshalling rule as MyVoidInvoke. The value is returned through Invoke's object
        /// result and cast back to T.
        /// </summary>
        public T MyInvoke<T>(TemplateLibrary.SynchronizeInvoker.Invoker<T> invoker)
        {
            if (IsHandleCreated && InvokeRequired)
            {
                return ((T)Invoke(invoker));
            }
            else
            {
                return invoker.Invoke();
            }
        }

        private string TextBase
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// This hides Form.Text rather than overriding it. Only access through a ProgressForm
        /// reference is marshalled; access through a Form or Control reference goes straight to
        /// base.Text.
        /// </summary>
        public new string Text
        {
            get
            {
                return this.MyInvoke<string>(() => TextBase);
            }
            set
            {
                this.MyVoidInvoke(() => TextBase = value);
            }
        }

        public double TotalSteps
        {
            get
            {
                return this.MyInvoke<int>(() => _TotalSteps);
            }            
        }

        /// <summary>
        /// Append step count to total step count
        /// </summary>
        /// <param name="stepsCount">Step count</param>
        public void AppendSteps(double stepsCount)
        {
            // stepsCount is truncated to int, so 2.9 adds 2 steps.
            this.MyVoidInvoke(delegate
            {
                _TotalSteps += (int)stepsCount;
                // The accumulator restarts from the bar's visible value, which the Progress getter
                // reports as 0 while in marquee mode.
                _ProgressTmp = Progress;
                // The remaining percentage is spread over the remaining steps. Example: Progress
                // 40, total 10 and current 4 gives (100 - 40) / 6 = 10 per step.
                _ProgressStep = (100 - Progress) / (double)(_TotalSteps - _CurrentStep);
            });
        }

        public string StatusMessage
        {
            get
            {
                // ProgressString marshals too. Inside this delegate we are already on the UI
                // thread, so that nested call runs directly.
                string result = string.Empty;
                this.MyVoidInvoke(() => result = ProgressString);
                return result;
            }
            set
            {
                this.MyVoidInvoke(() => ProgressString = value);
            }
        }

        /// <summary>
        /// Do step
        /// </summary>
        public void DoStep()
        {
            this.MyVoidInvoke(delegate
            {
                // Extra calls after the last step are ignored, so the bar never passes 100.
                if (_CurrentStep == _TotalSteps)
                { 
                    return; 
                }
                _CurrentStep++;
                // The last step sets exactly 100, so truncation of the fractional accumulator
                // cannot leave the bar short. With a step of 33.33, the values are 33, 66, then
                // 100.
                if (_TotalSteps == _CurrentStep)
                {
                    Progress = 100;
                }
                else
                {
                    _ProgressTmp += _ProgressStep;
                    // A truncated value of 0 is not passed to the Progress setter, where 0 switches
                    // the bar back to marquee. With 200 steps, the first step gives 0.5, which
                    // truncates to 0.
                    if ((int)_ProgressTmp != 0)
                    {
                        Progress = (int)_ProgressTmp;
                    }
                }
            });
        }

        /// <summary>
        /// True shows Blocks driven by Progress; false shows Marquee, and the Progress getter then
        /// reports 0.
        /// </summary>
        public bool ManualProgress
        {
            get
            {
                return this.MyInvoke<bool>(() => _ManualProgress);
            }
            set
            {
                this.MyVoidInvoke(delegate
                {
                    _ManualProgress = value;
                    if (_ManualProgress)
                    {
                        progressBar1.Style = ProgressBarStyle.Blocks;
                    }
                    else
                    {
                        progressBar1.Style = ProgressBarStyle.Marquee;
                    }
                });
            }
        }

        public Form Form
        {
            get { return this; }
        }

        #endregion

        #region constructors

        /// <summary>
        /// Ctor
        /// </summary>
        public ProgressForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="message"></param>
        /// <param name="manualProgress"></param>
        public ProgressForm(string message, bool manualProgress)
            : this()
        {
            label1.Text = message;
            ManualProgress = manualProgress;
        }
        #endregion

        /// <summary>
        /// Can close window
        /// </summary>
        public bool DisableClose { get; set; }

        /// <summary>
        /// On close event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // While DisableClose is set, every close request is cancelled. RunWorkerCompleted
            // clears it before closing the form.
            e.Cancel = DisableClose;
            base.OnClosing(e);
        }

        public int Progress
        {
            get
            {
                // In marquee mode this reports 0 whatever progressBar1.Value holds.
                return this.MyInvoke<int>(() => _ManualProgress ? progressBar1.Value : 0);
            }
            set
            {
                this.MyVoidInvoke(delegate
                {
                    // 0 is reserved for continuous mode; any other value switches to blocks.
                    // progressBar1.Value throws ArgumentOutOfRangeException outside
                    // Minimum..Maximum, which is 0..100 unless changed.
                    if (value != 0)
                    {
                        if (!ManualProgress)
                        {
                            ManualProgress = true;
                        }
                        progressBar1.Value = value;
                    }
                    else
                    {
                        ManualProgress = false;
                    }
                });
            }
        }

        public string ProgressString
        {
            get
            {
                return this.MyInvoke<string>(() => label1.Text);
            }
            set
            {
                this.MyVoidInvoke(() => label1.Text = value);
            }
        }




        #region Animate On Old Progress Bar
        /// <summary>
        /// Imitates a marquee with a block bar. A Windows Forms timer ticks on the UI thread every
        /// 20 ms, one unit per tick, so one sweep takes about 100 ticks, roughly 2 seconds.
        /// </summary>
        private void _AnimateOldProgressBar()
        {
            progressBar1.Style = ProgressBarStyle.Blocks;
            progressBar1.Step = 1;
            _Timer = new Timer();
            _Timer.Tick += new EventHandler(_Timer_Tick);
            _Timer.Interval = 20;
            _Timer.Start();
        }

        /// <summary>
        /// Тик таймера анимации
        /// </summary>
        /// <param name="sender">Параметр игнорируется</param>
        /// <param name="e">Параметр игнорируется</param>
        private void _Timer_Tick(object sender, EventArgs e)
        {
            // Wraps to empty at 100 instead of stepping past the maximum.
            if (progressBar1.Value == 100)
            {
                progressBar1.Value = 0;
                return;
            }
            progressBar1.PerformStep();
        }

        #endregion


        private void WaitForm_Shown(object sender, System.EventArgs e)
        {
            // Guards against a second RunWorkerAsync, which throws InvalidOperationException while
            // the worker is busy.
            if (_BackgroundWorker.IsBusy)
            {
                return;
            }
            // The work starts only once the form is shown. Completion then closes a visible
            // dialog.
            _BackgroundWorker.RunWorkerAsync(WorkMethodInvoker);
            if (_ManualProgress)
            {
                return;
            }
            // NT 5.1 and later get no timer animation and keep the native Marquee style.
            // Mono's ProgressBar (Unix) draws Marquee itself, like NT 5.1; the timer's PerformStep would throw once Progress = 0 sets Marquee.
            if (System.Environment.OSVersion.Platform == PlatformID.Unix ||
                System.Environment.OSVersion.Platform == PlatformID.Win32NT &&
                ((System.Environment.OSVersion.Version.Major == 5 && System.Environment.OSVersion.Version.Minor > 0) ||
                (System.Environment.OSVersion.Version.Major > 5)))
            {
                return;
            }
            _AnimateOldProgressBar();
        }

        #region invoke worker support

        /// <summary>
        /// Method to run in new thread with StopProgress support
        /// </summary>
        public MethodInvoker WorkMethodInvoker
        {
            get;
            set;
        }

        /// <summary>
        /// Show stop button
        /// </summary>
        public bool ShowStopButton
        {
            get
            {
                return _CloseButton.Visible;
            }
            // The wait cursor is off while the stop button is visible and back on when it is
            // hidden. Setting UseWaitCursor on the form also applies it to child controls.
            set
            {
                _CloseButton.Visible = value;
                panel1.UseWaitCursor = !value;
                this.UseWaitCursor = !value;
            }
        }

        /// <summary>
        /// Stop progress
        /// </summary>
        public bool StopProgress
        {
            // Set only by the stop button and never cleared. Stopping is cooperative: the work
            // method must poll this flag, since CancelAsync is not called.
            get;
            private set;
        }

        /// <summary>
        /// Close button click
        /// </summary>
        /// <param name="sender">Ignored parameter</param>
        /// <param name="e">Ignored parameter</param>
        private void _CloseButton_Click(object sender, EventArgs e)
        {
            StopProgress = true;
        }

        /// <summary>
        /// Current background worker
        /// </summary>
        public BackgroundWorker CurrentBackgroundWorker
        {
            get { return _BackgroundWorker; }
        }

        /// <summary>
        /// Pass go exception from new thread to current thread
        /// </summary>
        public Exception BackgroundWorkerException
        {
            get { return _BackgroundWorkerException; }
        }

        /// <summary>
        /// Current thread culture
        /// </summary>
        public CultureInfo CurrentCultureInfo
        {
            get { return _CurrentCultureInfo; }
            set { _CurrentCultureInfo = value; }
        }

        /// <summary>
        /// Current thread UI culture
        /// </summary>
        public CultureInfo CurrentUICultureInfo
        {
            get { return _CurrentUICultureInfo; }
            set { _CurrentUICultureInfo = value; }
        }

        /// <summary>
        /// Runs on a thread-pool thread, which does not take the UI thread's culture, so the
        /// cultures given here are applied explicitly.
        /// </summary>
        private void _BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            _BackgroundWorkerException = null;
            if (CurrentCultureInfo != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = CurrentCultureInfo;
            }
            if (CurrentUICultureInfo != null)
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = CurrentUICultureInfo;
            }
            // With a null or non-MethodInvoker argument, nothing runs and the form closes at once
            // with OK.
            if (!(e.Argument is MethodInvoker))
            {
                return;
            }
            (e.Argument as MethodInvoker)();
        }

        /// <summary>
        /// Raised on the UI thread. An exception thrown by the work method arrives here as e.Error
        /// for the caller to read after the dialog returns.
        /// </summary>
        private void _BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _BackgroundWorkerException = e.Error;
            // DisableClose must be cleared first. Setting DialogResult closes the modal form, and
            // OnClosing would otherwise cancel that close.
            DisableClose = false;
            DialogResult = DialogResult.OK;
        }
        #endregion
    }
}
