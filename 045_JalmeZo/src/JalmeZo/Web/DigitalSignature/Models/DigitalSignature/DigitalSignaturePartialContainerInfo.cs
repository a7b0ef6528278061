using System;
using static Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.DigitalSignature.Models.DigitalSignature;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;
using DS;

namespace JalmeZo.Web.DigitalSignature.Models.DigitalSignature
{
  /// <summary>
  /// Digital signature partial container
  /// </summary>
  public class DigitalSignaturePartialContainerInfo : IPartialContainerInfo, JalmeZo.Web.Modules.IControllerFormInfo
  {
    /// <summary>
    /// Static field read by UniqueName; changing it changes the identity under which the container
    /// is registered.
    /// </summary>
    public static string FormUniqueName = typeof(DigitalSignaturePartialContainerInfo).FullName;

    #region Implementation of IPartialContainerInfo

    /// <summary>
    /// Modules load action
    /// </summary>
    public string URL
    {
      // Throws on read; the container is loaded through ControllerName and ActionName instead.
      get { throw new NotImplementedException(); }
    }

    /// <summary>
    /// Where the container is displayed
    /// </summary>
    public PositionEnum Position
    {
      get { return PositionEnum.Center; }
    }

    #endregion

    #region Impementation of IFormInfo

    /// <summary>
    /// Name of Actions
    /// </summary>
    public string Name
    {
      get { return Resource.DigitalSignatureName; }
    }

    /// <summary>
    /// String Description
    /// </summary>
    public string Description
    {
      get { return Resource.DigitalSignatureDescription; }
    }

    /// <summary>
    /// Unique name of ContainerModule
    /// </summary>
    public string UniqueName
    {
      get { return FormUniqueName; }
    }

    /// <summary>
    /// Container Icon
    /// </summary>
    public string Icon
    {
      // The icon is served from the temp content folder under the resource's full name.
      get { return "/Content/Temp/JalmeZo.Web.DigitalSignature.Content.Images.DigitalSign.png"; }
    }

    /// <summary>
    /// Position of ContainerModule
    /// </summary>
    public int PositionIndex
    {
      get { return 1; }
    }

    /// <summary>
    /// Forms for digital signature
    /// </summary>
    public string[] CategoryNames
    {
      // Must match the category of the signature buttons and dialog so all appear on the same
      // forms.
      get { return new[] { "JalmeZo.System.Data.DigitalSignature.Object with digital signatures" }; }
    }

    /// <summary>
    /// Create digital signature object controller
    /// </summary>
    public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
    {
      // No object controller; the container is rendered by the DigitalSignature controller action.
      return null;
    }

    #endregion

    /// <summary>
    /// Container tag
    /// </summary>
    public string ContainerTag
    {
      // The tag's string form names the attribute that holds the signatures.
      get { return Attributes.DigitalSignatures.Tag.ToStringRepresentation(); }
    }

    /// <summary>
    /// Container attribute name
    /// </summary>
    public string ContainerAttributeName
    {
      get { return Attributes.DigitalSignatures.Name; }
    }

    /// <summary>
    /// Controller name
    /// </summary>
    public string ControllerName
    {
      get { return "DigitalSignature"; }
    }

    /// <summary>
    /// Action name
    /// </summary>
    public string ActionName
    {
      // Together with ControllerName this gives the route
      // DigitalSignature/DigitalSignatureContainerControl used to load the panel.
      get { return "DigitalSignatureContainerControl"; }
    }


    /// <summary>
    /// Load container in action container
    /// </summary>
    public bool ShowInLoad
    {
      // False keeps the panel from loading with the form; it loads only when opened.
      get { return false; }
    }
  }
}
