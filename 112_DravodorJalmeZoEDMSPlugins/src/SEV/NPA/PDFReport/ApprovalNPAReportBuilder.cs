/*
 * Produces the approval report PDF for an NPA document and returns its path. Build reads nine
 * document properties in a single call. It then follows the document's owner to that employee's
 * department and reads the department's organization name, using the same IObjectDataManager for
 * each lookup. Missing required values throw, while the content and state registration values fall
 * back to defaults. The gathered values and a path inside destFolder are then passed to
 * ApprovalNPAReport.
 */
using System;
using System.IO;

using OID = DS.OID;
using TPropertyTag = DS.TPropertyTag;
using TPropertyTagExtensions = DS.TPropertyTagExtensions;
using OIDExtensions = DS.OIDExtensions;
using ObjectProperty = DS.ObjectProperty;

using ObjectDataManagmentPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using EmployeeAttributes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes;
using NPAAttributes = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.NPADocument.Attributes;
using MailingAttributes = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.Integration;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV.NPA.PDFReport
{
    class ApprovalNPAReportBuilder
    {
        #region private members

        /// <summary>
        /// This data manager is used for every property lookup here and is also passed on to
        /// ApprovalNPAReport.
        /// </summary>
        private IObjectDataManager _Obj;

        #endregion
        #region constructor

        public ApprovalNPAReportBuilder(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }

        #endregion
        #region publci methods

        /// <summary>
        /// Returns the full path of the PDF. approvalStatus and expertiseInfo are not read here and
        /// only pass through to the report.
        /// </summary>
        public string Build(OID documentID, ExternalModules.EDMS.SEV.NPAStatus approvalStatus, ExternalModules.EDMS.SEV.ExpertiseInfo expertiseInfo, string destFolder)
        {
            // The result is read by position: index i belongs to the i-th tag requested here.
            // Reordering or inserting tags means changing every index below.
            ObjectProperty[] properties = _Obj.GetProperties(
                documentID,
                new TPropertyTag[] { 
                    NPAAttributes.DocumentName.Tag, 
                    NPAAttributes.CreationRequestDate.Tag, 
                    NPAAttributes.Content.Tag,
                    NPAAttributes.NPAGuid.Tag,
                    NPAAttributes.NPAStage.Tag,
                    NPAAttributes.URN.Tag,
                    ObjectDataManagmentPropertyTags.ObjectOwnerOID,
                    NPAAttributes.StateRegDate.Tag,
                    NPAAttributes.StateRegNumber.Tag});

            // A null result means the document could not be read. It is reported as
            // ObjectNotExists with the OID as text.
            if (properties == null)
            {
                throw new ObjectNotExists(OIDExtensions.ToStringRepresentation(documentID));
            }

            // A slot whose tag differs from the requested one counts as missing. For required
            // values, this throws an ApplicationException that names the expected tag.
            if (!TPropertyTagExtensions.IsEquals(properties[0].PropertyTag, NPAAttributes.DocumentName.Tag))
            {
                throw new ApplicationException("DocumentName.Tag " + TPropertyTagExtensions.ToStringRepresentation(NPAAttributes.DocumentName.Tag) + " not found");
            }

            string documentName = properties[0].Value.GetstrVal();

            if (!TPropertyTagExtensions.IsEquals(properties[1].PropertyTag, NPAAttributes.CreationRequestDate.Tag))
            {
                throw new ApplicationException("CreationRequestDate.Tag " + TPropertyTagExtensions.ToStringRepresentation(NPAAttributes.CreationRequestDate.Tag) + " not found");
            }

            // The stored time is a Windows file time (100-nanosecond ticks), converted here to a
            // local DateTime.
            DateTime creationRequestDate = DateTime.FromFileTime(properties[1].Value.GettVal()).ToLocalTime();

            // Content is optional. If its slot does not match, the report gets an empty string.
            string documentContent = string.Empty;

            if(TPropertyTagExtensions.IsEquals(properties[2].PropertyTag, NPAAttributes.Content.Tag))
            {
                documentContent = properties[2].Value.GetstrVal();
            }

            if (!TPropertyTagExtensions.IsEquals(properties[3].PropertyTag, NPAAttributes.NPAGuid.Tag))
            {
                throw new ApplicationException("NPAGuid.Tag " + TPropertyTagExtensions.ToStringRepresentation(NPAAttributes.NPAGuid.Tag) + " not found");
            }

            string npaId = properties[3].Value.GetstrVal();

            if (!TPropertyTagExtensions.IsEquals(properties[4].PropertyTag, NPAAttributes.NPAStage.Tag))
            {
                throw new ApplicationException("NPAStage.Tag " + TPropertyTagExtensions.ToStringRepresentation(NPAAttributes.NPAStage.Tag) + " not found");
            }

            int npaStage = properties[4].Value.GetlVal();

            if (!TPropertyTagExtensions.IsEquals(properties[5].PropertyTag, NPAAttributes.URN.Tag))
            {
                throw new ApplicationException("URN.Tag " + TPropertyTagExtensions.ToStringRepresentation(NPAAttributes.URN.Tag) + " not found");
            }

            string npaURN = properties[5].Value.GetstrVal();

            if (!TPropertyTagExtensions.IsEquals(properties[6].PropertyTag, ObjectDataManagmentPropertyTags.ObjectOwnerOID))
            {
                throw new ApplicationException("ObjectOwnerOID " + TPropertyTagExtensions.ToStringRepresentation(ObjectDataManagmentPropertyTags.ObjectOwnerOID) + " not found");
            }

            // The owner OID starts a second chain of lookups: owner employee, then that employee's
            // department, then the department's organization name.
            OID userOwnerID = properties[6].Value.GetoidVal();

            ObjectProperty[] userProperties = _Obj.GetProperties(
                userOwnerID,
                new TPropertyTag[]
                {
                    EmployeeAttributes.Department.Tag
                });

            // Each step in the chain fails separately. A null result becomes ObjectNotExists, and
            // a missing attribute becomes an ApplicationException that names both the tag and the
            // object.
            if (userProperties == null)
            {
                throw new ObjectNotExists("userOwnerID: " + OIDExtensions.ToStringRepresentation(userOwnerID));
            }

            if (!TPropertyTagExtensions.IsEquals(userProperties[0].PropertyTag, EmployeeAttributes.Department.Tag))
            {
                throw new ApplicationException("Department property " + TPropertyTagExtensions.ToStringRepresentation(EmployeeAttributes.Department.Tag)  + " not found in user " + OIDExtensions.ToStringRepresentation(userOwnerID));
            }

            OID departmentID = userProperties[0].Value.GetoidVal();

            ObjectProperty[] departmentProperties = _Obj.GetProperties(
                departmentID,
                new TPropertyTag[]
                {
                   MailingAttributes.FromOrgName.Tag
                });

            if (departmentProperties == null)
            {
                throw new ObjectNotExists("department " + OIDExtensions.ToStringRepresentation(departmentID));
            }

            if (!TPropertyTagExtensions.IsEquals(departmentProperties[0].PropertyTag, MailingAttributes.FromOrgName.Tag))
            {
                throw new ApplicationException("Department property SEV.Integration.FromOrgName " + TPropertyTagExtensions.ToStringRepresentation(MailingAttributes.FromOrgName.Tag) + " not found for department " + OIDExtensions.ToStringRepresentation(departmentID));
            }

            // The state registration fields are optional. Without them, the report receives an
            // empty number and DateTime.MinValue.
            string stateRegNumber = string.Empty;
            DateTime stateRegDate = DateTime.MinValue;
            if (TPropertyTagExtensions.IsEquals(properties[7].PropertyTag, NPAAttributes.StateRegDate.Tag))
            {
                stateRegDate = DateTime.FromFileTime(properties[7].Value.GettVal()).ToLocalTime();
            }

            if (TPropertyTagExtensions.IsEquals(properties[8].PropertyTag, NPAAttributes.StateRegNumber.Tag))
            {
                stateRegNumber = properties[8].Value.GetstrVal();
            }

            // This reads the department slot that was checked against FromOrgName above, so it
            // cannot be a different attribute.
            string fromOrgName = departmentProperties[0].Value.GetstrVal();

            // The file name is a fixed text followed by the URN and ".pdf". Example: URN X-1 gives
            // "<fixed text> X-1.pdf" inside destFolder. Two builds for the same URN in the same
            // folder therefore use the same path.
            string documentFilePath = System.IO.Path.Combine(destFolder, string.Format("Довідка про проходження НПА {0}.pdf", npaURN));


            // Every gathered value, including the optional defaults, is passed to the report
            // together with the target path. The method then returns that path.
            ApprovalNPAReport report = new ApprovalNPAReport(_Obj);
            report.Build(
                documentFilePath,
                documentName,
                fromOrgName,
                creationRequestDate,
                npaURN,
                npaId,
                documentContent,
                npaStage,
                approvalStatus,
                expertiseInfo,
                stateRegNumber,
                stateRegDate);

            return documentFilePath;
        }

        #endregion
    }
}
