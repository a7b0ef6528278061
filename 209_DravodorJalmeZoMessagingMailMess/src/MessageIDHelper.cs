using System;
using System.Net;
using System.Text;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting
{
	/// <summary>
	/// A message's report tag (PR_REPORT_TAG) holds its Internet message id as ASCII bytes; a tag
	/// made by a MAPI client holds other bytes, whose Base64 form then stands as the message id.
	/// </summary>
	public static class MessageIDHelper
	{
		/// <summary>
		/// The report tag of a new message: its Internet message id, the given id at this host.
		/// </summary>
		public static byte[] CreateMessageIDByte(string id)
		{
			return Encoding.ASCII.GetBytes("<" + id + "@" + Dns.GetHostName() + ">");
		}

		public static string DecodeMessageIDFromBytes(byte[] reportTag)
		{
			foreach (byte b in reportTag)
			{
				if (b < 0x20 || b > 0x7E)
				{
					return Convert.ToBase64String(reportTag);
				}
			}
			return Encoding.ASCII.GetString(reportTag);
		}

		public static bool ByteArrayCompare(byte[] first, byte[] second)
		{
			if (first == null || second == null)
			{
				return first == second;
			}
			if (first.Length != second.Length)
			{
				return false;
			}
			for (int i = 0; i < first.Length; i++)
			{
				if (first[i] != second[i])
				{
					return false;
				}
			}
			return true;
		}
	}
}
