using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using EdiExchangeService;
using JalmeZo.ClientPluginJobs;
using Xunit;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using EDISchema = Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using EDMS = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using ObjectWithAttachedFile = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile;
using ObjectWithDigitalSignatures = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures;
using ObjectDigitalSignature = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.ObjectDigitalSignature;
using DSType = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.DSType;
using SignatureSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using SX = System.Security.Cryptography.X509Certificates;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace Dravodor.JalmeZo.EDI.Plugin.Tests
{
	// The EDI send (176's card DocumentFormOutgoing, its Send command, Send/Sender.cs): an EDI operator of a department with EDI
	// enabled, whose EDI URL is the replacement of the provider's exchange service (stubs/EdiExchangeService), sends an outgoing
	// document whose attached PDF they signed to its correspondent (a counterparty with an EDRPOU code), with the OBTELIX provider
	// (198) chosen in the providers dictionary; its module's stand-in signs in PKCS#7 with the user's certificate (a PFX that the
	// setting OBTELIX_CERTIFICATE names). The user opens the document's window, clicks its "PTAH send records" tab (176's card) and its
	// Send, and accepts the send dialog (SendForm2) with their signature checked, 002 has the service make the document's XML body and PDF view
	// (makexmldoc), the plug-in signs both, 002 merges each with its signature into one PKCS#7 package (155 P7sFileMerge), makes the
	// sent record and its queue hands the packages to the service (send), which splits and verifies them.
	public class SendJobTests : IClassFixture<EDIClient>, IDisposable
	{
		const string DigitalSignature = "Digital signature", DigitalSignatureProject = "Dravodor.JalmeZo.ExternalModules.DigitalSignature";
		const string Edms = "Dravodor.JalmeZo.ExternalModules.EDMS.Components";
		// 002's operators' group (its groups data file), which the user must belong to to send (002 UserGroupValidator).
		static readonly DS.OID EDIOperators = OIDs.FromString("000000005D9F1C7E832C493E8CEB2B5BA639113E");
		// The providers dictionary's OBTELIX and Microsoft providers (134's providers XML).
		static readonly DS.OID OBTELIX = OIDs.FromString("00000000A825851EA21340D5B3386EDCF0A7777E");
		static readonly DS.OID MicrosoftProvider = SignatureSchema.Providers.Microsoft.Objects.Provider;

		readonly EDIClient _Client;
		readonly Assembly _Plugin;
		readonly ExchangeService _Service = new ExchangeService();
		readonly string _Suffix = Guid.NewGuid().ToString("N").Substring(0, 8);

		public SendJobTests(EDIClient client)
		{
			_Client = client;
			// The EDMS module (034) deploys the department's EDMS extender (its registration folder) as it starts; the business-logic
			// module (134) has deployed its digital-signature schema (signature types, the providers dictionary's Microsoft and OBTELIX providers).
			_Client.StartEmbedded("EDMS", Edms);
			_Plugin = PluginClient.LoadPlugin("Dravodor.JalmeZo.EDI.Plugin");
		}

		Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager Data
		{
			get { return _Client.Session.Session.ObjectDataManager; }
		}

		static string NewEdrpou()
		{
			return (Math.Abs(Guid.NewGuid().GetHashCode()) % 90000000 + 10000000).ToString();
		}

		/// <summary>A department with EDI enabled at the service's URL, its registration folder and its encryption certificate.</summary>
		DS.OID EDIDepartment(string edrpou, Mono.Security.X509.X509Certificate certificate, out DS.OID folder)
		{
			DS.OID department = OIDs.NewOID();
			using (var businessLogic = (IBusinessLogic2)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface(BusinessLogicClient.ModuleName, "Business logic 2"))
				businessLogic.DepartmentManagement.Create(BL.DepartmentDictionary.Folder.OID, department, BL.Department.Category.OID, BL.Templates.Department, "EDI sender " + _Suffix);
			folder = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
				ObjectPropertyBuilder.Create(BL.Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("Incoming (registration) " + _Suffix, ObjectsSchema.PropertyTags.DisplayName));
			Data.SetProperties(department, new[] {
				ObjectPropertyBuilder.Create(folder, EDMS.PropertyTags.Department_EDMS.InboxFolderForRegistration),
				ObjectPropertyBuilder.Create(true, EDISchema.Settings.IntegrationEnabled.Tag),
				ObjectPropertyBuilder.Create(_Service.Url + "/", EDISchema.Settings.URL.Tag),
				ObjectPropertyBuilder.Create(edrpou, EDISchema.Settings.Edrpou.Tag),
				ObjectPropertyBuilder.Create(certificate.RawData, EDISchema.Settings.CryptingCertificate.Tag),
				ObjectPropertyBuilder.Create(((RSACryptoServiceProvider)certificate.RSA).ExportCspBlob(true), EDISchema.Settings.CryptingPrivateKey.Tag) });
			return department;
		}

		/// <summary>
		/// The outgoing document type: a category of the test's own that takes the EDI outgoing document (002's extender, whose send
		/// records 176's card shows) and attached files, as the EDMS module's outgoing letter would take them.
		/// </summary>
		DS.OID OutgoingDocumentType()
		{
			string oid = "00000004" + Guid.NewGuid().ToString("N").ToUpperInvariant(), name = "Tests.EDI outgoing act " + _Suffix;
			string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><ArrayOfCategoryDescriptionXml xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" "
				+ "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><CategoryDescriptionXml><Name>" + name + "</Name><DisplayName>" + name + "</DisplayName><CategoryOID>"
				+ oid + "</CategoryOID><Attributes /><ParentCategoryOIDs><string>0000000453EFA662FED94F509E5A5B8DCF3AD60F</string>"
				+ "<string>00000004057372B535F340EF8838F83FDA87273B</string></ParentCategoryOIDs></CategoryDescriptionXml></ArrayOfCategoryDescriptionXml>";
			using (var stream = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(new MemoryStream(Encoding.UTF8.GetBytes(xml))))
				Data.CategoriesManager.Deployer.Import(stream, false);
			return OIDs.FromString(oid);
		}

		/// <summary>An outgoing document of the sender to its correspondent (a counterparty with an EDRPOU code).</summary>
		DS.OID OutgoingDocument(DS.OID type, string correspondentEdrpou)
		{
			DS.OID correspondent = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
				ObjectPropertyBuilder.Create(BL.Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("Counterparty " + _Suffix, ObjectsSchema.PropertyTags.DisplayName),
				ObjectPropertyBuilder.Create(correspondentEdrpou, EDMS.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE));
			return Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
				ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("Act " + _Suffix, ObjectsSchema.PropertyTags.DisplayName),
				ObjectPropertyBuilder.Create(new[] { correspondent }, EDMS.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS));
		}

		/// <summary>A PDF attached to the document.</summary>
		DS.OID AttachPdf(DS.OID document, out byte[] content)
		{
			string fileName = "Act " + _Suffix + ".pdf";
			DS.OID file = Data.CreateObject(document, ObjectWithAttachedFile.Attributes.AttachedFiles.Tag,
				ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(fileName, ObjectsSchema.PropertyTags.DisplayName),
				ObjectPropertyBuilder.Create(fileName, Attachment.PR_ATTACH_LONG_FILENAME));
			using (var stream = Data.UpdateBinaryStream(file, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
			{
				content = Encoding.ASCII.GetBytes("%PDF-1.4\n% Act " + _Suffix + "\n%%EOF\n");
				stream.Write(content, 0, content.Length);
			}
			return file;
		}

		/// <summary>A self-signed RSA certificate with its private key, put in the user's personal store (Mono's own store).</summary>
		static SX.X509Certificate2 MakeCertificate(out Mono.Security.X509.X509Certificate stored)
		{
			// Mono's PKCS#12 import (the PFX the OBTELIX stand-in reads) keeps no private key one of whose CRT parameters begins with a
			// zero byte (a random 2048-bit key about once in forty): such a key is drawn again.
			RSACryptoServiceProvider key;
			RSAParameters parameters;
			do
			{
				key = new RSACryptoServiceProvider(2048);
				parameters = key.ExportParameters(true);
			}
			while (new[] { parameters.D, parameters.P, parameters.Q, parameters.DP, parameters.DQ, parameters.InverseQ }.Any(p => p[0] == 0));
			var builder = new Mono.Security.X509.X509CertificateBuilder(3)
			{
				SerialNumber = Guid.NewGuid().ToByteArray(),
				IssuerName = "CN=EDI send job test",
				SubjectName = "CN=EDI send job test",
				NotBefore = DateTime.Now.AddDays(-1),
				NotAfter = DateTime.Now.AddDays(30),
				SubjectPublicKey = key,
				Hash = "SHA256",
			};
			stored = new Mono.Security.X509.X509Certificate(builder.Sign(key)) { RSA = key };
			Mono.Security.X509.X509StoreManager.CurrentUser.Open("MY", true).Import(stored);
			return new SX.X509Certificate2(stored.RawData);
		}

		static string[] KeyPairs()
		{
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "keypairs");
			return Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
		}

		static System.Collections.Generic.IEnumerable<Control> All(Control parent)
		{
			return new[] { parent }.Concat(parent.Controls.Cast<Control>().SelectMany(All));
		}

		/// <summary>
		/// The document's window with 176's card (DocumentFormOutgoing, the page of its send records) in front, and its Send command
		/// started as the user clicks it (it shows modal dialogs: the send dialog, then its message or the error).
		/// </summary>
		IWindowForm OpenCardAndSend(DS.OID document, out Func<Exception> started)
		{
			IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, document, null, true));
			_Client.WaitForWindow(window);
			// The user clicks the window's "PTAH send records" tab: its page is 176's card.
			var card = (Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.IObjectContainerInplaceForm)_Client.OnUi(() =>
			{
				TabPage page = All(window.Form).OfType<TabPage>().Single(p => p.Text == EDISchema.DocumentOutgoing.Attributes.Records.Name);
				((TabControl)page.Parent).SelectedTab = page;
				Control form = Assert.Single(page.Controls.Cast<Control>());
				Assert.Equal("DocumentFormOutgoing", form.GetType().Name);
				return form;
			});
			string send = (string)_Plugin.GetType("Dravodor.JalmeZo.EDI.Plugin.DocumentFormOutgoing", true).GetField("ActionSendName").GetValue(null);
			PluginClient.WaitUntil(30, () => _Client.OnUi(() => card.ActionManager.FindFUISAction(send)?.Enabled == true),
				() => "no enabled Send among " + string.Join(", ", _Client.OnUi(() => card.ActionManager.FUISActions.Select(a => a.Name))));
			started = _Client.BeginOnUi(() => card.ActionManager.FindFUISAction(send).Do());
			return window;
		}

		[Fact]
		public void ADocumentSentWithTheOBTELIXProviderReachesTheServiceSignedInPkcs7()
		{
			DS.OID user = _Client.Session.Session.AccessControlManager.RoleManager.ActAsUserOID;
			string senderEdrpou = NewEdrpou(), recipientEdrpou = NewEdrpou();
			string[] keyPairs = KeyPairs();
			Mono.Security.X509.X509Certificate stored;
			SX.X509Certificate2 certificate = MakeCertificate(out stored);
			// The user's certificate and key, in the PFX that the OBTELIX module's setting names.
			string pfx = Path.Combine(Path.GetTempPath(), "obtelix-" + _Suffix + ".pfx");
			var p12 = new Mono.Security.X509.PKCS12 { Password = _Suffix };
			p12.AddCertificate(stored);
			p12.AddPkcs8ShroudedKeyBag(stored.RSA);
			p12.SaveToFile(pfx);
			Environment.SetEnvironmentVariable("OBTELIX_CERTIFICATE", pfx);
			Environment.SetEnvironmentVariable("OBTELIX_PASSWORD", _Suffix);
			DS.OID folder;
			DS.OID department = EDIDepartment(senderEdrpou, stored, out folder);
			// The user is an employee of the sending department and an EDI operator.
			Data.SetProperties(user, ObjectPropertyBuilder.Create(BL.Employee.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID));
			Data.AddChild(user, BL.Employee.Attributes.Department.Tag, department);
			var users = _Client.Session.Session.AccessControlManager;
			if (!users.UserManagment.IsUserInGroup(user, EDIOperators))
				users.GroupManagment.AddUsers(EDIOperators, user);
			try
			{
				// The OBTELIX provider, chosen as the dictionary's default provider (as 099's provider choice sets it).
				Data.SetProperties(SignatureSchema.Objects.ProvidersDictionary, new[] { ObjectPropertyBuilder.Create(OBTELIX, SignatureSchema.PropertyTags.DefaultProvider) });

				byte[] content;
				DS.OID type = OutgoingDocumentType();
				DS.OID document = OutgoingDocument(type, recipientEdrpou);
				DS.OID file = AttachPdf(document, out content);
				// The user's detached signature of the PDF (a .p7s of the file's content, made with the plug-in's own signing and the
				// chosen provider), recorded on the file as the digital-signature module (018 Import/Sign/SignatureRecord) records an
				// imported .p7s.
				object producer = Activator.CreateInstance(_Plugin.GetType("Dravodor.JalmeZo.EDI.Plugin.DigitalSign.DigitalSignProducer", true), _Client.Session);
				var signature = (byte[])producer.GetType().GetMethod("SignBuffer").Invoke(producer, new object[] { content });
				string fileName = Data.GetProperties(file, Attachment.PR_ATTACH_LONG_FILENAME)[0].Value.GetstrVal();
				Data.CreateObject(file, ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag,
					ObjectPropertyBuilder.Create(SignatureSchema.DigitalSignature.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create(fileName, ObjectsSchema.PropertyTags.DisplayName),
					ObjectPropertyBuilder.Create(fileName + ".p7s", SignatureSchema.DigitalSignature.Attributes.SeparateSignatureFile.Tag),
					ObjectPropertyBuilder.Create(file, SignatureSchema.DigitalSignature.Attributes.SignedObject.Tag),
					ObjectPropertyBuilder.Create(signature, SignatureSchema.DigitalSignature.Attributes.Signature.Tag),
					ObjectPropertyBuilder.Create(new[] { "Body" }, SignatureSchema.DigitalSignature.Attributes.SignedObjectAttributes.Tag),
					ObjectPropertyBuilder.Create(new[] { "Body" }, SignatureSchema.DigitalSignature.Attributes.SignedObjectAttributesDisplayNames.Tag),
					ObjectPropertyBuilder.Create(DSType.Objects.AttachedFileID, ObjectDigitalSignature.Attributes.DSType.Tag),
					ObjectPropertyBuilder.Create(user, SignatureSchema.DigitalSignature.Attributes.SignatureAuthor.Tag));

				// The document type's EDI template (176's document type settings form stores it on the type): its form code and owner.
				Data.SetProperties(type, new[] {
					ObjectPropertyBuilder.Create("J1201001", EDISchema.DocumentTypeExtender.Attributes.TemplateCode.Tag),
					ObjectPropertyBuilder.Create("1", EDISchema.DocumentTypeExtender.Attributes.TemplateVersion.Tag),
					ObjectPropertyBuilder.Create(senderEdrpou, EDISchema.DocumentTypeExtender.Attributes.EDRPOUTemplateOwner.Tag) });

				// The user sends from the document's card: the send dialog opens with their signature checked and they accept it; the
				// card tells them the document was sent.
				Func<Exception> started;
				IWindowForm window = OpenCardAndSend(document, out started);
				try
				{
					Form dialog = _Client.WaitForForm(f => f.GetType().Name == "SendForm2" && f.Visible, 120, started);
					_Client.OnUi(() =>
					{
						Assert.Equal(1, PluginClient.Find<CheckedListBox>(dialog, "_CheckedListBoxSigns").CheckedItems.Count);
						PluginClient.Find<Button>(dialog, "_ButtonOK").PerformClick();
					});
					string[] messages = new string[0], errors = new string[0];
					PluginClient.WaitUntil(120, () => (messages = _Client.TakeShownMessages()).Length > 0 || (errors = _Client.TakeShownErrors()).Length > 0 || started() != null);
					Assert.True(started() == null && errors.Length == 0, started() + string.Join("\n", errors));
					Assert.Contains(messages, m => m.EndsWith("The document is sent."));
				}
				finally
				{
					_Client.OnUi(() => window.Form.Close());
				}

				// The service took the package (its body and PDF split with 155, their signatures verified) for the correspondent.
				Package package = null;
				PluginClient.WaitUntil(120, () => (package = _Service.Packages.FirstOrDefault(p => p.RcvEdrpou == recipientEdrpou)) != null,
					() => "the service was asked: " + string.Join(", ", _Service.Requests) + "; the sent records' errors: " + string.Join(", ",
						Data.GetChildren(document, EDISchema.DocumentOutgoing.Attributes.Records.Tag).Select(r => Data.GetProperties(r, EDISchema.BaseRecord.Attributes.ErrorText.Tag)[0])
						.Select(e => e.PropertyTag.Type == EDISchema.BaseRecord.Attributes.ErrorText.Tag.Type ? e.Value.GetstrVal() : "none"))
					+ "; the server's output: " + _Client.Server.Output);
				string xml = Encoding.UTF8.GetString(package.Xml);
				Assert.Contains("<EDRPOU>" + senderEdrpou + "</EDRPOU>", xml);
				Assert.Contains("<DOCNAME>Act " + _Suffix + "</DOCNAME>", xml);
				Assert.Contains("<CHARCODE>J1201001</CHARCODE>", xml);
				// The body is signed by the user's certificate.
				var body = new System.Security.Cryptography.Pkcs.SignedCms();
				body.Decode(Convert.FromBase64String(package.MedocBody));
				Assert.Equal(certificate.Thumbprint, Assert.Single(body.SignerInfos.Cast<System.Security.Cryptography.Pkcs.SignerInfo>()).Certificate.Thumbprint);
				// The sent record gets its status: sent, under the service's name of the package.
				DS.OID record = Assert.Single(Data.GetChildren(document, EDISchema.DocumentOutgoing.Attributes.Records.Tag));
				DS.ObjectProperty[] status = null;
				PluginClient.WaitUntil(60, () => OIDs.Equals((status = Data.GetProperties(record, ObjectsSchema.PropertyTags.ObjectCategoryOID,
					EDISchema.BaseRecord.Attributes.ResultUniqueFileName.Tag))[0].Value.GetoidVal(), EDISchema.SendRecordSent.Category.ID));
				Assert.Equal(package.FileName, status[1].Value.GetstrVal());
			}
			finally
			{
				Data.SetProperties(SignatureSchema.Objects.ProvidersDictionary, new[] { ObjectPropertyBuilder.Create(MicrosoftProvider, SignatureSchema.PropertyTags.DefaultProvider) });
				Environment.SetEnvironmentVariable("OBTELIX_CERTIFICATE", null);
				File.Delete(pfx);
				Data.RemoveChild(user, BL.Employee.Attributes.Department.Tag, department);
				Mono.Security.X509.X509StoreManager.CurrentUser.Open("MY", true).Remove(stored);
				foreach (string keyPair in KeyPairs().Except(keyPairs))
					File.Delete(keyPair);
			}
		}

		// A document with no files has nothing to sign: the card's Send asks 002 for the send's prerequisites, which refuses the
		// document (its DocumentWithoutFiles error), and the card shows that refusal in its error window before any send dialog; nothing
		// is sent.
		[Fact]
		public void ADocumentWithNoFilesIsRefusedByTheCardBeforeTheSendDialog()
		{
			DS.OID document = OutgoingDocument(OutgoingDocumentType(), NewEdrpou());
			Func<Exception> started;
			IWindowForm window = OpenCardAndSend(document, out started);
			try
			{
				string[] errors = new string[0];
				PluginClient.WaitUntil(60, () => (errors = _Client.TakeShownErrors()).Length > 0 || started() != null);
				Assert.Null(started());
				// 002's DocumentWithoutFiles text.
				Assert.Contains(errors, e => e.StartsWith("В заявке отсутствуют файлы."));
				Assert.DoesNotContain(_Client.OpenForms(), f => f.GetType().Name == "SendForm2");
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
			Assert.Empty(Data.GetChildren(document, EDISchema.DocumentOutgoing.Attributes.Records.Tag));
		}

		/// <summary>A signed pack as another organisation's EDI client sends it: a PKCS#7 SignedData holding the data (no signer here).</summary>
		static string Pack(string dataB64)
		{
			var writer = new System.Formats.Asn1.AsnWriter(System.Formats.Asn1.AsnEncodingRules.DER);
			using (writer.PushSequence())
			{
				writer.WriteObjectIdentifier("1.2.840.113549.1.7.2");
				using (writer.PushSequence(new System.Formats.Asn1.Asn1Tag(System.Formats.Asn1.TagClass.ContextSpecific, 0)))
				using (writer.PushSequence())
				{
					writer.WriteInteger(1);
					using (writer.PushSetOf()) { }
					using (writer.PushSequence())
					{
						writer.WriteObjectIdentifier("1.2.840.113549.1.7.1");
						using (writer.PushSequence(new System.Formats.Asn1.Asn1Tag(System.Formats.Asn1.TagClass.ContextSpecific, 0)))
							writer.WriteOctetString(Convert.FromBase64String(dataB64));
					}
					using (writer.PushSetOf()) { }
				}
			}
			return Convert.ToBase64String(writer.Encode());
		}

		// The EDI receive (002's incoming-documents task, 020 DocumentsTask, run as the client's task command runs it): another
		// organisation's EDI client makes a document at the service and sends it to the EDRPOU code of a department with EDI enabled
		// (its encryption certificate set on the settings page); the task's downloader takes the package from the service (rcv) and
		// its processor files it as an incoming document in the department's registration folder and acknowledges it (rcvdocok).
		[Fact]
		public void APackageSentToADepartmentIsTakenInByItsIncomingDocumentsTask()
		{
			string senderEdrpou = NewEdrpou(), recipientEdrpou = NewEdrpou();
			string[] keyPairs = KeyPairs();
			Mono.Security.X509.X509Certificate stored;
			MakeCertificate(out stored);
			try
			{
				DS.OID folder;
				DS.OID department = EDIDepartment(recipientEdrpou, stored, out folder);
				Data.CreateObject(department, EDISchema.Settings.EncryptionCertificates.Tag,
					ObjectPropertyBuilder.Create(EDISchema.EncryptionСertificate.Category.ID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("Encryption certificate " + _Suffix, ObjectsSchema.PropertyTags.DisplayName),
					ObjectPropertyBuilder.Create(stored.RawData, EDISchema.EncryptionСertificate.Attributes.CryptingCertificate.Tag),
					ObjectPropertyBuilder.Create(((RSACryptoServiceProvider)stored.RSA).ExportCspBlob(true), EDISchema.EncryptionСertificate.Attributes.CryptingPrivateKey.Tag));

				// The EDMS correspondents' dictionary (096 Dictionaries.KorrespondentsDictionary), where the processor files the sender as a
				// counterparty (the EDMS correspondent category): the EDMS module (034) deploys both as it starts.
				_Client.StartEmbedded("EDMS", Edms);

				var other = new Dravodor.JalmeZo.ExternalModules.EDI.Core.Request(_Service.Url, new System.Net.Http.HttpClient());
				string message, xmlB64, pdfB64, requestJson;
				Assert.Equal(0, other.MakeXMLDoc(senderEdrpou, null, "Other organisation", "Invoice " + _Suffix, senderEdrpou, "1", "J1201001", 0, false, false,
					"", "", "Invoice text", null, null, out message, out xmlB64, out pdfB64, out requestJson));
				string fileName; long? docVer; string sendJson, answerJson;
				Assert.Equal(0, other.Send(senderEdrpou, "Other organisation", null, recipientEdrpou, null, "cert", "key", null, Pack(xmlB64),
					"Invoice " + _Suffix + ".pdf", Pack(pdfB64), null, null, out message, out fileName, out docVer, out sendJson, out answerJson));

				// The task takes in the documents of every department with EDI enabled: those other jobs left enabled at an address that
				// does not answer here are switched off, so that only this service is asked.
				var enabled = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resAND.ConstVal,
					new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(EDISchema.Settings.IntegrationEnabled.Tag, true, DS.relopEQ.ConstVal));
				foreach (DS.OID enabledDepartment in Data.GetChildren(new[] { BL.DepartmentDictionary.Folder.OID }, new[] { BL.DepartmentDictionary.Attributes.AllDepartments.Tag }, enabled))
					if (!OIDs.Equals(enabledDepartment, department))
						Data.SetProperties(enabledDepartment, new[] { ObjectPropertyBuilder.Create(false, EDISchema.Settings.IntegrationEnabled.Tag) });
				// The processor takes the files' signatures through the digital-signature module (018) before it acknowledges the
				// package: 018 runs in the server's embedded loader beside EDI.
				_Client.StartEmbedded(DigitalSignature, DigitalSignatureProject);
				_Client.Session.Session.TaskManager.ExecuteTask(EDISchema.DocumentsTask.ID);

				// The task's downloader takes the package from the service (rcv) and its processor files it in the department's
				// registration folder as an incoming document from the sender, who becomes a counterparty of the correspondents' dictionary.
				DS.OID[] incoming = null;
				PluginClient.WaitUntil(120, () => (incoming = Data.GetChildren(new[] { folder }, new[] { BL.Folder.Attributes.Documents.Tag }, default(DS.TableRestriction))).Length > 0,
					() => "the service was asked: " + string.Join(", ", _Service.Requests) + "; the server's output: " + _Client.Server.Output);
				Assert.Contains("/ptn/rcv", _Service.Requests);
				DS.ObjectProperty[] taken = Data.GetProperties(Assert.Single(incoming), EDISchema.DocumentIncoming.Attributes.Edrpou.Tag,
					EDISchema.DocumentIncoming.Attributes.EDMS_FIELD_KORRESPONDENT.Tag);
				Assert.Equal(senderEdrpou, taken[0].Value.GetstrVal());
				Assert.Equal(senderEdrpou, Data.GetProperties(taken[1].Value.GetoidVal(), EDMS.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE)[0].Value.GetstrVal());
				// Then it acknowledges the package (rcvdocok).
				PluginClient.WaitUntil(60, () => _Service.Requests.Contains("/ptn/rcvdocok"),
					() => "the service was asked: " + string.Join(", ", _Service.Requests) + "; the server's output: " + _Client.Server.Output);
			}
			finally
			{
				// The other jobs run without 018, as before.
				IManager modules = _Client.Session.Session.ExternalModulesManager;
				ExternalModuleInformation signature = modules.GetExternalModules().FirstOrDefault(m => m.UniqueName == DigitalSignature);
				if (signature != null)
				{
					if (signature.Status == ExternalModuleInformation.StatusEnum.Started)
						modules.StopExternalModule(signature.ObjectID);
					modules.UnregisterExternalModule(signature.ObjectID);
				}
				Mono.Security.X509.X509StoreManager.CurrentUser.Open("MY", true).Remove(stored);
				foreach (string keyPair in KeyPairs().Except(keyPairs))
					File.Delete(keyPair);
			}
		}

		public void Dispose()
		{
			_Service.Dispose();
		}
	}
}
