/*
 * Shows a modal form that opens a user session with the application server, either synchronously
 * through Connect or on a background MonitoredThread started by the Connect button, Enter, or
 * AutoConnect when the form is shown. The worker calls control.Connect, adopts the session's
 * culture, optionally runs the plugin updater while the log box replaces the input control, then
 * keeps the session or destroys it if the attempt was cancelled meanwhile. The outcome returns to
 * the UI thread through Invoke: success sets DialogResult.OK, failure shows the error form.
 * Cancelling abandons the worker rather than stopping it.
 */
using System;
using System.Text;

using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.ComponentModel;
using Microsoft.Win32;

using FD;
using Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms;
using Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater;
using Dravodor.JalmeZo.PluginsUpdater;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI
{
    public partial class Dialog : Form
    {

        #region Проверка обновлений
        public ClientPluginsUpdater ClientPluginsUpdater
        {
            get
            {
                return _ClientPluginsUpdater;
            }
        }

        /// <summary>
        /// Only the first call creates the updater; later calls keep the existing one and ignore
        /// their argument.
        /// </summary>
        public void EnableUpdates(ClientInformation clientInformation)
        {
            if (_ClientPluginsUpdater != null)
                return;

            _ClientPluginsUpdater = new ClientPluginsUpdater(clientInformation);
        }
        #endregion

        public bool AutoConnect { get; set; }

        /// <summary>
        /// Used both as the number of live workers at which cancelling starts to wait, and as the
        /// Join timeout in milliseconds and the loop step in CancelConnection.
        /// </summary>
        private const int _MaxConnectionThreadsCount = 20;

        protected DialogControl control;
        private ClientPluginsUpdater _ClientPluginsUpdater;
        private FD.IUserSession _UserSession;
        protected Button dialogCancelButton;
        protected PictureBox progressPictureBox;
        protected Button connectButton;
        private System.Windows.Forms.Control _FocusedControlBeforeConnecting;
        private Dravodor.JalmeZo.ThreadManagement.MonitoredThread _ConnectionThread;
		/// <summary>
		/// Each attempt gets its own instance, so a worker left behind by a cancel keeps seeing
		/// Cancel = true even after a new attempt has started.
		/// </summary>
		private CancelEventArgs _CancelEventArgs;
		/// <summary>
		/// Counts workers still running, including abandoned ones; it is changed and read only
		/// under lock(this).
		/// </summary>
		private int _ConnectionThreadsCount;

        public Dialog()
        {
            InitializeComponent();
            Text = string.Format(Resource.ConnectionToServer, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
            descriptionLabel.Text = string.Format(Resource.ConnectionToServerInformation, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
            AutoConnect = false;
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dialog));
			this.connectButton = new System.Windows.Forms.Button();
			this.dialogCancelButton = new System.Windows.Forms.Button();
			this.progressPictureBox = new System.Windows.Forms.PictureBox();
			this.settingsButton = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.descriptionLabel = new System.Windows.Forms.Label();
			this._CheckBox_SavePassword = new System.Windows.Forms.CheckBox();
			this.UpdateLogControl = new JalmeZo.ApplicationServer.Connection.UI.Dialog.LabelNotificable();
			this.control = new JalmeZo.ApplicationServer.Connection.UI.DialogControl();
			((System.ComponentModel.ISupportInitialize)(this.progressPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// connectButton
			// 
			this.connectButton.BackgroundImage = global::Dravodor.JalmeZo.ApplicationServer.Connection.UI.Properties.Resources.Button_gradient;
			resources.ApplyResources(this.connectButton, "connectButton");
			this.connectButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.connectButton.Name = "connectButton";
			this.toolTip.SetToolTip(this.connectButton, resources.GetString("connectButton.ToolTip"));
			this.connectButton.Click += new System.EventHandler(this.ConnectButton_Click);
			// 
			// dialogCancelButton
			// 
			this.dialogCancelButton.BackgroundImage = global::Dravodor.JalmeZo.ApplicationServer.Connection.UI.Properties.Resources.Button_gradient;
			resources.ApplyResources(this.dialogCancelButton, "dialogCancelButton");
			this.dialogCancelButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.dialogCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.dialogCancelButton.Name = "dialogCancelButton";
			this.toolTip.SetToolTip(this.dialogCancelButton, resources.GetString("dialogCancelButton.ToolTip"));
			this.dialogCancelButton.Click += new System.EventHandler(this.DialogCancelButton_Click);
			// 
			// progressPictureBox
			// 
			resources.ApplyResources(this.progressPictureBox, "progressPictureBox");
			this.progressPictureBox.Image = global::Dravodor.JalmeZo.ApplicationServer.Connection.UI.Properties.Resources.Progress;
			this.progressPictureBox.Name = "progressPictureBox";
			this.progressPictureBox.TabStop = false;
			// 
			// settingsButton
			// 
			this.settingsButton.BackgroundImage = global::Dravodor.JalmeZo.ApplicationServer.Connection.UI.Properties.Resources.Button_gradient;
			resources.ApplyResources(this.settingsButton, "settingsButton");
			this.settingsButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.settingsButton.Image = global::Dravodor.JalmeZo.ApplicationServer.Connection.UI.Properties.Resources.config;
			this.settingsButton.Name = "settingsButton";
			this.toolTip.SetToolTip(this.settingsButton, resources.GetString("settingsButton.ToolTip"));
			this.settingsButton.UseVisualStyleBackColor = true;
			this.settingsButton.Click += new System.EventHandler(this.settingsButton_Click);
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.AutoEllipsis = true;
			this.descriptionLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.UseMnemonic = false;
			// 
			// _CheckBox_SavePassword
			// 
			resources.ApplyResources(this._CheckBox_SavePassword, "_CheckBox_SavePassword");
			this._CheckBox_SavePassword.BackColor = System.Drawing.Color.Transparent;
			this._CheckBox_SavePassword.Name = "_CheckBox_SavePassword";
			this._CheckBox_SavePassword.UseVisualStyleBackColor = false;
			// 
			// UpdateLogControl
			// 
			this.UpdateLogControl.BackColor = System.Drawing.Color.CornflowerBlue;
			resources.ApplyResources(this.UpdateLogControl, "UpdateLogControl");
			this.UpdateLogControl.Name = "UpdateLogControl";
			// 
			// control
			// 
			this.control.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.control, "control");
			this.control.Name = "control";
			// 
			// Dialog
			// 
			this.AcceptButton = this.connectButton;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = global::Dravodor.JalmeZo.ApplicationServer.Connection.UI.Properties.Resources.Background;
			this.CancelButton = this.dialogCancelButton;
			this.Controls.Add(this._CheckBox_SavePassword);
			this.Controls.Add(this.descriptionLabel);
			this.Controls.Add(this.settingsButton);
			this.Controls.Add(this.progressPictureBox);
			this.Controls.Add(this.dialogCancelButton);
			this.Controls.Add(this.connectButton);
			this.Controls.Add(this.control);
			this.Controls.Add(this.UpdateLogControl);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Dialog";
			this.ShowInTaskbar = false;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Dialog_Closing);
			this.Shown += new System.EventHandler(this.Dialog_Shown);
			((System.ComponentModel.ISupportInitialize)(this.progressPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Reads true while a worker reference is held; setting false clears that reference, so the
		/// getter reports false from then on even if the old thread is still running.
		/// </summary>
		private bool _Connecting
        {
            get
            {
                return _ConnectionThread != null;
            }
            set
            {
                if (value)
                {
                    // Remembers the focused input, preferring the one inside the embedded control,
                    // so it can be focused again when the attempt ends.
                    _FocusedControlBeforeConnecting = this.control.ActiveControl;
                    if (_FocusedControlBeforeConnecting == null)
                        _FocusedControlBeforeConnecting = this.ActiveControl;

                    ActiveControl = dialogCancelButton;
                    connectButton.Enabled = false;

                    // Turns the progress image off and on with message pumping after each step
                    // before showing it.
                    progressPictureBox.Enabled = false;
                    Application.DoEvents();
                    progressPictureBox.Enabled = true;
                    Application.DoEvents();

                    progressPictureBox.Visible = true;
                }

                control.ServerEnabled =
                    control.AuthenticationEnabled =
                    control.LoginEnabled =
                    control.PasswordEnabled =
                    connectButton.Enabled =
                    settingsButton.Enabled = !value;

                if (!value)
                {
                    // Clearing _ConnectionThread here is what makes _Connecting false.
                    _FocusedControlBeforeConnecting.Focus();

                    _ConnectionThread = null;
                    progressPictureBox.Visible = false;
                    Cursor = Cursors.Default;
                }
                else
                    Cursor = Cursors.WaitCursor;
            }
        }

        private void _ShowConnectionException(Exception exception)
        {
			Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exception, Text);
        }

        /// <summary>
        /// Runs on the UI thread through Invoke. Setting DialogResult to OK closes the modal
        /// dialog, and _UserSession has already been stored by the worker.
        /// </summary>
        private void ConnectionResult(Exception exception)
        {
            _Connecting = false;
            if (exception == null)
                DialogResult = DialogResult.OK;
            else
                _ShowConnectionException(exception);
        }

		private bool _MaxConnectionThreadsCountReached
		{
			get
			{
				lock (this)
				{
					return _ConnectionThreadsCount >= _MaxConnectionThreadsCount;
				}
			}
		}

        /// <summary>
        /// Runs on the worker thread; the argument is the CancelEventArgs of this attempt, and
        /// anything else ends the thread without touching the counter.
        /// </summary>
        private void _ConnectionThreadProcedure(object cancel)
        {
            CancelEventArgs cancelEventArgs = cancel as CancelEventArgs;
            if (cancelEventArgs == null)
                return;

			lock (this)
			{
				_ConnectionThreadsCount++;
			}

			try
			{
				Exception exception;

				FD.IUserSession userSession = null;

				try
				{
					userSession = control.Connect();

					try
					{
						// A failure to read or apply the session culture is ignored, and the
						// connection still counts as successful.
						System.Globalization.CultureInfo solutionCultureInfo =
							((ISession)userSession).LocalizationManager.SolutionCultureInfo;
						System.Threading.Thread.CurrentThread.CurrentCulture = solutionCultureInfo;
						System.Threading.Thread.CurrentThread.CurrentUICulture = solutionCultureInfo;
					}
					catch { }

					// EndUpdate blocks until the update finishes, and _StopUpdateUI runs in the
					// finally block, so the inputs come back even when the update throws.
					if (ClientPluginsUpdater != null)
					{
						IAsyncResult iAsyncResult = null;
						try
						{
							_StartUpdateUI();
							iAsyncResult = ClientPluginsUpdater.BeginUpdate((ISession)userSession, UpdateLogControl, null,  null);
						}
						finally
						{
							try
							{
								if (iAsyncResult != null)
									ClientPluginsUpdater.EndUpdate(iAsyncResult);
							}
							catch
							{
								throw;
							}
							finally
							{
								_StopUpdateUI();
							}
						}
					}

					// A cancel that arrives during connect or update is honoured here: the new
					// session is destroyed instead of being published.
					if (cancelEventArgs.Cancel)
					{
						if (userSession != null)
							userSession.Destroy();
					}
					else
					{
						_UserSession = userSession;
					}

					exception = null;
				}
				catch (System.Threading.ThreadAbortException)
				{
					throw;
				}
				catch(Exception e)
				{
					// A failed release is ignored, so the error is still reported.
					if (userSession != null && userSession != _UserSession)
						try { userSession.Destroy(); } catch { }
					exception = e;
				}

				// Cancelled attempts report nothing. ObjectDisposedException is swallowed for the
				// case where the form is gone before the worker finishes.
				try
				{
					if (!cancelEventArgs.Cancel)
						Invoke(new ConnectionResultDelegate(ConnectionResult), exception);
				}
				catch (ObjectDisposedException)
				{
				}
			}
			finally
			{
				lock (this)
				{
					_ConnectionThreadsCount--;
				}
			}
        }

		/// <summary>
		/// Called from the worker, so it reposts itself to the UI thread when needed; it clears the
		/// log, shows it, and hides the inputs and save-password box.
		/// </summary>
		private void _StartUpdateUI()
		{
			const bool OnValue = true;

			if (InvokeRequired)
				Dravodor.TemplateLibrary.SynchronizeInvoker.Invoke(this, delegate() { _StartUpdateUI(); });
			else
			{
				UpdateLogControl.CleanControl();
				UpdateLogControl.Visible = OnValue;

				// The box's visibility is saved so that _StopUpdateUI can restore it and not
				// simply force it visible.
				_TmpSavePasswordVisiblity = VisibleSavePassword;
				VisibleSavePassword = !OnValue;

				control.Visible = connectButton.Enabled = !OnValue;
			}
		}

		private void _StopUpdateUI()
		{
			const bool OnValue = false;

			if (InvokeRequired)
				Dravodor.TemplateLibrary.SynchronizeInvoker.Invoke(this, delegate() { _StopUpdateUI(); });
			else
			{
				UpdateLogControl.Visible = OnValue;
				VisibleSavePassword = _TmpSavePasswordVisiblity;

				control.Visible = connectButton.Enabled = !OnValue;
			}
		}

        private void StartConnection()
        {
            IAlgorithm authenticationAlgorithm = control.AuthenticationAlgorithm;
			// For any algorithm other than Windows, pressing Enter in the login field with an
			// empty password moves focus to the password field instead of connecting.
			if (string.Compare(authenticationAlgorithm.Name, "Windows", StringComparison.OrdinalIgnoreCase) != 0)
				if (control.LoginFocused)
					if (String.IsNullOrEmpty(control.Password))
					{
						control.PasswordFocused = true;
						return;
					};
			
			// A disabled Connect button means an attempt or update is already in progress, so a
			// second start is ignored.
			if (!connectButton.Enabled)
				return;
			_Connecting = true;
            _ConnectionThread = new Dravodor.JalmeZo.ThreadManagement.MonitoredThread(new ParameterizedThreadStart(_ConnectionThreadProcedure), "JalmeZo Connection Dialog");
            _ConnectionThread.IsBackground = true;
            // The worker starts with the UI thread's cultures and may switch to the session
            // culture later.
            _ConnectionThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            _ConnectionThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            _CancelEventArgs = new CancelEventArgs(false);
            _ConnectionThread.Start(_CancelEventArgs);
        }

        private void ConnectButton_Click(object sender, EventArgs e)
        {
            StartConnection();
        }

        /// <summary>
        /// Marks the attempt cancelled and unlocks the UI at once. It waits for the worker only
        /// when 20 or more workers are alive. Example: each Join waits 20 ms and i grows by 20, so
        /// after about 15 seconds with the thread alive and the count still at the limit, the
        /// process exits with code 1.
        /// </summary>
        private void CancelConnection()
        {
            dialogCancelButton.Enabled =
                progressPictureBox.Enabled = false;

            try
            {
                if (_ConnectionThread != null)
                {
					_CancelEventArgs.Cancel = true;

					if (ClientPluginsUpdater != null)
						ClientPluginsUpdater.IsUpdateCanceled = true;

					if (_MaxConnectionThreadsCountReached)
					{
						for (ulong i = 0; !_ConnectionThread.Join(_MaxConnectionThreadsCount); i += (ulong)_MaxConnectionThreadsCount)
						{
							// Stops waiting as soon as any worker finishes and the count drops
							// below the limit.
							if (!_MaxConnectionThreadsCountReached)
								break;
							if (i > 15000)
							{
								TraceSource.Instance.TraceError("Невозможно отменить операцию подключения. Процесс, инициировавший операцию, будет завершён.");
								System.Environment.Exit(1);
							}
							Application.DoEvents();
						}
					}

					// The worker is abandoned, not joined. If the updater still reports that it is
					// updating, Connect stays disabled so that no new attempt overlaps it.
					_Connecting = false;
                    
					// Отменяем обновление
					if (ClientPluginsUpdater != null && ClientPluginsUpdater.IsUpdating)
						connectButton.Enabled = false;
				}
            }
            finally
            {
                dialogCancelButton.Enabled = true;
            }
        }

        private void DialogCancelButton_Click(object sender, EventArgs e)
        {
            if (_Connecting)
            {
                CancelConnection();
                // The button carries DialogResult.Cancel, so resetting it to None keeps the dialog
                // open after a cancel. When no attempt is running, the click closes the dialog.
                DialogResult = DialogResult.None;
            }
        }

        private void Dialog_Closing(object sender, CancelEventArgs e)
        {
            if (_Connecting)
                CancelConnection();
        }

        public IUserSession UserSession
        {
            get
            {
                // Throws until a connect through Connect or the worker has stored a session.
                if (_UserSession == null)
                    throw new InvalidOperationException("Подключение не было произведено.");
                return _UserSession;
            }
        }

        public Control Control
        {
            get { return control; }
        }

        /// <summary>
        /// Gives the login control the dialog's font, once the caller has set the font chosen for the application.
        /// </summary>
        public void ApplyFontToControl()
        {
            control.Font = Font;
        }

        /// <summary>
        /// Tries the embedded control's current settings on the calling thread. On failure it
        /// rethrows unless user mode is allowed; otherwise it shows the error and opens the dialog.
        /// Cancelling there rethrows the original exception only if the second flag is set.
        /// </summary>
        public bool Connect(bool goInUserModeForFailureResolution, bool userModeCancelRethrowsFailureException)
        {
            try
            {
                _UserSession = control.Connect();
                return true;
            }
            catch (Exception exception)
            {
                if (!goInUserModeForFailureResolution)
                    throw;
                _ShowConnectionException(exception);

                bool result = ShowDialog() == DialogResult.OK;
                if (!result && userModeCancelRethrowsFailureException)
                    throw;
                return result;
            }
        }

        public bool Connect(String connectionString, bool goInUserModeForFailureResolution, bool userModeCancelRethrowsFailureException)
        {
            // An empty string in user mode skips the silent attempt and opens the dialog at once;
            // a cancel then raises ApplicationException if requested.
            if (String.IsNullOrEmpty(connectionString) && goInUserModeForFailureResolution)
            {
                bool result = ShowDialog() == DialogResult.OK;
                if (!result && userModeCancelRethrowsFailureException)
                    throw new ApplicationException(string.Format(Resource.ConnectingToTheServerCanceled, Dravodor.JalmeZo.ApplicationServer.ProductName.Name));
                return result;
            }
            else
            {
                control.ConnectionString = connectionString;
                return Connect(goInUserModeForFailureResolution, userModeCancelRethrowsFailureException);
            }
        }

        private void settingsButton_Click(object sender, EventArgs e)
        {
			control.ClickSettingsButton();
		}

		protected CheckBox _CheckBox_SavePassword;

		public void SetupForStandaloneUse()
		{
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = true;
		}

		public bool SavePassword
		{
			get
			{
				return _CheckBox_SavePassword.Checked;
			}
			set
			{
				_CheckBox_SavePassword.Checked = value;
			}
		}

		public bool VisibleSavePassword
		{
			get { return _CheckBox_SavePassword.Visible; }
			set { _CheckBox_SavePassword.Visible = value; }
		}

		/// <summary>
		/// AutoConnect is one-shot: it is cleared before the first automatic start, so showing the
		/// form again does not reconnect.
		/// </summary>
		private void Dialog_Shown(object sender, EventArgs e)
		{
			if (AutoConnect)
			{
				AutoConnect = false;
				StartConnection();
			}
		}

		/// <summary>
		/// Rich text box that the plugin updater receives as its progress sink. Descriptions are
		/// appended one per line, and numeric positions are ignored.
		/// </summary>
		public class LabelNotificable : RichTextBox, DS.IProgressCallbackEx, DS.IProgressCallback, Ch.Elca.Iiop.Idl.IIdlEntity
		{
			public LabelNotificable()
			{ }

			public void CleanControl()
			{
				if (InvokeRequired)
					Dravodor.TemplateLibrary.SynchronizeInvoker.Invoke(this, delegate() { CleanControl(); });
				else
					Text = "";
			}

			/// <summary>
			/// May be called from a non-UI thread and reposts itself to the control's thread when
			/// needed.
			/// </summary>
			public void SetDescription(string description)
			{
				if (InvokeRequired)
					Dravodor.TemplateLibrary.SynchronizeInvoker.Invoke(this, delegate() { SetDescription(description); });
				else
					Text += description + Environment.NewLine;
			}

			#region IProgressCallbackEx Members

			public void SetPositionAndDescription(float Position, string description)
			{
				SetDescription(description);
			}

			#endregion

			#region IProgressCallback Members

			public void SetPosition(float Position)
			{
			}

			#endregion
		}

		private bool _TmpSavePasswordVisiblity;
        protected ToolTip toolTip;
        protected Label descriptionLabel;
        protected Button settingsButton;
		public LabelNotificable UpdateLogControl;
        private IContainer components;

        private delegate void ConnectionResultDelegate(Exception Exception);
	}
}
