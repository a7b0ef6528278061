/*
 * Author describes a document author as an organization of signers, a private person and an
 * outgoing number. ExtractAuthorsPersons collects the author's names into a list supplied by the
 * caller. AuthorOutNumber only wraps the registration number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Сведения об авторе документа
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Author
    {
        /// <summary>
        /// 	Сведения об организации, которая является адресатом документа
        /// </summary>
        public TypeOrganization_OPerson_Sign Organization { get; set; }

        /// <summary>
        /// Сведения о лице, которое является адресатом документа
        /// </summary>
        public PrivatePerson PrivatePerson { get; set; }

        /// <summary>
        /// Сведения о входящем исходящем документе
        /// </summary>
        public AuthorOutNumber OutNumber { get; set; }

        /// <summary>
        /// Appends without clearing or removing duplicates: the private person's name comes first,
        /// then each official person's name in array order.
        /// </summary>
        public void ExtractAuthorsPersons(IList<string>resultList)
        {
 	        // Here only a null Value is skipped, so an empty or blank private-person name is still
 	        // added, unlike the official persons below.
 	        if(this.PrivatePerson != null && this.PrivatePerson.Name != null && this.PrivatePerson.Name.Value != null)
            {
                resultList.Add(this.PrivatePerson.Name.Value);
            }

            if(this.Organization != null && this.Organization.OfficialPerson != null)
            {
                foreach(OfficialPerson_Sign officialPerson in this.Organization.OfficialPerson)
                {
                    // Official persons with no Name or a blank Value are skipped.
                    if(officialPerson.Name != null && string.IsNullOrWhiteSpace(officialPerson.Name.Value) == false)
                    {
                        resultList.Add(officialPerson.Name.Value);
                    }

                }
            }
        }
    }

    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")] 
    public class AuthorOutNumber
    {
        /// <summary>
        /// регистрационный номер документа
        /// </summary>
       public RegNumber RegNumber { get; set; }
    }
}
