namespace Dravodor.JalmeZo.Messaging.Plugin.Tracking
{
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.Messaging.Plugin.Tracking.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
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

        /// <summary>
        ///   Ищет локализованную строку, похожую на "Доставка".
        /// </summary>
        internal static string ColumnDeliveryTime
        {
            get
            {
                return ResourceManager.GetString("ColumnDeliveryTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на "Прочтение".
        /// </summary>
        internal static string ColumnReadTime
        {
            get
            {
                return ResourceManager.GetString("ColumnReadTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon, подобный (Значок).
        /// </summary>
        internal static global::System.Drawing.Icon IconTrackingForm
        {
            get
            {
                object obj = ResourceManager.GetObject("IconTrackingForm", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap ImageTracking
        {
            get
            {
                object obj = ResourceManager.GetObject("ImageTracking", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет о доставке и прочтении.
        /// </summary>
        internal static string TrackingFormDesc
        {
            get
            {
                return ResourceManager.GetString("TrackingFormDesc", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на SDR.
        /// </summary>
        internal static string TrackingFormName
        {
            get
            {
                return ResourceManager.GetString("TrackingFormName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delivered.
        /// </summary>
        internal static string DeliveryStatus {
            get {
                return ResourceManager.GetString("DeliveryStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Delivered.
        /// </summary>
        internal static string NonDeliveryStatus {
            get {
                return ResourceManager.GetString("NonDeliveryStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Read.
        /// </summary>
        internal static string NonReadStatus {
            get {
                return ResourceManager.GetString("NonReadStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read.
        /// </summary>
        internal static string ReadStatus {
            get {
                return ResourceManager.GetString("ReadStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replied.
        /// </summary>
        internal static string RepliedStatus {
            get {
                return ResourceManager.GetString("RepliedStatus", resourceCulture);
            }
        }
    }
}
