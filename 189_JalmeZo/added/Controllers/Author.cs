// Written for this build: the "author" element of the portal's Document (Document.AuthorInfo) stands in no part.
// Members are those ReceiveDataController reads (_GetOrCreatePhysicalPerson, _UpdatePhysicalPerson), all text as
// the controller parses them itself; the element names are the members' names in lower case (as "middlename"
// and "postalcode" suggest), since no part gives the portal's schema.
using System;
using System.Xml.Serialization;

namespace JalmeZo.Web.Portal.Controllers
{
    [Serializable]
    public class Author
    {
        [XmlElement("ssn")]
        public string SSN { get; set; }
        [XmlElement("firstname")]
        public string FirstName { get; set; }
        [XmlElement("lastname")]
        public string LastName { get; set; }
        [XmlElement("middlename")]
        public string Middlename { get; set; }
        [XmlElement("email")]
        public string Email { get; set; }
        [XmlElement("phone")]
        public string Phone { get; set; }
        [XmlElement("city")]
        public string City { get; set; }
        [XmlElement("street")]
        public string Street { get; set; }
        [XmlElement("postalcode")]
        public string Postalcode { get; set; }
        [XmlElement("sex")]
        public string Sex { get; set; }
        [XmlElement("birthday")]
        public string Birthday { get; set; }
    }
}
