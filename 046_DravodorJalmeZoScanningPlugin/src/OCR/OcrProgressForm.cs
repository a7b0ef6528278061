/*
 * Shows a progress dialog that, once loaded, runs the given IOCRProcessor on a BackgroundWorker
 * and displays the status text the processor sends through IProgress. Closing the form sets the
 * processor's Cancel flag. When the worker finishes, any exception it raised is shown, and the
 * form closes with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.FUIS.ErrorUI;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.Scanning.Plugin.OCR
{
    internal partial class OcrProgressForm : Form, IProgress
    {
        private IOCRProcessor _Processor;

        public OcrProgressForm(IOCRProcessor processor)
        {
            InitializeComponent();

            _Processor = processor ?? throw new ArgumentNullException(nameof(processor));
            
            _LabelProgress.Text = string.Empty;

        }

        public string ProcessingDescription
        {
            set { _UpdateProgressLabel(value); }
        }

        /// <summary>
        /// The processor sets this from the worker thread, so the method re-enters itself on the UI
        /// thread through SynchronizeInvoker before it touches the label.
        /// </summary>
        private void _UpdateProgressLabel(string msg)
        {
            if (InvokeRequired)
            {
                SynchronizeInvoker.Invoke(this, new SynchronizeInvoker.VoidInvoker(() => _UpdateProgressLabel(msg)));
                return;
            }

            _LabelProgress.Text = msg;
        }

        private void _BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            _Processor.Start(this);
        }

        private void _BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                ExceptionForm.ShowException(e.Error, Text);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OcrProgressForm_Load(object sender, EventArgs e)
        {
            _BackgroundWorker.RunWorkerAsync();
        }

        private void OcrProgressForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            _Processor.Cancel = true;
        }
    }
}
