/*
 * Splits mail address text into display name, user name and domain. ParseAddress scans one address
 * character by character. It sends text outside angle brackets to the display name and text inside
 * them to the user or domain. ParseMultipleAddresses cuts a list at commas or semicolons outside
 * double quotes and hands each piece to ParseAddress. The two helpers above it build a string or a
 * MailAddress from the parsed parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dravodor.InternetMail.Mail
{
	/// <summary>Parses RFC compliant mail address.</summary>
	public static class MailAddressParser
	{
		/// <summary>
		/// Parses mail address to format "user@domain.com".
		/// </summary>
		/// <param name="address">Address to parse.</param>
		/// <param name="tryToDecode">Value indicating whether to also decode encoded display name using Encoded-Words (see http://www.ietf.org/rfc/rfc2047.txt).</param>
		/// <returns>Mail address in RFC "user@domain.com" format.</returns>
		public static string ParseMailAddressToString(string address, bool tryToDecode)
		{
			MailAddressInternal addr = ParseAddress(address, tryToDecode);

			// The display name is dropped; when neither user nor domain is found, the result is
			// just "@".
			return string.Format("{0}@{1}", addr.UserName, addr.Domain);
		}

		internal static MailAddress MailAddressFromString(string data, bool tryToDecode)
		{
			MailAddressInternal address = ParseAddress(data, tryToDecode);

			// When neither part is found, only the display name reaches MailAddress.
			if (string.IsNullOrEmpty(address.UserName) && string.IsNullOrEmpty(address.Domain))
			{
				return new MailAddress(address.DisplayName);
			}
			else
			{
				return new MailAddress(address.DisplayName, address.UserName, address.Domain);
			}
		}


		internal static MailAddressInternal ParseAddress(string data, bool tryToDecode)
		{
			StringBuilder displayName = new StringBuilder();
			StringBuilder realName = new StringBuilder();
			StringBuilder domain = new StringBuilder();

			bool inBracket = false;
			bool inBracketsBetweenOuter = false;
			bool inQuote = false;
			bool inDomain = false;

			char[] chs = data.Trim().ToCharArray();

			for (int i = 0; i < chs.Length; i++)
			{
				// Spaces are skipped until the first double quote. After that, inQuote stays true,
				// so every later space is kept.
				if (inQuote || inBracketsBetweenOuter || chs[i] != ' ')
				{
					// Each quote flips the in-quotes state. The quote characters themselves land
					// in the display name, and '<' or '>' inside quotes is plain text.
					if (chs[i] == '\"')
					{
						inQuote = true;
						inBracketsBetweenOuter = !inBracketsBetweenOuter;
					}

					if (inBracketsBetweenOuter)
					{
						displayName.Append(chs[i]);
					}
					else
					{
						if (chs[i] == '<')
						{
							if (inQuote)
							{
								if (!inBracketsBetweenOuter)
								{
									inBracket = true;
								}
							}
							else
							{
								inBracket = true;
							}
						}
						else
						{
							if (inBracket)
							{
								if (chs[i] == '>')
								{
									inBracket = false;
								}
								else if (chs[i] == '@')
								{
									// inDomain is never reset, so any further '@' is dropped and
									// all later bracket characters go to the domain.
									inDomain = true;
								}
								else
								{
									if (inDomain)
									{
										domain.Append(chs[i]);
									}
									else
									{
										realName.Append(chs[i]);
									}
								}
							}
							else
							{
								displayName.Append(chs[i]);
							}
						}
					}
				}
			}

			if (!inQuote && realName.Length == 0)
			{
				string[] addr_parts = displayName.ToString().Split('@');
				if (addr_parts.Length == 2)
				{
					displayName.Length = 0;
					realName.Append(addr_parts[0]);
					domain.Append(addr_parts[1]);
				}
			}

			if (tryToDecode)
			{
				return new MailAddressInternal(Mime.MimeBasePart.DecodeHeaderValue(displayName.ToString()), realName.ToString(), domain.ToString());
			}
			else
			{
				return new MailAddressInternal(displayName.ToString(), realName.ToString(), domain.ToString());
			}
		}

		internal static IList<MailAddressInternal> ParseMultipleAddresses(string data, bool tryToDecode)
		{
			var addresses = new List<MailAddressInternal>();
			var chars = data.ToCharArray();
			bool insideComment = false;
			var address = new StringBuilder();
			for (int i = 0; i < chars.Length; i++)
			{
				// Quote characters stay in the piece passed to ParseAddress, which relies on them
				// to keep spaces in the display name.
				if (chars[i] == '\"')
				{
					insideComment = !insideComment;
				}

				if (insideComment)
				{
					address.Append(chars[i]);
				}
				else
				{
					// A delimiter met while the buffer is empty, as with a leading comma, is kept
					// as text of the next address.
					if ((chars[i] == ',' || chars[i] == ';') && address.Length != 0)
					{
						addresses.Add(ParseAddress(address.ToString(), tryToDecode));
						address.Length = 0;
					}
					else
					{
						address.Append(chars[i]);
					}
				}
			}

			// The last address has no trailing delimiter, so it is flushed here.
			if (address.Length != 0)
			{
				addresses.Add(ParseAddress(address.ToString(), tryToDecode));
			}

			return addresses;
		}
	}
}
