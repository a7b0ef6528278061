/*
 * Turns an FPK package into a MailMessage. Convert stores the source and a new destination in
 * instance fields, then fills in addresses, subject, date, headers, priority, then body or report
 * data, and last the attachments. It clears both fields in a finally block. Attachments must come
 * after the body, because inline images become linked resources of the first alternate view the
 * body step created. Address strings go through CreateMailAddress, which reads the address type, a
 * /RT: recipient-type suffix and a PN: display name out of the raw string. Subscribers of
 * TransformAddress can rewrite report recipient addresses.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Specialized;
using System.Collections;
using System.Collections.Generic;
using Dravodor.GalviNor.Provider.Messaging;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.Mime;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using RecipientType = Dravodor.JalmeZo.Messaging.MailMessageAdapting.RecipientType;
using System.Linq;

namespace Dravodor.GalviNor.Provider.Converters {
	/// <summary>
	/// Per-call state lives in instance fields, so calls to Convert on one instance must not
	/// overlap. IsEncrypted and IsDigitallySigned keep the values of the last conversion after
	/// Convert returns.
	/// </summary>
	public class FPKToMailMessageConvertor {

		// thrown in because HTML got sent twice on empty message with image inline.
		// initializes Content-Id in empty message with image inline.
		public const string ContentIdNull = "000301cac031$4f266fd0$8b01000a@dravodor";

        /// <summary>
        /// Set only while Convert runs and reset to null afterwards, so the private helpers work
        /// only when called from inside Convert.
        /// </summary>
        private FPK _SourceFPK;
        /// <summary>
        /// Message being built by the current Convert call; handed to the caller and then dropped
        /// from this field.
        /// </summary>
        private MailMessage _DestinationMailMessage;

        public bool IsEncrypted { get; set; }
        public bool IsDigitallySigned { get; set; }
        public delegate MailAddress TransformAddressEventHandler(MailAddress fromAddr);
        /// <summary>
        /// A handler receives an FMAIL-typed address and may return a replacement, and returning
        /// null keeps the original. With several subscribers only the last handler's result is
        /// used.
        /// </summary>
        public event TransformAddressEventHandler TransformAddress;

        /// <summary>
        /// Repairs a string whose encoded word was serialized twice.
        /// </summary>
        private static String _FixQuotedString(String s) {
            if( String.IsNullOrEmpty(s) ) {
                return s;
            }

            var correctString = s;
            // The string is set as a ContentType name and read back. A read-back that differs from
            // the input counts as a decoded encoded word and is returned.
            var contentType = new ContentType() {
                Name = s
            };
            try {
                s = contentType.Name;
            }
            catch(System.ArgumentException) {
                // A name the parser rejects is returned unchanged.
                return s;
            }
            if( s != correctString ) {
                // string is ok
                return s;
            }
            // double serialization - while fetching subject from exchange double 
            // serialization occured that led to non-working encoding
            int i = s.IndexOf("?B?");
            // A marker at position 0 or a missing marker leaves nothing to repair, since a prefix
            // and delimiter are expected in front of it.
            if( i < 1 ) {
                return s;
            }
            // maybe delimiter ot the word string is delimited - then serialized word is in i..
            i = s.LastIndexOfAny(new char[] { ' ', '=' }, i - 1);
            // The search runs backwards from just before the marker for the nearest space or '='.
            // If none is found, or it is at position 0, there is no prefix to keep.
            if( i < 1 ) {
                return s;
            }
            // is end of prefix string okay ?
            var r = s.Substring(i);
            r = r.Trim();
            if( !r.StartsWith("=?", StringComparison.InvariantCulture) ) {
                r = "=?" + r;
            }
            if( !r.EndsWith("?=", StringComparison.InvariantCulture) ) {
                r = r + "?=";
            }
            correctString = r;
            contentType.Name = r;
            try {
                r = contentType.Name;
            }
            catch(ArgumentException) {
                return s;
            }
            // If the rebuilt word still does not decode, it is returned alone, still encoded and
            // without the prefix. Otherwise the text up to and including position i is kept in
            // front of the decoded word.
            if( r == correctString ) {
                return (r);
            }
            return (s.Substring(0, i + 1) + r);

        }


        private static ExtendedMailAddress CreateMailAddress(string fmailAddress, string addrType,string name) {
            string addressType = "FMAIL";
            if( !fmailAddress.Contains(":") && fmailAddress.Contains("@") ) {
                addressType = "SMTP";
            }
            if( !String.IsNullOrEmpty(addrType) ) {
                addressType = addrType;
            }
            RecipientType recipientType = RecipientType.To;
            // Only the last /RT: in any case counts, and the whole rest of the string is the type.
            // Anything other than exactly CC or BCC, trailing text included, falls back to To, and
            // the suffix is cut off the stored address.
            int index = fmailAddress.ToUpper().LastIndexOf("/RT:");
            if( index != -1 ) {
                string type = fmailAddress.Substring(index + "/RT:".Length, fmailAddress.Length - index - ("/RT:".Length));
                switch( type.ToUpper() ) {
                    case "CC":
                        recipientType = RecipientType.CC;
                        break;
                    case "BCC":
                        recipientType = RecipientType.Bcc;
                        break;
                    default:
                        recipientType = RecipientType.To;
                        break;
                }
                fmailAddress = fmailAddress.Substring(0, index);
            }
            // A name is derived only when none was given or it merely repeats the address
            // (ignoring case). The text after the first PN: becomes the name, while the address
            // keeps its PN: part. A PN: at position 0 is ignored.
            if( String.IsNullOrEmpty(name) || string.Compare(name, fmailAddress, true) == 0 ) {
                index = fmailAddress.ToUpper().IndexOf("PN:");
                if( index > 0 ) {
                    name = fmailAddress.Substring(index + "PN:".Length, fmailAddress.Length - (index + "PN:".Length));
                }
            }
            var addr = new ExtendedMailAddress(fmailAddress, addressType, name);
            addr.RecipientType = recipientType;

            return addr;
        }

        public ExtendedMailAddress ConvertFMAILAddressToMailAddress(string fmailAddress) {
            return CreateMailAddress(fmailAddress, null, null);
        }

        /// <summary>
        /// addrType and name override the derived values; a null or empty name lets a PN: part
        /// supply one.
        /// </summary>
        public ExtendedMailAddress ConvertFMAILAddressToMailAddress(string fmailAddress, string addrType, string name) {
            return CreateMailAddress(fmailAddress, addrType, name);
        }

        /// <summary>
        /// Appends converted copies to mailAddresses. ExtendedMailAddress items are re-parsed with
        /// their stored type and display name, so /RT: and PN: parts take effect again. Plain
        /// MailAddress items are copied by address and display name.
        /// </summary>
        private void _ConvertFMAILAddressesToMailAddresses(IEnumerable<MailAddress> fmailAddresses, 
            MailAddressCollection mailAddresses, bool isFieldTo) {
            var toHeaders = _SourceFPK.Headers.GetValues(".XTO");
            // When the To field holds exactly one address and the package has an .XTO header, that
            // header's first value becomes the display name and the general loop is skipped.
            if( isFieldTo && fmailAddresses.Count() == 1 && toHeaders != null) {
                //Korektura displejove zobrazena viz FTOOL-95
                MailAddress firstAddr = null;
                // The loop only fetches the single element of the enumerable.
                foreach(var item in fmailAddresses) {
                    firstAddr = item;
                }
                var extendedAddress = firstAddr as ExtendedMailAddress;
   
                if(extendedAddress!=null){
                    mailAddresses.Add(ConvertFMAILAddressToMailAddress(extendedAddress.Address,extendedAddress.AddressType,toHeaders[0]));
                }else{
                    mailAddresses.Add(new MailAddress(firstAddr.Address, toHeaders[0]));
                    }
                return;
            }
			foreach( var fmailAddress in fmailAddresses ) {
                ExtendedMailAddress extAddress = fmailAddress as ExtendedMailAddress; 
                if( extAddress != null ) {
                    ExtendedMailAddress extAddrNew = ConvertFMAILAddressToMailAddress( 
                        extAddress.Address, extAddress.AddressType, extAddress.DisplayName );
                    if( extAddrNew != null ) {
                        mailAddresses.Add( extAddrNew );
                    }
                }
                else {
                    MailAddress mailAddr = new MailAddress( fmailAddress.Address, fmailAddress.DisplayName );
                    mailAddresses.Add( mailAddr );
                }
			}//for
		}

		/// <summary>
		/// Copies every header with a non-empty key, one entry per value. Each value is first set
		/// as a ContentType name and replaced by what its name parameter reads back, and results
		/// that are null or empty are dropped. One ContentType instance is reused for all values.
		/// </summary>
		private static void _ConvertHeaders(
            NameValueCollection source
            , NameValueCollection destination) {
            ContentType contentType = new ContentType();
            int headersCount = source.Count;
            for( int i = 0; i < headersCount; i++ ) {
                string name = source.GetKey( i );
                if( !String.IsNullOrEmpty( name ) ) {
					string[] values = source.GetValues(i);
					if( values != null ) {
						for(int iz = 0; iz < values.Length; iz++) {
							var value = values[iz];
							contentType.Name = value;
							value = contentType.Parameters["name"];
							if( !String.IsNullOrEmpty(value) ) {
								destination.Add( name, value );
							}
						}
					}
                }
            }
        }

		/// <summary>
		/// CC is converted before To. Sender is set only when the package sender is non-empty. From
		/// falls back to Sender, which may then be null, unless a represented sender is given.
		/// </summary>
		private void _ConvertAddresses() {
            _ConvertFMAILAddressesToMailAddresses( _SourceFPK.CC, _DestinationMailMessage.CC, false );
			_ConvertFMAILAddressesToMailAddresses( _SourceFPK.To, _DestinationMailMessage.To, true );
            if( !String.IsNullOrEmpty(_SourceFPK.Sender) ) {
                _DestinationMailMessage.Sender = ConvertFMAILAddressToMailAddress( _SourceFPK.Sender, null,
                    _SourceFPK.SenderName );
            }
            if( String.IsNullOrEmpty( _SourceFPK.SenderRepresenting ) ) {
                _DestinationMailMessage.From = _DestinationMailMessage.Sender;
            }
            else {
                _DestinationMailMessage.From = ConvertFMAILAddressToMailAddress( _SourceFPK.SenderRepresenting, null,
                    _SourceFPK.SenderRepresentingName );
            }
		}

        /// <summary>
        /// Any exception while repairing leaves the raw package subject in place.
        /// </summary>
        private void _ConvertSubject() {
            try {
                _DestinationMailMessage.Subject = _FixQuotedString(_SourceFPK.Subject);
            }
            catch {
                _DestinationMailMessage.Subject = _SourceFPK.Subject;
            }
		}

        /// <summary>
        /// Files whose extension is exactly lower-case .eml become parsed embedded messages, never
        /// regular attachments, and SkipEmbeddedMessages drops them. SkipAttachments drops every
        /// other file.
        /// </summary>
        private void _ConvertAttachments( FPK.CopyFlags copyFlags ) {
            foreach( FPK.FPKAttachmentData attachData in _SourceFPK.AttachedFiles ) {
                bool isEmbeddedMessage = Path.GetExtension( attachData.FileName ) == ".eml";
                if( isEmbeddedMessage ) {
                    if( (copyFlags & FPK.CopyFlags.SkipEmbeddedMessages) == 0 ) {
                        using( FileStream fs = File.OpenRead( attachData.FullFileName ) ) {
                            // The file is parsed through MailReader into a new MailMessage that
                            // goes to Messages, not Attachments.
                            MailMessage messageAttachment = new MailMessage();
                            fs.Position = 0;
                            messageAttachment.Receive( new MailReader( fs ) );
                            _DestinationMailMessage.Messages.Add( messageAttachment );
                        }
                    }
                }
                    // FTOOL-331 Kopie prilohy na serveru nejsou schovane.
                    // - Uzivatel nema tuto prilohu nikde videt a tusi, ze u kopie je schovana, protoze se ta prilouha
                    // z doruceneho promenila na kopii. Proto se nepovazuje za uzivatelskou prilohu, kterou jsem 
                    // dostal.

                    // FTOOL-331 Musel jsem objasnit situaci s tim, ze se kopii stala prilohou
                    // - Proto se nebere v ohled to, zda byla prilolha schovana, protoze se stejne stene kopii
                    // a ta stejne zobrazuje, ze uzivatel ji dostal.

                else if( (copyFlags & FPK.CopyFlags.SkipAttachments) == 0 ){

                    // if body has the alternateview and attachments is inline image (has contentID) we will add this attachment as linked resource
                    // to key placed alternateview
                    if (!String.IsNullOrEmpty(attachData.ContentId) && string.Compare(ContentIdNull, attachData.ContentId) != 0 &&
                        _DestinationMailMessage.AlternateViews.Count > 0) {
                        // This applies only to a Content-Id that is non-empty and differs from
                        // ContentIdNull, when the body produced at least one alternate view; the
                        // resource always goes to the first view. With SkipBody, a plain-text Body
                        // or an RTF body turned into an attachment, no view exists and the image
                        // becomes an ordinary attachment.
                        _AddAttachToAlternateView( _DestinationMailMessage.AlternateViews[0], attachData );
                        continue;
                    }
                    
                    var attachment = new ExtendedAttachment( attachData.FullFileName );
                    attachment.Hidden = attachData.Hidden;
					var ext = Path.GetExtension(attachment.Name);
					// The match ignores case and surrounding spaces, so "x.Embedded_Obj" is marked
					// EMBEDDED.
					if( !String.IsNullOrEmpty( ext ) && ext.Trim().ToUpper() == ".EMBEDDED_OBJ" ) {
						attachment.AttachmentType = AttachMethod.EMBEDDED;
					}
                    // The Content-Id is kept on ordinary attachments too, including the
                    // ContentIdNull value.
                    if( !String.IsNullOrEmpty(attachData.ContentId) ) {
                        attachment.AttachContentId = attachData.ContentId;
                    }
                    if( attachData.RenderingPosition != null ) {
                        attachment.RenderingPosition = attachData.RenderingPosition;
                    }
                    // Without a media type the attachment keeps the content type it was
                    // constructed with. message/rfc822 parts are forced to seven-bit transfer
                    // encoding.
                    if (!String.IsNullOrEmpty(attachData.MediaType)) {
                        attachment.ContentType = new Dravodor.InternetMail.Mime.ContentType(attachData.MediaType);
                        attachment.ContentType.Name = attachData.FileName;
                        if (string.Compare(attachment.ContentType.Type, "message/rfc822", true)==0) {
                            attachment.TransferEncoding = Dravodor.InternetMail.Mime.TransferEncoding.SevenBit;
                        }
                    }
                    // Disposition is always attachment with the attachment name as file name, even
                    // for files carrying a Content-Id.
                    attachment.ContentDisposition.FileName = attachment.Name;
                    attachment.ContentDisposition.DispositionType = "attachment";
                    _DestinationMailMessage.Attachments.Add(attachment);
                }
            }
        }

        /// <summary>
        /// Builds a linked resource from the file, with the Content-Id that HTML can reference and
        /// a content type from MediaType named after the file.
        /// </summary>
        private static void _AddAttachToAlternateView( AlternateView alternateView, FPK.FPKAttachmentData attachData ) {
            LinkedResource inline = new LinkedResource( attachData.FullFileName );
            inline.ContentId = attachData.ContentId;
            inline.ContentType = new Dravodor.InternetMail.Mime.ContentType( attachData.MediaType );
            inline.ContentType.Name = attachData.FileName;
            alternateView.LinkedResources.Add( inline );
        }

        /// <summary>
        /// Html, and Rtf when rtfSupport is true, become alternate views, with the charset taken
        /// from BodyEncoding.WebName when there is one. With rtfSupport false an RTF body becomes
        /// an attachment named MessageBody.rtf. Unlisted body types throw NotSupportedException.
        /// </summary>
        private void _ConvertBody( bool rtfSupport ) {
			switch(_SourceFPK.BodyType) {
				case BodyTypes.Html:{
                    // HTML is copied into its own MemoryStream, and the view's stream is rewound
                    // so it is read from the start.
                    MemoryStream ms = new MemoryStream();
                    StreamCopy.Perform( _SourceFPK.BodyStream, ms, 0x8000 );
                    var view = new AlternateView(ms, new ContentType("text/html"));
                    view.ContentStream.Position = 0;
					if( _SourceFPK.BodyEncoding != null && !String.IsNullOrEmpty( _SourceFPK.BodyEncoding.WebName ) ) {
						view.ContentType.CharSet = _SourceFPK.BodyEncoding.WebName;
					}
                    _DestinationMailMessage.AlternateViews.Add( view );
                    _DestinationMailMessage.IsBodyHtml = true;
                    break;
                }
                case BodyTypes.Win1251: {
                    // The Body string is preferred. Only when it is empty is the raw stream used,
                    // as a text/plain view without rewinding or a charset.
                    if( !String.IsNullOrEmpty(_SourceFPK.Body) ) {
                        _DestinationMailMessage.Body = _SourceFPK.Body;
                    }
                    else {
                        _DestinationMailMessage.AlternateViews.Add( new AlternateView( _SourceFPK.BodyStream,
                            new ContentType( "text/plain" ) ) );
                    }
                    break;
                }
                case BodyTypes.Rtf: {
                    if( !rtfSupport ) {
                        // The stream is rewound so the whole RTF content is attached.
                        _SourceFPK.BodyStream.Position = 0;
                        Attachment attachment = new Attachment( _SourceFPK.BodyStream, "MessageBody.rtf" );
                        _DestinationMailMessage.Attachments.Add( attachment );
                        break;
                    }

                    var view = new AlternateView(_SourceFPK.BodyStream, new ContentType("text/rtf"));
                    view.ContentStream.Position = 0;
					if( _SourceFPK.BodyEncoding != null && !String.IsNullOrEmpty( _SourceFPK.BodyEncoding.WebName ) ) {
						view.ContentType.CharSet = _SourceFPK.BodyEncoding.WebName;
					}
                    _DestinationMailMessage.AlternateViews.Add( view );
                    break;
                }
                case BodyTypes.None: {
                    break;
                }
                default: {
                    Debug.Assert(false);
                    throw new NotSupportedException();
                }
            }//switch
        }

        private void _ConvertHeaders() {
            _ConvertHeaders( _SourceFPK.Headers, _DestinationMailMessage.Headers );
        }

        private void _ConvertPriority() {
            FPKPriority priority = _SourceFPK.Priority;
            switch( priority ) {
                case FPKPriority.Low: {
                        _DestinationMailMessage.Priority = Dravodor.InternetMail.Mail.MailPriority.Low;
                        break;
                    }
                case FPKPriority.High: {
                    _DestinationMailMessage.Priority = Dravodor.InternetMail.Mail.MailPriority.High;
                    break;
                }
                // Normal and any unlisted value map to Normal.
                case FPKPriority.Normal: 
                default: {
                    _DestinationMailMessage.Priority = Dravodor.InternetMail.Mail.MailPriority.Normal;
                    break;
                }
            }//switch
        }

        /// <summary>
        /// Converts all parts, with no copy flags.
        /// </summary>
        public MailMessage Convert(FPK fpk, bool rtfBodySupport) {
            return Convert( fpk, rtfBodySupport, FPK.CopyFlags.None );
        }

        /// <summary>
        /// Debug.Assert is the only null check, so a null fpk throws NullReferenceException in
        /// release builds at the first step. Each set flag removes one part: SkipRecipients,
        /// SkipBody, SkipAttachments or SkipEmbeddedMessages.
        /// </summary>
        public MailMessage Convert( FPK fpk, bool rtfBodySupport, FPK.CopyFlags copyFlags ) {
            Debug.Assert( fpk != null );
            _SourceFPK = fpk;
            _DestinationMailMessage = new MailMessage();
            try {
                _ConvertEncryptionProperties();
                if( (copyFlags & FPK.CopyFlags.SkipRecipients) == 0 ) {
                    _ConvertAddresses();
                }
                _ConvertSubject();
                // The mail's date is the package's creation time (the saver stores a received mail's date as its delivery time).
                _DestinationMailMessage.Date = _SourceFPK.CreationTime;
                _ConvertHeaders();
                _ConvertPriority();
                // Message packages get a body and receipt requests. Every other type is handled as
                // a report, whose body is converted regardless of SkipBody.
                if( _SourceFPK.Type == FPKType.Message ) {
                    if( (copyFlags & FPK.CopyFlags.SkipBody) == 0 ) {
                        _ConvertBodyCodePage();
                        _ConvertBody( rtfBodySupport );
                    }
                    _ConvertReportingProperties();
                }
                else {
                    _ConvertReportProperties();
                }

                // This must stay after the body conversion, because inline images need the
                // alternate views built there.
                _ConvertAttachments( copyFlags );

                return _DestinationMailMessage;
            }
            finally {
                _SourceFPK		   = null;
                _DestinationMailMessage = null;
            }
        }

        /// <summary>
        /// Converts the body with RTF support, then adds report data only when GetMessageType
        /// classifies the result as MessageType.Message. At least one RecipientReportInfo is
        /// required, otherwise InvalidOperationException is thrown. The .original-message-id header
        /// supplies the original message or envelope ID.
        /// </summary>
        private void _ConvertReportProperties() {
            _ConvertBodyCodePage();
            _ConvertBody( true );
            if( ExtendedMailMessage.GetMessageType( _DestinationMailMessage ) != MessageType.Message ) {
                return;
            }

            if( _SourceFPK.RecipientReportInfos.Count == 0 ) {
                throw new InvalidOperationException();
            }

            string originalMessageId = _SourceFPK.Headers.Get( ".original-message-id" );
            switch( _SourceFPK.Type ) {
                case FPKType.ReadReport:
                case FPKType.NonReadReport:{
                        _DestinationMailMessage.DispositionNotification = new DispositionNotification();
                        // "GalviNor" is reported as the reporting agent name in both read and
                        // delivery reports.
                        _DestinationMailMessage.DispositionNotification.ReportingUA = "GalviNor";
                        _DestinationMailMessage.DispositionNotification.OriginalMessageID = originalMessageId;
                        // Read reports use only the first recipient info, passed through the
                        // TransformAddress subscribers.
                        _DestinationMailMessage.DispositionNotification.FinalRecipient = _TransformAddress(
                            _SourceFPK.RecipientReportInfos[0].MailAddress );
                        _DestinationMailMessage.DispositionNotification.Disposition = new Disposition();
                        _DestinationMailMessage.DispositionNotification.Disposition.ActionMode = ActionModeEnum.Manual;
                        _DestinationMailMessage.DispositionNotification.Disposition.SendingMode = ActionModeEnum.Manual;
                        // ReadReport maps to Displayed and NonReadReport to Deleted; both the
                        // action mode and the sending mode are Manual.
                        _DestinationMailMessage.DispositionNotification.Disposition.DispositionType = 
                            (_SourceFPK.Type == FPKType.ReadReport) ? 
                                DispositionTypeEnum.Displayed : DispositionTypeEnum.Deleted;
                        break;
                    }
                case FPKType.DeliveryReport:
                case FPKType.NonDeliveryReport:{
                        _DestinationMailMessage.DeliveryStatus = new DeliveryStatus();
                        _DestinationMailMessage.DeliveryStatus.OriginalEnvelopeID = originalMessageId;
                        _DestinationMailMessage.DeliveryStatus.ReportingMTA = "GalviNor";
                        // Every recipient info becomes one final recipient, with its report text
                        // as diagnostic code. DeliveryReport gives Delivered/Success and
                        // NonDeliveryReport gives Failed/Fail.
                        foreach( RecipientReportInfo reportInfo in _SourceFPK.RecipientReportInfos ) {
                            FinalRecipient finalRecipient = new FinalRecipient();
                            finalRecipient.Address = _TransformAddress( reportInfo.MailAddress );
                            finalRecipient.Action = (_SourceFPK.Type == FPKType.DeliveryReport) 
                                ? ActionEnum.Delivered : ActionEnum.Failed;
                            finalRecipient.DiagnosticCode = reportInfo.ReportText;
                            finalRecipient.Status = (_SourceFPK.Type == FPKType.DeliveryReport) 
                                ? StatusEnum.Success : StatusEnum.Fail;
                            _DestinationMailMessage.DeliveryStatus.FinalRecipients.Add( finalRecipient );
                        }
                        break;
                    }
                // Other types add no report data; only a debug assertion flags them.
                default:{
                        Debug.Assert( false );
                        break;
                    }
            }
        }
        /// <summary>
        /// Copies the flags to the public properties, which the caller reads after Convert.
        /// </summary>
        private void _ConvertEncryptionProperties() {
            IsEncrypted = _SourceFPK.IsEncrypted;
            IsDigitallySigned = _SourceFPK.IsDigitallySigned;
        }

        /// <summary>
        /// The package encoding is assigned as it is, null included.
        /// </summary>
        private void _ConvertBodyCodePage() {
            _DestinationMailMessage.BodyEncoding = _SourceFPK.BodyEncoding;
        }

        /// <summary>
        /// A non-null Sender, even an empty one, enables the receipt addresses, built from the raw
        /// sender string rather than the converted address. Without a Sender both addresses are
        /// left untouched.
        /// </summary>
        private void _ConvertReportingProperties() {
            if( _SourceFPK.Sender != null ) {
                if( _SourceFPK.DeliveredReportRequested ) {
                    _DestinationMailMessage.ReturnReceiptTo = new MailAddress( _SourceFPK.Sender );
                }
                else {
                    _DestinationMailMessage.ReturnReceiptTo = null;
                }
                if( _SourceFPK.ReadReportRequested ) {
                    _DestinationMailMessage.DispositionNotificationTo = new MailAddress( _SourceFPK.Sender );
                }
                else {
                    _DestinationMailMessage.DispositionNotificationTo = null;
                }
            }

            if( _SourceFPK.Headers == null ) {
                return;
            }
            // The message id comes from the first .message-id value, or else from the first .IN
            // value. Missing or empty lists leave it unset, and each loop takes only the first
            // element.
            bool messageIdSet = false;
            string[] vals = _SourceFPK.Headers.GetValues( ".message-id" );
            if( vals != null ) {
                foreach( string value in vals) {
                    _DestinationMailMessage.MessageId = value;
                    messageIdSet = true;
                    break;
                }
            }
            if( !messageIdSet ) {
                vals = _SourceFPK.Headers.GetValues( ".IN" );
                if( vals != null ) {
                    foreach( string value in vals ) {
                        _DestinationMailMessage.MessageId = value;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Without subscribers, or when the handler returns null, the input string comes back.
        /// Otherwise only the Address of the returned value is used, without its display name.
        /// </summary>
        private string _TransformAddress(string mailAddress) {
            if( TransformAddress != null ) {
                ExtendedMailAddress interrAddress = new ExtendedMailAddress( mailAddress, "FMAIL" );
                MailAddress transformedAddress = TransformAddress( interrAddress );
                if( transformedAddress != null ) {
                    return transformedAddress.Address;
                }
            }
            return mailAddress;
        }
    }//class End
}
