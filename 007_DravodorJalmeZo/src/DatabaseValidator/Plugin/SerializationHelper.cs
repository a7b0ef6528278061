using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin {
  /// <summary>
  /// Maps values to strings that can be omitted. Empty or false values become null and parse back
  /// to the empty value, so they can round-trip.
  /// </summary>
  static class SerializationHelper {

    const string _TrueString = "true";

    /// <summary>
    /// Returns a string representation of the current OID.
    /// </summary>
    public static string ToString(DS.OID value)
    {
      // Both empty and unspecified OIDs become null. OIDFromString turns null back into the
      // unspecified OID, so an empty OID returns as unspecified.
      if(Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(value)) {
        return null;
      }
      return Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(value);
    }

    /// <summary>
    /// Converts the specified string into an OID structure.
    /// </summary>
    public static DS.OID OIDFromString(string value)
    {
      if(string.IsNullOrEmpty(value)) {
        return Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
      }
      return Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(value);

    }

    /// <summary>
    /// Returns a string representation of the current <see cref="TPropertyTag"/>.
    /// </summary>
    public static string ToString(TPropertyTag value)
    {
      if(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsEmpty(value)) {
        return null;
      }
      return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToString(value);
    }

    /// <summary>
    /// Converts the specified string into an TPropertyTag structure.
    /// </summary>
    public static TPropertyTag TagFromString(string value)
    {
      if(string.IsNullOrEmpty(value)) {
        return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Empty;
      }
      return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(value);
    }

    /// <summary>
    /// Returns a string representation of the current <paramref name="value"/>.
    /// </summary>
    public static string ToString(bool value)
    {
      // False becomes null and true becomes "true"; BoolFromString maps null to false.
      if(!value) {
        return null;
      }
      return _TrueString;
    }

    /// <summary>
    /// Converts the specified string into an <see cref="bool"/> structure.
    /// </summary>
    public static bool BoolFromString(string value)
    {
      bool res;
      // Anything TryParse rejects, including null, reads as false rather than throwing.
      if(bool.TryParse(value, out res)) {
        return res;
      }
      return false;
    }

  }
}
