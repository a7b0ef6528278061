namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.Resources", typeof(Resources).Assembly);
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
        
        /// <summary>
        ///   Looks up a localized string similar to Create library.
        /// </summary>
        internal static string CreateLibraryText {
            get {
                return ResourceManager.GetString("CreateLibraryText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the name of the library.
        /// </summary>
        internal static string EnterTheNameOfTheLibrary {
            get {
                return ResourceManager.GetString("EnterTheNameOfTheLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export the library to a file.
        /// </summary>
        internal static string ExportLibraryDesc {
            get {
                return ResourceManager.GetString("ExportLibraryDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export library.
        /// </summary>
        internal static string ExportLibraryText {
            get {
                return ResourceManager.GetString("ExportLibraryText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Library files (*.ordlib;*.xml)|*.ordlib;*.xml|All files (*.*)|*.*.
        /// </summary>
        internal static string FilterText {
            get {
                return ResourceManager.GetString("FilterText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import of the library.
        /// </summary>
        internal static string ImportText {
            get {
                return ResourceManager.GetString("ImportText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The name of the library contains invalid characters.
        /// </summary>
        internal static string IncorectName {
            get {
                return ResourceManager.GetString("IncorectName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file “{0}” has an invalid format.
        /// </summary>
        internal static string InvalidFileFormatText {
            get {
                return ResourceManager.GetString("InvalidFileFormatText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A library with this name already exists.
        /// </summary>
        internal static string LibraryAlreadyExists {
            get {
                return ResourceManager.GetString("LibraryAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Library.
        /// </summary>
        internal static string LibraryFormName {
            get {
                return ResourceManager.GetString("LibraryFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose the library file.
        /// </summary>
        internal static string ObjectsFileName {
            get {
                return ResourceManager.GetString("ObjectsFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap data_copy {
            get {
                object obj = ResourceManager.GetObject("data_copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap data_export {
            get {
                object obj = ResourceManager.GetObject("data_export", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap data_new {
            get {
                object obj = ResourceManager.GetObject("data_new", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The library is read-only: its dictionaries cannot be removed.
        /// </summary>
        internal static string LibraryReadOnlyText {
            get {
                return ResourceManager.GetString("LibraryReadOnlyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The library “{0}” cannot be deleted.
        /// </summary>
        internal static string LibraryDenyRemoveText {
            get {
                return ResourceManager.GetString("LibraryDenyRemoveText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete the selected libraries together with their document types and dictionaries?.
        /// </summary>
        internal static string ConfirmLibrariesRemovingText {
            get {
                return ResourceManager.GetString("ConfirmLibrariesRemovingText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting libraries.
        /// </summary>
        internal static string LibrariesRemovingCaption {
            get {
                return ResourceManager.GetString("LibrariesRemovingCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete the selected document types?.
        /// </summary>
        internal static string DeleteDocumentTypesConfirmation {
            get {
                return ResourceManager.GetString("DeleteDocumentTypesConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some of the selected document types could not be deleted.
        /// </summary>
        internal static string DocumentTypesNotAllDeletedText {
            get {
                return ResourceManager.GetString("DocumentTypesNotAllDeletedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Library files (*.xml)|*.xml|All files (*.*)|*.*.
        /// </summary>
        internal static string ExportFilterText {
            get {
                return ResourceManager.GetString("ExportFilterText", resourceCulture);
            }
        }
    }
}
