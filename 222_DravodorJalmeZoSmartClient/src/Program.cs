/*
 * Starts the Windows Forms client and keeps its tree of server sessions between runs. Main can
 * show a splash screen, then sets locales, remoting configuration and a thread-exception handler
 * before CreateMainForm builds the browser form. CreateMainForm adds one tree root per session,
 * taken from the RegisteredServers setting, from a connection string given as the first argument,
 * or from a connection dialog. On shutdown, browserForm_OnAfterShutdown writes the selection, the
 * expanded nodes and every session back to settings, and the next start reads them. Unhandled UI
 * exceptions go to _ProcessUnhandledException, which can rebuild the selected object's session;
 * ProfileSelectorForm lets the session user pick one of the profiles available to them.
 */
using System;
using System.Collections.Specialized;
using System.Threading;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using omg.org.CORBA;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using DS;
using Dravodor.FUIS.Localization;


using System.Configuration;
using System.Drawing;


using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.HierarchicalObjectChooser;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using Dravodor.JalmeZo.SmartClient.Properties;

namespace Dravodor.JalmeZo.SmartClient
{
	/// <summary>
	/// All state lives in static fields shared by Main, CreateMainForm and the event handlers;
	/// _BrowserForm stays null until CreateMainForm runs.
	/// </summary>
	class Program
	{
		#region private fields
		/// <summary>
		/// One shared provider is added to sessions built from registered servers, on reconnect and
		/// on a direct connect; sessions built from the connection dialog are not given it here.
		/// </summary>
		private static ConnectionProvider _ConnectionProvider = new ConnectionProvider();
		private static BrowserForm _BrowserForm = null;
		private static Dravodor.FUIS.Action _ActionAbout = null;
		#endregion

		#region private properties
		/// <summary>
		/// Created only when _ShowSplashScreen is true, so every use below is guarded by that flag.
		/// </summary>
		private static Dravodor.JalmeZo.ObjectModel.SplashScreen.SplashScreenManager _SplashScreenManager = null;
		private static bool _ShowSplashScreen = true;

		private static Dictionary<IJalmeZoSession, OID> _SessionsToProfiles = new Dictionary<IJalmeZoSession,OID>();
		#endregion

		//=========================================================================

		#region private methods

		private static void _ProcessUnhandledException(Exception exception)
		{
			// Exceptions raised before the main form exists are not shown at all.
			if (_BrowserForm == null)
				return;

			IObjectsTree objectsTree = _BrowserForm.ObjectsTree;
			// With no selected object there is no session to name in the caption, so the message
			// and full exception text are shown under the generic caption.
			if (objectsTree.SelectedObject == null)
			{
				ExceptionForm.ShowException(exception.Message, exception.ToString(),
											Resource.MsgBoxCaption1);
				return;
			}
			OID selectedId = objectsTree.SelectedObject.Id;

			TreeNode node = (TreeNode)objectsTree.SelectedNode;
			// Climbs from the selected node to the nearest root node, which carries the session
			// that owns the selected object.
			for (; !(node is IRootObjectTreeNode); node = node.Parent) //поиск корня с текущим объектом
			{ }
			IRootObjectTreeNode ourNode = (IRootObjectTreeNode)node;
			if (ourNode == null || ourNode.JalmeZoSession == null) return;

			// The caption names the server taken from the ServerDisplayName key of that session's
			// connection string.
			string serverDisplayName = ConnectionString.GetKeyValue(ourNode.JalmeZoSession.ConnectionString, "ServerDisplayName");
			string msgbox_caption = string.Format(Resource.MsgBoxCaption, serverDisplayName);
			// COMM_FAILURE and OBJECT_NOT_EXIST are CORBA system exceptions; the first gets a
			// server-unreachable message, while the second means the remote object is gone, so
			// after the message the session is rebuilt and the same object reopened by id.
			if (exception is COMM_FAILURE)
			{
				ExceptionForm.ShowException(
									Resource.ServerConnectionFailure, Resource.ServerConnectionFailureDesc,
									msgbox_caption
					);
			}
			else if (exception is OBJECT_NOT_EXIST)
			{
				ExceptionForm.ShowException(
									Resource.ServerWasRestarted, Resource.ServerWasRestartedDesc,
									msgbox_caption
					);
				_ReconnectActiveSession(ourNode.JalmeZoSession, selectedId);
				return;
			}
			else
			{
				ExceptionForm.ShowException(exception,
										msgbox_caption
						);
			}

		}

		/// <summary>
		/// Builds a fresh session from the old one's unique name and connection string and keeps
		/// its profile resolver, swaps it into the tree in place of the old root, and reselects the
		/// object by its saved id.
		/// </summary>
		private static void _ReconnectActiveSession(IJalmeZoSession session, OID selectedId)
		{
			string connstr = session.ConnectionString;
			string uname = session.UniqueName;
			IJalmeZoSession jalmeZoSession = new JalmeZoSession(uname, 
															connstr);
			jalmeZoSession.AddConnectionProvider(_ConnectionProvider);
			jalmeZoSession.ProfileResolver = session.ProfileResolver;

			// The old root is removed before the session is disposed, and any error from disposal
			// is swallowed, so the replacement root is still appended.
			_BrowserForm.ObjectsTree.RemoveRoot(session);
			try
			{
				((IDisposable)session).Dispose();
			}
			catch
			{
				
			}

			_BrowserForm.ObjectsTree.AppendRoot(jalmeZoSession, null);
			_BrowserForm.ObjectsTree.SelectedObject = jalmeZoSession.OpenObject(selectedId);
		}

		

		/// <summary>
		/// Builds the label "ServerDisplayName (Login)" from connection string keys; a missing key
		/// leaves its part empty, so ServerDisplayName=Main with no Login gives "Main ()".
		/// </summary>
		private static string _GetServerDispayName(string connectionString)
		{
			StringDictionary strings = ConnectionString.Parse(connectionString);
			const string serverDispayNameMask = @"{0} ({1})";
			string strLogin = string.Empty; ;
			if (strings.ContainsKey("Login")) strLogin = strings["Login"];
			string serverDisplayName = string.Empty;
			if (strings.ContainsKey("ServerDisplayName")) serverDisplayName = strings["ServerDisplayName"];
			string dname = string.Format(serverDispayNameMask, serverDisplayName,
													strLogin);
			return dname;
		}

		/// <summary>
		/// Выделяет из строки строку подключения, чтобы можно было проводить их сравнение.
		/// </summary>
		private static string _GetComparableConnectionString(string source)
		{
			string res = null;
			if (!string.IsNullOrEmpty(source))
			{
				// Returns the lower-cased text before the first "Password", so strings that differ
				// only from the password onward compare equal; "Server=A;Login=B;Password=x" gives
				// "server=a;login=b;". Null is returned for null or empty input and when
				// "Password" is absent or at index 0.
				int index = source.IndexOf("Password");
				if (index > 0)
				{
					res = source.Substring(0, index).ToLower();
				}
			}
			return res;
		}

		/// <summary>
		/// Fills the hidden browser form with session roots, restores saved expansion and
		/// selection, then shows it; connectionString is the validated first argument or null.
		/// </summary>
		private static void CreateMainForm(string connectionString)
		{
			try
			{
				// When no per-user config file exists yet, settings are upgraded from earlier
				// ones; any failure is ignored and startup continues.
				if (!ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).HasFile)
					Properties.Settings.Default.Upgrade();
			}
			catch
			{
			}
			// nodeStr gets the tree location "display name/root id" of the session for the
			// argument, so that root is expanded; createLocalProfile requests a direct connection
			// with the argument after the branches below.
			string nodeStr = null;
			bool createLocalProfile = false;

			_BrowserForm = new BrowserForm();
			_BrowserForm.CreateNewObjectEnabled = true;

			// The About action is wired only when both the Help menu and its
			// _AboutToolStripMenuItem entry are found.
			ToolStripItem[] arrHelp = _BrowserForm.MainMenuStrip.Items.Find(StandardMenuNames.MenuItemHelp, false);
			if (arrHelp != null && arrHelp.Length > 0 && arrHelp[0] != null)
			{
				ToolStripMenuItem tsHelp = arrHelp[0] as ToolStripMenuItem;
				if (tsHelp != null)
				{
					ToolStripItem[] arrAbout = tsHelp.DropDownItems.Find("_AboutToolStripMenuItem", false);
					if (arrAbout != null && arrAbout.Length > 0 && arrAbout[0] != null)
					{
						_ActionAbout = new Dravodor.FUIS.Action();
						_ActionAbout.Text = arrAbout[0].Text;
						_ActionAbout.Name = StandardActionNames.ActionAbout;
						_ActionAbout.Image = arrAbout[0].Image;
						_ActionAbout.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
						_ActionAbout.Attach(arrAbout[0]);
						_ActionAbout.Perform += new EventHandler(_ActionAbout_Perform);
					}
				}
			}
			ICommandsExtSupport commandSupport = _BrowserForm as ICommandsExtSupport;
			if (commandSupport != null)
			{
				commandSupport.Append(new CommandsExtension(_BrowserForm));
			}

			// Shown while hidden so the tree can be filled and restored first; it becomes visible
			// at the end of this method.
			_BrowserForm.Visible = false;
			_BrowserForm.Show();
			// With registered servers, each entry becomes a root; with none, the splash is hidden
			// and the argument is connected directly or, without one, the user is asked for a
			// connection.
			if (Dravodor.JalmeZo.SmartClient.Properties.Settings.Default.RegisteredServers != null && 
				Dravodor.JalmeZo.SmartClient.Properties.Settings.Default.RegisteredServers.Count != 0)
			{
				// An entry's lines are unique name, connection string and optionally the profile
				// id saved on shutdown. Three or more fields with a nonempty third give a session
				// with a ProfileResolver, two give one without, and fewer give no session.
				const int v1_0_25RegisteredServerInfoFields = 2;
				const int regInfoFieldsCount = 3; 
				
				bool foundConnectionString = false;
				string connStrToCheck = _GetComparableConnectionString(connectionString);

				for (int i = 0; i < Dravodor.JalmeZo.SmartClient.Properties.Settings.Default.RegisteredServers.Count; i++)
				{
					bool connectionStringIsFound = false;

					// Entries are saved with Environment.NewLine, so splitting on '\n' and
					// trimming '\r' handles both CRLF and LF line ends.
					string[] regServerInfoFields = Dravodor.JalmeZo.SmartClient.Properties.Settings.Default.RegisteredServers[i].Split('\n');
					for (int field = 0; field < regServerInfoFields.Length; field++)
						regServerInfoFields[field] = regServerInfoFields[field].TrimEnd('\r');
					
					// The argument matches an entry either exactly or by the part before Password,
					// so a stored string with a different password still counts as the same
					// server.
					if (!string.IsNullOrEmpty(connectionString))
					{
						if (connectionString == regServerInfoFields[1])
						{
							foundConnectionString = true;
							connectionStringIsFound = true;
						}

						// Далее сравнение строк подключения, содержащих логин и пароль (из окна ввода логина и пароля)...
						string existingConnectionString = _GetComparableConnectionString(regServerInfoFields[1]);
						if (!string.IsNullOrEmpty(existingConnectionString) && !string.IsNullOrEmpty(connStrToCheck))
						{
							if (existingConnectionString == connStrToCheck)
							{
								foundConnectionString = true;
								connectionStringIsFound = true;
 							}
						}
					}

					IJalmeZoSession jalmeZoSession = null;
					if (regServerInfoFields.Length >= regInfoFieldsCount 
							&& !string.IsNullOrEmpty(regServerInfoFields[2]))
					{
						jalmeZoSession = new JalmeZoSession(regServerInfoFields[0],
																							regServerInfoFields[1]);
						jalmeZoSession.AddConnectionProvider(_ConnectionProvider);
						jalmeZoSession.ProfileResolver = new ProfileResolver();
					}
					else if (regServerInfoFields.Length >= v1_0_25RegisteredServerInfoFields)
					{
						jalmeZoSession = new JalmeZoSession(regServerInfoFields[0],
																							regServerInfoFields[1]);
						jalmeZoSession.AddConnectionProvider(_ConnectionProvider);
					}

					if (jalmeZoSession != null)
					{
						_BrowserForm.ObjectsTree.AppendRoot(jalmeZoSession, null);

						// For the matched entry its root is recorded for expansion; if reading
						// RootObjectId throws, a direct connection with the argument is made below
						// instead.
						if (connectionStringIsFound)
						{
							string strServerDisplayName = _GetServerDispayName(regServerInfoFields[1]);
							try
							{
								nodeStr = strServerDisplayName + "/"
									+ Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(jalmeZoSession.RootObjectId);
							}
							catch (Exception)
							{

								createLocalProfile = true;
							}
						}
					}
				}
				// An argument that matched no entry is connected directly as an extra root.
				if (!foundConnectionString && !string.IsNullOrEmpty(connectionString))
				{
					createLocalProfile = true;
				}
			}
			else
			{
				// The splash is hidden before the modal dialog and shown again only after the user
				// confirms.
				if (_ShowSplashScreen) _SplashScreenManager.HideSplashScreen();

				if (string.IsNullOrEmpty(connectionString))
				{
					using (Dravodor.JalmeZo.ApplicationServer.Connection.UI.Dialog dialog = new Dravodor.JalmeZo.ApplicationServer.Connection.UI.Dialog())
					{
						dialog.StartPosition = FormStartPosition.CenterScreen;
						// Cancelling returns with an empty tree and without the event handlers
						// below, so Main still runs the form but its state is not saved on
						// shutdown.
						if (dialog.ShowDialog() != DialogResult.OK)
							return;

						if (_ShowSplashScreen) _SplashScreenManager.ShowSplashScreen(false, typeof(Program).Assembly.GetName().Version);

						ISession userSession = (ISession)dialog.UserSession;
						IJalmeZoSession jalmeZoSession = 
							new JalmeZoSession(userSession,
											string.Format("{0} ({1})", dialog.Control.ServerDisplayNameNormalized, dialog.Control.Login),
											dialog.Control.ConnectionString,
											new ProfileResolver());

						_BrowserForm.ObjectsTree.AppendRoot(jalmeZoSession, null);
					}
				}
				else
				{
					createLocalProfile = true;
				}
			}

			// Connects directly with the argument; if that throws, the connection dialog opens
			// prefilled with the argument and a login so the user can complete it, and cancelling
			// returns as above.
			if (createLocalProfile)
			{
				string strServerDisplayName = _GetServerDispayName(connectionString);
				try
				{
					ISession userSession = (ISession)Dravodor.JalmeZo.ApplicationServer.Connection.Connector.Connect(connectionString);
					IJalmeZoSession jalmeZoSession = 
						new JalmeZoSession(userSession, strServerDisplayName, connectionString,
											new ProfileResolver());
					jalmeZoSession.AddConnectionProvider(_ConnectionProvider);

					_BrowserForm.ObjectsTree.AppendRoot(jalmeZoSession, null);
					nodeStr = strServerDisplayName + "/" + Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(jalmeZoSession.RootObjectId);
				}
				catch (Exception)
				{
					if (_ShowSplashScreen) _SplashScreenManager.HideSplashScreen();
					
					using (Dravodor.JalmeZo.ApplicationServer.Connection.UI.Dialog dialog = new Dravodor.JalmeZo.ApplicationServer.Connection.UI.Dialog())
					{
						dialog.StartPosition = FormStartPosition.CenterScreen;
						dialog.Control.Login = "Admin";
						dialog.Control.Password = "<password>";
						dialog.Control.ConnectionString = connectionString;
						dialog.Activate();
						if (dialog.ShowDialog() != DialogResult.OK)
							return;

						ISession userSession = (ISession)dialog.UserSession;
						IJalmeZoSession jalmeZoSession =
							new JalmeZoSession(userSession,
											string.Format("{0} ({1})", dialog.Control.ServerDisplayNameNormalized, dialog.Control.Login),
											dialog.Control.ConnectionString,
											new ProfileResolver());

						_BrowserForm.ObjectsTree.AppendRoot(jalmeZoSession, null);
					}
				}
			}

			// Handlers are attached only after the tree is filled; the shutdown handler is what
			// writes the settings read here on the next start.
			_BrowserForm.AfterSelect += new EventHandler(browserForm_AfterSelect);
			((IForm)_BrowserForm).OnAfterShutdown += new EventHandler(browserForm_OnAfterShutdown);

			// Раскрываем развернутые узлы...
			StringCollection exNodes = Dravodor.JalmeZo.SmartClient.Properties.Settings.Default.ExpandedNodes;
			// The matched root is added to the saved expanded nodes once, without duplicates,
			// creating the collection when none was saved.
			if (!string.IsNullOrEmpty(nodeStr))
			{
				if (exNodes != null)
				{
					if (exNodes.IndexOf(nodeStr) < 0)
					{
						exNodes.Add(nodeStr);
					}
				}
				else
				{
					exNodes = new StringCollection();
					exNodes.Add(nodeStr);
				}
			}
			// Errors from applying the stored locations are ignored, leaving the tree with its
			// default expansion.
			if (exNodes != null && exNodes.Count > 0)
			{
				string[] expNodes = new string[exNodes.Count];
				for (int i = 0; i < exNodes.Count; i++)
				{
					expNodes[i] = exNodes[i];
				}
				try
				{
					_BrowserForm.ObjectsTree.ExpandedLocationStrings = expNodes;
				}
				catch { }
			}

			// Восстанавливаем выделение ноды...
			try
			{
				if (Dravodor.JalmeZo.SmartClient.Properties.Settings.Default.ObjectsTreeViewSelection != null)
				{
					_BrowserForm.ObjectsTree.SelectionLocationString = Dravodor.JalmeZo.SmartClient.Properties.Settings.Default.ObjectsTreeViewSelection;
				}
			}
			catch { }

			// Made visible only now, after the roots, expansion and selection are in place.
			_BrowserForm.Form.Activate();
			_BrowserForm.Visible = true;
		}

		
		#endregion

		#region event handlers

        /// <summary>
        /// Shows the About box modally and disposes it afterwards.
        /// </summary>
        private static void _ActionAbout_Perform(object sender, EventArgs e)
		{
			using (AboutBox aboutBox = new AboutBox())
			{
				aboutBox.ShowDialog();
			}
		}

		/// <summary>
		/// The first argument turns off the splash when it contains "hides" in any letter case, and
		/// is also used as the connection string when ConnectionString.IsValid accepts it.
		/// </summary>
		[STAThread]
		static void Main(string[] arguments)
		{

			Application.EnableVisualStyles();

			if (arguments.Length > 0 && arguments[0].ToLower().Contains("hides"))
				_ShowSplashScreen = false;

			if (_ShowSplashScreen == true)
			{
				_SplashScreenManager = new Dravodor.JalmeZo.ObjectModel.SplashScreen.SplashScreenManager();
				_SplashScreenManager.SplashScreen = new Dravodor.JalmeZo.ObjectModel.Splash();
				_SplashScreenManager.ShowSplashScreen(false, typeof(Program).Assembly.GetName().Version);
			}

			try
			{
				// Registered before any form work, so exceptions on the UI thread reach
				// _ProcessUnhandledException.
				Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

				Dravodor.FUIS.Localization.LocalizationManager.SetSupportedApplicationLocales("ru", "uk", "en");
				Dravodor.FUIS.Localization.LocalizationManager.ApplyLocalizationSettingsToCurrentThread();

				try
				{
					// Remoting is set up from the application's config file before any session is
					// created.
					System.Runtime.Remoting.RemotingConfiguration.Configure(
						System.AppDomain.CurrentDomain.SetupInformation.ConfigurationFile
						, false);

					string connectionString = null;
					// Проверим первый аргумент: вполне возможно он является строкой подключения к серверу.
					if (arguments != null && arguments.Length > 0)
					{
						bool isConStr = ConnectionString.IsValid(arguments[0]);
						if (isConStr)
						{
							connectionString = arguments[0];
						}
					}
					CreateMainForm(connectionString);

					if (_ShowSplashScreen)
						_SplashScreenManager.HideSplashScreen();

					// Runs the message loop on the form built above, even when CreateMainForm
					// returned early.
					Application.Run(_BrowserForm);
				}
				catch (Microsoft.VisualBasic.ApplicationServices.NoStartupFormException)
				{

				}
			}
			finally
			{
				// Hides the splash on every exit path, including an exception thrown out of
				// CreateMainForm.
				if (_ShowSplashScreen)
					_SplashScreenManager.HideSplashScreen();
			}
		}

		static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			_ProcessUnhandledException(e.Exception);
		}

		private static void browserForm_AfterSelect(object sender, EventArgs e)
		{
			_UpdateBrowserText(sender as IBrowserForm);
		}

		/// <summary>
		/// The title becomes "parent (container)" - "session" when a container is selected,
		/// otherwise "node" - "session"; node "Orders" in session "Main (Admin)" gives "Orders" -
		/// "Main (Admin)". With no node or session the title stays as it was.
		/// </summary>
		private static void _UpdateBrowserText(IBrowserForm browserForm)
		{
			if (browserForm == null)
				return;

			IJalmeZoSession session = browserForm.ObjectsTree.SelectedJalmeZoSession;
			TreeNode treeNode = browserForm.ObjectsTree.SelectedNode as TreeNode;
			IAttributeDescriptionHolder container = browserForm.ObjectsTree.SelectedContainer;
			if (treeNode != null && session != null && container != null)
				browserForm.Text = string.Format("\"{0} ({1})\" - \"{2}\"", treeNode.Parent.Text, container.DisplayName, session.UniqueName);
            else if (treeNode != null && session != null)
                browserForm.Text = string.Format("\"{0}\" - \"{1}\"", treeNode.Text, session.UniqueName);
		}

		/// <summary>
		/// Writes the tree state to settings: the selection, the expanded locations (null when
		/// none), and one RegisteredServers entry per session.
		/// </summary>
		private static void browserForm_OnAfterShutdown(object sender, EventArgs e)
		{
			BrowserForm browserForm = sender as BrowserForm;
			if (browserForm == null)
				return;

			Dravodor.JalmeZo.SmartClient.Properties.Settings.Default.ObjectsTreeViewSelection = browserForm.ObjectsTree.SelectionLocationString;


			string[] nodeStrings = browserForm.ObjectsTree.ExpandedLocationStrings;
			if (nodeStrings != null && nodeStrings.Length > 0)
			{
				StringCollection expNodes = new StringCollection();
				for (int i = 0; i < nodeStrings.Length; i++)
				{
					expNodes.Add(nodeStrings[i]);
				}
				Dravodor.JalmeZo.SmartClient.Properties.Settings.Default.ExpandedNodes = expNodes;
			}
			else
			{
				Dravodor.JalmeZo.SmartClient.Properties.Settings.Default.ExpandedNodes = null;
			}


			// Each entry joins unique name, connection string and profile id with NewLine, leaving
			// the third line empty when no profile is set; CreateMainForm splits it back. Every
			// session is disposed once recorded, and Save runs last.
			StringCollection exConnStrs = new StringCollection();
			foreach (IJalmeZoSession session in browserForm.ObjectsTree.JalmeZoSessions)
			{
				exConnStrs.Add(string.Format("{0}{1}{2}{3}{4}", 
								session.UniqueName,
								System.Environment.NewLine, 
								session.ConnectionString,
								System.Environment.NewLine,
								Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(session.CurrentProfile) ? string.Empty :
									Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(session.CurrentProfile)));
				((IDisposable)session).Dispose();
			}

			Dravodor.JalmeZo.SmartClient.Properties.Settings.Default.RegisteredServers = exConnStrs;
			Dravodor.JalmeZo.SmartClient.Properties.Settings.Default.Save();
		}
		#endregion
	}

	/// <summary>
	/// Dialog that lists the profiles available to the session user beneath that user's object;
	/// only objects of category JalmeZo.ObjectModel.Profile or a category derived from it can be
	/// confirmed.
	/// </summary>
	class ProfileSelectorForm : ChooseObjectDialog
	{
		/// <summary>
		/// _Profiles maps a profile id to its info so SelectedProfile can answer for the tree's
		/// current selection.
		/// </summary>
		IJalmeZoSession _Session = null;
		Dictionary<OID, ProfileInfo> _Profiles = new Dictionary<OID, ProfileInfo>();

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ProfileSelectorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(292, 321);
			this.ControlBox = false;
			this.MaximizeBox = false;
			this.Name = "ProfileSelectorForm";
			this.Text = "Select profile to apply";
			((IPersistComponentSettings)this).LoadComponentSettings();
			this.ResumeLayout(false);
		}

		#region .ctor
		/// <summary>
		/// Loads the user's available profiles, then roots the tree at the user's object, showing
		/// Profile-category objects and, for the user's category, its "Available profiles"
		/// attribute. OK starts disabled, and Cancel is enabled only for the administrator user.
		/// </summary>
		public ProfileSelectorForm(IJalmeZoSession session)
		{
			InitializeComponent();

			this._Session = session;

			this.Label = Resource.SelectProfileLabel;

			// When ids repeat, the later profile replaces the earlier one in _Profiles.
			ProfileInfo[] profiles = _Session.ProfilesManager.GetAvailableUserProfiles(session.UserId);
			
			for (int i = 0; i < profiles.Length; i++)
			{
				this._Profiles[profiles[i].Id] = profiles[i];
			}
			
			CategoriesNamesCollection categoriesNames = new CategoriesNamesCollection();

			AttributeNamesCollection attributeNames = categoriesNames.Add("JalmeZo.ObjectModel.Profile");
			
			IObjectHolder profile = session.OpenObject(session.UserId);

			attributeNames = categoriesNames.Add(profile.Category.Name);
			attributeNames.Add("Available profiles");
			((ISelectionContext)this.ObjectTree).AfterSelect += new EventHandler(ObjectTree_AfterSelect);
			((IObjectChooser)this.ObjectTree).OnObjectChoosed += new EventHandler(ObjectTree_OnObjectChoosed);
			this.ObjectTree.AppendRootObject(profile, categoriesNames);

			this.ButtonOK.Enabled = false;
			this.ButtonCancel.Enabled = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(_Session.UserId, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID);
		}

		#endregion

		/// <summary>
		/// Choosing a Profile-category object closes the dialog with OK; choosing any other object
		/// does nothing.
		/// </summary>
		void ObjectTree_OnObjectChoosed(object sender, EventArgs e)
		{
			if (this.ObjectTree.SelectedObject != null && this.ObjectTree.SelectedObject.Category.IsOrInheritedFrom("JalmeZo.ObjectModel.Profile"))
				this.DialogResult = DialogResult.OK;
		}

		void ObjectTree_AfterSelect(object sender, EventArgs e)
		{
			// OK is enabled only while the selection is of category Profile or one derived from
			// it.
			this.ButtonOK.Enabled = this.ObjectTree.SelectedObject != null && this.ObjectTree.SelectedObject.Category.IsOrInheritedFrom("JalmeZo.ObjectModel.Profile");
		}

		/// <summary>
		/// Looks up the selected object's id in _Profiles, so the selection has to be one of the
		/// profiles loaded in the constructor.
		/// </summary>
		public ProfileInfo SelectedProfile
		{
			get 
			{
				return this._Profiles[this.ObjectTree.SelectedObject.Id];
			}
		}
	}
}
