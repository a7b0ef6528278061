
/*
 * Imports EML streams as messages under a parent's container and exports a stored message back to
 * EML.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.ImportExport
{
    public interface IImportExport
    {
        void ImportFromEML(DS.IStreamIterator emlStream, DS.OID parentOID, DS.TPropertyTag containerTag);
        DS.IStreamIterator ExportToEML(DS.OID messageOID);
    }
}
