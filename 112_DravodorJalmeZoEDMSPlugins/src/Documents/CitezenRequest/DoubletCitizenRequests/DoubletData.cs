/*
 * Holds one citizen request for the duplicate-request grid: its object id, registration number,
 * name and content. All four values are set by the constructor, and the shown code only reads them
 * afterwards.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.CitezenRequest.DoubletCitizenRequests
{
    public class DoubletData
    {
        public DoubletData(DS.OID citizenRequestOID, string regNum, string name, string content)
        {
            this.CitizenRequestOID = citizenRequestOID;
            this.RegNum = regNum;
            this.Name = name;
            this.Content = content;
        }
        public DS.OID CitizenRequestOID { get; private set; }
        public string RegNum { get; private set; }
        public string Name { get; private set; }
        public string Content { get; private set; }
    }
}
