namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан программой StronglyTypedResourceBuilder
    // класс с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   поисков ресурсов с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на Employees.
        /// </summary>
        internal static string EmployeesText {
            get {
                return ResourceManager.GetString("EmployeesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Business logic.
        /// </summary>
        internal static string ExternalModuleBusinessLogicNotStarted {
            get {
                return ResourceManager.GetString("ExternalModuleBusinessLogicNotStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The document with the name {0} already in the folder {1}.
        /// </summary>
        internal static string IdentificationCodeAlreadyUseText {
            get {
                return ResourceManager.GetString("IdentificationCodeAlreadyUseText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Reports.
        /// </summary>
        internal static string ReportsFodlerText {
            get {
                return ResourceManager.GetString("ReportsFodlerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Script.
        /// </summary>
        internal static string ScriptText {
            get {
                return ResourceManager.GetString("ScriptText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Triggers.
        /// </summary>
        internal static string TriggerText {
            get {
                return ResourceManager.GetString("TriggerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Access rights error: {0}.
        /// </summary>
        internal static string AccessRightsErrorText {
            get {
                return ResourceManager.GetString("AccessRightsErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Action add description.
        /// </summary>
        internal static string ActionAdd_Description {
            get {
                return ResourceManager.GetString("ActionAdd_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Action delete description.
        /// </summary>
        internal static string ActionDelete_Description {
            get {
                return ResourceManager.GetString("ActionDelete_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit employee.
        /// </summary>
        internal static string ActionEditUser {
            get {
                return ResourceManager.GetString("ActionEditUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Action edit description.
        /// </summary>
        internal static string ActionEdit_Description {
            get {
                return ResourceManager.GetString("ActionEdit_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move department.
        /// </summary>
        internal static string ActionMoveDepartmentInStructure {
            get {
                return ResourceManager.GetString("ActionMoveDepartmentInStructure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move employees here.
        /// </summary>
        internal static string ActionMoveUser {
            get {
                return ResourceManager.GetString("ActionMoveUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move the chosen employees to this department.
        /// </summary>
        internal static string ActionMoveUserDescription {
            get {
                return ResourceManager.GetString("ActionMoveUserDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move to another department.
        /// </summary>
        internal static string ActionMoveUserToAnotherDep {
            get {
                return ResourceManager.GetString("ActionMoveUserToAnotherDep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add file.
        /// </summary>
        internal static string AddFileText {
            get {
                return ResourceManager.GetString("AddFileText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add new object to group.
        /// </summary>
        internal static string AddNewObjectToGroupText {
            get {
                return ResourceManager.GetString("AddNewObjectToGroupText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arranger model panel.
        /// </summary>
        internal static string ArrangerModelPanelText {
            get {
                return ResourceManager.GetString("ArrangerModelPanelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Before delete message: {0}.
        /// </summary>
        internal static string BeforeDeleteMassage {
            get {
                return ResourceManager.GetString("BeforeDeleteMassage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Caption for messages.
        /// </summary>
        internal static string CAPTION_FOR_MESSAGES {
            get {
                return ResourceManager.GetString("CAPTION_FOR_MESSAGES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot move department already here.
        /// </summary>
        internal static string CannotMoveDepartmentAlreadyHere {
            get {
                return ResourceManager.GetString("CannotMoveDepartmentAlreadyHere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot move department to his child.
        /// </summary>
        internal static string CannotMoveDepartmentToHisChild {
            get {
                return ResourceManager.GetString("CannotMoveDepartmentToHisChild", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Check {
            get {
                object obj = ResourceManager.GetObject("Check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current document message.
        /// </summary>
        internal static string CurrentDocumentMessage {
            get {
                return ResourceManager.GetString("CurrentDocumentMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default link name.
        /// </summary>
        internal static string DefaultLinkName {
            get {
                return ResourceManager.GetString("DefaultLinkName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Department not licensed.
        /// </summary>
        internal static string DepartmentNotLicensed {
            get {
                return ResourceManager.GetString("DepartmentNotLicensed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dictionary name invalid.
        /// </summary>
        internal static string DictionaryNameInvalid {
            get {
                return ResourceManager.GetString("DictionaryNameInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to remove record.
        /// </summary>
        internal static string DoYouWantToRemoveRecord {
            get {
                return ResourceManager.GetString("DoYouWantToRemoveRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exceeds max size caption.
        /// </summary>
        internal static string ExceedsMaxSizeCaption {
            get {
                return ResourceManager.GetString("ExceedsMaxSizeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extensions: {0}.
        /// </summary>
        internal static string ExtensionsText {
            get {
                return ResourceManager.GetString("ExtensionsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Favorites: {0}.
        /// </summary>
        internal static string FavoritesText {
            get {
                return ResourceManager.GetString("FavoritesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group box.
        /// </summary>
        internal static string GroupBoxText {
            get {
                return ResourceManager.GetString("GroupBoxText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden registration edit form description.
        /// </summary>
        internal static string HiddenRegistrationEditFormDescription {
            get {
                return ResourceManager.GetString("HiddenRegistrationEditFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden registration edit form name.
        /// </summary>
        internal static string HiddenRegistrationEditFormName {
            get {
                return ResourceManager.GetString("HiddenRegistrationEditFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageAddToFavorite {
            get {
                object obj = ResourceManager.GetObject("ImageAddToFavorite", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageDeleteInFavorite {
            get {
                object obj = ResourceManager.GetObject("ImageDeleteInFavorite", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageFind {
            get {
                object obj = ResourceManager.GetObject("ImageFind", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageViewGroup {
            get {
                object obj = ResourceManager.GetObject("ImageViewGroup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Image_ClearSearch {
            get {
                object obj = ResourceManager.GetObject("Image_ClearSearch", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Info.
        /// </summary>
        internal static string InfoText {
            get {
                return ResourceManager.GetString("InfoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Label.
        /// </summary>
        internal static string LableText {
            get {
                return ResourceManager.GetString("LableText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link.
        /// </summary>
        internal static string LinkText {
            get {
                return ResourceManager.GetString("LinkText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to List of file types form.
        /// </summary>
        internal static string ListOfFileTypesFormText {
            get {
                return ResourceManager.GetString("ListOfFileTypesFormText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add user to favorites.
        /// </summary>
        internal static string MSG_ADD_USER_TO_FAVORITES {
            get {
                return ResourceManager.GetString("MSG_ADD_USER_TO_FAVORITES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Find results.
        /// </summary>
        internal static string MSG_FIND_RESULTS {
            get {
                return ResourceManager.GetString("MSG_FIND_RESULTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open group.
        /// </summary>
        internal static string MSG_OPEN_GROUP {
            get {
                return ResourceManager.GetString("MSG_OPEN_GROUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Question remove user from private list: {0}.
        /// </summary>
        internal static string MSG_QUESTION_REMOVE_USER_FROM_PRIVATE_LIST {
            get {
                return ResourceManager.GetString("MSG_QUESTION_REMOVE_USER_FROM_PRIVATE_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove from favorites.
        /// </summary>
        internal static string MSG_REMOVE_FROM_FAVORITES {
            get {
                return ResourceManager.GetString("MSG_REMOVE_FROM_FAVORITES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Msg box caption save confirmation.
        /// </summary>
        internal static string MsgBoxCaption_SaveConfirmation {
            get {
                return ResourceManager.GetString("MsgBoxCaption_SaveConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name error.
        /// </summary>
        internal static string NameError {
            get {
                return ResourceManager.GetString("NameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name is empty.
        /// </summary>
        internal static string NameIsEmptyText {
            get {
                return ResourceManager.GetString("NameIsEmptyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name is required.
        /// </summary>
        internal static string NameIsRequired {
            get {
                return ResourceManager.GetString("NameIsRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New dictionary created automatically.
        /// </summary>
        internal static string NewDictionaryCreatedAutomatically {
            get {
                return ResourceManager.GetString("NewDictionaryCreatedAutomatically", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open user menu item.
        /// </summary>
        internal static string OpenUserMenuItem {
            get {
                return ResourceManager.GetString("OpenUserMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record container inplace form.
        /// </summary>
        internal static string RecordContainerInplaceFormText {
            get {
                return ResourceManager.GetString("RecordContainerInplaceFormText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record text cannot be empty.
        /// </summary>
        internal static string RecordTextCannotBeEmpty {
            get {
                return ResourceManager.GetString("RecordTextCannotBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove distribution group.
        /// </summary>
        internal static string RemoveDistributionGroupText {
            get {
                return ResourceManager.GetString("RemoveDistributionGroupText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repetitive names.
        /// </summary>
        internal static string RepetitiveNemes {
            get {
                return ResourceManager.GetString("RepetitiveNemes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Required field.
        /// </summary>
        internal static string RequiredField {
            get {
                return ResourceManager.GetString("RequiredField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run route.
        /// </summary>
        internal static string RunRouteText {
            get {
                return ResourceManager.GetString("RunRouteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tag change question.
        /// </summary>
        internal static string TagChangeQuestion {
            get {
                return ResourceManager.GetString("TagChangeQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tag change question caption.
        /// </summary>
        internal static string TagChangeQuestionCaption {
            get {
                return ResourceManager.GetString("TagChangeQuestionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text record with same code exists.
        /// </summary>
        internal static string TextRecordWithSameCodeExists {
            get {
                return ResourceManager.GetString("TextRecordWithSameCodeExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Typical text record inplace default form name.
        /// </summary>
        internal static string TypicalTextRecordInplaceDefaultFormName {
            get {
                return ResourceManager.GetString("TypicalTextRecordInplaceDefaultFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Typical text record inplace form name.
        /// </summary>
        internal static string TypicalTextRecordInplaceFormName {
            get {
                return ResourceManager.GetString("TypicalTextRecordInplaceFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to find attribute for route point creation.
        /// </summary>
        internal static string UnableToFindAttributeForRoutePointCreation {
            get {
                return ResourceManager.GetString("UnableToFindAttributeForRoutePointCreation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Uncheck {
            get {
                object obj = ResourceManager.GetObject("Uncheck", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View already exist: {0}.
        /// </summary>
        internal static string ViewAlreadyExist {
            get {
                return ResourceManager.GetString("ViewAlreadyExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_Edit_user {
            get {
                object obj = ResourceManager.GetObject("image_Edit_user", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_Move_department {
            get {
                object obj = ResourceManager.GetObject("image_Move_department", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_Move_user {
            get {
                object obj = ResourceManager.GetObject("image_Move_user", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_Move_user_to_another {
            get {
                object obj = ResourceManager.GetObject("image_Move_user_to_another", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap information {
            get {
                object obj = ResourceManager.GetObject("information", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap openfolderHS1 {
            get {
                object obj = ResourceManager.GetObject("openfolderHS1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap users3_craete {
            get {
                object obj = ResourceManager.GetObject("users3_craete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap users3_remove {
            get {
                object obj = ResourceManager.GetObject("users3_remove", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        
        /// <summary>
        ///   Looks up a localized string similar to Department....
        /// </summary>
        internal static string MoveActorChooseDepartmentText {
            get {
                return ResourceManager.GetString("MoveActorChooseDepartmentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose the department to move the selected employees to.
        /// </summary>
        internal static string MoveActorNoDepartmentText {
            get {
                return ResourceManager.GetString("MoveActorNoDepartmentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move to: {0}.
        /// </summary>
        internal static string MoveActorTargetDepartmentText {
            get {
                return ResourceManager.GetString("MoveActorTargetDepartmentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The employees already belong to this department.
        /// </summary>
        internal static string MoveActorSameDepartmentText {
            get {
                return ResourceManager.GetString("MoveActorSameDepartmentText", resourceCulture);
            }
        }
    }
}
