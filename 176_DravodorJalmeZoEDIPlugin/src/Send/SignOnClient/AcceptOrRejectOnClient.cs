/*
 * Signs an acceptance or rejection request for a received document on the client and hands the
 * signatures back to the acceptance client. Both methods follow the same order. Begin is called
 * with the document ID, the request type and the reason text. Then the XML body is downloaded,
 * signed with DigitalSignProducer, and its signature is uploaded, and the same is done for the Kvt
 * body. Only after both are uploaded does the final AcceptDocument or RejectDocument call run.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.EDI.Plugin.DigitalSign;
using Dravodor.JalmeZo.ExternalModules.EDI;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDI.Plugin.Send.SignOnClient
{
	/// <summary>
	/// Átvételi/elutasítási kérelem aláírása kliensen
	/// </summary>
	class AcceptOrRejectOnClient
	{
		private IJalmeZoSession _Session;

		/// <summary>
		/// Konstruktor létrehozása
		/// </summary>
		/// <param name="session">JalmeZo modell hozzáférés</param>
		public AcceptOrRejectOnClient(IJalmeZoSession session)
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}
			_Session = session;
		}

		/// <summary>
		/// Dokumentum átvétele
		/// </summary>
		/// <param name="documentAcceptanceClient">Dokumentum átvételt, elutasítást végző sor</param>
		/// <param name="documentID">A dokumentum azonosítója</param>
		public void AcceptDocument(IDocumentAcceptanceClient documentAcceptanceClient, DS.OID documentID)
		{

			// Acceptance carries no reason, so an empty string is passed as the text.
			documentAcceptanceClient.Begin(documentID, KvtTypes.Accept, string.Empty);

			var dsp = new DigitalSignProducer(_Session);
			using (var xmlBodyStream = documentAcceptanceClient.GetDownloadStreamForXML())
			{
				// The signature is computed from the whole download stream before the upload
				// stream is opened.
				byte[] sign = dsp.SignStream(xmlBodyStream);

				using (var xmlBodySignStream = documentAcceptanceClient.GetUploadSignatureStreamForXML())
				{
					xmlBodySignStream.Write(sign, 0, sign.Length);
				}
			}
			// The Kvt body is signed only after the XML signature stream has been closed.
			using (var kvtBodyStream = documentAcceptanceClient.GetDownloadStreamForKvt())
			{
				byte[] sign = dsp.SignStream(kvtBodyStream);

				using (var xmlBodySignStream = documentAcceptanceClient.GetUploadSignatureStreamForKvt())
				{
					xmlBodySignStream.Write(sign, 0, sign.Length);
				}
			}

			// The acceptance is completed only after both signature streams have been disposed.
			documentAcceptanceClient.AcceptDocument();
		}

		/// <summary>
		/// Dokumentum elutasítása
		/// </summary>
		/// <param name="documentAcceptanceClient">Dokumentum átvételt, elutasítást végző sor</param>
		/// <param name="documentID">A dokumentum azonosítója</param>
		/// <param name="rejectText">Elutasítás indoklása</param>
		public void RejectDocument(IDocumentAcceptanceClient documentAcceptanceClient, DS.OID documentID, string rejectText)
		{

			// The rejection reason is handed over at Begin, before anything is signed.
			documentAcceptanceClient.Begin(documentID, KvtTypes.Reject, rejectText);

			var dsp = new DigitalSignProducer(_Session);
			using (var xmlBodyStream = documentAcceptanceClient.GetDownloadStreamForXML())
			{
				byte[] sign = dsp.SignStream(xmlBodyStream);

				using (var xmlBodySignStream = documentAcceptanceClient.GetUploadSignatureStreamForXML())
				{
					xmlBodySignStream.Write(sign, 0, sign.Length);
				}
			}
			using (var kvtBodyStream = documentAcceptanceClient.GetDownloadStreamForKvt())
			{
				byte[] sign = dsp.SignStream(kvtBodyStream);

				using (var xmlBodySignStream = documentAcceptanceClient.GetUploadSignatureStreamForKvt())
				{
					xmlBodySignStream.Write(sign, 0, sign.Length);
				}
			}

			// The rejection is completed only after the XML and Kvt signatures are both uploaded.
			documentAcceptanceClient.RejectDocument();
		}

	}
}
