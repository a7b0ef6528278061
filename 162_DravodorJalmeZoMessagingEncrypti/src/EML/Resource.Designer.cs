namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или заново постройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Issuer.
        /// </summary>
        internal static string CertificateIssuer {
            get {
                return ResourceManager.GetString("CertificateIssuer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can not find certificate will be using all available certificates..
        /// </summary>
        internal static string CertificateNotExist {
            get {
                return ResourceManager.GetString("CertificateNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Subject.
        /// </summary>
        internal static string CertificateSubject {
            get {
                return ResourceManager.GetString("CertificateSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This is Encrypted message.
        /// </summary>
        internal static string EncryptedMessage {
            get {
                return ResourceManager.GetString("EncryptedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error while decrypting message or checking signature.
        /// </summary>
        internal static string ErrorInDecryptionCheckSIgnature {
            get {
                return ResourceManager.GetString("ErrorInDecryptionCheckSIgnature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Full key include private key will result in your capability of reading encrypted messages of other users. Do you really want to export full key without password ?.
        /// </summary>
        internal static string ExportFullKeyText {
            get {
                return ResourceManager.GetString("ExportFullKeyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error occured while decrypting message.
        /// </summary>
        internal static string FailedToDecrypt {
            get {
                return ResourceManager.GetString("FailedToDecrypt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error while importing keys. Keys are corrupted or invalid.
        /// </summary>
        internal static string ImportError {
            get {
                return ResourceManager.GetString("ImportError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You store your key without giving it a name. 
        ///This means you can access this key only with password. Do you want to proceed ?.
        /// </summary>
        internal static string KeyExistanceWarning {
            get {
                return ResourceManager.GetString("KeyExistanceWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Key you trying to save doesn&apos;t have contain email, please type it.
        ///You could later use this email to get&apos;n access to it instead of entering password.
        ///In order to do it you should have email which is in your google account. Do you want to proceed?.
        /// </summary>
        internal static string KeyExistanceWarningEmail {
            get {
                return ResourceManager.GetString("KeyExistanceWarningEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You can&apos;t open this data using Outlook, because it is encrypted.
        ///You can open this message directly in DRAVODOR ON-LINE Outlook addin . .
        /// </summary>
        internal static string MessageIsEncrypted {
            get {
                return ResourceManager.GetString("MessageIsEncrypted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Message successully decrypted.
        /// </summary>
        internal static string MessageSuccesfullyDecrypted {
            get {
                return ResourceManager.GetString("MessageSuccesfullyDecrypted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can not send encrypted letter without sender certificate..
        /// </summary>
        internal static string NoSenderCertificate {
            get {
                return ResourceManager.GetString("NoSenderCertificate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Signature is not valid.
        /// </summary>
        internal static string NotValidSignature {
            get {
                return ResourceManager.GetString("NotValidSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Private.
        /// </summary>
        internal static string Private {
            get {
                return ResourceManager.GetString("Private", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Private key does not exist.
        /// </summary>
        internal static string PrivateKeyNotExist {
            get {
                return ResourceManager.GetString("PrivateKeyNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Public.
        /// </summary>
        internal static string Public {
            get {
                return ResourceManager.GetString("Public", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This message has been signed by:.
        /// </summary>
        internal static string SignatureCertificates {
            get {
                return ResourceManager.GetString("SignatureCertificates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This is Signed message.
        /// </summary>
        internal static string SignedMessage {
            get {
                return ResourceManager.GetString("SignedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на An error occured when trying to save information about encryption. Check Pgp key storage.
        /// </summary>
        internal static string StoragePgpException {
            get {
                return ResourceManager.GetString("StoragePgpException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на User cancel messaging,.
        /// </summary>
        internal static string UserCanceled {
            get {
                return ResourceManager.GetString("UserCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Signature is valid.
        /// </summary>
        internal static string ValidSignature {
            get {
                return ResourceManager.GetString("ValidSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wrong password.
        /// </summary>
        internal static string WrongPassword {
            get {
                return ResourceManager.GetString("WrongPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You can not encrypt message to {0}, because has no certificate to encrypt..
        /// </summary>
        internal static string YouHaventCertificate {
            get {
                return ResourceManager.GetString("YouHaventCertificate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You can not encrypt message to {0}, because it has no valid certificate to encrypt..
        /// </summary>
        internal static string YouHaventCertificateFormat {
            get {
                return ResourceManager.GetString("YouHaventCertificateFormat", resourceCulture);
            }
        }
    }
}
