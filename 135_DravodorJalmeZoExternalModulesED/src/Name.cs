/*
 * Holds a person's name as one XML element: the display name as text, with secname, firstname and
 * fathersname as attributes. It is filled either by XML deserialization or, through the second
 * constructor, from the user object in the object data manager. That constructor also fills the
 * internal department and position values, which XmlIgnore keeps out of the XML. IsValid reports
 * whether any name part ended up non-blank.
 */
using System;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using String = System.String;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Фамилия и имя представляемого лица
    /// </summary>
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Name
    {
        /// не сериализуем, так как AdditionalInfo зависимые свойства нужны только для создания сообщения после которого сообщение передается по технологии и сериализуется
        [System.Xml.Serialization.XmlIgnore]
        internal string UserDepartmentName { get; set; }
        /// не сериализуем, так как AdditionalInfo зависимые свойства нужны только для создания сообщения после которого сообщение передается по технологии и сериализуется
        [System.Xml.Serialization.XmlIgnore]
        internal string UserPosition { get; set; }
        /// не сериализуем, так как AdditionalInfo зависимые свойства нужны только для создания сообщения после которого сообщение передается по технологии и сериализуется
        [System.Xml.Serialization.XmlIgnore]
        internal DS.OID UserDepartment { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; this one leaves every field
        /// null.
        /// </summary>
        public Name()
        {
        }

        /// <summary>
        /// Reads the user's name parts, department and position in one GetProperties call, then
        /// resolves the department and position objects to display names with further calls.
        /// </summary>
        public Name(IObjectDataManager obj, DS.OID userID)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            // An empty or unspecified ID is rejected before the data manager is queried.
            if (userID.IsEmptyOrUnspecified())
            {
                throw new ArgumentException("userID", "userID");
            }

            // The results are read by position, so the tag order here must match the indices 0 to
            // 5 used below.
            DS.ObjectProperty[] props = obj.GetProperties(userID, new DS.TPropertyTag[] 
            { 
                ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, 
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Human.Attributes.FisrtName.Tag, 
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Human.Attributes.SecondName.Tag, 
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Human.Attributes.LastName.Tag,
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag,
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Position.Tag 
            });
            // A null result is taken to mean the user does not exist.
            if (props == null) throw new ApplicationException(String.Format("User ID={0} not exists", userID.ToStringRepresentation()));

            // Each slot is used only if its tag equals the one requested at that index; otherwise
            // the matching field stays null.
            if (props[0].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
            {
                this.Value = props[0].Value.GetstrVal();
            }
            if (props[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Human.Attributes.FisrtName.Tag))
            {
                this.firstname = props[1].Value.GetstrVal();
            }
            // The SecondName tag fills fathersname and the LastName tag fills secname.
            if (props[2].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Human.Attributes.SecondName.Tag))
            {
                this.fathersname = props[2].Value.GetstrVal();
            }
            if (props[3].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Human.Attributes.LastName.Tag))
            {
                this.secname = props[3].Value.GetstrVal();
            }

            if (props[4].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag))
            {
                // The department ID is kept along with its display name, while for the position
                // only the display name is kept.
                this.UserDepartment = props[4].Value.GetoidVal();
                this.UserDepartmentName = obj.GetObjectDisplayName(this.UserDepartment);
            }
            if (props[5].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Position.Tag))
            {
                var positionID = props[5].Value.GetoidVal();
                this.UserPosition = obj.GetObjectDisplayName(positionID);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string secname { get; set; }


        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string firstname { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fathersname { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }

        /// <summary>
        /// метод проверяет что имя корректно десериализовано
        /// </summary>
        /// <returns>true - если все нормально</returns>
        public bool IsValid()
        {
            // Any one non-blank part makes the name valid. For example, a Value of spaces with a
            // non-blank secname returns true, while all four parts null or whitespace reach the
            // final false.
            if (!string.IsNullOrWhiteSpace(this.Value)) return true;

            if (
                !string.IsNullOrWhiteSpace(this.firstname)
                || !string.IsNullOrWhiteSpace(this.secname)
                || !string.IsNullOrWhiteSpace(this.fathersname)
                ) return true;

            return false;
        }
    }
}
