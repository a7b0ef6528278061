using System;
using System.Globalization;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
    /// <summary>
    /// The view site of a session (IJalmeZoSession.ViewSite): it makes the windows, controls and
    /// dialogs of the client and gives object sites to the forms that edit objects. The browser
    /// window and the forms pass object-site requests on to the session's view site, so objects
    /// are saved through the sites made here.
    /// </summary>
    public class ViewSite : IViewSite4, IViewSiteChanger
    {
        private IBusinessLogicViewSite _BusinessLogicViewSite;

        /// <summary>
        /// The form the site works for; null for the site of a session.
        /// </summary>
        public IForm ContextForm { get; set; }

        /// <summary>
        /// The culture of the server, passed on to the form managers and browser windows made here.
        /// </summary>
        public CultureInfo ServerCultureInfo { get; set; }

        public IBusinessLogicViewSite BusinessLogic
        {
            get { return _BusinessLogicViewSite ?? (_BusinessLogicViewSite = new View.BusinessLogic.ViewSite()); }
        }

        public IInplaceFormCollectionContainer CreateInplaceFormCollectionContainer(ViewContext viewContext)
        {
            return new InplaceFormCollectionContainerControl(viewContext);
        }

        public IBrowserForm CreateBrowserForm()
        {
            return new View.ObjectBrowser.BrowserForm() { ServerCultureInfo = ServerCultureInfo };
        }

        public View.AccessControl.ISetupObjectACLForm CreateSetupObjectACLForm()
        {
            return new View.AccessControl.Simple.SimpleACLForm();
        }

        public View.AccessControl.ISetupObjectACLForm CreateSetupObjectACLFormExtended()
        {
            return new View.AccessControl.SetupObjectACLForm();
        }

        public View.Tree.IObjectsTree CreateObjectsTreeControl()
        {
            return new View.Tree.ObjectsTreeViewControl();
        }

        public View.HierarchicalObjectChooser.IChooseObjectDialog CreateHierarchicalChooseObjectDialog()
        {
            return new View.HierarchicalObjectChooser.ChooseObjectDialog();
        }

        /// <summary>
        /// A site that saves and deletes actualObject for the form persistObject.
        /// </summary>
        public void GetObjectSite(IPersistObject persistObject, IObjectHolder actualObject, out IObjectSite newObjectSite)
        {
            if (actualObject == null)
                throw new ArgumentNullException("actualObject");
            newObjectSite = new View.ObjectBrowser.WindowFormObjectSite(persistObject as IWindowForm, actualObject);
        }

        /// <summary>
        /// Creates a new object of the attribute's category in containerAttribute of parentObject,
        /// and a site that saves it for the form persistObject.
        /// </summary>
        public void GetNewObjectSite(IPersistObject persistObject, IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute,
            out IObjectHolder newObject, out IObjectSite newObjectSite)
        {
            if (parentObject == null)
                throw new ArgumentNullException("parentObject");
            newObject = parentObject.CreateObject(containerAttribute, containerAttribute.ContainedCategory);
            newObjectSite = new View.ObjectBrowser.WindowFormObjectSite(persistObject as IWindowForm, newObject);
        }

        public IFormManager CreateFormManager()
        {
            return new FormManager(this) { ServerCultureInfo = ServerCultureInfo };
        }

        public IDeleterForm CreateDeleterForm()
        {
            return new View.DeleteForm.DeleterForm();
        }

        public ISelectionHelper CreateSelectionHelper()
        {
            return new SelectionHelper(this);
        }

        public View.SearchControls.ISearchControl CreateSearchControl(View.SearchControls.ISearchControlSite searchControlSite)
        {
            if (searchControlSite == null)
                throw new ArgumentNullException("searchControlSite");
            return new View.SearchControls.SearchControl() { SearchControlSite = searchControlSite };
        }

        public IProgressForm CreateProgressForm()
        {
            ProgressForm progressForm = new ProgressForm();
            FontApplier.ApplyFont(progressForm);
            return progressForm;
        }

        public IProgressExecutor CreateProgressExecutor()
        {
            return new ProgressExecutor();
        }
    }
}
