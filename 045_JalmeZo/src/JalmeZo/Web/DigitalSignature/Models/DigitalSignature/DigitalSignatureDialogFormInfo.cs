/*
 * Registers the digital signature dialog form as a partial action for objects in the
 * digital-signature category. Every member returns a constant: empty name, description and icon, a
 * Dialog partial view path, right-hand placement with index 10, and hidden for guests.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.DigitalSignature.Models.DigitalSignature
{
  internal class DigitalSignatureDialogFormInfo : IPartialActionInfo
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
      // Derived from the type's full name, so renaming or moving the class changes this key.
      get { return typeof(DigitalSignatureDialogFormInfo).FullName; }
    }
    public string Icon
    {
      get { return ""; }
    }
    public string[] CategoryNames
    {
      // A fresh array is returned on each call.
      get { return new string[] { "JalmeZo.System.Data.DigitalSignature.Object with digital signatures" }; }
    }

    public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
    {
      // Returns null, so no object controller is supplied.
      return null;
    }

    public string URL
    {
      get { return "~/Views/DigitalSignature/Dialog/_DigitalSignatureDialogForm.cshtml"; }
    }

    public PositionEnum Position
    {
      get { return PositionEnum.Right; }
    }

    public int PositionIndex
    {
      // Same index as DigitalSignatureButtonActionFormInfo.
      get { return 10; }
    }

    public bool HideForGuest
    {
      get { return true; }
    }
  }
}
