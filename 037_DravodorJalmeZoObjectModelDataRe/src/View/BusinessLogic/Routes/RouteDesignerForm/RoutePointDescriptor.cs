using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteDesignerForm.ListBoxGrid;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteDesignerForm
{
    /// <summary>
    /// One stage (route point category) of the route designer's list. The stage's form and its route point
    /// object are made on the first activation, as the route wizard's page does: the point is created in
    /// the designer's route point (the given container attribute, else its next points) or in its route
    /// (the given attribute, else its route points). Dispose shuts the form down and releases the point.
    /// </summary>
    internal class RoutePointDescriptor : IDisposable
    {
        private readonly RouteDesignerForm _Designer;
        private readonly ICategoryDescriptionHolder _RoutePointCategory;
        private IInplaceFormCollectionContainer _InplaceForm;
        private IObjectHolder _RoutePointObject;

        internal RoutePointDescriptor(RouteDesignerForm designer, ICategoryDescriptionHolder routePointCategory)
        {
            _Designer = designer;
            _RoutePointCategory = routePointCategory;
        }

        /// <summary>
        /// The route point category this stage stands for.
        /// </summary>
        internal ICategoryDescriptionHolder RoutePointCategory
        {
            get { return _RoutePointCategory; }
        }

        /// <summary>
        /// The category's icon, or null when the icon manager has none.
        /// </summary>
        internal Image Icon
        {
            get
            {
                int index = IconManager.GetIconIndex(_RoutePointCategory.Session, _RoutePointCategory, IconManager.IconTypes.CategoryObject);
                return index >= 0 ? IconManager.ImageList.Images[index] : null;
            }
        }

        /// <summary>
        /// The list item that shows this stage.
        /// </summary>
        internal ListBoxGridItem ListBoxGridItem { get; set; }

        /// <summary>
        /// Shows the stage's form in the host control, making it and the route point first.
        /// </summary>
        internal void ActivateForm(Control host)
        {
            if (_InplaceForm == null)
            {
                IJalmeZoSession session = _Designer.Session ?? _RoutePointCategory.Session;
                FormContext context = FormContext.Inplace | FormContext.Window;
                _InplaceForm = session.ViewSite.CreateInplaceFormCollectionContainer(ViewContext.InplaceForm);
                _InplaceForm.InstallFormInfos(_RoutePointCategory, _RoutePointCategory.FormInfoManager.GetFormInfos(context, true), context, session);
                _InplaceForm.Control.Dock = DockStyle.Fill;

                IAttributeDescriptionHolder containerAttribute = _Designer.RoutePointContainerAttribute;
                if (_Designer.RoutePointObject != null)
                {
                    if (containerAttribute == null)
                        containerAttribute = _Designer.RoutePointObject.Category[RoutePoint.Attributes.NextRoutePoints.Tag];
                    _RoutePointObject = _Designer.RoutePointObject.CreateObject(containerAttribute, _RoutePointCategory);
                }
                else
                {
                    if (containerAttribute == null)
                        containerAttribute = _Designer.RouteObject.Category[Route.Attributes.RoutePoints.Tag];
                    if (containerAttribute == null)
                        throw new ApplicationException(BusinessLogic.Resource.UnableToFindAttributeForRoutePointCreation);
                    _RoutePointObject = _Designer.RouteObject.CreateObject(containerAttribute, _RoutePointCategory);
                }

                IPersistObject persistObject = (IPersistObject)_InplaceForm;
                IObjectSite objectSite;
                session.ViewSite.GetObjectSite(persistObject, _RoutePointObject, out objectSite);
                persistObject.InitNewObject(_RoutePointObject, containerAttribute, objectSite);
                host.Controls.Add(_InplaceForm.Control);
            }
            _InplaceForm.Control.Show();
            _InplaceForm.Control.BringToFront();
        }

        /// <summary>
        /// Hides the stage's form, if it was made.
        /// </summary>
        internal void HideActiveForm()
        {
            if (_InplaceForm != null)
                _InplaceForm.Control.Hide();
        }

        public override string ToString()
        {
            return _RoutePointCategory.DisplayName;
        }

        public void Dispose()
        {
            if (_InplaceForm != null)
            {
                _InplaceForm.QueryShutdown(ShutdownMode.QuerySaveChanges);
                _InplaceForm.Shutdown();
                _InplaceForm.Control.Dispose();
                _InplaceForm = null;
            }
            if (_RoutePointObject != null)
            {
                _RoutePointObject.Dispose();
                _RoutePointObject = null;
            }
        }
    }
}
