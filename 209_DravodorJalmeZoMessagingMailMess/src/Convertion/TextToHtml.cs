using System;
using System.IO;
using System.Text;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion
{
	/// <summary>
	/// Plain text to an HTML document: the text is escaped, runs of spaces are kept with
	/// non-breaking spaces and each line break becomes &lt;br&gt;.
	/// </summary>
	public class TextToHtml : TextConverter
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
			string text = new StreamReader(input, InputEncoding).ReadToEnd();
			string body = text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("  ", " &nbsp;").Replace("\r\n", "\n").Replace("\n", "<br>\r\n");
			byte[] html = OutputEncoding.GetBytes("<html><body>" + body + "</body></html>");
			output.Write(html, 0, html.Length);
		}
	}
}
