/*
 * Turns a user's full name into a shorter display form.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator
{
    public interface IUserShortNameCreator
    {
        string GetShortDisplayName(string userFullName);
    }
}
