// The member of the "EDMS" module's XML exchange interface that its callers (224 BrimeTro.Plugin FirstStartInitialization,
// and 112's SelectEmployeeFormNew) use and the part's declaration lacks: turns on the trigger that imports the exchange XML
// documents arriving by e-mail for one user.
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.ExportImportDocumentXML;

public partial interface IExportImportDocumentXML
{
    /// <summary>Attaches the user to the trigger that imports exchange XML documents from the e-mail the user receives.</summary>
    void ApplyXMLExchangeTriggerForUser(DS.OID userOID);
}
