/*
 * Two layout orders. No member is 0, so default(FormatType) matches neither.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders
{
    public enum FormatType
    {
        YearDocumentTypeMonth = 1,
        YearMonthDocumentType = 2,
    }
}
