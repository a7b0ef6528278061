// The members of the "EDMS" module's XML exchange interface that its callers (224 BrimeTro.Plugin FirstStartInitialization,
// and 112's SelectEmployeeFormNew and MessagesContainerForm) use and the part's declaration lacks: turn on and off the trigger
// that imports the exchange XML documents arriving by e-mail for one user, and export a document's XML with its message id.
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.ExportImportDocumentXML;

public partial interface IExportImportDocumentXML
{
    /// <summary>Attaches the user to the trigger that imports exchange XML documents from the e-mail the user receives.</summary>
    void ApplyXMLExchangeTriggerForUser(DS.OID userOID);

    /// <summary>Detaches the user from that trigger.</summary>
    void CancelXMLExchangeTriggerForUser(DS.OID userOID);

    /// <summary>The document's exchange XML and the id of the message it carries.</summary>
    Dravodor.JalmeZo.ExternalModules.EDMS.ExportImportDocumentXML.XMLInfo ExportToXml2(DS.OID documentOID);
}
