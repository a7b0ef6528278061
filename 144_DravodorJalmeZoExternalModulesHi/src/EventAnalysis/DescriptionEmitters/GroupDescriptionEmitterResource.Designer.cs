namespace Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters {
    /// <summary>
    ///   Group membership texts shared by the description emitters; written from the callers
    ///   ({0} is the member category, {1} the member's name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class GroupDescriptionEmitterResource {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal GroupDescriptionEmitterResource() {
        }
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.GroupDescriptionEmitterResource", typeof(GroupDescriptionEmitterResource).Assembly);
                }
                return resourceMan;
            }
        }
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавлена {0}.
        /// </summary>
        internal static string GroupChildGroupAdded {
            get {
                return ResourceManager.GetString("GroupChildGroupAdded", resourceCulture);
            }
        }
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавлена {0} &quot;{1}&quot;.
        /// </summary>
        internal static string GroupChildGroupAddedDescription {
            get {
                return ResourceManager.GetString("GroupChildGroupAddedDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалена {0}.
        /// </summary>
        internal static string GroupChildGroupRemoved {
            get {
                return ResourceManager.GetString("GroupChildGroupRemoved", resourceCulture);
            }
        }
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалена {0} &quot;{1}&quot;.
        /// </summary>
        internal static string GroupChildGroupRemovedDescription {
            get {
                return ResourceManager.GetString("GroupChildGroupRemovedDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавлен {0}.
        /// </summary>
        internal static string GroupChildUserAdded {
            get {
                return ResourceManager.GetString("GroupChildUserAdded", resourceCulture);
            }
        }
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавлен {0} &quot;{1}&quot;.
        /// </summary>
        internal static string GroupChildUserAddedDescription {
            get {
                return ResourceManager.GetString("GroupChildUserAddedDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалён {0}.
        /// </summary>
        internal static string GroupChildUserRemoved {
            get {
                return ResourceManager.GetString("GroupChildUserRemoved", resourceCulture);
            }
        }
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалён {0} &quot;{1}&quot;.
        /// </summary>
        internal static string GroupChildUserRemovedDescription {
            get {
                return ResourceManager.GetString("GroupChildUserRemovedDescription", resourceCulture);
            }
        }
    }
}
