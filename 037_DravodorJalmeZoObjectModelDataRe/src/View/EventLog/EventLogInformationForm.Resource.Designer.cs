namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.EventLog
{
    partial class EventLogInformationForm
    {
        /// <summary>
        ///   Strongly typed resources of the event log information panel (the copy action's text and image).
        /// </summary>
        internal class Resource {
            
            private static global::System.Resources.ResourceManager resourceMan;
            
            private static global::System.Globalization.CultureInfo resourceCulture;
            
            internal Resource() {
            }
            
            internal static global::System.Resources.ResourceManager ResourceManager {
                get {
                    if ((resourceMan == null)) {
                        global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.EventLog.EventLogInformationForm.Resource", typeof(Resource).Assembly);
                        resourceMan = temp;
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
            ///   Looks up a localized string similar to Копировать сообщение.
            /// </summary>
            internal static string CopyMessage {
                get {
                    return ResourceManager.GetString("CopyMessage", resourceCulture);
                }
            }
            
            internal static System.Drawing.Bitmap imageCopy {
                get {
                    object obj = ResourceManager.GetObject("imageCopy", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
        }
    }
}
