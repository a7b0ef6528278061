/*
 * Lets the user pick a local MySQL instance, then exports its JalmeZo database to a dump file or
 * imports a dump into it. The constructor scans the Instances folders under install paths read
 * from four registry values. It keys each instance by folder, takes the port from that folder's
 * my.ini, and either fills the combo box or, in automatic mode, picks the folder equal to the
 * given path. The selected instance is shared by the UI handlers and Perform, which takes the dump
 * file name from the wizard's ChooseSaveOpenDumpFilePage. Perform probes the port and starts a
 * private mysqld when needed, then runs mysqldump or mysql from the application's MySQL\bin
 * folder; on import it stops the instance's Windows service for the duration and restarts it
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL.Pages
{
	/// <summary>
	/// Страница выбо решения
	/// </summary>
	public class ChooseServerPage : Page, IActionsConfirmationPageSupplier, IAction
	{
		/// <summary>
		/// режим работы мастера: Экспорт или импорт
		/// </summary>
		private MainForm.Mode _WizardMode;

		/// <summary>
		/// автоматический режим работы
		/// </summary>
		private bool _Auto;

		/// <summary>
		/// путь к файлу my.ini
		/// </summary>
		private string _MyIniFilePath;

		/// <summary>
		/// выбранный экземпляр MySQL
		/// </summary>
		private Instance _SelectedInstance;

		private System.ComponentModel.IContainer components;
		private ComboBox _InstancesComboBox;
		private Label _InfoLabel;
		private Label _ErrorLabel;

		/// <summary>
		/// Описание действий
		/// </summary>
		public string[] ActionConfirmationDescriptions
		{
			// Always null, so the page supplies no description strings.
			get { return null; }
		}

		/// <summary>
		/// Экземпляр MySQL
		/// </summary>
		private class Instance
		{
			/// <summary>
			/// Path and port are fixed at construction; the display name and service name are
			/// derived on first use and cached in the other two fields.
			/// </summary>
			string _InstancePath;
			int _Port;
			string _InstanceName;
			string _ServiceName;

			public Instance(string instancePath, int port)
			{
				_InstancePath = instancePath;
				_Port = port;
			}

			public string InstancePath
			{
				get { return _InstancePath; }
			}

			public int Port
			{
				get { return _Port; }
			}

			public string InstanceName
			{
				get
				{
					// The name is the last backslash-separated segment of the path, e.g.
					// "C:\Srv\Instances\Main" gives "Main".
					if (string.IsNullOrEmpty(_InstanceName))
					{
						string[] splittedPath = _InstancePath.Split('\\');
						if (splittedPath == null || splittedPath.Length == 0)
							_InstanceName = _InstancePath;
						else
							_InstanceName = splittedPath[splittedPath.Length - 1];
					}
					return _InstanceName;
				}
			}

			public string ServiceName
			{
				get
				{
					if (string.IsNullOrEmpty(_ServiceName))
					{
						// Names over 50 characters keep their first 50 characters and get the full
						// string's hash code appended, so the result is at most 61 characters (50
						// plus up to 11 for a negative int).
						_ServiceName = "FD22 - " + InstanceName;
						//название службы не должно быть длиннее 80 символов если массив будет длиннее то это вызовет ошибки
						if (_ServiceName.Length > 50)
						{
							string hashString = _ServiceName;
							_ServiceName = _ServiceName.Substring(0, 50);
							_ServiceName += hashString.GetHashCode().ToString();
						}
					}
					return _ServiceName;
				}
			}

			/// <summary>
			/// The combo box shows items by their ToString, so the list displays instance names.
			/// </summary>
			public override string ToString()
			{
				return InstanceName;
			}
		}

		#region .ctor

		/// <summary>
		/// Builds only the controls: no instances are scanned and the mode keeps its default value.
		/// </summary>
		public ChooseServerPage()
		{
			// Setting the UI culture before InitializeComponent makes ApplyResources load the
			// texts for the current regional culture.
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			InitializeComponent();
		}

		public ChooseServerPage(bool auto, MainForm.Mode wizardMode, string myIniFilePath)
		{
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			InitializeComponent();
			_WizardMode = wizardMode;
			_Auto = auto;
			_MyIniFilePath = myIniFilePath;
			// Keys are instance folder paths, values are ports; all four scans share this
			// dictionary, so a folder found twice keeps the port from the later scan.
			Dictionary<string, int> instancesOnPort = new Dictionary<string, int>();
			// Native and Wow6432Node registry views are both checked; a missing value yields null
			// and that location is skipped.
			string installPath = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\DRAVODOR\JalmeZo Application Server", @"InstallPath", null) as string;
			if (!string.IsNullOrEmpty(installPath))
				_GetMySQLInstances(instancesOnPort, installPath);
			installPath = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\DRAVODOR\JalmeZo Application Server", @"InstallPath", null) as string;
			if (!string.IsNullOrEmpty(installPath))
				_GetMySQLInstances(instancesOnPort, installPath);
			installPath = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\DRAVODOR\RalteVan\Path", @"RalteVan Application Server", null) as string;
			if (!string.IsNullOrEmpty(installPath))
				_GetMySQLInstances(instancesOnPort, installPath);
			installPath = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\DRAVODOR\RalteVan\Path", @"RalteVan Application Server", null) as string;
			if (!string.IsNullOrEmpty(installPath))
				_GetMySQLInstances(instancesOnPort, installPath);
			if (!_Auto)
			{
				if (instancesOnPort.Count > 0)
					foreach (KeyValuePair<string, int> instancePort in instancesOnPort)
					{
						Instance innerInstance = new Instance(instancePort.Key, instancePort.Value);
						_InstancesComboBox.Items.Add(innerInstance);
					}
				// SelectedIndex is set before Master exists, so the change handler returns early
				// and the selection must be copied here by hand.
				if (_InstancesComboBox.Items != null && _InstancesComboBox.Items.Count > 0)
				{
					_InstancesComboBox.SelectedIndex = 0;
					_SelectedInstance = _InstancesComboBox.SelectedItem as Instance;
				}
				else
				{
					// With an empty list the page later also disables Next when shown.
					_ErrorLabel.Text = Resource.NotFoundSolutionsMysqlErrorText;
				}
			}
			else
			{
				int port;
				// Automatic mode needs an exact, case-sensitive match with an instance folder path
				// as built by the scan; otherwise the constructor throws and the page is never
				// created.
				if (instancesOnPort.TryGetValue(_MyIniFilePath, out port))
					_SelectedInstance = new Instance(_MyIniFilePath, port);
				else
					throw new System.ApplicationException(string.Format(Resource.NotFoundInstanceText, _MyIniFilePath));
			}
		}

		/// <summary>
		/// Each subfolder of serverPath\Instances holding a my.ini adds one entry; the port is the
		/// first case-insensitive "port=digits" text anywhere in the file, e.g. "Port=3307" gives
		/// 3307. "port = 3307" with spaces does not match, and a number too large for Int32 throws
		/// in Convert and the folder is silently skipped.
		/// </summary>
		private void _GetMySQLInstances(Dictionary<string, int> instancesOnPort, string serverPath)
		{
			string instancesPath = Path.Combine(serverPath, "Instances");
			if (!Directory.Exists(instancesPath))
				return;
			DirectoryInfo di = new DirectoryInfo(instancesPath);
			foreach (DirectoryInfo innerDir in di.GetDirectories())
			{
				string instancePath = Path.Combine(instancesPath, innerDir.Name);
				string iniFile = Path.Combine(instancePath, "my.ini");
				if (File.Exists(iniFile))
				{
					using (Stream stream = File.Open(iniFile, FileMode.Open, FileAccess.Read))
					using (TextReader reader = new StreamReader(stream))
					{
						string fileText = reader.ReadToEnd();
						string pattern = @"port=(\d+)";
						MatchCollection matches = Regex.Matches(fileText, pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
						if (matches.Count != 0)
						{
							try
							{
								instancesOnPort[instancePath] = Convert.ToInt32(matches[0].Groups[1].Value);
							}
							catch
							{
							}
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Any mode other than Export or Import throws InvalidOperationException.
		/// </summary>
		public string Description
		{
			get 
			{
				switch (_WizardMode)
				{
					case MainForm.Mode.Export:
						return Resource.SolutionExportToFile;
					case MainForm.Mode.Import:
						return Resource.SolutionImportFile;
					default:
						throw new System.InvalidOperationException();
				}
			}
		}

		/// <summary>
		/// Имя файла
		/// </summary>
		string _FileName
		{
			get
			{
				// Read from the wizard's dump-file page on every use, so it reflects the latest
				// choice made there.
				return ((ChooseSaveOpenDumpFilePage)Master.GetPage(typeof(ChooseSaveOpenDumpFilePage))).FileName;
			}
		}

		/// <summary>
		/// Empty, like CommitTransaction and RollbackTransaction; nothing done by Perform is undone
		/// through these.
		/// </summary>
		public void BeginTransaction()
		{ }

		/// <summary>
		/// Export dumps the "JalmeZo" database as root without a password; import replays the dump
		/// through the mysql client.
		/// </summary>
		public void Perform(Dravodor.FUIS.ActionProgress.INotificatable ActionProgressNotificatable)
		{
			// The client and server tools come from the application's own folder, not from the
			// instance folder.
			string startupPath = Path.Combine(Application.StartupPath, @"MySQL\bin");
			// With no selected instance the method does nothing.
			if (_SelectedInstance != null)
				switch (_WizardMode)
				{
					case MainForm.Mode.Export:
						Process mysqldProcess = null;
						// A TCP connect to the instance port on loopback is the running-server
						// test; if it fails, a private mysqld is started and later killed.
						try
						{
							using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
								socket.Connect(IPAddress.Loopback, _SelectedInstance.Port);
						}
						catch
						{
							mysqldProcess = _RunMysqld(startupPath);
						}

						string mysqlDumpPath = Path.Combine(startupPath, "mysqldump.exe");
						if (!File.Exists(mysqlDumpPath))
							throw new ApplicationException(string.Format(Resource.FileDoesNotExistErrorText, @"mysqldump.ехе"));

						// Runs as root with no password against the JalmeZo database; the dump
						// file name is passed quoted in --result-file.
						string args = string.Format("-u root -P {0} JalmeZo --max_allowed_packet=1024M --result-file=\"{1}\"",
							_SelectedInstance.Port, _FileName);
						Process mysqlDumpProcess = Process.Start(new ProcessStartInfo(mysqlDumpPath, args) { RedirectStandardError = true, UseShellExecute = false, CreateNoWindow = true });
						// Stderr is read to its end before waiting for exit so that a full pipe cannot
						// block the tool; any stderr output, even warnings, is treated as failure.
						string errors = mysqlDumpProcess.StandardError.ReadToEnd();
						mysqlDumpProcess.WaitForExit();
						// Only a server started here is killed; one that was already answering
						// keeps running.
						if (mysqldProcess != null)
							mysqldProcess.Kill();
						if (!string.IsNullOrEmpty(errors))
							throw new ApplicationException(errors);
						break;
					case MainForm.Mode.Import:
						 mysqldProcess = null;
						ServiceController serviceController = null;

						// True only when the port answered, i.e. some server already holds the
						// instance.
						bool alreadyStarted = false;

						try
						{
							using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
								socket.Connect(IPAddress.Loopback, _SelectedInstance.Port);
							alreadyStarted = true;
						}
						catch
						{
							mysqldProcess = _RunMysqld(startupPath);
						}

						bool wasRunningInService = false;
						// If a server answers, the instance's service is stopped when it is
						// running. Whichever branch runs, the import then goes through a mysqld
						// started here, which the finally block kills.
						if (alreadyStarted)
						{
							try
							{
								serviceController = new ServiceController(_SelectedInstance.ServiceName);
								if (serviceController.Status == ServiceControllerStatus.Running)
								{
									wasRunningInService = true;
									_StopService(serviceController);
								}
							}
							catch (Exception ex)
							{
								throw ex;
							}
							mysqldProcess = _RunMysqld(startupPath);
						}

						try
						{
							string mysqlPath = Path.Combine(startupPath, "mysql.exe");
							if (!File.Exists(mysqlPath))
								throw new ApplicationException(string.Format(Resource.FileDoesNotExistErrorText, @"mysql.exe"));

							// The dump is replayed with the client's source command inside
							// --execute, as root without a password.
							string exeArgs = string.Format("-u root -P {0} JalmeZo --execute=\"source {1}\"", _SelectedInstance.Port, _FileName);
							Process mysqlProcess = Process.Start(new ProcessStartInfo(mysqlPath, exeArgs) { RedirectStandardError = true, UseShellExecute = false, CreateNoWindow = true });
							errors = mysqlProcess.StandardError.ReadToEnd();
							mysqlProcess.WaitForExit();
							if (!string.IsNullOrEmpty(errors))
								throw new ApplicationException(errors);
						}
						finally
						{
							// The service is restarted only after the private mysqld is killed, so the
							// two never hold the data files at once; this also happens on any exception.
							if (mysqldProcess != null)
								mysqldProcess.Kill();
							// The service is restarted only if it was running before and was
							// stopped here.
							if (wasRunningInService)
								_StartService(serviceController);
						}
						break;
					default:
						throw new System.InvalidOperationException();
				}
		}

		private Process _RunMysqld(string startupPath)
		{
			string mysqlPath = Path.Combine(startupPath, "mysqld.exe");
			if (!File.Exists(mysqlPath))
				throw new ApplicationException(string.Format(Resource.FileDoesNotExistErrorText, @"mysqld.exe"));
			// The private server reads the instance's own my.ini, so it uses that instance's
			// settings, including its port.
			string mysqlArgs = string.Format("--defaults-file=\"{0}\"", Path.Combine(_SelectedInstance.InstancePath, "my.ini"));
			Process mysqldProcess = Process.Start(new ProcessStartInfo(mysqlPath, mysqlArgs) { RedirectStandardError = true, UseShellExecute = false, CreateNoWindow = true });
			// A fixed five-second wait stands in for a readiness check; the connection attempts
			// that follow assume the server is up by then.
			Thread.Sleep(5000);//ждем старта сервера
			// A server that has already exited failed to start; otherwise its stderr is drained in
			// the background.
			if (mysqldProcess.HasExited)
			{
				string errors = mysqldProcess.StandardError.ReadToEnd();
				throw new ApplicationException(errors);
			}
			mysqldProcess.BeginErrorReadLine();
			return mysqldProcess;
		}

		/// <summary>
		/// A null controller is ignored. WaitForStatus itself throws when two minutes pass without
		/// reaching Stopped.
		/// </summary>
		private void _StopService(ServiceController serviceController)
		{
			if (serviceController == null)
				return;
			serviceController.Stop();
			serviceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(2.0));
			if (serviceController.Status != ServiceControllerStatus.Stopped)
				throw new ApplicationException(string.Format(Resource.ElapsedTimeStopTheService, _SelectedInstance.ServiceName));
			Thread.Sleep(5000);//ждем окончательной остановки сервера
		}

		/// <summary>
		/// Polls once per second up to 3600 times (60 minutes in seconds), refreshing first because
		/// Status is cached. Running ends the loop; StartPending waits; any other state throws at
		/// once.
		/// </summary>
		private void _StartService(ServiceController serviceController)
		{
			if (serviceController == null)
				return;
			serviceController.Start();
			int timeOut = (int)TimeSpan.FromMinutes(60).TotalSeconds; // ждем 60 минут.
			bool serviceIsRunning = false;
			for (int i = 0; i < timeOut; ++i)
			{
				serviceController.Refresh();
				ServiceControllerStatus status = serviceController.Status;
				switch (status)
				{
					case ServiceControllerStatus.ContinuePending:
					case ServiceControllerStatus.Paused:
					case ServiceControllerStatus.PausePending:
					case ServiceControllerStatus.Stopped:
					case ServiceControllerStatus.StopPending:
						throw new ApplicationException(Resource.TheProcessOfStartingTheServiceHasStoppedWithoutStartingCompletely);

					case ServiceControllerStatus.Running:
						serviceIsRunning = true;
						break;
					case ServiceControllerStatus.StartPending:
						Thread.Sleep(1000); //ждем еще
						break;
					default:
						throw new ApplicationException(Resource.TheProcessOfStartingTheServiceHasStoppedWithoutStartingCompletely);
				}
				if (serviceIsRunning)
					break;
			}
			if (!serviceIsRunning)
				throw new ApplicationException(Resource.TheTimeAllotedForStartingTheServiceHasExpired);
		}

		public void CommitTransaction()
		{ }

		public void RollbackTransaction()
		{ }

		/// <summary>
		/// In automatic mode Back is disabled. When a my.ini path was given the wizard is advanced
		/// at once; if validation keeps this page current, it falls through and shows its texts and
		/// errors.
		/// </summary>
		private void ChooseServerPage_ShowPage(object sender, Page.ShowEventArgs e)
		{
			if (_Auto)
			{
				Master.BackEnabled = false;
			}
			if (!string.IsNullOrEmpty(_MyIniFilePath))
			{
				Master.MoveNext();
				if (!IsCurrentPage)
					return;
			}
			_ErrorLabel.Text = string.Empty;
			switch (_WizardMode)
			{
				case MainForm.Mode.Export:
					_InfoLabel.Text = Resource.ChooseSolutionForExportText;
					break;
				case MainForm.Mode.Import:
					_InfoLabel.Text = Resource.ChooseSolutionForImportText;
					break;
				default:
					throw new System.InvalidOperationException();
			}
			if (_InstancesComboBox.SelectedItem == null)
			{
				// Without a selection the user cannot continue.
				Master.NextEnabled = false;
				_ErrorLabel.Text = Resource.NotFoundSolutionsMysqlErrorText;
			}
		}

		/// <summary>
		/// Master is null while the constructor fills the list, so nothing is done then; afterwards
		/// Next is enabled only while an item is selected.
		/// </summary>
		private void _InstancesComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Master == null)
				return;
			Master.NextEnabled = false;
			if (_InstancesComboBox.SelectedIndex != -1)
			{
				Master.NextEnabled = true;
				_SelectedInstance = _InstancesComboBox.SelectedItem as Instance;
			}
			_ErrorLabel.Text = string.Empty;
		}

		/// <summary>
		/// Only import is checked: reading Status of a ServiceController throws when no service
		/// with that name exists, which cancels the move and shows the instance name in the error.
		/// </summary>
		private void ChooseServerPage_ValidatePage(object sender, CancelEventArgs e)
		{
			_ErrorLabel.Text = string.Empty;
			if (_WizardMode == MainForm.Mode.Import)
			{
				ServiceController serviceController = null;
				try
				{
					 serviceController = new ServiceController(_SelectedInstance.ServiceName);
					 ServiceControllerStatus status = serviceController.Status;
				}
				catch
				{
					e.Cancel = true;
					_ErrorLabel.Text = string.Format(Resource.ServiceSolutionNotFound, _SelectedInstance.InstanceName);
				}
				finally
				{
					if (serviceController != null)
						serviceController.Dispose();
				}
			}
		}

		#region Component Designer generated code

		/// <summary>
		/// Disposes the designer container before the base page.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Besides building the controls, wires the combo box change, ShowPage and ValidatePage
		/// handlers; texts and layout come from the page's resources.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseServerPage));
			this._InstancesComboBox = new System.Windows.Forms.ComboBox();
			this._InfoLabel = new System.Windows.Forms.Label();
			this._ErrorLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _InstancesComboBox
			// 
			this._InstancesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._InstancesComboBox.FormattingEnabled = true;
			resources.ApplyResources(this._InstancesComboBox, "_InstancesComboBox");
			this._InstancesComboBox.Name = "_InstancesComboBox";
			this._InstancesComboBox.SelectedIndexChanged += new System.EventHandler(this._InstancesComboBox_SelectedIndexChanged);
			// 
			// _InfoLabel
			// 
			resources.ApplyResources(this._InfoLabel, "_InfoLabel");
			this._InfoLabel.Name = "_InfoLabel";
			// 
			// _ErrorLabel
			// 
			resources.ApplyResources(this._ErrorLabel, "_ErrorLabel");
			this._ErrorLabel.ForeColor = System.Drawing.Color.Red;
			this._ErrorLabel.Name = "_ErrorLabel";
			// 
			// ChooseServerPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._ErrorLabel);
			this.Controls.Add(this._InfoLabel);
			this.Controls.Add(this._InstancesComboBox);
			this.Name = "ChooseServerPage";
			this.ShowPage += new Page.ShowEventHandler(this.ChooseServerPage_ShowPage);
			this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.ChooseServerPage_ValidatePage);
			this.Controls.SetChildIndex(this._InstancesComboBox, 0);
			this.Controls.SetChildIndex(this._InfoLabel, 0);
			this.Controls.SetChildIndex(this._ErrorLabel, 0);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
