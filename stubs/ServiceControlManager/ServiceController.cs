// Stand-in for the Windows service control manager behind System.ServiceProcess.ServiceController (Mono implements none of it
// off Windows), with only the members part 067's MySQL solution deployer calls. A service is what Windows keeps for it in the
// registry, HKLM\SYSTEM\CurrentControlSet\Services\<name> with its ImagePath (the program and its arguments). Start runs that
// command and keeps the process's id under the same key (ProcessId); the service runs while that process does; Stop sends it
// SIGTERM, as the service manager's stop request has a service end itself.
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;

namespace System.ServiceProcess
{
	public enum ServiceControllerStatus
	{
		Stopped = 1,
		StartPending = 2,
		StopPending = 3,
		Running = 4,
		ContinuePending = 5,
		PausePending = 6,
		Paused = 7,
	}

	public class ServiceController : Component
	{
		const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";

		readonly string _ServiceName;

		public ServiceController(string name)
		{
			_ServiceName = name;
		}

		public ServiceControllerStatus Status
		{
			get
			{
				object processId;
				using (RegistryKey key = OpenServiceKey(false))
					processId = key.GetValue("ProcessId");
				if (processId == null)
					return ServiceControllerStatus.Stopped;
				try
				{
					using (Process process = Process.GetProcessById((int)processId))
						return process.HasExited ? ServiceControllerStatus.Stopped : ServiceControllerStatus.Running;
				}
				catch (ArgumentException)
				{
					return ServiceControllerStatus.Stopped;
				}
			}
		}

		public void Start()
		{
			using (RegistryKey key = OpenServiceKey(true))
			{
				// Windows reads an ImagePath's program up to its closing quote, or up to the first space.
				string imagePath = ((string)key.GetValue("ImagePath")).Trim();
				int end = imagePath.StartsWith("\"") ? imagePath.IndexOf('"', 1) : imagePath.IndexOf(' ');
				if (end < 0)
					end = imagePath.Length;
				string program = imagePath.Substring(0, end).Trim('"');
				string arguments = end < imagePath.Length ? imagePath.Substring(end + 1).Trim() : string.Empty;
				using (Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }))
					key.SetValue("ProcessId", process.Id);
				// Mono writes a changed key to disk later; another process asks for the service's status at once.
				key.Flush();
			}
		}

		public void Stop()
		{
			object processId;
			using (RegistryKey key = OpenServiceKey(false))
				processId = key.GetValue("ProcessId");
			if (processId == null || Status != ServiceControllerStatus.Running)
				throw new InvalidOperationException("Cannot stop " + _ServiceName + " service on computer '.'.");
			using (Process kill = Process.Start(new ProcessStartInfo("kill", processId.ToString()) { UseShellExecute = false }))
				kill.WaitForExit();
		}

		public void Refresh()
		{
			// Status is read anew on every call.
		}

		public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
		{
			DateTime end = DateTime.UtcNow + timeout;
			while (Status != desiredStatus && DateTime.UtcNow < end)
				Thread.Sleep(250);
		}

		RegistryKey OpenServiceKey(bool writable)
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey(ServicesKey + _ServiceName, writable);
			if (key == null || key.GetValue("ImagePath") == null)
			{
				if (key != null)
					key.Close();
				throw new InvalidOperationException("Service " + _ServiceName + " was not found on computer '.'.");
			}
			return key;
		}
	}
}
