/*
 * Describes the main digital signature button as a partial action for objects in the
 * digital-signature category. It has the same constant shape as the other button infos here: empty
 * name, description and icon, its own partial view, right-hand placement, and hidden for guests.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.DigitalSignature.Models.DigitalSignature
{
  internal class DigitalSignatureButtonActionFormInfo : IPartialActionInfo
  {
    public string Name
    {
      get { return string.Empty; }
    }
    public string Description
    {
      get { return string.Empty; }
    }
    public string UniqueName
    {
      // Derived from the type's full name, so renaming or moving the class changes the key.
      get { return typeof(DigitalSignatureButtonActionFormInfo).FullName; }
    }
    public string Icon
    {
      get { return ""; }
    }
    public string[] CategoryNames
    {
      // A new array is built on each call, so no caller can alter a shared copy.
      get { return new string[] { "JalmeZo.System.Data.DigitalSignature.Object with digital signatures" }; }
    }

    public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
    {
      // Returns null, so no object controller is created for this action.
      return null;
    }

    public string URL
    {
      get { return "~/Views/DigitalSignature/Buttons/_DigitalSignatureButton.cshtml"; }
    }

    public PositionEnum Position
    {
      get { return PositionEnum.Right; }
    }

    public int PositionIndex
    {
      // The dialog form also uses index 10, and the mobile and check buttons use 11 and 12.
      get { return 10; }
    }

    public bool HideForGuest
    {
      get { return true; }
    }
  }
}
