using System.Globalization;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.HierarchicalObjectChooser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  /// <summary>
  /// Factory and context that a view gives its forms.
  /// </summary>
  public interface IViewSite
  {
    IForm ContextForm { get; }
    IInplaceFormCollectionContainer CreateInplaceFormCollectionContainer(Plugins.Commands.ViewContext viewContext);

    IBrowserForm CreateBrowserForm();
    ISetupObjectACLForm CreateSetupObjectACLForm();

    IObjectsTree CreateObjectsTreeControl();
    IChooseObjectDialog CreateHierarchicalChooseObjectDialog();
    /// <summary>
    /// Creates the new object and its site for persistObject.
    /// </summary>
    void GetNewObjectSite( IPersistObject persistObject, IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute,
                           out IObjectHolder newObject, out IObjectSite newObjectSite);

    /// <summary>
    /// Returns a site for an object that already exists.
    /// </summary>
    void GetObjectSite( IPersistObject persistObject, IObjectHolder actualObject, out IObjectSite newObjectSite);
    IBusinessLogicViewSite BusinessLogic { get; }
    IFormManager CreateFormManager();
    IDeleterForm CreateDeleterForm();
  }

  /// <summary>
  /// Adds selection and search factories.
  /// </summary>
  public interface IViewSite2 : IViewSite
  {
    ISelectionHelper CreateSelectionHelper();
    ISearchControl CreateSearchControl(ISearchControlSite searchControlSite);
  }

  /// <summary>
  /// Adds progress factories.
  /// </summary>
  public interface IViewSite3 : IViewSite2
  {
    /// <summary>
    /// Create ProgressForm that helps to manage a progress. 
    /// </summary>
    IProgressForm CreateProgressForm();

    /// <summary>
    /// Create ProgressExecutor that helps to create new processing threads and and manage a progress.
    /// You can use ProgressExecutor.ExecuteWithProgressForm function to create a new processing thread
    /// and show ProgressForm. ProgressForm automatically fill in all progress form fields, uses data from ProgressExecutor.
    /// </summary>
    IProgressExecutor CreateProgressExecutor();
  }

  /// <summary>
  /// Adds the extended ACL form and the server culture.
  /// </summary>
  public interface IViewSite4 : IViewSite3
  {
    ISetupObjectACLForm CreateSetupObjectACLFormExtended();
    /// <summary>
    /// The culture of the server, which can differ from the client.
    /// </summary>
    CultureInfo ServerCultureInfo { get; }
  }

  /// <summary>
  /// Set-only counterpart that injects the context form.
  /// </summary>
  public interface IViewSiteChanger
  {
    IForm ContextForm { set; }
  }
}
