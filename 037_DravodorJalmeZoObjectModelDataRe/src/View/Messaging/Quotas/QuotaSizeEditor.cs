using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.Quotas
{
    /// <summary>
    /// Label and spinner of a mailbox size limit, shown in megabytes and kept in bytes as the
    /// "Data storage size limit" attribute stores it. 0 means no limit.
    /// </summary>
    [Browsable(false), ToolboxItem(false)]
    internal class QuotaSizeEditor : UserControl
    {
        private const long _BytesInMegabyte = 1024 * 1024;

        private readonly NumericUpDown _Megabytes = new NumericUpDown();

        public QuotaSizeEditor()
        {
            var label = new Label();
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(0, 4);
            label.Text = Resources.DataStorageSizeLimitText;

            _Megabytes.Location = new System.Drawing.Point(0, 28);
            _Megabytes.Maximum = int.MaxValue;
            _Megabytes.ValueChanged += delegate { OnValueChanged(EventArgs.Empty); };

            Controls.Add(label);
            Controls.Add(_Megabytes);
            Location = new System.Drawing.Point(12, 12);
            Size = new System.Drawing.Size(320, 56);
        }

        public event EventHandler ValueChanged;

        /// <summary>
        /// The limit in bytes; a value that is no whole number of megabytes is shown rounded down.
        /// </summary>
        public long Bytes
        {
            get { return (long)_Megabytes.Value * _BytesInMegabyte; }
            set { _Megabytes.Value = Math.Min(Math.Max(value, 0) / _BytesInMegabyte, (long)_Megabytes.Maximum); }
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            EventHandler handler = ValueChanged;
            if (handler != null)
                handler(this, e);
        }
    }
}
