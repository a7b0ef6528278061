/*
 * Turns a composed mail message into an FPK. The public Convert creates one private Helper per
 * message, and the helper fills the FPK's subject, date, body, addresses, attachments, embedded
 * messages, priority and report fields. For read or delivery reports it also sets the FPK type and
 * adds per-recipient report entries. Content of attachments and linked resources is written as
 * files into a temporary folder that each helper creates on first use, and the FPK records only
 * those file paths. The convertor keeps every helper so that Dispose can delete all of those
 * folders, so it must stay undisposed until the FPK and its attached files have been consumed.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

using Dravodor.InternetMail;
using Dravodor.InternetMail.Mime;
using Dravodor.InternetMail.Mail;

using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;

using Dravodor.JalmeZo.Messaging.MailMessageAdapting;

using Dravodor.GalviNor.Provider.Messaging;
using StreamCopy = Dravodor.GalviNor.Provider.Messaging.StreamCopy;

namespace Dravodor.GalviNor.Provider.Converters {
  /// <summary>
  /// Конвертирует скомпонованного MailMessage в FPK.
  /// </summary>
  public class MailMessageToFPKConvertor : IDisposable {
    /// <summary>
    /// Конвертирует MailMessage в FPK.
    /// </summary>
    /// <param name="mailMessage">MailMessage для конвертации.</param>
    /// <param name="fpk">FPK для формирования.</param>
    /// <param name="copyFlags">Флаг формирования.</param>
    public void Convert(MailMessage mailMessage, FPK fpk, FPK.CopyFlags copyFlags) {
      // Each call gets its own helper and its own temporary folder, so one convertor can serve
      // several messages. The helper is recorded before converting, so its folder is still cleaned
      // up if Convert throws partway.
      Helper helper = new Helper(mailMessage, fpk);
      _Helpers.Add(helper);
      helper.Convert(copyFlags);
    }

    /// <summary>
    /// Освобождает файловые ресурсы.
    /// </summary>
    public void Dispose() {
		// Deletes each helper's attachment folder, removing the files behind the FPK attachment
		// paths; a failed deletion is ignored inside the helper.
		foreach (var helper in _Helpers) {
		  helper.Dispose();
		}
	}
    /// <summary>
    /// Коллекция хелперов.
    /// </summary>
    private readonly List<Helper> _Helpers = new List<Helper>();
	/// <summary>
	/// Хелпер.
	/// </summary>
	/// <remarks>
	/// Класс Helper содержит все методы для преобразования MailMessage в FPK.
	/// </remarks>
	private class Helper : IDisposable
	{
		#region Инвариант

        /// <summary>
        /// Сообщение, которое необходимо конвертировать в FPK.
        /// </summary>
        private readonly MailMessage _MailMessage;

        /// <summary>
        /// Сконвертированное FPK сообщение.
        /// </summary>
        private readonly FPK _FPK;
        
        private const string ORIGINAL_FPK = "original.fpk";

		#endregion

		#region Конструктор

		/// <summary>
		/// Создает новый экземпляр класса.
		/// </summary>
		/// <param name="mailMessage">Сообщение.</param>
		/// <param name="fpk">FPK.</param>
		public Helper( MailMessage mailMessage, FPK fpk )
		{
            _FPK = fpk;
            _MailMessage = mailMessage;
		}
		#endregion

		#region Имплементация

		private void _ConvertSubject()
		{
			_FPK.Subject = _MailMessage.Subject;
        }

        /// <summary>
        /// Конвертирует тело сообщения.
        /// </summary>
        private void _ConvertBody()
        {
            // Set when any alternate view has an RTF, HTML or plain type. The fallback to
            // MailMessage.Body further down runs only when no view had one of those types, even if
            // that view's content was not taken as the body.
            bool alternativeBodyProcessed = false;

            foreach (AlternateView view in _MailMessage.AlternateViews)
            {
                // HTML always replaces whatever body was chosen before it, while RTF and plain
                // text are taken only while BodyType is still None. For views ordered plain then
                // HTML the result is HTML, and for HTML then RTF it stays HTML.
                switch (view.ContentType.Type)
                {
                    case ("text/rtf"):
                    case ("text/richtext"):
                    case ("application/rtf"):
                    case ("application/x-rtf"):
                        if (_FPK.BodyType == BodyTypes.None) {
                            _FPK.BodyType = BodyTypes.Rtf;
                            _FPK.BodyStream = _GetStreamCopy(view.ContentStream);
                            // A view without a charset keeps the encoding that
                            // _ConvertBodyCodePage copied from the message earlier in Convert.
                            if (!string.IsNullOrEmpty(view.ContentType.CharSet)) {
                              _FPK.BodyEncoding = EncodingHelper.GetEncodingOrDefault(view.ContentType.CharSet);
                            }
                        }
                        alternativeBodyProcessed = true;
                        break;
                    case ("text/html"):
                        _FPK.BodyType = BodyTypes.Html;
                        _FPK.BodyStream = _GetStreamCopy(view.ContentStream);
                        if (!string.IsNullOrEmpty(view.ContentType.CharSet)) {						 
                          _FPK.BodyEncoding = EncodingHelper.GetEncodingOrDefault(view.ContentType.CharSet);
                        }
                        alternativeBodyProcessed = true;
                        break;
                    case ("text/plain"):
                        if (_FPK.BodyType == BodyTypes.None)
                        {
                            _FPK.BodyType = BodyTypes.Win1251;
                            _FPK.BodyStream = _GetStreamCopy(view.ContentStream);
                        }
                        alternativeBodyProcessed = true;
                        break;
                }

                // Linked resources of every view are stored as attachments with their Content-ID,
                // whatever the view's type. The name comes from the content-type name, else from
                // the Content-ID, else "AlternateView" plus a GUID if normalization leaves it
                // empty.
                foreach (LinkedResource linkedResource in view.LinkedResources)
                {
                	string attachmentName = string.Empty;
                	if (!string.IsNullOrEmpty(linkedResource.ContentType.Name))
                		attachmentName = linkedResource.ContentType.Name;
                	else
                		attachmentName = linkedResource.ContentId;

                	attachmentName = FileNameNormalizer.Normalize(attachmentName);

                	if (string.IsNullOrEmpty(attachmentName))
                		attachmentName = "AlternateView" + Guid.NewGuid().ToString();

                	// No rendering position is given, and DateTime.MinValue makes _AddAttachToFpk
                	// leave the file's times untouched.
                	_AddAttachToFpk(attachmentName, linkedResource.ContentId, linkedResource.ContentType, 
                                    linkedResource.ContentStream, null, DateTime.MinValue);
                }
            }

            if (!alternativeBodyProcessed)
            {
                if (this._MailMessage.Body != null)
                {
                    if (this._MailMessage.IsBodyHtml)
                    {
                        this._FPK.BodyType = BodyTypes.Html;

                    	// HTML text is encoded with the message's BodyEncoding into a temporary
                    	// storage stream and rewound to 0, so reading starts at the first byte.
                    	// The same encoding is then recorded to match those bytes.
                    	this._FPK.BodyStream = MemoryOrFileTemporaryStorageService.CreateStream();
                        
                        Byte[] bytes = this._MailMessage.BodyEncoding.GetBytes(this._MailMessage.Body);
						this._FPK.BodyStream.Write(bytes, 0, bytes.Length);
                        this._FPK.BodyStream.Position = 0;
                        
						this._FPK.BodyEncoding = this._MailMessage.BodyEncoding;                        
                    }
                    else
                    {
                        this._FPK.BodyType = BodyTypes.Win1251;
                        // Plain text is handed over as a string rather than as a stream.
                        this._FPK.Body = this._MailMessage.Body;
                    }
                }
            }
        }

        /// <summary>
        /// Представляет делегат, который будет вызван перед тем как будет вычислен получатель отчета.
        /// </summary>
        /// <param name="fromAddr">Адрес.</param>
        /// <returns>Адрес.</returns>
        public delegate MailAddress TransformAddressEventHandler(MailAddress fromAddr);
        /// <summary>
        /// Происходит перед тем как будет вычислен получатель отчета.
        /// </summary>
        public event TransformAddressEventHandler TransformAddress;
        
        /// <summary>
        /// Копирует поток в память.
        /// </summary>
        /// <param name="str">Поток.</param>
        /// <returns>Поток.</returns>
        private static MemoryStream _GetStreamCopy(Stream str) {
          // Copies the content into memory in 32 KB chunks and rewinds, so the FPK body is a
          // separate stream from the view's own stream.
          MemoryStream ms = new MemoryStream();
          StreamCopy.Perform(str, ms, 32768);					
          ms.Position = 0;
          return ms;
        }

        /// <summary>
        /// Добавляет в fpk data файл.
        /// </summary>
        /// <param name="attachmentName">Имя файла в fpk.</param>
        /// <param name="contentId">Content-ID вложения.</param>
        /// <param name="contentType">Тип контента.</param>
        /// <param name="contentStream">Поток.</param>
        /// <param name="renderingPosition">Позиция отображения.</param>
        /// <param name="fileModificationTime">Время модификации.</param>
        private void _AddAttachToFpk(string attachmentName, string contentId, IContentType contentType,
                                     Stream contentStream, int? renderingPosition, DateTime fileModificationTime) {
		  // The file goes directly under the helper's temporary folder, which is created on the
		  // first call. File.Create truncates an existing file, so two attachments with the same
		  // normalized name share one path, and that file holds the later content.
		  string fileFullName = Path.Combine(AttachmentsTemporaryDirectoryPath, attachmentName);

          using (Stream outputFile = File.Create(fileFullName)) {
			// Rewinding requires a seekable source stream. The copy uses a 128 KB buffer, and the
			// written length is added to the running total that _ConvertPriority checks.
			contentStream.Position = 0;
            StreamCopy.Perform(contentStream, outputFile, 131072);
            _AttachmentsSize += outputFile.Length;
          }

          // When the time is DateTime.MinValue, the file keeps its own times; any other value
          // becomes both its creation time and its last-write time.
          if (fileModificationTime != DateTime.MinValue) {
            File.SetCreationTime(fileFullName, fileModificationTime);
			File.SetLastWriteTime(fileFullName, fileModificationTime);
		  }

          // The FPK entry refers to the temp file by its full path instead of carrying its bytes,
          // so the folder must outlive any use of the FPK.
          FPK.FPKAttachmentData attachData = new FPK.FPKAttachmentData();
          attachData.MediaType = contentType.Type;
          attachData.FileName = attachmentName;
          attachData.FullFileName = fileFullName;
          attachData.ContentId = contentId;

          if (renderingPosition != null)
            attachData.RenderingPosition = renderingPosition;

          _FPK.AttachedFiles.Add(attachData);
        }

		/// <summary>
		/// Размер дата-файлов.
		/// </summary>
		/// <remarks>
		/// Файлы сначала записываются в temp, а уже потом в fpk.
		/// </remarks>
		private long _AttachmentsSize;

        /// <summary>
        /// Путь для хранения данных.
        /// </summary>
        private string _AttachmentsTemporaryDirectoryPath;

        /// <summary>
        /// Временная папка для файлов вложений.
        /// </summary>
        private string AttachmentsTemporaryDirectoryPath
        {
            get
            {
                // The folder is created lazily: a helper that writes no attachment never creates
                // one, and _CleanupAttachments then has nothing to delete.
                if (!string.IsNullOrEmpty(_AttachmentsTemporaryDirectoryPath))
                    return _AttachmentsTemporaryDirectoryPath;

				_AttachmentsTemporaryDirectoryPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FMFPK");

                return _AttachmentsTemporaryDirectoryPath;
            }
        }

        /// <summary>
        /// Конвертирует встроенные сообщениями в fpk.
        /// </summary>
        private void _ConvertEmbeddedMessages() {
          // Each embedded message is serialized to a temporary stream, rewound and written out as
          // "<subject>.eml" with type message/rfc822 and its Message-ID as the content id. The
          // stream is disposed once the file copy is made. A null subject gives just ".eml" before
          // normalization.
          foreach (MailMessage mm in _MailMessage.Messages) {
				using (TemporaryStorageService ms = MemoryOrFileTemporaryStorageService.CreateStream()) {
            mm.SaveTo(ms);
				ms.Position = 0;
            _AddAttachToFpk(FileNameNormalizer.Normalize(mm.Subject + ".eml"), mm.MessageId, new ContentType("message/rfc822"), ms, null, DateTime.MinValue);
				}
          }
        }

        /// <summary>
        /// Конвертирует вложения.
        /// </summary>
        private void _ConvertAttachments()
        {
            // Counts unnamed OLE attachments only, so they are named 0.EMBEDDED_OBJ,
            // 1.EMBEDDED_OBJ and so on, in order of appearance.
            int embedded = 0;
            foreach (Attachment attach in _MailMessage.Attachments)
            {
				string attachmentName = FileNameNormalizer.Normalize(attach.Name);

                // The comparison ignores case. Disposition-notification parts are skipped
                // entirely; read reports are taken from the message's DispositionNotification in
                // _ConvertReadReportMessage instead.
                if (string.Compare(attach.ContentType.Type, "message/disposition-notification", true) != 0)
                {
                    ExtendedAttachment ourType = attach as ExtendedAttachment;
                    if ((ourType != null) && string.IsNullOrEmpty(attachmentName) && (ourType.AttachmentType == AttachMethod.OLE))
                    {
                        attachmentName = embedded + ".EMBEDDED_OBJ";
                        embedded++;
                    }

                    if (string.IsNullOrEmpty(attachmentName))
                    {
                        // Any other unnamed attachment gets a GUID-based name, with .html or .txt
                        // added only for those two types. For example, an unnamed text/plain part
                        // becomes MessageBodyAlternative_<guid>.txt.
                        attachmentName = "MessageBodyAlternative_" + Guid.NewGuid().ToString();

                        switch (attach.ContentType.Type.ToLower())
                        {
                            case "text/html":
                                attachmentName += ".html";
                                break;
                            case "text/plain":
                                attachmentName += ".txt";
                                break;
                        }
                    }

                    string contentId = null;
                    if ((ourType != null) && !string.IsNullOrEmpty(ourType.AttachContentId))
                    {
                        contentId = ourType.AttachContentId;
                    }

                    // Only an ExtendedAttachment supplies a Content-ID and a rendering position; a
                    // plain Attachment is stored with neither.
                    int? renderingPosition = null;
                    if (ourType != null)
                    {
                        if (ourType.RenderingPosition != null)
                        {
                            renderingPosition = ourType.RenderingPosition;
                        }
                    }

					// The name is normalized again because the OLE and GUID fallbacks were built
					// after the first normalization.
					attachmentName = Dravodor.TemplateLibrary.FileNameNormalizer.Normalize(attachmentName);

					_AddAttachToFpk(attachmentName, contentId, attach.ContentType, attach.ContentStream,
                                    renderingPosition, attach.LastModificationTime);
				}
			}
		}

		/// <summary>
		/// Удаляет временную папку вложений.
		/// </summary>
		private void _CleanupAttachments()
		{
			// There is nothing to remove when no attachment was written. Deletion errors are
			// swallowed, so cleanup failures never propagate out of Dispose.
			if (string.IsNullOrEmpty(_AttachmentsTemporaryDirectoryPath))
				return;

			try
			{
				Directory.Delete(_AttachmentsTemporaryDirectoryPath, true);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Конвертирует почтовык адреса в FMAIL-овские. 
		/// </summary>
		/// <param name="mailAddresses">Почтовые адреса для конвертирования.</param>
		/// <param name="fmailAddresses">Коллекция FMAIL адресов.</param>
		private static void _ConvertMailAddressesToFMAILAddresses(IEnumerable<MailAddress> mailAddresses,
																 			ICollection<MailAddress> fmailAddresses)
		{
			foreach (MailAddress address in mailAddresses)
			{
				// Plain addresses are added as the same instance. Extended ones are rebuilt with
				// their address, type, display name and recipient type.
				ExtendedMailAddress eAddress = address as ExtendedMailAddress;
				if (eAddress == null)
				{
					fmailAddresses.Add(address);
				}
				else
				{
					ExtendedMailAddress eMailAddr = new ExtendedMailAddress(eAddress.Address, eAddress.AddressType, eAddress.DisplayName);
					eMailAddr.RecipientType = eAddress.RecipientType;

					// An extended address with an empty address aborts the whole conversion with
					// an ApplicationException. The FPK is left filled only up to this point,
					// including recipients already added.
					if (string.IsNullOrEmpty(eMailAddr.Address))
						throw new ApplicationException(Resource.DoNotSetSenderAddress);
					
					fmailAddresses.Add(eMailAddr);
				}
			}
		}

		/// <summary>
		/// Конвертирует отправителя и получателей.
		/// </summary>
		private void _ConvertAddresses()
		{
			// Precedence is an extended Sender, then any Sender, then From, whether extended or
			// not. Starting from null also replaces a sender that _ConvertReadReportMessage set
			// earlier in Convert.
			_FPK.Sender = null;
            ExtendedMailAddress sender = _MailMessage.Sender as ExtendedMailAddress;
            if (sender != null)
            {
                _FPK.Sender = sender.Address;
                _FPK.SenderName = sender.DisplayName;
            }

            if (_FPK.Sender == null && _MailMessage.Sender != null)
            {
                _FPK.Sender = _MailMessage.Sender.Address;
                _FPK.SenderName = _MailMessage.Sender.DisplayName;
            }

            // В случае если Sender не определен, пытаемся определить из From.
            if (_FPK.Sender == null && _MailMessage.From != null)
            {
                sender = _MailMessage.From as ExtendedMailAddress;
                if (sender != null)
                {
                    _FPK.Sender = sender.Address;
                    _FPK.SenderName = sender.DisplayName;
                }
                else
                {
                    _FPK.Sender = _MailMessage.From.Address;
                    _FPK.SenderName = _MailMessage.From.DisplayName;
                }
            }

			// Lists are filled in the order Bcc, CC, To, so an empty-address failure in Bcc leaves
			// CC and To unconverted.
			_ConvertMailAddressesToFMAILAddresses(_MailMessage.Bcc, _FPK.BCC);
			_ConvertMailAddressesToFMAILAddresses(_MailMessage.CC, _FPK.CC);
			_ConvertMailAddressesToFMAILAddresses(_MailMessage.To, _FPK.To);
		}

		/// <summary>
		/// Конвертирует приоритет.
		/// </summary>
		private void _ConvertPriority()			
		{
			// 2097152 bytes is 2 MiB. The total covers the linked resources, attachments and
			// embedded messages written so far, so 3 MiB of attachments forces Low even on a
			// High-priority message.
			if (_AttachmentsSize > 2097152)
				_FPK.Priority = FPKPriority.Low;
			else
			{
				// Any priority other than Low or High maps to Normal.
				switch ( _MailMessage.Priority )
				{
					case ( MailPriority.Low ):
						_FPK.Priority = FPKPriority.Low;
						break;
					default:
						_FPK.Priority = FPKPriority.Normal;
						break;
					case ( MailPriority.High ):
						_FPK.Priority = FPKPriority.High;
						break;
				}
			}
		}

        /// <summary>
        /// Конвертирует MailMessage в FPK.
        /// </summary>
        /// <param name="copyFlags">Флаг формирования.</param>
        public void Convert(FPK.CopyFlags copyFlags) {
          // The report-specific steps run first and set the type, the sender and the report
          // entries. The later steps add the ordinary fields on top, and _ConvertAddresses, unless
          // skipped, resets the sender again.
          switch (ExtendedMailMessage.GetMessageType(_MailMessage)) {
            case MessageType.ReadReport:
            case MessageType.NonReadReport:
              _ConvertReadReportMessage();
              break;
            case MessageType.DeliveryReport:
            case MessageType.NonDeliveryReport:
              _ConvertDeliveryReportMessage();
              break;
          }

          _ConvertSubject();
          _ConvertSendDate();

          // _ConvertBodyCodePage must come before _ConvertBody so that a view's charset overrides
          // the message-wide encoding, not the other way round.
          if ((copyFlags & FPK.CopyFlags.SkipBody) == 0) {
            _ConvertBodyCodePage();						
            _ConvertBody();
          }

          if ((copyFlags & FPK.CopyFlags.SkipRecipients) == 0)
            _ConvertAddresses();

          if ((copyFlags & FPK.CopyFlags.SkipAttachments) == 0)
            _ConvertAttachments();

          if ((copyFlags & FPK.CopyFlags.SkipEmbeddedMessages) == 0)
            _ConvertEmbeddedMessages();

          // Runs after every attachment step because it depends on the accumulated attachment
          // size. With SkipAttachments and SkipEmbeddedMessages both set, only linked resources
          // count toward that size.
          _ConvertPriority();
          _ConvertReportingProperties();		
        }

        /// <summary>
        /// Идентификатор исходного сообщения, на которое получен отчет.
        /// </summary>
        public string OriginalMessageId {
          get {
            // A valid disposition notification wins over a delivery status. For a delivery status,
            // the original envelope ID is returned, and an empty string is returned when neither
            // is valid.
            if (_MailMessage.DispositionNotification != null && _MailMessage.DispositionNotification.IsValid)
              return _MailMessage.DispositionNotification.OriginalMessageID;

			if (_MailMessage.DeliveryStatus != null && _MailMessage.DeliveryStatus.IsValid)
				return _MailMessage.DeliveryStatus.OriginalEnvelopeID;

			return string.Empty;
          }
        }

        /// <summary>
        /// Конвертирует отчет о доставке.
        /// </summary>
        private void _ConvertDeliveryReportMessage()
        {
          //плохое почтовое сообщение
          if (_MailMessage.DeliveryStatus == null)
              return;


          // The header is added only when an ID was found.
          string originalMailID = OriginalMessageId;
          if (!string.IsNullOrEmpty(originalMailID))
                _FPK.Headers.Add(".original-message-id", originalMailID);


          switch (ExtendedMailMessage.GetMessageType(_MailMessage)) {
            case MessageType.DeliveryReport:
              _FPK.Type = FPKType.DeliveryReport;              
              break;
            case MessageType.NonDeliveryReport:
              _FPK.Type = FPKType.NonDeliveryReport;
              break;
		  }
          

          foreach (FinalRecipient recipient in _MailMessage.DeliveryStatus.FinalRecipients) {

            // Non-delivery reports keep each recipient's status as its integer value, while a
            // positive delivery report records 0 for every recipient.
            int status = (int)recipient.Status;
			if ( ExtendedMailMessage.GetMessageType( _MailMessage ) == MessageType.DeliveryReport) {
              status = 0;
            }

            // Each final recipient's address can be rewritten by TransformAddress subscribers
            // before it is stored with the report's date and diagnostic text.
            string sFinalRecipient = recipient.Address;
            //Итоговый получатель.
            sFinalRecipient = _TransformAddress(sFinalRecipient);

            RecipientReportInfo repInfo = new RecipientReportInfo(
              sFinalRecipient,
              _MailMessage.Date, status);

            repInfo.ReportText = recipient.DiagnosticCode;
            _FPK.RecipientReportInfos.Add(repInfo);
            
          }
        }

        private string _TransformAddress(string finalRecipientAddress)
        {
            // Without subscribers, the address is returned unchanged. With several subscribers,
            // only the last handler's result is used, and a null result keeps the original
            // address.
            if (TransformAddress != null) {
              MailAddress maRec = TransformAddress(new MailAddress(finalRecipientAddress));

              if (maRec != null)
                finalRecipientAddress = maRec.Address;
            }

            return finalRecipientAddress;
        }

        private void _ConvertReadReportMessage()
        {
          // Without a disposition notification, the FPK keeps its type and gets no report entry.
          if (_MailMessage.DispositionNotification == null)
            return;

          string originalMailID = OriginalMessageId;
          if (!string.IsNullOrEmpty(originalMailID))
            _FPK.Headers.Add(".original-message-id", originalMailID);

          switch (ExtendedMailMessage.GetMessageType(_MailMessage)) {
            case MessageType.ReadReport:
              _FPK.Type = FPKType.ReadReport;
              break;
            case MessageType.NonReadReport:
              _FPK.Type = FPKType.NonReadReport;
              break;
            default:
              return;
          }

          // The reporting recipient becomes the FPK sender, and the same string is used as the
          // display name.
          _FPK.Sender = _MailMessage.DispositionNotification.FinalRecipient;
          _FPK.SenderName = _FPK.Sender;

          // The status is 0 when the disposition is Displayed and 1 for any other disposition.
          RecipientReportInfo repInfo = new RecipientReportInfo(
            _MailMessage.DispositionNotification.FinalRecipient,
            _MailMessage.Date,
            _MailMessage.DispositionNotification.Disposition.DispositionType == DispositionTypeEnum.Displayed ? 0 : 1);

          _FPK.RecipientReportInfos.Add(repInfo);
        }

        /// <summary>
        /// Конвертирует дату отправки.
        /// </summary>
        private void _ConvertSendDate()
        {
          _FPK.OriginalMessageCreationTime = _MailMessage.Date;
        }

        /// <summary>
        /// Конвертирует кодировку тела.
        /// </summary>
        private void _ConvertBodyCodePage()
        {
          // Sets the message-wide default encoding, which _ConvertBody may override for each view.
          _FPK.BodyEncoding = _MailMessage.BodyEncoding;
        }
		
		private void _ConvertReportingProperties()
		{
			// Each request flag is true when the matching address is present, whatever its value.
			_FPK.DeliveredReportRequested = _MailMessage.ReturnReceiptTo != null;
			_FPK.ReadReportRequested = _MailMessage.DispositionNotificationTo != null;

			string[] messageIDs = _MailMessage.Headers.GetValues("message-id");
			if (messageIDs != null)
			{
				// Only the first Message-ID header value is copied, under the ".message-id" key.
				foreach (string messageID in messageIDs)
				{
                    _FPK.Headers.Add(".message-id", messageID);
					//Break на первом - остальные игнорируем
					break;
				}
			}
		}

        /// <summary>
        /// Освобождает рабочие файлы.
        /// </summary>
        public void Dispose()
        {
            // Removes this helper's temporary folder, together with every attachment file that the
            // FPK entries refer to.
            _CleanupAttachments();
        }
        #endregion
    }		
  }
}
