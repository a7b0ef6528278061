namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployLink {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployLink.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to A link to “{0}” is to be added for the users:.
        /// </summary>
        internal static string ActionAddLinks {
            get {
                return ResourceManager.GetString("ActionAddLinks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nothing to do.
        /// </summary>
        internal static string ActionNothing {
            get {
                return ResourceManager.GetString("ActionNothing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The link to “{0}” is to be removed for the users:.
        /// </summary>
        internal static string ActionRemoveLinks {
            get {
                return ResourceManager.GetString("ActionRemoveLinks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose on the next page the users who should get a link to the dictionary. Users who are no longer chosen lose their link..
        /// </summary>
        internal static string DictionaryReferenceWizardInfoText {
            get {
                return ResourceManager.GetString("DictionaryReferenceWizardInfoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The wizard puts a link to the dictionary into the folders of the chosen users..
        /// </summary>
        internal static string DictionaryReferenceWizardText {
            get {
                return ResourceManager.GetString("DictionaryReferenceWizardText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issuing a link to the dictionary.
        /// </summary>
        internal static string DictionaryWizardText {
            get {
                return ResourceManager.GetString("DictionaryWizardText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Links to “{0}” added..
        /// </summary>
        internal static string LinksAdded {
            get {
                return ResourceManager.GetString("LinksAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Links to “{0}” removed..
        /// </summary>
        internal static string LinksRemoved {
            get {
                return ResourceManager.GetString("LinksRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issuing links to “{0}”.
        /// </summary>
        internal static string ProgressDescription {
            get {
                return ResourceManager.GetString("ProgressDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issuing a link to the folder.
        /// </summary>
        internal static string WizardText {
            get {
                return ResourceManager.GetString("WizardText", resourceCulture);
            }
        }
    }
}
