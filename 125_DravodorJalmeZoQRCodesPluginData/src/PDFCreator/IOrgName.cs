/*
 * Supplies an organization name as a read-only string.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator
{
    public interface IOrgName
    {
        string OrganizationName { get; }
    }
}
