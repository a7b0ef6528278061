namespace JalmeZo.Web.Portal.Controllers
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class Resource
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal Resource()
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("JalmeZo.Web.Portal.Controllers.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string CommentIsRequiredErrorText
        {
            get { return ResourceManager.GetString("CommentIsRequiredErrorText", resourceCulture); }
        }

        internal static string DocumentNotRegistered
        {
            get { return ResourceManager.GetString("DocumentNotRegistered", resourceCulture); }
        }

        internal static string FolderNotFoundErrorText
        {
            get { return ResourceManager.GetString("FolderNotFoundErrorText", resourceCulture); }
        }

        internal static string IsNotIdentifierJalmeZo
        {
            get { return ResourceManager.GetString("IsNotIdentifierJalmeZo", resourceCulture); }
        }

        internal static string LoginNotSpecifiedErrorText
        {
            get { return ResourceManager.GetString("LoginNotSpecifiedErrorText", resourceCulture); }
        }

        internal static string MoreThanOneDocumentWithPurchaseOrderIDErrorText
        {
            get { return ResourceManager.GetString("MoreThanOneDocumentWithPurchaseOrderIDErrorText", resourceCulture); }
        }

        internal static string NoDocumentsFoundWithPurchaseOrderIDErrorText
        {
            get { return ResourceManager.GetString("NoDocumentsFoundWithPurchaseOrderIDErrorText", resourceCulture); }
        }

        internal static string ObjectNotExists
        {
            get { return ResourceManager.GetString("ObjectNotExists", resourceCulture); }
        }
    }
}
