// Written for this part: the versioning forms read their texts and pictures from this class, which the
// part did not hold (the pictures stand in no part; blank placeholders stand in the .resx).
namespace Dravodor.JalmeZo.Versioning.Plugin
{
    using System;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.Versioning.Plugin.Resources", typeof(Resources).Assembly);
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

        /// <summary>
        ///   Looks up a localized string similar to Create new version.
        /// </summary>
        internal static string ActionCreateNewVersion {
            get {
                return ResourceManager.GetString("ActionCreateNewVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Changes made in the preview cannot be saved..
        /// </summary>
        internal static string CannotSaveChanges {
            get {
                return ResourceManager.GetString("CannotSaveChanges", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New version.
        /// </summary>
        internal static string MessageBoxCaption {
            get {
                return ResourceManager.GetString("MessageBoxCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select the project files and the users to carry into the new version..
        /// </summary>
        internal static string NewVersionBottomLabel {
            get {
                return ResourceManager.GetString("NewVersionBottomLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to There is no preview for the selected file..
        /// </summary>
        internal static string NewVersionNoFormMessage {
            get {
                return ResourceManager.GetString("NewVersionNoFormMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preview.
        /// </summary>
        internal static string NewVersionPreviewGroupBox {
            get {
                return ResourceManager.GetString("NewVersionPreviewGroupBox", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Project files.
        /// </summary>
        internal static string NewVersionProjectGroupBox {
            get {
                return ResourceManager.GetString("NewVersionProjectGroupBox", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Users.
        /// </summary>
        internal static string NewVersionUsersGroupBox {
            get {
                return ResourceManager.GetString("NewVersionUsersGroupBox", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to There are no files..
        /// </summary>
        internal static string NoFiles {
            get {
                return ResourceManager.GetString("NoFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Creating the new version....
        /// </summary>
        internal static string ProgressStage1 {
            get {
                return ResourceManager.GetString("ProgressStage1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Removing the deleted attachments....
        /// </summary>
        internal static string ProgressStage2 {
            get {
                return ResourceManager.GetString("ProgressStage2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Updating the project attachments....
        /// </summary>
        internal static string ProgressStage3 {
            get {
                return ResourceManager.GetString("ProgressStage3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Removing the users no longer selected....
        /// </summary>
        internal static string ProgressStage4 {
            get {
                return ResourceManager.GetString("ProgressStage4", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Completing the new version....
        /// </summary>
        internal static string ProgressStage6 {
            get {
                return ResourceManager.GetString("ProgressStage6", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Copying the users into the new version....
        /// </summary>
        internal static string ProgressStage7 {
            get {
                return ResourceManager.GetString("ProgressStage7", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Saving changes.
        /// </summary>
        internal static string SavingChangesCaption {
            get {
                return ResourceManager.GetString("SavingChangesCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select a file to preview it..
        /// </summary>
        internal static string SelectFileToPreview {
            get {
                return ResourceManager.GetString("SelectFileToPreview", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to More than one file is selected. Select one file to preview it..
        /// </summary>
        internal static string TooManyFilesSelected {
            get {
                return ResourceManager.GetString("TooManyFilesSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The versions of the document.
        /// </summary>
        internal static string VersionJournalInplaceContainerFormDescription {
            get {
                return ResourceManager.GetString("VersionJournalInplaceContainerFormDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Versions.
        /// </summary>
        internal static string VersionJournalInplaceContainerFormName {
            get {
                return ResourceManager.GetString("VersionJournalInplaceContainerFormName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_CreateNewVersion {
            get {
                object obj = ResourceManager.GetObject("image_CreateNewVersion", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon VersionImage {
            get {
                object obj = ResourceManager.GetObject("VersionImage", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    }
}
