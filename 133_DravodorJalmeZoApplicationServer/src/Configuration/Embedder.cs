/*
 * Merges the system.diagnostics section of another Configuration into the running executable's
 * trace setup. The constructor does all the work under a lock on the type. It renames the incoming
 * listeners with a per-instance GUID suffix and folds the current section's XML into the incoming
 * one. It then writes the merged XML to the executable's config file, makes the runtime reload the
 * section and Trace, and copies the original file back. The merged XML is kept in a static field,
 * so each later Embedder builds on the previous merge rather than on the file on disk.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;


namespace Dravodor.JalmeZo.ApplicationServer.Configuration {
    class Embedder: IDisposable {
        const string SystemDiagnosticsConfigurationSectionName = "system.diagnostics";

        /// <summary>
        /// Accumulated raw XML of the merged system.diagnostics section. It is null until the first
        /// Embedder whose embeddable configuration has the section, is shared by all instances and
        /// is only touched under the type lock.
        /// </summary>
        static string _SystemDiagnosticsCurrentConfigurationSectionRawXml;
        string __DecorellationValue;

        public Embedder(System.Configuration.Configuration embeddableConfiguration) {
            // Locks on the type because every instance changes the static cache and the same
            // config file.
            lock (typeof(Embedder)) {
                System.Configuration.Configuration currentConfiguration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                ConfigurationSection currentSection = currentConfiguration.GetSection(SystemDiagnosticsConfigurationSectionName);
                ConfigurationSection embeddableSection = embeddableConfiguration.GetSection(SystemDiagnosticsConfigurationSectionName);
                // Nothing to merge, so the current configuration and the static cache are left
                // untouched.
                if (embeddableSection == null) {
                    return;
                }

                // Only the first run reads the section from the file. Later runs merge into the
                // previous result, so entries from earlier embeddable configurations are kept.
                if(_SystemDiagnosticsCurrentConfigurationSectionRawXml == null) {
                    _SystemDiagnosticsCurrentConfigurationSectionRawXml = currentSection.SectionInformation.GetRawXml();
                }

                string embeddableRawXml = embeddableSection.SectionInformation.GetRawXml();
                if (embeddableRawXml == null) {
                    return;
                }

                string systemDiagnosticsRawXml = _MergeSystemDiagnosticsXmls(_SystemDiagnosticsCurrentConfigurationSectionRawXml, embeddableRawXml);
                currentSection.SectionInformation.SetRawXml(systemDiagnosticsRawXml);
                _SystemDiagnosticsCurrentConfigurationSectionRawXml = systemDiagnosticsRawXml;

                string configurationFile = currentConfiguration.FilePath;
                // The file is copied aside before Save so it can be restored once the runtime has
                // reloaded. The merged section therefore lives in memory, while the file on disk
                // ends up as it was.
                string temporaryConfigurationFile = Path.GetTempFileName();

                try {
                    File.Copy(configurationFile, temporaryConfigurationFile, true);

                    currentConfiguration.Save();

                    const int retryCount = 3;
                    try {
                        try {
                            // A failed section refresh is only written to the console and does not
                            // stop the Trace refresh below.
                            ConfigurationManager.RefreshSection(SystemDiagnosticsConfigurationSectionName);
                        } catch (Exception ex) {
                            Console.WriteLine(ex.ToString());
                        }

                        // i counts from 3 down to 0, so Trace.Refresh gets up to four attempts.
                        // The loop stops at the first attempt that does not throw, and failures
                        // are only written to the console.
                        for (int i = retryCount; 0 <= i; i--) {
                            try {
                                Trace.Refresh();
                                break;
                            } catch (Exception ex) {
                                Console.WriteLine(ex.ToString());
                            }
                        }
                    } finally {
                        // Restores the original file even when the refreshes throw.
                        File.Copy(temporaryConfigurationFile, configurationFile, true);
                    }
                } finally {
                    try {
                        File.Delete(temporaryConfigurationFile);
                    } catch (ThreadAbortException) {
                        throw;
                    } catch (Exception ex) {
                        Trace.TraceWarning(Resource.UnableToRemoveTemporaryFile, ex);
                    }
                }
            }
        }

        /// <summary>
        /// One GUID string per instance, created on first use. Every name renamed by this Embedder
        /// gets the same suffix, so shared listener names and the references to them inside sources
        /// still match.
        /// </summary>
        string _DecorellationValue {
            get {
                if (__DecorellationValue == null) {
                    __DecorellationValue = Guid.NewGuid().ToString();
                }

                return __DecorellationValue;
            }
        }

        /// <summary>
        /// Appends the suffix to the name attribute of each element and skips empty or missing
        /// names. For example, a listener named log becomes log followed by the GUID text.
        /// </summary>
        void _DecorrelateNames(XmlNodeList xmlNodes) {
            foreach (XmlElement nodeElement in xmlNodes) {
                string name = nodeElement.GetAttribute("name");
                if (!string.IsNullOrEmpty(name)) {
                    nodeElement.SetAttribute("name", name + this._DecorellationValue);
                }
            }
        }

        /// <summary>
        /// Merges importeeNode into importerNode. A node whose name is not in containers, or a
        /// container that importerNode does not yet have, is appended whole. A container that
        /// already exists receives the importee's children one at a time through the same rule, so
        /// nested containers such as sources inside system.diagnostics are merged level by level.
        /// </summary>
        void _XmlImport(XmlNode importerNode, XmlNode importeeNode, params string[] containers) {
            if (Array.IndexOf(containers, importeeNode.Name) == -1) {
                importerNode.AppendChild(importeeNode);
                return;
            }

            // The indexer returns the first child element with that name.
            XmlNode containerNode = importerNode[importeeNode.Name];

            if (containerNode == null) {
                importerNode.AppendChild(importeeNode);
                return;
            }

            while (importeeNode.HasChildNodes) {
                // RemoveChild detaches the first child and returns it, so the loop ends when the
                // importee has no children left.
                this._XmlImport(containerNode, importeeNode.RemoveChild(importeeNode.FirstChild), containers);
            }
        }

        void _FixListeners(XmlNodeList nodeList) {
            foreach (XmlNode node in nodeList) {
                if (node.SelectSingleNode("//filter") == null) {
                    XmlElement filterNode = node.OwnerDocument.CreateElement("filter");

                    XmlAttribute typeNode = node.OwnerDocument.CreateAttribute("type");
                    typeNode.Value = typeof(PassThroughTraceFilter).AssemblyQualifiedName;
                    filterNode.Attributes.Append(typeNode);

                    typeNode = node.OwnerDocument.CreateAttribute("initializeData");
                    typeNode.Value = "";
                    filterNode.Attributes.Append(typeNode);

                    node.AppendChild(filterNode);
                }
            }
        }

        /// <summary>
        /// Starts from the embeddable document and imports the current section into it. Inside each
        /// merged container, the embeddable entries therefore come before those of the current
        /// section.
        /// </summary>
        string _MergeSystemDiagnosticsXmls(string currentRawXml, string embeddableRawXml) {
            XmlDocument currentDocument = new XmlDocument();
            currentDocument.LoadXml(currentRawXml);
            XmlDocument embeddableDocument = new XmlDocument();
            embeddableDocument.LoadXml(embeddableRawXml);

            XmlNodeList sharedListeners = embeddableDocument.SelectNodes("//system.diagnostics/sharedListeners/add");
            this._DecorrelateNames(sharedListeners);
            XmlNodeList listeners = embeddableDocument.SelectNodes("//system.diagnostics/sources/source/listeners/add");
            this._DecorrelateNames(listeners);

            // The embeddable trace element is dropped, so only a trace element from the current
            // section reaches the result.
            XmlNode trace = embeddableDocument.SelectSingleNode("//system.diagnostics/trace");
            if (trace != null) {
               embeddableDocument.DocumentElement.RemoveChild(trace);
            }

            // ImportNode copies the current root into the embeddable document, because AppendChild
            // rejects nodes that belong to another document.
            XmlNode embeddableContent = embeddableDocument.ImportNode(currentDocument.DocumentElement, true);
            // The document itself is the importer, so the imported system.diagnostics root is
            // matched to the embeddable root element and its children are merged into it.
            this._XmlImport(embeddableDocument, embeddableContent, SystemDiagnosticsConfigurationSectionName, "sources", "sharedListeners", "switches");

            return embeddableDocument.InnerXml;
        }

        public void Dispose() {
        }
    }

    /// <summary>
    /// Filter whose ShouldTrace returns true for every event, so a listener that carries it passes
    /// all output through.
    /// </summary>
    public sealed class PassThroughTraceFilter : TraceFilter {
        public override bool ShouldTrace(TraceEventCache cache, string source, TraceEventType eventType, int id, string formatOrMessage, object[] args, object data1, object[] data) {
            return true;
        }
    }
}
