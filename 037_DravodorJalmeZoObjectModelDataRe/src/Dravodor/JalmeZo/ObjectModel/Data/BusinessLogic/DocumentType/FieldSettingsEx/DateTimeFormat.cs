/*
 * Names date and time pattern choices, numbered 0 to 4 in declaration order.
 */
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx
{
  enum DateTimeFormat
  {
    LongTimePattern,
    ShortDatePattern,
    LongDatePattern,
    SortableDateTimePattern,
    FullDateTimePattern,
    /// <summary>
    /// None sits outside the 0–4 run, so reordering the other members never changes its value.
    /// </summary>
    None = 666
  }
}
