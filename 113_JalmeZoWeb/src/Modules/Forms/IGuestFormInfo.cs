using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;

namespace JalmeZo.Web.Modules.Forms
{
    /// <summary>
    /// Contains the information which forms should be hidden when the user has guest permissions only 
    /// </summary>
    public interface IGuestFormInfo
    {
        /// <summary>
        /// Should the form be hidden when the user has guest permissions only (user is only member of <see cref="Objects.GuestsGroupOID"/>) 
        /// </summary>
        bool HideForGuest { get; }
    }
}
