// For tests: the WinForms client (220) started in this process as its Main starts it, logged in through its own login
// dialog to the server that ServerProcess runs, with the plug-ins of the client's build folder (build/JalmeZo.Client/Plugins).
// Program keeps its state in statics (one client, one message loop per process): use one LoggedInClient per test
// assembly (an xunit collection fixture), and touch the client's forms only on its UI thread (OnUi).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Dialog = Dravodor.JalmeZo.ApplicationServer.Connection.UI.Dialog;
using Control = System.Windows.Forms.Control;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using JalmeZo.ServerHarness;

namespace JalmeZo.Client.Tests
{
	/// <summary>The test classes that share the one logged-in client of the test assembly: [Collection(LoggedInClient.Collection)].</summary>
	[Xunit.CollectionDefinition(LoggedInClient.Collection)]
	public sealed class LoggedInClientCollection : Xunit.ICollectionFixture<LoggedInClient> { }

	public sealed class LoggedInClient : IDisposable
	{
		public const string Collection = "Logged-in JalmeZo client";

		/// <summary>The client's build folder (its Plugins folder is the one the client loads).</summary>
		public static readonly string ClientFolder =
			Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(LoggedInClient).Assembly.Location), "..", "JalmeZo.Client"));

		readonly Thread _UiThread;
		/// <summary>The thread that runs the client's message loop (the one client of the process).</summary>
		static Thread _ClientThread;
		readonly StringBuilder _Trace = new StringBuilder();
		readonly ClientTraceListener _Listener;

		public ServerProcess Server { get; }

		/// <summary>The main browser window that Program opened after the login.</summary>
		public Dravodor.JalmeZo.UserHelp.BrowserForm Browser { get; }

		/// <summary>The client's session (the one the browser window works on).</summary>
		public JalmeZoSession Session { get; }

		/// <summary>The connection string the login dialog was given (the server's TCP or IIOP address).</summary>
		public string ConnectionString { get; }

		/// <summary>Starts the server and the client and logs in as the administrator over TCP.</summary>
		public LoggedInClient()
		{
			string url = ServerProcess.TcpUrl;
			_Listener = new ClientTraceListener(_Trace);
			Trace.Listeners.Add(_Listener);
			Server = new ServerProcess();
			PluginManagment.PluginsPath = Path.Combine(ClientFolder, "Plugins");
			// The splash screen runs its own message loop on a second thread (SplashScreenManager). Under Mono's X11 driver
			// that loop can take the expose event that the UI thread waits for in XplatUIX11.ProcessGraphicsExpose when the
			// browser's tree expands a node before the window is shown: the UI thread then waits forever, with only the
			// splash open. The client's own switch (BrowserFormHolder.HideSplashScreen) turns the splash off.
			using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DRAVODOR\JalmeZo Client\FDSearchEngine"))
				key.SetValue("HideSplash", "true");

			Exception failure = null;
			_UiThread = new Thread(() =>
			{
				try { Dravodor.JalmeZo.Client.Program.Main(new string[0]); }
				catch (Exception e) { failure = e; }
			}) { IsBackground = true, Name = "JalmeZo client UI" };
			_UiThread.SetApartmentState(ApartmentState.STA);
			_ClientThread = _UiThread;
			_UiThread.Start();

			// The login dialog as a user fills it: server, login and password (through the control's connection
			// string), then its Connect button (the dialog's accept button).
			Dialog dialog = WaitForForm<Dialog>(90, () => failure);
			ConnectionString = ServerProcess.AdministratorConnectionString(url);
			OnUi(dialog, () =>
			{
				dialog.Control.ConnectionString = ConnectionString;
				dialog.AcceptButton.PerformClick();
			});
			try { Browser = WaitForForm<Dravodor.JalmeZo.UserHelp.BrowserForm>(360, () => failure ?? _ShownError()); }
			catch (TimeoutException) { _DumpThreads(); throw; }
			Session = (JalmeZoSession)OnUi(() => Browser.SessionForAdvertising);
			WaitUntil(60, () => OnUi(() => Browser.Visible && Browser.ObjectsTree.TreeView.Nodes.Count > 0));
		}

		/// <summary>What the client traced (Trace) since it started: plug-in load errors, exceptions it caught.</summary>
		public string TraceText { get { lock (_Trace) return _Trace.ToString(); } }

		/// <summary>Runs on the client's UI thread.</summary>
		public T OnUi<T>(Func<T> func)
		{
			return OnUi(Browser, func);
		}

		public void OnUi(Action action)
		{
			OnUi(Browser, () => { action(); return 0; });
		}

		public static T OnUi<T>(Control owner, Func<T> func)
		{
			// Mono sets a form Visible before it makes its handle, and it marks the handle made before it records the thread that made
			// it, which InvokeRequired reads: until then InvokeRequired is false on every thread, and a call made then ran on the test's
			// thread and made the form's controls there (their Dispose then waited for that thread; a tab page's activation waited for
			// the client's thread while that thread waited for the page's controls: a CI run hung). So a call is posted to the client's
			// thread unless it runs there already.
			WaitUntil(60, () => owner.IsHandleCreated || owner.IsDisposed);
			if (Thread.CurrentThread == _ClientThread || !owner.IsHandleCreated) return func();
			Exception failure = null;
			T result = default(T);
			owner.EndInvoke(owner.BeginInvoke((MethodInvoker)(() =>
			{
				try { result = func(); }
				catch (Exception e) { failure = e; }
			})));
			if (failure != null) throw new InvalidOperationException("On the client's UI thread: " + failure.Message, failure);
			return result;
		}

		public static void OnUi(Control owner, Action action)
		{
			OnUi(owner, () => { action(); return 0; });
		}

		/// <summary>Starts an action on the UI thread without waiting (for one that shows a modal window).</summary>
		public void BeginOnUi(Action action)
		{
			Browser.BeginInvoke((MethodInvoker)(() => action()));
		}

		/// <summary>The open forms of the client (a snapshot).</summary>
		public static Form[] OpenForms()
		{
			try { return Application.OpenForms.Cast<Form>().ToArray(); }
			catch (InvalidOperationException) { return new Form[0]; }
		}

		public static T WaitForForm<T>(int seconds, Func<Exception> failure = null) where T : Form
		{
			return (T)WaitForForm(f => f is T && f.Visible, seconds, failure);
		}

		public static Form WaitForForm(Func<Form, bool> match, int seconds, Func<Exception> failure = null)
		{
			Form form = null;
			WaitUntil(seconds, () =>
			{
				Exception e = failure == null ? null : failure();
				if (e != null) throw new InvalidOperationException("The client failed: " + e, e);
				form = OpenForms().FirstOrDefault(f => { try { return match(f); } catch (ObjectDisposedException) { return false; } });
				return form != null;
			});
			return form;
		}

		public static void WaitUntil(int seconds, Func<bool> condition)
		{
			var watch = Stopwatch.StartNew();
			while (!condition())
			{
				if (watch.Elapsed.TotalSeconds > seconds)
					throw new TimeoutException("Waited " + seconds + " s; open forms: " + string.Join(", ", OpenForms().Select(f => f.GetType().Name + " \"" + f.Text + "\"")));
				Thread.Sleep(200);
			}
		}

		/// <summary>
		/// For a wait that timed out: Mono prints every thread's stack on SIGQUIT, the client's (this process) to the
		/// runner's output, the server's to the server's output, which is copied there.
		/// </summary>
		void _DumpThreads()
		{
			try
			{
				foreach (int id in new[] { Process.GetCurrentProcess().Id, Server.ProcessId })
					Process.Start("kill", "-QUIT " + id).WaitForExit();
				Thread.Sleep(5000);
				string output = Server.Output;
				int dump = output.IndexOf("Full thread dump:", StringComparison.Ordinal);
				if (dump >= 0) Console.WriteLine("Server's " + output.Substring(dump));
			}
			catch (Exception) { }
		}

		/// <summary>An error the client shows (its exception dialog), as an exception, so that a wait ends with it.</summary>
		static Exception _ShownError()
		{
			var shown = OpenForms().OfType<Dravodor.FUIS.ErrorUI.ExceptionForm>().FirstOrDefault();
			return shown == null ? null : new InvalidOperationException("The client shows an error: " + shown.Message + "\n" + shown.ExtendedMessage);
		}

		public void Dispose()
		{
			try
			{
				if (_UiThread.IsAlive && !Browser.IsDisposed)
					// What the tray icon's Exit does: every browser window shuts down, then the tray form closes.
					Browser.BeginInvoke((MethodInvoker)(() =>
					{
						if (Dravodor.JalmeZo.Client.Program.ApplicationExit() && Dravodor.JalmeZo.Client.Program.ApplicationMainForm != null)
							Dravodor.JalmeZo.Client.Program.ApplicationMainForm.Close();
					}));
				_UiThread.Join(60000);
			}
			catch (Exception) { }
			Trace.Listeners.Remove(_Listener);
			Server.Dispose();
		}

		sealed class ClientTraceListener : TraceListener
		{
			readonly StringBuilder _Text;
			public ClientTraceListener(StringBuilder text) { _Text = text; }
			public override void Write(string message) { lock (_Text) _Text.Append(message); }
			public override void WriteLine(string message) { lock (_Text) _Text.AppendLine(message); }
		}
	}
}
