/*
 * Wraps a message object held in MessageHolder on top of NewMailMessageHelper. MessageHolder must
 * be assigned before Body, To or OpenBodyStream are used, because each of them reads properties
 * from it. Body sets the message code page to UTF-8 and replaces the HTML body with a page that
 * wraps the given text. To adds one To recipient for each address given.
 */
using System;
using System.IO;
using System.Text;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.Messaging.Plugin.Recipient;
using Dravodor.JalmeZo.Messaging.Plugin;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.EDMS.Plugins.Mailing
{
	/// <summary>
	/// Класс расширяет возможности NewMailMessageHelper, но только
	/// для получателей, которые находятся в системе.
	/// </summary>
	internal class EDMSMailHelper : NewMailMessageHelper
	{
		/// <summary>
		/// Исходный документ.
		/// </summary>
		private IObjectHolder _SourceDocument;

		/// <summary>
		/// Holds the message object whose properties the members below read and write; it is null
		/// until a caller assigns it.
		/// </summary>
		private IObjectHolder _MessageHolder;

		private string _Body;

		/// <summary>
		/// Создать экземпляр класса EDMSMailHelper.
		/// </summary>
		/// <param name="sourceDocument">Исходный документ КСД.</param>
		public EDMSMailHelper(IObjectHolder sourceDocument)
		{
			_SourceDocument = sourceDocument;
		}

		public virtual IObjectHolder MessageHolder
		{
			get
			{
				return _MessageHolder;
			}
			set
			{
				_MessageHolder = value;
			}
		}

		public string Body
		{
			set
			{
				// A null, empty or whitespace-only value returns at once, so neither the message
				// nor the previous _Body changes.
				if (value == null || string.IsNullOrEmpty(value.Trim()))
				{
					return;
				}
				_Body = value;

				// Sets the code page to UTF-8 (65001) so that it matches the bytes written into
				// the HTML stream below.
				var cpidPropertyHolder = MessageHolder[Message.PR_INTERNET_CPID];
				if (cpidPropertyHolder != null)
				{
					cpidPropertyHolder.IntValue = Encoding.UTF8.CodePage;
				}

				var htmlPropertyHolder = MessageHolder[Message.PR_HTML];
				if (htmlPropertyHolder != null)
				{
					using (StreamExWrapper bodyStream = new StreamExWrapper(htmlPropertyHolder.OpenStream(BinaryStreamAccessMode.ReadAndWrite, true)))
					{
						String syn = _Body;
						// Truncates the stream first; otherwise an older, longer body would leave
						// trailing bytes after the new content.
						bodyStream.SetLength(0);

						String coded = "UTF-8";
						// Braces are doubled because the style block passes through String.Format;
						// {0} is the charset and {1} is the text, which is inserted as-is, so any
						// markup in it stays HTML.
						String goiPageFull = String.Format(@"<!DOCTYPE HTML PUBLIC ""-//W3C//DTD HTML 4.0 Transitional//EN""><HTML><HEAD><META content=""text/html; charset={0}"" http-equiv=Content-Type/><META name=GENERATOR content=""MSHTML 8.00.7600.16490""/><STYLE TYPE=""text/css"">.body {{font: 12px Calibri}} .EmailQuote {{ margin-left: 1pt; padding-left: 4pt; border-left: #800000 2px solid; }} p {{margin: 0px;}} </STYLE></HEAD><BODY><DIV class=PlainText><FONT size=3>{1}</FONT></DIV></BODY></HTML>", coded, syn);

						Byte[] data = Encoding.UTF8.GetBytes(goiPageFull);
						bodyStream.Write(data, 0, data.Length);
					}
				}
			}
		}

		public Stream OpenBodyStream(BinaryStreamAccessMode streamAccess)
		{
			// Opens the plain-text body property, passing false where Body passes true for the
			// HTML stream.
			return MessageHolder[Message.PR_BODY].OpenStream(streamAccess, false);
		}

		/// <summary>
		/// Получатели сообщения.
		/// </summary>
		public AddressDescription2[] To
		{
			set
			{
				// A null array is ignored; otherwise each address creates a recipient on every
				// assignment, and nothing here clears earlier ones.
				if (value == null)
				{
					return;
				}

				Array.ForEach(
					value,
					(ad) => RecipientHelper.CreateRecipient(MessageHolder,
					RecipientType.To, ad)
				);
			}
		}

		/// <summary>
		/// Устанавливает должна ли адресная книга быть вызвана после загрузки
		/// сообщения.
		/// </summary>
		public bool ShowAddressBookAfterLoad { get; set; }
	}
}
