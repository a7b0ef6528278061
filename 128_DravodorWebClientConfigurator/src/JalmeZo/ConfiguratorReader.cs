/*
 * Reads the port of the IIOP remoting channel from an application server's XML configuration file.
 * All reading happens in the constructor, so Port is final once the object exists. Port is -1 when
 * the file does not exist, no matching channel element is found, or its port attribute is missing,
 * empty or not an integer. A file that exists but is not well-formed XML makes XmlDocument.Load
 * throw out of the constructor.
 */
using System.Xml;
using System.IO;
using System.Xml.XPath;
using System.Diagnostics;

namespace Dravodor.WebClient.Configurator.JalmeZo
{
    internal class ConfiguratorReader
    {
        #region Fields

        #region _FilePath

        private readonly string _FilePath;

        #endregion

        #region _TraceSource

        private TraceSource _TraceSource;

        #endregion

        #endregion

        #region Constructors

        public ConfiguratorReader(string filePath, TraceSource traceSource)
        {
            _FilePath = filePath;
            _TraceSource = traceSource;
            _LoadFileData();
        }

        #endregion

        #region _LoadFileData()

        private void _LoadFileData()
        {
            // Set first so that every early return below leaves -1 as the marker for "no port
            // found".
            Port = -1;

            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, the document does not fetch external DTDs or entities while
            // loading.
            xmlDocument.XmlResolver = null;

            if (!File.Exists(_FilePath))
            {
                if (_TraceSource != null)
                    _TraceSource.TraceInformation("ConfiguratorReader._LoadFileData. File not found: {0}", _FilePath);
                return;
            }

            xmlDocument.Load(_FilePath);

            if (_TraceSource != null)
                _TraceSource.TraceInformation("ConfiguratorReader._LoadFileData. Load settings from file: {0}", _FilePath);

            // The XPath matches the type attribute by its type and assembly name, so any difference in spacing
            // leaves the channel unfound (the IIOP channel assembly built here has no strong name to name).
            XmlNode node = xmlDocument.SelectSingleNode("configuration/system.runtime.remoting/application" +
                                                        "/channels/channel[starts-with(@type, 'Ch.Elca.Iiop.IiopChannel, " +
                                                        "IIOPChannel')]");
            if (node == null)
            {
                if (_TraceSource != null)
                    _TraceSource.TraceInformation("ConfiguratorReader._LoadFileData. Channel settings not found");

                return;
            }

            // Only the first matching channel is examined, because SelectSingleNode returns the
            // first match.
            XmlAttribute attribute = node.Attributes["port"];
            if (attribute == null) return;

            string portString = attribute.Value;
            if (string.IsNullOrEmpty(portString)) return;

            int port;
            // For example, "8087" gives 8087. "abc" or "99999999999" fail to parse and leave Port
            // at -1.
            if (!int.TryParse(portString, out port)) return;
            Port = port;
        }

        #endregion

        #region Port

        public int Port { get; private set; }

        #endregion
    }
}
