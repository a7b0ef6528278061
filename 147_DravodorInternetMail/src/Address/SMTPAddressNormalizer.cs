/*
 * Turns free text into text usable in an address. Normalize passes non-empty input to
 * TransliterateFromRussianToEnglish, which swaps spaces for underscores, encodes the text as
 * KOI8-R, strips each byte's high bit and drops every character found in the shared
 * invalid-character set. TransliterateFromEnglishToRussian goes the other way: it sets high bits,
 * decodes as KOI8-R, filters the same set and turns underscores back into spaces. Both directions
 * read one set, which is built lazily once under a lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Dravodor.TemplateLibrary;


namespace Dravodor.InternetMail.Address
{
	public class SMTPAddressNormalizer
	{

		/// <summary>
		/// Keys are the rejected characters and the values are always null and unused; the set is
		/// built on first access and then shared by every call.
		/// </summary>
		private static Dictionary<char, object> _InvalidCharacterSet;
		private static readonly object _InvalidCharacterSetLock = new object();
		private static Dictionary<char, object> InvalidCharacterSet
		{
			get
			{
				// The lock makes concurrent first callers build the set only once, and none of
				// them sees it partly filled because the return is inside the lock.
				lock (SMTPAddressNormalizer._InvalidCharacterSetLock)
				{
				if (SMTPAddressNormalizer._InvalidCharacterSet == null)
				{
					// Starts from the platform's invalid file-name characters and then adds
					// separators and punctuation; underscore and hyphen are not added, so they
					// survive filtering.
					SMTPAddressNormalizer._InvalidCharacterSet = Sets.CreateDictionary<char>(Path.GetInvalidFileNameChars());
					SMTPAddressNormalizer._InvalidCharacterSet[' '] = null;
					SMTPAddressNormalizer._InvalidCharacterSet[','] = null;
					SMTPAddressNormalizer._InvalidCharacterSet[';'] = null;
					SMTPAddressNormalizer._InvalidCharacterSet['='] = null;
					SMTPAddressNormalizer._InvalidCharacterSet['@'] = null;
					SMTPAddressNormalizer._InvalidCharacterSet['%'] = null;
					SMTPAddressNormalizer._InvalidCharacterSet['#'] = null;
					SMTPAddressNormalizer._InvalidCharacterSet['$'] = null;
					SMTPAddressNormalizer._InvalidCharacterSet['^'] = null;
					SMTPAddressNormalizer._InvalidCharacterSet['*'] = null;
					SMTPAddressNormalizer._InvalidCharacterSet['('] = null;
					SMTPAddressNormalizer._InvalidCharacterSet[')'] = null;
					SMTPAddressNormalizer._InvalidCharacterSet['['] = null;
					SMTPAddressNormalizer._InvalidCharacterSet[']'] = null;
					SMTPAddressNormalizer._InvalidCharacterSet['/'] = null;
					SMTPAddressNormalizer._InvalidCharacterSet['|'] = null;
					SMTPAddressNormalizer._InvalidCharacterSet['\\'] = null;
					SMTPAddressNormalizer._InvalidCharacterSet['&'] = null;
					SMTPAddressNormalizer._InvalidCharacterSet['!'] = null;
					SMTPAddressNormalizer._InvalidCharacterSet['~'] = null;
					SMTPAddressNormalizer._InvalidCharacterSet['+'] = null;
				}
				return SMTPAddressNormalizer._InvalidCharacterSet;
				}
			}
		}

		/// <summary>
		/// Makes the specified text usable as (part of) an address: transliterated, without invalid characters.
		/// </summary>
		public static string Normalize(string address)
		{
			// Null or empty input is returned unchanged.
			return string.IsNullOrEmpty(address) ? address : TransliterateFromRussianToEnglish(address);
		}

		/// <summary>
		/// Transliterates the specified address from russian to english.
		/// </summary>
		/// <param name="address">The address.</param>
		public static string TransliterateFromRussianToEnglish(string address)
		{
			// Spaces become underscores first because the filter below drops spaces; for example
			// "a b@c" becomes "a_b@c", no byte exceeds 127, so the text is kept and filtered to
			// "a_bc".
			address = SMTPAddressNormalizer._ReplaceWhiteSpace(address);
			bool flag = false;
			byte[] b_koi8r = Encoding.GetEncoding("koi8-r").GetBytes(address);
			for (int i = 0; i < b_koi8r.Length; i++)
			{
				if (b_koi8r[i] > 127)
				{
					flag = true;
				}
				// Clearing the high bit maps each KOI8-R Cyrillic letter to a Latin letter of the
				// opposite case, which is why the result is lowercased below.
				b_koi8r[i] &= 127;
			}
			string text1 = address;
			// Pure ASCII input keeps its original case; only transliterated text is lowercased.
			if (flag)
			{
				text1 = Encoding.Default.GetString(b_koi8r).ToLower();
			}
			StringBuilder stringBuilder = new StringBuilder();
			foreach (char character in text1)
			{
				if (!SMTPAddressNormalizer.InvalidCharacterSet.ContainsKey(character))
				{
					stringBuilder.Append(character);
				}
			}
			return stringBuilder.ToString();
		}
		public static string TransliterateFromEnglishToRussian(string address)
		{
			bool flag = false;
			byte[] b_def = Encoding.Default.GetBytes(address);
			for (int i = 0; i < b_def.Length; i++)
			{
				if (b_def[i] < 128)
				{
					flag = true;
				}
				// Five byte values keep their high bit clear, and every other byte is moved into
				// the KOI8-R upper half.
				if ((((b_def[i] != 95) && (b_def[i] != 45)) && ((b_def[i] != 64) && (b_def[i] != 0x64))) && (b_def[i] != 70))
				{
					b_def[i] |= 128;
				}
			}
			string text1 = address;
			if (flag)
			{
				text1 = Encoding.GetEncoding("koi8-r").GetString(b_def).ToLower();
			}
			StringBuilder stringBuilder = new StringBuilder();
			foreach (char character in text1)
			{
				if (!SMTPAddressNormalizer.InvalidCharacterSet.ContainsKey(character))
				{
					stringBuilder.Append(character);
				}
			}
			// Underscores left by the forward direction are turned back into spaces.
			return SMTPAddressNormalizer._Replace_Char(stringBuilder.ToString());
		}
		/// <summary>
		/// Returns null, empty or space-free input unchanged.
		/// </summary>
		private static string _ReplaceWhiteSpace(string address)
		{
			if (string.IsNullOrEmpty(address) || !address.Contains<char>(' '))
			{
				return address;
			}
			return address.Replace(' ', '_');
		}
		private static string _Replace_Char(string address)
		{
			if (string.IsNullOrEmpty(address) || !address.Contains<char>('_'))
			{
				return address;
			}
			return address.Replace('_', ' ');
		}

	}
}
