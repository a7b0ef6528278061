/*
 * Finds the license file lazily: the search runs when LicenseFileName is read and no path is
 * cached yet. A found path is cached and returned on every later read without touching the disk.
 * If nothing matches, the getter returns null and each later read searches the folder again.
 */
using System;
using System.IO;
using System.Xml;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
    {
    /// <summary>
    /// Finds the first *.xml file in the folder whose root element is
    /// JalmeZoApplicationServerLicense. Later matching files are ignored.
    /// </summary>
    class LicenseFinder
        {
        private string _FolderForSearch;
        private string _LicenseFileName;

        public LicenseFinder(string folderForSearch)
            {
            _FolderForSearch = folderForSearch;
            }

        public string LicenseFileName
            {
            get
                {
                // A null or whitespace-only cached value counts as "not found yet" and triggers a
                // new search.
                if (string.IsNullOrWhiteSpace(_LicenseFileName))
                    {
                    // A missing or unreadable folder throws here; the catch leaves the cached
                    // value null.
                    try
                        {
                        DirectoryInfo directoryInfo = new DirectoryInfo(_FolderForSearch);
                        // Only the top folder is searched, not subfolders. Which match counts as
                        // first depends on the order GetFiles returns.
                        FileInfo[] xmlFiles = directoryInfo.GetFiles("*.xml");
                        if (xmlFiles != null)
                            {
                            foreach (var xmlFile in xmlFiles)
                                {
                                string filePath = xmlFile.FullName;
                                if (_IsLicenseFile(filePath))
                                    {
                                    _LicenseFileName = filePath;
                                    break;
                                    }
                                }
                            }
                        }
                    catch (Exception)
                        {
                        }
                    }
                return _LicenseFileName;
                }
            }

        private bool _IsLicenseFile(string fileName)
            {
            try
                {
                XmlDocument xDocument = new XmlDocument();
                // Each candidate is parsed in full, so malformed XML throws and is reported as
                // "not a license".
                xDocument.Load(fileName);

                // The qualified name must match exactly and case-sensitively, so a prefixed root
                // element does not match.
                if (xDocument.DocumentElement.Name == "JalmeZoApplicationServerLicense")
                    {
                    return true;
                    }
                }
            catch (Exception)
                {
                }

            return false;
            }
        }
    }
