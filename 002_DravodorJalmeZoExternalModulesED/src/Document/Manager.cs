/*
 * Serves document operations for one user: it builds send managers, gathers what a send needs,
 * stores an EDI password on a department and deletes a receipt on the provider's server. Each
 * instance makes its own in-memory RSA key pair. The client gets the public key, sends a password
 * scrambled with it, and the setter decrypts it and re-encrypts it with the server decryptor.
 * ApplyEDIPasswordToDepartment then writes that result, so the setter has to be called on the same
 * instance first. The admin session feeds send managers, and the user session supplies the user
 * OID and receives the password.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.DocumentSigns;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.SinglePackCreation;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.Ready;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.Send;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.UserGroup;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Record;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.Make;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.TemplateLibrary;

using System.Security.Cryptography;
using System.Net.Http;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document
{
	/// <summary>
	/// Реализация IDocumentManager.
	/// </summary>
	internal class Manager : DisposableMarshalByRefObject, IDocumentManager, IPasswordChanger
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="sessionAdmin">Сессия АРМа Администратора.</param>
		/// <param name="sessionUser">Сессия пользователя.</param>
		/// <param name="decryptor">Декриптор пароля к ЭЦП.</param>
		/// <param name="sentRecordCreator">Провайдер для создания записей.</param>
		/// <param name="queue">Очередь.</param>
		/// <param name="departmentFactory">Фабрика департаментов EDI.</param>
		/// <param name="xmlBodyAndPDFCreator">Провайдер для создания XML-тела и прилагаемого PDF.</param>
		/// <param name="filesWithSignatures">Провайдер для загрузки файлов с подписями.</param>
		/// <param name="corrSendValidator">Валидатор выбранных корреспондентов для отправки.</param>
		/// <param name="userGroupValidator">Валидатор разрешения подписи и отправки.</param>
		/// <param name="documentDigitalSignaturesLoader">Загрузчик подписей к документу.</param>
		/// <param name="httpClient">HTTP-клиент.</param>
		/// <exception cref="ArgumentNullException">sessionAdmin-NULL.</exception>
		/// <exception cref="ArgumentNullException">sessionUser-NULL.</exception>
		/// <exception cref="ArgumentNullException">decryptor-NULL.</exception>
		/// <exception cref="ArgumentNullException">sentRecordCreator-NULL.</exception>
		/// <exception cref="ArgumentNullException">queue-NULL.</exception>
		/// <exception cref="ArgumentNullException">xmlBodyAndPDFCreator-NULL.</exception>
		/// <exception cref="ArgumentNullException">filesWithSignatures-NULL.</exception>
		public Manager(ISession sessionAdmin, ISession sessionUser, IDecryptor decryptor,
				IRecordCreator sentRecordCreator, TemplateLibrary.Queue.IQueue queue, DepartmentFactory departmentFactory,
				IXMLBodyAndPDFCreator xmlBodyAndPDFCreator, IFilesWithSignatures2 filesWithSignatures, ICorrespondentsSendValidator corrSendValidator,
				IUserGroupValidator userGroupValidator, IDocumentDigitalSignaturesLoader documentDigitalSignaturesLoader, HttpClient httpClient)
		{
			// Every dependency except the department factory is checked for null here, so a
			// missing one fails at construction and not at first use.
			_Session = sessionAdmin ?? throw new ArgumentNullException(nameof(sessionAdmin));
			_SessionUser = sessionUser ?? throw new ArgumentNullException(nameof(sessionUser));
			_Decryptor = decryptor ?? throw new ArgumentNullException(nameof(decryptor));
			_RecordCreator = sentRecordCreator ?? throw new ArgumentNullException(nameof(sentRecordCreator));
			_Queue = queue ?? throw new ArgumentNullException(nameof(queue));
			_DepartmentFactory = departmentFactory;
			_XmlBodyAndPDFCreator = xmlBodyAndPDFCreator ?? throw new ArgumentNullException(nameof(xmlBodyAndPDFCreator));
			_FilesWithSignatures = filesWithSignatures ?? throw new ArgumentNullException(nameof(filesWithSignatures));
			_CorrespondentsSendValidator = corrSendValidator ?? throw new ArgumentNullException(nameof(corrSendValidator));
			_UserGroupValidator = userGroupValidator ?? throw new ArgumentNullException(nameof(userGroupValidator));
			_DocumentDigitalSignaturesLoader = documentDigitalSignaturesLoader ?? throw new ArgumentNullException(nameof(documentDigitalSignaturesLoader));
			// The key pair lives only in memory because persistence is turned off, and each
			// Manager gets a new pair, so a password scrambled with one instance's public key can
			// be read only by that instance.
			_RSA = (RSACryptoServiceProvider)RSA.Create(ScramblingAlgorithmName);
			_RSA.PersistKeyInCsp = false;

			// The acting user OID is captured once and reused by every later send and department
			// lookup of this instance.
			_UserID = _SessionUser.AccessControlManager.RoleManager.ActAsUserOID;
			_HttpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
		}


		#region IMarshalByRefObjectWIthScrimble

		/// <see cref="ApplicationServer.AccessControl.IPasswordChanger.ScramblingAlgorithmName"/>
		public string ScramblingAlgorithmName
		{
			get { return "RSA"; }
		}

		/// <see cref="ApplicationServer.AccessControl.IPasswordChanger.ScramblingKeyXmlString"/>
		public string ScramblingKeyXmlString
		{
			// Passing false exports only the public parameters, so the private key never leaves
			// the server.
			get { return _RSA.ToXmlString(false); }
		}

		/// <see cref="ApplicationServer.AccessControl.IPasswordChanger.ScrambledPassword"/>
		public byte[] ScrambledPassword
		{
			set
			{
				// Decrypt uses PKCS#1 v1.5 padding (the false argument), and the bytes are read as
				// UTF-8; data not encrypted with this instance's public key makes Decrypt throw,
				// and the stored password is then left unchanged.
				string pwdStr = new string(System.Text.Encoding.UTF8.GetChars(_RSA.Decrypt(value, false)));
				// Each assignment replaces the previous password; only the server-side encrypted
				// form is kept, never the plain text.
				_EncryptedByServerPassword = _Decryptor.Encrypt(pwdStr);
			}
		}
		/// <summary>
		/// Null until ScrambledPassword is set; ApplyEDIPasswordToDepartment refuses to run while
		/// it is null or empty.
		/// </summary>
		private byte[] _EncryptedByServerPassword;
		private readonly RSACryptoServiceProvider _RSA;
		#endregion
		#region Ready

		/// <see cref="IDocumentManager.GetDocumentSendPrerequisites"/>
		public DocumentValidationResult GetDocumentSendPrerequisites(OID documentID)
		{
			// Nothing is sent here and no permission check is made; the two loaders' results are
			// only merged into one result for the caller.
			var corrForSend = _CorrespondentsSendValidator.GetCorrespondentsAndSendMode(documentID);
			var docSigns = _DocumentDigitalSignaturesLoader.GetDocumentSignedFiles(documentID);
			return new DocumentValidationResult()
			{
				Correspondends = corrForSend.Correspondends,
				MultisideMode = corrForSend.MultisideMode,
				SignAuthors = docSigns.SignAuthors,
				ViewFiles = docSigns.ViewFiles,
				OtherFiles = docSigns.OtherFiles,
			};
		}
		#endregion

		#region Send

		/// <see cref="IDocumentManager.CreateSendManager"/>
		/// <exception cref="ArgumentNullException">dep-NULL.</exception>
		public IDocumentSendManager CreateSendManager(OID documentID, OID viewFileID, OID[] additionalFilesIDs, OID[] correspondentsIDs, bool multiSideMode, OID[] signatureAuthorsIDs)
		{
			// Differs from CreateWebClientSendManager only in the final flag handed to
			// DocumentSendManager.
			return _CreateSendManager(documentID, viewFileID, additionalFilesIDs, correspondentsIDs, multiSideMode, signatureAuthorsIDs, false);
		}

		/// <see cref="IDocumentManager.CreateWebClientSendManager"/>
		/// <exception cref="ArgumentNullException">dep-NULL.</exception>
		public IDocumentSendManager CreateWebClientSendManager(OID documentID, OID viewFileID, OID[] additionalFilesIDs, OID[] correspondentsIDs, bool multiSideMode, OID[] signatureAuthorsIDs)
		{
			return _CreateSendManager(documentID, viewFileID, additionalFilesIDs, correspondentsIDs, multiSideMode, signatureAuthorsIDs, true);
		}

		private IDocumentSendManager _CreateSendManager(OID documentID, OID viewFileID, OID[] additionalFilesIDs, OID[] correspondentsIDs, bool multiSideMode, OID[] signatureAuthorsIDs, bool isFromWebClient)
		{
			// The permission check comes first, before signatures are loaded and the department is
			// resolved for the acting user.
			_UserGroupValidator.ValidateUserAllowedSendDocument(_UserID);
			var docSigns = _DocumentDigitalSignaturesLoader.GetDocumentSignedFiles(documentID);
			var dep = _DepartmentFactory.GetDepartment(_UserID);

			var manObj = _Session.ObjectDataManager;
			var manTrans = _Session.TransactionManager;
			// The data and transaction managers come from the admin session, while the user OID
			// and department belong to the user session.
			return new DocumentSendManager(manObj, manTrans, documentID, viewFileID, additionalFilesIDs, _UserID, dep, correspondentsIDs, multiSideMode, docSigns, signatureAuthorsIDs, _XmlBodyAndPDFCreator, _RecordCreator, _Queue, _FilesWithSignatures, isFromWebClient);
		}
		#endregion

		#region Settings
		/// <see cref="IDocumentManager.ApplyEDIPasswordToDepartment"/>
		/// <exception cref="ApplicationException">_EncryptedByServerPassword not set.</exception>
		public void ApplyEDIPasswordToDepartment(OID departmentID)
		{
			if (_EncryptedByServerPassword == null || _EncryptedByServerPassword.Length == 0)
			{
				throw new ApplicationException("_EncryptedByServerPassword not set");
			}
			// The already encrypted bytes are stored as a binary property under the password key
			// tag, written through the user session.
			var binarProp = ObjectPropertyBuilder.Create(_EncryptedByServerPassword, Settings.PasswordKey.Tag);
			_SessionUser.ObjectDataManager.SetProperties(departmentID, new[] { binarProp });
		}
		#endregion

		#region DocumentReceive

		/// <see cref="IDocumentManager.DeletingReceipt"/>
		/// <exception cref="ApplicationException">Не выбран сертификат от провайдера.</exception>
		public void DeletingReceipt(OID departmentOID, string fileNameUniqueName, string receiptUniqueName)
		{
			var department = _DepartmentFactory.GetDepartmentInfo(departmentOID);

			// The request client is bound to the department's own URL and shares the HttpClient
			// given to the constructor.
			var requestClient = new Request(department.URL, _HttpClient);

			// Both the crypting certificate and at least one encryption certificate must be set
			// before a default one is searched for.
			if (department.CryptingCertificate == null || department.EncryptionCertificates == null || department.EncryptionCertificates.Length == 0)
			{
				throw new ApplicationException(String.Format(Resource.NotSelectedCertError, department.Name));
			}

			var strCertificate = string.Empty;
			var strPrivateKey = string.Empty;
			var strPassword = string.Empty;
			var IsUseDefault = false;
			// The first entry marked UseDefault wins: with three entries where the second and
			// third are marked, the second one's certificate, key and password are used.
			for (var i = 0; i < department.EncryptionCertificates.Length; i++)
			{
				if (department.EncryptionCertificates[i].UseDefault)
				{
					IsUseDefault = true;
					// Certificate and private key are handed to the request as Base64 text.
					strCertificate = Convert.ToBase64String(department.EncryptionCertificates[i].CryptingCertificate);
					strPrivateKey = Convert.ToBase64String(department.EncryptionCertificates[i].CryptingPrivateKey);
					strPassword = department.EncryptionCertificates[i].Password;
					break;
				}
			}
			// Entries that exist but none marked as default count as no certificate chosen, with
			// the same error as above.
			if (!IsUseDefault)
			{
				throw new ApplicationException(string.Format(Resource.NotSelectedCertError, department.Name));
			}

			string descriptionReceive;
			var receiveReportCode = requestClient.Del(department.Edrpou, string.Empty, fileNameUniqueName, receiptUniqueName, strCertificate, strPrivateKey, strPassword, out descriptionReceive);
			// Any non-zero code means the deletion failed; the server's description and the code
			// both go into the exception text.
			if (receiveReportCode != 0)
			{
				throw new ApplicationException(string.Format(Resource.ErrorDeletingReceiptText, descriptionReceive, receiveReportCode));
			}
		}
		#endregion


		#region Поля класса

		/// <summary>
		/// Сессия АРМа Администратора.
		/// </summary>
		private readonly ISession _Session;

		/// <summary>
		/// Сессия пользователя.
		/// </summary>
		private readonly ISession _SessionUser;

		/// <summary>
		/// Декриптор пароля к ЭЦП.
		/// </summary>
		private readonly IDecryptor _Decryptor;

		/// <summary>
		/// Отправитель EDI-сообщений..
		/// </summary>
		private HttpClient _HttpClient;

		/// <summary>
		/// Провайдер для создания записей.
		/// </summary>
		private IRecordCreator _RecordCreator;

		/// <summary>
		/// Очередь.
		/// </summary>
		private TemplateLibrary.Queue.IQueue _Queue;

		/// <summary>
		/// ID пользователя.
		/// </summary>
		private OID _UserID;

		/// <summary>
		/// Департмент ЕДОК, точнее фабрикка для создания департаментов.
		/// </summary>
		private DepartmentFactory _DepartmentFactory;

		/// <summary>
		/// Провайдер для создания XML-тела и прилагаемого PDF.
		/// </summary>
		private IXMLBodyAndPDFCreator _XmlBodyAndPDFCreator;

		/// <summary>
		/// Провайдер для создания файлов с подписями.
		/// </summary>
		private IFilesWithSignatures2 _FilesWithSignatures;

		/// <summary>
		/// Валидатор выбранных корреспондентов для отправки.
		/// </summary>
		private ICorrespondentsSendValidator _CorrespondentsSendValidator;

		/// <summary>
		/// Валидатор разрешения подписи и отправки документов.
		/// </summary>
		private IUserGroupValidator _UserGroupValidator;

		/// <summary>
		/// Загрузчтк подписей к документу.
		/// </summary>
		private IDocumentDigitalSignaturesLoader _DocumentDigitalSignaturesLoader;
		#endregion
	}
}
