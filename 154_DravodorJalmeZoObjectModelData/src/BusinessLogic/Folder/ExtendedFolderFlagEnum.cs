/*
 * ShowUnreadCount is zero, so it is the default and cannot be tested as a bit.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Folder
{
    public enum ExtendedFolderFlagEnum
    {
        ShowUnreadCount = 0x00000000,
        ShowContentCount = 0x00000002,
        HideAdditionalData = 0x00000004
    }
}
