/*
 * Fills a Word template for an object through the business-logic module's IWordTemplateManager and
 * saves the result as a new attachment on that object. The attachment name is the template's
 * stored file name or, failing that, its display name plus ".docx". After the attachment record is
 * created, the filled stream is rewound and copied into the attachment's binary data stream, and
 * the filled stream is disposed in the finally block.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.WordTemplates;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.TemplateLibrary;
using System.IO;
using DS;

namespace JalmeZo.Web.Attachment.Helpers {
    /// <summary>
    /// Pomocna trieda pre vkladanie sablony
    /// </summary>
    internal class InsertTemplateHelper{

        IJalmeZoSession Session;

        /// <summary>
        /// Parametricky konstruktor pre vkladanie sablony
        /// </summary>
        /// <param name="session">Sesia</param>
        public InsertTemplateHelper(IJalmeZoSession session) {
            Session = session;
        }
        /// <summary>
        /// Vlozi atachment zo sablony
        /// </summary>
        /// <param name="ObjectOID">Do ktoreho oid pridame atachment</param>
        /// <param name="templateOID">OID Sablony, ktoru budeme pouzivat</param>
        public void InsertAttachmentFromTemplate(DS.OID ObjectOID, DS.OID templateOID) {
            // The filled stream is obtained before the try, so if FillTemplate throws, the finally
            // block has no stream to dispose.
            Stream s = StreamAccessOptimizer.WrapStream(((IWordTemplateManager)Session.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(IWordTemplateManager).FullName)).FillTemplate(ObjectOID, templateOID, PropertyTag.Empty, default(DS.TableRestriction)));
            try {
                string name = string.Empty;

                ObjectProperty[] props = Session.ObjectDataManager.GetProperties(templateOID, ReportWinWord.Attributes.TemplateFileName.Tag);
                // The stored file name is used only when the first returned property carries the
                // TemplateFileName tag; otherwise a template displayed as "Offer" gives
                // "Offer.docx".
                if (props != null && props[0].PropertyTag.IsEquals(ReportWinWord.Attributes.TemplateFileName.Tag))
                    name = props[0].Value.GetstrVal();
                else name = Session.ObjectDataManager.GetObjectDisplayName(templateOID) + ".docx";

                Attach a = new Attach(name);
                // The attachment must exist before its data is written, because the binary stream
                // is opened through a.ID.
                a.CreateAttach(Session.Session, ObjectOID, false);
                using (Stream stream = StreamAccessOptimizer.WrapStream(Session.ObjectDataManager.UpdateBinaryStream(a.ID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.ReadAndWrite))) {
                    // Rewinds the filled stream so the copy starts at its first byte, wherever
                    // filling left the position.
                    s.Position = 0;
                    Dravodor.TemplateLibrary.StreamCopy.Copy(s, stream);
                }
            }
            finally {
                if (s != null)
                    s.Dispose();
            }
        }
    }
}
