using System.Collections.ObjectModel;
using System.Text;

namespace Dravodor.InternetMail.Mail
{
	/// <summary>
	/// Defines a collection of message id's.
	/// </summary>
	[System.Serializable]
	public class MailReferenceCollection : Collection<string>
	{
		/// <summary>
		/// Encodes the collection to a string to include as a mail header.
		/// </summary>
		internal string Encode()
		{
			string retval = string.Empty;
			
			foreach (string item in this)
			{
				// An empty item at the start leaves the result empty, so the next item is treated
				// as the first again.
				if (string.IsNullOrEmpty(retval) == true)
					retval = item;
				else
					retval = retval + "\r\n\t " + item;
			}

			return retval;
		}

		/// <summary>
		/// Returns all references delimited by a comma.
		/// </summary>
		public override string ToString()
		{
			// With no items the result is an empty string, and no comma comes before the first
			// item.
			bool first = true;
			StringBuilder result = new StringBuilder();

			foreach (string address in this)
			{
				if (first == false)
					result.Append(", ");

				result.Append(address.ToString());
				first = false;
			}

			return result.ToString();
		}
	}
}
