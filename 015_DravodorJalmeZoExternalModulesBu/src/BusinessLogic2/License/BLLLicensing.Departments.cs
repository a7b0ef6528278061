using System.Xml.Serialization;
using System.Reflection;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.License
{
  /// <summary>
  /// Список лицензируемых подразделений - корневых в иерархии
  /// </summary>
  [XmlType(AnonymousType = true, Namespace = "http://www.docserver.example/ApplicationServer/License")]
  [XmlRoot(Namespace = "http://www.docserver.example/ApplicationServer/License", IsNullable = false)]
  [Obfuscation(Feature = "renaming", Exclude = true)]
  public class Departments
  {
    #region Public  Properties
    /// <summary>
    /// подразделение
    /// </summary>
    [XmlElement("Department", IsNullable = true)]
    public Department[] Items { get; set; }
    #endregion
  }
}
