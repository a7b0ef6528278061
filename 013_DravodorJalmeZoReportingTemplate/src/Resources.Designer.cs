namespace Dravodor.JalmeZo.Reporting.Templates
{
    /// <summary>Строго типизированный класс ресурсов</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>Кэшированный экземпляр ResourceManager</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.Reporting.Templates.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>Текущая культура для поиска ресурсов</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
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

        /// <summary>Текст логического значения "ложь"</summary>
        internal static string BooleanTextFalse
        {
            get
            {
                return ResourceManager.GetString("BooleanTextFalse", resourceCulture);
            }
        }

        /// <summary>Текст логического значения "истина"</summary>
        internal static string BooleanTextTrue
        {
            get
            {
                return ResourceManager.GetString("BooleanTextTrue", resourceCulture);
            }
        }
    }
}
