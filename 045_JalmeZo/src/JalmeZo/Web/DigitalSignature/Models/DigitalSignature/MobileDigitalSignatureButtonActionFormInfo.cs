/*
 * Describes the mobile digital signature button as a partial action for objects in the
 * digital-signature category. All members return constants: empty name, description and icon, a
 * mobile button partial view, right-hand placement with index 11, and hidden for guests.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.DigitalSignature.Models.DigitalSignature
{
  internal class MobileDigitalSignatureButtonActionFormInfo : IPartialActionInfo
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
      get { return typeof(MobileDigitalSignatureButtonActionFormInfo).FullName; }
    }
    public string Icon
    {
      get { return ""; }
    }
    public string[] CategoryNames
    {
      // A new array is returned on each call.
      get { return new string[] { "JalmeZo.System.Data.DigitalSignature.Object with digital signatures" }; }
    }

    public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
    {
      // Returns null, so no object controller is provided.
      return null;
    }

    public string URL
    {
      get { return "~/Views/DigitalSignature/Buttons/_MobileDigitalSignatureButton.cshtml"; }
    }

    public PositionEnum Position
    {
      get { return PositionEnum.Right; }
    }

    public int PositionIndex
    {
      // Sits between the main button and the check button, which use 10 and 12.
      get { return 11; }
    }

    public bool HideForGuest
    {
      get { return true; }
    }
  }
}
