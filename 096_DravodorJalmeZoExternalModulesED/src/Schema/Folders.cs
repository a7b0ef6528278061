/*
 * Holds three fixed folder OIDs, each parsed from a hex string the first time Folders is touched;
 * they are readonly, so callers can read them but not replace them.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;

using Dravodor.JalmeZo.ApplicationServer.Converters;

public class Folders
{
    public Folders()
    {
    }

    #region ArchiveFolder
    public static readonly DS.OID ArchiveFolder = OID.FromString("000000008BD2E7792A8C4D97ABD2F71AF2946053");
    #endregion

    #region TemplateArchiveFolder
    public static readonly DS.OID TemplateArchiveFolder = OID.
        FromString("00000001A2B636E4F35B4C25937881595D628219");
    #endregion

    #region DictionaryEmployees
    public static readonly DS.OID DictionaryEmployees = OID.FromString("00000000BDA8D091A0AD462B8264065C6FFB760A");
    #endregion
}   // class Folders
