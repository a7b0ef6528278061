/*
 * Reads remoting channel definitions from an XML configuration file and turns them into
 * ChannelInfo objects. Load must be called before GetChannelsInfo. Each channel element under
 * system.runtime.remoting/application/channels becomes one entry. Its name and port attributes
 * fill DisplayName and Port, and every other attribute becomes a "name = value" string in
 * AdditionalParameters.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ApplicationServer.Remoting.ChannelsConfigurationReaders
{
	public class AppConfigsChannelConfigurationReader : IConfigurationReader
	{
		XmlDocument _AppConfigXml;

		public AppConfigsChannelConfigurationReader()
		{
			_AppConfigXml = new XmlDocument();
			// With no resolver, Load does not fetch external DTDs or entities that the file refers
			// to.
			_AppConfigXml.XmlResolver = null;
		}

		public void Load(string path)
		{
			_AppConfigXml.Load(path);
		}

		public ChannelInfo[] GetChannelsInfo()
		{
			// The leading // matches this path anywhere in the document. If the section is absent,
			// the list is empty and an empty array is returned.
			XmlNodeList xmlChannelInfoNodes = _AppConfigXml.SelectNodes("//system.runtime.remoting/application/channels/channel");

			List<ChannelInfo> retval = new List<ChannelInfo>();
			List<string> creationStrings = new List<string>();
			
			foreach (XmlNode xmlChannelInfoNode in xmlChannelInfoNodes)
			{
				ChannelInfo channelInfo = new ChannelInfo();


				//ref="ServerRouter" bindTo="127.0.0.1" port="50502"
				bool addIt = false;
				// One list serves every node. ToArray copies it into each ChannelInfo, so clearing
				// it here leaves earlier entries intact.
				creationStrings.Clear();
				
				foreach (XmlAttribute attrib in xmlChannelInfoNode.Attributes)
				{
					if (attrib.Name == "name")
					{
						channelInfo.DisplayName = attrib.Value;
						addIt = true;
					}
					else
					{
						if (attrib.Name == "port")
						{
							// A non-numeric port such as "abc" makes Convert.ToInt32 throw
							// FormatException, which ends the whole read.
							channelInfo.Port = Convert.ToInt32(attrib.Value);
							addIt = true;
						}
						else
						{
							string attribString = attrib.Name + " = " + attrib.Value;
							creationStrings.Add(attribString);
						}
					}

				}

				if (creationStrings.Count >= 0)
				{
					channelInfo.AdditionalParameters = creationStrings.ToArray();
					addIt = true;
				}
				

				if (addIt == true)
					retval.Add(channelInfo);
			}

			return retval.ToArray();
		}
	}
}
