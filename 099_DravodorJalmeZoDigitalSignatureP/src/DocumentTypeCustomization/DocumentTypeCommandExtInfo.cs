/*
 * Tells the host about the command extension: one action entry, its name, icon and description,
 * and the document-type category it applies to. Create returns a new DocumentTypeCommandExt. That
 * class looks up and dispatches on SIGNATURE_RECORD_SETTINGS_UNIQ_NAME, so the action entry and
 * the extension stay tied through that one constant.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using System.Windows.Forms;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;


namespace Dravodor.JalmeZo.DigitalSignature.Plugin.DocumentTypeCustomization
{
  public class DocumentTypeCommandExtInfo : ICommandsExtensionInfo
  {
    #region ICommandsExtensionInfo members

    /// <summary>
    /// Each read builds a new array holding one action entry, placed under the standard File menu.
    /// </summary>
    public IActionInfo[] ActionInfos
    {
      get
      {
        return new IActionInfo[]
          {
            new ActionInfo( SIGNATURE_RECORD_SETTINGS_UNIQ_NAME,
                            Resource.CreateRecordText, 
                            Resource.CreateRecordText,
                            Resource.image_CreateSignatureTypeRecord,
                            0,
                            ToolStripItemDisplayStyle.ImageAndText, 
                            true, 
                            StandardMenuNames.MenuItemFile, 
                            null, 
                            true, 
                            Shortcut.None, 0)
          };
      }
    }


    public System.Drawing.Image Icon
    {
      get { return Dravodor.JalmeZo.DigitalSignature.Plugin.Resource.image_CreateSignatureTypeRecord; }
    }


    public string UniqueName
    {
      get { return UNIQ_NAME; }
    }

    public string Name
    {
      get { return Resource.CreateRecordText; }
    }

    public string Description
    {
      get { return Resource.CreateRecordText; }
    }

    public string[] CategoryNames
    {
      // This category name string ties the extension to the document-type category.
      get { return new string[] { "JalmeZo.Business logic.Document type" }; }
    }

    public string[] GetCategoryAttributeNames(string categoryName)
    {
     // Returning null gives no attribute names for any category.
     return null;
    }

    #endregion 

    #region ICommandExtensionInfo members
    public ICommandsExtension Create()
    {
      return new DocumentTypeCommandExt();
    }

    #endregion

    // Constants
   public const string UNIQ_NAME = "DocumentTypeCommandExt";   
   /// <summary>
   /// Both FindAction in InstallCommands and the name check in ActionPerform use this value, so
   /// changing it here changes both places.
   /// </summary>
   public const string SIGNATURE_RECORD_SETTINGS_UNIQ_NAME = "SignatureRecordSettings";
  }
}
