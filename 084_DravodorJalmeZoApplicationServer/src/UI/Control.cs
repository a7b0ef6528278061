/*
 * Collects a server, login, password and authentication algorithm, turns them into a connection
 * string, and opens a user session with it. Control_Load fills the algorithm list, restores saved
 * input through _LoadState, falls back to a server read from the machine registry or a localhost
 * default, then places focus. The public properties marshal to the UI thread with Invoke. The
 * ConnectionString getter builds the string from the fields, and its setter parses one back into
 * them. Connect retries while the server asks for a password change, then saves state with
 * _SaveState and writes back any string that Connector.Connect2 rewrote.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox;
using Dravodor.JalmeZo.ApplicationServer.Connection.Properties;
using State = Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.State;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI
{
	public partial class Control : UserControl
	{
		public Control()
		{
			// Set before InitializeComponent, so the flag is in place before any designer-created
			// control exists.
			ControlInternals.AgileComboBox.ItemBase.InDesignMode = DesignMode;

			InitializeComponent();
		}

		#region State

		/// <summary>
		/// Runs at most once because of _StateLoaded, whichever of Control_Load or the
		/// ConnectionString setter calls it first. Saved values only fill fields that are still
		/// empty. So a connection string applied before this keeps its server and login.
		/// </summary>
		private void _LoadState()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(_LoadState));
				return;
			}
			if (_StateLoaded)
				return;
			var state = (State)Manager.State.FirstEntry;
			if (null != state)
			{
				// A string server is restored as typed text. Any other object is added as a new
				// item and selected, so its own behaviour (for example IConnectionStringSupplier
				// in the Server getter) comes back too.
				if ((null != state.Server) &&
					(string.IsNullOrEmpty(ServerDisplayName))) // так как может быть значением свойства ConnectionString
					if (string.IsNullOrEmpty(ServerComboBox.Text))
						if (state.Server is string)
							ServerComboBox.Text = (string)state.Server;
						else
							ServerComboBox.SelectedIndex = ServerComboBox.Items.Add(state.Server);
				if (null != state.Login)
					if (string.IsNullOrEmpty(Login)) // так как может быть значением свойства ConnectionString
						Login = state.Login;
				// Remembered logins seed both the list that _SaveState extends and the
				// autocomplete suggestions. The administrator name is offered as a suggestion even
				// though _SaveState never stores it.
				if ((null != state.LastLogins) &&
					(0 < state.LastLogins.Length))
				{
					LastUserLogins.AddRange(state.LastLogins);
					var source = new AutoCompleteStringCollection();
					source.AddRange(state.LastLogins);
					source.Add(_AdministratorText);
					// A failure to assign the autocomplete source is ignored, so the rest of the
					// state still loads.
					try
					{ LoginTextBox.AutoCompleteCustomSource = source; }
					catch { }
				}
				if (null != state.AuthenticationAlgorithm)
					Authentication = state.AuthenticationAlgorithm;
				// Runs even when no algorithm was saved, so the Windows hint matches whatever the
				// combo box shows after the restore.
				_UpdateAuthenticationInformationMessage();
			}
			_StateLoaded = true;
		}

		private List<string> LastUserLogins
		{
			get { return _LastUserLogins; }
			set { _LastUserLogins = value; }
		}

		/// <summary>
		/// Adds the current login to the recent list unless it is already there or equals the
		/// administrator text (CompareTo returning 0). The list is capped at 10 by dropping the
		/// oldest entry first. For example, with entries a..j, adding k removes a and yields b..k.
		/// The list is then persisted with the other fields through Manager.
		/// </summary>
		private void _SaveState()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(_SaveState));
				return;
			}
			if ((!LastUserLogins.Contains(Login)) &&
				(0 != Login.CompareTo(_AdministratorText)))
			{
				if (10 == LastUserLogins.Count)
				{
					LastUserLogins.RemoveAt(0);
				}
				LastUserLogins.Add(Login);
			}
			var newState =
				new State
					{
						AuthenticationAlgorithm = AuthenticationComboBox.Text,
						Login = Login,
						Server = ServerComboBox.SelectedItem,
						LastLogins = LastUserLogins.ToArray()
					};
			// With no selected item, the typed server text is saved instead, so free-typed servers
			// are restored as strings.
			if (null == newState.Server)
				newState.Server = ServerComboBox.Text;
			Manager.State.AddEntry(newState);
			Manager.Save();
		}

		#endregion State

		/// <summary>
		/// Current Windows user name, suggested as login when the algorithm always needs one.
		/// </summary>
		private static string _AdvisableLogin
		{
			get { return Environment.UserName; }
		}

		private void Control_Load(object sender, EventArgs e)
		{
			if (DesignMode)
				return;
			try
			{
				LoginTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
			}
			catch { }
			// Remembered before filling the list, so a value set before load (for example by the
			// Authentication setter) can be reselected afterwards.
			string presetAuthentication = AuthenticationComboBox.Text;
			AuthenticationComboBox.BeginUpdate();
			try
			{
				// Adds each registered algorithm that is not already listed and reports
				// UIAvailable.
				foreach (string authenticationName in Registry.Names)
				{
					if (AuthenticationComboBox.Items.Contains(authenticationName))
						continue;
					var authentication = Registry.Get(authenticationName);
					if (!authentication.UIAvailable)
						continue;
					AuthenticationComboBox.Items.Add(authenticationName);
				}
			}
			finally
			{
				AuthenticationComboBox.EndUpdate();
			}
			// Falls back to index 0 when the preset text is not listed, including empty text. The
			// list is Sorted, so that is the alphabetically first name.
			int presetAuthenticationIndex =
				AuthenticationComboBox.Items.IndexOf(presetAuthentication);
			if (-1 == presetAuthenticationIndex)
				presetAuthenticationIndex = 0;
			AuthenticationComboBox.SelectedIndex =
				presetAuthenticationIndex;
			ServerComboBox.Select();
			_LoadState();
			// Only when saved state gave no server. The "Server" value is read from the native
			// registry path, then from the Wow6432Node path used by 32-bit software on 64-bit
			// Windows. Its URL key is taken with ConnectionString.GetKeyValue.
			if ((null == ServerComboBox.SelectedItem) &&
				(string.IsNullOrEmpty(ServerComboBox.Text)))
			{
				string defaultServer = string.Empty;
				try
				{
					using (var builderKey =
						Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
							"Software\\DRAVODOR\\JalmeZo Client\\FDSearchEngine"))
					{
						if (null != builderKey)
						{
							string connectionString;
							connectionString =
								builderKey.GetValue("Server") as string;
							if (!string.IsNullOrEmpty(connectionString))
								defaultServer = Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.GetKeyValue(connectionString, "URL");
						}
						else
						{
							using (var builderKey2 =
								Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
									"SOFTWARE\\Wow6432Node\\DRAVODOR\\JalmeZo Client\\FDSearchEngine"))
							{
								if (null != builderKey2)
								{
									string connectionString;
									connectionString =
										builderKey2.GetValue("Server") as string;
									if (!string.IsNullOrEmpty(connectionString))
										defaultServer = Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.GetKeyValue(connectionString, "URL");
								}
							}
						}
					}
				}
				catch { }
				if(string.IsNullOrEmpty(defaultServer))
            		defaultServer = "iiop://localhost:11301";
				ServerComboBox.Text = defaultServer;
			}
			// A login is suggested only when the algorithm is unknown or always needs a login.
			if (string.IsNullOrEmpty(Login))
			{
				var authenticationAlgorithm = AuthenticationAlgorithm;
				if ((null == authenticationAlgorithm) ||
					(CredentialUsage.AlwaysUsed ==
					 authenticationAlgorithm.LoginUsage))
					Login = _AdvisableLogin;
			}
			// With a login but no password, focus goes to the password box. Otherwise the parent
			// moves to the control after this one, and the login box is the fallback when there is
			// no parent or nothing can be selected.
			if ((!string.IsNullOrEmpty(Login)) &&
			    (string.IsNullOrEmpty(Password)))
				PasswordTextBox.Select();
			else
				if (!((null != Parent) && (Parent.SelectNextControl(this, true, true, false, false))))
					LoginTextBox.Select();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(true)]
		[Browsable(false)]
		public bool LoginEnabled
		{
			// Like the other accessors here, it calls itself again on the UI thread through a
			// delegate bound by accessor name ("get_LoginEnabled"). Renaming a property means
			// changing that string, or CreateDelegate fails at run time.
			get
			{
				if (InvokeRequired)
					return (bool)Invoke(Delegate.CreateDelegate(typeof(GetBooleanDelegate), this, "get_LoginEnabled"), null);
				return LoginTextBox.Enabled;
			}
			set
			{
				if (InvokeRequired)
					Invoke(Delegate.CreateDelegate(typeof(SetBooleanDelegate), this, "set_LoginEnabled"), new object[] { value });
				else
					LoginTextBox.Enabled = value;
			}
		}

		[DefaultValue(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool PasswordEnabled
		{
			get
			{
				if (InvokeRequired)
					return (bool)Invoke(Delegate.CreateDelegate(typeof(GetBooleanDelegate), this, "get_PasswordEnabled"));
				return PasswordTextBox.Enabled;
			}
			set
			{
				if (InvokeRequired)
					Invoke(Delegate.CreateDelegate(typeof(SetBooleanDelegate), this, "set_PasswordEnabled"), new object[] { value });
				else
					PasswordTextBox.Enabled = value;
			}
		}

		/// <summary>
		/// Write-only. The server combo box's Enabled state is only set, never read through here.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[DefaultValue(true)]
		public bool ServerEnabled
		{
			set
			{
				if (InvokeRequired)
					Invoke(Delegate.CreateDelegate(typeof(SetBooleanDelegate), this, "set_ServerEnabled"), new object[] { value });
				else
					ServerComboBox.Enabled = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[DefaultValue("")]
		public string Server
		{
			get
			{
				if (InvokeRequired)
					return (string)Invoke(Delegate.CreateDelegate(typeof(GetStringDelegate), this, "get_Server"));
				var connectionStringsSupplier =
					(ServerComboBox.SelectedItem as IConnectionStringSupplier);
				if (null != connectionStringsSupplier)
					return connectionStringsSupplier.ConnectionString;
				string server = ServerComboBox.Text;
				int serverIndex =
					ServerComboBox.FindStringExact(server);
				if (-1 != serverIndex)
				{
					ServerComboBox.SelectedIndex = serverIndex;
					connectionStringsSupplier =
						(ServerComboBox.SelectedItem as IConnectionStringSupplier);
					if (null != connectionStringsSupplier)
						return connectionStringsSupplier.ConnectionString;
				}
				if ((!string.IsNullOrEmpty(server)) &&
					(!Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.IsValid(server)))
				{
					if ((!server.StartsWith("tcp://", StringComparison.InvariantCultureIgnoreCase)) &&
						(!server.StartsWith("iiop://", StringComparison.InvariantCultureIgnoreCase)) &&
						(!server.StartsWith("corbaloc", StringComparison.InvariantCultureIgnoreCase)))
					{
						if (-1 == server.IndexOf(":"))
							server = server + ":11301";
						server = server.Insert(0, "corbaloc::1.2@");
					}
					if (!server.EndsWith("/AccessRoot"))
						server = server + "/AccessRoot";
					server = "URL=" + server;
				}
				return server;
			}
			set
			{
				if (InvokeRequired)
					Invoke(Delegate.CreateDelegate(typeof(SetStringDelegate), this, "set_Server"), new object[] { value });
				else
				{
					// Clears the selection first, so the getter reads the new text rather than a
					// previously selected supplier item.
					ServerComboBox.SelectedItem = null;
					ServerComboBox.Text = value;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string Authentication
		{
			get
			{
				if (InvokeRequired)
					return (string)Invoke(Delegate.CreateDelegate(typeof(GetStringDelegate), this, "get_Authentication"));
				return AuthenticationComboBox.Text;
			}
			set
			{
				if (InvokeRequired)
					Invoke(Delegate.CreateDelegate(typeof(SetStringDelegate), this, "set_Authentication"), new object[] { value });
				else
				{
					// The list is a DropDownList, so an unknown name is added first and the text
					// then has an item to match.
					if (!AuthenticationComboBox.Items.Contains(value))
						AuthenticationComboBox.Items.Add(value);
					AuthenticationComboBox.Text = value;
					_UpdateAuthenticationInformationMessage();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(true)]
		[Browsable(false)]
		public bool AuthenticationEnabled
		{
			set
			{
				if (InvokeRequired)
					Invoke(Delegate.CreateDelegate(typeof(SetBooleanDelegate), this, "set_AuthenticationEnabled"), new object[] { value });
				else
					AuthenticationComboBox.Enabled = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[DefaultValue(true)]
		public bool AuthenticationVisibility
		{
			// Reports true if either the label or the combo box is visible; the setter always sets
			// both together.
			get
			{
				if (InvokeRequired)
					return (bool)Invoke(Delegate.CreateDelegate(typeof(GetBooleanDelegate), this, "get_AuthenticationVisibility"));
				return AuthenticationLabel.Visible || AuthenticationComboBox.Visible;
			}
			set
			{
				if (InvokeRequired)
					Invoke(Delegate.CreateDelegate(typeof(SetBooleanDelegate), this, "set_AuthenticationVisibility"), new object[] { value });
				else
					AuthenticationLabel.Visible = AuthenticationComboBox.Visible = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		[Browsable(false)]
		public string Login
		{
			get
			{
				if (InvokeRequired)
					return (string)Invoke(Delegate.CreateDelegate(typeof(GetStringDelegate), this, "get_Login"));
				return LoginTextBox.Text;
			}
			set
			{
				if (InvokeRequired)
					Invoke(Delegate.CreateDelegate(typeof(SetStringDelegate), this, "set_Login"), new object[] { value });
				else
				{
					LoginTextBox.Text = value;
					// A non-empty login moves focus on to the password box.
					if (!string.IsNullOrEmpty(value))
						PasswordTextBox.Select();
				}
			}
		}

		[DefaultValue("")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool LoginFocused
		{
			get
			{
				if (InvokeRequired)
					return (bool)Invoke(Delegate.CreateDelegate(typeof(GetFocusedDelegate), this, "get_LoginFocused"));
				return LoginTextBox.Focused;
			}
		}

		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool PasswordFocused
		{
			get
			{
				if (InvokeRequired)
					return (bool)Invoke(Delegate.CreateDelegate(typeof(GetFocusedDelegate), this, "get_PasswordFocused"));
				return PasswordTextBox.Focused;
			}
			// Only true has an effect: it focuses the password box. False never removes focus.
			set
			{
				if (InvokeRequired)
					Invoke(Delegate.CreateDelegate(typeof(SetFocusedDelegate), this, "set_PasswordFocused"), new object[] { value });
				else if (value)
					PasswordTextBox.Focus();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[DefaultValue("")]
		public string Password
		{
			get
			{
				if (InvokeRequired)
					return (string) Invoke(Delegate.CreateDelegate(typeof(GetStringDelegate), this, "get_Password"));
				return PasswordTextBox.Text;
			}
			set
			{
				if (InvokeRequired)
					Invoke(Delegate.CreateDelegate(typeof(SetStringDelegate), this, "set_Password"), new object[] { value });
				else
					PasswordTextBox.Text = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string ServerDisplayNameNormalized {
			get
			{
				if (InvokeRequired)
					return (string) Invoke(Delegate.CreateDelegate(typeof(GetStringDelegate), this, "get_ServerDisplayNameNormalized"));
				var server = ServerComboBox.Text;
				var normalized = _NormalizeURL(server);
				return normalized;
			}
		}

		private string _NormalizeURL(string url)
		{
			url = url.Replace("/AccessRoot", "");
			url = url.Replace("/accessroot", "");
			var slashSlash = url.IndexOf("://");
			if (slashSlash < 0)
				return url;
			slashSlash = slashSlash + 3;
			if (url.Length <= slashSlash)
				return url;
			var normalized = url.Substring(slashSlash, url.Length - slashSlash);
			return normalized;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ServerDisplayName
		{
			get
			{
				if (InvokeRequired)
					return (string)Invoke(Delegate.CreateDelegate(typeof(GetStringDelegate), this, "get_ServerDisplayName"));
				return ServerComboBox.Text;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string ConnectionString
		{
			// Login and Password are appended when the algorithm is unknown, always uses that
			// credential, or the value is non-empty. AuthenticationAlgorithm is always appended.
			// The display name is appended only if its escaped form has no "=", which excludes
			// combo text that is itself a connection string.
			get
			{
				if (InvokeRequired)
					return (string)Invoke(Delegate.CreateDelegate(typeof(GetStringDelegate), this, "get_ConnectionString"));
				var sb = new StringBuilder();
				sb.Append(Server);
				var authenticationAlgorithm = AuthenticationAlgorithm;
				string login = Login;
				if ((null == authenticationAlgorithm) ||
					(CredentialUsage.AlwaysUsed == authenticationAlgorithm.LoginUsage) ||
					(!string.IsNullOrEmpty(login)))
				{
					sb.Append(';').Append("Login").Append('=').Append(
							Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.EscapeSymbols.Normalize(login));
				}
				string password = Password;
				if ((null == authenticationAlgorithm) ||
					(CredentialUsage.AlwaysUsed == authenticationAlgorithm.PasswordUsage) ||
					(!string.IsNullOrEmpty(password)))
				{
					sb.Append(';').Append("Password").Append('=').Append(
							Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.EscapeSymbols.Normalize(password));
				}
				sb.Append(';').Append("AuthenticationAlgorithm").Append('=').Append(Authentication);
				var alias = Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.EscapeSymbols.Normalize(ServerDisplayName);
				if (!alias.Contains("="))
					sb.Append(';').Append(_ServerDisplayNameConnectionStringKey).Append('=').Append(alias);
				return sb.ToString();
			}
			// Calls _LoadState first, so the saved state cannot later overwrite the parsed values.
			// Each consumed key is removed, so only the remaining keys are compiled into the
			// server part.
			set
			{
				if (InvokeRequired)
					Invoke(Delegate.CreateDelegate(typeof(SetStringDelegate), this, "set_ConnectionString"), new object[] { value });
				else
				{
					_LoadState();
					var connectionString = Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.Parse(value);
					string authentication = connectionString["AuthenticationAlgorithm"];
					if (!string.IsNullOrEmpty(authentication))
					{
						Authentication = authentication;
					}
					IAlgorithm authenticationAlgorithm = null;
					if (!string.IsNullOrEmpty(authentication))
						authenticationAlgorithm = Registry.TryGet(authentication);
					connectionString.Remove("AuthenticationAlgorithm");
					string login = connectionString["Login"];
					// A missing Login becomes empty only for algorithms where a login CanBeUsed,
					// which clears the box. Otherwise a missing key leaves the current login
					// untouched.
					if ((null == login) &&
					    (null != authenticationAlgorithm))
					{
						if (CredentialUsage.CanBeUsed == authenticationAlgorithm.LoginUsage)
							login = string.Empty;
					}
					if (null != login)
					{
						Login = login;
						connectionString.Remove("Login");
					}
					string password = connectionString["Password"];
					if ((null == password) &&
						(null != authenticationAlgorithm))
					{
						if (CredentialUsage.CanBeUsed == authenticationAlgorithm.PasswordUsage)
							password = string.Empty;
					}
					if (null != password)
					{
						Password = password;
						connectionString.Remove("Password");
					}
					// The display name comes from ServerDisplayName (removed from the string),
					// else KnownConnectionString (kept), else the normalized URL.
					string serverDisplayName = connectionString[_ServerDisplayNameConnectionStringKey];
					if (null != serverDisplayName)
						connectionString.Remove(_ServerDisplayNameConnectionStringKey);
					else
						serverDisplayName = connectionString["KnownConnectionString"];
					if (string.IsNullOrWhiteSpace(serverDisplayName))
					{
						var url = connectionString["URL"];
						if (!string.IsNullOrWhiteSpace(url))
							serverDisplayName = _NormalizeURL(connectionString["URL"]);
					}
					// With a display name, the remaining string is wrapped in a new
					// ServerAliasItem and selected. Without one, it goes to the Server setter as
					// plain text.
					if (!string.IsNullOrEmpty(serverDisplayName))
					{
						ServerComboBox.SelectedIndex = ServerComboBox.Items.Add(
							new ServerAliasItem(
								serverDisplayName, Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.Compile(connectionString)));
					}
					else
						Server = Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.Compile(connectionString);
					_UpdateAuthenticationInformationMessage();
				}
			}
		}

		/// <summary>
		/// Loops until a session is returned or an exception escapes. Connect2 takes the string by
		/// ref, so it may return a rewritten one.
		/// </summary>
		public FD.IUserSession Connect()
		{
			while (true)
			{
				string connectionString = ConnectionString;
				FD.IUserSession connection;
				try
				{
					connection = Connector.Connect2(ref connectionString);
				}
				catch (PasswordChangeRequestedException e)
				{
					if (null == e.PasswordChanger)
						throw;
					using (var frmPassword = new ChangePasswordForm())
					{
						if (DialogResult.OK != frmPassword.ShowDialog())
							throw new ApplicationException(LocalizableResources.AccessDenied);
						using (var passwordChanger = e.PasswordChanger)
						{
							// The new password is UTF-8 encoded and encrypted with the
							// server-supplied RSA key. The false argument selects PKCS#1 v1.5
							// padding rather than OAEP. Password is updated only after encryption
							// succeeds.
							using (var encryption =
								(RSACryptoServiceProvider)
								RSA.Create(passwordChanger.ScramblingAlgorithmName))
							{
								try
								{
									encryption.FromXmlString(passwordChanger.ScramblingKeyXmlString);
									passwordChanger.ScrambledPassword =
										encryption.Encrypt(Encoding.UTF8.GetBytes(frmPassword.Password), false);
									Password = frmPassword.Password;
								}
								catch (PasswordPolicyException exception)
								{
									MessageBox.Show(
										exception.Message, frmPassword.Text, MessageBoxButtons.OK,
										MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1,
										MessageBoxOptions.ServiceNotification);
								}
							}
						}
					}
					continue;
				}
				// State is saved only after a successful connect. If Connect2 changed the string
				// (case-insensitive compare), it is applied back through the setter. Failures here
				// are traced and do not lose the session, but ThreadAbortException still
				// propagates.
				try
				{
					_SaveState();
					if (string.Compare(ConnectionString, connectionString, true) != 0)
					{
						ConnectionString = connectionString;
					}
				}
				catch (System.Threading.ThreadAbortException) { throw; }
				catch(Exception ex)
				{
				// Если не удалось сохранить состояние - суть не в этом
					TraceSource.Instance.TraceError(ex.ToString());
				}
				return connection;
			}
		}

		/// <summary>
		/// Casting the session to MarshalByRefObject throws InvalidCastException for any other
		/// implementation.
		/// </summary>
		public string GetUserSessionURL(FD.IUserSession UserSession)
		{
			return Connector.GetObjectURL(
				ConnectionString, (MarshalByRefObject)UserSession);
		}

		private void settingsButton_Click(object sender, EventArgs e)
		{
			ClickSettingsButton();
		}

		/// <summary>
		/// Opens the settings dialog modally, handing it this control, and disposes it when it
		/// closes.
		/// </summary>
		public void ClickSettingsButton()
		{
			using (var settingsDialog = new SettingsDialog())
			{
				settingsDialog.Control = this;
				settingsDialog.ShowDialog();
			}
		}

		/// <summary>
		/// Looked up by the current combo text. Callers treat null as "unknown algorithm".
		/// </summary>
		public IAlgorithm AuthenticationAlgorithm
		{
			get { return Registry.TryGet(Authentication); }
		}

		/// <summary>
		/// Once a password has been typed, the login is left alone. Otherwise an algorithm that
		/// always uses a login gets the suggested user name if the box is empty. Any other
		/// algorithm clears the login only when it still equals that suggestion, so names typed by
		/// the user are kept.
		/// </summary>
		private void AuthenticationComboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
			_UpdateAuthenticationInformationMessage();
			if (!string.IsNullOrEmpty(PasswordTextBox.Text))
				return;
			var authenticationAlgorithm = AuthenticationAlgorithm;
			if (null == authenticationAlgorithm)
				return;
			string login = LoginTextBox.Text;
			if (CredentialUsage.AlwaysUsed == authenticationAlgorithm.LoginUsage)
			{
				if (string.IsNullOrEmpty(login))
					LoginTextBox.Text = _AdvisableLogin;
			}
			else
			{
				if (login == _AdvisableLogin)
					LoginTextBox.Text = string.Empty;
			}
		}

		/// <summary>
		/// Exact, case-sensitive match on "Windows". The ErrorProvider shows the information icon 3
		/// pixels from the combo box (it never blinks), and an empty string removes it.
		/// </summary>
		private void _UpdateAuthenticationInformationMessage()
		{
			if (String.Equals(AuthenticationComboBox.Text, "Windows"))
			{
				_ErrorProviderInformation.SetError(AuthenticationComboBox, Resource.AuthenticationInformationMessage);
				_ErrorProviderInformation.SetIconPadding(AuthenticationComboBox, 3);
			}
			else
			{
				_ErrorProviderInformation.SetError(AuthenticationComboBox, string.Empty);
			}
		}
	}
}
