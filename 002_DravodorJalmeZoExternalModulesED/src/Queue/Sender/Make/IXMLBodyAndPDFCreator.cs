/*
 * Builds the XML body and PDF for sending one document to the given route sides, from a chosen
 * PDF-body file and additional file OIDs, returning XMLAndBodyResult; a folder is passed for
 * logging.
 */
using System.Collections.Generic;

using DS;
using Dravodor.JalmeZo.ExternalModules.EDI.Core.MakeXMLDoc.Multiside;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.Make
{
    internal interface IXMLBodyAndPDFCreator
    {
        XMLAndBodyResult CreateXMLBodyAndPDFForSend(RouteSide[] correspondents, OID documentID, OID fileForPDFBody, bool createDocumentNameAsAdditionalFileNames, OID[] additionalFilesIDs,
            IDepartmentInfo depInfo, string uniqFolderForLog);
    }
}
