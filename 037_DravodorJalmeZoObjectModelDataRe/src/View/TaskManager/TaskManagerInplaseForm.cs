using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using TaskManagerPropertyTags = Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.TaskManager
{
    /// <summary>
    /// In-place form of the task dictionary: the interval (in minutes) at which the server's task
    /// manager checks the tasks, and the "check now" action.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class TaskManagerInplaseForm : BasePropertiesControl
    {
        /// <summary>
        /// The unique name FormInfoManager registers this form under.
        /// </summary>
        public static string UniqueName = "461EFA7B-A0E2-4aac-A0ED-ACDECCC83113";

        public static string ActionChekNowName = "_ActionTaskManagerCheckNow";

        /// <summary>
        /// The server's interval when the dictionary holds none (TaskSettings.DEFAULT_INTERVAL).
        /// </summary>
        private const int _DefaultIntervalMinutes = 5;

        private Label _IntervalLabel;
        private NumericUpDown _IntervalNumericUpDown;
        private int _InitialInterval;

        public TaskManagerInplaseForm()
        {
            _IntervalLabel = new Label();
            _IntervalLabel.AutoSize = true;
            _IntervalLabel.Location = new System.Drawing.Point(12, 16);
            _IntervalLabel.Text = Resource.IntervalLabel;

            _IntervalNumericUpDown = new NumericUpDown();
            _IntervalNumericUpDown.Location = new System.Drawing.Point(12, 40);
            _IntervalNumericUpDown.Minimum = 0;
            _IntervalNumericUpDown.Maximum = 24 * 60;

            Controls.Add(_IntervalLabel);
            Controls.Add(_IntervalNumericUpDown);
        }

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // The interval is stored on the dictionary as a TimeSpan string ("00:05:00").
            _InitialInterval = _DefaultIntervalMinutes;
            TimeSpan interval;
            IObjectPropertyHolder property = ObjectHolder[TaskManagerPropertyTags.IntervalOfQuestioning];
            if (property != null && property.Exists && TimeSpan.TryParse(property.StringValue, out interval))
            {
                _InitialInterval = (int)Math.Min(interval.TotalMinutes, (double)_IntervalNumericUpDown.Maximum);
            }

            _IntervalNumericUpDown.ValueChanged -= _IntervalNumericUpDown_ValueChanged;
            _IntervalNumericUpDown.Value = _InitialInterval;
            _IntervalNumericUpDown.ValueChanged += _IntervalNumericUpDown_ValueChanged;
        }

        private void _IntervalNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            RaiseDirtyChanged(EventArgs.Empty);
        }

        public override bool Dirty
        {
            get
            {
                return base.Dirty || (Activated && _InitialInterval != (int)_IntervalNumericUpDown.Value);
            }
        }

        /// <summary>
        /// The server refuses a zero interval, so it is stopped here.
        /// </summary>
        protected override bool SaveAllowed
        {
            get
            {
                if (Activated && _IntervalNumericUpDown.Value < 1)
                {
                    ShowWarning(Resource.ErrorMessageMinValue);
                    return false;
                }
                return base.SaveAllowed;
            }
        }

        /// <summary>
        /// The interval goes through the task manager, which stores it on the dictionary and
        /// starts using it at once.
        /// </summary>
        protected override void SaveRoutine()
        {
            base.SaveRoutine();
            if (!Activated || _InitialInterval == (int)_IntervalNumericUpDown.Value)
            {
                return;
            }

            if (!Session.Session.TaskManager.SetIntervalOfQuestioning(TimeSpan.FromMinutes((int)_IntervalNumericUpDown.Value)))
            {
                ShowWarning(Resource.ErrorMessage);
                return;
            }
            _InitialInterval = (int)_IntervalNumericUpDown.Value;
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionChekNowName)
            {
                // Makes the server go through the tasks now instead of waiting for the interval.
                try
                {
                    Session.Session.TaskManager.UpdateNow();
                }
                catch (Exception err)
                {
                    ShowException(err);
                }
            }
        }

        public override void Shutdown()
        {
            _IntervalNumericUpDown.ValueChanged -= _IntervalNumericUpDown_ValueChanged;
            base.Shutdown();
        }
    }
}
