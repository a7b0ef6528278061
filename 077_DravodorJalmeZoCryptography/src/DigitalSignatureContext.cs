/*
 * Signs and verifies server objects through a crypto provider that is created on first use from
 * the session's default provider setting and kept until Dispose or Reset. SignObject first
 * computes a signature for every requested object, hashing the object's signable data or, for
 * attachments, asking the provider for a separate signature file. Only then does it open one
 * transaction that removes the same author's earlier signatures of the same type, writes the new
 * signature objects and tags them. Verification rebuilds the hash from the stored signature record
 * and lets one of several final calls decide the result. ProviderSite hands the provider its ID
 * and the session holder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using SignaturePropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags;
using Attributes = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes;


namespace Dravodor.JalmeZo.Cryptography
{

	/// <summary>
	/// Контекст создания и проверки цифровой подписи.
	/// </summary>
	public class DigitalSignatureContext : IDisposable
	{
		/// <summary>
		/// Ассоциированный сеанс.
		/// </summary>
		private ISession _Session;

		/// <summary>
		/// Провайдер.
		/// </summary>
		private IProvider _Provider = null;

		/// <summary>
		/// Контекст провайдера.
		/// </summary>
		private IProviderContext _ProviderContext = null;

		/// <summary>
		/// Менеджер ролей.
		/// </summary>
		private ApplicationServer.AccessControl.Roles.IManager _RoleManager = null;

		/// <summary>
		/// Менеджер транзакций.
		/// </summary>
		private ITransactionManager _TransactionManager = null;

		/// <summary>
		/// Менеджер.
		/// </summary>
		private Manager _Manager;


		#region Public method

		/// <summary>
		/// Конструктор с параметром.
		/// </summary>
		/// <param name="session">Сеанс сервера JalmeZo.</param>
		public DigitalSignatureContext(ISession session)
		{
			_Session = session;
			_Manager = new Manager(session);
		}

		/// <summary>
		/// Возвращает текущего провайдера.
		/// </summary>
		public IProvider Provider
		{
			get
			{
				// Created once on first read and reused; Manager.CreateDefaultProviderInstance
				// throws CryptographyException when no default provider ID is set on the server,
				// so the first access to this property can fail.
				if (_Provider == null)
				{
					_Provider = _Manager.CreateDefaultProviderInstance();
				}
				return _Provider;
			}
		}

		/// <summary>
		/// Lazily built from Provider, so reading it also forces the provider to exist; signing and
		/// verification contexts are all created from this single cached instance.
		/// </summary>
		private IProviderContext ProviderContext
		{
			get
			{
				if (_ProviderContext == null)
				{
					_ProviderContext = Provider.CreateProviderContext();
				}

				return _ProviderContext;
			}
		}

		/// <summary>
		/// Cached from the session on first use; the current acting user ID is read through it for
		/// signing and for WriteSign.
		/// </summary>
		private ApplicationServer.AccessControl.Roles.IManager RoleManager
		{
			get 
			{
				if (_RoleManager == null)
				{
					_RoleManager = _Session.AccessControlManager.RoleManager;
				}
				return _RoleManager;
			}
		}

		/// <summary>
		/// Cached from the session on first use; only the file-mode verification path uses it.
		/// </summary>
		private ITransactionManager TransactionManager
		{
			get
			{
				if(_TransactionManager == null)
				{
					_TransactionManager = _Session.TransactionManager;
				}
				return _TransactionManager;
			}
		}

		/// <summary>
		/// Обновляет информацию в контексте для создания подписи по данным объекта.
		/// </summary>
		/// <param name="hashUpdatable">В контекст которого добавляется информация.</param>
		/// <param name="managerHolder">содержит в себе Manager c информацией для создания подписи.</param>
		/// <param name="objectOID">Объект, на подпись которого необходимо получить информацию.</param>
		/// <param name="signatureUserId">Идентификатор пользователя, который производит подпись.</param>
		/// <param name="signatureObjectDisplayName">Ссылка на свойство содержащее подпись.</param>
		/// <param name="attributeNames">Информативный атрибут наименований подписываемых атрибутов для записи в БД.</param>
		/// <param name="displayAttributeNames">Информативный атрибут наименований подписываемых атрибутов для поиска в БД.</param>
		private void _UpdateHashWithObjectSignableData(IHashUpdatable hashUpdatable, IManagerHolder managerHolder, DS.OID objectOID, DS.OID signatureUserId,
			ref string signatureObjectDisplayName, string[] attributeNames, ref string[] displayAttributeNames)
		{
			// Every byte written to outStream is pushed into the hash or verification context, so
			// copying the signable data here is what feeds the hash.
			Dravodor.JalmeZo.ApplicationServer.IO.StreamEx outStream = new StreamExWrapper(new HashUpdatableStream(
				hashUpdatable));
			// The signable data comes from the manager held by the context; the call also fills in
			// the display name and display attribute names through the ref arguments.
			using (Dravodor.JalmeZo.ApplicationServer.IO.StreamEx baseObjectsSignData =
				new StreamExWrapper(managerHolder.Manager.GetObjectSignableData2(
				objectOID, signatureUserId, ref signatureObjectDisplayName, ref displayAttributeNames, attributeNames)))
			{
				long f1 = baseObjectsSignData.Length;
				// Copies the whole signable-data stream into the hash; the source stream is
				// disposed when the using block ends, the wrapper around the hash context is not.
				Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy.Perform(
					baseObjectsSignData, outStream, 131072);
			}
		}

		/// <summary>
		/// Показывает, лежит ли объект в контейнере (путь)
		/// </summary>
		/// <param name="objectID">OID of the object</param>
		/// <returns>Возвращает true, если объект  лежит в контейнере</returns>
		private bool _IsAttach(DS.OID objectID)
		{
			// Only the category OID is requested; null means nothing came back, and the method
			// then returns false.
			DS.ObjectProperty[] ops = _Session.ObjectDataManager.GetProperties(objectID, PropertyTags.ObjectCategoryOID);

			// The value is read only when the returned property carries the requested tag.
			if (ops != null && DS.TPropertyTagExtensions.IsEquals(ops[0].PropertyTag, PropertyTags.ObjectCategoryOID))
			{
				DS.OID oid = ops[0].Value.GetoidVal();
				// An object counts as an attachment when its category is the attachment category
				// or inherits from it.
				return _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(oid, Attachment.CategoryOID);
			}

			return false;
		}

		/// <summary>
		/// Цифровая подпись по очереди для объектов
		/// </summary>
		/// <param name="objectWithSignTypeAndFields">Параметры подписываемых объектов</param>
		/// <returns>OID объектов связанных с подписями</returns>
		public Dictionary<DS.OID, DS.OID> SignObject(Dictionary<DS.OID, Dictionary<DS.OID, string[]>> objectWithSignTypeAndFields)
		{
			// Maps each signed object's OID to the OID of its new signature object, with keys
			// compared by OID.EqualityComparer.Instance.
			Dictionary<DS.OID, DS.OID> resultObjectOIDList = new Dictionary<DS.OID, DS.OID>(OID.EqualityComparer.Instance);
			List<SignatureInfo> signatureInfoList = new List<SignatureInfo>();

			//Подписываем все объекты и получаем массив байт таких сигнатур
			foreach (KeyValuePair<DS.OID, Dictionary<DS.OID, string[]>> irec in objectWithSignTypeAndFields)
			{
				DS.OID objectOIDToSign = irec.Key;				
				// The inner loop leaves signType and attrNames set from the last enumerated pair;
				// an empty inner dictionary leaves attrNames null, and _SignObject then throws
				// ArgumentNullException.
				DS.OID signType = OID.Unspecified;
				string[] attrNames = null;
	
				foreach (KeyValuePair<DS.OID, string[]> prec in irec.Value)
				{
					signType = prec.Key;
					attrNames = prec.Value;
				}

				//тут получаем подписи
				SignatureInfo si = this._SignObject(objectOIDToSign, objectOIDToSign, attrNames);
				si.SignTypeID = signType;
				signatureInfoList.Add(si);
			}


			//Создаем новые объекты с подписями
			using (ITransaction transaction = _Session.TransactionManager.BeginTransactionIfNotExist())
			{
				for (int i = 0; i < signatureInfoList.Count; i++)
				{
					//-----------------------------------------------------------------------------
					DS.OID Author = _Session.AccessControlManager.RoleManager.ActAsUserOID;
					DS.OID[] childrenSingleSign = null;

					DS.OID[] childrenRealSign = this._GetSignatures(Author,
						signatureInfoList[i].ObjectOIDToSign, signatureInfoList[i].SignTypeID, out childrenSingleSign);


					//удаляем все реальные подписи
					if (childrenRealSign.Length != 0)
					{
						// Only real signatures are deleted; single-file signatures returned
						// through childrenSingleSign stay. A single false result aborts the whole
						// batch before Commit.
						bool[] deleteResults = _Session.ObjectDataManager.DeleteObjects(childrenRealSign);
						foreach (bool res in deleteResults)
						{
							if (!res)
							{
								throw new ApplicationException("Cannot delete previous signature!");
							}
						}
					}
					//-----------------------------------------------------------------------------

					DS.OID objectOIDWhithSign = this.WriteSign(
						signatureInfoList[i].ObjectOIDToSign, signatureInfoList[i].AttributeNames, signatureInfoList[i].Signature);

					// The sign type is stored under the same fixed tag that _GetSignatures filters
					// on, so a later call with the same author and type finds and replaces this
					// signature.
					List<DS.ObjectProperty> objectProperties = new List<DS.ObjectProperty>()
					{
						ObjectPropertyBuilder.Create(signatureInfoList[i].SignTypeID, PropertyTag.FromString("0x81ED0F00"))
					};

					// FileName is non-empty only in separate-file mode, and only then is the
					// separate signature file name recorded.
					if (!string.IsNullOrEmpty(signatureInfoList[i].FileName))
					{
						DS.ObjectProperty op1 = ObjectPropertyBuilder.Create(signatureInfoList[i].FileName, Attributes.SeparateSignatureFile.Tag);
						objectProperties.Add(op1);
					}
					// Both properties are written in one call onto the signature object that
					// WriteSign just returned.
					_Session.ObjectDataManager.SetProperties(objectOIDWhithSign, objectProperties.ToArray());

					// Keys come from the outer dictionary, so each signed object appears exactly
					// once in the result.
					resultObjectOIDList[signatureInfoList[i].ObjectOIDToSign] = objectOIDWhithSign;
				}

				// A null transaction means none was started here, and then nothing is committed in
				// this method; an exception anywhere above skips Commit.
				if (transaction != null)
					transaction.Commit();
			}

			return resultObjectOIDList;
		}

		/// <summary>
		/// Определить подписи по объекту
		/// </summary>
		/// <param name="userID">пользователь</param>
		/// <param name="objectID">объект</param>
		/// <param name="signatureType">тип подписи</param>
		/// <param name="singleBlockSignatures">подпись файла (простая)</param>
		/// <returns>Список OID подписей объекта</returns>
		private DS.OID[] _GetSignatures(DS.OID userID, DS.OID objectID, DS.OID signatureType, out DS.OID[] singleBlockSignatures)
		{
			// Children are split by category: single-file signatures go to the out array, all
			// others are returned.
			List<DS.OID> realSignatures = new List<DS.OID>();
			List<DS.OID> singleSignatures = new List<DS.OID>();
			// Stays null unless at least one single-file signature is found.
			singleBlockSignatures = null;

			#region Условия выборки
			// Matches signature objects whose author equals userID.
			PropertyRestrictionHelper pr_AuthorRestrictionHelper = new PropertyRestrictionHelper(
				Attributes.SignatureAuthor.Tag, userID, DS.relopEQ.ConstVal);

			TableRestrictionHelper tr_AuthorRestrictionHelper = new TableRestrictionHelper(
				4, new IRestrictionHelper[] { pr_AuthorRestrictionHelper });

			// Matches the sign type stored under the fixed tag that SignObject writes.
			PropertyRestrictionHelper pr_PreviousTypeRestrictionHelpe = new PropertyRestrictionHelper(
				PropertyTag.FromString("0x81ED0F00"), signatureType, DS.relopEQ.ConstVal);

			TableRestrictionHelper tr_PreviousTypeRestrictionHelpe = new TableRestrictionHelper(
				4, new IRestrictionHelper[] { pr_PreviousTypeRestrictionHelpe });

			// Both conditions are combined into one restriction applied to the object's
			// digital-signature children.
			TableRestrictionHelper tr_TotalRestrictionHelper = new TableRestrictionHelper(
				0, new IRestrictionHelper[] { tr_AuthorRestrictionHelper, tr_PreviousTypeRestrictionHelpe });
			#endregion

			DS.OID[] innerSignatures = _Session.ObjectDataManager.GetChildren(
							new DS.OID[] { objectID }, new DS.TPropertyTag[] { SignaturePropertyTags.ObjectDigitalSignatures }, tr_TotalRestrictionHelper, true, true);
			if (innerSignatures != null && innerSignatures.Length > 0)
			{
				// Categories are fetched in one call, and index i of this array is assumed to
				// describe innerSignatures[i].
				DS.OID[] innerSignaturesCategories = this._Session.ObjectDataManager.CategoriesManager.GetObjectsCategory(innerSignatures);
				// If the category array is missing or its length differs, no child is classified
				// and both results come back empty.
				if (innerSignaturesCategories != null && innerSignaturesCategories.Length == innerSignatures.Length)
				{
					for (int i = 0; i < innerSignatures.Length; i++)
					{
						DS.OID innerSignature = innerSignatures[i];
						// Example: three children with categories single-file, other, other give
						// one OID in singleBlockSignatures and two in the returned array.
						if (DS.OIDExtensions.IsEquals(innerSignaturesCategories[i], Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Categories.SingleFileObjectDigitialSignature))
						{
							singleSignatures.Add(innerSignature);
						}
						else
						{
							realSignatures.Add(innerSignature);
						}
					}

				}
			}

			if (singleSignatures.Count > 0)
			{
				singleBlockSignatures = singleSignatures.ToArray();
			}

			// Never null; an object with no matching signatures yields an empty array, which
			// SignObject treats as nothing to delete.
			return realSignatures.ToArray();
		}


		/// <summary>
		/// Подписать объект
		/// </summary>
		/// <param name="objectSignatureContainerOID">OID объектаконтейнера</param>
		/// <param name="objectOIDToSign">OID объекта для подписи</param>
		/// <param name="attributeNames">имена атрибутов для подписания</param>
		/// <returns>структура с инфомацией</returns>
		private SignatureInfo _SignObject(DS.OID objectSignatureContainerOID, DS.OID objectOIDToSign, string[] attributeNames)
		{
			SignatureInfo si = new SignatureInfo();
			si.ObjectSignatureContainerOID = objectSignatureContainerOID;
			si.ObjectOIDToSign = objectOIDToSign;

			byte[] signature = null;
			string fileNameWithPath = string.Empty;
			string signatureObjectDisplayName = string.Empty;

			// Null, an empty array and any null or empty name are all rejected before any provider
			// work starts.
			if (attributeNames == null)
			{
				throw new ArgumentNullException("attributeNames");
			}
			if (attributeNames.Length == 0)
			{
				throw new ArgumentException("Должен быть хоть один подписываемый атрибут объекта.", "attributeNames");
			}
			foreach (string a in attributeNames)
			{
				if (string.IsNullOrEmpty(a))
				{

					throw new ArgumentException("Подписываемый атрибут объекта не может быть пустым или иметь значение null.", "attributeNames");
				}
			}

			// The attachment category is queried only when the provider supports one of the
			// file-oriented modes; otherwise every object is signed by hashing its attributes.
			bool attachMode = false;
			if (Provider.SignFileAsSinglePackage || Provider.StoreFileSignatureInSeparateFile)
			{
				attachMode = this._IsAttach(objectOIDToSign);
			}
			// The producer context is disposed when the using block ends, after the signature
			// bytes have been copied into si.
			using (IDigitalSignatureProducerContext digitalSignatureContext = this.ProviderContext.CreateDigitalSignatureProducerContext())
			{
				// The signer's ID goes into the signable data, and verification later passes the
				// stored author ID so that the same data is rebuilt.
				DS.OID signatureUserId = RoleManager.ActAsUserOID;
				string[] displayAttributeNames = null;

				if (!attachMode)
				{
					// The producer context is passed twice, once as the hash sink and once as the
					// holder of the manager that supplies the data.
					this._UpdateHashWithObjectSignableData(digitalSignatureContext, digitalSignatureContext,
						objectOIDToSign, signatureUserId, ref signatureObjectDisplayName, attributeNames, ref displayAttributeNames);
					// Must follow the hashing step, because the signature is produced over the
					// data fed in just before.
					signature = digitalSignatureContext.ProduceSign();

					si.Signature = signature;
					si.FileName = string.Empty;
					si.AttributeNames = attributeNames;
					si.SignatureObjectDisplayName = signatureObjectDisplayName;
					si.DisplayAttributeNames = displayAttributeNames;
				}
				else
				{
					// An attachment with only SignFileAsSinglePackage set skips this branch, so si
					// keeps no signature, file name or attribute names.
					if (Provider.StoreFileSignatureInSeparateFile)
					{
						// Separate-file signing needs this extra interface; a provider that lacks
						// it causes an ApplicationException.
						IFileSignProducerSeparate ifsps = digitalSignatureContext as IFileSignProducerSeparate;
						if (ifsps == null)
						{
							throw new ApplicationException("IFileSignProducerSeparate interface not provided by crypto provider");
						}

						// The attachment's long file name becomes the display name recorded with
						// the signature.
						DS.ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(objectOIDToSign, Attachment.PR_ATTACH_LONG_FILENAME);
						// No returned property is reported as ObjectNotExists, keyed by the
						// object's string representation.
						if ((properties == null) || (properties.Length == 0))
						{
							throw new ObjectNotExists(DS.OIDExtensions.ToStringRepresentation(objectOIDToSign));
						}
						if (DS.TPropertyTagExtensions.IsEquals(properties[0].PropertyTag, Attachment.PR_ATTACH_LONG_FILENAME))
						{
							signatureObjectDisplayName = properties[0].Value.GetstrVal();
						}

						// The provider signs the attachment itself and reports the path of the
						// file it produced.
						signature = ifsps.SignFileSeparate(objectOIDToSign, out fileNameWithPath);

						// Only the file name is kept; for example a returned path C:\Temp\a.sig
						// becomes a.sig.
						fileNameWithPath = Path.GetFileName(fileNameWithPath);
						
						// In this mode the signature covers the file body, so the caller's
						// attribute names are replaced by the single name Body.
						attributeNames = new string[1]{"Body"};
						displayAttributeNames = new string[1] { "Body" };

						si.AttributeNames = attributeNames;
						si.FileName = fileNameWithPath;
						si.Signature = signature;
						si.SignatureObjectDisplayName = signatureObjectDisplayName;
						si.DisplayAttributeNames = displayAttributeNames;
					}
				}
			}
			return si;
		}


		/// <summary>
		/// Проверяет, установлен ли для объекта признак одноблочности в контейнере.
		/// </summary>
		/// <param name="signatureObjectOID">Объект подписи.</param>
		/// <returns>true - подпись одноблочная и документ в контейнере.</returns>
		private bool _IsSingleAttachMode(DS.OID signatureObjectOID)
		{
			bool isSingleAttachMode = false;
			// Returns false without any query when the provider does not sign files as a single
			// package.
			if (Provider.SignFileAsSinglePackage)
			{
				// The signature object's SignedObject property gives the OID of the signed object,
				// which is then tested for attachment category.
				DS.ObjectProperty[] signedObjectProp =
					this._Session.ObjectDataManager.GetProperties(signatureObjectOID, Attributes.SignedObject.Tag);
				if ((signedObjectProp != null) && (DS.TPropertyTagExtensions.IsEquals(signedObjectProp[0].PropertyTag, Attributes.SignedObject.Tag)))
				{
					DS.OID signedObjectOID = signedObjectProp[0].Value.GetoidVal();
					isSingleAttachMode = this._IsAttach(signedObjectOID);
				}
			}
			return isSingleAttachMode;
		}

		/// <summary>
		/// Проверяет, установлен ли для подписи признак хранения подписи в раздельном файле.
		/// </summary>
		/// <param name="signatureObjectOID">Объект подписи.</param>
		/// <returns>true - документ в контейнере и подпись хранится в отдельном файле.</returns>
		private bool _IsSeparateAttachMode(DS.OID signatureObjectOID)
		{
			bool isSeparateAttachMode = false;
			// Same check as _IsSingleAttachMode, but gated on the provider storing file signatures
			// separately.
			if (Provider.StoreFileSignatureInSeparateFile)
			{
				DS.ObjectProperty[] signedObjectProp =
					this._Session.ObjectDataManager.GetProperties(signatureObjectOID, Attributes.SignedObject.Tag);
				if ((signedObjectProp != null) && (DS.TPropertyTagExtensions.IsEquals(signedObjectProp[0].PropertyTag, Attributes.SignedObject.Tag)))
				{
					DS.OID signedObjectOID = signedObjectProp[0].Value.GetoidVal();
					isSeparateAttachMode = this._IsAttach(signedObjectOID);
				}
			}
			return isSeparateAttachMode;
		}

		/// <summary>
		/// Подписывает объект.
		/// </summary>
		/// <param name="objectOID">Идентификатор объекта.</param>
		/// <param name="attributeNames">Имена атрибутов для подписания.</param>
		/// <param name="signature">Данные подписи.</param>
		/// <exception cref="ApplicationServer.AccessControl.NotAuthorized">Нет прав доступа.</exception>
		/// <exception cref="ApplicationServer.RemotingFacilities.CommitTransactionRequired">Отсутствует транзакция.</exception>
		/// <exception cref="ApplicationServer.ObjectDataManagment.ObjectNotExists">Объект не существует.</exception>
		/// <exception cref="ApplicationServer.RootDisk.DistortedObject">Объект искажен.</exception>
		/// <exception cref="ApplicationServer.ObjectDataManagment.PropertyTags.InvalidValueType">Неверный тип данных.</exception>
		/// <returns>Идентификатор объекта подписи.</returns>
		public DS.OID WriteSign(DS.OID objectOID, string[] attributeNames, byte[] signature) //throws
		{
			// The author is always the current acting user, not a value supplied by the caller.
			DS.OID Author = RoleManager.ActAsUserOID;

			// objectOID is passed in both the first and third positions, and the last two
			// arguments are null.
			return _Session.ObjectDataManager.DigitalSignatureManager.WriteObjectSignature(
				objectOID, Author, objectOID, attributeNames, signature, null, null);
		}

		/// <summary>
		/// Вычисляет данные для подписания.
		/// </summary>
		/// <param name="objectOIDToSign">Ид. объекта.</param>
		/// <param name="attributeNames">Имена атрибутов объекта.</param>
		/// <returns>Массив байт данных.</returns>
		public byte[] GetSignData(DS.OID objectOIDToSign, params string[] attributeNames)
		{
			byte[] data = null;
			// Same argument checks as _SignObject, so a request rejected there is rejected here
			// too.
			if (attributeNames == null)
			{
				throw new ArgumentNullException("attributeNames");
			}
			if (attributeNames.Length == 0)
			{
				throw new ArgumentException("Должен быть хоть один подписываемый атрибут объекта.", "attributeNames");
			}
			foreach (string a in attributeNames)
			{
				if (string.IsNullOrEmpty(a))
				{

					throw new ArgumentException("Подписываемый атрибут объекта не может быть пустым или иметь значение null.", "attributeNames");
				}
			}

			string signatureObjectDisplayName = default(string);
			string[] displayAttributeNames = default(string[]);
			// Uses the current acting user ID, the same ID _SignObject puts into signable data, so
			// the bytes match those of a signature made now.
			DS.OID signatureUserId = RoleManager.ActAsUserOID;
			// Reads the data straight from the session's signature manager rather than through a
			// provider context, so no provider is created.
			using (
				Dravodor.JalmeZo.ApplicationServer.IO.StreamEx baseObjectsSignData =
					_Session.ObjectDataManager.DigitalSignatureManager.GetObjectSignableData2(
						objectOIDToSign,
						signatureUserId,
						ref signatureObjectDisplayName,
						ref displayAttributeNames,
						attributeNames))
			{
				using (MemoryStream ms = new MemoryStream())
				{
					// The whole stream is buffered in memory, and the returned array is the full
					// signable data.
					baseObjectsSignData.CopyTo(ms);
					data = ms.ToArray();
				}
			}
			return data;
		}
		#endregion

		#region Verification
		/// <summary>
		/// Lets the three verification entry points share the set-up in _VerifySignatureHelper and
		/// differ only in the last call made on the prepared context.
		/// </summary>
		private delegate VerificationInfo SignatureVerificationDelegate(IDigitalSignatureVerifierContext digitalSignatureVerifierContext);

		/// <summary>
		/// Verifies a signature on an attachment in single-package mode by handing the signature
		/// object to the provider's file verifier; writer is not used here.
		/// </summary>
		private VerificationInfo _VerifySignatureHelperForFileMode(DS.OID signatureObjectOID, TextWriter writer,
			bool showVerifyInformationDialog)
		{
			VerificationInfo result = new VerificationInfo();
			using (IDigitalSignatureVerifierContext digitalSignatureVerifierContext = this.ProviderContext.CreateDigitalSignatureVerifierContext(null))
			{
				// Starts a transaction only if none exists; it covers the provider call and is
				// disposed on return.
				using (ITransaction signatureTransaction = this.TransactionManager.BeginTransactionIfNotExist())
				{
					// A verifier context without IFileSignVerifier support causes an
					// ApplicationException.
					IFileSignVerifier fileSignVerifier = digitalSignatureVerifierContext as IFileSignVerifier;
					if (fileSignVerifier == null)
					{
						throw new ApplicationException("IFileSignVerifier interface not provided by crypto provider");
					}
					bool queryResult = false;
					// The dialog variant and the silent variant both return a bool that becomes
					// Result.
					if (showVerifyInformationDialog)
					{
						queryResult = fileSignVerifier.ShowVerificationInformationFileRecord(signatureObjectOID);
					}
					else
					{
						queryResult = fileSignVerifier.VerifyFileRecord(signatureObjectOID);
					}

					result.Result = queryResult;
					return result;
				}
			}
		}

		/// <summary>
		/// Производит проверку подписи объекта.
		/// </summary>
		/// <param name="signatureObjectOID">Объект подписи.</param>
		/// <param name="verificationAction">Делегат, действующий в контексте верификации подписи.</param>
		/// <returns>Объект, хранящий информацию по верификации.</returns>
		private VerificationInfo _VerifySignatureHelper(DS.OID signatureObjectOID,
			DigitalSignatureContext.SignatureVerificationDelegate verificationAction)
		{
			// Creates a fresh verifier context for each call and disposes it after the delegate
			// returns.
			using (IDigitalSignatureVerifierContext digitalSignatureVerifierContext = this.ProviderContext.CreateDigitalSignatureVerifierContext(null))
			{
				DS.OID objectOID;
				string[] attributeNames;
				byte[] signature;
				DS.OID signatureAuthorOID;
				string signatureObjectDisplayName;
				string[] displayAttributeNames;

				// Reads back the signed object, attribute names, signature bytes, author and
				// display data stored with the signature object.
				digitalSignatureVerifierContext.Manager.GetObjectSignatureData(signatureObjectOID,
					out objectOID, out attributeNames, out signature, out signatureAuthorOID, out signatureObjectDisplayName, out displayAttributeNames);

				// A record with no display attribute names or an empty display name gives Result
				// false without touching the hash.
				if ((displayAttributeNames.Length == 0) || string.IsNullOrEmpty(signatureObjectDisplayName))
				{
					// подпись объекта бессмысленна.
					return new VerificationInfo { Result = false };
				}

				// The signature is set before the data is hashed, so the context holds both when
				// the delegate runs.
				digitalSignatureVerifierContext.SetSignature(signature);
				// The hash is rebuilt with the stored author ID, not the current user, so the data
				// matches what was signed.
				this._UpdateHashWithObjectSignableData(digitalSignatureVerifierContext, digitalSignatureVerifierContext,
					objectOID, signatureAuthorOID, ref signatureObjectDisplayName, attributeNames, ref displayAttributeNames);

				// The delegate makes the final decision, for example plain verification, text
				// output or a dialog.
				VerificationInfo result = verificationAction(digitalSignatureVerifierContext);
				return result;
			}
		}




		/// <summary>
		/// Производит проверку подписи объекта.
		/// </summary>
		/// <param name="signatureObjectOID">Объект подписи.</param>
		/// <returns>Объект, хранящий информацию по верификации.</returns>
		public VerificationInfo VerifySignature(DS.OID signatureObjectOID)
		{
			// Attachments signed as a single package skip hash rebuilding and go to the provider's
			// file verifier.
			if (this._IsSingleAttachMode(signatureObjectOID))
			{
				return this._VerifySignatureHelperForFileMode(signatureObjectOID, null, false);
			}

			// The returned VerificationInfo is whatever the context's VerifySignature returns.
			return this._VerifySignatureHelper(signatureObjectOID, 
				(IDigitalSignatureVerifierContext digitalSignatureVerifierContext) => digitalSignatureVerifierContext.VerifySignature());
		}

		/// <summary>
		/// Производит построчную проверку подписи объекта.
		/// </summary>
		/// <param name="signatureObjectOID">Объект подписи.</param>
		/// <param name="textWriter">Пользователь с построчным потоком результата.</param>
		/// <returns>Объект, хранящий информацию по верификации.</returns>
		public VerificationInfo VerifySignature(DS.OID signatureObjectOID, TextWriter textWriter)
		{
			// In single-package file mode the writer is passed on but not used by the file-mode
			// helper.
			if (this._IsSingleAttachMode(signatureObjectOID))
			{
				return this._VerifySignatureHelperForFileMode(signatureObjectOID, textWriter, false);
			}

			// The lambda captures textWriter, so the line-by-line output goes to the caller's
			// writer.
			return this._VerifySignatureHelper(signatureObjectOID,
				(IDigitalSignatureVerifierContext digitalSignatureVerifierContext) => digitalSignatureVerifierContext.VerifySignature(textWriter));
		}

		/// <summary>
		/// Получает информацию о сертификате.
		/// </summary>
		/// <param name="signatureObjectOID">Объект подписи.</param>
		/// <returns>Строка с информацией о сертификате.</returns>
		public string GetCertificateInformation(DS.OID signatureObjectOID)
		{
			// Unlike VerifySignature, this method has no single-package file branch and always
			// rebuilds the hash.
			using (IDigitalSignatureVerifierContext digitalSignatureVerifierContext = this.ProviderContext.CreateDigitalSignatureVerifierContext(null))
			{
				string result = string.Empty;
				// Providers whose verifier context lacks this interface yield an empty string, not
				// an error.
				IDigitalSignatureVerifierContext2 signatureVerifierContext2 = digitalSignatureVerifierContext as IDigitalSignatureVerifierContext2;
				if (signatureVerifierContext2 == null)
				{
					return result;
				}
				DS.OID objectOID;
				string[] attributeNames;
				byte[] signature;
				DS.OID signatureAuthorOID;
				string signatureObjectDisplayName;
				string[] displayAttributeNames;

				// Same read of the stored signature record as in _VerifySignatureHelper.
				digitalSignatureVerifierContext.Manager.GetObjectSignatureData(signatureObjectOID,
					out objectOID, out attributeNames, out signature, out signatureAuthorOID, out signatureObjectDisplayName, out displayAttributeNames);

				// A record with no display data yields an empty string.
				if ((displayAttributeNames.Length == 0) || string.IsNullOrEmpty(signatureObjectDisplayName))
				{
					// подпись объекта бессмысленна.
					return result;
				}

				// The signature and the rebuilt hash are set before the certificate is queried, in
				// the same order as in _VerifySignatureHelper.
				digitalSignatureVerifierContext.SetSignature(signature);
				this._UpdateHashWithObjectSignableData(digitalSignatureVerifierContext, digitalSignatureVerifierContext,
					objectOID, signatureAuthorOID, ref signatureObjectDisplayName, attributeNames, ref displayAttributeNames);

				result = signatureVerifierContext2.GetCertificateInformation();

				return result;
			}
		}

		/// <summary>
		/// Показывает диалог с информацией о сертификате.
		/// </summary>
		/// <param name="signatureObjectOID">Объект подписи.</param>
		/// <param name="parentWindow">Родительское окно для диалога.</param>
		/// <returns>Вернет null в случае, если в данной реализации провайдера отсутствует метод ShowVerificationInformation.
		/// В ином случае вернет ссылку на созданный объект типа VerificationInfo.</returns>
		public VerificationInfo ShowVerificationInformation(
			DS.OID signatureObjectOID, IWin32Window parentWindow)
		{
			// In single-package file mode the provider's own file dialog is shown, and
			// parentWindow is not passed on.
			if (this._IsSingleAttachMode(signatureObjectOID))
			{
				return this._VerifySignatureHelperForFileMode(signatureObjectOID, null, true);
			}

			// Otherwise the dialog is shown by the verifier context with parentWindow as its
			// owner.
			return this._VerifySignatureHelper(signatureObjectOID,
				(IDigitalSignatureVerifierContext digitalSignatureVerifierContext) => digitalSignatureVerifierContext.ShowVerificationInformation(parentWindow));

		}

		#endregion

		#region IDispose methods

		/// <summary>
		/// Освобождает занятые ресурсы.
		/// </summary>
		public void Dispose()
		{
			// Releases only the provider and its context; the session and the cached managers are
			// left as they are.
			_ClearProviders();
		}

		private void _ClearProviders()
		{
			// The context is disposed before the provider it was created from.
			if (_ProviderContext != null)
			{
				_ProviderContext.Dispose();
				_ProviderContext = null;
			}
			// Setting both fields to null lets the lazy properties build new instances on their
			// next use.
			if (_Provider != null)
			{
				_Provider.Dispose();
				_Provider = null;
			}
		}

		/// <summary>
		/// Сбрасывает состояние контекстов.
		/// </summary>
		public void Reset()
		{
			// Manager.Reset clears only its cached default provider ID, so the next Provider
			// access reads the server setting again and loads the provider anew.
			this._Manager.Reset();
			this._ClearProviders();
		}

		#endregion

	}

	/// <summary>
	/// Хранит информацию о сессии для провайдера.
	/// </summary>
	internal class ProviderSite : IProviderSite
	{
		/// <summary>
		/// Конструктор с параметрами.
		/// </summary>
		/// <param name="providerId">Идентификатор провайдера.</param>
		/// <param name="session">Ассоциированный сеанс.</param>
		public ProviderSite(DS.OID providerId, SessionHolder session)
		{
			// Manager.GetProvider builds this object and passes it to the provider through
			// SetProviderSite, so the provider gets its own ID and the session holder.
			Session = session;
			ProviderOID = providerId;
		}

		#region IProviderSite Members

		/// <summary>
		/// Получает OID провайдера.
		/// </summary>
		public DS.OID ProviderOID { get; private set; }

		/// <summary>
		/// Получает ссылку на сессию.
		/// </summary>
		public SessionHolder Session { get; private set; }

		#endregion
	}
}
