using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.Data.Views
{
  /// <summary>
  /// Provides an instance of IViewStorage for load and save the view information. The navigation info will be generation automatically if not full.
  /// </summary>
  public interface IViewManager
  {
    /// <summary>
    /// Tags passed in ignoredTags are left out of the default view.
    /// </summary>
    void CreateDefaultView(DocumentType.DocumentTypeDescription documentTypeDescription, params TPropertyTag[] ignoredTags);

    /// <summary>
    /// Create default view
    /// </summary>
    /// <param name="templateViewID">ID of the template view, null will be created. Every column size from template view will be add to new view</param>
    ViewInformation CreateDefaultView(string name, IObjectHolder viewContainer, IAttributeDescriptionHolder containerAttribute, OID templateViewID);
    
    /// <summary>
    /// Load a view
    /// </summary>
    ViewInformation LoadView(IObjectHolder viewObject);
    
    /// <summary>
    /// Load a view from the data container
    /// </summary>
    ViewInformation LoadView(IObjectHolder dataObject, IAttributeDescriptionHolder containerAttribute);
    
    /// <summary>
    /// Save a view
    /// </summary>
    void SaveView(ViewInformation viewInformation);

    /// <summary>
    /// Save a view into the data container
    /// </summary>
    void SaveOrCreateView(ViewInformation viewInformation, IObjectHolder dataObject, IAttributeDescriptionHolder containedAttribute);
    
    /// <summary>
    /// Writes the view into the given view object instead of a data container.
    /// </summary>
    void SaveViewToObject(ViewInformation viewInformation, IObjectHolder viewObject);
  }
}
