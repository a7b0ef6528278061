/*
 * Wraps another form manager site and forwards form opening, object opening and object-site
 * requests to it unchanged. The only member with its own logic is FormContext, which always
 * includes the Window flag. When the wrapped site also implements IFormManagerSite2, its context
 * is used with Window added. Otherwise a fixed set of three flags is reported. The wrapped site
 * stays reachable through RealFormManagerSite.
 */
using System.Windows.Forms;
using IM = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using O = Dravodor.JalmeZo.ObjectModel;
using F = Dravodor.FUIS;
using FF = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty
{
    internal class FormManagerSite : FF.IFormManagerSite2, FF.IFormManagerSite
    {
        private FF.IFormManagerSite _FormManagerSite;
        /// <summary>
        /// Null when the wrapped site does not implement IFormManagerSite2; FormContext checks this
        /// before using it.
        /// </summary>
        private FF.IFormManagerSite2 _FormManagerSite2;
        
        public FormManagerSite( FF.IFormManagerSite formManagerSite )
        {
            _FormManagerSite = formManagerSite;
            _FormManagerSite2 = formManagerSite as FF.IFormManagerSite2;
        }

        public FF.IFormManagerSite RealFormManagerSite { get { return _FormManagerSite; } }

        #region IFormManagerSite2 Members

        public FF.FormContext FormContext
        {
            get
            {
                // Without a second-version site, the reported context is Window, Inplace and
                // InplaceContainer combined.
                if( _FormManagerSite2 == null )
                {
                    return FF.FormContext.Window | FF.FormContext.Inplace | FF.FormContext.InplaceContainer;
                }

                // OR-ing keeps every flag the wrapped site reports and adds Window, so Window is
                // present in both branches.
                return _FormManagerSite2.FormContext | FF.FormContext.Window;
            }
        }

        public O.Data.IObjectHolder OpenObject( O.Data.IJalmeZoSession session, DS.OID objectOID )
        {
            return _FormManagerSite.OpenObject( session, objectOID );
        }

        public FF.IWindowForm OpenForm( O.Data.ICategoryDescriptionHolder customFormCategory,
            FF.FormContext formContext, FF.IForm parentForm ) 
        {
            return _FormManagerSite.OpenForm( customFormCategory, formContext, parentForm );
        }

        public O.DataRepresentation.IViewSite ViewSite { get { return _FormManagerSite.ViewSite; } }

        public void GetObjectSite( O.DataRepresentation.IPersistObject persist,
            O.Data.IObjectHolder openedObject, out O.DataRepresentation.IObjectSite objectSite )
        {
            _FormManagerSite.GetObjectSite( persist, openedObject, out objectSite );
        }

        public void GetNewObjectSite( O.Data.ICategoryDescriptionHolder newObjectCategoryDescription, O.DataRepresentation.IPersistObject persist, O.Data.IObjectHolder parentObject, O.Data.IAttributeDescriptionHolder containerAttribute, out O.Data.IObjectHolder createdObject, out O.DataRepresentation.IObjectSite objectSite )
        {
            _FormManagerSite.GetNewObjectSite( newObjectCategoryDescription, persist, parentObject, containerAttribute, out createdObject, out objectSite );
        }

        public void ResetViewSite( O.DataRepresentation.IViewSite viewSite )
        {
            _FormManagerSite.ResetViewSite( viewSite );
        }

        #endregion

    }
}
