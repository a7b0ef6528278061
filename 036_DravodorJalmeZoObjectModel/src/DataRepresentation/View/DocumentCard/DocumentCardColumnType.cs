/*
 * Declares two document card column kinds; the default value is Value.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    public enum DocumentCardColumnType
    { 
        Value,
        Caption
    }
}
