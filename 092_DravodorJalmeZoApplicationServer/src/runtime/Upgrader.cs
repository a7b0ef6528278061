/*
 * Finds or creates the runtime section under the root element, then hands it to the gcServer and
 * assembly-binding upgraders, returning true if any step changed the document.
 */
using System.Xml;

namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade.runtime
{
  internal static class Upgrader
  {
    public static bool Upgrade(XmlDocument xmlDocument)
    {
      bool dirty;
      XmlElement documentElement, runtimeXmlElement;

      dirty = false;
      documentElement = xmlDocument.DocumentElement;
      runtimeXmlElement = documentElement["runtime"];

      if (runtimeXmlElement == null)
      {
        documentElement.AppendChild(runtimeXmlElement = xmlDocument.CreateElement("runtime"));
        dirty = true;
      }

      // Using | rather than || makes both upgraders run whatever the earlier results were.
      dirty = dirty | GCUpgrader.Upgrade(xmlDocument, runtimeXmlElement) |
                      assemblyBinding.Upgrader.Upgrade(xmlDocument, runtimeXmlElement);

      return dirty;
    }
  } /* class Upgrader */
} /* namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade.runtime */
