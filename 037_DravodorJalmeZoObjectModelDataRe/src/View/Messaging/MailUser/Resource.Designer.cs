namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailUser
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource
    {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailUser.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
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
        
        internal static string AddressNotResolved {
            get {
                return ResourceManager.GetString("AddressNotResolved", resourceCulture);
            }
        }
        
        internal static string Caption {
            get {
                return ResourceManager.GetString("Caption", resourceCulture);
            }
        }
        
        internal static string Comrade {
            get {
                return ResourceManager.GetString("Comrade", resourceCulture);
            }
        }
        
        internal static string CreationName {
            get {
                return ResourceManager.GetString("CreationName", resourceCulture);
            }
        }
        
        internal static string Doctor {
            get {
                return ResourceManager.GetString("Doctor", resourceCulture);
            }
        }
        
        internal static string Email1 {
            get {
                return ResourceManager.GetString("Email1", resourceCulture);
            }
        }
        
        internal static string Email2 {
            get {
                return ResourceManager.GetString("Email2", resourceCulture);
            }
        }
        
        internal static string Email3 {
            get {
                return ResourceManager.GetString("Email3", resourceCulture);
            }
        }

        internal static string FormCaption {
            get {
                return ResourceManager.GetString("FormCaption", resourceCulture);
            }
        }
        
        internal static string InvalidEmailType {
            get {
                return ResourceManager.GetString("InvalidEmailType", resourceCulture);
            }
        }
        
        internal static string Miss {
            get {
                return ResourceManager.GetString("Miss", resourceCulture);
            }
        }
        
        internal static string Mister {
            get {
                return ResourceManager.GetString("Mister", resourceCulture);
            }
        }

        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        internal static string Professor {
            get {
                return ResourceManager.GetString("Professor", resourceCulture);
            }
        }

        internal static string PropertiesTollStriptItem {
            get {
                return ResourceManager.GetString("PropertiesTollStriptItem", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ShowProperties {
            get {
                object obj = ResourceManager.GetObject("ShowProperties", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
