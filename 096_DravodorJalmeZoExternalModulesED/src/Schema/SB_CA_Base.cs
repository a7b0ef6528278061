/*
 * Declares five category identities. Each is a class with a compile-time Name and a CategoryId
 * parsed from a hex string when that class is first initialized. The classes hold no instance
 * data, and their public constructors only allow creating empty instances.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;

public class CA_Publisher_Base
{

    public CA_Publisher_Base()
    {
    }

    /// <summary>
    /// Const, so callers get this text built in at compile time and must be rebuilt if it changes.
    /// </summary>
    public const String Name = "Dravodor.Document.CA.Publisher.Base";
    public static DS.OID CategoryId = OID.FromString("00000004D4BDA3D458CA4415B2A726AAA75B20F8");
}   // class CA_Publisher_Base

public class SB_KeyWords
{

    public SB_KeyWords()
    {
    }

    public const String Name = "Dravodor.Document.SB.KeyWords";
    public static DS.OID CategoryId = OID.FromString("000000048B237E93C5BF47ECB37CDFEC948AB3EA");
}   // class SB_KeyWords

public class DocumentProject_AdditionalFields
{
    public DocumentProject_AdditionalFields()
    {
    }

    /// <summary>
    /// Unlike the other four names here, this one has no Dravodor.Document prefix, so lookups by
    /// name must use it exactly as written.
    /// </summary>
    public const String Name = "Document project.Additional fields";
    public static DS.OID CategoryId = OID.FromString("00000004662E857F648B4C8DA61A4264031EF4E3");
}   // class DocumentProject_AdditionalFields

public class CA_Subjects_Base
{

    public CA_Subjects_Base()
    {
    }

    public const String Name = "Dravodor.Document.CA.Subjects.Base";
    public static DS.OID CategoryId = OID.FromString("00000004EFE7A921AA124E84B16652262C8B3C68");
}   // class CA_Subjects_Base

public class CA_Internal_Status
{

    public CA_Internal_Status()
    {
    }

    public const String Name = "Dravodor.Document.CA.Internal.Status";
    public static DS.OID CategoryId = OID.FromString("0000000456AE936A8EB74CC7AE25ECF821D86E0E");
}   // class CA_Internal_Status
