/*
 * Adds an extension that puts a name/value pair at the front of a NameValueCollection, rebuilding
 * the whole collection when the name is not already first.
 */
using System;
using System.Collections.Specialized;


namespace Dravodor.InternetMail.DKIM
{
	public static class NameValueCollectionExtensions
	{
		/// <summary>
		/// Prepends the specified value.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="name">The name.</param>
		/// <param name="value">The value.</param>
		/// <exception cref="System.ArgumentNullException">source</exception>
		public static void Prepend(this NameValueCollection source, string name, string value)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			if (source.Count > 0)
			{
				// If the first key already matches, ignoring case, its values are replaced in
				// place and the order stays the same.
				if ((source.AllKeys[0] != null) && source.AllKeys[0].Equals(name, StringComparison.InvariantCultureIgnoreCase))
				{
					source.Set(name, value);
				}
				else
				{
					NameValueCollection nameValueCollection = new NameValueCollection();
					// AllKeys is a snapshot, so removing keys inside the loop does not disturb it;
					// an entry with the same name elsewhere is dropped, and a multi-valued key is
					// copied back as one comma-joined value.
					foreach (string text1 in source.AllKeys)
					{
						if (!text1.Equals(name, StringComparison.InvariantCultureIgnoreCase))
						{
							nameValueCollection.Add(text1, source[text1]);
						}
						source.Remove(text1);
					}
					// The new pair goes in first, then the other entries in their old order.
					source.Add(name, value);
					foreach (string text2 in nameValueCollection.AllKeys)
					{
						source.Add(text2, nameValueCollection[text2]);
					}
				}
			}
			else
			{
				source.Add(name, value);
			}
		}
	}
}
