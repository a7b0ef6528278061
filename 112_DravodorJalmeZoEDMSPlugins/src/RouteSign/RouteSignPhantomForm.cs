/*
 * Hidden inplace form attached to route documents and routes that signs route points automatically
 * once routes are started. Init keeps the session and subscribes to two forms found by unique
 * name: the routes inplace form, for routes created and already started, and the route designer
 * form, for a route started there. Both handlers pass route IDs to _SignRoutes, which signs each
 * route with a RouteSign built on the stored session. Shutdown removes both subscriptions before
 * base shutdown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Drawing;

namespace Dravodor.JalmeZo.EDMS.Plugins.RouteSign
{
    /// <summary>
    /// Подпись маршрутов 
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    class RouteSignPhantomForm : BasePropertiesControl
    {
        /// <summary>
        /// Routes inplace form whose OnRouteCreated event is handled; null when that form is not in
        /// the container.
        /// </summary>
        IRoutesInplaceForm _RoutesForm;
        /// <summary>
        /// Route designer form whose OnRouteStarted event is handled; null when absent.
        /// </summary>
        IDesignerForm _RoutesDesignerForm;

        /// <summary>
        /// Session taken from the object holder in Init and used for every RouteSign this form
        /// creates.
        /// </summary>
        IJalmeZoSession _Session;
        /// <summary>
        /// форма принадлежащая JalmeZo
        /// </summary>
        public override Control Control
        {
            // No visible control; the form only listens to events of other forms.
            get { return null; }
        }

        protected override string FormUniqueName
        {
            get { return RouteSignPhantomFormInfo.UniqueName; }
        }


        protected override void Init(IObjectHolder objectHolder, Dravodor.JalmeZo.ObjectModel.DataRepresentation.IObjectSite objectSite, bool creation)
        {
            base.Init(objectHolder, objectSite, creation);

            // The holder is cast to ISessionHolder directly, so a holder without a session fails
            // here.
            _Session = ((ISessionHolder)objectHolder).Session;
            _FindRoutesForm();
        }

        private void _FindRoutesForm()
        {
            // Without a form container nothing is subscribed, and Shutdown then has nothing to
            // remove.
            if (InplaceFormCollectionContainer != null)
            {
                IInplaceFormView inplaceFormView = InplaceFormCollectionContainer.GetFormView(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.RouteInplaceForm3.UniqName);
                if (inplaceFormView != null)
                {
                    // The cast is unchecked: a form registered under this name that does not
                    // implement IRoutesInplaceForm makes Init throw.
                    _RoutesForm = ((IRoutesInplaceForm)inplaceFormView.InplaceForm);
                    _RoutesForm.OnRouteCreated += new AfterRouteCreatedEventHandler(_RoutesForm_OnRouteCreated);
                }

                IInplaceFormView inplaceFormView2 = InplaceFormCollectionContainer.GetFormView(FormsNames.DesignerForm.UniqueName);
                if (inplaceFormView2 != null)
                {
                    _RoutesDesignerForm = ((IDesignerForm)inplaceFormView2.InplaceForm);
                    _RoutesDesignerForm.OnRouteStarted += new AfterRouteStartedEventHandler(_RoutesDesignerForm_OnRouteStarted);
                }
            }
        }

        private void _RoutesDesignerForm_OnRouteStarted(object sender, AfterRouteStartedEventArgs e)
        {
            // The designer reports one route, which params wraps into a one-element array.
            _SignRoutes(e.RouteID);
        }

        void _RoutesForm_OnRouteCreated(object sender, AfterRouteCreatedEventArgs e)
        {
            // Routes created but not started, and events without IDs, are ignored, so _SignRoutes
            // never gets an empty array from this path.
            if (!e.Started || e.RouteIDs == null || e.RouteIDs.Length == 0)
            {
                return;
            }
            _SignRoutes(e.RouteIDs);
        }

        private void _SignRoutes(params DS.OID[] routeIDs)
        {
            // An empty or null list is treated as a caller error instead of a no-op.
            if (routeIDs == null || routeIDs.Length == 0)
                throw new ArgumentException("routeIDs");

            // A new RouteSign is built per event, and each route is signed in the order given.
            RouteSign routeSign = new RouteSign(_Session);
            foreach (DS.OID routeOID in routeIDs)
            {
                routeSign.SignRoutePoints(routeOID);
            }
        }

       public override void Shutdown()
        {
            // Equal delegates remove the handlers added in _FindRoutesForm, so the forms no longer
            // call into this shut-down instance.
            if (_RoutesForm != null)
                _RoutesForm.OnRouteCreated -= new AfterRouteCreatedEventHandler(_RoutesForm_OnRouteCreated);

            if (_RoutesDesignerForm != null)
                _RoutesDesignerForm.OnRouteStarted -= new AfterRouteStartedEventHandler(_RoutesDesignerForm_OnRouteStarted);

            base.Shutdown();
        }

    }

    /// <summary>
    /// Информация для формы подписи
    /// </summary>
    public class RouteSignPhantomFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        public static readonly string UniqueName = typeof(RouteSignPhantomForm).FullName;

        /// <summary>
        /// Контекст.
        /// </summary>
        public FormContext Context
        {
            // Flags combined: hidden from the user while still loaded as an inplace form alongside
            // the others.
            get { return FormContext.Hidden | FormContext.Inplace; }
        }

        /// <summary>
        /// Приоритет формы.
        /// </summary>
        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Фабрика конструирования объектов формы.
        /// </summary>
        /// <returns></returns>
        public IForm CreateInstance()
        {
            return new RouteSignPhantomForm();
        }

        /// <summary>
        /// Клонирование форм.
        /// </summary>
        /// <returns></returns>
        public IFormInfo Clone()
        {
            return null;
        }

        /// <summary>
        /// Иконка контекста.
        /// </summary>
        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// Уникальное имя контекста.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Второе имя контекста.
        /// </summary>
        public string Name
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Описание контекста.
        /// </summary>
        public string Description
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Категории.
        /// </summary>
        public string[] CategoryNames
        {
            // Attached only to route documents and routes, the two categories whose forms raise
            // the handled events.
            get { return new string[] { "JalmeZo.Business logic.Routes.Document", "JalmeZo.Business logic.Routes.Route" }; }
        }

        /// <summary>
        /// Атрибуты категорий.
        /// </summary>
        /// <param name="categoryName">Имя категории.</param>
        /// <returns>Имена атрибутов из категории которые нужно отображать.</returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// Инф о кмендах.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            // No commands are contributed; the form works only through events.
            get { return null; }
        }
    }
}
