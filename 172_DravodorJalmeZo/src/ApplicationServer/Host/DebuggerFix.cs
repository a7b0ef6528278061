using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Host;

namespace Dravodor.JalmeZo.ApplicationServer.Host
{
	
	/// <summary>
	/// Keeps window messages flowing on the service start thread while a debugger is attached, so
	/// the server start does not stall on an unpumped message queue. Created only through TryCreate
	/// and disposed right after the server starts.
	/// </summary>
	internal sealed class DebuggerFix : IDisposable
	{
		/// <summary>
		/// Перечисление фаз работы.
		/// Для выполнения синхронизации двух потоков нужно определить точки
		/// синхронизации.
		/// </summary>
		private enum Phases
		{
			Start,

			MonitorReady
		}

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		extern private static int MsgWaitForMultipleObjectsEx(
			int nCount, IntPtr pHandles, int dwMilliseconds, int dwWakeMask, int dwFlags);

		/// <summary>
		/// Время получения последнего сообщения.
		/// </summary>
		private DateTime _LastHeartbeatTime;


		/// <summary>
		/// Фаза работы потоков.
		/// </summary>
		private Phases _Phase;

		/// <summary>
		/// Создание объекта, если необходимо.
		/// </summary>
		/// <returns></returns>
		static public DebuggerFix TryCreate()
		{
			// Returns null when not needed; a using block on a null reference is legal, so callers
			// need no check.
			return _IsAppliable() ? new DebuggerFix() : null;
		}

		/// <summary>
		/// Конструктор.
		/// Выполняется в потоке инициализации сервиса.
		/// </summary>
		private DebuggerFix()
		{
			// The start thread gets a message queue and is pumped once before the helper threads
			// exist, so it can already answer messages sent to it.
			_InitializeThreadMessageLoop();
			_PumpMessages();

			_LastHeartbeatTime = DateTime.UtcNow;

			// The monitor thread must be running and own its queue before the generator starts,
			// hence the wait on MonitorReady before line 71.
			_HeartbeatMonitorThread = new ThreadManagement.MonitoredThread(
				_HeartbeatMonitorEntry, "Debugger fix heartbeat monitor");
			_HeartbeatMonitorThread.IsBackground = true;
			_HeartbeatMonitorThread.Priority = System.Threading.ThreadPriority.Lowest;
			_HeartbeatMonitorThread.Start();

			// Ждет, когда создастся поток обработки сообщений
			_WaitForPhase(Phases.MonitorReady);

			_HeartbeatGeneratorThread = new ThreadManagement.MonitoredThread(
				_HeartbeatGeneratorEntry, "Debugger fix heartbeat generator");
			_HeartbeatGeneratorThread.IsBackground = true;
			_HeartbeatGeneratorThread.Priority = System.Threading.ThreadPriority.Lowest;
			_HeartbeatGeneratorThread.Start();

			// Обрабатывает порцию сообщений
			_BatchPumpMessages();
		}

		/// <summary>
		/// Останавливает потоки обработки и генерации heartbeat.
		/// </summary>
		public void Dispose()
		{
			// Both threads loop forever, so aborting them is the only way they end. They are
			// background threads, so they cannot keep the process alive either.
			_HeartbeatMonitorThread.Abort();
			_HeartbeatGeneratorThread.Abort();
		}

		/// <summary>
		/// Установка фазы и продолжение операций.
		/// </summary>
		/// <param name="phase"></param>
		private void _SignalPhase(Phases phase)
		{
			// Pulse is issued under the same lock the waiter holds, so a phase set before the
			// waiter reaches Wait is still seen by the check at line 113.
			lock (this)
			{
				_Phase = phase;
				System.Threading.Monitor.Pulse(this);
			}
		}

		/// <summary>
		/// Ожидание достижения определенной фазы.
		/// </summary>
		/// <param name="phase"></param>
		private void _WaitForPhase(Phases phase)
		{
			// The phase is re-checked after every wake-up, so an early or unrelated pulse cannot
			// let the waiter go on too soon.
			while (true)
			{
				lock (this)
				{
					if (_Phase == phase)
					{
						break;
					}
					System.Threading.Monitor.Wait(this);
				}
			}
		}

		#region Реализация потока обработчика сообщений

		/// <summary>
		/// Поток обработки сообщений
		/// </summary>
		private ThreadManagement.MonitoredThread _HeartbeatMonitorThread;

		/// <summary>
		/// Тело главной функции, работающей в потоке.
		/// </summary>
		private void _HeartbeatMonitorEntry()
		{ 
			_InitializeThreadMessageLoop();
			_SignalPhase(Phases.MonitorReady);

			while (true)
			{
				_PumpMessages();

				DateTime lastHeartbeatTime;
				lock (this)
				{
					lastHeartbeatTime = _LastHeartbeatTime;
				}

				// The generator stamps the time about every 200 ms. A gap over 300 ms means it is
				// stalled, and the monitor then pumps a batch itself. Otherwise it sleeps 1 ms so
				// the loop does not spin at full speed.
				if (DateTime.UtcNow - lastHeartbeatTime > TimeSpan.FromSeconds(0.3))
				{
					_BatchPumpMessages();
				}
				else
				{
					System.Threading.Thread.Sleep(1);
				}
			}
		}

		/// <summary>
		/// Инициализация
		/// </summary>
		private static void _InitializeThreadMessageLoop()
		{
			// Sets up OLE on this thread and briefly shows a 1x1 borderless form far off screen.
			// This gives the thread a live message queue without showing a visible window.
			Application.OleRequired(); // Enable ActiveX
			using (Form f = new Form())
			{ // Make form invisible but existant
				f.StartPosition = FormStartPosition.Manual;
				f.Width = 1; f.Height = 1; f.Top = -10000; f.Left = -10000;
				f.FormBorderStyle = FormBorderStyle.None;
				f.Show();
			}
		}

		/// <summary>
		/// Порция обработки сообщений.
		/// </summary>
		private static void _BatchPumpMessages()
		{
			// Each call can wait up to 2.5 s, so one batch of 1000 calls can take up to about 2500
			// s if no messages arrive.
			for (int i = 0; i != 1000; ++i)
			{
				_PumpMessages();
			}
		}

		/// <summary>
		/// Обработка сообщений с таймаутом.
		/// </summary>
		private static void _PumpMessages()
		{
			// No handles are passed, so this waits only for input: up to 2500 ms for any message
			// type (wake mask 255). Flag 4 makes it return when input is already queued.
			MsgWaitForMultipleObjectsEx(0, IntPtr.Zero, 2500, 255, 4);
		}

		#endregion

		#region Реализация потока генератора heartbeat

		/// <summary>
		/// Поток генерации heartbeat.
		/// </summary>
		private ThreadManagement.MonitoredThread _HeartbeatGeneratorThread;

		/// <summary>
		/// Главная функция потока, генерирующего heartbeat.
		/// </summary>
		private void _HeartbeatGeneratorEntry()
		{
			while (true)
			{
				// Pumping here is what refreshes the heartbeat. If DoEvents blocks, the stamp goes
				// stale and the monitor takes over.
				Application.DoEvents(); // Send heartbeat (essential)
				System.Threading.Thread.Sleep(200);
				lock (this)
				{
					_LastHeartbeatTime = DateTime.UtcNow;
				}
			}
		}

		/// <summary>
		/// Проверяет необходимость создания объекта этого класса.
		/// </summary>
		/// <returns></returns>
		private static bool _IsAppliable()
		{
			if (!System.Diagnostics.Debugger.IsAttached)
			{
				// The fix is only applied under a debugger and on Windows with major version 6 or
				// higher.
				return false; // Don't deal with non-debugger environment
			}
			if (Environment.OSVersion.Version.Major < 6)
			{
				return false; // Less then Vista => not required
			}
			
			return true;
		}

		#endregion
	}

}
