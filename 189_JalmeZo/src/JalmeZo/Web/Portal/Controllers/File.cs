/*
 * Maps a file element whose srv, type and usr_name attributes describe it, while the element's
 * text content holds the file identifier.
 */
using System;
using System.Xml.Serialization;

namespace JalmeZo.Web.Portal.Controllers
{
    [Serializable]
    public class File
    {
        [XmlAttribute("srv")]
        public string Srv { get; set; }
        [XmlAttribute("type")]
        public string Type { get; set; }
        [XmlAttribute("usr_name")]
        public string UsrName { get; set; }
        [XmlText()]
        public string FileID { get; set; }
    }
}
