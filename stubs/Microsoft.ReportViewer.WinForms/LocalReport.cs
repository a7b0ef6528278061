// Stand-in for Microsoft Report Viewer (Microsoft.Reporting.WinForms), which no package here serves; written from the callers in part 127.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// A report processed on the client: its definition, data sources and subreports. Refresh raises
    /// SubreportProcessing for each subreport that the definition names, once for each row of the data set
    /// of the table (or list) that holds it (once where no data region holds it), with each parameter's
    /// value: a field's (=Fields!Name.Value) value in the row, else the text written in the definition, so
    /// that the handler can supply the subreport's data; a loaded subreport's own subreports likewise, over that data.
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

        /// <summary>Subreports' data as the last Refresh collected them (one collection a row), by report name.</summary>
        public IDictionary<string, List<ReportDataSourceCollection>> SubreportDataSources { get; private set; }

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
            var collected = new Dictionary<string, List<ReportDataSourceCollection>>();
            if (!string.IsNullOrEmpty(ReportDefinition) && SubreportProcessing != null)
                _Process(ReportDefinition, DataSources, collected);
            SubreportDataSources = collected;
        }

        /// <summary>Processes the subreports a definition names over its data sources, and a loaded subreport's own subreports
        /// over the data its handler gave it.</summary>
        void _Process(string definitionText, ReportDataSourceCollection dataSources, Dictionary<string, List<ReportDataSourceCollection>> collected)
        {
            XDocument definition = XDocument.Parse(definitionText);
            foreach (XElement subreport in definition.Descendants())
            {
                if (subreport.Name.LocalName != "Subreport")
                    continue;
                string name = _Child(subreport, "ReportName");
                List<ReportDataSourceCollection> rows;
                if (!collected.TryGetValue(name ?? string.Empty, out rows))
                    collected[name ?? string.Empty] = rows = new List<ReportDataSourceCollection>();
                foreach (object row in _Rows(subreport, dataSources))
                {
                    var parameters = new List<ReportParameterInfo>();
                    foreach (XElement parameter in subreport.Descendants())
                        if (parameter.Name.LocalName == "Parameter" && parameter.Attribute("Name") != null)
                            parameters.Add(new ReportParameterInfo(parameter.Attribute("Name").Value,
                                new[] { _Value(_Child(parameter, "Value") ?? string.Empty, row) }));
                    var args = new SubreportProcessingEventArgs(name, new ReportParameterInfoCollection(parameters));
                    SubreportProcessing(this, args);
                    rows.Add(args.DataSources);
                    string inner;
                    if (SubreportProcessing != null && _Subreports.TryGetValue(name ?? string.Empty, out inner))
                        _Process(inner, args.DataSources, collected);
                }
            }
        }

        /// <summary>The rows of the data set that the data region holding the subreport names (one null row where none holds it).</summary>
        IEnumerable _Rows(XElement subreport, ReportDataSourceCollection dataSources)
        {
            foreach (XElement region in subreport.Ancestors())
            {
                string dataSet = _Child(region, "DataSetName");
                if (dataSet == null)
                    continue;
                foreach (ReportDataSource source in dataSources)
                    if (source.Name == dataSet)
                    {
                        object value = source.Value is BindingSource binding ? binding.List : source.Value;
                        return value is IListSource listSource ? listSource.GetList() : value as IEnumerable ?? new object[0];
                    }
                return new object[0];
            }
            return new object[] { null };
        }

        /// <summary>A parameter's value: the row's field for =Fields!Name.Value, else the expression's text.</summary>
        static string _Value(string expression, object row)
        {
            Match field = Regex.Match(expression, @"^=\s*Fields!(\w+)\.Value\s*$");
            if (field.Success && row != null)
            {
                PropertyDescriptor property = TypeDescriptor.GetProperties(row)[field.Groups[1].Value];
                object value = property == null ? null : property.GetValue(row);
                return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return expression.TrimStart('=').Trim('"');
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
