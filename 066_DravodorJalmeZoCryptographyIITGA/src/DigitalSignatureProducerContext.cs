/*
 * Produces digital signatures for stored file objects, either through the MobileID external module
 * or through the EUSignCP library with a key loaded by ReadPrivateKeyFile or ReadIndividualKey.
 * SignFile is the main path. It finds or creates the one file-signature record under the file, and
 * returns early when the current act-as user already authored that record. Otherwise it copies the
 * current content to a temp folder so that a .p7s attachment can be checked, then hashes the file
 * body in chunks through _ProduceFile and ProduceSign. It then writes the signature and the .p7s
 * name onto the record inside a transaction. SignFileSeparate returns the signature bytes without
 * storing them. Hashing goes through the base context's UpdateHash and EndHash, so the whole body
 * must be fed in before ProduceSign runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using String = System.String;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags;
using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Categories;
using Objects = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;

using OID = DS.OID;
using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA {

	public class DigitalSignatureProducerContext : BaseContext, IDigitalSignatureProducerContext, IFileSignProducer, IFileSignProducerSeparate {

		/// <summary>
		/// Appended to the signature file name in _ProduceFile, and compared case-insensitively in
		/// SignFile to spot an attachment that is itself a signature.
		/// </summary>
		internal const string P7S_EXT = ".p7s";

		public DigitalSignatureProducerContext(ProviderContext providerContext, ObjectDataManagment.DigitalSignature.ICryptoProviderContext serverProviderContext)
			: base(providerContext, serverProviderContext) {		
		}


		/// <summary>
		/// Closes the hash built up by earlier UpdateHash calls and signs it, returning the raw
		/// signature bytes. It must run only after the whole body has been hashed.
		/// </summary>
		public byte[] ProduceSign() {
			
			if (ProviderContext.Provider.UseMobileID) {

				// The MobileID branch fails before finishing the hash when the module's status is
				// anything other than Started.
				if (this.ProviderContext.Site.Session.Session.ExternalModulesManager.GetExternalModuleByName("MobileID").Status != ExternalModuleInformation.StatusEnum.Started) {
					throw new DigitalSignatureException(Resources.MobileIDModuleNotStarted);
				}

				EndHash();

				if (Hash == null) {
					throw new DigitalSignatureException();
				}
				if (String.IsNullOrEmpty(ProviderContext.Provider.SigningServerUrl)) {
					throw new DigitalSignatureException(Resources.SigningServerUrlNotSpecifiedError);
				}

				// Assigned inside the task and read only after Wait returns, so the value written
				// on the worker thread is seen here.
				byte[] resultMobileSign = null;

				//Хитрый трюк модификации транзакционных параметров http-запросов ParameterizedHttpRequestExtension.cs
				//Провайдер таймаутов перенесен в поток запроса всвязи с ошибкой InvalidOperationException, вызванной тем, что
				//обертка над HttpRequest контекстно-зависима и при запросах запущенных в другом потоке всегда
				//используется транзакция из обернутого в Task (Task t) IApplicationServerOperation метода ProduceSign() (this).
				var task = new Task(() => {
					var mobileID = new MobileDigitalSignature();
					resultMobileSign = mobileID.Sign(
						Hash,
						ProviderContext.Provider.PhoneNumber,
						ProviderContext.Provider.MobileOperator,
						ProviderContext.Provider.SigningServerUrl,
						ProviderContext.Provider.NumberServerPollingCalls);
				});
				task.Start();
				// Wait blocks until Sign finishes. An exception thrown by Sign reaches the caller
				// wrapped in an AggregateException.
				task.Wait();


				return resultMobileSign;
						


			} else {

				InitializeLibrary();

				// A key file is used only when both its path and its password are non-empty. If
				// either one is missing, the key comes from ReadIndividualKey.
				if (!String.IsNullOrEmpty(ProviderContext.Provider.PrivateKeyFilePath) && !String.IsNullOrEmpty(ProviderContext.Provider.PrivateKeyFilePassword)) {
					this.ReadPrivateKeyFile(ProviderContext.Provider.PrivateKeyFilePath, ProviderContext.Provider.PrivateKeyFilePassword);
				} else {
					this.ReadIndividualKey();
				}

				this.EndHash();

				if (this.Hash == null) {
					throw new DigitalSignatureException();
				}

				byte[] sign = null;
				// SignHash reports failure through a non-zero return code, not an exception, so
				// the code is turned into message text by GetErrorDesc.
				int err = EUSignCP.IEUSignCP.SignHash(this.Hash, out sign);

				if (err != 0) {
					throw new CryptographyException(EUSignCP.IEUSignCP.GetErrorDesc(err));
				}

				return sign;
			}

		}

		/// <summary>
		/// Records who signed. ActAsUserOID always goes into ObjectSignatureAuthor. ActingUserOID
		/// is added as SignatureActingAuthor only when the two OIDs differ.
		/// </summary>
		private void _AddUserProps(List<ObjectProperty> propsWhereAdd) {

			var session = ProviderContext.Site.Session.Session;
			OID roleUserID = session.AccessControlManager.RoleManager.ActAsUserOID;
			OID currentUserID = session.AccessControlManager.RoleManager.ActingUserOID;

			propsWhereAdd.Add(
				ObjectPropertyBuilder.Create(
					roleUserID,
					PropertyTags.ObjectSignatureAuthor
				)
			);
			if (!OIDExtensions.IsEquals(roleUserID, currentUserID)) {
				propsWhereAdd.Add(
					ObjectPropertyBuilder.Create(
						currentUserID,
						PropertyTags.SignatureActingAuthor
					)
				);
			}
		}

		/// <summary>
		/// Creates the signature record as a child of the file under its DigitalSignatures
		/// attribute. The record carries the category that SignFile later filters on, so a second
		/// SignFile call finds this record instead of creating another one.
		/// </summary>
		private OID _CreateDigitalRecord(OID fileID, string recordName) {

			var session = ProviderContext.Site.Session.Session;

			var propsWhereCreate = new List<ObjectProperty>();

			//Par.: вид объекта
			propsWhereCreate.Add(
				ObjectPropertyBuilder.Create(
					Categories.SingleFileObjectDigitialSignature,
					ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID
				)
			);

			//Par.: владелец - что подписали
			propsWhereCreate.Add(
				ObjectPropertyBuilder.Create(
					fileID, 
					PropertyTags.SignedObject
				)
			);

			//Par.: название
			propsWhereCreate.Add(
				ObjectPropertyBuilder.Create(
					recordName,
					ObjectDataManagment.Schema.PropertyTags.DisplayName
				)
			);

			//Add subj properties
			this._AddUserProps(propsWhereCreate);

			
			OID signatureID = session.ObjectDataManager.CreateObject(
				fileID, 
				ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag, 
				propsWhereCreate.ToArray()
			);

			//Права на запись о подписи
			ACL rec = new ACL();
			rec.Modify = PermissionState.Allowed;
			rec.CreateChildren = PermissionState.Allowed;
			rec.DeleteChildren = PermissionState.Allowed;
			rec.Delete = PermissionState.Allowed;
			rec.Read = PermissionState.Allowed;
			ACL.Fields allaceFields =
				ACL.Fields.Modify | ACL.Fields.Delete 
				| ACL.Fields.CreateChildren | ACL.Fields.DeleteChildren 
				| ACL.Fields.Read;

			session.ObjectDataManager.AccessControlManager.SetACL(
				signatureID,
				Objects.ActorsDictionaryOID,
				rec,
				allaceFields
			);

			return signatureID;

		}

		/// <summary>
		/// Returns the OID of the file's signature record. When the current act-as user is already
		/// its author, it returns before anything is hashed or stored.
		/// </summary>
		public OID SignFile(OID fileID) {

			// No local key is loaded for MobileID. On the library path the individual key is
			// loaded here, and ProduceSign loads a key again later.
			if (!ProviderContext.Provider.UseMobileID) {
				InitializeLibrary();
				ReadIndividualKey();
			}
			
			var session = ProviderContext.Site.Session.Session;
			

			using(TempDir tempDir = new TempDir()) {

				string tempFolder = tempDir.TempDirectory;

				//Соберем ограничение поиска подписей по типу
				var exclTableRestr =
					new TableRestrictionHelper(
						DS.resAND.ConstVal, 
						new IRestrictionHelper[] { 
							new PropertyRestrictionHelper(
								ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
								ObjectDataManagment.DigitalSignature.Schema.Categories.SingleFileObjectDigitialSignature,
								DS.relopEQ.ConstVal)
						})
						;

				//Сохранение подписи по умолчанию в файл
				OID signatureIDforType = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
				// By default the name, author and content are read from the file's own attachment
				// data. These values are replaced below when a signature record already exists.
				OID signObjID = fileID;
				TPropertyTag signTag = Attachment.PR_ATTACH_DATA_BIN;

				//Получаем текущую подпись тела файла
				bool signatureObjectContainer = false;
				OID[] fileContentDigitalSigs = session.ObjectDataManager.GetChildren(
					new OID[] { fileID },
					new TPropertyTag[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag },
					exclTableRestr,
					true
					);

				if (fileContentDigitalSigs == null || fileContentDigitalSigs.Length == 0) {
					
					string docName = session.ObjectDataManager.GetObjectDisplayName(fileID);
					if (String.IsNullOrWhiteSpace(docName)) {
						docName = fileID.ToStringRepresentation();
					}

					string recordName = string.Format(Resources.FileSignatureNamePattern, docName);
					//записи под такую подписи нет - создаем добавляем ее
					signatureIDforType = this._CreateDigitalRecord(fileID, recordName);

				} else {

					// Finding more than one matching record is treated as an error; the code does
					// not pick one of them.
					if (fileContentDigitalSigs.Length > 1) {
						//не должны быть сюда попасть, что-то пошло не так
						throw new CryptographyException(Resources.FoundMoreThanOneFileSignature);
					} else {
						//запись подписи тела файла уже есть в объекте
						signatureIDforType = fileContentDigitalSigs[0];
						//Выставляем сигн. объект и тэг на подписанное содержимое
						signObjID = signatureIDforType;
						// From here on, the name and author check and the temp copy use the
						// existing record and its Signature property instead of the file body.
						signatureObjectContainer = true;
						signTag = ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag;
					}

				}

				// The requested tags are matched by position: props[0] is checked as the long file
				// name and props[1] as the author, each by comparing tags.
				ObjectProperty[] props = session.ObjectDataManager.GetProperties(
					signObjID,
					new TPropertyTag[] { 
						Attachment.PR_ATTACH_LONG_FILENAME,
						ObjectDataManagment.DigitalSignature.Schema.PropertyTags.ObjectSignatureAuthor
					}
				);

				if (props == null || props.Length == 0 || !props[0].PropertyTag.IsEquals(Attachment.PR_ATTACH_LONG_FILENAME)) {
					throw new CryptographyException(String.Format(Resources.AttachNameNotFound, signObjID.ToStringRepresentation()));
				}
				var attachName = props[0].Value.GetstrVal();

				// For a newly created record, signObjID is still the file, so this check reads the
				// file object's author property.
				if (props[1].PropertyTag.IsEquals(ObjectDataManagment.DigitalSignature.Schema.PropertyTags.ObjectSignatureAuthor)) {

					var signAuthorOID = props[1].Value.GetoidVal();

					var currentUserOID = session.AccessControlManager.RoleManager.ActAsUserOID;
					if (signAuthorOID.IsEquals(currentUserOID)) {
						//подписал текущий пользователь
						//второй раз не нужно подписывать, тело файла не менялось, сейчас бы оно записалось в файл
						//и мы бы его подписали - а мы его уже подписывали - это бессмысленно, пропускаем
						//(существует аналогия - Declare в Word - не декларируем второй раз одни и те же параграфы подписью
						//Ограничение: если две сессии пользователя параллельно производят подпись, возникает двойная подпись
						//Но это очень редкая ситуация
						return signatureIDforType;
					}
				}


				// A stored name such as "..\x.p7s" throws ArgumentException here instead of
				// writing outside the temp folder.
				var tempFilePath = _CombineWithinFolder(tempFolder, attachName);

				using (Stream destFile = File.Create(tempFilePath)) {
					try {
						using(Stream strBody = StreamAccessOptimizer.WrapStream(
							session.ObjectDataManager.UpdateBinaryStream(
								signObjID,
								signTag,
								BinaryStreamAccessMode.Read)
								)) {
							// Copies the content in 131072-byte (128 KiB) blocks.
							StreamCopy.Perform(strBody, destFile, 131072);
						}
					} catch ( PropertyNotExist ex ){
						throw new CryptographyException(String.Format(Resources.CannotSignEmptyFile, attachName), ex);
					}
				}

				//Перед подписью убеждаемся, что ранее прочитанный существующий файл не является сам подписью
				if (String.Compare(Path.GetExtension(tempFilePath), P7S_EXT, true) == 0) {
					var verifier = new FileVerifier(session);
					var signInfoList = new System.Collections.Generic.List<EUSignCP.IEUSignCP.EU_SIGN_INFO>();
					if (!verifier.VerifyFile(fileID, tempFilePath, signInfoList)) {
						throw new CryptographyException(String.Format(Resources.FileSignatureCorrupted, attachName));
					}
				}


				string outputFilePath = string.Empty;

				byte[] signature = _ProduceFile(fileID, out outputFilePath);

				//запишем подпись в объект
				using (var transaction = session.TransactionManager.BeginTransactionIfNotExist()) {

					var propsWhereSetSign = new List<ObjectProperty>();
					propsWhereSetSign.Add(
						ObjectPropertyBuilder.Create(
							signature,
							ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag
						)
					);

					// outputFilePath is a bare name, so Path.GetFileName returns it unchanged,
					// .p7s extension included.
					string sigFileNameWOExtension = Path.GetFileName(outputFilePath);
					propsWhereSetSign.Add(
						ObjectPropertyBuilder.Create(
							sigFileNameWOExtension,
							Attachment.PR_ATTACH_LONG_FILENAME
						)
					);

					// A new record got its author properties when it was created. An existing
					// record has the current user's author properties written onto it here.
					if (signatureObjectContainer) {
						//запись о подписи уже была, но не для текущего пользователя - добавляем данные текущего пользователя
						this._AddUserProps(propsWhereSetSign);
					}

					session.ObjectDataManager.SetProperties(
						signatureIDforType,
						propsWhereSetSign.ToArray()
					);

					// Commits only when BeginTransactionIfNotExist returned a transaction object.
					if (transaction != null) {
						transaction.Commit();
					}
				}

				return signatureIDforType;

			}

		}

		/// <summary>
		/// Hashes the whole body of fileID and signs it. signatureFileName is PR_ATTACH_FILENAME,
		/// or the OID's string form when that property is absent, plus .p7s; for example,
		/// "report.pdf" becomes "report.pdf.p7s".
		/// </summary>
		private byte[] _ProduceFile(OID fileID, out string signatureFileName) {

			var session = ProviderContext.Site.Session.Session;

			signatureFileName = string.Empty;

			string outputName = fileID.ToStringRepresentation();
			ObjectProperty[] fileProps = session.ObjectDataManager.GetProperties(
				fileID,
				new TPropertyTag[] { Attachment.PR_ATTACH_FILENAME }
			);

			if (fileProps != null && fileProps.Length != 0
				&& fileProps[0].PropertyTag.IsEquals(Attachment.PR_ATTACH_FILENAME)) {
					outputName = fileProps[0].Value.GetstrVal();
			}

			signatureFileName = outputName + P7S_EXT;

			try {
				using (Stream strBoundarySrc = StreamAccessOptimizer.WrapStream(
						session.ObjectDataManager.UpdateBinaryStream(
							fileID,
							Attachment.PR_ATTACH_DATA_BIN,
							BinaryStreamAccessMode.Read
						)
				)) {

					// A zero-length body is rejected with the same message that is used when the
					// property does not exist.
					if (strBoundarySrc.Length == 0) {
						throw new CryptographyException(String.Format(Resources.CannotSignEmptyFile, outputName));
					}

					// Chunk size is 1048576 bytes (1 MiB). A body up to this size is read and
					// hashed in one piece.
					int readedBytes = 1048576;
					if (readedBytes >= strBoundarySrc.Length) {
						readedBytes = (int)strBoundarySrc.Length;
						byte[] signData = new byte[readedBytes];
						_ReadFull(strBoundarySrc, signData, readedBytes);

						this.UpdateHash(signData);

						//подписываем 
						byte[] signature = this.ProduceSign();

						return signature;
					} else {

						int readedTotal = 0;
						bool streamEnded = false;
						byte[] signData = new byte[readedBytes];
						// Trace for a 2.5 MiB body: readedTotal becomes 1 MiB and then 2 MiB, and
						// each time a full chunk is read and hashed. At 3 MiB the total reaches
						// the length, so the loop breaks with 2 MiB hashed.
						while (true) {
							readedTotal = readedTotal + readedBytes;
							if (readedTotal >= strBoundarySrc.Length) {
								break;
							} else {
								if (_ReadFull(strBoundarySrc, signData, readedBytes) == 0) {
									streamEnded = true;
									break;
								}
							}
							this.UpdateHash(signData);
						}

						if (!streamEnded) {
							// Remainder is the length minus the bytes already hashed (readedTotal
							// less one chunk). In the 2.5 MiB case this gives 0.5 MiB; for exactly
							// 2 MiB it gives one full final chunk.
							readedBytes = (int)strBoundarySrc.Length - (readedTotal - readedBytes);
							signData = new byte[readedBytes];
							_ReadFull(strBoundarySrc, signData, readedBytes);

							this.UpdateHash(signData);
						}

						//подписываем 
						byte[] signature = this.ProduceSign();

						return signature;
					}
				}

			} catch(DS.PropertyNotExist) { //пустой файл
				throw new CryptographyException(String.Format(Resources.CannotSignEmptyFile, outputName));
			} catch {
				throw;
			}			
		}


		public byte[] SignFileSeparate(OID fileID, out string signatureFileName) {

			return _ProduceFile(fileID, out signatureFileName);
		}

		/// <summary>
		/// Resolves fileName against folder and rejects any result outside it. The trailing
		/// separator on the prefix makes "C:\t\ab" refuse a path such as "C:\t\abc\x". The
		/// comparison ignores case.
		/// </summary>
		private static string _CombineWithinFolder(string folder, string fileName) {
			string basePath = Path.GetFullPath(folder);
			string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
			string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) || basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString())
				? basePath
				: basePath + Path.DirectorySeparatorChar;
			if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) {
				throw new ArgumentException(fileName, "fileName");
			}
			return fullPath;
		}

		/// <summary>
		/// Repeats Read until count bytes arrive or Read returns 0. It returns the number of bytes
		/// actually read, which is less than count only at the end of the stream.
		/// </summary>
		private static int _ReadFull(Stream stream, byte[] buffer, int count) {
			int total = 0;
			while (total < count) {
				int read = stream.Read(buffer, total, count - total);
				if (read == 0) {
					break;
				}
				total += read;
			}
			return total;
		}
		
	}

}
