
/*
 * Holds one department's resolved integration settings; values are set once by the constructor and
 * cannot be changed from outside.
 */
namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Department
{
    internal class DepartmentInfo : IDepartmentInfo
    {
        public DepartmentInfo(DS.OID id, string name, string url, string token, DS.OID incomingDocumentsVchasnoOID)
        {
            ID = id; Name = name; URL = url; Token = token; IncomingDocumentsVchasnoOID = incomingDocumentsVchasnoOID;
        }
        public DS.OID ID { get; private set; }
        public string URL { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// Filled from the department's VchasnoInboxFolder property by DepartmentFactory.
        /// </summary>
        public DS.OID IncomingDocumentsVchasnoOID { get; private set; }
        public string Token { get; private set; } // токен вчасно.эдо
    }
}
