/*
 * Holds a person's full name, gender and OID as strings, normalizing an unspecified OID on
 * assignment.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;

namespace Dravodor.JalmeZo.GenderApplyer.Plugin
{
  internal class PersonDesc
  {
    public String FullName { get; set; }

    public string Gender { get; set; }

    private string _OID;

    public string OID
    {
        get { return _OID; }
        set
        {
            // A value that parses to OID.Unspecified is stored as an empty string; any other value
            // is kept as given.
            if (ApplicationServer.Converters.OID.Equals(ApplicationServer.Converters.OID.Unspecified, ApplicationServer.Converters.OID.FromString(value))) _OID = string.Empty;
            else _OID = value;
        }
    }
  }
}
