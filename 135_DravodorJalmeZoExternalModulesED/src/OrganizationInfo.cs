/*
 * Finds the organization a user belongs to and its display name. The constructor asks the object
 * data manager for the user's Organization and Department properties. It takes the organization ID
 * when present and otherwise falls back to the department's ID, and only then looks up a name.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using OID = DS.OID;
using String = System.String;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// класс для хранения информации об организации
    /// </summary>
    public class OrganizationInfo
    {
        /// <summary>
        /// Имя (краткое) организации, в которой работает пользователь
        /// </summary>
        public string OrganizationName { get; private set; }
        /// <summary>
        /// ID - идентификатор организации, в которой работает пользователь
        /// </summary>
        public OID OrganizationID { get; private set; }

        /// <summary>
        /// Конструктор 
        /// </summary>
        /// <param name="session">Контекст сессии</param>
        /// <param name="userID">ИД пользователя</param>
        public OrganizationInfo(ApplicationServer.ISession session, OID userID)
        {
            // Starts as Unspecified so that, if neither property comes back with the expected tag,
            // the ID stays Unspecified and OrganizationName stays null.
            this.OrganizationID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            DS.ObjectProperty[] props = session.ObjectDataManager.GetProperties(
                userID,
                new DS.TPropertyTag[] { 
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Organization.Tag,
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag
                }
            );
            // A null result is reported as a missing user, with the user ID in the message.
            if (props == null) throw new ApplicationException(String.Format("User {0} not exists", userID.ToStringRepresentation()));

            // The organization wins: the department is read only when slot 0 does not carry the
            // Organization tag.
            if (props[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Organization.Tag))
            {
                this.OrganizationID = props[0].Value.GetoidVal();
            }
            else if (props[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag))
            {
                this.OrganizationID = props[1].Value.GetoidVal();
            }

            // The name lookup runs only for a usable ID, so no call is made for an Unspecified
            // one.
            if (!this.OrganizationID.IsEmptyOrUnspecified())
            {
                this.OrganizationName = session.ObjectDataManager.GetObjectDisplayName(this.OrganizationID);
            }
        }
    }
}
