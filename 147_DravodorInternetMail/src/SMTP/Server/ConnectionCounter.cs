using System;
using System.Collections.Generic;
using System.Net;

namespace Dravodor.InternetMail.SMTP.Server
{
	#region Class ConnectionCounter

	/// <summary>
	/// Counts open connections per client address, keyed by address text so that different ports of
	/// one host share a single count.
	/// </summary>
	internal class ConnectionCounter
	{
		#region Public Methods

		/// <summary>
		/// Adds the connection.
		/// </summary>
		/// <param name="endPoint">The end point.</param>
		public void AddConnection(EndPoint endPoint)
		{
			string address = ClientAddress(endPoint);
			int count;
			lock (_ConnectionCountDictionary)
			{
				_ConnectionCountDictionary.TryGetValue(address, out count);
				count++;
				_ConnectionCountDictionary[address] = count;
			}
		}

		/// <summary>
		/// Removes the connection.
		/// </summary>
		/// <param name="endPoint">The end point.</param>
		public void RemoveConnection(EndPoint endPoint)
		{
			string address = ClientAddress(endPoint);
			int count;
			lock (_ConnectionCountDictionary)
			{
				if (_ConnectionCountDictionary.TryGetValue(address, out count))
				{
					count--;
					// A count that would drop to zero is removed, so the dictionary holds only
					// addresses with open connections. Removing an address that was never added
					// does nothing.
					if (count <= 0)
						_ConnectionCountDictionary.Remove(address);
					else
						_ConnectionCountDictionary[address] = count;
				}
			}
		}

		/// <summary>
		/// Determines whether [is connection counted] [the specified end point].
		/// </summary>
		/// <param name="endPoint">The end point.</param>
		/// <returns>
		/// 	<c>true</c> if [is connection counted] [the specified end point]; otherwise, <c>false</c>.
		/// </returns>
		public bool IsConnectionCounted(EndPoint endPoint)
		{
			// Only the IPv4 loopback text is excluded here; other local addresses such as ::1 are
			// still counted.
			if (String.Compare("127.0.0.1", ClientAddress(endPoint), StringComparison.OrdinalIgnoreCase) == 0)
				return false;
			return true;
		}

		/// <summary>
		/// Gets the connection count.
		/// </summary>
		/// <param name="endPoint">The end point.</param>
		/// <returns>Connection Count</returns>
		public int GetConnectionCount(EndPoint endPoint)
		{
			string address = ClientAddress(endPoint);
			int count;
			lock (_ConnectionCountDictionary)
			{
				_ConnectionCountDictionary.TryGetValue(address, out count);
				return count;
			}
		}

		/// <summary>
		/// Gets the client address.
		/// </summary>
		/// <param name="endPoint">The end point.</param>
		/// <returns></returns>
		public static string ClientAddress(EndPoint endPoint)
		{
			//c.f. http://tools.ietf.org/html/rfc3513, addressing of IPv6-Adresses
			IPEndPoint ipEndPoint = endPoint as IPEndPoint;
			if (ipEndPoint != null)
				return ipEndPoint.Address.ToString();
			// For an endpoint that is not an IPEndPoint, the part before the first colon is kept,
			// so "host:25" gives "host".
			return endPoint.ToString().Split(':')[0];
		}
		#endregion
		#region Private Fields

		private readonly Dictionary<string, int> _ConnectionCountDictionary = new Dictionary<string, int>();

		#endregion

		internal void Clear()
		{
			lock(_ConnectionCountDictionary)
			{
				_ConnectionCountDictionary.Clear();
			}
		}
	}
	#endregion
}
