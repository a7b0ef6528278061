
/*
 * Names a date and time display pattern. Values 0 to 4 run in sequence, and None is set apart at
 * 666.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx
{
    enum DateTimeFormat : int
    {
        LongTimePattern,
        ShortDatePattern,
        LongDatePattern,
        SortableDateTimePattern,
        FullDateTimePattern,
        None = 666
    }
}
