/*
 * Remote-callable settings object that exposes the file-stream settings and server folder paths,
 * and derives a short instance key from the publish information. That key names a per-instance
 * folder under the machine-wide application data folder, which is created on demand. A null lease
 * from InitializeLifetimeService keeps the object alive for the life of its application domain.
 */
using System;
using System.IO;
using Dravodor.JalmeZo.Archiver;
using System.Runtime.Remoting.Lifetime;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.ServerSettings
{
	class ServerSettings : MarshalByRefObject, IServerSettings
	{

		IServerPublishInformation _ServerPublishInformation;
		IFileStreamSettings _FileStreamSettings;
		string _ServerUniqueKey;

		public ServerSettings(IServerPublishInformation serverPublishInformation, IFileStreamSettings fileStreamSettings)
		{
			_ServerPublishInformation = serverPublishInformation ?? throw new ArgumentNullException(nameof(serverPublishInformation));
			_FileStreamSettings = fileStreamSettings ?? throw new ArgumentNullException(nameof(fileStreamSettings));
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		public IFileStreamSettings FileStreamSettings => _FileStreamSettings;


		public string InstanceFolderPath
		{
			get { return ApplicationServer.Server.InstanceConfigurationPath; }
		}

		public string ApplicationServerFolderPath
		{
			get { return ApplicationServer.Server.ApplicationServerFolderPath; }
		}

		/// <summary>
		/// The key is the hash of the publish information written as eight hex digits: a hash of
		/// 255 gives 000000FF and a hash of -1 gives FFFFFFFF. It is cached only once it is
		/// non-empty, so empty publish information is read again on every call.
		/// </summary>
		public string ServerUniqueKey
		{
			get
			{
				if (!string.IsNullOrEmpty(_ServerUniqueKey))
					return _ServerUniqueKey;

				if (string.IsNullOrEmpty(_ServerPublishInformation.PublishInformation))
					return string.Empty;

				_ServerUniqueKey = _ServerPublishInformation.PublishInformation.GetHashCode().ToString("X8");
				return _ServerUniqueKey;
			}
		}

		public string InstanceFolderPathInAllUsers
		{
			get
			{
				// Without a key there is no instance folder, so null is returned and no directory
				// is created.
				if (string.IsNullOrEmpty(ServerUniqueKey))
				{
					return null;
				}

				var dravodorDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DRAVODOR-On-Line");
				if (!Directory.Exists(dravodorDataPath))
					Directory.CreateDirectory(dravodorDataPath);

				var serverProgramDataPath = Path.Combine(dravodorDataPath, "JalmeZo Server");
				if (!Directory.Exists(serverProgramDataPath))
					Directory.CreateDirectory(serverProgramDataPath);

				var instanceProgramDataPath = Path.Combine(serverProgramDataPath, ServerUniqueKey);
				if(!Directory.Exists(instanceProgramDataPath))
					Directory.CreateDirectory(instanceProgramDataPath);

				return instanceProgramDataPath;
			}
		}
    }
}
