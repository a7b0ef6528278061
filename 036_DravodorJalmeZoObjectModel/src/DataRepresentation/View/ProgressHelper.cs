/*
 * Shows a progress window on a separate background thread with its own message loop, so the window
 * keeps responding while the caller works. The constructor records the parent's bounds, and
 * ShowProgress starts the thread, which builds the form centred on them. Dispose lets the form
 * close and aborts the thread. Progress and ProgressString forward to the form once it exists.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{
	public class ProgressHelper : IDisposable
	{

		ProgressForm _Form;

		public IProgressForm Form
		{
			get { return _Form; }
		}
		
		Form _ParentWindow;
		/// <summary>
		/// Volatile because Dispose sets it on the caller's thread while the window thread reads it
		/// at startup and on closing.
		/// </summary>
		private volatile bool _CanClose = false;

		private bool CanClose
		{
			get { return _CanClose; }
			set { _CanClose = value; }
		}

		int _ParentX;
		private int ParentX
		{
			get { return _ParentX; }
			set { _ParentX = value; }
		}

		int _ParentY;
		private int ParentY
		{
			get { return _ParentY; }
			set { _ParentY = value; }
		}

		int _ParentWidth;
		private int ParentWidth
		{
			get { return _ParentWidth; }
			set { _ParentWidth = value; }
		}

		int _ParentHeight;
		private int ParentHeight
		{
			get { return _ParentHeight; }
			set { _ParentHeight = value; }
		}

		Thread _Thread;
		private Thread Thread
		{
			get { return _Thread; }
			set { _Thread = value; }
		}

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentWindow">Родительское окно</param>
		public ProgressHelper(Form parentWindow)
		{
			// The parent's bounds are copied now, so later moves or resizes of the parent do not
			// change where the window appears.
			_ParentWindow = parentWindow;
			if (_ParentWindow != null)
			{
				ParentX = _ParentWindow.Location.X;
				ParentY = _ParentWindow.Location.Y;
				ParentWidth = _ParentWindow.Width;
				ParentHeight = _ParentWindow.Height;
			}
		}

        /// <summary>
        /// Технологическая подпись
        /// </summary>
		public string ProgressString
		{
			// Values set before the window thread has created the form are dropped.
			set
			{
				if (_Form != null)
					_Form.ProgressString = value;
			}
		}

        /// <summary>
        /// Технологическое положение прогрессбара
        /// </summary>
		public int Progress
		{
			get 
			{
				if (_Form == null)
					return 0;
				else
					return _Form.Progress; 
			}
			set
			{
				if (_Form != null)
					_Form.Progress = value;
			}
        }
        /// <summary>
        /// Фактическое отображение индикатора прогресса
        /// </summary>
        public void ShowProgress()
		{
			// Only one window per helper; a second call throws InvalidOperationException.
			if (Thread != null)
				throw new InvalidOperationException();

			Thread = new Thread(new ThreadStart( () => 
			{
				try
				{
					Thread.MemoryBarrier();
					// If Dispose ran before the thread started, no window is created.
					if (CanClose)
						return;

					_Form = new ProgressForm();
					_Form.StartPosition = FormStartPosition.CenterScreen;

					if (_ParentWindow != null)
					{
						_Form.StartPosition = FormStartPosition.Manual;
						// Centres the form on the parent. E.g. a parent at 100,50 sized 800x600
						// with a 300x100 form gives x = 400+100-150 = 350 and y = 300+50-50 = 300.
						int x = ParentWidth/2 + ParentX - _Form.Width/2;
						int y = ParentHeight/2 + ParentY - _Form.Height/2;
						_Form.Location = new System.Drawing.Point(x, y);
                    }

                    _Form.Closing += new System.ComponentModel.CancelEventHandler(_Form_Closing);
					System.Windows.Forms.Application.Run(_Form);
				}
#pragma warning disable 618
                catch (ThreadAbortException)
#pragma warning restore 618
                {
					if (_Form != null)
					{
						_Form.Close();
						_Form = null;
					}

					throw;
				}
			}));

			// The window thread takes the caller's culture and UI culture so the form formats and
			// localizes the same way.
			Thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			Thread.IsBackground = true;
			Thread.Start();
		}

		void _Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The window refuses to close until Dispose has set CanClose.
			if (!CanClose)
				e.Cancel = true;
		}

		#region IDisposable Members

		public void Dispose()
		{
			CanClose = true;
			if (Thread != null)
				Thread.Abort();
		}

		#endregion
	}
}
