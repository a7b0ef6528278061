/*
 * Ensures the system.diagnostics sources element holds a source entry for each name in a fixed
 * list of trace source names. A name already present is left exactly as it is, including its
 * switch and listeners. A missing one is created with listeners named File and Console and, where
 * given, a switchValue attribute. The result is true when the sources element or any source was
 * added.
 */
using System;
using System.Xml;

namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade.system.diagnostics.sources
{
  internal static class Upgrader
  {
    public static bool Upgrade(XmlDocument xmlDocument, XmlElement systemDiagnosticsXmlElement)
    {
      bool dirty;
      XmlElement sourcesXmlElement;

      dirty = false;
      sourcesXmlElement = systemDiagnosticsXmlElement["sources"];

      if (sourcesXmlElement == null)
      {
        systemDiagnosticsXmlElement.AppendChild(sourcesXmlElement = xmlDocument.CreateElement("sources"));
        dirty = true;
      }

      // Only the FullDataSearch source is created with a switch value, Verbose; the others get no
      // switchValue attribute.
      _ValidateSource(sourcesXmlElement, ref dirty, "Dravodor.JalmeZo.ApplicationServer", null);
      _ValidateSource(sourcesXmlElement, ref dirty, "Dravodor.JalmeZo.ApplicationServer.Licensing", null);
      _ValidateSource(sourcesXmlElement, ref dirty, "Dravodor.JalmeZo.ApplicationServer.Licensing.TrialModeLicenseTermsGuard", null);
      _ValidateSource(sourcesXmlElement, ref dirty, "Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment", null);
      _ValidateSource(sourcesXmlElement, ref dirty, "Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.FullDataSearch", "Verbose");
      _ValidateSource(sourcesXmlElement, ref dirty, "Dravodor.JalmeZo.ApplicationServer.Events", null);
      _ValidateSource(sourcesXmlElement, ref dirty, "Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment", null);
      _ValidateSource(sourcesXmlElement, ref dirty, "Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers", null);
      _ValidateSource(sourcesXmlElement, ref dirty, "Dravodor.JalmeZo.ApplicationServer.Messaging", null);

      return dirty;
    }

    /// <summary>
    /// Adds an add element with the given name under the source's listeners element, creating
    /// listeners first if needed; the lookup for an existing listener runs only when listeners was
    /// already present.
    /// </summary>
    private static void _AppendListenerToSource(ref bool dirty, XmlElement sourceXmlElement, string listenerName)
    {
      XmlDocument xmlDocument;
      XmlElement listenersXmlElement, listenerXmlElement;

      xmlDocument = sourceXmlElement.OwnerDocument;
      listenersXmlElement = sourceXmlElement["listeners"];
      listenerXmlElement = null;

      if (listenersXmlElement == null)
      {
        listenersXmlElement = xmlDocument.CreateElement("listeners");
        sourceXmlElement.AppendChild(listenersXmlElement);
        dirty = true;
      }
      else
        listenerXmlElement = (XmlElement)sourceXmlElement.SelectSingleNode("add[@name='" + listenerName + "']");

      if (listenerXmlElement == null)
      {
        listenerXmlElement = xmlDocument.CreateElement("add");
        listenerXmlElement.SetAttribute("name", listenerName);
        listenersXmlElement.AppendChild(listenerXmlElement);
        dirty = true;
      }
    }

    private static void _ValidateSource(XmlElement sourcesXmlElement, ref bool dirty, string sourceName, string switchValue)
    {
      XmlElement sourceXmlElement;

      // Lookup is by the name attribute on direct source children, and any match ends the method
      // without changes.
      sourceXmlElement = (XmlElement)sourcesXmlElement.SelectSingleNode("source[@name='" + sourceName + "']");

      if (sourceXmlElement != null)
        return;

      XmlDocument xmlDocument;

      xmlDocument = sourcesXmlElement.OwnerDocument;
      sourceXmlElement = xmlDocument.CreateElement("source");
      sourceXmlElement.SetAttribute("name", sourceName);

      if (switchValue != null)
        sourceXmlElement.SetAttribute("switchValue", switchValue);

      // Listeners are attached before the source is appended to sources; because the source is
      // new, listeners is always created here.
      _AppendListenerToSource(ref dirty, sourceXmlElement, "File");
      _AppendListenerToSource(ref dirty, sourceXmlElement, "Console");

      sourcesXmlElement.AppendChild(sourceXmlElement);

      // Set unconditionally, because a new source was added.
      dirty = true;
    }
  } /* class Upgrader */
} /* namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade.system.diagnostics.sources */
