namespace Dravodor.JalmeZo.ApplicationServer.Remoting
{
	  using System;
	  using Ch.Elca.Iiop.Idl;

	  
	  /// <summary> HelperInterface: IRemotingManager </summary>
	  public interface IRemotingManager {  
	    /// <summary> Proxied method: GetDefaultChannalInformation </summary>
	    ChannalInformation GetDefaultChannalInformation();
	    /// <summary> Proxied method: SetDefaultChannalInformation </summary>
	    ChannalChangeResult SetDefaultChannalInformation(ChannalInformation channalInformation);
	    /// <summary> Proxied method: RemoveDefaultChannalInformation </summary>
	    void RemoveDefaultChannalInformation();
	    /// <summary> Proxied method: NetworkInterfaces </summary>
	    string[] NetworkInterfaces { get; }
	    /// <summary> Proxied method: DomainName </summary>
	    string DomainName { get; }
	  }



	  [System.FlagsAttribute()]  
	  public enum ChannalChangeResult {
	    /// <summary>
	    /// Flags, so several failures can come back at once. For example 6 =
	    /// InvalidMachineName|InvalidPort. Test bits with HasFlag or &amp;, not ==. Only Done (0)
	    /// means no bit is set.
	    /// </summary>
	    Done = 0,
	    InvalidNetworkInterface = 1,
	    InvalidMachineName = 2,
	    InvalidPort = 4
	  }
	  
}

namespace Dravodor.JalmeZo.ApplicationServer.Remoting.ChannelsConfigurationReaders
{
	  using System;
	  using Ch.Elca.Iiop.Idl;

	  /// <summary> HelperInterface: IConfigurationReader </summary>
	  public interface IConfigurationReader {  
	    /// <summary> Proxied method: GetChannelsInfo </summary>
	    ChannelInfo[] GetChannelsInfo();
	  }
	  
}
