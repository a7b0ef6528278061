using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.Quotas
{
    /// <summary>
    /// In-place form of the quota storage: the mailbox size limit of every user who has no quota
    /// of his own, and the action that starts the object size recalculation wizard.
    /// </summary>
    [Browsable(false), ToolboxItem(false)]
    public class GlobalQuotaForm : BasePropertiesControl
    {
        public static string UniqueName = typeof(GlobalQuotaForm).FullName;

        public static string ActionRecalcSizeName = "_ActionRecalcSize";

        private readonly QuotaSizeEditor _SizeEditor = new QuotaSizeEditor();
        private long _InitialLimit;

        public GlobalQuotaForm()
        {
            Controls.Add(_SizeEditor);
        }

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // No value stands for no limit, as on the server.
            IObjectPropertyHolder limit = ObjectHolder[BaseQuota.Attributes.DataStorageSizeLimit.Tag];
            _InitialLimit = limit != null && limit.Exists ? limit.LongValue : 0;

            _SizeEditor.ValueChanged -= _SizeEditor_ValueChanged;
            _SizeEditor.Bytes = _InitialLimit;
            _SizeEditor.ValueChanged += _SizeEditor_ValueChanged;
        }

        private void _SizeEditor_ValueChanged(object sender, EventArgs e)
        {
            ProcessValueChanged(BaseQuota.Attributes.DataStorageSizeLimit.Tag, _InitialLimit, _SizeEditor.Bytes);
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();
            _InitialLimit = _SizeEditor.Bytes;
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionRecalcSizeName)
            {
                using (var wizard = new RecalculateObjectSizeWizard.Wizard(Session))
                {
                    wizard.ShowDialog();
                }
            }
        }

        public override void Shutdown()
        {
            _SizeEditor.ValueChanged -= _SizeEditor_ValueChanged;
            base.Shutdown();
        }
    }
}
