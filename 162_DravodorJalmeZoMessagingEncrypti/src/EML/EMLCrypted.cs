/*
 * Adds PGP or S/MIME signing and encryption to stored mail objects when they are sent, and
 * decrypts and checks them when they are opened. To send, a caller builds an instance on the
 * message holder, which reads its plugin options and sets IsActive. It then calls Prepare with the
 * sender and recipient addresses, which builds the crypto provider factory, the encryption
 * provider and the password in instance fields. EncryptObject then loads the holder into a
 * MailMessage, encrypts or signs it, saves it back and attaches a hidden copy of the result as
 * original.eml. DecryptObject is static and does not use those fields: it parses an EML
 * attachment, decrypts it or checks its signature, writes styled status lines and saves the
 * resulting content into the holder.
 */
namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML
{
    using DS16ObjectHolder = global::Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder;
    using DS16SessionHolder = global::Dravodor.JalmeZo.ObjectModel.Data.ISessionHolder;
    using DS16ObjectPropertyHolder = global::Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder;
    using DS16JalmeZoSession = global::Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
    using DS16PropertyValueHolder = Dravodor.JalmeZo.ObjectModel.Data.IPropertyValueHolder;
    using DS16ObjectHolderExtender = global::Dravodor.JalmeZo.ObjectModel.Data.IObjectHolderExtender;
    
    using System.IO;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography.X509Certificates;
    
    using DS16_TPropertyTag = global::DS.TPropertyTag;
    using DS16OID = global::DS.OID;

    using FDS16ApplicationServerMessageSchemaObject = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Object;
    using FDS16ApplicationServerMessageSchemaInboundMessage = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.InboundMessage;
    using FDS16ApplicationServerMessageSchemaOutboundMessage = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage;
    using FDS16ApplicationServerMessageSchemaOutboundMessageEncrypted = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessageEncrypted;
    using FDS16ApplicationServerMessageSchemaOutboundMessageDigitallySigned = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessageDigitallySigned;
    using FDS16ApplicationServerMessageSchemaPropertyTags = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AdditionalPropertyTags;
    using FDS16ApplicationServerMessageSchemaAddress = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address;
    using FDS16ApplicationServerMessageSchemaAttachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
    using FDS16ApplicationServerMessageSchemaMessage = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;

    using FDS16ApplicationServerODataManagmentBinaryStreamAccessMode = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode;

    using FInternetMailMailMessage = global::Dravodor.InternetMail.Mail.MailMessage;
    using FInternetMailMailMessageSaverExtended = global::Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.MailMessageSaverExtended;

    using FDS16ApplicationServerODataManagment = global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using FDS16ApplicationServerMailMessageAdaptingMailMessageLoader = Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.MailMessageLoader;
    using FDS16ApplicationServerMailMessageAdaptingMailMessageLoaderSite = Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.MailMessageLoaderSite;
    using FDS16ApplicationServerConvertersPropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
    using FDS16ApplicationServerConvertersOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
    using FDS16ApplicationServerMailMessageMessagingAddressDescription = Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription;
    using FDS16ApplicationServerSession = global::Dravodor.JalmeZo.ApplicationServer.ISession;
    
    using FTemplateLibraryIOMemoryOrFileTemporaryStorageService = Dravodor.TemplateLibrary.IO.MemoryOrFileTemporaryStorageService;
    using FTemplateLibraryIOTempFolder = global::Dravodor.TemplateLibrary.IO.TempFolder;

    using FTemplateLibraryStreamCopy = global::Dravodor.TemplateLibrary.StreamCopy;
    using FDS16ApplicationServerMessageMessageExtended = global::Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.ExtendedMailMessageFutures;
    using FInternetMailCryptoProviders = global::Dravodor.InternetMail.CryptoProviders;
    using FDS16ApplicationServerMailMessageAdaptingMailMessageSaver = global::Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.MailMessageSaver;
    using JalmeZoMessagingEmlCryptoProvidersCryptoProviderFactory = Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML.CryptoProviders.CryptoProviderFactory;
    using FInternetMailMailMessageCryptoInformation = Dravodor.InternetMail.Mail.CryptoInformation;

    public class EMLCrypted
    {
        private const string MessageClassSecured = "ipm.note.secure";
        /// <summary>
        /// Discriminator value that _RetriveRecepientsAddresses treats as an error variant;
        /// recipient address values carrying it are skipped.
        /// </summary>
        private const int DbVariantTypeError = 10;
        /// <summary>
        /// Holder given to the constructor; Prepare uses its session to look up users and to clone
        /// a session for the factory.
        /// </summary>
        private DS16ObjectHolder _ObjectHolder;
        /// <summary>
        /// Raw option strings from the plugin options property, or null when that property is
        /// absent. The constructor and EncryptObject match them by lower-cased substring, so "PGP
        /// Sign" counts as both "pgp" and "sign".
        /// </summary>
        private string[] _PluginOptions;
        /// <summary>
        /// Built by Prepare on a cloned session and assigned to the outgoing message in
        /// EncryptObject.
        /// </summary>
        private JalmeZoMessagingEmlCryptoProvidersCryptoProviderFactory
            _Factory;
        /// <summary>
        /// Created by Prepare from the plugin options; if it is null, EncryptObject throws
        /// MessageSendingCancelException before anything is encrypted.
        /// </summary>
        private FInternetMailCryptoProviders.IEncryptionProvider
            _Provider;
        /// <summary>
        /// Recipient addresses from the last Prepare call, given to the factory as EmailAddresses.
        /// </summary>
        private string[] _Emails;
        /// <summary>
        /// Sender address from Prepare, passed to Encrypt and to the factory as EmailAddress.
        /// </summary>
        private string _Email;
        /// <summary>
        /// Factory password from Prepare, or an empty string when the factory reports S/MIME
        /// encryption-only.
        /// </summary>
        private string _Password;
        /// <summary>
        /// Is crypted session
        /// </summary>
        public bool IsActive { get; set; }
        /// <summary>
        /// IsActive becomes true when any option contains "pgp" or "s/mime", compared in lower
        /// case. The loop must break on the first match, because each pass overwrites IsActive. For
        /// options {"sign", "PGP encrypt"}, the first pass gives false and the second gives true,
        /// then the loop stops. With no options property, _PluginOptions stays null and IsActive
        /// stays false.
        /// </summary>
        public EMLCrypted(DS16ObjectHolder objectHolder)
        {
            _ObjectHolder = objectHolder;
            DS16ObjectPropertyHolder pluginOptions = objectHolder[CryptedMessage.PluginOptionsTag];
            if (pluginOptions.Exists)
            {
                _PluginOptions = pluginOptions.StringValues;
                foreach(string tString in _PluginOptions)
                {
                    IsActive = tString.ToLower().
                        Contains("pgp") || tString.ToLower().Contains("s/mime");
                    if (IsActive)
                        break;
                }
            }
        }

        /// <summary>
        /// Decrypts or checks the EML held in the attachment attachmentOID and writes the result
        /// into objectHolder. It returns false when the attachment has no data, when no address of
        /// the current user fits the message, or when any exception is raised inside the try. In
        /// that last case the exception message is stored in OpeningError. The casts and OpenObject
        /// run before the try, so their exceptions reach the caller instead of producing false.
        /// </summary>
        internal static bool DecryptObject(
            DS16ObjectHolder objectHolder, DS16OID attachmentOID)
        {
            DS16JalmeZoSession session = ((DS16SessionHolder)objectHolder).Session;
            // Category captured now and written back just before returning true, so any change
            // made to CategoryId by the save steps below is undone.
            DS16OID currenCOID = objectHolder.CategoryId;
            using (DS16ObjectHolder attachObj = session.OpenObject(attachmentOID))
            {
                DS16ObjectPropertyHolder attachDataProp = attachObj[FDS16ApplicationServerMessageSchemaAttachment.PR_ATTACH_DATA_BIN];
                if (!attachDataProp.Exists)
                    return false;
                // Clears a stored OpeningError before the new attempt, so a successful open does
                // not keep a stale error from an earlier failure.
                objectHolder[AdditionalCryptoInformationsTag.OpeningError].DeleteValue();
                using (Stream attachContentStream = attachDataProp.OpenStream(
                    FDS16ApplicationServerODataManagmentBinaryStreamAccessMode.Read, true))
                {

                    // The wrapper in decryption mode is the target that both save paths below
                    // write the parsed or decrypted message into.
                    ObjectHolderWrapperIObject holderWraper = new ObjectHolderWrapperIObject(
                            objectHolder, ObjectHolderWrapperIObject.EncryptionModeEnum.Decryption);
                    try
                    {
                        using (FInternetMailMailMessage tMessage = new FInternetMailMailMessage())
                        {
                            // Picks the address whose keys the factory is given. For an inbound
                            // message, this is the current user's address that also appears among
                            // the recipients. For an outbound message, it is the sent-representing
                            // address, but only if it is one of the current user's addresses. Any
                            // other category leaves the address empty, and the method returns
                            // false.
                            string recipAddress = string.Empty;
                            if (((DS16SessionHolder)objectHolder).Session.CategoriesManager.IsOrInheritedFrom(
                                objectHolder.CategoryId,
                                FDS16ApplicationServerMessageSchemaInboundMessage.CategoryOID))
                                recipAddress = _GetCurrentRecepientAddress(objectHolder);
                            else
                                if (((DS16SessionHolder)objectHolder).Session.CategoriesManager.IsOrInheritedFrom(
                                    objectHolder.CategoryId,
                                    FDS16ApplicationServerMessageSchemaOutboundMessage.CategoryOID))
                                recipAddress = _GetCurrentSenderAddress(objectHolder);
                            if (string.IsNullOrEmpty(recipAddress))
                                return false;
                            // The factory and its address are attached before FromStream, so they
                            // are in place when the attachment is parsed and its
                            // DecryptionProvider is obtained.
                            JalmeZoMessagingEmlCryptoProvidersCryptoProviderFactory cpf =
                                new JalmeZoMessagingEmlCryptoProvidersCryptoProviderFactory(
                                    ((DS16SessionHolder)objectHolder).Session.Session);
                            cpf.EmailAddress = recipAddress;
                            tMessage.CryptoProviderFactory = cpf;
                            tMessage.FromStream(attachContentStream);
                            bool savedAfterDecryption = false;
                            using (FInternetMailCryptoProviders.IDecryptionProvider prov = tMessage.DecryptionProvider)
                            {
                                //Remove attachemnts from Message if exist
                                objectHolder[FDS16ApplicationServerMessageSchemaMessage.PR_MESSAGE_ATTACHMENTS].DeleteValue();
                                // Status lines for SetDecryptionInformation, kept in the order
                                // added. Styled entries take the form "text#:#style#:#style", and
                                // an entry such as "#:#red" or "#:#green" carries style tokens
                                // only. A null provider yields just the error text followed by
                                // "#:#red".
                                List<string> strs = new List<string>();
                                if (prov != null)
                                {
                                    if (tMessage.CryptoInformation.Signed)
                                    {
                                        strs.Add(
                                            string.Format(
                                            "{0}#:#bold#:#italic",
                                            Resource.SignedMessage)
                                            );
                                    }
                                    if (tMessage.CryptoInformation.Crypted)
                                    {
                                        strs.Add(
                                            string.Format(
                                            "{0}#:#bold#:#italic",
                                            Resource.EncryptedMessage)
                                            );
                                    }
                                    try
                                    {
                                        // The verdict on the outer layer's signature, added after
                                        // the signed and encrypted header lines.
                                        if (tMessage.CryptoInformation.Signed)
                                        {
                                            if (prov.IsSignatureValid)
                                                strs.Add(
                                                    string.Format(
                                                    "{0}#:#bold#:#green",
                                                    Resource.ValidSignature)
                                                    );
                                            else
                                                strs.Add(
                                                    string.Format(
                                                    "{0}#:#bold#:#red",
                                                    Resource.NotValidSignature)
                                                    );
                                        }
                                        // Enters the decryption branch for an encrypted message.
                                        // It also enters for a signed message that exposes an
                                        // inner DecryptedMessage. In that second case the
                                        // EncryptedMessage line is added here, because it was not
                                        // added above. For a signed-only message that has an inner
                                        // message, the lines read SignedMessage, the signature
                                        // verdict, EncryptedMessage, and then the decryption
                                        // result.
                                        if (tMessage.CryptoInformation.Crypted||
                                            (tMessage.CryptoInformation.Signed && prov.DecryptedMessage != null))
                                        {
                                            if(!tMessage.CryptoInformation.Crypted)
                                                strs.Add(
                                                        string.Format(
                                                        "{0}#:#bold#:#italic",
                                                        Resource.EncryptedMessage)
                                                        );
                                            
                                            // The as-cast gives null if the provider returns some
                                            // other type. The inner message is disposed when this
                                            // block ends, after it has been saved.
                                            using (FInternetMailMailMessage decryptedMessage = prov.DecryptedMessage as FInternetMailMailMessage)
                                            {
                                                if (prov.IsDecryptedSuccessfully)
                                                {
                                                    strs.Add(
                                                        Resource.MessageSuccesfullyDecrypted);
                                                    // When the inner message is itself signed, it is
                                                    // parsed again from its OriginalMessage bytes with a
                                                    // fresh factory, so that its own DecryptionProvider
                                                    // can check the inner signature. The stream is
                                                    // rewound to 0 first, because it may already have
                                                    // been read.
                                                    if (decryptedMessage.CryptoInformation != null && decryptedMessage.CryptoInformation.Signed)
                                                    {
                                                        decryptedMessage.CryptoProviderFactory = new JalmeZoMessagingEmlCryptoProvidersCryptoProviderFactory(
                                                            ((DS16SessionHolder)objectHolder).Session.Session);
                                                        decryptedMessage.CryptoInformation.OriginalMessage.Position = 0;
                                                        decryptedMessage.FromStream(decryptedMessage.CryptoInformation.OriginalMessage);
                                                        // Only an encrypted outer message with a signed
                                                        // inner one gets a second verdict. That verdict
                                                        // comes from the inner message's provider, and a
                                                        // null provider counts as not valid.
                                                        if (tMessage.CryptoInformation.Crypted && decryptedMessage.CryptoInformation.Signed)
                                                        {
                                                            if (
                                                                decryptedMessage.DecryptionProvider != null && 
                                                                decryptedMessage.DecryptionProvider.IsSignatureValid)
                                                                strs.Add(
                                                                     string.Format(
                                                                    "{0}#:#bold#:#green",
                                                                    Resource.ValidSignature)
                                                                    );
                                                            else
                                                                strs.Add(
                                                                    string.Format(
                                                                    "{0}#:#bold#:#red",
                                                                    Resource.NotValidSignature)
                                                                    );
                                                        }
                                                    }
                                                    else
                                                        strs.Add("#:#green");
                                                    // Saves the decrypted inner message into the holder.
                                                    // The flag set next stops the fallback save of the
                                                    // outer message below.
                                                    new FInternetMailMailMessageSaverExtended(
                                                        decryptedMessage,
                                                        holderWraper,
                                                        session.Session.MessagingManager,
                                                        session.Session
                                                        ).Save();
                                                    savedAfterDecryption = true;
                                                }
                                                else
                                                {
                                                    strs.Add(
                                                    string.Format(
                                                    "{0}#:#bold#:#red",
                                                    Resource.FailedToDecrypt)
                                                    );
                                                    // When decryption fails, the outer message body is
                                                    // replaced by the failure text in the default
                                                    // encoding, so the fallback save stores that text
                                                    // instead of the encrypted content.
                                                    tMessage.Body = Resource.FailedToDecrypt;
                                                    tMessage.BodyEncoding = System.Text.Encoding.Default;
                                                }
                                            }
                                        }
                                        // The certificate block follows a newline entry: one
                                        // heading, then for each certificate a bold Subject label,
                                        // the subject, a bold Issuer label, the issuer and a
                                        // newline.
                                        strs.Add(System.Environment.NewLine);
                                        X509Certificate2Collection certs = prov.Certificates;
                                        if (certs != null)
                                        {
                                            strs.Add(
                                                string.Format(
                                                    "{0}#:#bold#:#italic",
                                                    Resource.SignatureCertificates)
                                                    );
                                            foreach (X509Certificate2 cert in certs)
                                            {
                                                strs.Add(
                                                    string.Format(
                                                    "{0}:#:#bold",
                                                    Resource.CertificateSubject)
                                                    );
                                                strs.Add(cert.Subject);
                                                strs.Add(
                                                    string.Format(
                                                    "{0}:#:#bold",
                                                    Resource.CertificateIssuer)
                                                    );
                                                strs.Add(cert.Issuer);
                                                strs.Add(System.Environment.NewLine);
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // Any exception raised while checking, decrypting or
                                        // listing certificates becomes a red error entry. The
                                        // status lines are still written, and the outer message is
                                        // still saved below.
                                        strs.Add(Resource.ErrorInDecryptionCheckSIgnature);
                                        strs.Add("#:#red");
                                    }
                                }
                                else
                                {
                                    strs.Add(Resource.ErrorInDecryptionCheckSIgnature);
                                    strs.Add("#:#red");
                                }
                                // The collected lines go to the FPK helper for the same holder, in
                                // the order they were added.
                                global::Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.FPK.FPKCrypted.SetDecryptionInformation(objectHolder, strs.ToArray());
                                // Fallback save of the outer message. It runs when the message was
                                // not encrypted, when decryption failed, when the provider was
                                // null, or when a check threw before the decrypted save.
                                if (!savedAfterDecryption)
                                    new FInternetMailMailMessageSaverExtended(
                                        tMessage,
                                        holderWraper,
                                        session.Session.MessagingManager,
                                        session.Session
                                        ).Save();
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // On failure, a holder that is an extender gets AllowSavingToServer turned
                        // off, the exception text in OpeningError, and a SaveChanges call. Other
                        // holders are left unsaved. Either way the method returns false and
                        // CategoryId is not restored.
                        DS16ObjectHolderExtender holderExt = objectHolder as DS16ObjectHolderExtender;
                        if (holderExt != null)
                        {
                            holderExt.AllowSavingToServer = false;
                            objectHolder[AdditionalCryptoInformationsTag.OpeningError].StringValue = ex.Message;
                            objectHolder.SaveChanges();
                        }
                        return false;
                    }
                    // On success, an extender holder runs SaveChanges with AllowSavingToServer
                    // turned off. Holders that are not extenders are not saved here.
                    DS16ObjectHolderExtender holderExternder = objectHolder as DS16ObjectHolderExtender;
                    if (holderExternder != null)
                    {
                        holderExternder.AllowSavingToServer = false;
                        objectHolder.SaveChanges();
                    }
                }
            }
            objectHolder.CategoryId = currenCOID;
            return true;
        }
        private static string _GetCurrentSenderAddress(DS16ObjectHolder objectHolder)
        {
            string[] adresses = _RetriveCurrentUserEmail(objectHolder);
            var actingAddresses = 
                ((DS16SessionHolder)objectHolder).Session.GetObjectsProperties(
                    new DS16ObjectHolder[]
                    {
                        objectHolder
                    },
                    new DS16_TPropertyTag []
                    {
                        FDS16ApplicationServerMessageSchemaMessage.PR_SENT_REPRESENTING_EMAIL_ADDRESS
                    });
            // The result is indexed as [object][tag], so [0][0] is the single requested property
            // of the single holder.
            if (actingAddresses == null || !actingAddresses[0][0].Exists)
                return string.Empty;
            string actingAddress = actingAddresses[0][0].Property.GetstrVal();
            foreach (string addres in adresses)
            {
                if (string.Compare(addres, actingAddress, System.StringComparison.OrdinalIgnoreCase) == 0)
                    return actingAddress;
            }
            return string.Empty;
        }
        /// <summary>
        /// Used when the options request neither signing nor encryption. It writes the plain
        /// message class, the outbound category and encryption flag 0, in place of the secure
        /// values that EncryptObject otherwise sets.
        /// </summary>
        private void _SetDefaultMessageProperties(DS16ObjectHolder objectHolder)
        {
            objectHolder[FDS16ApplicationServerMessageSchemaMessage.PR_MESSAGE_CLASS].StringValue =
                    "IPM.Note";
            objectHolder.CategoryId = FDS16ApplicationServerMessageSchemaOutboundMessage.CategoryOID;
            objectHolder[FDS16ApplicationServerMessageSchemaPropertyTags.EncryptionPropery.Tag].IntValue = 0;
        }

        /// <summary>
        /// Requires a successful Prepare call first, because _Factory, _Provider, _Email and
        /// _Password are read here. Each flag latches once any option contains "sign" or "encrypt"
        /// in lower case, so {"Sign", "Encrypt"} sets both. With neither flag set, the holder gets
        /// plain message properties and nothing is encrypted.
        /// </summary>
        internal void EncryptObject(DS16ObjectHolder objectHolder)
        {
            bool shouldSign = false;
            bool shouldCrypt = false;
            if (_PluginOptions != null && _PluginOptions.Length > 0)
            {
                foreach(string option in _PluginOptions)
                {
                    if(!shouldSign)
                        shouldSign = option.ToLower().Contains("sign");
                    if(!shouldCrypt)
                        shouldCrypt = option.ToLower().Contains("encrypt");
                }
            }
            if (!shouldSign && !shouldCrypt)
            {
                _SetDefaultMessageProperties(objectHolder);
                return;
            }
            //Remove origin eml message if exist
            _RemoveOriginalEML(objectHolder);
            ObjectHolderWrapperIObject holderWraper = new ObjectHolderWrapperIObject(
                objectHolder, ObjectHolderWrapperIObject.EncryptionModeEnum.Encryption);
            FDS16ApplicationServerMessageMessageExtended Flags =
                FDS16ApplicationServerMessageMessageExtended.All;
            // These class and category values apply to encrypt-only and sign-plus-encrypt. Only
            // sign-only switches to the signed class and the digitally signed category.
            string messageClass = "IPM.Note.Secure";
            var messageCategory = FDS16ApplicationServerMessageSchemaOutboundMessageEncrypted.Category.OID;
            FDS16ApplicationServerMailMessageAdaptingMailMessageLoader tm2lm =
                new FDS16ApplicationServerMailMessageAdaptingMailMessageLoader(
                    new FDS16ApplicationServerMailMessageAdaptingMailMessageLoaderSite.DefaultMailMessageLoaderSite(holderWraper, ((DS16SessionHolder)objectHolder).Session.Session));
            using (FInternetMailMailMessage tMessage = 
                tm2lm.Load(
                Flags))
            {
                // A message ID without '@' gets "@" plus a string property read from a fixed
                // object, and only when that property exists. For an ID "abc123" and a property
                // value "v", the result is "abc123@v". If the property is absent, the ID is left
                // unchanged.
                if (tMessage.MessageId != null && !tMessage.MessageId.Contains('@'))
                {
                    //Correct, we need to add domain to message id.
                    var uniqueGuidProperty =
                        FDS16ApplicationServerConvertersPropertyTag.FromString(
                            "0x8193001E"
                        );
                    var notificationDefOid = 
                        FDS16ApplicationServerConvertersOID.FromString(
                            "000000001994CFEF3A764856AEE8441219AAD735"
                        );
                    var propValues =
                        ((DS16SessionHolder)objectHolder).Session.GetObjectsProperties(
                            new[] { notificationDefOid },
                            new[] { uniqueGuidProperty }
                        );
                    if (propValues != null && propValues[0][0].Exists)
                        tMessage.MessageId = $"{tMessage.MessageId}@{propValues[0][0].Property.GetstrVal()}";
                }
                tMessage.CryptoProviderFactory = _Factory;
                tMessage.EncryptionProvider = _Provider;
                FInternetMailCryptoProviders.EncryptionOptions options =
                    FInternetMailCryptoProviders.EncryptionOptions.None;
                // Signing and encryption map to flag values that are ORed together when both are
                // requested. None is never passed to Encrypt, because the case with neither flag
                // returned earlier.
                if (shouldSign && shouldCrypt)
                {
                    options =
                        FInternetMailCryptoProviders.EncryptionOptions.SignOnly |
                        FInternetMailCryptoProviders.EncryptionOptions.EncryptOnly;
                }
                else if (shouldSign)
                {
                    options = FInternetMailCryptoProviders.EncryptionOptions.SignOnly;
                    messageClass = "IPM.Note.Secure.Sign";
                    messageCategory = FDS16ApplicationServerMessageSchemaOutboundMessageDigitallySigned.Category.OID;
                }
                else if (shouldCrypt)
                {
                    options = FInternetMailCryptoProviders.EncryptionOptions.EncryptOnly;
                }
                if (tMessage.EncryptionProvider == null)
                    throw new global::Dravodor.JalmeZo.Messaging.Plugin.Exceptions.MessageSendingCancelException();
                // _Password is empty when Prepare found S/MIME encryption-only. Exceptions from
                // this call are outside the try below, so they reach the caller without the
                // translation done there.
                tMessage.EncryptionProvider.Encrypt(_Email, _Password,options);

                try
                {
                    string tmfName;
                    using (global::Dravodor.TemplateLibrary.TemporaryStorageService memoryStream =
                        FTemplateLibraryIOMemoryOrFileTemporaryStorageService.CreateStream())
                    {
                        // Writes the processed message into temporary storage. Those bytes are
                        // then copied into a new OriginalMessage stream, because the storage
                        // stream is disposed when this using block ends.
                        tMessage.Send(new global::Dravodor.InternetMail.Mail.MailWriter(memoryStream), false);
                        memoryStream.Position = 0;
                        if (tMessage.CryptoInformation == null)
                            tMessage.CryptoInformation =
                                new FInternetMailMailMessageCryptoInformation();
                        tMessage.CryptoInformation.Signed = shouldSign;
                        tMessage.CryptoInformation.Crypted = shouldCrypt;
                        tMessage.CryptoInformation.OriginalMessage = FTemplateLibraryIOMemoryOrFileTemporaryStorageService.CreateStream();
                        FTemplateLibraryStreamCopy.Copy(memoryStream, tMessage.CryptoInformation.OriginalMessage);
                    }
                    // The copy is written as original.eml in a temp folder. That name is also what
                    // _RemoveOriginalEML looks for on the next send.
                    tmfName = System.IO.Path.Combine(FTemplateLibraryIOTempFolder.CreateTempFolder
                        ("Dravodor-On-Line",
                        "MESSAGING"),
                        "original.eml"
                    );
                    try
                    {
                        using (System.IO.FileStream fstream = System.IO.File.Open(tmfName, System.IO.FileMode.Create,
                                System.IO.FileAccess.ReadWrite
                            ))
                        {
                            // The position of OriginalMessage is saved and restored around the
                            // copy, so later readers of that stream see it where it was. Any
                            // failure while writing the file is ignored. If the file was not
                            // created, _CreateAndHideAttach returns without attaching anything.
                            long pos = tMessage.CryptoInformation.OriginalMessage.Position;
                            tMessage.CryptoInformation.OriginalMessage.Position = 0;
                            FTemplateLibraryStreamCopy.Copy(tMessage.CryptoInformation.OriginalMessage, fstream);
                            fstream.Flush();
                            tMessage.CryptoInformation.OriginalMessage.Position = pos;
                        }
                    }
                    catch
                    {
                    }
                    // Saves the encrypted message back into the holder through the encryption-mode
                    // wrapper, before the holder's attachments and body are replaced below.
                    new FDS16ApplicationServerMailMessageAdaptingMailMessageSaver(
                        tMessage,
                        holderWraper,
                        ((DS16SessionHolder)objectHolder).Session.Session.MessagingManager,
                        ((DS16SessionHolder)objectHolder).Session.Session
                        ).Save();
                    // After saving, the holder's attachments are replaced by the single hidden
                    // original.eml. Every body form is cleared, and PR_BODY gets the
                    // encrypted-message notice in the default encoding, with its code page in
                    // PR_INTERNET_CPID so the bytes can be read back.
                    objectHolder[FDS16ApplicationServerMessageSchemaMessage.PR_MESSAGE_ATTACHMENTS].DeleteValue();
                    _CreateAndHideAttach(tmfName, objectHolder);
                    objectHolder[FDS16ApplicationServerMessageSchemaMessage.PR_BODY].DeleteValue();
                    objectHolder[FDS16ApplicationServerMessageSchemaMessage.PR_RTF_COMPRESSED].DeleteValue();
                    objectHolder[FDS16ApplicationServerMessageSchemaMessage.PR_HTML].DeleteValue();
                    objectHolder[FDS16ApplicationServerMessageSchemaMessage.PR_BODY].BinaryValue = System.Text.Encoding.Default.GetBytes(Resource.MessageIsEncrypted);
                    objectHolder[FDS16ApplicationServerMessageSchemaMessage.PR_INTERNET_CPID].IntValue = System.Text.Encoding.Default.CodePage;
                    objectHolder[FDS16ApplicationServerMessageSchemaMessage.PR_MESSAGE_CLASS].StringValue = messageClass;
                    objectHolder.CategoryId = messageCategory;
                    // Encryption flag 1 is the counterpart of the 0 written by
                    // _SetDefaultMessageProperties.
                    objectHolder[FDS16ApplicationServerMessageSchemaPropertyTags.EncryptionPropery.Tag].IntValue = 1;
                }
                catch (System.Security.Cryptography.CryptographicException ex)
                {
                    // Cryptographic errors are mapped by message text. Text containing "ASN1" is
                    // rethrown unchanged. Text containing "Key does not exist" becomes
                    // PrivateKeyNotExist. Any other text becomes WrongPassword, with the original
                    // kept as the inner exception.
                    if (ex.Message.Contains("ASN1"))
                        throw;
                    else
                        if(ex.Message.Contains("Key does not exist"))
                            throw new System.Security.Cryptography.CryptographicException(
                            Resource.PrivateKeyNotExist,
                            ex);
                    else
                        throw new System.Security.Cryptography.CryptographicException(
                            Resource.WrongPassword,
                            ex);
                }
                catch (System.NullReferenceException ex)
                {
                    // A null reference raised while writing or saving the message is reported as a
                    // missing certificate.
                    throw new System.InvalidOperationException(
                        Resource.CertificateNotExist,
                        ex
                        );
                }
                catch (Org.BouncyCastle.Bcpg.OpenPgp.PgpException ex)
                {
                    // PGP errors are reported as a wrong password. Cancellation is rethrown with a
                    // fixed message, and other exceptions are thrown again.
                    throw new Org.BouncyCastle.Bcpg.OpenPgp.PgpException(
                            Resource.WrongPassword,
                            ex);
                }
                catch (System.OperationCanceledException ex)
                {
                    throw new System.OperationCanceledException("User Canceled",ex);
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Does nothing if the file is missing. Otherwise it attaches the file and marks the first
        /// returned attachment as hidden. It expects CreateAttachments to return at least one OID.
        /// The temp file is then deleted, and a failed delete is ignored.
        /// </summary>
        private static void _CreateAndHideAttach(string fileName, DS16ObjectHolder objectHolder)

        {
            if (!System.IO.File.Exists(fileName))
                return;
            var attOIDs =objectHolder.CreateAttachments(new[] {fileName});
            using (DS16ObjectHolder attH = 
                objectHolder.OpenObject(
                    objectHolder.Category[
                        FDS16ApplicationServerMessageSchemaMessage.PR_MESSAGE_ATTACHMENTS], 
                        attOIDs[0]
                    )
                )
            {
                attH[FDS16ApplicationServerMessageSchemaAttachment.PR_ATTACH_HIDDEN].BoolValue = true;
                attH.SaveChanges();
            }
            try
            {
                System.IO.File.Delete(fileName);
            }
            catch
            {
            }
            
        }
        /// <summary>
        /// Reads the attachment list through the session by the holder's Id, not from the holder's
        /// own property. It removes the first attachment whose display name contains "original.eml"
        /// and then returns, so at most one is removed per call. Display names are matched to OIDs
        /// by index.
        /// </summary>
        private static void _RemoveOriginalEML(DS16ObjectHolder objectHolder)
        {
            DS16PropertyValueHolder[][] attachments =
                ((DS16SessionHolder)objectHolder).Session.GetObjectsProperties(
                    new DS16OID[] { objectHolder.Id },
                    new DS16_TPropertyTag[]{
                        FDS16ApplicationServerMessageSchemaMessage.PR_MESSAGE_ATTACHMENTS
                    });
            if (attachments != null && attachments[0][0].Exists)
            {
                var attOids = attachments[0][0].Property.GetMVoidVal();
                string[] attachmentDisplayNames =
                    ((DS16SessionHolder)objectHolder).Session.GetObjectsDisplayNames(attOids);
                for (int index = 0; index < attachmentDisplayNames.Length; index++)
                {
                    if (attachmentDisplayNames[index].Contains("original.eml"))
                    {
                        objectHolder.RemoveObjects(
                            objectHolder.Category[
                                FDS16ApplicationServerMessageSchemaMessage.PR_MESSAGE_ATTACHMENTS],
                            new DS16OID[] { attOids[index] }
                            );
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Stores the sender and the recipient list, and returns false when the sender is empty or
        /// there are no recipients. _Emails is updated even in that case. A null addresses array
        /// throws at the foreach. On success the factory, the provider and the password are ready
        /// for EncryptObject.
        /// </summary>
        internal bool Prepare(string address, FDS16ApplicationServerMailMessageMessagingAddressDescription[] addresses)
        {
            _Email = address;
            List<string> tAdde = new List<string>();
            foreach(var desc in addresses)
                tAdde.Add(desc.Address);
            _Emails = tAdde.ToArray();
            if (string.IsNullOrEmpty(_Email))
                return false;
            if (_Emails.Length == 0)
                return false;
            var user = ((DS16SessionHolder)_ObjectHolder).Session.MessagingManager.FindUsersByAddress(
                new FDS16ApplicationServerMailMessageMessagingAddressDescription(address, 
                    "SMTP"));
            using (FDS16ApplicationServerSession session =
                ((DS16SessionHolder)_ObjectHolder).Session.Session.Clone())
            {
                // In the cloned session, acts as the first user found for the sender's SMTP
                // address who is not already the acting user and whom the current user may act as.
                // If there is no such user, the clone keeps its current identity.
                foreach (DS16OID tUserOid in user)
                {
                    if (
                        !global::DS.OIDExtensions.IsEquals(
                            session.AccessControlManager.RoleManager.ActAsUserOID,
                            tUserOid
                            )
                        && session.AccessControlManager.RoleManager.CanCurrentUserActAsUser(
                            tUserOid)
                        )
                    {
                        session.AccessControlManager.RoleManager.BeginActAs(tUserOid);
                        break;
                    }
                }
                // The factory is built on the cloned session, which is in scope until the provider
                // is created. The clone's using block ends after that.
                _Factory =
                 new JalmeZoMessagingEmlCryptoProvidersCryptoProviderFactory(
                session
                );
                _Factory.EmailAddress = _Email;
                _Factory.EmailAddresses = _Emails;
                _Provider = _Factory.CreateEncryptionProvider(_PluginOptions);
            }
            // A password is taken from the factory unless it reports S/MIME encryption-only. A
            // null password is treated as the user cancelling and stops sending with
            // OperationCanceledException.
            if (!_Factory.IsSMimeEncryptionOnly)
            {
                _Password = _Factory.Password;
                if (_Password == null)
                    throw new System.OperationCanceledException(Resource.UserCanceled);
            }
            else
                _Password = string.Empty;
            return true;
        }

        /// <summary>
        /// Reads the sent-representing address from the holder itself, and returns null rather than
        /// an empty string when the property is absent.
        /// </summary>
        private static string _RetriveEmailFromObjectHolder(DS16ObjectHolder objectHolder)
        {
            DS16ObjectPropertyHolder oprop = objectHolder[
                FDS16ApplicationServerMessageSchemaMessage.PR_SENT_REPRESENTING_EMAIL_ADDRESS];
            if (!oprop.Exists)
                return null;
            return oprop.StringValue;
        }
        /// <summary>
        /// Collects every address of the session's acting user, and returns an empty array when the
        /// lookup gives null or nothing.
        /// </summary>
        private static string[] _RetriveCurrentUserEmail(DS16ObjectHolder objectHolder)
        {
            FDS16ApplicationServerMailMessageMessagingAddressDescription[]
                desc = ((DS16SessionHolder)objectHolder).Session.MessagingManager.GetUsersAddressDiscriptions3(
                    new DS16OID[]
                    {
                        ((DS16SessionHolder)objectHolder).Session.ActAsUserOID
                    }
                    );
            if (desc == null || desc.Length == 0)
                return new string[0];
            List<string> mails = new List<string>();
            foreach(FDS16ApplicationServerMailMessageMessagingAddressDescription de in desc)
                mails.Add(de.Address);
            return mails.ToArray();
        }
        /// <summary>
        /// Reads the email property of every recipient in one batch call. Missing values and
        /// error-variant values are skipped, so the result can be shorter than the recipient list
        /// and does not line up with it by index.
        /// </summary>
        private static string[] _RetriveRecepientsAddresses(DS16ObjectHolder objectHolder)
        {
            DS16ObjectPropertyHolder recipientsHolder = objectHolder[
                FDS16ApplicationServerMessageSchemaObject.Attributes.PR_MESSAGE_RECIPIENTS.Tag];
            if (recipientsHolder == null || !recipientsHolder.Exists)
                return new string[0];
            DS16OID[] recipOIDs = recipientsHolder.OIDs;
            if (recipOIDs.Length == 0)
                return new string[0];
            DS16PropertyValueHolder[][] values =((DS16SessionHolder)objectHolder).Session.GetObjectsProperties(
                recipOIDs,new DS16_TPropertyTag[]{FDS16ApplicationServerMessageSchemaAddress.PR_EMAIL_ADDRESS});
            if (values == null || values.Length == 0)
                return new string[0];
            List<string> adds = new List<string>();
            foreach(var val in values)
            {
                if(val[0].Exists && val[0].Property.Discriminator != DbVariantTypeError)
                    adds.Add(val[0].Property.GetstrVal());
            }
            return adds.ToArray();

        }
        /// <summary>
        /// Returns the first recipient address matching a user address, ignoring case. The outer
        /// loop runs over user addresses, so user order decides ties. For user {"b@x", "a@x"} and
        /// recipients {"A@X", "B@X"}, it returns "B@X", spelled as the recipient list has it. No
        /// match gives an empty string.
        /// </summary>
        private static string _GetCurrentRecepientAddress(DS16ObjectHolder objectHolder)
        {
            string[] userAddress = _RetriveCurrentUserEmail(objectHolder);
            string[] recepientsAdresses = _RetriveRecepientsAddresses(objectHolder);
            foreach(string recipAddress in userAddress)
            {
                foreach (string recepAddress in recepientsAdresses)
                {
                    if (string.Compare(recipAddress, recepAddress, System.StringComparison.OrdinalIgnoreCase) == 0)
                        return recepAddress;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Shows the password dialog modally. It returns the typed password on OK and null for any
        /// other result, the same null-means-cancel convention that Prepare applies to the
        /// factory's password.
        /// </summary>
        private string _ShowPasswordCertificatesForm()
        {
            using (Forms.CertificatePasswordForm certForm = new Forms.CertificatePasswordForm())
            {
                if (certForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return null;
                else
                {
                    return certForm.Password;
                }
            }
        }
    }
}
