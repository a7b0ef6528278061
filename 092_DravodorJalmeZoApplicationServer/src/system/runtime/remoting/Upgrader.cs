/*
 * Rewrites the type attribute of the server channel sink provider whose id is Channel Sink
 * Provider to a fixed type name from this application's assembly.
 */
using System.Xml;

namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade.system.runtime.remoting
{
  internal static class Upgrader
  {
    public static bool Upgrade(XmlDocument xmlDocument)
    {
      XmlElement providerXmlElement;

      providerXmlElement = xmlDocument.SelectSingleNode("/configuration/system.runtime.remoting/channelSinkProviders/serverProviders/provider[@id='Channel Sink Provider']") as XmlElement;

      // With no provider entry nothing is created; the section is left as it is and no change is
      // reported.
      if (providerXmlElement == null)
        return false;

      bool dirty;

      dirty = false;

      XmlAttribute typeXmlAttribute;

      typeXmlAttribute = providerXmlElement.Attributes["type"];
      // dirty becomes true only when the stored type string differs from the fixed one.
      typeXmlAttribute.Value = Utilities.ChangeString(typeXmlAttribute.Value, "Dravodor.JalmeZo.ApplicationServer.Remoting.ChannelSinkProvider, Dravodor.JalmeZo.ApplicationServer, Culture=neutral, PublicKeyToken=b32294fdd37a99e1", ref dirty);

      return dirty;
    }
  } /* class Upgrader */
} /* namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade.system.runtime.remoting */
