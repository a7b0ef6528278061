/*
 * Sends a document through the EDI module, signing its parts on this client before each send. Send
 * fetches the document's send prerequisites, lets the user pick signature authors in a dialog, and
 * gathers the IDs of the view files and the other files. In multiside mode it creates one send
 * manager for all correspondents. Otherwise it creates one per correspondent. Each send manager
 * yields an XML body, and sometimes a PDF body, which DigitalSignProducer signs. The signatures
 * are set back on the manager before Send is called on it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.EDI.Plugin.DigitalSign;
using Dravodor.JalmeZo.EDI.Plugin.FileInfos;
using Dravodor.JalmeZo.ExternalModules.EDI;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDI.Plugin.Send
{
	/// <summary>
	/// Dokument küldése
	/// </summary>
	class Sender
	{
		/// <summary>
		/// The session supplies the signature producer, the external module lookup and the acting
		/// user.
		/// </summary>
		private IJalmeZoSession _Session;

		/// <summary>
		/// Konstruktor létrehozása
		/// </summary>
		/// <param name="session">JalmeZo modell hozzáférés</param>
		public Sender(IJalmeZoSession session)
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}
			_Session = session;
		}

		/// <summary>
		/// Dokumentum küldése
		/// </summary>
		/// <param name="parentWindow">A párbeszédablakok szülőablaka</param>
		/// <param name="documentHolder">Küldendő dokumentum</param>
		/// <returns>A felhasználó jóváhagyta a küldést?</returns> 
		public bool Send(IWin32Window parentWindow, IObjectHolder documentHolder)
		{
			if (documentHolder == null)
			{
				throw new ArgumentNullException("documentHolder");
			}
			var documentId = documentHolder.Id;

			var digitalSignProducer = new DigitalSignProducer(_Session);
			// The document manager stays open until every send manager below has finished.
			using (var documentManager = _Session.ExternalModuleManager.GetExternalModuleInterface("EDI", typeof (IDocumentManager).FullName)
			                    as IDocumentManager)
			{
				var prerequisites = documentManager.GetDocumentSendPrerequisites(documentId);

				var sendForm = new SendForm2();
				var actAsUser = _Session.ActAsUserOID;
				// FileInfo.From returns null for a null or empty array, which is why both results
				// are null-checked before use.
				var viewFiles = FileInfo.From(prerequisites.ViewFiles);
				var otherFiles = FileInfo.From(prerequisites.OtherFiles);
				sendForm.Init(actAsUser, prerequisites.SignAuthors);
				// Cancelling returns false before any send manager exists, so nothing is signed or
				// sent.
				if (sendForm.ShowDialog(parentWindow) != DialogResult.OK)
				{
					sendForm.Dispose();
					return false;
				}

				// The selected authors are read before the form is disposed.
				var signAuthors = sendForm.SelectedSignatureAuthors;
				sendForm.Dispose();
				var correspondents = prerequisites.Correspondends;
				var multiside = prerequisites.MultisideMode;

				// View file IDs come first, then the other file IDs, in their source order.
				var selectedFileIds = new List<DS.OID>();
				var detailLevel = OID.Unspecified;
				if (viewFiles != null && viewFiles.Length > 0)
				{
					var ids = viewFiles.Select(f => f.FileID);
					selectedFileIds.AddRange(ids);
				}
				if (otherFiles != null && otherFiles.Length > 0)
				{
					var ids = otherFiles.Select(f => f.FileID);
					selectedFileIds.AddRange(ids);
				}
				// With no files at all, null is passed to CreateSendManager instead of an empty
				// array.
				DS.OID[] fileIds = null;
				if (selectedFileIds.Count > 0)
				{
					fileIds = selectedFileIds.ToArray();
				}

				// For three correspondents, multiside gives one manager and one Send call. The
				// other mode gives three managers, each with its own signatures and Send call.
				if (multiside)
				{

					using (var documentSendManager = documentManager.CreateSendManager(documentId, detailLevel, fileIds, 
						correspondents, multiside, signAuthors))
					{
						byte[] xmlBodySign;

						var xmlBody = documentSendManager.GetXMLBody();

						xmlBodySign = digitalSignProducer.SignBuffer(xmlBody);
						documentSendManager.SetXMLBodySignature(xmlBodySign);

						// The PDF body is fetched and signed only when the detail level counts as
						// empty or unspecified.
						if (DS.OIDExtensions.IsEmptyOrUnspecified(detailLevel))
						{
							using (var pdfBody = documentSendManager.GetPDFBody())
							{
								var pdfBodySign = digitalSignProducer.SignStream(pdfBody);
								documentSendManager.SetPDFSignature(pdfBodySign);
							}
						}

						// Send runs only after the signatures have been attached.
						documentSendManager.Send();
					}
				}
				else
				{

					foreach (var correspondent in correspondents)
					{
						var correspondents2 = new[] {correspondent};
						using (var documentSendManager = documentManager.CreateSendManager(documentId, detailLevel, fileIds, 
							correspondents2, multiside, signAuthors))
						{
							byte[] xmlBodySign;

							var xmlBody = documentSendManager.GetXMLBody();

							xmlBodySign = digitalSignProducer.SignBuffer(xmlBody);
							documentSendManager.SetXMLBodySignature(xmlBodySign);

							if (DS.OIDExtensions.IsEmptyOrUnspecified(detailLevel))
							{
								using (var pdfBody = documentSendManager.GetPDFBody())
								{
									var pdfBodySign = digitalSignProducer.SignStream(pdfBody);
									documentSendManager.SetPDFSignature(pdfBodySign);
								}
							}

							documentSendManager.Send();
						}
					}
				}

			}

			// If a send in the loop throws, the exception propagates, and the correspondents
			// already handled have had their Send called.
			return true;
		}

	}
}
