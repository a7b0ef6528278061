using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Deployment.Application;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace Dravodor.FUIS.Settings
{
    /// <summary>
    /// Stores all settings in one XML file. Its root is &lt;Settings&gt;, with one child element
    /// per section and one element per property holding the serialized value as inner text.
    /// </summary>
    public class SettingsProviderEx : SettingsProvider
    {
        private const string SETTINGSROOT = "Settings";

        private FileInfo _FileInfo;
        private XmlDocument m_SettingsXML;

        #region Helpers

        public override void Initialize(string name, NameValueCollection config)
        {
            // Registers under ApplicationName, not the name passed in.
            base.Initialize(ApplicationName, config);
        }

        public override string ApplicationName
        {
            get
            {
                // A blank ProductName falls back to the executable name without extension, so
                // "Tool.exe" gives "Tool".
                if (Application.ProductName.Trim().Length > 0)
                {
                    return Application.ProductName;
                }
                else
                {
                    FileInfo fi = new FileInfo(Application.ExecutablePath);
                    return fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length);
                }
            }
            // Assignments are ignored, so the name is always derived.
            set
            { }
        }

        #endregion

        /// <summary>
        /// OverriddenGetPropertyValues - Loop through the settings that are being requested and
        /// get the values from the XML file
        /// </summary>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
        {
            // Name of settings section
            string sectionName = _GetSectionName(context);

            // List of values for return.
            SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();

            // Loop through the settings that are being requested for retrieval
            foreach (SettingsProperty setting in collection)
            {
                // Setup a new Settings value
                SettingsPropertyValue value = new SettingsPropertyValue(setting);

                // IsDirty is a settings property used to determine if something should be serialized
                // or not.
                value.IsDirty = false;
                // set serialized value
                value.SerializedValue = _GetValue(setting, sectionName);

                // Add the value to the settings collection
                values.Add(value);
            }

            // Return the settings to the calling function or class.
            return values;

        }

        /// <summary>    
        /// OverriddenSetPropertyValues - This overridden function loops through the settings being    
        /// saved and persists them in the XML document.
        /// </summary>    
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
        {
            string sectionName = _GetSectionName(context);
            // This first use of _SettingsXML loads or creates the document. After it,
            // m_SettingsXML is set, so the next line may use the field directly.
            XmlElement settingsRoot = _SettingsXML.SelectSingleNode(SETTINGSROOT) as XmlElement;
            // The section element is added only when missing, so repeated saves create no
            // duplicates. GetElementsByTagName searches all descendants, not only direct children.
            if (settingsRoot != null && settingsRoot.GetElementsByTagName(sectionName).Count == 0)
            {
                settingsRoot.AppendChild(m_SettingsXML.CreateNode(XmlNodeType.Element, sectionName, ""));
            }
            foreach (SettingsPropertyValue propVal in collection)
            {
                _SetValue(propVal, sectionName);
            }
            // Save errors are swallowed. The values stay in the in-memory document and go to disk
            // with the next successful save.
            try
            {
                _SettingsXML.Save(_GetAppSettingsFilePath(_GetFileInfo));
            }
            catch (Exception) { }
        }

        #region settings

        private void _SetValue(SettingsPropertyValue propVal, string name)
        {
            XmlElement settingsElement;
            try
            {
                // The XPath is built from names. An expression that fails to evaluate is treated
                // as a missing element.
                settingsElement = (XmlElement)_SettingsXML.SelectSingleNode(SETTINGSROOT + "/" + name + "/" + propVal.Name);
            }
            catch (Exception)
            {
                settingsElement = null;
            }
            // Write value to config file
            if (propVal == null || propVal.SerializedValue == null)
                return;

            if (settingsElement != null)
            {
                settingsElement.InnerText = propVal.SerializedValue.ToString();
            }
            else
            {
                settingsElement = _SettingsXML.CreateElement(propVal.Name);
                settingsElement.InnerText = propVal.SerializedValue.ToString();
                // Relies on SetPropertyValues having created the section element first.
                _SettingsXML.SelectSingleNode(SETTINGSROOT + "/" + name).AppendChild(settingsElement);
            }
        }

        /// <summary>
        /// Returns the stored text if present, otherwise DefaultValue as a string, otherwise an
        /// empty string. A failing XPath also falls back to the default.
        /// </summary>
        private string _GetValue(SettingsProperty setting, string sectionName)
        {
            string value = string.Empty;
            XmlNode settingNode = null;
            try
            {
                settingNode = _SettingsXML.SelectSingleNode(SETTINGSROOT + "/" + sectionName + "/" + setting.Name);
            }
            catch (Exception)
            { }
            finally
            {
                if (settingNode != null)
                    value = settingNode.InnerText;
                else
                {
                    if (setting.DefaultValue != null)
                    {
                        value = setting.DefaultValue.ToString();
                    }
                    else
                    {
                        value = string.Empty;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// The same rule as CachedSettingsProvider.GetSectionName. For example, "My Group" becomes
        /// "My_x0020_Group".
        /// </summary>
        private static string _GetSectionName(SettingsContext context)
        {
            string group = (string)context["GroupName"];
            string key = (string)context["SettingsKey"];

            string retVal = group;

            if (!string.IsNullOrEmpty(key))
            {
                retVal = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}", group, key);
            }

            return XmlConvert.EncodeLocalName(retVal);
        }

        /// <summary>
        /// Fileinfo, store in a private variable, only retrieve once. Probably not necessary, but...
        /// </summary>
        private FileInfo _GetFileInfo
        {
            get
            {
                if (_FileInfo == null)
                {
                    _FileInfo = new FileInfo(Application.ExecutablePath);
                }
                return _FileInfo;
            }
        }

        /// <summary>
        /// The XML document, loaded or created on first use. We should not create an XML document
        /// until we need it here.
        /// </summary>
        private XmlDocument _SettingsXML
        {
            get
            {
                if (m_SettingsXML != null)
                {
                    return m_SettingsXML;
                }
                m_SettingsXML = new XmlDocument();
                // No resolver, so DTDs and external entities in the file are not fetched.
                m_SettingsXML.XmlResolver = null;
                string path = _GetAppSettingsFilePath(_GetFileInfo);
                string folder = Path.GetDirectoryName(path);

                if (File.Exists(path))
                {
                    try
                    {
                        m_SettingsXML.Load(path);
                    }
                    catch
                    {
                        // windows could not save /corrupt settings file, so let us rename it
                        // and create a new. In this case, the settings may get lost, but the program should still work
                        string folder2 = Path.GetDirectoryName(path);
                        // A new GUID in each name means a later corrupt file never overwrites an
                        // earlier copy.
                        string filename = string.Format("JalmeZo.Client_user.BAD.{0}.config", Guid.NewGuid());
                        string newPath = Path.Combine(folder2, filename);
                        try
                        {
                            // A failed Load can leave partial content, so a fresh document is
                            // built before the root is added.
                            m_SettingsXML = new XmlDocument();// the previous line may have corrupted this object!!!
                            // This builds the document only in memory. The file is written on the
                            // next save.
                            _CreateSettings(folder);
                            File.Copy(path, newPath);
                            File.Delete(path);
                        }
                        catch (Exception)
                        {
                            //if we cannot save (because the disk is read only).... nothing more is needed.
                        }
                        // We should hopefully not have the same file name two times.
                    }
                }
                else
                {
                    _CreateSettings(folder);
                }

                return m_SettingsXML;
            }

        }

        /// <summary>
        /// Expects an empty m_SettingsXML, because it appends the declaration and root without
        /// checking. Creates the folder if it is missing.
        /// </summary>
        private void _CreateSettings(string folder)
        {
            // Create the XML document
            if (!Directory.Exists(folder)) { Directory.CreateDirectory(folder); }

            XmlDeclaration xmldecl;
            xmldecl = m_SettingsXML.CreateXmlDeclaration("1.0", "utf-8", string.Empty);
            m_SettingsXML.AppendChild(xmldecl);
            XmlNode rootNode = m_SettingsXML.CreateNode(XmlNodeType.Element, SETTINGSROOT, "");
            m_SettingsXML.AppendChild(rootNode);
        }

        // only compute once!
        private static bool? _CanWrite = null;
        private static bool? _CanWriteToStartUpFolder
        {
            get
            {
                // Computed once per process and shared by all instances.
                if (_CanWrite != null) { return _CanWrite; }

                try
                {
                    //---- test first if StartUp folder is writeable (is the case when installed as in a c:\Programm)
                    using (File.Create(Path.Combine(Path.GetDirectoryName(typeof(SettingsProviderEx).Assembly.Location), "test.tmp")))
                    {
                        // Creating test.tmp in the assembly folder is the probe. The finally block
                        // deletes it again when creation succeeded.
                        _CanWrite = true;
                    }
                }
                catch
                {
                    _CanWrite = false;
                }
                finally
                {
                    if (_CanWrite.Value) // We have write access in the current folder -> delete the temp file
                    {
                        File.Delete(Path.Combine(Path.GetDirectoryName(typeof(SettingsProviderEx).Assembly.Location), "test.tmp"));
                    }
                }

                return _CanWrite;
            }
        }

        private bool _IsClientInstalledToProgrammFiles()
        {
            string folder = Path.GetDirectoryName(typeof(SettingsProviderEx).Assembly.Location);

            // Plain substring checks. Any folder path containing Program Files, Program Files
            // (x86) or the roaming AppData path counts as installed.
            if (folder.Contains(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)) || folder.Contains(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86)) || folder.Contains(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)))
                return true;

            return false;
        }

        private bool _IsNetworkDeployed(string fileName)
        {
            // An app name containing "host" in any case counts as network deployed, the same as a
            // ClickOnce deployment.
            return fileName.ToLower().Contains("host") || ApplicationDeployment.IsNetworkDeployed;
        }

        static private string _AppSettingsPath = null;
        private string _GetAppSettingsFilePath(FileInfo fileInfo)
        {
            // Cached in a static field, so later calls ignore their fileInfo argument.
            if (_AppSettingsPath != null)
                return _AppSettingsPath;

            /**
                When the program is installed to c:\Programm\* it may happen that core Windows libraries cannot
                write to this folder, except they are running with Admin rights. So, before we do anything
                we have to test if we can write to the app folder
             * We use the same folderName for the folders in Environment.SpecialFolder.LocalApplicationData
             * and Environment.SpecialFolder.ApplicationData
             * A settings file found in LocalApplicationData will be copied to ApplicationData and deleted.
             * */

            string appName = Path.GetFileNameWithoutExtension(fileInfo.Name);

            // skip creating a application folder name when for the network hosted application.
            // Because of this, the should be able to access the same
            // setting files erevrywhere they run the application.
            string appString = appName.Replace(" ", "_");
            // The file sits beside the executable only when the app is not network deployed, is
            // not under the listed folders, and that folder is writable. Otherwise it goes under
            // roaming AppData\CompanyName\AppName.
            if (!_IsNetworkDeployed(appName) && !_IsClientInstalledToProgrammFiles() && _CanWriteToStartUpFolder.Value)
            {
                // For example, "My Tool.exe" gives "My_Tool_user.config".
                _AppSettingsPath = Path.Combine(fileInfo.DirectoryName, string.Format("{0}_user.config", appString));
                return _AppSettingsPath;
            }

            string bugSettingsFileName = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), Application.CompanyName, appString, string.Format("{0}_user.config", appString));
            string settingsFileName = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), Application.CompanyName, appString, string.Format("{0}_user.config", appString));
            // A file found under local AppData is moved once to the roaming path and used from
            // then on.
            if (File.Exists(bugSettingsFileName))
            {
                string bugSettingsFileDirectory = Path.GetDirectoryName(settingsFileName);
                if (!Directory.Exists(bugSettingsFileDirectory))
                    Directory.CreateDirectory(bugSettingsFileDirectory);
                File.Copy(bugSettingsFileName, settingsFileName, true);
                File.Delete(bugSettingsFileName);

                _AppSettingsPath = settingsFileName;
                return settingsFileName;
            }

            _AppSettingsPath = settingsFileName;
            return settingsFileName;
        }
        #endregion
    }
}
