/*
 * Sends an outgoing document whose XML, PDF and attachments were already signed on the client
 * side. Send Base64-encodes the signed packs and attachments along with the department's
 * encryption certificate and private key, and passes them with its password to the supplied
 * request's Send. It then records the exchange through the send logger. The service's code,
 * message, result body and document version are returned to the caller as they came back.
 */
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.Logging;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using System;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.SenderClientSign
{
	internal class EdiSenderClientSignature : IEdiSenderClientSignature
	{
		private readonly ISendLogger _SendLogger;

		public EdiSenderClientSignature(ISendLogger sendLogger)
		{
			_SendLogger = sendLogger ?? throw new ArgumentNullException(nameof(sendLogger));
		}

		public EdiSendResult Send(IDepartmentInfo depInfo, Request request, ISendRecordClientSignature sendRecordClientSignature)
		{
			// A department without an encryption certificate stops the send before anything is
			// encoded; the error message names the department.
			if (depInfo.CryptingCertificate == null)
			{
				throw new ApplicationException(string.Format(Resource.NotSelectedCertError, depInfo.Name));
			}

			// The PDF body's file name is what the service receives as its zip file name argument.
			var zipFileName = sendRecordClientSignature.PdfBodyFileName;

			var correspondentXmlSignB64 = Convert.ToBase64String(sendRecordClientSignature.XmlSinglePack);
			var correspondentPdfSignB64 = Convert.ToBase64String(sendRecordClientSignature.PdfSinglePack);
			string[] attachNames = null;
			string[] correspondentAttachSignsB64 = null;

			var additionalFiles = sendRecordClientSignature.AdditionalFiles;
			// Attachment names and signatures are kept in parallel arrays at matching indices;
			// with no attachments both stay null.
			if (additionalFiles != null && additionalFiles.Length > 0)
			{
				attachNames = new string[additionalFiles.Length];
				correspondentAttachSignsB64 = new string[additionalFiles.Length];

				for (int i = 0; i < additionalFiles.Length; i++)
				{
					var sign = additionalFiles[i];
					attachNames[i] = sign.OriginalFileName;
					correspondentAttachSignsB64[i] = Convert.ToBase64String(sign.FileBody);
				}
			}

			// Base64FormattingOptions.None keeps each encoded value on a single line with no line
			// breaks.
			var orgCryptingCertificateB64 = Convert.ToBase64String(depInfo.CryptingCertificate, System.Base64FormattingOptions.None);
			var orgKeyOfCryptingCertificateB64 = Convert.ToBase64String(depInfo.CryptingPrivateKey, System.Base64FormattingOptions.None);

			var orgEdrpou = depInfo.Edrpou;
			var orgName = depInfo.OrganizationName;
			var rcvrEdrpou = sendRecordClientSignature.RcvEdrpou;

			int res = request.Send(orgEdrpou, orgName, null, rcvrEdrpou, null,
				orgCryptingCertificateB64, orgKeyOfCryptingCertificateB64, depInfo.Password,
				correspondentXmlSignB64, zipFileName, correspondentPdfSignB64,
				attachNames, correspondentAttachSignsB64,
				out string message, out string ccBodyB64Pack, out long? docVer, out string requestJson, out string responseJson);

            // Logging runs after the service returns, whatever its code. Any exception it throws
            // is swallowed, so the returned result is built the same way either way.
            try
            {
                _SendLogger.Log(
                        department: depInfo,
                        documentID: sendRecordClientSignature.DocumentID,
                        recordID: sendRecordClientSignature.RecordID,
                        jsonRequest: requestJson,
                        xmlBodySignedPack: sendRecordClientSignature.XmlSinglePack,
                        jsonResponse: responseJson);
            }
            catch (Exception) //ошибки при подготовке отлада обрабатывать в обычном режиме при отформировки ответа
            {

            }

            // ResultFileName receives the Base64 pack body that the service returned.
            return new EdiSendResult
			{
				Code = res,
				ResultFileName = ccBodyB64Pack,
				Message = message,
				DocVer = docVer
			};
		}
	}
}
