/*
 * Maps a license XML fragment for XmlSerializer: a Departments root holds Department elements,
 * each with a name attribute and AddressPrefix child elements whose text becomes
 * AdressPrefix.Text. All types are partial, so other declarations may add members.
 */
namespace Dravodor.JalmeZo.VelveLin.Interfaces.License
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.licensing.example/JalmeZo/ApplicationServer/License", IsNullable=false)]
    [System.Reflection.Obfuscation(Exclude=true, Feature="renaming")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.licensing.example/JalmeZo/ApplicationServer/License")]
    public partial class Departments
    {
        
        /// <summary>
        /// With no array wrapper attribute, each item is written as a repeated Department element
        /// directly under the root. IsNullable lets a null item appear as an element marked
        /// xsi:nil.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Department", IsNullable=true)]
        public Department[] Items
        {
            get;
            set;
        }
    }

    [System.Reflection.Obfuscation(Exclude=true, Feature="renaming")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.licensing.example/JalmeZo/ApplicationServer/License")]
    public partial class Department
    {
        
        [System.Xml.Serialization.XmlElementAttribute("AddressPrefix", IsNullable=true)]
        public AdressPrefix[] AdressPrefixes
        {
            get;
            set;
        }

        /// <summary>
        /// Serialized as an attribute named "name", not as a child element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name")]
        public string Name
        {
            get;
            set;
        }
    }

    [System.Reflection.Obfuscation(Exclude=true, Feature="renaming")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.licensing.example/JalmeZo/ApplicationServer/License")]
    public partial class AdressPrefix
    {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Text
        {
            get;
            set;
        }
    }


}
