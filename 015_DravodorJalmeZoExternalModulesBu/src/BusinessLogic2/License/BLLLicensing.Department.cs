using System.Xml.Serialization;
using System.Reflection;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.License
{
  /// <summary>
  /// подразделение
  /// </summary>
  [XmlType(AnonymousType = true, Namespace = "http://www.docserver.example/ApplicationServer/License")]
  [Obfuscation(Feature = "renaming", Exclude = true)]
  public class Department
  {
    /// <summary>
    /// Имя подразделения
    /// </summary>
    [XmlText]
    public string Name { get; set; }
  }
}
