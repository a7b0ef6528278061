// Stand-in for Microsoft Report Viewer (Microsoft.Reporting.WinForms), which no package here serves; written from the callers in part 127.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// A report processed on the client: its definition, data sources and subreports. Refresh raises
    /// SubreportProcessing once for each subreport that the definition names, with the parameter
    /// values written in the definition, so that the handler can supply the subreport's data.
    /// </summary>
    public sealed class LocalReport : Report
    {
        readonly Dictionary<string, string> _Subreports = new Dictionary<string, string>();
        string _ReportEmbeddedResource;

        public LocalReport()
        {
            DataSources = new ReportDataSourceCollection();
        }

        public ReportDataSourceCollection DataSources { get; private set; }

        public event SubreportProcessingEventHandler SubreportProcessing;

        /// <summary>Subreports' data as the last Refresh collected them, by report name.</summary>
        public IDictionary<string, ReportDataSourceCollection> SubreportDataSources { get; private set; }

        public string ReportEmbeddedResource
        {
            get { return _ReportEmbeddedResource; }
            set
            {
                _ReportEmbeddedResource = value;
                Assembly assembly = Assembly.GetCallingAssembly();
                using (Stream stream = assembly.GetManifestResourceStream(value))
                    if (stream != null)
                        LoadReportDefinition(stream);
            }
        }

        public void LoadSubreportDefinition(string reportName, Stream report)
        {
            _Subreports[reportName] = new StreamReader(report).ReadToEnd();
        }

        public void Refresh()
        {
            var collected = new Dictionary<string, ReportDataSourceCollection>();
            if (!string.IsNullOrEmpty(ReportDefinition) && SubreportProcessing != null)
            {
                XDocument definition = XDocument.Parse(ReportDefinition);
                foreach (XElement subreport in definition.Descendants())
                {
                    if (subreport.Name.LocalName != "Subreport")
                        continue;
                    string name = _Child(subreport, "ReportName");
                    var parameters = new List<ReportParameterInfo>();
                    foreach (XElement parameter in subreport.Descendants())
                        if (parameter.Name.LocalName == "Parameter" && parameter.Attribute("Name") != null)
                            parameters.Add(new ReportParameterInfo(parameter.Attribute("Name").Value,
                                new[] { (_Child(parameter, "Value") ?? string.Empty).TrimStart('=').Trim('"') }));
                    var args = new SubreportProcessingEventArgs(name, new ReportParameterInfoCollection(parameters));
                    SubreportProcessing(this, args);
                    collected[name ?? string.Empty] = args.DataSources;
                }
            }
            SubreportDataSources = collected;
        }

        static string _Child(XElement element, string localName)
        {
            foreach (XElement child in element.Elements())
                if (child.Name.LocalName == localName)
                    return child.Value;
            return null;
        }
    }
}
