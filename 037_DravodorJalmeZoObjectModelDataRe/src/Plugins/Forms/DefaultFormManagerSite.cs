/*
 * Implements the form-manager site by passing each request on: objects open through the session,
 * forms through the category's form-info manager, and new objects through the current view site.
 * The view site is held in one field that ResetViewSite can replace, so later calls use the new
 * one.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    internal class DefaultFormManagerSite : IFormManagerSite2
    {
        private IViewSite _ViewSite;

        public DefaultFormManagerSite(IViewSite viewSite)
        {
            _ViewSite = viewSite;
        }

        #region IFormManagerSite Members

        public IObjectHolder OpenObject(IJalmeZoSession session, DS.OID objectOID)
        {
            return session.OpenObject(objectOID);
        }

        public IWindowForm OpenForm(ICategoryDescriptionHolder customFormCategory, FormContext formContext, IForm parentForm)
        {
            // The category must also implement IInfoManagerSupport, or the cast throws; a form
            // that is not an IWindowForm comes back as null.
            IFormInfoManager manager = ((IInfoManagerSupport)customFormCategory).FormInfoManager;
            return manager.OpenForm(formContext, parentForm) as IWindowForm;
        }

        public IViewSite ViewSite
        {
            get { return _ViewSite; }
        }

        #endregion

        #region IFormManagerSite2 Members

        public void GetObjectSite(IPersistObject persist, IObjectHolder openedObject, out IObjectSite objectSite)
        {
            // If persist is not an IWindowForm, the site is built with a null form.
            objectSite = new WindowFormObjectSite(persist as IWindowForm, openedObject);
        }

        public void GetNewObjectSite(ICategoryDescriptionHolder newObjectCategoryDescription, IPersistObject persist, IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute, out IObjectHolder createdObject, out IObjectSite objectSite)
        {
            // The view site creates the object and its site first. The category is then assigned
            // before LoadDefaultValues, so the defaults load with the requested category in place.
            _ViewSite.GetNewObjectSite(persist, parentObject, containerAttribute, out createdObject, out objectSite);
            createdObject.Category = newObjectCategoryDescription;
            createdObject.LoadDefaultValues(false);
        }

        public void ResetViewSite(IViewSite viewSite)
        {
            _ViewSite = viewSite;
        }

        public FormContext FormContext
        {
            // The same three contexts are reported on every call.
            get { return FormContext.Window | FormContext.Inplace | FormContext.InplaceContainer; }
        }

        #endregion
    }
}
