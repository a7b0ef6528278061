/*
 * Builds one Configuration when the type is initialized: the private constructor reads GalviNor's
 * folder from the registry, parses GalviNor.ini from that folder as code page 1251 text with
 * INIParser.Parse, and copies values from its COMMON section into fields that the read-only
 * properties return. A missing registry value, file, COMMON section or required key throws during
 * that initialization, so the error surfaces wrapped in a TypeInitializationException when the
 * type is first used. CreateAddress and ConstructFpkPath then build box addresses and file paths
 * from the loaded host template and box folder.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.IO;
using Dravodor;

namespace Dravodor.GalviNor
{
    public class Configuration
    {
        public System.Version GalviNorVersion
        {
            get
            {
                return _Version;
            }
        }

        /// <summary>
        /// Non-empty by construction, since the constructor throws before assigning it when the
        /// registry value is missing or empty.
        /// </summary>
        public string GalviNorPath
        {
            get
            {
                return _GalviNorPath;
            }
        }


        // Path of folders to store files created by GalviNor
        private string _BadFolderPath;
        private string _BoxFolderPath;
        private string _QueueFolderPath;
        private string _ClientFolderPath;
        private string _RouteFolderPath;

        /// <summary>
        /// Holds the #ADDRESS_HOST template after _GetAddress has turned its parentheses into
        /// brackets; CreateAddress fills its placeholder.
        /// </summary>
        private string _HostAddress;
        private string _RouterAddress;
        private string _MQueueAddress;

        private string _X400GateName;

        private string _LicenceFilePath;

        private string _GalviNorPath;
        private bool _IsSMTPGateActive;
        private Version _Version;

        /// <summary>
        /// Lookups with these names ignore case, because the section map built in the constructor
        /// and every key map INIParser.Parse creates use InvariantCultureIgnoreCase; "[common]" and
        /// "#address_host" both match.
        /// </summary>
        private static string _CommonSectionName = "COMMON";
        private static string _HostAddressKey = "#ADDRESS_HOST";
        private static string _BoxFolderKey = "#BOX_DIR";
        private static string _QueueFolderKey = "#QUEUE_DIR";
        private static string _ClientFolderKey = "#CLIENT_DIR";
        private static string _RouteFolderKey = "#ROUTE_DIR";
        private static string _BadFolderKey = "#BAD_DIR";
        private static string _LicenceKey = "#LICENCE";

        private static string _RpcSectionName = "RPC";
        private static string _MQueueAddressKey = "#RPC_MQUEUE";
        private static string _RouterAddressKey = "#RPC_ROUTER";
        private static string _MServerAddressKey = "#RPC_MSERVER";
        private static string _FMRPAddressKey = "#RPC_FMRP";
        private static string _FMANAddressKey = "#RPC_FMAN";
        private static string _DravodorABSAddressKey = "#RPC_DravodorABS";
        private static string _VersionKey = "#VERSION";

        /// <summary>
        /// Runs the private constructor once, from the static field initializer, so every caller
        /// shares the same loaded values.
        /// </summary>
        private static Configuration _Configuration = new Configuration();

        // GalviNor's folder (registry HKLM\SOFTWARE\GalviNor, value Path) and its settings file there.
        private const string _RegistryKeyName = @"SOFTWARE\GalviNor";
        private const string _RegistryPathValue = "Path";
        private const string _ConfigurationFileName = "GalviNor.ini";

        /// <summary>
        /// Reads the settings its callers ask for from the COMMON section of GalviNor's settings file.
        /// </summary>
        private Configuration()
        {
            string registryPath = null;
            // OpenSubKey yields null when the key is absent, and the "as string" cast yields null
            // for a value of a non-string registry type, so both cases end up in the "not
            // installed" exception below.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(_RegistryKeyName))
            {
                if (key != null)
                    registryPath = key.GetValue(_RegistryPathValue) as string;
            }
            bool registryPathFound = !string.IsNullOrEmpty(registryPath);
            if (!registryPathFound)
                throw new InvalidOperationException(string.Format("GalviNor is not installed: HKLM\\{0} has no {1}.", _RegistryKeyName, _RegistryPathValue));
            _GalviNorPath = registryPath;

            Dictionary<string, Dictionary<string, string>> data = new Dictionary<string, Dictionary<string, string>>(StringComparer.InvariantCultureIgnoreCase);
            // The null default section makes Parse discard any key lines that come before the
            // first section header; if the file has two [COMMON] headers, only the keys of the
            // later one are kept.
            INIParser.Parse(File.ReadAllText(Path.Combine(_GalviNorPath, _ConfigurationFileName), System.Text.Encoding.GetEncoding(1251)), null, data);
            Dictionary<string, string> common = _GetSection(data, _CommonSectionName);

            // _GetValue throws for an absent key but accepts an empty value, so an empty
            // #ADDRESS_HOST gives an empty template.
            _HostAddress = _GetAddress(_GetValue(common, _HostAddressKey));
            // _NormalizeToRealPath returns its first argument unchanged, so each folder path is
            // kept exactly as written in the file.
            _BoxFolderPath = _NormalizeToRealPath(_GetValue(common, _BoxFolderKey), _GalviNorPath, registryPathFound);
            _QueueFolderPath = _NormalizeToRealPath(_GetValue(common, _QueueFolderKey), _GalviNorPath, registryPathFound);
            _ClientFolderPath = _NormalizeToRealPath(_GetValue(common, _ClientFolderKey), _GalviNorPath, registryPathFound);
            _RouteFolderPath = _NormalizeToRealPath(_GetValue(common, _RouteFolderKey), _GalviNorPath, registryPathFound);
            _BadFolderPath = _NormalizeToRealPath(_GetValue(common, _BadFolderKey), _GalviNorPath, registryPathFound);
            string version = _TryGetValue(common, _VersionKey);
            // The version is optional: an absent or empty #VERSION gives new Version(), which is
            // 0.0, while a present value that System.Version cannot parse, such as "abc", makes
            // the constructor throw.
            _Version = string.IsNullOrEmpty(version) ? new Version() : new Version(version);
        }

        /// <summary>
        /// Throws InvalidOperationException naming the section rather than returning null, so
        /// callers can index the result directly.
        /// </summary>
        private static Dictionary<string, string> _GetSection(Dictionary<string, Dictionary<string, string>> data, string sectionName)
        {
            Dictionary<string, string> section = null;

            if (!data.TryGetValue(sectionName, out section))
                throw new InvalidOperationException(string.Format("Configuration file does not have {0} section.", sectionName));

            return section;
        }

        /// <summary>
        /// Returns null only for an absent key; a key written with an empty value returns "" after
        /// trailing CR and LF characters are removed.
        /// </summary>
        private static string _TryGetValue(Dictionary<string, string> section, string key)
        {
            string value = null;

            if (!section.TryGetValue(key, out value))
                return null;

            return value.TrimEnd('\r', '\n');
        }

        /// <summary>
        /// Adds the required-key rule on top of _TryGetValue: absence throws an exception naming
        /// the key.
        /// </summary>
        private static string _GetValue(Dictionary<string, string> section, string key)
        {
            string value = _TryGetValue(section, key);

            if (value == null)
                throw new InvalidOperationException(string.Format("Configuration file does not have {0} key.", key));

            return value.TrimEnd('\r', '\n');
        }

        /// <summary>
        /// Ignores realPath and registryPathFound and returns path as given.
        /// </summary>
        private string _NormalizeToRealPath(string path, string realPath, [MarshalAs(UnmanagedType.U1)] bool registryPathFound)
        {
            return path;
        } // NormalizeToRealPath


        /// <summary>
        /// Swaps every parenthesis for the matching bracket, e.g. "(_$$HOST)" becomes "[_$$HOST]".
        /// </summary>
        static string _GetAddress(string rawAddress)
        {
            return rawAddress.Replace('(', '[').Replace(')', ']');
        }

        public static Configuration Instance { get { return _Configuration; } }

        public bool IsSMTPGateActive
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _IsSMTPGateActive;
            }
        }

        public string X400GateName
        {
            get
            {
                return _X400GateName;
            }
        }

        public string BadFolderPath
        {
            get
            {
                return _BadFolderPath;
            }
        }

        public string BoxFolderPath
        {
            get
            {
                return _BoxFolderPath;
            }
        }

        public string QueueFolderPath
        {
            get
            {
                return _QueueFolderPath;
            }
        }

        public string ClientFolderPath
        {
            get
            {
                return _ClientFolderPath;
            }
        }

        public string RouteFolderPath
        {
            get
            {
                return _RouteFolderPath;
            }
        }

        public string HostAddress
        {
            get
            {
                return _HostAddress;
            }
        }

        public string RouterAddress
        {
            get
            {
                return _RouterAddress;
            }
        }

        public string MQueueAddress
        {
            get
            {
                return _MQueueAddress;
            }
        }

        /// <summary>
        /// Replaces every occurrence of the literal "_$$HOST" in the host template with boxName,
        /// e.g. "[_$$HOST]" with "BOX1" gives "[BOX1]"; a template without the placeholder is
        /// returned unchanged, and a null boxName removes the placeholder.
        /// </summary>
        public string CreateAddress(string boxName)
        {
            return _HostAddress.Replace("_$$HOST", boxName);
        }

        /// <summary>
        /// Yields BoxFolderPath\boxName\fpkFileName, e.g. "C:\Box", "B1" and "m.fpk" give
        /// "C:\Box\B1\m.fpk"; by Path.Combine's rules, a rooted boxName or fpkFileName discards the
        /// parts before it.
        /// </summary>
        public string ConstructFpkPath(string boxName, string fpkFileName)
        {
            return Path.Combine(Path.Combine(_BoxFolderPath, boxName), fpkFileName);
        }
    }
}
