/*
 * Makes sure the runtime element has a gcServer child with enabled="true", creating the element or
 * the attribute when missing, and reports whether anything was added or changed.
 */
using System.Xml;

namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade.runtime
{
  internal static class GCUpgrader
  {
    public static bool Upgrade(XmlDocument xmlDocument, XmlElement runtimeXmlElement)
    {
      bool dirty;
      XmlElement gcServerXmlElement;

      dirty = false;
      gcServerXmlElement = runtimeXmlElement["gcServer"];

      if (gcServerXmlElement == null)
      {
        runtimeXmlElement.AppendChild(gcServerXmlElement = xmlDocument.CreateElement("gcServer"));
        dirty = true;
      }

      XmlAttribute enabledXmlAttribute;

      enabledXmlAttribute = gcServerXmlElement.Attributes["enabled"];

      if (enabledXmlAttribute == null)
      {
        enabledXmlAttribute = xmlDocument.CreateAttribute("enabled");
        gcServerXmlElement.Attributes.Append(enabledXmlAttribute);
        dirty = true;
      }

      // The comparison is exact, so an existing value of "True" is rewritten to "true" and counts
      // as a change; a newly created attribute starts empty and so is always marked.
      enabledXmlAttribute.Value = Utilities.ChangeString(enabledXmlAttribute.Value, "true", ref dirty);

      return dirty;
    }
  } /* class GCUpgrader */
} /* namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade.runtime */
