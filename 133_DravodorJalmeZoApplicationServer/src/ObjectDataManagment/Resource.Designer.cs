namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        
        internal static string AccessDenied {
            get {
                return ResourceManager.GetString("AccessDenied", resourceCulture);
            }
        }
        
        internal static string AccessDeniedObjectReadMessage {
            get {
                return ResourceManager.GetString("AccessDeniedObjectReadMessage", resourceCulture);
            }
        }
        
        internal static string ACLInterdiction {
            get {
                return ResourceManager.GetString("ACLInterdiction", resourceCulture);
            }
        }
        
        internal static string AddingGroupItself {
            get {
                return ResourceManager.GetString("AddingGroupItself", resourceCulture);
            }
        }
        
        internal static string Administrator {
            get {
                return ResourceManager.GetString("Administrator", resourceCulture);
            }
        }
        
        internal static string AdministratorPermissionNeedForChangeStaffGroup {
            get {
                return ResourceManager.GetString("AdministratorPermissionNeedForChangeStaffGroup", resourceCulture);
            }
        }
        
        internal static string AdministratorPermissionNeedForChangingGroup {
            get {
                return ResourceManager.GetString("AdministratorPermissionNeedForChangingGroup", resourceCulture);
            }
        }
        
        internal static string AdministratorPermissionNeedForChangingObjectOwner {
            get {
                return ResourceManager.GetString("AdministratorPermissionNeedForChangingObjectOwner", resourceCulture);
            }
        }
        
        internal static string AdministratorPermissionNeedForGroupCreation {
            get {
                return ResourceManager.GetString("AdministratorPermissionNeedForGroupCreation", resourceCulture);
            }
        }
        
        internal static string AdministratorPermissionNeedForGroupDeleting {
            get {
                return ResourceManager.GetString("AdministratorPermissionNeedForGroupDeleting", resourceCulture);
            }
        }
        
        internal static string AdministratorPermissionNeedForUnlockObjectsByTimeout {
            get {
                return ResourceManager.GetString("AdministratorPermissionNeedForUnlockObjectsByTimeout", resourceCulture);
            }
        }
        
        internal static string Administrators {
            get {
                return ResourceManager.GetString("Administrators", resourceCulture);
            }
        }
        
        internal static string AdministratorsDecription {
            get {
                return ResourceManager.GetString("AdministratorsDecription", resourceCulture);
            }
        }
        
        internal static string AnErrorOccupiedWhileAnalisysObject {
            get {
                return ResourceManager.GetString("AnErrorOccupiedWhileAnalisysObject", resourceCulture);
            }
        }
        
        internal static string AnErrorWhileWritingEntryLog {
            get {
                return ResourceManager.GetString("AnErrorWhileWritingEntryLog", resourceCulture);
            }
        }
        
        internal static string AppSettingsSectionIsAbsent {
            get {
                return ResourceManager.GetString("AppSettingsSectionIsAbsent", resourceCulture);
            }
        }
        
        internal static string AssignmentRightsForDirectorySchemesFinishedText {
            get {
                return ResourceManager.GetString("AssignmentRightsForDirectorySchemesFinishedText", resourceCulture);
            }
        }
        
        internal static string AssignmentRightsForDirectorySchemesStartedText {
            get {
                return ResourceManager.GetString("AssignmentRightsForDirectorySchemesStartedText", resourceCulture);
            }
        }
        
        internal static string AttemptingHugeBinaryPropertySaving {
            get {
                return ResourceManager.GetString("AttemptingHugeBinaryPropertySaving", resourceCulture);
            }
        }
        
        internal static string AttrbuteNameNotPresented {
            get {
                return ResourceManager.GetString("AttrbuteNameNotPresented", resourceCulture);
            }
        }
        
        internal static string AttributeCategoryOIDHasBadBase {
            get {
                return ResourceManager.GetString("AttributeCategoryOIDHasBadBase", resourceCulture);
            }
        }
        
        internal static string AttributeCreationError {
            get {
                return ResourceManager.GetString("AttributeCreationError", resourceCulture);
            }
        }
        
        internal static string AttributeDuplicateOID {
            get {
                return ResourceManager.GetString("AttributeDuplicateOID", resourceCulture);
            }
        }
        
        internal static string AttributeIDNotBelongToAttributes {
            get {
                return ResourceManager.GetString("AttributeIDNotBelongToAttributes", resourceCulture);
            }
        }
        
        internal static string AttributeNameNotUniq {
            get {
                return ResourceManager.GetString("AttributeNameNotUniq", resourceCulture);
            }
        }
        
        internal static string AttributeNotExists {
            get {
                return ResourceManager.GetString("AttributeNotExists", resourceCulture);
            }
        }
        
        internal static string AttributeNotFoundSaveDocumentTypeErrorText {
            get {
                return ResourceManager.GetString("AttributeNotFoundSaveDocumentTypeErrorText", resourceCulture);
            }
        }
        
        internal static string AttributeOIDHasBadBase {
            get {
                return ResourceManager.GetString("AttributeOIDHasBadBase", resourceCulture);
            }
        }
        
        internal static string AttributeReferenceWillBeDeleted {
            get {
                return ResourceManager.GetString("AttributeReferenceWillBeDeleted", resourceCulture);
            }
        }
        
        internal static string AttributeTagInvalid {
            get {
                return ResourceManager.GetString("AttributeTagInvalid", resourceCulture);
            }
        }
        
        internal static string AttributeUsedForDisplaying {
            get {
                return ResourceManager.GetString("AttributeUsedForDisplaying", resourceCulture);
            }
        }
        
        internal static string AttributeWillChangeOID {
            get {
                return ResourceManager.GetString("AttributeWillChangeOID", resourceCulture);
            }
        }
        
        internal static string AttributeWithNameExists {
            get {
                return ResourceManager.GetString("AttributeWithNameExists", resourceCulture);
            }
        }
        
        internal static string BinaryPropertiesExport {
            get {
                return ResourceManager.GetString("BinaryPropertiesExport", resourceCulture);
            }
        }
        
        internal static string BinaryPropertiesWriting {
            get {
                return ResourceManager.GetString("BinaryPropertiesWriting", resourceCulture);
            }
        }
        
        internal static string BinaryProperty {
            get {
                return ResourceManager.GetString("BinaryProperty", resourceCulture);
            }
        }
        
        internal static string BinaryPropertyNotFoundInResourceManager {
            get {
                return ResourceManager.GetString("BinaryPropertyNotFoundInResourceManager", resourceCulture);
            }
        }
        
        internal static string BinaryPropertyReadingError {
            get {
                return ResourceManager.GetString("BinaryPropertyReadingError", resourceCulture);
            }
        }
        
        internal static string BinaryPropertySetRejected {
            get {
                return ResourceManager.GetString("BinaryPropertySetRejected", resourceCulture);
            }
        }
        
        internal static string CategoriesDataStorage {
            get {
                return ResourceManager.GetString("CategoriesDataStorage", resourceCulture);
            }
        }
        
        internal static string CategoryCannotBeAbstract {
            get {
                return ResourceManager.GetString("CategoryCannotBeAbstract", resourceCulture);
            }
        }
        
        internal static string CategoryCategoryOIDHasBadBase {
            get {
                return ResourceManager.GetString("CategoryCategoryOIDHasBadBase", resourceCulture);
            }
        }
        
        internal static string CategoryIDNotBelongToCategories {
            get {
                return ResourceManager.GetString("CategoryIDNotBelongToCategories", resourceCulture);
            }
        }
        
        internal static string CategoryInformationForObjectIsAbsent {
            get {
                return ResourceManager.GetString("CategoryInformationForObjectIsAbsent", resourceCulture);
            }
        }
        
        internal static string CategoryNameNotPresented {
            get {
                return ResourceManager.GetString("CategoryNameNotPresented", resourceCulture);
            }
        }
        
        internal static string CategoryNotBelongToCategories {
            get {
                return ResourceManager.GetString("CategoryNotBelongToCategories", resourceCulture);
            }
        }
        
        internal static string CategoryOIDHasBadBase {
            get {
                return ResourceManager.GetString("CategoryOIDHasBadBase", resourceCulture);
            }
        }
        
        internal static string CategorySchemaExport {
            get {
                return ResourceManager.GetString("CategorySchemaExport", resourceCulture);
            }
        }
        
        internal static string CategorySchemaValidatingFinished {
            get {
                return ResourceManager.GetString("CategorySchemaValidatingFinished", resourceCulture);
            }
        }
        
        internal static string CategorySchemaValidatingStarted {
            get {
                return ResourceManager.GetString("CategorySchemaValidatingStarted", resourceCulture);
            }
        }
        
        internal static string CategoryWillChangeOID {
            get {
                return ResourceManager.GetString("CategoryWillChangeOID", resourceCulture);
            }
        }
        
        internal static string CategoryWithNameExists {
            get {
                return ResourceManager.GetString("CategoryWithNameExists", resourceCulture);
            }
        }
        
        internal static string CollumnsWereNotSet {
            get {
                return ResourceManager.GetString("CollumnsWereNotSet", resourceCulture);
            }
        }
        
        internal static string ConnectionStringParemeterMissed {
            get {
                return ResourceManager.GetString("ConnectionStringParemeterMissed", resourceCulture);
            }
        }
        
        internal static string ContainedCategoryOIDHasBadBase {
            get {
                return ResourceManager.GetString("ContainedCategoryOIDHasBadBase", resourceCulture);
            }
        }
        
        internal static string DataAccessInformationReading {
            get {
                return ResourceManager.GetString("DataAccessInformationReading", resourceCulture);
            }
        }
        
        internal static string DataAccessInformationReceiving {
            get {
                return ResourceManager.GetString("DataAccessInformationReceiving", resourceCulture);
            }
        }
        
        internal static string DataAccessInformationToDump {
            get {
                return ResourceManager.GetString("DataAccessInformationToDump", resourceCulture);
            }
        }
        
        internal static string DataAccessInformationWriting {
            get {
                return ResourceManager.GetString("DataAccessInformationWriting", resourceCulture);
            }
        }
        
        internal static string DataBaseParameterMissed {
            get {
                return ResourceManager.GetString("DataBaseParameterMissed", resourceCulture);
            }
        }
        
        internal static string DataBaseProviderLoadingError {
            get {
                return ResourceManager.GetString("DataBaseProviderLoadingError", resourceCulture);
            }
        }
        
        internal static string DataBaseProviderNotPermitAllAbility {
            get {
                return ResourceManager.GetString("DataBaseProviderNotPermitAllAbility", resourceCulture);
            }
        }
        
        internal static string DataStorageCleaning {
            get {
                return ResourceManager.GetString("DataStorageCleaning", resourceCulture);
            }
        }
        
        internal static string DataStorageContainUpgrading {
            get {
                return ResourceManager.GetString("DataStorageContainUpgrading", resourceCulture);
            }
        }
        
        internal static string DataStorageSource {
            get {
                return ResourceManager.GetString("DataStorageSource", resourceCulture);
            }
        }
        
        internal static string DeniedAttributeIDGeneration {
            get {
                return ResourceManager.GetString("DeniedAttributeIDGeneration", resourceCulture);
            }
        }
        
        internal static string DeniedObjectReadonlyWriteMessage {
            get {
                return ResourceManager.GetString("DeniedObjectReadonlyWriteMessage", resourceCulture);
            }
        }
        
        internal static string DenyRemove {
            get {
                return ResourceManager.GetString("DenyRemove", resourceCulture);
            }
        }
        
        internal static string DeserialisationError {
            get {
                return ResourceManager.GetString("DeserialisationError", resourceCulture);
            }
        }
        
        internal static string DisplayAttributeIsNotBinaryProperty {
            get {
                return ResourceManager.GetString("DisplayAttributeIsNotBinaryProperty", resourceCulture);
            }
        }
        
        internal static string DisplayAttributeIsNotMultiProperty {
            get {
                return ResourceManager.GetString("DisplayAttributeIsNotMultiProperty", resourceCulture);
            }
        }
        
        internal static string DisplayAttributeIsNotMultiUserProperty {
            get {
                return ResourceManager.GetString("DisplayAttributeIsNotMultiUserProperty", resourceCulture);
            }
        }
        
        internal static string DisplayAttributeIsNotReferenceProperty {
            get {
                return ResourceManager.GetString("DisplayAttributeIsNotReferenceProperty", resourceCulture);
            }
        }
        
        internal static string DumpChecking {
            get {
                return ResourceManager.GetString("DumpChecking", resourceCulture);
            }
        }
        
        internal static string DumpDamaged {
            get {
                return ResourceManager.GetString("DumpDamaged", resourceCulture);
            }
        }
        
        internal static string DumpTitlePreparing {
            get {
                return ResourceManager.GetString("DumpTitlePreparing", resourceCulture);
            }
        }
        
        internal static string ErrorDeployingAttribute {
            get {
                return ResourceManager.GetString("ErrorDeployingAttribute", resourceCulture);
            }
        }
        
        internal static string ErrorObjectSaving {
            get {
                return ResourceManager.GetString("ErrorObjectSaving", resourceCulture);
            }
        }
        
        internal static string ErrorPropertySaving {
            get {
                return ResourceManager.GetString("ErrorPropertySaving", resourceCulture);
            }
        }
        
        internal static string ExceptionAttributeCreation {
            get {
                return ResourceManager.GetString("ExceptionAttributeCreation", resourceCulture);
            }
        }
        
        internal static string ExceptionCategoryCreation {
            get {
                return ResourceManager.GetString("ExceptionCategoryCreation", resourceCulture);
            }
        }
        
        internal static string ExternalModules {
            get {
                return ResourceManager.GetString("ExternalModules", resourceCulture);
            }
        }
        
        internal static string FileLoadError {
            get {
                return ResourceManager.GetString("FileLoadError", resourceCulture);
            }
        }
        
        internal static string FilterAddingError {
            get {
                return ResourceManager.GetString("FilterAddingError", resourceCulture);
            }
        }
        
        internal static string FilterCreationError {
            get {
                return ResourceManager.GetString("FilterCreationError", resourceCulture);
            }
        }
        
        internal static string FilterNameNotDefine {
            get {
                return ResourceManager.GetString("FilterNameNotDefine", resourceCulture);
            }
        }
        
        internal static string FilterPropertiGettingError {
            get {
                return ResourceManager.GetString("FilterPropertiGettingError", resourceCulture);
            }
        }
        
        internal static string FilterRemovingError {
            get {
                return ResourceManager.GetString("FilterRemovingError", resourceCulture);
            }
        }
        
        internal static string FilterRestrictionIsNotDefine {
            get {
                return ResourceManager.GetString("FilterRestrictionIsNotDefine", resourceCulture);
            }
        }
        
        internal static string FilterSourceGettingError {
            get {
                return ResourceManager.GetString("FilterSourceGettingError", resourceCulture);
            }
        }
        
        internal static string FilterSourceIsNotDefine {
            get {
                return ResourceManager.GetString("FilterSourceIsNotDefine", resourceCulture);
            }
        }
        
        internal static string FilterSourceWithRepeatedID {
            get {
                return ResourceManager.GetString("FilterSourceWithRepeatedID", resourceCulture);
            }
        }
        
        internal static string FilterTagIsNotDefine {
            get {
                return ResourceManager.GetString("FilterTagIsNotDefine", resourceCulture);
            }
        }
        
        internal static string FilterWithInvalidData {
            get {
                return ResourceManager.GetString("FilterWithInvalidData", resourceCulture);
            }
        }
        
        internal static string FoundMoreThanOneUserWithSameLogin {
            get {
                return ResourceManager.GetString("FoundMoreThanOneUserWithSameLogin", resourceCulture);
            }
        }
        
        internal static string GenerationNewGUID {
            get {
                return ResourceManager.GetString("GenerationNewGUID", resourceCulture);
            }
        }
        
        internal static string GrafObjectLoading {
            get {
                return ResourceManager.GetString("GrafObjectLoading", resourceCulture);
            }
        }
        
        internal static string GrafObjectToDataStorage {
            get {
                return ResourceManager.GetString("GrafObjectToDataStorage", resourceCulture);
            }
        }
        
        internal static string GroupAlreadyExists {
            get {
                return ResourceManager.GetString("GroupAlreadyExists", resourceCulture);
            }
        }
        
        internal static string GroupWithIDNotExists {
            get {
                return ResourceManager.GetString("GroupWithIDNotExists", resourceCulture);
            }
        }
        
        internal static string GuestsGroupName {
            get {
                return ResourceManager.GetString("GuestsGroupName", resourceCulture);
            }
        }
        
        internal static string GuestsGroupNameDescription {
            get {
                return ResourceManager.GetString("GuestsGroupNameDescription", resourceCulture);
            }
        }
        
        internal static string HugeBinaryPropertiesSaving {
            get {
                return ResourceManager.GetString("HugeBinaryPropertiesSaving", resourceCulture);
            }
        }
        
        internal static string IndexInArray {
            get {
                return ResourceManager.GetString("IndexInArray", resourceCulture);
            }
        }
        
        internal static string InheritedPermissionsDefinition {
            get {
                return ResourceManager.GetString("InheritedPermissionsDefinition", resourceCulture);
            }
        }
        
        internal static string InServerScriptFilesAreMissingText {
            get {
                return ResourceManager.GetString("InServerScriptFilesAreMissingText", resourceCulture);
            }
        }
        
        internal static string InterfaceClassMissed {
            get {
                return ResourceManager.GetString("InterfaceClassMissed", resourceCulture);
            }
        }
        
        internal static string InvalidCategoryState {
            get {
                return ResourceManager.GetString("InvalidCategoryState", resourceCulture);
            }
        }
        
        internal static string KernelServerStarted {
            get {
                return ResourceManager.GetString("KernelServerStarted", resourceCulture);
            }
        }
        
        internal static string KernelServerStarting {
            get {
                return ResourceManager.GetString("KernelServerStarting", resourceCulture);
            }
        }
        
        internal static string KernelServerStopping {
            get {
                return ResourceManager.GetString("KernelServerStopping", resourceCulture);
            }
        }
        
        internal static string LicencesuserNumberOverflow {
            get {
                return ResourceManager.GetString("LicencesuserNumberOverflow", resourceCulture);
            }
        }
        
        internal static string LockedObjects {
            get {
                return ResourceManager.GetString("LockedObjects", resourceCulture);
            }
        }
        
        internal static string MessageHierachyIsNotSet {
            get {
                return ResourceManager.GetString("MessageHierachyIsNotSet", resourceCulture);
            }
        }
        
        internal static string MoreThanOnServerScriptText {
            get {
                return ResourceManager.GetString("MoreThanOnServerScriptText", resourceCulture);
            }
        }
        
        internal static string MoveAttribute {
            get {
                return ResourceManager.GetString("MoveAttribute", resourceCulture);
            }
        }
        
        internal static string NameDescriptionAtOnceNull {
            get {
                return ResourceManager.GetString("NameDescriptionAtOnceNull", resourceCulture);
            }
        }
        
        internal static string NotAllObjectsCreated {
            get {
                return ResourceManager.GetString("NotAllObjectsCreated", resourceCulture);
            }
        }
        
        internal static string NoticeAboutPropertyID {
            get {
                return ResourceManager.GetString("NoticeAboutPropertyID", resourceCulture);
            }
        }
        
        internal static string NoticeAboutWritingProperty {
            get {
                return ResourceManager.GetString("NoticeAboutWritingProperty", resourceCulture);
            }
        }
        
        internal static string NoticeAboutWritingProperty1 {
            get {
                return ResourceManager.GetString("NoticeAboutWritingProperty1", resourceCulture);
            }
        }
        
        internal static string NoticeDuplicateOneValuedReference {
            get {
                return ResourceManager.GetString("NoticeDuplicateOneValuedReference", resourceCulture);
            }
        }
        
        internal static string NoticeFromConnection {
            get {
                return ResourceManager.GetString("NoticeFromConnection", resourceCulture);
            }
        }
        
        internal static string NotObjectPropertyAttributeDefined {
            get {
                return ResourceManager.GetString("NotObjectPropertyAttributeDefined", resourceCulture);
            }
        }
        
        internal static string NotObjectTypeAttributeDefined {
            get {
                return ResourceManager.GetString("NotObjectTypeAttributeDefined", resourceCulture);
            }
        }
        
        internal static string NotObjectTypeAttributeDefinedForDictionaryOID {
            get {
                return ResourceManager.GetString("NotObjectTypeAttributeDefinedForDictionaryOID", resourceCulture);
            }
        }
        
        internal static string NotReferenceTagType {
            get {
                return ResourceManager.GetString("NotReferenceTagType", resourceCulture);
            }
        }
        
        internal static string ObjectAlreadyExistsAndWillChangeOID {
            get {
                return ResourceManager.GetString("ObjectAlreadyExistsAndWillChangeOID", resourceCulture);
            }
        }
        
        internal static string ObjectAndUserWithDeniedReadPermissionsIsNotWaitingInDump {
            get {
                return ResourceManager.GetString("ObjectAndUserWithDeniedReadPermissionsIsNotWaitingInDump", resourceCulture);
            }
        }
        
        internal static string ObjectArgumentContainerTagIsInvalid {
            get {
                return ResourceManager.GetString("ObjectArgumentContainerTagIsInvalid", resourceCulture);
            }
        }
        
        internal static string ObjectArgumentIDIsInvalid {
            get {
                return ResourceManager.GetString("ObjectArgumentIDIsInvalid", resourceCulture);
            }
        }
        
        internal static string ObjectCategoryCacheCleanUp {
            get {
                return ResourceManager.GetString("ObjectCategoryCacheCleanUp", resourceCulture);
            }
        }
        
        internal static string ObjectCategoryCacheInitialized {
            get {
                return ResourceManager.GetString("ObjectCategoryCacheInitialized", resourceCulture);
            }
        }
        
        internal static string ObjectCategoryNotDefined {
            get {
                return ResourceManager.GetString("ObjectCategoryNotDefined", resourceCulture);
            }
        }
        
        internal static string ObjectCategorySubscribedInvalid {
            get {
                return ResourceManager.GetString("ObjectCategorySubscribedInvalid", resourceCulture);
            }
        }
        
        internal static string ObjectCategoryUsingNotFound {
            get {
                return ResourceManager.GetString("ObjectCategoryUsingNotFound", resourceCulture);
            }
        }
        
        internal static string ObjectCreationError {
            get {
                return ResourceManager.GetString("ObjectCreationError", resourceCulture);
            }
        }
        
        internal static string ObjectDataToDataStorage {
            get {
                return ResourceManager.GetString("ObjectDataToDataStorage", resourceCulture);
            }
        }
        
        internal static string ObjectDataToDump {
            get {
                return ResourceManager.GetString("ObjectDataToDump", resourceCulture);
            }
        }
        
        internal static string ObjectDubleInObjectsToMoveArray {
            get {
                return ResourceManager.GetString("ObjectDubleInObjectsToMoveArray", resourceCulture);
            }
        }
        
        internal static string ObjectIsNotBelongToAttributes {
            get {
                return ResourceManager.GetString("ObjectIsNotBelongToAttributes", resourceCulture);
            }
        }
        
        internal static string ObjectIsNotBelongToCategories {
            get {
                return ResourceManager.GetString("ObjectIsNotBelongToCategories", resourceCulture);
            }
        }
        
        internal static string ObjectIsNotBelongToFilters {
            get {
                return ResourceManager.GetString("ObjectIsNotBelongToFilters", resourceCulture);
            }
        }
        
        internal static string ObjectIsVirtualContainer {
            get {
                return ResourceManager.GetString("ObjectIsVirtualContainer", resourceCulture);
            }
        }
        
        internal static string ObjectLockedByUser {
            get {
                return ResourceManager.GetString("ObjectLockedByUser", resourceCulture);
            }
        }
        
        internal static string ObjectLockedByUserEx {
            get {
                return ResourceManager.GetString("ObjectLockedByUserEx", resourceCulture);
            }
        }
        
        internal static string ObjectModificationError {
            get {
                return ResourceManager.GetString("ObjectModificationError", resourceCulture);
            }
        }
        
        internal static string ObjectNotCategorySubscribed {
            get {
                return ResourceManager.GetString("ObjectNotCategorySubscribed", resourceCulture);
            }
        }
        
        internal static string ObjectNotExists {
            get {
                return ResourceManager.GetString("ObjectNotExists", resourceCulture);
            }
        }
        
        internal static string ObjectNotExistsWithMessage {
            get {
                return ResourceManager.GetString("ObjectNotExistsWithMessage", resourceCulture);
            }
        }
        
        internal static string ObjectParentCannotBeItself {
            get {
                return ResourceManager.GetString("ObjectParentCannotBeItself", resourceCulture);
            }
        }
        
        internal static string ObjectPropertiesSetRejected {
            get {
                return ResourceManager.GetString("ObjectPropertiesSetRejected", resourceCulture);
            }
        }
        
        internal static string ObjectPropertyFoundError {
            get {
                return ResourceManager.GetString("ObjectPropertyFoundError", resourceCulture);
            }
        }
        
        internal static string ObjectsSchemaCreating {
            get {
                return ResourceManager.GetString("ObjectsSchemaCreating", resourceCulture);
            }
        }
        
        internal static string ObjectSubscribedByInvalidCategory {
            get {
                return ResourceManager.GetString("ObjectSubscribedByInvalidCategory", resourceCulture);
            }
        }
        
        internal static string ObjectSubscribingInvalid {
            get {
                return ResourceManager.GetString("ObjectSubscribingInvalid", resourceCulture);
            }
        }
        
        internal static string ObjectWasNotInitialised {
            get {
                return ResourceManager.GetString("ObjectWasNotInitialised", resourceCulture);
            }
        }
        
        internal static string ObjectWasNotLocked {
            get {
                return ResourceManager.GetString("ObjectWasNotLocked", resourceCulture);
            }
        }
        
        internal static string ObjectWillBecomeAttribute {
            get {
                return ResourceManager.GetString("ObjectWillBecomeAttribute", resourceCulture);
            }
        }
        
        internal static string ObjectWillBecomeCategory {
            get {
                return ResourceManager.GetString("ObjectWillBecomeCategory", resourceCulture);
            }
        }
        
        internal static string ObjectWithAttributeOIDAlreadyExists {
            get {
                return ResourceManager.GetString("ObjectWithAttributeOIDAlreadyExists", resourceCulture);
            }
        }
        
        internal static string ObjectWithIDIsNotBelongToFilters {
            get {
                return ResourceManager.GetString("ObjectWithIDIsNotBelongToFilters", resourceCulture);
            }
        }
        
        internal static string ObjectWithIDLocked {
            get {
                return ResourceManager.GetString("ObjectWithIDLocked", resourceCulture);
            }
        }
        
        internal static string OnlyAdministratorsCanChangeGroupContent {
            get {
                return ResourceManager.GetString("OnlyAdministratorsCanChangeGroupContent", resourceCulture);
            }
        }
        
        internal static string OnlyAdministratorsCanChangeUserInfo {
            get {
                return ResourceManager.GetString("OnlyAdministratorsCanChangeUserInfo", resourceCulture);
            }
        }
        
        internal static string OnlyAdministratorsCanChangeUserPassword {
            get {
                return ResourceManager.GetString("OnlyAdministratorsCanChangeUserPassword", resourceCulture);
            }
        }
        
        internal static string OnlyAdministratorsCanUseDeployer {
            get {
                return ResourceManager.GetString("OnlyAdministratorsCanUseDeployer", resourceCulture);
            }
        }
        
        internal static string OnlyAdministratorsHavePermissionsToRemoveUsers {
            get {
                return ResourceManager.GetString("OnlyAdministratorsHavePermissionsToRemoveUsers", resourceCulture);
            }
        }
        
        internal static string OwnerNeedToBePointed {
            get {
                return ResourceManager.GetString("OwnerNeedToBePointed", resourceCulture);
            }
        }
        
        internal static string ParameterParentCategoryOIDNeeds {
            get {
                return ResourceManager.GetString("ParameterParentCategoryOIDNeeds", resourceCulture);
            }
        }
        
        internal static string ParentCategoryNotRemoved {
            get {
                return ResourceManager.GetString("ParentCategoryNotRemoved", resourceCulture);
            }
        }
        
        internal static string ParentNeedToBePointed {
            get {
                return ResourceManager.GetString("ParentNeedToBePointed", resourceCulture);
            }
        }
        
        internal static string ParentObjectAlreadyExists {
            get {
                return ResourceManager.GetString("ParentObjectAlreadyExists", resourceCulture);
            }
        }
        
        internal static string ParentObjectAlreadyExists1 {
            get {
                return ResourceManager.GetString("ParentObjectAlreadyExists1", resourceCulture);
            }
        }
        
        internal static string ParentObjectCategorySubscribedInvalid {
            get {
                return ResourceManager.GetString("ParentObjectCategorySubscribedInvalid", resourceCulture);
            }
        }
        
        internal static string ParentObjectNotCategorySubscribed {
            get {
                return ResourceManager.GetString("ParentObjectNotCategorySubscribed", resourceCulture);
            }
        }
        
        internal static string ParentObjectNotExists {
            get {
                return ResourceManager.GetString("ParentObjectNotExists", resourceCulture);
            }
        }
        
        internal static string ParentObjectNotExists1 {
            get {
                return ResourceManager.GetString("ParentObjectNotExists1", resourceCulture);
            }
        }
        
        internal static string ParentObjectsExport {
            get {
                return ResourceManager.GetString("ParentObjectsExport", resourceCulture);
            }
        }
        
        internal static string PermissionDeniedOwnerDefine {
            get {
                return ResourceManager.GetString("PermissionDeniedOwnerDefine", resourceCulture);
            }
        }
        
        internal static string PermissionDeniedParentDefine {
            get {
                return ResourceManager.GetString("PermissionDeniedParentDefine", resourceCulture);
            }
        }
        
        internal static string PermissionsAbsenceForChangingOwner {
            get {
                return ResourceManager.GetString("PermissionsAbsenceForChangingOwner", resourceCulture);
            }
        }
        
        internal static string PermissionsAbsenceForChangingPermissions {
            get {
                return ResourceManager.GetString("PermissionsAbsenceForChangingPermissions", resourceCulture);
            }
        }
        
        internal static string PermissionsDeniedObjectAdding {
            get {
                return ResourceManager.GetString("PermissionsDeniedObjectAdding", resourceCulture);
            }
        }
        
        internal static string PermissionsDeniedObjectCreation {
            get {
                return ResourceManager.GetString("PermissionsDeniedObjectCreation", resourceCulture);
            }
        }
        
        internal static string PermissionsDeniedObjectDeleting {
            get {
                return ResourceManager.GetString("PermissionsDeniedObjectDeleting", resourceCulture);
            }
        }
        
        internal static string PermissionsDeniedObjectModifiyng {
            get {
                return ResourceManager.GetString("PermissionsDeniedObjectModifiyng", resourceCulture);
            }
        }
        
        internal static string PermissionsDeniedObjectPropertyGetting {
            get {
                return ResourceManager.GetString("PermissionsDeniedObjectPropertyGetting", resourceCulture);
            }
        }
        
        internal static string PermissionsDeniedSubobjectDeleting {
            get {
                return ResourceManager.GetString("PermissionsDeniedSubobjectDeleting", resourceCulture);
            }
        }
        
        internal static string ProcessingRejected {
            get {
                return ResourceManager.GetString("ProcessingRejected", resourceCulture);
            }
        }
        
        internal static string ProfileDictionaryName {
            get {
                return ResourceManager.GetString("ProfileDictionaryName", resourceCulture);
            }
        }
        
        internal static string Property {
            get {
                return ResourceManager.GetString("Property", resourceCulture);
            }
        }
        
        internal static string PublishingEditorGroupName {
            get {
                return ResourceManager.GetString("PublishingEditorGroupName", resourceCulture);
            }
        }
        
        internal static string PublishingEditorGroupNameDescription {
            get {
                return ResourceManager.GetString("PublishingEditorGroupNameDescription", resourceCulture);
            }
        }
        
        internal static string ReferencePropertiesExport {
            get {
                return ResourceManager.GetString("ReferencePropertiesExport", resourceCulture);
            }
        }
        
        internal static string ReferenceProperty {
            get {
                return ResourceManager.GetString("ReferenceProperty", resourceCulture);
            }
        }
        
        internal static string ReferencesToImportedObjectWillNotBeCreated {
            get {
                return ResourceManager.GetString("ReferencesToImportedObjectWillNotBeCreated", resourceCulture);
            }
        }
        
        internal static string ReferenseProperty {
            get {
                return ResourceManager.GetString("ReferenseProperty", resourceCulture);
            }
        }
        
        internal static string ReferensesWillNotBeCreated {
            get {
                return ResourceManager.GetString("ReferensesWillNotBeCreated", resourceCulture);
            }
        }
        
        internal static string RemovedCategoryIsInAttributeUsing {
            get {
                return ResourceManager.GetString("RemovedCategoryIsInAttributeUsing", resourceCulture);
            }
        }
        
        internal static string RemovedCategoryIsObjectLinked {
            get {
                return ResourceManager.GetString("RemovedCategoryIsObjectLinked", resourceCulture);
            }
        }
        
        internal static string RemovedCategoryIsParent {
            get {
                return ResourceManager.GetString("RemovedCategoryIsParent", resourceCulture);
            }
        }
        
        internal static string ResourceNotFound {
            get {
                return ResourceManager.GetString("ResourceNotFound", resourceCulture);
            }
        }
        
        internal static string RestrictionInvalid {
            get {
                return ResourceManager.GetString("RestrictionInvalid", resourceCulture);
            }
        }
        
        internal static string SchemaCategoriesExportError {
            get {
                return ResourceManager.GetString("SchemaCategoriesExportError", resourceCulture);
            }
        }
        
        internal static string SchemaCategoryDownLoadError {
            get {
                return ResourceManager.GetString("SchemaCategoryDownLoadError", resourceCulture);
            }
        }
        
        internal static string SchemaCateroriesImport {
            get {
                return ResourceManager.GetString("SchemaCateroriesImport", resourceCulture);
            }
        }
        
        internal static string SchemaCateroriesReceiving {
            get {
                return ResourceManager.GetString("SchemaCateroriesReceiving", resourceCulture);
            }
        }
        
        internal static string SchemaDilateNotLicensing {
            get {
                return ResourceManager.GetString("SchemaDilateNotLicensing", resourceCulture);
            }
        }
        
        internal static string SchemaOperatorsGroupDescription {
            get {
                return ResourceManager.GetString("SchemaOperatorsGroupDescription", resourceCulture);
            }
        }
        
        internal static string SchemaOperatorsGroupName {
            get {
                return ResourceManager.GetString("SchemaOperatorsGroupName", resourceCulture);
            }
        }
        
        internal static string SchemaWithoutName {
            get {
                return ResourceManager.GetString("SchemaWithoutName", resourceCulture);
            }
        }
        
        internal static string SchemeDictionaryName {
            get {
                return ResourceManager.GetString("SchemeDictionaryName", resourceCulture);
            }
        }
        
        internal static string SectionAlreadyCreated {
            get {
                return ResourceManager.GetString("SectionAlreadyCreated", resourceCulture);
            }
        }
        
        internal static string SectionNotFound {
            get {
                return ResourceManager.GetString("SectionNotFound", resourceCulture);
            }
        }
        
        internal static string SectionWasAlreadyCreated {
            get {
                return ResourceManager.GetString("SectionWasAlreadyCreated", resourceCulture);
            }
        }
        
        internal static string ServerScriptContainsMoreThanOneFileText {
            get {
                return ResourceManager.GetString("ServerScriptContainsMoreThanOneFileText", resourceCulture);
            }
        }
        
        internal static string ServiceDictionaries {
            get {
                return ResourceManager.GetString("ServiceDictionaries", resourceCulture);
            }
        }
        
        internal static string SettingRightsForRootDocumentStorageFinishedText {
            get {
                return ResourceManager.GetString("SettingRightsForRootDocumentStorageFinishedText", resourceCulture);
            }
        }
        
        internal static string SettingRightsForRootDocumentStorageStartedText {
            get {
                return ResourceManager.GetString("SettingRightsForRootDocumentStorageStartedText", resourceCulture);
            }
        }
        
        internal static string SeveralAttributesWithSameName {
            get {
                return ResourceManager.GetString("SeveralAttributesWithSameName", resourceCulture);
            }
        }
        
        internal static string SeveralAttributesWithSameOID {
            get {
                return ResourceManager.GetString("SeveralAttributesWithSameOID", resourceCulture);
            }
        }
        
        internal static string SeveralCategoriesWithSameName {
            get {
                return ResourceManager.GetString("SeveralCategoriesWithSameName", resourceCulture);
            }
        }
        
        internal static string SeveralCategoriesWithSameOID {
            get {
                return ResourceManager.GetString("SeveralCategoriesWithSameOID", resourceCulture);
            }
        }
        
        internal static string SeveralParentCategoriesWithSameOID {
            get {
                return ResourceManager.GetString("SeveralParentCategoriesWithSameOID", resourceCulture);
            }
        }
        
        internal static string SharedFolderEditorGroupName {
            get {
                return ResourceManager.GetString("SharedFolderEditorGroupName", resourceCulture);
            }
        }
        
        internal static string SharedFolderEditorGroupNameDescription {
            get {
                return ResourceManager.GetString("SharedFolderEditorGroupNameDescription", resourceCulture);
            }
        }
        
        internal static string SimplePropertiesExport {
            get {
                return ResourceManager.GetString("SimplePropertiesExport", resourceCulture);
            }
        }
        
        internal static string SimplePropertiesWriting {
            get {
                return ResourceManager.GetString("SimplePropertiesWriting", resourceCulture);
            }
        }
        
        internal static string SkipAttributeReferenceDeploying {
            get {
                return ResourceManager.GetString("SkipAttributeReferenceDeploying", resourceCulture);
            }
        }
        
        internal static string SMDBShemaCheckingDone {
            get {
                return ResourceManager.GetString("SMDBShemaCheckingDone", resourceCulture);
            }
        }
        
        internal static string SMDBStructureViolation {
            get {
                return ResourceManager.GetString("SMDBStructureViolation", resourceCulture);
            }
        }
        
        internal static string SollutionImportWithTool {
            get {
                return ResourceManager.GetString("SollutionImportWithTool", resourceCulture);
            }
        }
        
        internal static string SollutionIsNotAbleForImport {
            get {
                return ResourceManager.GetString("SollutionIsNotAbleForImport", resourceCulture);
            }
        }
        
        internal static string SolutionImportError {
            get {
                return ResourceManager.GetString("SolutionImportError", resourceCulture);
            }
        }
        
        internal static string StreamClosedAlready {
            get {
                return ResourceManager.GetString("StreamClosedAlready", resourceCulture);
            }
        }
        
        internal static string StreamWriterAccessDenied {
            get {
                return ResourceManager.GetString("StreamWriterAccessDenied", resourceCulture);
            }
        }
        
        internal static string SubscribingForChangeObjectEventisNotExists {
            get {
                return ResourceManager.GetString("SubscribingForChangeObjectEventisNotExists", resourceCulture);
            }
        }
        
        internal static string SystemDictionaries {
            get {
                return ResourceManager.GetString("SystemDictionaries", resourceCulture);
            }
        }
        
        internal static string Tasks {
            get {
                return ResourceManager.GetString("Tasks", resourceCulture);
            }
        }
        
        internal static string TransactionFixation {
            get {
                return ResourceManager.GetString("TransactionFixation", resourceCulture);
            }
        }
        
        internal static string UnableToCreateAnObjectinContainer {
            get {
                return ResourceManager.GetString("UnableToCreateAnObjectinContainer", resourceCulture);
            }
        }
        
        internal static string UnableToMoveBecauseOfParentDuplicate {
            get {
                return ResourceManager.GetString("UnableToMoveBecauseOfParentDuplicate", resourceCulture);
            }
        }
        
        internal static string UnableToMoveBecauseOfSubobjectDestination {
            get {
                return ResourceManager.GetString("UnableToMoveBecauseOfSubobjectDestination", resourceCulture);
            }
        }
        
        internal static string UnableToReadConfigurationFromObject {
            get {
                return ResourceManager.GetString("UnableToReadConfigurationFromObject", resourceCulture);
            }
        }
        
        internal static string UnableToRemoveBuiltAccount {
            get {
                return ResourceManager.GetString("UnableToRemoveBuiltAccount", resourceCulture);
            }
        }
        
        internal static string UnavailableActorPermissionSet {
            get {
                return ResourceManager.GetString("UnavailableActorPermissionSet", resourceCulture);
            }
        }
        
        internal static string UnavailableAddingGroupToGroupAll {
            get {
                return ResourceManager.GetString("UnavailableAddingGroupToGroupAll", resourceCulture);
            }
        }
        
        internal static string UnavailableAddingUserToGroupAll {
            get {
                return ResourceManager.GetString("UnavailableAddingUserToGroupAll", resourceCulture);
            }
        }
        
        internal static string UnavailableDefinePropertyIndex {
            get {
                return ResourceManager.GetString("UnavailableDefinePropertyIndex", resourceCulture);
            }
        }
        
        internal static string UnavailabledRemoveBuilInGroup {
            get {
                return ResourceManager.GetString("UnavailabledRemoveBuilInGroup", resourceCulture);
            }
        }
        
        internal static string UnavailableRemoveActorForObject {
            get {
                return ResourceManager.GetString("UnavailableRemoveActorForObject", resourceCulture);
            }
        }
        
        internal static string UnavailableRemoveActorFromDelegatePermissions {
            get {
                return ResourceManager.GetString("UnavailableRemoveActorFromDelegatePermissions", resourceCulture);
            }
        }
        
        internal static string UnavailableRemoveActorInGroup {
            get {
                return ResourceManager.GetString("UnavailableRemoveActorInGroup", resourceCulture);
            }
        }
        
        internal static string UnavailableRemoveGroupAll {
            get {
                return ResourceManager.GetString("UnavailableRemoveGroupAll", resourceCulture);
            }
        }
        
        internal static string UnexpectedExceptionWhileProcessEvents {
            get {
                return ResourceManager.GetString("UnexpectedExceptionWhileProcessEvents", resourceCulture);
            }
        }
        
        internal static string UnexpextedNullResult {
            get {
                return ResourceManager.GetString("UnexpextedNullResult", resourceCulture);
            }
        }
        
        internal static string UnforeseenResultGetObjectACLInformation {
            get {
                return ResourceManager.GetString("UnforeseenResultGetObjectACLInformation", resourceCulture);
            }
        }
        
        internal static string UnforeseenStreamResult {
            get {
                return ResourceManager.GetString("UnforeseenStreamResult", resourceCulture);
            }
        }
        
        internal static string UnforeseenUserStructureAffected {
            get {
                return ResourceManager.GetString("UnforeseenUserStructureAffected", resourceCulture);
            }
        }
        
        internal static string UnknownPropertyType {
            get {
                return ResourceManager.GetString("UnknownPropertyType", resourceCulture);
            }
        }
        
        internal static string UnsupportedSectionType {
            get {
                return ResourceManager.GetString("UnsupportedSectionType", resourceCulture);
            }
        }
        
        internal static string UnusedQueueWillBeDeleted {
            get {
                return ResourceManager.GetString("UnusedQueueWillBeDeleted", resourceCulture);
            }
        }
        
        internal static string UserNotExists {
            get {
                return ResourceManager.GetString("UserNotExists", resourceCulture);
            }
        }
        
        internal static string UsersAndGroups {
            get {
                return ResourceManager.GetString("UsersAndGroups", resourceCulture);
            }
        }
        
        internal static string UserUnableToChangePassword {
            get {
                return ResourceManager.GetString("UserUnableToChangePassword", resourceCulture);
            }
        }
        
        internal static string UserUnableToRemoveHimself {
            get {
                return ResourceManager.GetString("UserUnableToRemoveHimself", resourceCulture);
            }
        }
        
        internal static string UserWithOIDExists {
            get {
                return ResourceManager.GetString("UserWithOIDExists", resourceCulture);
            }
        }
        
        internal static string UserWithOIDNotExists {
            get {
                return ResourceManager.GetString("UserWithOIDNotExists", resourceCulture);
            }
        }
        
        internal static string ValidationGroupFinishedText {
            get {
                return ResourceManager.GetString("ValidationGroupFinishedText", resourceCulture);
            }
        }
        
        internal static string ValidationGroupStartedText {
            get {
                return ResourceManager.GetString("ValidationGroupStartedText", resourceCulture);
            }
        }
        
        internal static string ViewCategoryOIDHasBadBase {
            get {
                return ResourceManager.GetString("ViewCategoryOIDHasBadBase", resourceCulture);
            }
        }
        
        internal static string VirtualContainerFiltersConverting {
            get {
                return ResourceManager.GetString("VirtualContainerFiltersConverting", resourceCulture);
            }
        }
        
        internal static string VirtualContainerFiltersConvertingDone {
            get {
                return ResourceManager.GetString("VirtualContainerFiltersConvertingDone", resourceCulture);
            }
        }
        
        internal static string VirtualFolderDocumentMovingForbidden {
            get {
                return ResourceManager.GetString("VirtualFolderDocumentMovingForbidden", resourceCulture);
            }
        }
        
        internal static string WholeReindexingBeginTransaction {
            get {
                return ResourceManager.GetString("WholeReindexingBeginTransaction", resourceCulture);
            }
        }
        
        internal static string WholeReindexingErrorOccupied {
            get {
                return ResourceManager.GetString("WholeReindexingErrorOccupied", resourceCulture);
            }
        }
        
        internal static string WholeReindexingProgressTransaction {
            get {
                return ResourceManager.GetString("WholeReindexingProgressTransaction", resourceCulture);
            }
        }
        
        internal static string WholeReindexingStopped {
            get {
                return ResourceManager.GetString("WholeReindexingStopped", resourceCulture);
            }
        }
        
        internal static string WholeReindexingTransactionSuccessfulEnd {
            get {
                return ResourceManager.GetString("WholeReindexingTransactionSuccessfulEnd", resourceCulture);
            }
        }
        
        internal static string WillNotBeCreated {
            get {
                return ResourceManager.GetString("WillNotBeCreated", resourceCulture);
            }
        }
        
        internal static string WillNotBeProcessed {
            get {
                return ResourceManager.GetString("WillNotBeProcessed", resourceCulture);
            }
        }
        
        internal static string WORD_DATE_CURRENT {
            get {
                return ResourceManager.GetString("WORD_DATE_CURRENT", resourceCulture);
            }
        }
        
        internal static string WORD_DATE_DAY {
            get {
                return ResourceManager.GetString("WORD_DATE_DAY", resourceCulture);
            }
        }
        
        internal static string WORD_DATE_HOUR {
            get {
                return ResourceManager.GetString("WORD_DATE_HOUR", resourceCulture);
            }
        }
        
        internal static string WORD_DATE_MINUTE {
            get {
                return ResourceManager.GetString("WORD_DATE_MINUTE", resourceCulture);
            }
        }
        
        internal static string WORD_DATE_MONTH {
            get {
                return ResourceManager.GetString("WORD_DATE_MONTH", resourceCulture);
            }
        }
        
        internal static string WORD_DATE_WEEK {
            get {
                return ResourceManager.GetString("WORD_DATE_WEEK", resourceCulture);
            }
        }
        
        internal static string WORD_DATE_YEAR {
            get {
                return ResourceManager.GetString("WORD_DATE_YEAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View 0x{0:X8}.
        /// </summary>
        internal static string ViewNameFormatter {
            get {
                return ResourceManager.GetString("ViewNameFormatter", resourceCulture);
            }
        }
    }
}
