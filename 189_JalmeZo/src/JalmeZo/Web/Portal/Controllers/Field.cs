/*
 * Maps a field element: the tag attribute names it, and its inner text holds the value.
 */
using System;
using System.Xml.Serialization;

namespace JalmeZo.Web.Portal.Controllers
{
    [Serializable]
    public class Field
    {
        [XmlAttribute("tag")]
        public string Tag { get; set; }
        [XmlText()]
        public string Value { get; set; }
    }
}
