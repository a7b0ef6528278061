/*
 * Declares the hooks a form manager site supplies: opening objects and forms, giving a view site
 * and resetting it, and producing object sites for opened or newly created objects.
 * IFormManagerSite2 adds a read-only form context.
 */
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    public interface IFormManagerSite
    {
        IObjectHolder OpenObject(IJalmeZoSession session, DS.OID objectOID);
        IWindowForm OpenForm(ICategoryDescriptionHolder customFormCategory, FormContext formContext, IForm parentForm);
        IViewSite ViewSite { get; }
        void GetObjectSite(IPersistObject persist, IObjectHolder openedObject, out IObjectSite objectSite);
        /// <summary>
        /// Returns both the created object and its object site through out parameters, so the
        /// caller gets them from one call.
        /// </summary>
        void GetNewObjectSite(ICategoryDescriptionHolder newObjectCategoryDescription, IPersistObject persist,
            IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute, out IObjectHolder createdObject, out IObjectSite objectSite);
        void ResetViewSite(IViewSite viewSite);
    }

    public interface IFormManagerSite2 : IFormManagerSite
    {
        FormContext FormContext { get; }
    }
}
