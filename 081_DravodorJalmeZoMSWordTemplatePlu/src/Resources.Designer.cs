#pragma warning disable 1591

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.MSWordTemplate.Plugin.Resources", typeof(Resources).Assembly);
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
        
        internal static string _Action_EditTemplate_Text {
            get {
                return ResourceManager.GetString("_Action_EditTemplate_Text", resourceCulture);
            }
        }
        
        internal static string _Action_ImportTemplate_Desc {
            get {
                return ResourceManager.GetString("_Action_ImportTemplate_Desc", resourceCulture);
            }
        }
        
        internal static string _Action_ImportTemplate_Text {
            get {
                return ResourceManager.GetString("_Action_ImportTemplate_Text", resourceCulture);
            }
        }
        
        internal static string _CannotSave_Msg {
            get {
                return ResourceManager.GetString("_CannotSave_Msg", resourceCulture);
            }
        }
        
        internal static string ActionInsertAttachmentFromTemplateText {
            get {
                return ResourceManager.GetString("ActionInsertAttachmentFromTemplateText", resourceCulture);
            }
        }
        
        internal static string AttachesInReadOnlyMode {
            get {
                return ResourceManager.GetString("AttachesInReadOnlyMode", resourceCulture);
            }
        }
        
        internal static string AttributeNotFound {
            get {
                return ResourceManager.GetString("AttributeNotFound", resourceCulture);
            }
        }
        
        internal static string BooleanTextFalse {
            get {
                return ResourceManager.GetString("BooleanTextFalse", resourceCulture);
            }
        }
        
        internal static string BooleanTextTrue {
            get {
                return ResourceManager.GetString("BooleanTextTrue", resourceCulture);
            }
        }
        
        internal static string CannotInsertFieldIntoFooterText {
            get {
                return ResourceManager.GetString("CannotInsertFieldIntoFooterText", resourceCulture);
            }
        }
        
        internal static string CannotInsertFieldIntoHeaderText {
            get {
                return ResourceManager.GetString("CannotInsertFieldIntoHeaderText", resourceCulture);
            }
        }
        
        internal static string CantSaveEmptyReport {
            get {
                return ResourceManager.GetString("CantSaveEmptyReport", resourceCulture);
            }
        }
        
        internal static string CantStartWord {
            get {
                return ResourceManager.GetString("CantStartWord", resourceCulture);
            }
        }
        
        internal static string COMExceptionMessage {
            get {
                return ResourceManager.GetString("COMExceptionMessage", resourceCulture);
            }
        }
        
        internal static string CompareText {
            get {
                return ResourceManager.GetString("CompareText", resourceCulture);
            }
        }
        
        internal static string ControlDisplayName_Text {
            get {
                return ResourceManager.GetString("ControlDisplayName_Text", resourceCulture);
            }
        }
        
        internal static string ConvertToPDFExtensionName {
            get {
                return ResourceManager.GetString("ConvertToPDFExtensionName", resourceCulture);
            }
        }
        
        internal static string DefaultDocumentName {
            get {
                return ResourceManager.GetString("DefaultDocumentName", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap document_Add_16x16 {
            get {
                object obj = ResourceManager.GetObject("document_Add_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap document_Add2_16x16 {
            get {
                object obj = ResourceManager.GetObject("document_Add2_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap EditTemplate_Image {
            get {
                object obj = ResourceManager.GetObject("EditTemplate_Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ErrorOccured {
            get {
                return ResourceManager.GetString("ErrorOccured", resourceCulture);
            }
        }
        
        internal static string ExtensionErrorText {
            get {
                return ResourceManager.GetString("ExtensionErrorText", resourceCulture);
            }
        }
        
        internal static string FileNameContainsInvalidCharacters_Msg {
            get {
                return ResourceManager.GetString("FileNameContainsInvalidCharacters_Msg", resourceCulture);
            }
        }
        
        internal static string FillTemplateExtensionName {
            get {
                return ResourceManager.GetString("FillTemplateExtensionName", resourceCulture);
            }
        }
        
        internal static string FormDisplayName_Text {
            get {
                return ResourceManager.GetString("FormDisplayName_Text", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Image_Compare_Word {
            get {
                object obj = ResourceManager.GetObject("Image_Compare_Word", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap image_Convert_to_pdf {
            get {
                object obj = ResourceManager.GetObject("image_Convert_to_pdf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Image_Document_Template_Attachment_16 {
            get {
                object obj = ResourceManager.GetObject("Image_Document_Template_Attachment_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap image_FillTemplate {
            get {
                object obj = ResourceManager.GetObject("image_FillTemplate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap image_Import {
            get {
                object obj = ResourceManager.GetObject("image_Import", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string InserParentField_Text {
            get {
                return ResourceManager.GetString("InserParentField_Text", resourceCulture);
            }
        }
        
        internal static string InsertField_Text {
            get {
                return ResourceManager.GetString("InsertField_Text", resourceCulture);
            }
        }
        
        internal static string MissingTemplateDocFile {
            get {
                return ResourceManager.GetString("MissingTemplateDocFile", resourceCulture);
            }
        }
        
        internal static string MissingTemplateXMLFile {
            get {
                return ResourceManager.GetString("MissingTemplateXMLFile", resourceCulture);
            }
        }
        
        internal static string MsOfficeErrorNotFound {
            get {
                return ResourceManager.GetString("MsOfficeErrorNotFound", resourceCulture);
            }
        }
        
        internal static string MsWordError {
            get {
                return ResourceManager.GetString("MsWordError", resourceCulture);
            }
        }
        
        internal static string OnlyThisFileTypesMayBeConvertedToPDF {
            get {
                return ResourceManager.GetString("OnlyThisFileTypesMayBeConvertedToPDF", resourceCulture);
            }
        }
        
        internal static string RunWithAdministratorPrivilegesText {
            get {
                return ResourceManager.GetString("RunWithAdministratorPrivilegesText", resourceCulture);
            }
        }
        
        internal static string SaveChanges_Question {
            get {
                return ResourceManager.GetString("SaveChanges_Question", resourceCulture);
            }
        }
        
        internal static string ShowFieldToolTipText {
            get {
                return ResourceManager.GetString("ShowFieldToolTipText", resourceCulture);
            }
        }
        
        internal static string TemplateFillDone {
            get {
                return ResourceManager.GetString("TemplateFillDone", resourceCulture);
            }
        }
        
        internal static string TheseAttachesNoTemplates {
            get {
                return ResourceManager.GetString("TheseAttachesNoTemplates", resourceCulture);
            }
        }
        
        internal static string ToolbarName {
            get {
                return ResourceManager.GetString("ToolbarName", resourceCulture);
            }
        }
        
        internal static string YouMustEnterTemplateName_Msg {
            get {
                return ResourceManager.GetString("YouMustEnterTemplateName_Msg", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
