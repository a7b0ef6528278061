// For the client plug-ins' job tests: the server that ServerProcess runs, a client session logged in to it as the client's
// Program makes it (_CreateJalmeZoSessionWithUniqueName: Connector.Connect, then the object model's session with the client's
// view site and info manager provider), the plug-in loaded by PluginManagment from the client's build folder
// (build/JalmeZo.Client/Plugins/<project>), a UI thread for the plug-in's forms, and the categories the plug-in works on
// deployed through the server's category deployer (as an external module deploys its schema).
// Linked into each plug-in job test project; one PluginClient per test class (xunit class fixture).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using Form = System.Windows.Forms.Form;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using JalmeZo.ServerHarness;

namespace JalmeZo.ClientPluginJobs
{
	public class PluginClient : IDisposable
	{
		/// <summary>The client's build folder; its Plugins folder holds one folder per plug-in project.</summary>
		public static readonly string ClientFolder =
			Path.GetFullPath(Path.Combine(TestFolder, "..", "JalmeZo.Client"));

		/// <summary>The test assembly's folder (build/X.Tests; the tests run without an application domain of their own).</summary>
		public static string TestFolder
		{
			get { return Path.GetDirectoryName(typeof(PluginClient).Assembly.Location); }
		}

		readonly StringBuilder _Trace = new StringBuilder();
		readonly TraceListener _Listener;
		readonly Thread _UiThread;
		readonly List<string> _ShownErrors = new List<string>();
		readonly List<string> _ShownMessages = new List<string>();
		readonly Dictionary<string, DialogResult> _Answers = new Dictionary<string, DialogResult>();
		Form _UiOwner;

		public ServerProcess Server { get; }
		public JalmeZoSession Session { get; private set; }

		public PluginClient()
		{
			_Listener = new Listener(_Trace);
			Trace.Listeners.Add(_Listener);
			if (Environment.GetEnvironmentVariable("JALMEZO_SERVER_HARNESS") == null)
				Environment.SetEnvironmentVariable("JALMEZO_SERVER_HARNESS", Path.GetFullPath(Path.Combine(TestFolder, "..", "JalmeZo.ServerHarness")));
			Server = new ServerProcess();
			// The client's Main handles the exceptions of its windows' loops (Application.ThreadException). Without a handler
			// Mono printed one, and this fixture's window was then destroyed and its thread aborted: a progress window whose
			// thread its helper aborts (036 ProgressHelper.Dispose) while it paints raised one.
			Application.ThreadException += _TraceThreadException;
			var ready = new ManualResetEventSlim();
			_UiThread = new Thread(() =>
			{
				_UiOwner = new Form { ShowInTaskbar = false, WindowState = FormWindowState.Minimized };
				_UiOwner.Load += (s, e) =>
				{
					// Mono's WindowsFormsSynchronizationContext posts to a control made on the first thread that used it, which a
					// later fixture's thread outlives: a BackgroundWorker's completion (the client's progress form) would never come
					// back. Mono installs it again in each message loop unless AutoInstall is off.
					WindowsFormsSynchronizationContext.AutoInstall = false;
					SynchronizationContext.SetSynchronizationContext(new UiContext(_UiOwner));
					ready.Set();
				};
				// The client's error dialog (FUIS ExceptionForm) is read and closed as soon as it shows, so that a job that
				// ends in it fails with its text instead of waiting for a user.
				var errors = new System.Windows.Forms.Timer { Interval = 300 };
				errors.Tick += (s, e) =>
				{
					foreach (var shown in Application.OpenForms.OfType<Dravodor.FUIS.ErrorUI.ExceptionForm>().Where(f => f.Visible).ToArray())
					{
						lock (_ShownErrors) _ShownErrors.Add(shown.Message + "\n" + shown.ExtendedMessage);
						shown.Close();
					}
					// A message box (Mono's MessageBox.MessageBoxForm) likewise: its text is kept, and closing it answers Cancel.
					foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToArray())
					{
						var text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						// A question the job answers (Answer) gets its answer, as the user gives it.
						DialogResult answer = DialogResult.None;
						lock (_Answers) if (text != null) _Answers.TryGetValue(Convert.ToString(text.GetValue(box)), out answer);
						if (answer != DialogResult.None)
						{
							box.DialogResult = answer;
							continue;
						}
						lock (_ShownMessages) _ShownMessages.Add(box.Text + ": " + (text == null ? "" : text.GetValue(box)));
						box.Close();
					}
				};
				errors.Start();
				// Mono's X11 queue can throw while it walks a window's invalid areas, when a control left for the finalizer is
				// disposed on the finalizer thread at that moment (Mono's ToolStripControlHost disposes its control there). The
				// loop then runs on, as the client's own does after an error, instead of leaving the fixture's calls waiting.
				while (true)
				{
					try { Application.Run(_UiOwner); break; }
					catch (InvalidOperationException e) when (!_UiOwner.IsDisposed && e.StackTrace != null && e.StackTrace.Contains("Hwnd.AddInvalidArea")) { Trace.WriteLine("Message loop: " + e); }
				}
			}) { IsBackground = true, Name = "Plug-in UI" };
			_UiThread.SetApartmentState(ApartmentState.STA);
			_UiThread.Start();
			ready.Wait();
			Session = OnUi(() => Login(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl)));
		}

		static void _TraceThreadException(object sender, ThreadExceptionEventArgs e)
		{
			Trace.TraceError(e.Exception.ToString());
		}

		/// <summary>The URL of a module's package in the server's modules folder (its autoconfig.xml, which the console's Connect new module reads).</summary>
		public string PackageUrl(string project)
		{
			return Dravodor.JalmeZo.ApplicationServer.Utilities.ExternalModules.Helper.ReadAutoconfig(Session.Session,
				Path.Combine(Environment.GetEnvironmentVariable("JALMEZO_SERVER_HARNESS"), "EM", project, "autoconfig.xml")).URL;
		}

		/// <summary>The texts of the error dialogs the client showed (and the watcher closed) since the last call.</summary>
		public string[] TakeShownErrors()
		{
			lock (_ShownErrors)
			{
				var taken = _ShownErrors.ToArray();
				_ShownErrors.Clear();
				return taken;
			}
		}

		/// <summary>While given, a message box asking the question is answered so by the watcher, as a user answers it (null: no longer).</summary>
		public void Answer(string question, DialogResult? answer)
		{
			lock (_Answers)
			{
				if (answer.HasValue) _Answers[question] = answer.Value;
				else _Answers.Remove(question);
			}
		}

		/// <summary>The message boxes the client showed (and the watcher answered with Cancel) since the last call: caption: text.</summary>
		public string[] TakeShownMessages()
		{
			lock (_ShownMessages)
			{
				var taken = _ShownMessages.ToArray();
				_ShownMessages.Clear();
				return taken;
			}
		}

		/// <summary>What was traced since the start (the client's and plug-ins' own traces).</summary>
		public string TraceText { get { lock (_Trace) return _Trace.ToString(); } }

		/// <summary>A client session as Program._CreateJalmeZoSessionWithUniqueName makes it.</summary>
		public static JalmeZoSession Login(string connectionString)
		{
			var serverSession = (ISession)Connector.Connect(connectionString);
			string login = ConnectionString.GetKeyValue(connectionString, "Login");
			return new JalmeZoSession(serverSession, string.Format("{0} ({1})", "localhost", login), connectionString, DefaultProfileResolver.Instance)
			{
				ViewSite = new ViewSite(),
				InfoManagerProvider = new InfoManagerProvider()
			};
		}

		/// <summary>Loads the plug-in as the client does: PluginManagment scans the plug-in's folder under Plugins.</summary>
		public static Assembly LoadPlugin(string project)
		{
			string folder = Path.Combine(ClientFolder, "Plugins", project);
			Assert(Directory.Exists(folder), "no plug-in folder " + folder);
			PluginManagment.PluginsPath = folder;
			PluginManagment.EnsurePluginsLoaded();
			return AppDomain.CurrentDomain.GetAssemblies().Single(a => a.GetName().Name == project);
		}

		/// <summary>Imports a category schema (XML embedded in the test assembly) through the server's category deployer.</summary>
		public void DeployCategories(Assembly assembly, string resourceName)
		{
			using (Stream xml = assembly.GetManifestResourceStream(resourceName))
			{
				Assert(xml != null, "no resource " + resourceName);
				using (var stream = new StreamExWrapper(xml))
					Session.Session.ObjectDataManager.CategoriesManager.Deployer.Import(stream, false);
			}
		}

		/// <summary>Imports objects (an object dump embedded in the test assembly) through the server's XML object deployer.</summary>
		public void DeployObjects(Assembly assembly, string resourceName)
		{
			using (Stream xml = assembly.GetManifestResourceStream(resourceName))
			{
				Assert(xml != null, "no resource " + resourceName);
				using (var stream = new StreamExWrapper(xml))
					Session.Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(stream, null);
			}
		}

		/// <summary>Runs on the UI thread and waits.</summary>
		public T OnUi<T>(Func<T> func)
		{
			Exception failure = null;
			T result = default(T);
			_UiOwner.Invoke((MethodInvoker)(() =>
			{
				try { result = func(); }
				catch (Exception e) { failure = e; }
			}));
			string[] errors = TakeShownErrors();
			string shown = errors.Length == 0 ? "" : "\nThe client showed an error:\n" + string.Join("\n", errors);
			if (failure != null) throw new InvalidOperationException("On the UI thread: " + failure.GetType().Name + ": " + failure.Message + shown, failure);
			if (errors.Length > 0) throw new InvalidOperationException(shown);
			return result;
		}

		public void OnUi(Action action)
		{
			OnUi(() => { action(); return 0; });
		}

		/// <summary>Starts an action on the UI thread without waiting for it (one that shows a modal window); its failure is kept.</summary>
		public Func<Exception> BeginOnUi(Action action)
		{
			Exception failure = null;
			_UiOwner.BeginInvoke((MethodInvoker)(() =>
			{
				try { action(); }
				catch (Exception e) { failure = e; }
			}));
			return () => failure;
		}

		/// <summary>The open forms (a snapshot, taken on the UI thread).</summary>
		public Form[] OpenForms()
		{
			return OnUi(() => Application.OpenForms.Cast<Form>().ToArray());
		}

		public T WaitForForm<T>(int seconds, Func<Exception> failure = null) where T : Form
		{
			return (T)WaitForForm(f => f is T && f.Visible, seconds, failure);
		}

		public Form WaitForForm(Func<Form, bool> match, int seconds, Func<Exception> failure = null)
		{
			Form form = null;
			WaitUntil(seconds, () =>
			{
				Exception e = failure == null ? null : failure();
				if (e != null) throw new InvalidOperationException("Failed: " + e, e);
				form = OnUi(() => Application.OpenForms.Cast<Form>().FirstOrDefault(match));
				return form != null;
			}, () => string.Join(", ", OpenForms().Select(f => f.GetType().Name + " \"" + f.Text + "\"")));
			return form;
		}

		public static void WaitUntil(int seconds, Func<bool> condition, Func<string> state = null)
		{
			var watch = Stopwatch.StartNew();
			while (!condition())
			{
				if (watch.Elapsed.TotalSeconds > seconds)
					throw new TimeoutException("Waited " + seconds + " s" + (state == null ? "" : ": " + state()));
				Thread.Sleep(200);
			}
		}

		/// <summary>Waits until an object window the form manager opened is shown with its commands installed.</summary>
		public void WaitForWindow(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IWindowForm window, int seconds = 60)
		{
			WaitUntil(seconds, () => OnUi(() => window.Form.Visible && CommandsOf(window).ActionManager.FUISActions.Length > 0),
				() => string.Join(", ", OpenForms().Select(f => f.GetType().Name + " \"" + f.Text + "\"")));
		}

		/// <summary>Brings the window's page that holds the named plug-in form to the front, as the user clicks its tab.</summary>
		public static Control ShowPage(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IWindowForm window, string formName)
		{
			var form = window.Form.Controls.Find(formName, true).FirstOrDefault();
			Assert(form != null, "the window shows no " + formName + ":\n" + Dump(window.Form));
			Control page = form;
			while (page != null && !(page is TabPage)) page = page.Parent;
			if (page != null) ((TabControl)page.Parent).SelectedTab = (TabPage)page;
			return form;
		}

		/// <summary>The controls of a form, one a line (type, name, text, visibility), to tell what a window shows.</summary>
		public static string Dump(Control control)
		{
			var text = new StringBuilder();
			_Dump(control, text, 0);
			return text.ToString();
		}

		static void _Dump(Control control, StringBuilder text, int depth)
		{
			text.Append(new string(' ', depth * 2)).Append(control.GetType().Name).Append(" '").Append(control.Name).Append("' \"")
				.Append(control.Text).Append("\" vis=").Append(control.Visible).AppendLine();
			foreach (Control child in control.Controls) _Dump(child, text, depth + 1);
		}

		/// <summary>The tool strip item (button, menu item) of the given name anywhere in a window's tool strips and menus.</summary>
		public static ToolStripItem FindItem(Control parent, string name)
		{
			foreach (var strip in _All(parent).OfType<ToolStrip>())
			{
				var found = strip.Items.Find(name, true).FirstOrDefault();
				if (found != null) return found;
			}
			throw new InvalidOperationException("no tool strip item '" + name + "' in " + parent.GetType().Name + ": " + string.Join(", ",
				_All(parent).OfType<ToolStrip>().SelectMany(strip => strip.Items.Cast<ToolStripItem>()).Select(item => item.Name)));
		}

		static IEnumerable<Control> _All(Control parent)
		{
			yield return parent;
			foreach (Control child in parent.Controls)
				foreach (var control in _All(child)) yield return control;
		}

		/// <summary>The control of the given name inside a form or control (as a user finds a field).</summary>
		public static T Find<T>(Control parent, string name) where T : Control
		{
			var found = parent.Controls.Find(name, true).OfType<T>().FirstOrDefault();
			Assert(found != null, "no " + typeof(T).Name + " '" + name + "' in " + parent.GetType().Name);
			return found;
		}

		/// <summary>
		/// Where an object window keeps its commands: a default window hands them to the inplace forms it holds (037
		/// DefaultWindowForm._InstallActionsInInplaceForm), another window keeps them itself.
		/// </summary>
		public static IToolStripProvider CommandsOf(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IWindowForm window)
		{
			var holder = window as Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IDefaultWindowForm;
			return (holder == null ? null : holder.InplaceFormCollectionContainer as IToolStripProvider) ?? (IToolStripProvider)window;
		}

		public static void Perform(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IWindowForm window, string actionName)
		{
			Perform(CommandsOf(window), actionName);
		}

		/// <summary>Waits until the window's command is enabled (as the window updates its buttons), then runs it.</summary>
		public void PerformWhenEnabled(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IWindowForm window, string actionName, int seconds = 30)
		{
			WaitUntil(seconds, () => OnUi(() =>
			{
				var action = CommandsOf(window).ActionManager.FindFUISAction(actionName);
				return action != null && action.Enabled;
			}), () => "the action " + actionName + " stays disabled");
			OnUi(() => Perform(window, actionName));
		}

		/// <summary>Runs a command of a window (its action manager's action), as its menu item or button does.</summary>
		public static void Perform(IToolStripProvider window, string actionName)
		{
			var action = window.ActionManager.FindFUISAction(actionName);
			Assert(action != null, "no action " + actionName + " among " + string.Join(", ", window.ActionManager.FUISActions.Select(a => a.Name)));
			Assert(action.Enabled, "the action " + actionName + " is disabled");
			action.Do();
		}

		static void Assert(bool condition, string message)
		{
			if (!condition) throw new InvalidOperationException(message);
		}

		public virtual void Dispose()
		{
			try
			{
				if (Session != null) OnUi(() => Session.Dispose());
			}
			catch (Exception) { }
			// Dropped, so that what the session still holds (its view site's forms) is finalized below too.
			Session = null;
			// The forms are disposed, and what they left for the finalizer is finalized, while the X display is still open
			// (Mono's controls fail in their finalizers once it is gone, and so would the test run's end).
			try
			{
				OnUi(() =>
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != _UiOwner).ToArray()) form.Dispose();
					for (int i = 0; i < 3; i++)
					{
						GC.Collect();
						GC.WaitForPendingFinalizers();
					}
				});
			}
			catch (Exception) { }
			// Mono's loop does not always end on the quit (it stayed after the served EDMS interfaces' jobs). A loop that outlives
			// this fixture takes the next fixture's X events, and that fixture's thread waits for them for ever
			// (XplatUIX11.ProcessGraphicsExpose): it is aborted.
			try
			{
				_UiOwner.BeginInvoke((MethodInvoker)(() => { _UiOwner.Dispose(); Application.ExitThread(); }));
				if (!_UiThread.Join(10000))
				{
					Trace.WriteLine("The UI thread's loop did not end: aborted.");
					_UiThread.Abort();
					_UiThread.Join(10000);
				}
			}
			catch (Exception) { }
			GC.Collect();
			GC.WaitForPendingFinalizers();
			Application.ThreadException -= _TraceThreadException;
			Trace.Listeners.Remove(_Listener);
			// What the client and its plug-ins traced, for the reader of a failed run.
			try { File.WriteAllText(Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(typeof(PluginClient).Assembly.Location) + ".trace.txt"), TraceText); }
			catch (Exception) { }
			Server.Dispose();
		}

		sealed class Listener : TraceListener
		{
			readonly StringBuilder _Text;
			public Listener(StringBuilder text) { _Text = text; }
			public override void Write(string message) { lock (_Text) _Text.Append(message); }
			public override void WriteLine(string message) { lock (_Text) _Text.AppendLine(message); }
		}

		/// <summary>Posts to this fixture's own UI thread.</summary>
		sealed class UiContext : SynchronizationContext
		{
			readonly Control _Owner;

			public UiContext(Control owner)
			{
				_Owner = owner;
			}

			public override void Post(SendOrPostCallback d, object state) { _Owner.BeginInvoke(d, state); }
			public override void Send(SendOrPostCallback d, object state) { _Owner.Invoke(d, state); }
			public override SynchronizationContext CreateCopy() { return this; }
		}
	}
}
