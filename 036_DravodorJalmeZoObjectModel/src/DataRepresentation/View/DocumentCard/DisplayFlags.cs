/*
 * Declares display flags: None is 0, and Text and Icon are distinct bits.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    public enum DisplayFlags
    {
        None = 0,
        Text = 1,
        Icon = 2
    }
}
