using System;
using System.IO;
using System.Text;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion
{
	/// <summary>
	/// HTML to plain text through the application server's text format conversion service
	/// (Dravodor.JalmeZo.ApplicationServer.Messaging.TextFormatConversion). That assembly builds on
	/// Dravodor.JalmeZo.ApplicationServer.Shared, which builds on this one, so the service is found
	/// at run time and its converter is driven through its ITextFormatConverter interface.
	/// </summary>
	public class HtmlToText : TextConverter
	{
		private const string _ConversionServiceTypeName =
			"Dravodor.JalmeZo.ApplicationServer.Messaging.TextFormatConversion.TextFormatConversionService, Dravodor.JalmeZo.ApplicationServer.Messaging.TextFormatConversion";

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
			object service = Activator.CreateInstance(Type.GetType(_ConversionServiceTypeName, true));
			object converter = service.GetType().GetMethod("CreateTextFormatConverter").Invoke(service, new object[] { "HTML", "Plain" });
			using ((IDisposable)converter)
			{
				Type converterInterface = converter.GetType().GetInterface("ITextFormatConverter");
				converterInterface.GetProperty("SourceEncoding").SetValue(converter, InputEncoding);
				converterInterface.GetProperty("DestinationEncoding").SetValue(converter, OutputEncoding);
				converterInterface.GetMethod("Convert").Invoke(converter, new object[] { input, output });
			}
		}
	}
}
