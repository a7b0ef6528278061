/*
 * Shows and edits whether a task object is enabled, along with inbox and sent maximum counts.
 * ActivateRoutine reads the task through RemoveOldEmailTaskInfo and the counts through the
 * ObjectHolder, stores them as initial values, fills the controls and only then subscribes to
 * their events. Count edits go to ProcessValueChanged together with their initial values. The
 * checkbox is compared with its initial value in Dirty and written by SaveRoutine to
 * EmailAmountQuotaTask.ID. SaveCompleted resets the initial values and rereads the task so later
 * comparisons start from what was saved.
 */
using DS;
using System;
using System.Collections.Generic;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.Quotas
{
    [System.ComponentModel.Browsable(false), System.ComponentModel.ToolboxItem(false)]
    public partial class RemoveOldEmailForm : BasePropertiesControl
    {
        public RemoveOldEmailForm()
        {
            InitializeComponent();
        }

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }

        /// <summary>
        /// This is the full type name, which FormUniqueName returns.
        /// </summary>
        public static string UniqName = typeof(RemoveOldEmailForm).FullName;

        public override Icon FormIcon
        {
            get
            {
                return Resources.icon_delete_mail_recycle;
            }
            set
            {}
        }

        private bool _InitialEnabled = false;
        private int _InitialInboxMaxCount = 0;
        private int _InitialSentMaxCount = 0;

        /// <summary>
        /// Set when the task has no start time (DateTime.MinValue). When the task is then enabled,
        /// SaveRoutine also writes a start time.
        /// </summary>
        private bool _StartTimeNotSpecified = false;

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            this._StartTimeNotSpecified = false;
            var ssn = this.Session;
            var info = new RemoveOldEmailTaskInfo( ssn );
            var enabled = info.Enabled;
            
            // A task without a start time is shown as disabled whatever its stored flag is.
            // Because the initial value is false, checking the box makes the page dirty and leads
            // to a save that supplies a start time.
            if(info.StartTime == DateTime.MinValue)
            {
                enabled = false;
                this._StartTimeNotSpecified = true;
            }
            this._UpdateInfo( info );
            this._InitialEnabled = enabled;
            this._InitialInboxMaxCount = 0;
            this._InitialSentMaxCount = 0;

            // A quota that is missing or does not exist keeps its initial count of 0.
            var oh = this.ObjectHolder;
            var inbox = oh[EmailAmountQuota.Attributes.InboxMaximumAmount.Tag];
            if( inbox != null && inbox.Exists )
            {
                this._InitialInboxMaxCount = inbox.IntValue;
            }
            var sent = oh[EmailAmountQuota.Attributes.SentMaximumAmount.Tag];
            if(sent != null && sent.Exists)
            {
                this._InitialSentMaxCount = sent.IntValue;
            }
            this._CheckBoxEnable.Checked = enabled;
            // Stored counts above the control's Maximum (30000 in the designer) are shown as the
            // Maximum. For example, a stored 50000 displays 30000, while _InitialInboxMaxCount
            // keeps 50000.
            if(this._InboxLimitCount.Maximum < this._InitialInboxMaxCount)
            {
                this._InboxLimitCount.Value = this._InboxLimitCount.Maximum;
            }
            else
            {
                this._InboxLimitCount.Value = this._InitialInboxMaxCount;
            }
            if(this._SentLimitCount.Maximum < this._InitialSentMaxCount)
            {
                this._SentLimitCount.Value = this._SentLimitCount.Maximum;
            }
            else
            {
                this._SentLimitCount.Value = this._InitialSentMaxCount;
            }
            // Subscribing after the values are assigned keeps those assignments from firing the
            // handlers.
            this._SubscribeEvents();
            this._UpdateState();
        }

        private void _UpdateInfo( RemoveOldEmailTaskInfo info )
        {
            if( info == null )
            {
                info = new RemoveOldEmailTaskInfo( this.Session );
            }
            // A missing start time shows resource text; any other start time is formatted with the
            // current culture.
            var startTime = info.StartTime == DateTime.MinValue 
                ? Resources.StartTimeNotSpecified 
                : String.Format( "{0}", info.StartTime );

            // The label is filled from the task's display name and its start time text.
            this._LabelHelpAbout.Text = String.Format( Resources.YouCanSpecifyTaskProps
                , info.Name
                , startTime );
        }

        private void _UpdateState()
        {
            // The help group and both counters follow the checkbox, so counts are editable only
            // while the task is enabled.
            var enabled = this._CheckBoxEnable.Checked;
            this._GroupBox_Info.Visible = enabled;
            this._InboxLimitCount.Enabled = enabled;
            this._SentLimitCount.Enabled = enabled;
        }

        private void _SubscribeEvents()
        {
            this._CheckBoxEnable.CheckedChanged += this._CheckBoxEnable_CheckedChanged;
            this._InboxLimitCount.ValueChanged += _InboxLimitCount_ValueChanged;
            this._SentLimitCount.ValueChanged += _SentLimitCount_ValueChanged;
        }
        private void _UnsubscribeEvents()
        {
            this._CheckBoxEnable.CheckedChanged -= this._CheckBoxEnable_CheckedChanged;
            this._InboxLimitCount.ValueChanged -= _InboxLimitCount_ValueChanged;
            this._SentLimitCount.ValueChanged -= _SentLimitCount_ValueChanged;
        }

        private void _SentLimitCount_ValueChanged( Object sender, EventArgs e )
        {
            // The decimal value is truncated to int before it is passed on with the tag and the
            // initial count.
            var sentCount = (int)this._SentLimitCount.Value;
            this.ProcessValueChanged( EmailAmountQuota.Attributes.SentMaximumAmount.Tag, this._InitialSentMaxCount, sentCount );
        }

        private void _InboxLimitCount_ValueChanged( Object sender, EventArgs e )
        {
            var inboxCount = (int)this._InboxLimitCount.Value;
            this.ProcessValueChanged( EmailAmountQuota.Attributes.InboxMaximumAmount.Tag, this._InitialInboxMaxCount, inboxCount );
        }

        private void _CheckBoxEnable_CheckedChanged( Object sender, EventArgs e )
        {
            // Listeners are told the dirty state may have changed; Dirty compares the checkbox
            // with _InitialEnabled.
            this.RaiseDirtyChanged( EventArgs.Empty );
            this._UpdateState();
        }

        public override bool Dirty
        {
            get
            {
                // A dirty state reported by the base wins. Otherwise the page is dirty only after
                // activation, and only when the checkbox differs from its initial value.
                if( base.Dirty )
                {
                    return base.Dirty;
                }
                if( !this.Activated )
                {
                    return false;
                }
                return this._InitialEnabled != this._CheckBoxEnable.Checked;
            }
        }

        protected override void SaveRoutine()
        {
            base.SaveRoutine();
            if( !this.Activated )
            {
                return;
            }
            // Only the enabled flag (and possibly a start time) is written here, and only when the
            // checkbox changed.
            if( this._InitialEnabled != this._CheckBoxEnable.Checked )
            {
                var properties = new List<ObjectProperty>();
                if( this._CheckBoxEnable.Checked && this._StartTimeNotSpecified )
                {
                    // The start time is 23:00 local time on the current day. For example, enabling
                    // at 10:15 schedules 23:00 the same day.
                    var now = DateTime.Now;
                    var start = new DateTime( now.Year, now.Month, now.Day, 23, 0, 0 );
                    var startProp = ObjectPropertyBuilder.Create( start, PropertyTags.StartTime );
                    properties.Add( startProp );
                }
                
                var prop = ObjectPropertyBuilder.Create( this._CheckBoxEnable.Checked, PropertyTags.Enabled );
                properties.Add( prop );
                // The start time, if any, and the enabled flag are sent in one SetProperties call
                // on the task object.
                this.Session.ObjectDataManager.SetProperties( EmailAmountQuotaTask.ID, properties.ToArray() );
            }
        }
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            if( !this.Activated )
            {
                return;
            }
            // The current control values become the new baseline, so Dirty turns false until the
            // next edit.
            this._InitialSentMaxCount = (int)this._SentLimitCount.Value;
            this._InitialInboxMaxCount = (int)this._InboxLimitCount.Value;
            
            this._InitialEnabled = this._CheckBoxEnable.Checked;
            // Passing null makes _UpdateInfo reread the task from the session, which refreshes the
            // label with the saved start time.
            this._UpdateInfo( null );
        }

        public override void Shutdown()
        {
            // Handlers are detached before the base shutdown runs.
            this._UnsubscribeEvents();
            base.Shutdown();
        }
    }

    /// <summary>
    /// Reads the enabled flag, display name and start time of the task object in one property
    /// request.
    /// </summary>
    class RemoveOldEmailTaskInfo
    {
        public RemoveOldEmailTaskInfo( IJalmeZoSession session )
        {
            // Results are indexed in request order: 0 is Enabled, 1 is DisplayName and 2 is
            // StartTime. If the result is null or a property is missing, the defaults remain:
            // false, null and DateTime.MinValue.
            var pvhs = session.GetObjectProperties( EmailAmountQuotaTask.ID
                , new TPropertyTag[] {
                    Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.Enabled
                    , Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName
                    , Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.StartTime } );

            if(pvhs != null)
            {
                if( pvhs[0].Exists )
                {
                    this.Enabled = pvhs[0].Property.GetbVal();
                }
                if( pvhs[1].Exists )
                {
                    this.Name = pvhs[1].Property.GetstrVal();
                }
                if(pvhs[2].Exists)
                {
                    var l = pvhs[2].Property.GettVal();
                    // The stored value is a Windows file time, converted here to a local DateTime.
                    this.StartTime = DateTime.FromFileTime( l ).ToLocalTime();
                }
            }
        }

        public String Name
        {
            get;
            private set;
        }

        public DateTime StartTime
        {
            get;
            private set;
        }

        public Boolean Enabled
        {
            get;
            private set;
        }

        public override String ToString()
        {
            // Falls back to the type name when no display name was read.
            return this.Name ?? base.ToString();
        }
    }
}
