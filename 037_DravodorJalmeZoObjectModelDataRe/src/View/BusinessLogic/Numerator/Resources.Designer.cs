namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator.Resources" +
                                    "", typeof(Resources).Assembly);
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
        
        internal static string AutomaticUpdate {
            get {
                return ResourceManager.GetString("AutomaticUpdate", resourceCulture);
            }
        }
        
        internal static string AutoNumberingNumeratorsFormName {
            get {
                return ResourceManager.GetString("AutoNumberingNumeratorsFormName", resourceCulture);
            }
        }
        
        internal static string CancelReservationQuestion {
            get {
                return ResourceManager.GetString("CancelReservationQuestion", resourceCulture);
            }
        }
        
        internal static string CancelReservationText {
            get {
                return ResourceManager.GetString("CancelReservationText", resourceCulture);
            }
        }
        
        internal static string CancelReservationWithReturnNumberQuestion {
            get {
                return ResourceManager.GetString("CancelReservationWithReturnNumberQuestion", resourceCulture);
            }
        }
        
        internal static string CancelReservationWithReturnNumberText {
            get {
                return ResourceManager.GetString("CancelReservationWithReturnNumberText", resourceCulture);
            }
        }
        
        internal static string ConnectInDepartmentsErrorText {
            get {
                return ResourceManager.GetString("ConnectInDepartmentsErrorText", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Icon ConnectInDepartmentsFormIco {
            get {
                object obj = ResourceManager.GetObject("ConnectInDepartmentsFormIco", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static string ConnectingInDepartmentsFormDescription {
            get {
                return ResourceManager.GetString("ConnectingInDepartmentsFormDescription", resourceCulture);
            }
        }
        
        internal static string ConnectingInDepartmentsFormName {
            get {
                return ResourceManager.GetString("ConnectingInDepartmentsFormName", resourceCulture);
            }
        }
        
        internal static string CreationDateText {
            get {
                return ResourceManager.GetString("CreationDateText", resourceCulture);
            }
        }
        
        internal static string DateUpdate {
            get {
                return ResourceManager.GetString("DateUpdate", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Icon document_time {
            get {
                object obj = ResourceManager.GetObject("document_time", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static string HereText {
            get {
                return ResourceManager.GetString("HereText", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap image_delete {
            get {
                object obj = ResourceManager.GetObject("image_delete", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap image_delete_arrow_right {
            get {
                object obj = ResourceManager.GetObject("image_delete_arrow_right", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon information {
            get {
                object obj = ResourceManager.GetObject("information", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static string INITIAL_NUM_NUMBER_VALUE {
            get {
                return ResourceManager.GetString("INITIAL_NUM_NUMBER_VALUE", resourceCulture);
            }
        }
        
        internal static string LinkedDocumentTypesChangedText {
            get {
                return ResourceManager.GetString("LinkedDocumentTypesChangedText", resourceCulture);
            }
        }
        
        internal static string MarkFixedDocumentInfoText {
            get {
                return ResourceManager.GetString("MarkFixedDocumentInfoText", resourceCulture);
            }
        }
        
        internal static string MessageBoxFormattedCaption {
            get {
                return ResourceManager.GetString("MessageBoxFormattedCaption", resourceCulture);
            }
        }
        
        internal static string MSG_ENTER_NUMERATOR_NAME {
            get {
                return ResourceManager.GetString("MSG_ENTER_NUMERATOR_NAME", resourceCulture);
            }
        }
        
        internal static string MSG_ENTER_NUMERATOR_NUMBER {
            get {
                return ResourceManager.GetString("MSG_ENTER_NUMERATOR_NUMBER", resourceCulture);
            }
        }
        
        internal static string MSG_ENTER_VALID_NUMERATOR_NUMBER {
            get {
                return ResourceManager.GetString("MSG_ENTER_VALID_NUMERATOR_NUMBER", resourceCulture);
            }
        }
        
        internal static string MSG_NUMERATOR_FOR_DOC_TYPE_EXISTS {
            get {
                return ResourceManager.GetString("MSG_NUMERATOR_FOR_DOC_TYPE_EXISTS", resourceCulture);
            }
        }
        
        internal static string MSG_NUMERATOR_FORM_DEFAULT_TEXT {
            get {
                return ResourceManager.GetString("MSG_NUMERATOR_FORM_DEFAULT_TEXT", resourceCulture);
            }
        }
        
        internal static string MSG_NUMERATOR_FORM_PART_TEXT {
            get {
                return ResourceManager.GetString("MSG_NUMERATOR_FORM_PART_TEXT", resourceCulture);
            }
        }
        
        internal static string MSG_NUMERATOR_WITH_THAT_NAME_ALREADY_EXISTS {
            get {
                return ResourceManager.GetString("MSG_NUMERATOR_WITH_THAT_NAME_ALREADY_EXISTS", resourceCulture);
            }
        }
        
        internal static string MSG_SELECTDOC_TYPE {
            get {
                return ResourceManager.GetString("MSG_SELECTDOC_TYPE", resourceCulture);
            }
        }
        
        internal static string NotSelectedNumeratorText {
            get {
                return ResourceManager.GetString("NotSelectedNumeratorText", resourceCulture);
            }
        }
        
        internal static string NumberValueText {
            get {
                return ResourceManager.GetString("NumberValueText", resourceCulture);
            }
        }
        
        internal static string NUMERATOR_FORMAT_CTRL_TOOLTIP {
            get {
                return ResourceManager.GetString("NUMERATOR_FORMAT_CTRL_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string NumeratorDocTypesFormName {
            get {
                return ResourceManager.GetString("NumeratorDocTypesFormName", resourceCulture);
            }
        }
        
        internal static string NumeratorFormDescription {
            get {
                return ResourceManager.GetString("NumeratorFormDescription", resourceCulture);
            }
        }
        
        internal static string NumeratorFormName {
            get {
                return ResourceManager.GetString("NumeratorFormName", resourceCulture);
            }
        }
        
        internal static string NumeratorsFormDescription {
            get {
                return ResourceManager.GetString("NumeratorsFormDescription", resourceCulture);
            }
        }
        
        internal static string NumeratorsFormName {
            get {
                return ResourceManager.GetString("NumeratorsFormName", resourceCulture);
            }
        }
        
        internal static string NumeratorsHelpURL {
            get {
                return ResourceManager.GetString("NumeratorsHelpURL", resourceCulture);
            }
        }
        
        internal static string NumeratorText {
            get {
                return ResourceManager.GetString("NumeratorText", resourceCulture);
            }
        }
        
        internal static string NumeratorTypeText {
            get {
                return ResourceManager.GetString("NumeratorTypeText", resourceCulture);
            }
        }
        
        internal static string PriorityNumberFormDescription {
            get {
                return ResourceManager.GetString("PriorityNumberFormDescription", resourceCulture);
            }
        }
        
        internal static string PriorityNumberFormName {
            get {
                return ResourceManager.GetString("PriorityNumberFormName", resourceCulture);
            }
        }
        
        internal static string PriorityNumbersDescription {
            get {
                return ResourceManager.GetString("PriorityNumbersDescription", resourceCulture);
            }
        }
        
        internal static string PriorityNumbersFormName {
            get {
                return ResourceManager.GetString("PriorityNumbersFormName", resourceCulture);
            }
        }
        
        internal static string ReservedNumberFormDescription {
            get {
                return ResourceManager.GetString("ReservedNumberFormDescription", resourceCulture);
            }
        }
        
        internal static string ReservedNumberFormName {
            get {
                return ResourceManager.GetString("ReservedNumberFormName", resourceCulture);
            }
        }
        
        internal static string ReservedNumbersFormDescription {
            get {
                return ResourceManager.GetString("ReservedNumbersFormDescription", resourceCulture);
            }
        }
        
        internal static string ReservedNumbersFormName {
            get {
                return ResourceManager.GetString("ReservedNumbersFormName", resourceCulture);
            }
        }
        
        internal static string ReservedNumberStorageDescription {
            get {
                return ResourceManager.GetString("ReservedNumberStorageDescription", resourceCulture);
            }
        }
        
        internal static string ReservedNumberStorageFormName {
            get {
                return ResourceManager.GetString("ReservedNumberStorageFormName", resourceCulture);
            }
        }
        
        internal static string SaveCaption {
            get {
                return ResourceManager.GetString("SaveCaption", resourceCulture);
            }
        }
        
        internal static string SelectScriptNumeratorText {
            get {
                return ResourceManager.GetString("SelectScriptNumeratorText", resourceCulture);
            }
        }
        
        internal static string SettingForUpdateNumerators {
            get {
                return ResourceManager.GetString("SettingForUpdateNumerators", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number.
        /// </summary>
        internal static string ReservedNumberNumberText {
            get {
                return ResourceManager.GetString("ReservedNumberNumberText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Used.
        /// </summary>
        internal static string ReservedNumberUsedText {
            get {
                return ResourceManager.GetString("ReservedNumberUsedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Document.
        /// </summary>
        internal static string ReservedNumberDocumentText {
            get {
                return ResourceManager.GetString("ReservedNumberDocumentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Numerator.
        /// </summary>
        internal static string ReservedNumberNumeratorText {
            get {
                return ResourceManager.GetString("ReservedNumberNumeratorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string NumeratorNameText {
            get {
                return ResourceManager.GetString("NumeratorNameText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unique name.
        /// </summary>
        internal static string NumeratorUniqueNameText {
            get {
                return ResourceManager.GetString("NumeratorUniqueNameText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current number.
        /// </summary>
        internal static string NumeratorNumberText {
            get {
                return ResourceManager.GetString("NumeratorNumberText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number format.
        /// </summary>
        internal static string NumeratorNumberFormatText {
            get {
                return ResourceManager.GetString("NumeratorNumberFormatText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert field.
        /// </summary>
        internal static string NumeratorInsertFieldText {
            get {
                return ResourceManager.GetString("NumeratorInsertFieldText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Turned on.
        /// </summary>
        internal static string NumeratorTurnedOnText {
            get {
                return ResourceManager.GetString("NumeratorTurnedOnText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use for automatic registration.
        /// </summary>
        internal static string NumeratorAutoRegistrationText {
            get {
                return ResourceManager.GetString("NumeratorAutoRegistrationText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Document types.
        /// </summary>
        internal static string NumeratorDocumentTypesText {
            get {
                return ResourceManager.GetString("NumeratorDocumentTypesText", resourceCulture);
            }
        }
    }
}
