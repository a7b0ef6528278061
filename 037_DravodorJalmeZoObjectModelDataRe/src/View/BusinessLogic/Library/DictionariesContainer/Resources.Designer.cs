using System.CodeDom.Compiler;
using System.Globalization;
using System.ComponentModel;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DictionariesContainer
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static CultureInfo resourceCulture;
        internal Resources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DictionariesContainer.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Контейнер словарей библиотеки.
        /// </summary>
        internal static string DictionariesContainerFormName
        {
            get
            {
                return ResourceManager.GetString("DictionariesContainerFormName", resourceCulture);
            }
        }
    }
}
