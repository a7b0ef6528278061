/*
 * Describes the document-project commands extension to the host and creates its instances. It is
 * identified by DocumentProjectExt's full type name and is limited to the projecting category.
 * Create returns a new DocumentProjectExt on each call, and no icon, actions or category
 * attributes are supplied.
 */
using System.Drawing;
using Dravodor.JalmeZo.EDMS.Plugins.Documents;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
  public class DocumentProjectExtInfo : ICommandsExtensionInfo, IExtensionContextInfo
  {
      /// <summary>Actions of the form (the IFormInfo of this object model also describes them).</summary>
      public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos => null;

    /// <summary>
    /// DocumentProjectExt.UpdateCommands also checks this name, including categories that inherit
    /// from it. Changing it therefore changes both where the extension is registered and when its
    /// command appears.
    /// </summary>
    public const string PROJECTING_CATEGORY_NAME = "JalmeZo.EDMS.Document.Projecting and publishing";

    #region ICommandsExtensionInfo Members
    public static readonly string _UniqueName = typeof (DocumentProjectExt).FullName;

    public ICommandsExtension Create()
    {
      return new DocumentProjectExt();
    }

    public Image Icon
    {
      get { return null;}
    }

    public string UniqueName
    {
      get { return _UniqueName; }
    }

    public string Name
    {
      get { return "Проект документа"; }
    }

    public string Description
    {
      get { return "Проект документа"; }
    }

    public string[] CategoryNames
    {
      get
      {
        return new string[] { PROJECTING_CATEGORY_NAME };
      }
    }

    /// <summary>
    /// Returns null for every category, so this extension requests no category attributes.
    /// </summary>
    public string[] GetCategoryAttributeNames(string categoryName)
    {
      return null;
    }
    #endregion ICommandsExtensionInfo Members
  }
}
