using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion
{
	/// <summary>
	/// HTML from one encoding to another; a charset that a meta tag declares is changed to the
	/// output encoding.
	/// </summary>
	public class HtmlToHtml : TextConverter
	{
		private Encoding _OutputEncoding;

		public Encoding InputEncoding { get; set; }

		/// <summary>
		/// Unset, the output keeps the input's encoding.
		/// </summary>
		public Encoding OutputEncoding
		{
			get { return _OutputEncoding ?? InputEncoding; }
			set { _OutputEncoding = value; }
		}

		public override void Convert(Stream input, Stream output)
		{
			string html = new StreamReader(input, InputEncoding).ReadToEnd();
			html = Regex.Replace(html, @"(<meta[^>]*charset=[""']?)[\w-]+", "${1}" + OutputEncoding.WebName, RegexOptions.IgnoreCase);
			byte[] bytes = OutputEncoding.GetBytes(html);
			output.Write(bytes, 0, bytes.Length);
		}
	}
}
