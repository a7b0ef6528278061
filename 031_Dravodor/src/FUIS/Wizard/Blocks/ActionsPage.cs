using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Properties;

namespace Dravodor.FUIS.Wizard.Blocks
{
    /// <summary>
    /// Performs the actions of the wizard when it is shown: every earlier page that supplies
    /// actions (IActionsSupplier) or is an action (IAction), and this page when it is an action.
    /// All actions are begun, performed and committed on a worker thread; when one fails, those
    /// begun are rolled back in reverse order and the wizard goes on to the page made by
    /// CreateErrorPage. After success it moves to the next page.
    /// </summary>
    public class ActionsPage : Page
    {
        /// <summary>
        /// Why the actions did not complete.
        /// </summary>
        public enum State
        {
            Error,
            Cancelled
        }

        private readonly Label _DescriptionLabel;
        private readonly ProgressBar _ProgressBar;
        private readonly Button _CancelButton;
        private volatile Thread _Worker;
        private volatile bool _CancelRequested;

        public ActionsPage()
        {
            _DescriptionLabel = new Label();
            _DescriptionLabel.AutoEllipsis = true;
            _DescriptionLabel.Dock = DockStyle.Top;
            _DescriptionLabel.Height = 32;

            _ProgressBar = new ProgressBar();
            _ProgressBar.Dock = DockStyle.Top;
            _ProgressBar.Minimum = 0;
            _ProgressBar.Maximum = 100;

            _CancelButton = new Button();
            _CancelButton.Text = LocalizableResources.ActionsPageCancel;
            _CancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _CancelButton.Visible = false;
            _CancelButton.Click += new EventHandler(_CancelButton_Click);

            Controls.Add(_CancelButton);
            Controls.Add(_ProgressBar);
            Controls.Add(_DescriptionLabel);
            _CancelButton.Top = _DescriptionLabel.Height + _ProgressBar.Height + 8;
            _CancelButton.Left = ClientSize.Width - _CancelButton.Width;

            PageTitle = LocalizableResources.ActionsPageTitle;
            PageDescription = LocalizableResources.ActionsPageDescription;
        }

        /// <summary>
        /// The actions in execution order: by page order, then by descending
        /// IActionExecutionPrioritySupplier priority (an action's own, else its page's; 0 without).
        /// </summary>
        protected virtual IAction[] CollectActions()
        {
            List<IAction> actions = new List<IAction>();
            List<int> priorities = new List<int>();
            foreach (Page page in PreviousAndCurrentPages)
            {
                int pagePriority = _GetPriority(page, 0);
                IActionsSupplier supplier = page as IActionsSupplier;
                if (supplier != null)
                {
                    IAction[] supplied = supplier.Actions;
                    if (supplied == null)
                        continue;
                    foreach (IAction action in supplied)
                    {
                        if (action == null)
                            continue;
                        actions.Add(action);
                        priorities.Add(_GetPriority(action, pagePriority));
                    }
                }
                else if (page is IAction)
                {
                    actions.Add((IAction)page);
                    priorities.Add(pagePriority);
                }
            }

            // Stable ordering: equal priorities keep the page order.
            int[] order = new int[actions.Count];
            for (int i = 0; i < order.Length; i++)
                order[i] = i;
            Array.Sort(order, delegate(int a, int b)
            {
                int result = priorities[b].CompareTo(priorities[a]);
                return result != 0 ? result : a.CompareTo(b);
            });
            IAction[] result2 = new IAction[order.Length];
            for (int i = 0; i < order.Length; i++)
                result2[i] = actions[order[i]];
            return result2;
        }

        private static int _GetPriority(object o, int defaultPriority)
        {
            IActionExecutionPrioritySupplier supplier = o as IActionExecutionPrioritySupplier;
            return supplier == null ? defaultPriority : supplier.ActionExecutionPriority;
        }

        /// <summary>
        /// The page shown after a failure. Override to show another page or to adjust the
        /// default ActionsErrorPage.
        /// </summary>
        protected virtual Page CreateErrorPage(State state, Exception exception)
        {
            return new ActionsErrorPage(state, exception);
        }

        /// <summary>
        /// Runs the actions each time the page is reached going forward.
        /// </summary>
        protected override void OnPageShown(ShowEventArgs e)
        {
            base.OnPageShown(e);
            if (e.Direction == Master.PageDirection.PreviousPage || Master == null)
                return;

            Master.BackEnabled = false;
            Master.NextEnabled = false;
            Master.CancelEnabled = false;

            Exception failure = null;
            bool cancelled = false;
            IAction[] actions = CollectActions();
            ProgressNotifier notifier = new ProgressNotifier(this);
            _CancelRequested = false;

            Master.ExecuteInAnotherThread(delegate()
            {
                _Worker = Thread.CurrentThread;
                List<IAction> begun = new List<IAction>();
                try
                {
                    foreach (IAction action in actions)
                    {
                        action.BeginTransaction();
                        begun.Add(action);
                    }
                    foreach (IAction action in actions)
                    {
                        notifier.Reset();
                        if (!string.IsNullOrEmpty(action.Description))
                            notifier.Description = action.Description;
                        action.Perform(notifier);
                    }
                    foreach (IAction action in actions)
                        action.CommitTransaction();
                }
                catch (ThreadAbortException ex)
                {
                    Thread.ResetAbort();
                    cancelled = _CancelRequested;
                    failure = cancelled ? new OperationCanceledException(LocalizableResources.ActionsPageCancelled, ex) : (Exception)ex;
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                finally
                {
                    _Worker = null;
                }

                if (failure != null)
                {
                    for (int i = begun.Count - 1; i >= 0; i--)
                    {
                        try
                        {
                            begun[i].RollbackTransaction();
                        }
                        catch (Exception)
                        {
                            // One failing rollback must not keep the others from running.
                        }
                    }
                }
            });
            _CancelButton.Visible = false;

            if (failure != null)
            {
                SetSequence(CreateErrorPage(cancelled ? State.Cancelled : State.Error, failure));
                Master.MoveNext();
                return;
            }

            if (EffectiveNextPage != null)
                Master.MoveNext();
            else
                Finished = true;
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            Thread worker = _Worker;
            if (worker == null)
                return;
            _CancelRequested = true;
            _CancelButton.Enabled = false;
            worker.Abort();
        }

        private void _Apply(MethodInvoker update)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(update);
            else
                update();
        }

        /// <summary>
        /// Passes an action's progress to the page's controls on the UI thread.
        /// </summary>
        private class ProgressNotifier : INotificatable
        {
            private readonly ActionsPage _Page;
            private string _Description;
            private double _Progress;
            private bool _CanEstimate = true;
            private bool _CanCancel;

            public ProgressNotifier(ActionsPage page)
            {
                _Page = page;
            }

            /// <summary>
            /// Each action starts at 0 percent, estimable and not cancellable.
            /// </summary>
            public void Reset()
            {
                Progress = 0;
                CanEstimate = true;
                CanCancel = false;
            }

            public string Description
            {
                get { return _Description; }
                set
                {
                    _Description = value;
                    _Page._Apply(delegate { _Page._DescriptionLabel.Text = value; });
                }
            }

            public double Progress
            {
                get { return _Progress; }
                set
                {
                    _Progress = value;
                    int percent = (int)Math.Round(Math.Max(0, Math.Min(100, value)));
                    _Page._Apply(delegate { _Page._ProgressBar.Value = percent; });
                }
            }

            public bool CanEstimate
            {
                get { return _CanEstimate; }
                set
                {
                    _CanEstimate = value;
                    _Page._Apply(delegate
                    {
                        _Page._ProgressBar.Style = value ? ProgressBarStyle.Blocks : ProgressBarStyle.Marquee;
                    });
                }
            }

            public bool CanCancel
            {
                get { return _CanCancel; }
                set
                {
                    _CanCancel = value;
                    _Page._Apply(delegate
                    {
                        _Page._CancelButton.Enabled = true;
                        _Page._CancelButton.Visible = value;
                    });
                }
            }
        }
    }
}
