using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Remoting.Lifetime;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizardIMAP.Pages;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizardIMAP.Pages
{
    /// <summary>
    /// AsyncProgressCallback
    /// </summary>
    class AsyncProgressCallback : System.MarshalByRefObject, DS.IAsyncProgressCallback, Ch.Elca.Iiop.Idl.IIdlEntity
    {
        /// <summary>
        /// DataGridView to image.
        /// </summary>
        private DataGridView _DataGridView;
        /// <summary>
        /// PictureBox to image.
        /// </summary>
        private PictureBox _PictureBoxProcessing = new PictureBox();
        /// <summary>
        /// CompletedRows.
        /// </summary>
        private List<int> _CompletedRows = new List<int>();
        /// <summary>
        /// Timer.
        /// </summary>
        private Timer _Timer = new Timer();
        /// <summary>
        /// List of images.
        /// </summary>
        private static readonly List<Image> _ListOfImages = new List<Image>();
        /// <summary>
        /// Indicates whether to track incoming data
        /// </summary>
        public bool IgnoreIncomingData { get; set; }

        /// <summary>
        /// Constractor for AsyncProgressCallback
        /// </summary>
        /// <param name="dataGridView">DataGridView to image.</param>
        /// <param name="pictureBox">PictureBox to image.</param>
        public AsyncProgressCallback(DataGridView dataGridView, PictureBox pictureBox)
        {
            // _ListOfImages is static and shared by all instances, so each new callback rebuilds
            // it. Index 0 is the in-progress image and index 1 is the completed image.
            _ListOfImages.Clear();
            _DataGridView = dataGridView;
            _ListOfImages.AddRange(new Bitmap[] { Resource.progress, Resource.test_ok });
            pictureBox.Image = _ListOfImages[0];
            _PictureBoxProcessing = pictureBox;
        }

        /// <summary>
        /// On _Timer Tick.
        /// </summary>
        private void _Timer_Tick(object sender, System.EventArgs e)
        {
            // The timer stops once every row is marked complete or incoming data is ignored.
            if (_DataGridView.Rows.Count == _CompletedRows.Count || IgnoreIncomingData)
            {
                _Timer.Stop();
                return;
            }
            DataGridViewRowCollection rows = _DataGridView.Rows;
            for (int i = 0; i < rows.Count; i++)
            {
                if (!_CompletedRows.Contains(i))
                {
                    // Rows that are not complete get the picture box image again and are
                    // repainted. This keeps the in-progress image updating in the grid cells.
                    _DataGridView.Rows[i].Cells[0].Value = _PictureBoxProcessing.Image;
                    _DataGridView.InvalidateCell(0, i);
                }
            }
        }

        /// <summary>
        /// on change image from "progress" to "test_ok".
        /// </summary>
        /// <param name="position">Position in _DataGridView.</param>
        public void SetPositionCompleteState(int position)
        {
            if (_DataGridView.InvokeRequired)
            {
                // These calls can arrive off the UI thread, so the call is replayed on the grid's
                // thread before the rows are touched.
                SynchronizeInvoker.Invoke(_DataGridView, delegate() { SetPositionCompleteState(position); });
                return;
            }
            // Positions past the current rows are ignored. After a skip, all updates are ignored.
            if (_DataGridView.Rows.Count == 0 || position >= _DataGridView.Rows.Count || IgnoreIncomingData)
            {
                return;
            }
            _DataGridView.Rows[position].Cells[0].Value = _ListOfImages[1];
            // A row is never recorded twice, so the count the timer compares against the row count
            // stays equal to the number of distinct completed rows.
            if (!_CompletedRows.Contains(position))
            {
                _CompletedRows.Add(position);
            }
        }

        /// <summary>
        /// Sets ProgressItemsDescription
        /// </summary>
        /// <param name="index">Items index.</param>
        /// <param name="description">Items Description.</param>
        public void SetProgressItemDescription(int index, string description)
        {
            if (_DataGridView.InvokeRequired)
            {
                SynchronizeInvoker.Invoke(_DataGridView, delegate() { SetProgressItemDescription(index, description); });
                return;
            }
            if (index >= _DataGridView.Rows.Count || IgnoreIncomingData)
            {
                return;
            }
            _DataGridView.Rows[index].Cells[1].Value = description;
        }

        /// <summary>
        /// Sets labels ProgressItemsDescription
        /// </summary>
        /// <param name="texts">Labels.</param>
        public void SetProgressItemsDescription(string[] texts)
        {
            if (_DataGridView.InvokeRequired)
            {
                SynchronizeInvoker.Invoke(_DataGridView, delegate() { SetProgressItemsDescription(texts); });
                return;
            }

            // A new set of steps replaces the old rows and resets the completion state.
            _DataGridView.Rows.Clear();
            _CompletedRows.Clear();

            foreach (string text in texts)
            {
                _DataGridView.Rows.Add(new object[] { _ListOfImages[0], text });
            }
            // Removing the handler before adding it keeps a single Tick handler when this method
            // runs more than once.
            _Timer.Tick -= _Timer_Tick;
            _Timer.Tick += _Timer_Tick;
            _Timer.Start();
        }
    }
}
