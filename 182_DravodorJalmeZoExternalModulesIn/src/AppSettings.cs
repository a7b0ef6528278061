using System;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
	/// <summary>
	/// Help-class for access to queues data paths.
	/// </summary>
	static class AppSettings
	{
		/// <summary>
		/// Cached main external module application data folder.
		/// </summary>
		private static string _AppDataFolder;
		/// <summary>
		/// Gets main external module application data folder.
		/// </summary>
		public static string AppDataFolder
		{
			// Each path is cached after first use and its folder is created when missing, so
			// callers can write into it directly.
			get
			{
				if (!string.IsNullOrEmpty(_AppDataFolder))
					return _AppDataFolder;

				// Resolves under the application data folder of the account the server runs as, in
				// a "Dravodor-On-Line\InternetMailTransport" subfolder.
				_AppDataFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dravodor-On-Line");
				if (!System.IO.Directory.Exists(_AppDataFolder))
					System.IO.Directory.CreateDirectory(_AppDataFolder);

				_AppDataFolder = System.IO.Path.Combine(_AppDataFolder, "InternetMailTransport");
				if (!System.IO.Directory.Exists(_AppDataFolder))
					System.IO.Directory.CreateDirectory(_AppDataFolder);

				return _AppDataFolder;
			}
		}

		/// <summary>
		/// Cached folder path to store incoming SMTP message streams.
		/// </summary>
		private static string _InboundQueuesPath;
		/// <summary>
		/// Gets folder path to store incoming SMTP message streams.
		/// </summary>
		public static string InboundQueuesPath
		{
			get
			{
				if (!string.IsNullOrEmpty(_InboundQueuesPath))
					return _InboundQueuesPath;

				_InboundQueuesPath = System.IO.Path.Combine(AppDataFolder, "InboundQueues");
				if (!System.IO.Directory.Exists(_InboundQueuesPath))
					System.IO.Directory.CreateDirectory(_InboundQueuesPath);


				return _InboundQueuesPath;
			}
		}

		/// <summary>
		/// Gets folder path to store incoming SMTP message stream.
		/// </summary>
		public static string InboundBoxQueuePath(string boxName)
		{
			// The box name becomes a subfolder; a rooted or relative name would change where
			// Path.Combine places the folder.
			string path = System.IO.Path.Combine(InboundQueuesPath, boxName);
			if (!System.IO.Directory.Exists(path))
				System.IO.Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// Cached folder path to store bad files.
		/// </summary>
		private static string _BadFilesPath;
		/// <summary>
		/// Gets folder path to store bad files.
		/// </summary>
		public static string BadFilesPath
		{
			get
			{
				if (!string.IsNullOrEmpty(_BadFilesPath))
					return _BadFilesPath;

				_BadFilesPath = System.IO.Path.Combine(AppDataFolder, "Bad");
				if (!System.IO.Directory.Exists(_BadFilesPath))
					System.IO.Directory.CreateDirectory(_BadFilesPath);

				return _BadFilesPath;
			}
		}

		/// <summary>
		/// Cached folder path to store outgoing SMTP messages.
		/// </summary>
		private static string _FabsPath;
		/// <summary>
		/// Gets folder path to store outgoing SMTP messages.
		/// </summary>
		public static string FabsPath
		{
			get
			{
				if (!string.IsNullOrEmpty(_FabsPath))
					return _FabsPath;

				_FabsPath = System.IO.Path.Combine(AppDataFolder, "Fabs");
				if (!System.IO.Directory.Exists(_FabsPath))
					System.IO.Directory.CreateDirectory(_FabsPath);

				return _FabsPath;
			}
		}

		/// <summary>
		/// Cached folder path to store outgoing SMTP message streams.
		/// </summary>
		private static string _OutboundQueuesPath;
		/// <summary>
		/// Gets folder path to store outgoing SMTP message streams.
		/// </summary>
		public static string OutboundQueuesPath
		{
			get
			{
				if (!string.IsNullOrEmpty(_OutboundQueuesPath))
					return _OutboundQueuesPath;

				_OutboundQueuesPath = System.IO.Path.Combine(AppDataFolder, "OutboundQueues");
				if (!System.IO.Directory.Exists(_OutboundQueuesPath))
					System.IO.Directory.CreateDirectory(_OutboundQueuesPath);
				return _OutboundQueuesPath;
			}
		}

		/// <summary>
		/// Creates and returns a per-service subfolder of the outbound queues folder.
		/// </summary>
		public static string OutboundServiceQueuePath(string serviceName)
		{
			string path = System.IO.Path.Combine(OutboundQueuesPath, serviceName);
			if (!System.IO.Directory.Exists(path))
				System.IO.Directory.CreateDirectory(path);
			return path;
		}
	}
}
