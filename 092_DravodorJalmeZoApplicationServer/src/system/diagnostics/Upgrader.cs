/*
 * Finds or creates the system.diagnostics section under the root element and passes it to the
 * sources upgrader, returning true if the section was added or the sources step changed anything.
 */
using System.Xml;

namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade.system.diagnostics
{
  internal static class Upgrader
  {
    public static bool Upgrade(XmlDocument xmlDocument)
    {
      bool dirty;
      XmlElement documentElement, systemDiagnosticsXmlElement;

      dirty = false;
      documentElement = xmlDocument.DocumentElement;
      systemDiagnosticsXmlElement = documentElement["system.diagnostics"];

      if (systemDiagnosticsXmlElement == null)
      {
        documentElement.AppendChild(systemDiagnosticsXmlElement = xmlDocument.CreateElement("system.diagnostics"));
        dirty = true;
      }

      // The sources step always runs, even when the section was only just created.
      dirty = dirty | sources.Upgrader.Upgrade(xmlDocument, systemDiagnosticsXmlElement);

      return dirty;
    }
  } /* class Upgrader */
} /* namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade.system.diagnostics */
