namespace Dravodor.JalmeZo.ApplicationServer.ServerSettings
{
	  using Ch.Elca.Iiop.Idl;
	  using FD;

	  
	  /// <summary> HelperInterface: IServerSettings </summary>
	  public interface IServerSettings {  
	    /// <summary> Proxied method: InstanceFolderPath { get; } </summary>
	    string InstanceFolderPath { get; }
	    /// <summary> Proxied method: ApplicationServerFolderPath { get; } </summary>
	    string ApplicationServerFolderPath { get; }
	    /// <summary> Proxied method: ServerUniqueKey { get; } </summary>
	    string ServerUniqueKey { get; }
	    /// <summary> Proxied method: InstanceFolderPathInAllUsers { get; } </summary>
	    string InstanceFolderPathInAllUsers { get; }
	    /// <summary> Proxied method: FileStreamSettings { get; } </summary>
	    Dravodor.JalmeZo.ApplicationServer.ServerSettings.IFileStreamSettings FileStreamSettings { get; }
	  }

	  /// <summary> HelperInterface: IFileStreamSettings </summary>
	  public interface IFileStreamSettings {  
	    /// <summary> Proxied method: FileStreamAllowed { get; } </summary>
	    bool FileStreamAllowed { get; }
	    /// <summary> Proxied method: FileStreamEnabled { get; } </summary>
	    bool FileStreamEnabled { get; }
	    /// <summary> Proxied method: RequestTablesConvertation </summary>
	    void RequestTablesConvertation();
	  }
	  
}
