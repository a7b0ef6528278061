/*
 * Reads and rewrites the JalmeZoServerPort and JalmeZoServerMachineName values in a web
 * application's configuration file. LoadSettings fills the fields directly from the file and
 * clears the dirty flag. The public setters mark the object dirty only when a value actually
 * changes. SaveSettings reloads the file from disk, writes both values into their existing nodes
 * and saves the whole document, but only when dirty. When the session is not an FD.IUserSession
 * the path is empty, so loading and saving find no file and do nothing.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using System.Diagnostics;

namespace Dravodor.WebClient.Configurator.WebClient
{
    /// <summary>
    /// Edits the JalmeZoServerPort and JalmeZoServerMachineName appSettings entries of the
    /// web application's configuration file, tracking changes so an unchanged file is not
    /// rewritten.
    /// </summary>
    internal class WebClientConfigurator
    {
        #region Constants

        private const string CompilationUrl = "configuration/system.web/compilation";
        /// <summary>
        /// The key match is exact and case-sensitive, so an entry keyed differently is neither read
        /// nor written.
        /// </summary>
        private const string JalmeZoServerPortUrl = "configuration/appSettings/add[@key='JalmeZoServerPort']";
        private const string JalmeZoServerMachineNameUrl = "configuration/appSettings/add[@key='JalmeZoServerMachineName']";

        #endregion

        #region Fields

        #region _WebConfigPath

        private readonly string _WebConfigPath;

        #endregion

        #region _IsDirty

        private bool _IsDirty;

        #endregion

        #region _JalmeZoServerPort

        private int _JalmeZoServerPort;

        #endregion

        #region _TraceSource

        private TraceSource _TraceSource;

        #endregion

        #region _DebugMode

        private bool? _DebugMode;

        #endregion

        #region _JalmeZoServerMachineName

        private string _JalmeZoServerMachineName;

        #endregion

        #endregion

        #region Constructors

        public WebClientConfigurator(ISession session, TraceSource traceSource)
        {
            _TraceSource = traceSource;
            _WebConfigPath = _GetConfugrationPath(session);
            if (_TraceSource != null)
                _TraceSource.TraceInformation("WebClientConfigurator. WebConfigPath = {0}", _WebConfigPath);

            // -1 marks "no port known" until LoadSettings reads a value from the file.
            _JalmeZoServerPort = -1;
        }

        private string _GetConfugrationPath(ISession session)
        {
            FD.IUserSession userSession = session as FD.IUserSession;
            if (userSession == null) return string.Empty;

            return new Dravodor.JalmeZo.ExternalModules.WebXsp.IO.PathLocator(
                userSession.AccessRoot.ServerName, Dravodor.JalmeZo.IISConfigurator.WebSiteConfigurator.IISRootFolder).IISWebConfigPath;
        }

        #endregion

        #region JalmeZoServerPort

        public int JalmeZoServerPort
        {
            get { return _JalmeZoServerPort; }
            set
            {
                // Returning on equal values keeps _IsDirty unchanged, so assigning the values just
                // loaded does not trigger a rewrite.
                if (_JalmeZoServerPort == value) return;

                if (_TraceSource != null)
                    _TraceSource.TraceInformation("WebClientConfigurator. _JalmeZoServerPort = {0}, value = {1}",
                                                  _JalmeZoServerPort, value);

                _JalmeZoServerPort = value;
                _IsDirty = true;
            }
        }

        private void _LoadPortData(System.Xml.XmlDocument xmlDocument)
        {
            if (_TraceSource != null)
                _TraceSource.TraceInformation("WebClientConfigurator._LoadPortData. Start");

            // Assigns the field rather than the property, so loading never marks the object dirty.
            // The value stays -1 when the entry or its value is missing or not an integer.
            _JalmeZoServerPort = -1;

            string portString = _LoadAttribute(xmlDocument, "value", JalmeZoServerPortUrl);
            if (string.IsNullOrEmpty(portString)) return;

            int port;
            if (!int.TryParse(portString, out port)) return;
            _JalmeZoServerPort = port;

            if (_TraceSource != null)
                _TraceSource.TraceInformation("WebClientConfigurator._LoadPortData. Port = {0}. End", port);
        }

        private void _SavePortData(System.Xml.XmlDocument xmlDocument)
        {
            if (_TraceSource != null)
                _TraceSource.TraceInformation("WebClientConfigurator._SavePortData. Port = {0}. Start", _JalmeZoServerPort);

            // The port is written even when only the machine name changed, because SaveSettings
            // always writes both values.
            _SaveAttribute(xmlDocument, _JalmeZoServerPort.ToString(), "value", JalmeZoServerPortUrl);

            if (_TraceSource != null)
                _TraceSource.TraceInformation("WebClientConfigurator._SavePortData. End");
        }

        #endregion

        #region JalmeZoServerMachineName

        public string JalmeZoServerMachineName
        {
            get
            {
                return _JalmeZoServerMachineName;
            }
            set
            {
                if (_JalmeZoServerMachineName == value) return;

                if (_TraceSource != null)
                    _TraceSource.TraceInformation("WebClientConfigurator. _JalmeZoServerMachineName = {0}, value = {1}",
                                                  _JalmeZoServerMachineName, value);

                _JalmeZoServerMachineName = value;

                _IsDirty = true;
            }
        }

        private void _LoadJalmeZoServerMachineName(System.Xml.XmlDocument xmlDocument)
        {
            if (_TraceSource != null)
                _TraceSource.TraceInformation("WebClientConfigurator._LoadJalmeZoServerMachineName. Start");

            // _LoadAttribute returns an empty string for a missing entry, so after loading the
            // field is "" rather than null. A later setter call with "" counts as unchanged.
            _JalmeZoServerMachineName = _LoadAttribute(xmlDocument, "value", JalmeZoServerMachineNameUrl);

            if (_TraceSource != null)
                _TraceSource.TraceInformation("WebClientConfigurator._LoadJalmeZoServerMachineName. JalmeZoServerMachineName = {0}. End",
                                              _JalmeZoServerMachineName);
        }

        private void _SaveMachineNameData(System.Xml.XmlDocument xmlDocument)
        {
            if (_TraceSource != null)
                _TraceSource.TraceInformation("WebClientConfigurator._SaveMachineNameData. JalmeZoServerMachineName={0} Start",
                                              _JalmeZoServerMachineName);
            _SaveAttribute(xmlDocument, _JalmeZoServerMachineName, "value", JalmeZoServerMachineNameUrl);

            if (_TraceSource != null)
                _TraceSource.TraceInformation("WebClientConfigurator._SaveMachineNameData. End");
        }

        #endregion

        #region DebugMode

        public bool DebugMode
        {
            get
            {
                if (!_DebugMode.HasValue) return false;
                return _DebugMode.Value;
            }
            set
            {
                // A missing debug attribute counts as false. With _DebugMode null, assigning false
                // returns here and leaves the file alone. Assigning true stores true and marks the
                // object dirty.
                if (_DebugMode == value || (!_DebugMode.HasValue && !value)) return;

                if (_TraceSource != null)
                    _TraceSource.TraceInformation("WebClientConfigurator. _DebugMode = {0}",value);

                _DebugMode = value;

                _IsDirty = true;
            }
        }

        private void _LoadDebugMode(System.Xml.XmlDocument xmlDocument)
        {
            if (_TraceSource != null)
                _TraceSource.TraceInformation("WebClientConfigurator._LoadDebugMode. Start");

            _DebugMode = null;

            string debugString = _LoadAttribute(xmlDocument, "debug", CompilationUrl);
            if (string.IsNullOrEmpty(debugString)) return;

            bool debug;
            // bool.TryParse ignores case, so "True" and "true" both parse. Any other text leaves
            // the value unset.
            if (!bool.TryParse(debugString, out debug)) return;
            _DebugMode = debug;

            if (_TraceSource != null)
                _TraceSource.TraceInformation("WebClientConfigurator._LoadDebugMode. End");
        }

        private void _SaveDebugMode(System.Xml.XmlDocument xmlDocument)
        {
            if (!_DebugMode.HasValue) return;
            // Boolean.ToString yields "True" or "False", so it is lowercased to the "true"/"false"
            // form written to the attribute. Nothing is written while the value is unset.
            string debugStr = _DebugMode.Value.ToString().ToLower();
            
            if (_TraceSource != null)
                _TraceSource.TraceInformation("WebClientConfigurator._SaveMachineNameData. _DebugMode={0} Start",
                                              debugStr);
            _SaveAttribute(xmlDocument, debugStr, "debug", CompilationUrl);

            if (_TraceSource != null)
                _TraceSource.TraceInformation("WebClientConfigurator._SaveMachineNameData. End");
        }

        #endregion

        #region LoadSettings(), SaveSettings()

        public void LoadSettings()
        {
            if (_TraceSource != null)
                _TraceSource.TraceInformation("WebClientConfigurator.LoadSettings. Start");

            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            xmlDocument.XmlResolver = null;

            // A missing file leaves the fields and the dirty flag as they were.
            if (!System.IO.File.Exists(_WebConfigPath))
            {
                if (_TraceSource != null)
                    _TraceSource.TraceInformation("WebClientConfigurator.LoadSettings. File not found: '{0}'", _WebConfigPath);
                return;
            }

            using (var stream = System.IO.File.OpenRead(_WebConfigPath)) // a file, not a URI: the IIS root (c:\inetpub) stands as a relative folder on Linux
                xmlDocument.Load(stream);

            _LoadPortData(xmlDocument);
            _LoadJalmeZoServerMachineName(xmlDocument);
            // Clears any dirty state left by setter calls made before loading, so those values are
            // overwritten and not saved.
            _IsDirty = false;

            if (_TraceSource != null)
                _TraceSource.TraceInformation("WebClientConfigurator.LoadSettings. End");
        }

        /// <summary>
        /// Returns an empty string, never null, when either the node or the attribute is missing.
        /// </summary>
        private string _LoadAttribute(System.Xml.XmlDocument xmlDocument, string attributeName, string xpath)
        {
            string result = string.Empty;

            System.Xml.XmlNode node = xmlDocument.SelectSingleNode(xpath);
            if (node != null)
            {
                System.Xml.XmlAttribute attribute = node.Attributes[attributeName];
                if (attribute != null) 
                    result = attribute.Value;
            }

            return result;
        }

        private void _SaveAttribute(System.Xml.XmlDocument xmlDocument, string value, string attributeName, string xpath)
        {
            System.Xml.XmlNode node = xmlDocument.SelectSingleNode(xpath);
            // A missing node is only traced. The add entry is not created, so SaveSettings still
            // saves and clears the dirty flag without storing this value.
            if (node == null)
            {
                if (_TraceSource != null)
                    _TraceSource.TraceInformation("WebClientConfigurator._SaveAttribute. Node not found: '{0}'", xpath);
                return;
            }
            if (node.Attributes[attributeName] != null)
            {
                node.Attributes[attributeName].Value = value;
            }
            else
            {
                if (_TraceSource != null)
                    _TraceSource.TraceInformation("WebClientConfigurator._SaveAttribute. " +
                                                  "Create attribute: '{0}'", attributeName);
                System.Xml.XmlAttribute attribute = xmlDocument.CreateAttribute(attributeName);
                attribute.Value = value;
                // A missing attribute on an existing node is created and appended, so the value
                // ends up in the file.
                node.Attributes.Append(attribute);
            }
        }

        public void SaveSettings()
        {
            if (_TraceSource != null)
                _TraceSource.TraceInformation("WebClientConfigurator.SaveSettings. Start");

            if (!_IsDirty)
            {
                if (_TraceSource != null)
                    _TraceSource.TraceInformation("WebClientConfigurator.SaveSettings. No changes. End");
                return;
            }

            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            xmlDocument.XmlResolver = null;

            // When the file is missing, _IsDirty stays true, so a later SaveSettings call tries
            // again.
            if (!System.IO.File.Exists(_WebConfigPath))
            {
                if (_TraceSource != null)
                    _TraceSource.TraceInformation("WebClientConfigurator.SaveSettings. File not found: '{0}'. End", _WebConfigPath);
                return;
            }
            using (var stream = System.IO.File.OpenRead(_WebConfigPath)) // a file, not a URI: the IIS root (c:\inetpub) stands as a relative folder on Linux
                xmlDocument.Load(stream);

            // The document is freshly loaded from disk, so changes made to the file after
            // LoadSettings are kept, apart from the two values overwritten here.
            _SavePortData(xmlDocument);
            _SaveMachineNameData(xmlDocument);

            xmlDocument.Save(_WebConfigPath);

            _IsDirty = false;

            if (_TraceSource != null)
                _TraceSource.TraceInformation("WebClientConfigurator.SaveSettings. End");
        }

        #endregion
    }
}
