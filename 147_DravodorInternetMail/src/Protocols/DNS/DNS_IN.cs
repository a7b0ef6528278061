namespace Dravodor.InternetMail.Protocols.DNS
{
	#region enum DnsReplyCode
	/// <summary>
	/// Specifies DNS reply codes.
	/// </summary>
	public enum DnsReplyCode
	{
		/// <summary>
		/// Connected ok and we got response.
		/// </summary>
		Ok = 0,

		/// <summary>
		/// There is no entries.
		/// </summary>
		NoEntries = 1,

		/// <summary>
		/// Error occured while querying DNS server.
		/// </summary>
		TempError = 2
	}
	#endregion

	#region enum RCODE

	/// <summary>
	/// The values match the RCODE field of a DNS response header, so a raw field value can be cast
	/// directly.
	/// </summary>
	internal enum RCODE
	{
		NO_ERROR = 0,
		FORMAT_ERRROR = 1,
		SERVER_FAILURE = 2,
		NAME_ERROR = 3,
		NOT_IMPLEMENTED = 4,
		REFUSED = 5
	}

	#endregion

	#region enum OPCODE

	/// <summary>
	/// The values match the OPCODE field of the DNS header.
	/// </summary>
	internal enum OPCODE
	{
		QUERY = 0,
		IQUERY = 1,
		STATUS = 2
	}
	#endregion

}
