/*
 * A serializable holder for a network interface, machine name and port.
 */
using System;


namespace Dravodor.JalmeZo.ApplicationServer.Remoting
{
	[Serializable]
	public class ChannalInformation
	{
		public string NetworkInterface { get; set; }
		public string MachineName { get; set; }
		public int Port { get; set; }

	}
}
