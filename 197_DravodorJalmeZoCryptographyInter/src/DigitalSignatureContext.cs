/*
 * Signs stored objects with the current user's digital signature and checks those signatures
 * later, through a cryptographic provider that is created on first use. Signing follows one of
 * three paths. Ordinary objects have their signable data streamed into the provider's hash, and
 * the resulting message is written as a signature record. Attachments can instead be signed by the
 * provider as a separate file, whose name is then stored on the record, or as a single package
 * whose record the provider writes itself. Verification and certificate lookup read a record back,
 * load its stored message, and feed the signed object's current signable data into a verifier
 * context before asking for a result; records of single-package attachments go to the provider's
 * file verifier instead. The provider, provider context, role manager and transaction manager are
 * cached in fields and shared by every call, and Dispose releases the provider context and
 * provider if they were created.
 */
using System;
using System.IO;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using String = System.String;
using IManager = Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.IManager;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

/* Uses following anothers assemblies:
 *  JalmeZoApplicationServerDotNetProxyStubs.NETFramework.4.0
 *  Dravodor.JalmeZo.ApplicationServer.Interfaces.NETFramework.4.0
 *  Dravodor.JalmeZo.Cryptography.NETFramework.4.0
*/

namespace Dravodor.JalmeZo.Cryptography.Inter
{
    /// <summary>
    /// Represents a context associated with a storage engine data session, 
    /// which is used to sign objects by the user's digital signature.
    /// Объект класса <c>DigitalSignatureContext</c> создает контекст,
    /// связанный с сессией хранилища данных, который применяется для
    /// подписи объектов цифровой подписью пользователя.
    /// </summary>
    public class DigitalSignatureContext: IDisposable
    {
        /// <summary>
        /// Session passed to the constructor; every storage read and write here, and the lazily
        /// fetched managers, come from it.
        /// </summary>
        private ISession         _Session;
        /// <summary>
        /// Stays null until Provider is first read, which lets Dispose tell whether a provider was
        /// ever created.
        /// </summary>
        private IProvider        _Provider;
        /// <summary>
        /// Created from Provider on first use; every signer and verifier context in this class is
        /// made from it.
        /// </summary>
        private IProviderContext _ProviderContext;
        /// <summary>
        /// Fetched from the session's access control on first use; supplies the user the signature
        /// is made for.
        /// </summary>
        private IManager         _RoleManager;
        /// <summary>
        /// Fetched from the session on first use; signing and file-mode verification open
        /// transactions through it.
        /// </summary>
        private ITransactionManager _TransactionManager;

        /// <summary>
        /// Built in the constructor from the same session; here it is used only to create the
        /// default provider instance.
        /// </summary>
        private Manager          _Manager;

        /// <summary>
        /// Instantiates a new object of the type DigitalSignatureContext.
        /// Создает новый объект типа <c>DigitalSignatureContext</c>.
        /// </summary>
        /// <param name="session">An interface to the session. Интерфейс сессии.</param>
        public DigitalSignatureContext(ISession session)
        {
            // Only the session and the manager are set here; the provider and the other managers
            // are obtained on first use, so constructing the context does no cryptographic work.
            _Session = session;
            _Manager = new Manager(session);
        }

        /// <summary>
        /// Gets an interface to the cryptographic provider that is being used.
        /// Получает интерфейс криптопровайдера, который используется.
        /// </summary>
        public IProvider Provider
        {
            get
            {
                // The first read creates the default provider and keeps it, so every later signing
                // and verification uses the same instance until Dispose.
                if (_Provider == null)
                {
                    _Provider = _Manager.CreateDefaultProviderInstance();
                }

                return _Provider;
            }
        }

        private IProviderContext ProviderContext
        {
            get
            {
                if (_ProviderContext == null)
                {
                    // Reading Provider here may itself create the provider, so the first use of
                    // this property can create both objects.
                    _ProviderContext = Provider.CreateProviderContext();
                }

                return _ProviderContext;
            }
        }

        private IManager RoleManager
        {
            get
            {
                if (_RoleManager == null)
                {
                    // Looked up once and reused, so the acting user is read from the same role
                    // manager for the whole life of this context.
                    _RoleManager = _Session.AccessControlManager.RoleManager;
                }

                return _RoleManager;
            }
        }

        private ITransactionManager TransactionManager
        {
            get
            {
                if (_TransactionManager == null)
                {
                    // Cached like the other managers; each call still asks it for a transaction of
                    // its own.
                    _TransactionManager = _Session.TransactionManager;
                }

                return _TransactionManager;
            }
        }

        /// <summary>
        /// Streams the signable data for the given object, author and attribute names into
        /// hashUpdatable, with that data produced by the holder's manager. The manager also fills
        /// the display name and display attribute names through the ref parameters, so after
        /// signing the caller has the values to store on the record. Signing and verifying both
        /// call this with the same object, author and attribute list, which lets the hash at check
        /// time be compared with the one made at signing.
        /// </summary>
        private void _UpdateHashWithObjectSignableData(
            IHashUpdatable hashUpdatable,
            IManagerHolder managerHolder,
            DS.OID objectOID,
            DS.OID authorOID,
            ref String signatureObjectDisplayName,
            String[] attributeNames,
            ref String[] displayAttributeNames)
        {
            // The destination wraps hashUpdatable, so copying into it hands the data to the hash.
            StreamEx sxto = new StreamExWrapper(new HashUpdatableStream(hashUpdatable));
            using (StreamEx sxfrom = new StreamExWrapper(managerHolder.Manager.GetObjectSignableData2(objectOID,
                                                                                                     authorOID,
                                                                                                     ref signatureObjectDisplayName,
                                                                                                     ref displayAttributeNames,
                                                                                                     attributeNames)))
            {
                Int32 length = (Int32)sxfrom.Length;
                // Copies the whole signable stream into the hash, with 128 * 1024 = 131072 passed
                // as the copy block size; the source stream is disposed when the using block ends.
                StreamCopy.Perform(sxfrom, sxto, 128 * 1024);
            }
        }

        /// <summary>
        /// Reads the object's category property and reports whether that category is the attachment
        /// category or inherits from it; returns false when no property array comes back.
        /// </summary>
        private Boolean _IsAttach(DS.OID objectID)
        {
            DS.ObjectProperty[] objectProperty = _Session.ObjectDataManager.GetProperties(
                 objectID
                ,PropertyTags.ObjectCategoryOID);

            // The tag is compared because the first returned property is not assumed to be the one
            // requested.
            if ((objectProperty != null) && (objectProperty[0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID)))
            {
                DS.OID categoryOID = objectProperty[0].Value.GetoidVal();

                return _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryOID, Attachment.CategoryOID);
            }

            return false;
        }

        /// <summary>
        /// Signs the object. Возвращает OID записи с данными о цифровой подписи.
        /// Подписывает указанный объект.
        /// </summary>
        /// <param name="objectSignatureContainerOID">An OID of the folder in the storage engine data base, which will contain the signature object. 
        /// OID папки в БД хранилища, в которую будет сохранена запись с данными о цифровой подписи.</param>
        /// <param name="objectOIDToSign">An OID of the object to sign. OID подписываемого объекта.</param>
        /// <param name="attributeNames">Name of the attributes to sign. Имена атрибутов, которые должны быть подписаны.</param>
        public DS.OID SignObject(DS.OID objectSignatureContainerOID,
                                 DS.OID objectOIDToSign,
                                 params String[] attributeNames)
        {
            // Arguments are checked before any provider, context or transaction is touched: a null
            // array, an empty array, or any null or empty name is rejected.
            if (attributeNames == null)
            {
                throw new ArgumentNullException("attributeNames");
            }
            if (attributeNames.Length == 0)
            {
                throw new ArgumentException("Должен быть хоть один подписываемый атрибут объекта.", "attributeNames");
            }
            foreach (String attributeName in attributeNames)
            {
                if (String.IsNullOrEmpty(attributeName))
                {
                    throw new ArgumentException("Подписываемый атрибут объекта не может быть пустым или иметь значение null.", "attributeNames");
                }
            }
            // The attachment lookup costs a storage read, so it runs only when the provider has
            // one of the file-signing modes; otherwise every object takes the hash path.
            Boolean isAttach = false;
            if (Provider.SignFileAsSinglePackage || Provider.StoreFileSignatureInSeparateFile)
            {
                isAttach = _IsAttach(objectOIDToSign);
            }

            // The producer context and the transaction are disposed on leaving these blocks,
            // including when an exception escapes before the commit.
            using (IDigitalSignatureProducerContext digitalSignatureProducerContext = ProviderContext.CreateDigitalSignatureProducerContext())
            {
                // The null check before Commit shows this may return no transaction; in that case
                // nothing is committed here.
                using (ITransaction transaction = TransactionManager.BeginTransactionIfNotExist())
                {
                    // The acting user is both the stored signer and the author passed when the
                    // signable data is built, so verification rebuilds the data with the same OID
                    // read back from the record.
                    DS.OID objectSignerOID = RoleManager.ActAsUserOID;
                    String signatureObjectDisplayName = null;
                    String[] displayAttributeNames = null;
                    DS.OID signatureObjectOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                    // Non-attachments take this path, and so does every object when the provider
                    // has neither file mode: hash the signable data, produce the message, then
                    // store a signature record.
                    if (isAttach == false)
                    {
                        // The producer context is passed twice: once as the hash that receives the
                        // data and once as the holder of the manager that builds that data.
                        _UpdateHashWithObjectSignableData(digitalSignatureProducerContext,
                                                          digitalSignatureProducerContext,
                                                          objectOIDToSign,
                                                          objectSignerOID,
                                                          ref signatureObjectDisplayName,
                                                          attributeNames,
                                                          ref displayAttributeNames);

                        // The message is produced only after the full signable stream has been fed
                        // in, so it covers every listed attribute.
                        Byte[] cryptographicMessage = digitalSignatureProducerContext.ProduceSign();

                        // The record stores the caller's attribute names together with the display
                        // name and display attribute names returned by the hashing step.
                        signatureObjectOID =
                            digitalSignatureProducerContext.Manager.WriteObjectSignature(
                                objectSignatureContainerOID,
                                objectSignerOID,
                                objectOIDToSign,
                                attributeNames,
                                cryptographicMessage,
                                signatureObjectDisplayName,
                                displayAttributeNames);
                    }
                    else if (Provider.StoreFileSignatureInSeparateFile)
                    {
                        // The producer context must also offer separate-file signing; otherwise
                        // signing fails with an exception inside the open transaction.
                        var fileSignProducerSeparate = digitalSignatureProducerContext as IFileSignProducerSeparate;
                        if (fileSignProducerSeparate == null)
                        {
                            throw new ApplicationException("IFileSignProducerSeparate interface not provided by crypto provider");
                        }

                        // The attachment's long file name becomes the record's display name; an
                        // empty or missing result is reported as a missing object.
                        DS.ObjectProperty[] objectProperty = _Session.ObjectDataManager.GetProperties(
                            objectOIDToSign,
                            Attachment.PR_ATTACH_LONG_FILENAME);

                        if ((objectProperty == null) || (objectProperty.Length == 0))
                        {
                            throw new ObjectNotExists(objectOIDToSign.ToStringRepresentation());
                        }
                        // If the first returned property has another tag, the display name is left
                        // as an empty string.
                        String objectFileName = String.Empty;
                        if (objectProperty[0].PropertyTag.IsEquals(Attachment.PR_ATTACH_LONG_FILENAME))
                        {
                            objectFileName = objectProperty[0].Value.GetstrVal();
                        }

                        String signatureFileName;

                        // The provider signs the attachment by its OID and reports through the out
                        // parameter the path of the signature file it produced.
                        Byte[] cryptographicMessage = fileSignProducerSeparate.SignFileSeparate(objectOIDToSign, 
                                                                                                out signatureFileName);

                        // Only the file name part is kept, so for example a path such as
                        // dir/report.pdf.sig becomes report.pdf.sig.
                        signatureFileName = Path.GetFileName(signatureFileName);

                        signatureObjectDisplayName = objectFileName;

                        // On this path the record lists the single attribute "Body" as both signed
                        // and display name, in place of the attribute names the caller passed.
                        attributeNames = new String[1];
                        attributeNames[0] = "Body";
                        displayAttributeNames = new String[1];
                        displayAttributeNames[0] = "Body";

                        signatureObjectOID =
                            digitalSignatureProducerContext.Manager.WriteObjectSignature(
                                objectSignatureContainerOID,
                                objectSignerOID,
                                objectOIDToSign,
                                attributeNames,
                                cryptographicMessage,
                                signatureObjectDisplayName,
                                displayAttributeNames);

                        // The signature file name is stored on the new record under the
                        // separate-signature-file attribute, after the record has been written.
                        DS.ObjectProperty property = ObjectPropertyBuilder.Create(signatureFileName, DigitalSignature.Attributes.SeparateSignatureFile.Tag);

                        _Session.ObjectDataManager.SetProperties(
                            signatureObjectOID,
                            property);
                    }
                    else if (Provider.SignFileAsSinglePackage)
                    {
                        // подписываем единым пакетом
                        // (не нужно вручную писать подпись объекта, криптопровайдер сам запишет подпись)
                        var fileSignProducer = digitalSignatureProducerContext as IFileSignProducer;
                        // Fails if the producer context lacks single-package signing; on success
                        // the provider writes the record itself and returns its OID.
                        if (!(digitalSignatureProducerContext is IFileSignProducer))
                        {
                            throw new ApplicationException("IFileSignProducer interface not provided by crypto provider");
                        }
                        signatureObjectOID = fileSignProducer.SignFile(objectOIDToSign);
                    }

                    // Commit is reached only when no exception was thrown; an earlier failure
                    // leaves the transaction to be disposed without it.
                    if (transaction != null)
                    {
                        transaction.Commit();
                    }
                    return signatureObjectOID;
                }
            }
        }

        /// <summary>
        /// True only when the provider signs files as single packages and the object named in the
        /// record's signed-object attribute is an attachment; the signed object OID comes from the
        /// record itself.
        /// </summary>
        private Boolean _IsSingleAttachMode(DS.OID signatureObjectOID)
        {
            Boolean isAttach = false;
            if (Provider.SignFileAsSinglePackage)
            {
                DS.ObjectProperty[] op1 = _Session.ObjectDataManager.GetProperties(
                    signatureObjectOID,
                    DigitalSignature.Attributes.SignedObject.Tag);

                // As in _IsAttach, the returned tag is compared before its value is read.
                if ((op1 != null) && (op1[0].PropertyTag.IsEquals(DigitalSignature.Attributes.SignedObject.Tag)))
                {
                    DS.OID signedObjectOID = op1[0].Value.GetoidVal();

                    isAttach = _IsAttach(signedObjectOID);
                }
            }


            return isAttach;
        }

        /// <summary>
        /// Same test as _IsSingleAttachMode but keyed on the provider's separate-file mode.
        /// </summary>
        private Boolean _IsSeparateAttachMode(DS.OID signatureObjectOID)
        {
            Boolean isAttach = false;
            if (Provider.StoreFileSignatureInSeparateFile)
            {
                DS.ObjectProperty[] op1 = _Session.ObjectDataManager.GetProperties(
                    signatureObjectOID,
                    DigitalSignature.Attributes.SignedObject.Tag);

                if ((op1 != null) && (op1[0].PropertyTag.IsEquals(DigitalSignature.Attributes.SignedObject.Tag)))
                {
                    DS.OID signedObjectOID = op1[0].Value.GetoidVal();

                    isAttach = _IsAttach(signedObjectOID);
                }
            }


            return isAttach;
        }

        /// <summary>
        /// Hands the whole record to the provider's file verifier inside a transaction, which is
        /// opened only if none exists; showVerifyInformationDialog chooses between showing the
        /// provider's verification information and a plain check.
        /// </summary>
        private Boolean _VerifySignatureHelperForFileMode(DS.OID signatureObjectOID,
                                                          TextWriter writer,
                                                          Boolean showVerifyInformationDialog)
        {
            using (IDigitalSignatureVerifierContext digitalSignatureVerifierContext =
                ProviderContext.CreateDigitalSignatureVerifierContext(
                                        (Byte[])null))
            {
                using (ITransaction transaction = TransactionManager.BeginTransactionIfNotExist())
                {
                    // Fails with an exception if the verifier context lacks file verification.
                    var fileSignVerifier = digitalSignatureVerifierContext as IFileSignVerifier;
                    if (fileSignVerifier == null)
                    {
                        throw new ApplicationException("IFileSignVerifier interface not provided by crypto provider");
                    }
                    Boolean rlt = false;
                    if (showVerifyInformationDialog)
                    {
                        rlt = fileSignVerifier.ShowVerificationInformationFileRecord(signatureObjectOID);
                    }
                    else
                    {
                        rlt = fileSignVerifier.VerifyFileRecord(signatureObjectOID);
                    }
                    return rlt;
                }
            }
        }

        /// <summary>
        /// Lets the public verification methods share record loading and hashing and differ only in
        /// the final call made on the verifier context.
        /// </summary>
        private delegate Boolean SignatureVerificationDelegate(IDigitalSignatureVerifierContext digitalSignatureVerifierContext);

        /// <summary>
        /// Loads the record's stored object, attributes, message, signer and display data, gives
        /// the message to the verifier, rebuilds and hashes the signed object's current data, and
        /// then runs verificationAction. Because the data is rebuilt at check time, an object
        /// changed since signing yields a different hash from the one that was signed.
        /// </summary>
        private Boolean _VerifySignatureHelper(DS.OID signatureObjectOID,
                                               SignatureVerificationDelegate verificationAction)
        {
            // The verifier context is created without a message; the stored one is supplied
            // through SetSignature once the record has been read.
            using (IDigitalSignatureVerifierContext digitalSignatureVerifierContext = 
                ProviderContext.CreateDigitalSignatureVerifierContext(
                                        (Byte[])null))
            {
                DS.OID objectOIDToSign;
                String[] signedAttributes;
                Byte[] cryptographicMessage;
                DS.OID objectSigner;
                String signatureObjectDisplayName;
                String[] displayAttributeNames;
                digitalSignatureVerifierContext.Manager.GetObjectSignatureData(signatureObjectOID,
                                                                               out objectOIDToSign,
                                                                               out signedAttributes,
                                                                               out cryptographicMessage,
                                                                               out objectSigner,
                                                                               out signatureObjectDisplayName,
                                                                               out displayAttributeNames);
                // A record with no display attribute names or with an empty display name gives
                // false without the stored message being set or any data being hashed.
                if (displayAttributeNames.Length == 0 || String.IsNullOrEmpty(signatureObjectDisplayName))
                {
                    return false;
                }

                // The stored message is set before the data is fed in, and verificationAction runs
                // only after the whole stream is in the hash.
                digitalSignatureVerifierContext.SetSignature(cryptographicMessage);

                // The stored signer and stored attribute list are used, not the current user, so
                // the rebuilt data matches what was hashed at signing.
                _UpdateHashWithObjectSignableData(digitalSignatureVerifierContext,
                                                  digitalSignatureVerifierContext,
                                                  objectOIDToSign,
                                                  objectSigner,
                                                  ref signatureObjectDisplayName,
                                                  signedAttributes,
                                                  ref displayAttributeNames);
                return verificationAction(digitalSignatureVerifierContext);
            }
        }

        /// <summary>
        /// Verifies the signature. Возвращает true если цифровая подпись верна и соответствует объекту,
        /// а также если подписанный объект с тех пор не был изменен.
        /// Проверяет подпись объекта.
        /// </summary>
        /// <param name="signatureObjectOID">An OID of the record in the storage data base with the data about the digital signature. 
        /// OID записи в БД хранилища, в которой содержатся данные о цифровой подписи.</param>
        public Boolean VerifySignature(DS.OID signatureObjectOID)
        {
            // Only single-package attachment records go to the file verifier; every other record,
            // separate-file signatures included, is rehashed and checked through the verifier
            // context.
            if (!_IsSingleAttachMode(signatureObjectOID))
            {
                return _VerifySignatureHelper(signatureObjectOID,
                                              (digitalSignatureVerifierContext) =>
                                                  {
                                                      // The verifier's result object is reduced to its
                                                      // Result flag.
                                                      return digitalSignatureVerifierContext.VerifySignature().Result;
                                                  });
            }
            else
            {
                return _VerifySignatureHelperForFileMode(signatureObjectOID, null, false);
            }

        }

        /// <summary>
        /// Verifies the signature. Возвращает true если цифровая подпись верна и соответствует объекту,
        /// а также если подписанный объект с тех пор не был изменен.
        /// Проверяет подпись объекта.
        /// </summary>
        /// <param name="signatureObjectOID">An OID of the record in the storage data base with the data about the digital signature. 
        /// OID записи в БД хранилища, в которой содержатся данные о цифровой подписи.</param>
        /// <param name="textWriter">A <see cref="TextWriter"/> on which to print the checking result (yes/no). 
        /// Объект класса <see cref="TextWriter"/> в который, при необходимости ("Вывести информацию" == Ложь), будет печататься результат проверки (да/нет).</param>
        public Boolean VerifySignature(DS.OID signatureObjectOID, TextWriter textWriter)
        {
            // Same routing as the overload without a writer; on the hash path the writer is passed
            // on to the verifier.
            if (!_IsSingleAttachMode(signatureObjectOID))
            {
                return _VerifySignatureHelper(signatureObjectOID,
                                              (digitalSignatureVerifierContext) =>
                                                  {
                                                      // The writer is captured by the lambda and used when
                                                      // the helper runs the action.
                                                      return digitalSignatureVerifierContext.VerifySignature(textWriter).Result;
                                                  });
            }
            else
            {
                return _VerifySignatureHelperForFileMode(signatureObjectOID, textWriter, false);
            }
        }

        /// <summary>
        /// Retrieves the certificate information. Возвращает информацию о сертификате.
        /// Извлекает из указанного объекта информацию о сертификате.
        /// </summary>
        public String GetCertificateInformation(DS.OID signatureObjectOID)
        {
            // Repeats the load, set and hash steps of _VerifySignatureHelper and then asks the
            // extended verifier interface for certificate text. Unlike the verification methods it
            // does not check for single-package mode, so every record takes the hash path.
            using (IDigitalSignatureVerifierContext digitalSignatureVerifierContext =
                ProviderContext.CreateDigitalSignatureVerifierContext(
                                        (Byte[])null))
            {
                String certificateInformation = String.Empty;
                var digitalSignatureVerifierContext2
                    = digitalSignatureVerifierContext as IDigitalSignatureVerifierContext2;
                // Without the extended interface the empty string is returned before the record is
                // read at all.
                if (digitalSignatureVerifierContext2 == null)
                {
                    return certificateInformation;
                }
                DS.OID objectOIDToSign;
                String[] signedAttributes;
                Byte[] cryptographicMessage;
                DS.OID objectSigner;
                String signatureObjectDisplayName;
                String[] displayAttributeNames;
                digitalSignatureVerifierContext.Manager.GetObjectSignatureData(signatureObjectOID,
                                                                               out objectOIDToSign,
                                                                               out signedAttributes,
                                                                               out cryptographicMessage,
                                                                               out objectSigner,
                                                                               out signatureObjectDisplayName,
                                                                               out displayAttributeNames);
                // A record without display data gives the empty string, as in the verification
                // helper.
                if (displayAttributeNames.Length == 0 || String.IsNullOrEmpty(signatureObjectDisplayName))
                {
                    return certificateInformation;
                }

                digitalSignatureVerifierContext.SetSignature(cryptographicMessage);

                _UpdateHashWithObjectSignableData(digitalSignatureVerifierContext,
                                                  digitalSignatureVerifierContext,
                                                  objectOIDToSign,
                                                  objectSigner,
                                                  ref signatureObjectDisplayName,
                                                  signedAttributes,
                                                  ref displayAttributeNames);
                // The certificate text is requested only after the signature and data have been
                // loaded into the verifier.
                return digitalSignatureVerifierContext2.GetCertificateInformation();
            }
        }

        /// <summary>
        /// Shows the verification information. Возвращает true если цифровая подпись верна и соответствует объекту,
        /// а также если подписанный объект с тех пор не был изменен.
        /// Показывает информацию о проверке объекта.
        /// </summary>
        /// <param name="signatureObjectOID">An OID of the record in the storage data base with the data about the digital signature. 
        /// OID записи в БД хранилища, в которой содержатся данные о цифровой подписи.</param>
        /// <param name="parentWindow">An interface of the window that will be the parent for the dialog with verification information. 
        /// Интерфейс класса <c>windows</c>, который будет родительским для диалога с информацией о проверке цифровой подписи.</param>
        public Boolean ShowVerificationInformation(DS.OID signatureObjectOID, System.Windows.Forms.IWin32Window parentWindow)
        {
            // On the hash path the provider's dialog is given parentWindow as its owner; in file
            // mode the helper is told to show the provider's verification information instead of
            // running a plain check.
            if (!_IsSingleAttachMode(signatureObjectOID))
            {
                return _VerifySignatureHelper(signatureObjectOID,
                                              (digitalSignatureVerifierContext) =>
                                                  {
                                                      // The dialog call returns a result object whose
                                                      // Result flag becomes the return value.
                                                      return digitalSignatureVerifierContext.ShowVerificationInformation(parentWindow).Result;
                                                  });
            }
            else
            {
                return _VerifySignatureHelperForFileMode(signatureObjectOID, null, true);
            }
        }

        /// <summary>
        /// Cleans up the resources used. Освобождает все ресурсы, используемые <see cref="DigitalSignatureContext"/>.
        /// </summary>
        public void Dispose()
        {
            // Only objects this class created are released; the role and transaction managers,
            // which were obtained from the session, are left alone. If nothing was used, no
            // provider exists and nothing is released.
            if (_ProviderContext != null)
            {
                // The context is released before the provider it was created from.
                _ProviderContext.Dispose();
            }
            if (_Provider != null)
            {
                _Provider.Dispose();
            }
        }
    }
}
