/*
 * Wraps a message object holder and writes its subject, HTML body and To recipients through
 * write-only properties. Setting Body first sets the internet code page property to UTF-8 when the
 * holder has one, then overwrites the HTML stream with a fixed HTML page that declares UTF-8 and
 * wraps the given text. The To setter hands each address to the recipient helper as a To
 * recipient.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using System.Text;

namespace BrimeTro.Plugin
{
	/// <summary>
	/// Хелпер для работы с письмом
	/// </summary>
	class MailHelper
	{
		private IObjectHolder _EmailMessage;
		/// <summary>
		/// The holder is required; every setter writes straight into it.
		/// </summary>
		public MailHelper(IObjectHolder emailMessage)
		{
			if (emailMessage == null)
				throw new ArgumentNullException("emailMessage");
			_EmailMessage = emailMessage;
		}

		public string Body
		{
			set
			{
				// устанавливаю кодировку UTF8
				IObjectPropertyHolder prprt = _EmailMessage[Message.PR_INTERNET_CPID];
				// The code page is set only if the holder returns a property for it; a missing
				// property is skipped without error.
				if (prprt != null)
				{
					prprt.IntValue = UTF8Encoding.UTF8.CodePage;
				}

				// Format template: {0} receives the charset and {1} the body text, and the doubled
				// braces in the style block are literal braces for String.Format. The body is
				// inserted unescaped, so any markup in it becomes part of the page.
				string str =
					"<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\"><HTML><HEAD><META content=\"text/html; charset={0}\" http-equiv=Content-Type/><META name=GENERATOR content=\"MSHTML 8.00.7600.16490\"/><STYLE TYPE=\"text/css\">.body {{font: 12px Calibri}} .EmailQuote {{ margin-left: 1pt; padding-left: 4pt; border-left: #800000 2px solid; }} p {{margin: 0px;}} </STYLE></HEAD><BODY><DIV class=PlainText><FONT size=3>{1}</FONT></DIV></BODY></HTML>";

				using (var stream = new StreamExWrapper(_EmailMessage[Message.PR_HTML].OpenStream(BinaryStreamAccessMode.ReadAndWrite, true)))
				{
					string mesBody = value;
					// Truncating to zero before writing replaces any previous HTML instead of
					// leaving trailing bytes of a longer old body.
					stream.SetLength(0);
					string charSet = "UTF-8";
					str = String.Format(str, charSet, mesBody);

					// Encoded as UTF-8 to agree with the charset declared in the page and with the
					// code page set above.
					byte[] txtBody = Encoding.UTF8.GetBytes(str);

					stream.Write(txtBody, 0, txtBody.Length);
				}
			}
		}

		public AddressDescription2[] To
		{
			set
			{
				if (value == null) throw new ArgumentNullException();
				// A null array throws; each address is passed in array order to the recipient
				// helper with the To recipient type.
				Array.ForEach(value, delegate(AddressDescription2 ad)
				                     {
				                     	Dravodor.JalmeZo.Messaging.Plugin.Recipient.RecipientHelper.CreateRecipient(_EmailMessage,
				                     	                                                           Dravodor.JalmeZo.Messaging.MailMessageAdapting.
				                     	                                                           	RecipientType.To, ad);
				                     });
			}
		}

		public string Subject
		{
			set
			{
				IObjectPropertyHolder props = _EmailMessage[Message.PR_SUBJECT];
				props.StringValue = value;
			}
		}		
	}
}
