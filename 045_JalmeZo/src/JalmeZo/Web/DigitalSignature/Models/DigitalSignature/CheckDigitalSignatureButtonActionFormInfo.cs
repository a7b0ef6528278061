/*
 * Describes the "check digital signature" button as a partial action for objects in the
 * digital-signature category. Every member returns a constant: empty name and description, a Razor
 * partial view path, right-hand placement with index 12, and hidden for guests.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.DigitalSignature.Models.DigitalSignature
{
  internal class CheckDigitalSignatureButtonActionFormInfo : IPartialActionInfo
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
      // Built from the type's full name, so the key changes if the class is renamed or moved to
      // another namespace.
      get { return typeof(CheckDigitalSignatureButtonActionFormInfo).FullName; }
    }
    public string Icon
    {
      get { return ""; }
    }
    public string[] CategoryNames
    {
      // A new array is built on each call, so a caller that changes it does not affect later
      // calls.
      get { return new string[] { "JalmeZo.System.Data.DigitalSignature.Object with digital signatures" }; }
    }

    public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
    {
      // Returns null, so no object controller is supplied for this action.
      return null;
    }

    public string URL
    {
      get { return "~/Views/DigitalSignature/Buttons/_CheckDigitalSignatureButton.cshtml"; }
    }

    public PositionEnum Position
    {
      get { return PositionEnum.Right; }
    }

    public int PositionIndex
    {
      // The other buttons in this folder use 10 and 11.
      get { return 12; }
    }

    public bool HideForGuest
    {
      get { return true; }
    }
  }
}
