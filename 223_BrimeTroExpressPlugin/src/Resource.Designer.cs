namespace BrimeTro.Express.Plugin {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("BrimeTro.Express.Plugin.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AckAccepted {
            get {
                return ResourceManager.GetString("AckAccepted", resourceCulture);
            }
        }
        
        internal static string AckClosed {
            get {
                return ResourceManager.GetString("AckClosed", resourceCulture);
            }
        }
        
        internal static string AckDelivered {
            get {
                return ResourceManager.GetString("AckDelivered", resourceCulture);
            }
        }
        
        internal static string AckOBTELIXPortalAccepted {
            get {
                return ResourceManager.GetString("AckOBTELIXPortalAccepted", resourceCulture);
            }
        }
        
        internal static string AckOBTELIXPortalSended {
            get {
                return ResourceManager.GetString("AckOBTELIXPortalSended", resourceCulture);
            }
        }
        
        internal static string AckNodeEmpty {
            get {
                return ResourceManager.GetString("AckNodeEmpty", resourceCulture);
            }
        }
        
        internal static string AckRegistered {
            get {
                return ResourceManager.GetString("AckRegistered", resourceCulture);
            }
        }
        
        internal static string AckRegisteredWasSent {
            get {
                return ResourceManager.GetString("AckRegisteredWasSent", resourceCulture);
            }
        }
        
        internal static string AckRegNumberNodeEmpty {
            get {
                return ResourceManager.GetString("AckRegNumberNodeEmpty", resourceCulture);
            }
        }
        
        internal static string AckRejected {
            get {
                return ResourceManager.GetString("AckRejected", resourceCulture);
            }
        }
        
        internal static string AckUnknown {
            get {
                return ResourceManager.GetString("AckUnknown", resourceCulture);
            }
        }
        
        internal static string AttachNoFileName {
            get {
                return ResourceManager.GetString("AttachNoFileName", resourceCulture);
            }
        }
        
        internal static string ContentRequired {
            get {
                return ResourceManager.GetString("ContentRequired", resourceCulture);
            }
        }
        
        internal static string CorrespondentDontHaveIdHost {
            get {
                return ResourceManager.GetString("CorrespondentDontHaveIdHost", resourceCulture);
            }
        }
        
        internal static string CorrespondentRequired {
            get {
                return ResourceManager.GetString("CorrespondentRequired", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap document_green_with_info_ {
            get {
                object obj = ResourceManager.GetObject("document_green_with_info_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap document_info {
            get {
                object obj = ResourceManager.GetObject("document_info", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap document_new {
            get {
                object obj = ResourceManager.GetObject("document_new", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap document_ok {
            get {
                object obj = ResourceManager.GetObject("document_ok", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap document_out {
            get {
                object obj = ResourceManager.GetObject("document_out", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DocumentFormName {
            get {
                return ResourceManager.GetString("DocumentFormName", resourceCulture);
            }
        }
        
        internal static string DocumentNodeEmpty {
            get {
                return ResourceManager.GetString("DocumentNodeEmpty", resourceCulture);
            }
        }
        
        internal static string DocumentRegistered {
            get {
                return ResourceManager.GetString("DocumentRegistered", resourceCulture);
            }
        }
        
        internal static string DocumentRejected {
            get {
                return ResourceManager.GetString("DocumentRejected", resourceCulture);
            }
        }
        
        internal static string DontForgetToSendRegAck {
            get {
                return ResourceManager.GetString("DontForgetToSendRegAck", resourceCulture);
            }
        }
        
        internal static string DownloadAndUnpackCancelled {
            get {
                return ResourceManager.GetString("DownloadAndUnpackCancelled", resourceCulture);
            }
        }
        
        internal static string DownloadProgress {
            get {
                return ResourceManager.GetString("DownloadProgress", resourceCulture);
            }
        }
        
        internal static string ErrorOccured {
            get {
                return ResourceManager.GetString("ErrorOccured", resourceCulture);
            }
        }
        
        internal static string ErrorOccuredReloadFormAndTryAgain {
            get {
                return ResourceManager.GetString("ErrorOccuredReloadFormAndTryAgain", resourceCulture);
            }
        }
        
        internal static string FileNotSigned {
            get {
                return ResourceManager.GetString("FileNotSigned", resourceCulture);
            }
        }
        
        internal static string FilesNotSignedWithCount {
            get {
                return ResourceManager.GetString("FilesNotSignedWithCount", resourceCulture);
            }
        }
        
        internal static string FilesRequired {
            get {
                return ResourceManager.GetString("FilesRequired", resourceCulture);
            }
        }
        
        internal static string FromOrg {
            get {
                return ResourceManager.GetString("FromOrg", resourceCulture);
            }
        }
        
        internal static string FromOrgAdditionalInfo {
            get {
                return ResourceManager.GetString("FromOrgAdditionalInfo", resourceCulture);
            }
        }
        
        internal static string FromOrgAndDepartment {
            get {
                return ResourceManager.GetString("FromOrgAndDepartment", resourceCulture);
            }
        }
        
        internal static string FromOrgDepartment {
            get {
                return ResourceManager.GetString("FromOrgDepartment", resourceCulture);
            }
        }
        
        internal static string FromOrgInfo {
            get {
                return ResourceManager.GetString("FromOrgInfo", resourceCulture);
            }
        }
        
        internal static string GenericAckContent {
            get {
                return ResourceManager.GetString("GenericAckContent", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon icon_Document {
            get {
                object obj = ResourceManager.GetObject("icon_Document", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string KindLetter {
            get {
                return ResourceManager.GetString("KindLetter", resourceCulture);
            }
        }
        
        internal static string LicenseExpire {
            get {
                return ResourceManager.GetString("LicenseExpire", resourceCulture);
            }
        }
        
        internal static string MailWithDocumentWasSent {
            get {
                return ResourceManager.GetString("MailWithDocumentWasSent", resourceCulture);
            }
        }
        
        internal static string MustSelectCorrespondent {
            get {
                return ResourceManager.GetString("MustSelectCorrespondent", resourceCulture);
            }
        }
        
        internal static string MustSelectOnlyOneContact {
            get {
                return ResourceManager.GetString("MustSelectOnlyOneContact", resourceCulture);
            }
        }
        
        internal static string NoCreationTime {
            get {
                return ResourceManager.GetString("NoCreationTime", resourceCulture);
            }
        }
        
        internal static string NoSize {
            get {
                return ResourceManager.GetString("NoSize", resourceCulture);
            }
        }
        
        internal static string OperationCancelled {
            get {
                return ResourceManager.GetString("OperationCancelled", resourceCulture);
            }
        }
        
        internal static string RegAckSentDate {
            get {
                return ResourceManager.GetString("RegAckSentDate", resourceCulture);
            }
        }
        
        internal static string RegInfo {
            get {
                return ResourceManager.GetString("RegInfo", resourceCulture);
            }
        }
        
        internal static string RegNumberRequired {
            get {
                return ResourceManager.GetString("RegNumberRequired", resourceCulture);
            }
        }
        
        internal static string SubjectForDocumentMail {
            get {
                return ResourceManager.GetString("SubjectForDocumentMail", resourceCulture);
            }
        }
        
        internal static string ThisIsAckDescription {
            get {
                return ResourceManager.GetString("ThisIsAckDescription", resourceCulture);
            }
        }
        
        internal static string UnableToLocateMyDocumentsFolder {
            get {
                return ResourceManager.GetString("UnableToLocateMyDocumentsFolder", resourceCulture);
            }
        }
        
        internal static string UnpackingDocument {
            get {
                return ResourceManager.GetString("UnpackingDocument", resourceCulture);
            }
        }
        
        internal static string XMLDocumentFoundInMessage {
            get {
                return ResourceManager.GetString("XMLDocumentFoundInMessage", resourceCulture);
            }
        }
    }
}
