/*
 * Reads a document's registration number and registration date from the object data manager and
 * exposes them as read-only properties. Both are required: the constructor throws if either
 * property is missing.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using OID = DS.OID;
using String = System.String;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Регистрационная информация
    /// </summary>
    public class RegistrationInfo
    {
        public string RegNumber { get; private set; }
        public DateTime RegDate { get; private set; }

        public RegistrationInfo(ApplicationServer.ISession session, OID documentID)
        {
            DS.ObjectProperty[] props = session.ObjectDataManager.GetProperties(
                documentID,
                new DS.TPropertyTag[] { 
                    BusinessLogic.Registration.Schema.Document.Attributes.RegNumber.Tag,  
                    BusinessLogic.Registration.Schema.Document.Attributes.RegDate.Tag
                }
            );
            // A null result means the document could not be read, reported as ObjectNotExist.
            if (props == null) throw new ObjectNotExist();

            // Slot 0 must carry the RegNumber tag and slot 1 the RegDate tag; a mismatch throws
            // ApplicationException naming the document.
            if (props[0].PropertyTag.IsEquals(BusinessLogic.Registration.Schema.Document.Attributes.RegNumber.Tag))
            {
                this.RegNumber = props[0].Value.GetstrVal();
            }
            else throw new ApplicationException(String.Format("Document {0} has no RegNumber property", documentID.ToStringRepresentation()));

            if (props[1].PropertyTag.IsEquals(BusinessLogic.Registration.Schema.Document.Attributes.RegDate.Tag))
            {
                // The stored value is interpreted as a Windows file time and converted to local
                // time.
                this.RegDate = DateTime.FromFileTime(props[1].Value.GettVal()).ToLocalTime();
            }
            else throw new ApplicationException(String.Format("Document {0} has no RegDate property", documentID.ToStringRepresentation()));

        }
    }
}
