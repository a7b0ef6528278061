/*
 * Defines a contract for moving documents to and from XML. ExportToXml returns a stream for one
 * document's OID, and three ImportFromXml overloads read such a stream against a container tag and
 * an author OID.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.ExportImportDocumentXML;

using System;

public partial interface IExportImportDocumentXML : IDisposable
{
    #region Export
    Dravodor.JalmeZo.ApplicationServer.IO.StreamEx ExportToXml(DS.OID documentOID);
    #endregion

    #region Import
    DS.OID ImportFromXml(Dravodor.JalmeZo.ApplicationServer.IO.StreamEx stream,
        DS.TPropertyTag containerTag, DS.OID authorOID);

    DS.OID ImportFromXml(Dravodor.JalmeZo.ApplicationServer.IO.StreamEx stream, DS.OID parentOID,
        DS.TPropertyTag containerTag, DS.OID authorOID);

    /// <summary>
    /// Unlike the other two overloads, this one returns nothing, so the caller already holds the
    /// OID it passes in.
    /// </summary>
    void ImportFromXml(Dravodor.JalmeZo.ApplicationServer.IO.StreamEx stream, DS.OID parentOID,
        DS.TPropertyTag containerTag, DS.OID newDocumentOID, DS.OID authorOID);
    #endregion

}   // interface IExportImportDocumentXML
