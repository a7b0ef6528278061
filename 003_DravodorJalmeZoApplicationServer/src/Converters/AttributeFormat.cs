/*
 * Maps property tag type codes to attribute formats, checks which formats are accepted, and gives
 * each format a display string from Resource. GetFormatByTagType and ToString are independent
 * switches with no shared state. Validate builds on IsValid and turns a false result into an
 * exception. The switches cover different sets of formats: ToString also names
 * ObjectReferencesSingleLine and LinkedDocumentsSingleLine, which IsValid rejects, and it falls
 * back to Resource.Unspecified instead of throwing.
 */
using System;

using Format = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;

namespace Dravodor.JalmeZo.ApplicationServer.Converters
{
  public static class AttributeFormat
  {
    /// <summary>
    /// The switch sees the code after PropertyTag.TypeRemoveMUFlag, not the raw tagType. Single and
    /// multi-valued constants map to distinct formats; for example, PT_LONG gives Int32 and
    /// PT_MV_LONG gives MultiInt32. PT_SHORT maps to the hex form Int16Hex rather than Int16, and
    /// PT_R4 shares Double with PT_DOUBLE. Any code not listed throws ArgumentException with
    /// Resource.UndefineFormatType.
    /// </summary>
    public static Format GetFormatByTagType(short tagType)
    {
      switch (PropertyTag.TypeRemoveMUFlag(tagType))
      {
        case PropertyTag.PT_SHORT:
          return Format.Int16Hex;
        case PropertyTag.PT_STRING8:
        case PropertyTag.PT_UNICODE:
          return Format.String;
        case PropertyTag.PT_MV_SHORT:
          return Format.MultiInt16Hex;
        case PropertyTag.PT_LONG:
          return Format.Int32;
        case PropertyTag.PT_MV_STRING8:
          return Format.MultiString;
        case PropertyTag.PT_MV_LONG:
          return Format.MultiInt32;
        case PropertyTag.PT_R4:
        case PropertyTag.PT_DOUBLE:
          return Format.Double;
        case PropertyTag.PT_CURRENCY:
          return Format.Currency;
        case PropertyTag.PT_MV_R4:
        case PropertyTag.PT_MV_DOUBLE:
          return Format.MultiDouble;
        case PropertyTag.PT_MV_CURRENCY:
          return Format.MultiCurrency;
        case PropertyTag.PT_BOOLEAN:
          return Format.Boolean;
        case PropertyTag.PT_I8:
          return Format.Int64;
        case PropertyTag.PT_SYSTIME:
          return Format.DateTime;
        case PropertyTag.PT_MV_I8:
          return Format.MultiInt64;
        case PropertyTag.PT_MV_SYSTIME:
          return Format.MultiDateTime;
        case PropertyTag.PT_BINARY:
          return Format.Binary;
        case PropertyTag.PT_MV_BINARY:
          return Format.MultiBinary;
        case 7936:
          return Format.ObjectReferences;
        case 3840:
          return Format.ObjectReference;
        default:
          throw new ArgumentException(Resource.UndefineFormatType);
      }
    }

    /// <summary>
    /// Lists the formats that are accepted. Any other value returns false, including
    /// ObjectReferencesSingleLine, LinkedDocumentsSingleLine and integers cast to Format that match
    /// no member.
    /// </summary>
    public static bool IsValid(Format format)
    {
      switch (format)
      {
        case Format.String:
        case Format.Date:
        case Format.ObjectReference:
        case Format.Time:
        case Format.DateTime:
        case Format.TimeSpan:
        case Format.Int32:
        case Format.Double:
        case Format.Currency:
        case Format.Boolean:
        case Format.DateUTC:
        case Format.TimeUTC:
        case Format.DateTimeUTC:
        case Format.Int32Hex:
        case Format.Int16:
        case Format.Int16Hex:
        case Format.Int64:
        case Format.Int64Hex:
        case Format.InformationSize:
        case Format.Text:
        case Format.MultiText:
        case Format.Binary:
        case Format.StringMultiLine:
        case Format.MultiString:
        case Format.MultiDate:
        case Format.MultiTime:
        case Format.MultiDateTime:
        case Format.MultiInt32:
        case Format.MultiDouble:
        case Format.MultiCurrency:
        case Format.ObjectContainer:
        case Format.ObjectReferences:
        case Format.ObjectParent:
        case Format.MultiBinary:
        case Format.MultiDateTimeUTC:
        case Format.MultiDateUTC:
        case Format.MultiTimeUTC:
        case Format.MultiInt32Hex:
        case Format.MultiInt16:
        case Format.MultiInt16Hex:
        case Format.MultiInt64:
        case Format.MultiInt64Hex:
          return true;
        default: return false;
      }
    }

    /// <summary>
    /// Throws ArgumentOutOfRangeException for any format that IsValid rejects, with the numeric
    /// enum value placed into the Resource.UnsupportedFormat message. Otherwise it returns without
    /// effect.
    /// </summary>
    public static void Validate(Format format)
    {
      if (!IsValid(format))
      {
        throw new ArgumentOutOfRangeException(nameof(format), string.Format(Resource.UnsupportedFormat, (int)format));
      }
    }

    /// <summary>
    /// Single and multi-valued forms share one string, as do the UTC and plain date and time forms,
    /// so the result cannot tell them apart. Int16 and Int16Hex still get different strings.
    /// </summary>
    public static string ToString(Format format)
    {
      switch (format)
      {
        case Format.String:
        case Format.MultiString:
          return Resource.FormatString;

        case Format.StringMultiLine:
          return Resource.FormatStringMultiLine;

        case Format.Date:
        case Format.DateUTC:
        case Format.MultiDate:
        case Format.MultiDateUTC:
          return Resource.FormatDate;

        case Format.Time:
        case Format.TimeUTC:
        case Format.MultiTime:
        case Format.MultiTimeUTC:
          return Resource.FormatTime;

        case Format.DateTime:
        case Format.DateTimeUTC:
        case Format.MultiDateTime:
        case Format.MultiDateTimeUTC:
          return Resource.FormatDateTime;

        case Format.TimeSpan:
          return Resource.FormatTimeSpan;

        case Format.InformationSize:
          return Resource.FormatInformationSize;

        case Format.Int16:
        case Format.MultiInt16:
          return Resource.FormatInt16;

        case Format.Int16Hex:
        case Format.MultiInt16Hex:
          return Resource.FormatInt16Hex;

        case Format.Int32:
        case Format.MultiInt32:
          return Resource.FormatInt32;

        case Format.Int32Hex:
        case Format.MultiInt32Hex:
          return Resource.FormatInt32Hex;

        case Format.Int64:
        case Format.MultiInt64:
          return Resource.FormatInt64;

        case Format.Int64Hex:
        case Format.MultiInt64Hex:
          return Resource.FormatInt64Hex;

        case Format.Double:
        case Format.MultiDouble:
          return Resource.FormatDouble;

        case Format.Currency:
        case Format.MultiCurrency:
          return Resource.FormatCurrency;

        case Format.Boolean:
          return Resource.FormatBoolean;

        case Format.Text:
        case Format.MultiText:
          return Resource.FormatText;

        case Format.Binary:
        case Format.MultiBinary:
          return Resource.FormatBinary;

        case Format.ObjectContainer:
          return Resource.FormatObjectContainer;

        case Format.ObjectParent:
          return Resource.FormatObjectParent;

        case Format.ObjectReference:
        case Format.ObjectReferences:
          return Resource.FormatObjectReference;

        case Format.ObjectReferencesSingleLine:
          return Resource.FormatObjectReferencesSingleLine;

        case Format.LinkedDocumentsSingleLine:
          return Resource.FormatLinkedDocumentsSingleLine;

        default:  return Resource.Unspecified;

      }
    }
  }
}
