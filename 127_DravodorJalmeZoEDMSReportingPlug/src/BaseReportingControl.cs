/*
 * Base Windows Forms properties control that renders RDLC reports stored as attachments of the
 * current message object. GenerateReport registers each passed array as a local data source. It
 * then calls OpenReportStreams, which reads the report file names from the report folder object
 * and opens the matching attachment streams. The first stream is loaded as the main report and the
 * rest as subreports, into the viewer a subclass supplies. The base ReportFolderId and
 * ReportViewer throw, so a subclass must override both before any report can be produced. Errors
 * travel as ApplicationException carrying an "extended info" entry, which GenerateReport shows in
 * an error form.
 */
using System;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.TemplateLibrary;
using Microsoft.Reporting.WinForms;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    [ToolboxItem(false)]
    [Browsable(false)]
    internal partial class BaseReportingControl : BasePropertiesControl
    {
        public BaseReportingControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Linear search that returns the first parameter whose name equals parameterName exactly
        /// (case-sensitive), or null when none matches.
        /// </summary>
        public static ReportParameterInfo FindReportParameter(string parameterName, ReportParameterInfoCollection parameters)
        {
            ReportParameterInfo result = null;
            int i = 0;
            while (i < parameters.Count && parameters[i].Name != parameterName) i++;
            if (i < parameters.Count)
            {
                result = parameters[i];
            }
            return result;
        }

        /// <summary>
        /// Генерирует отчёт. В аргументе reportFileNamesTag атрибут папки отчётов с именами rdlc-файлов;
        /// первый файл загружается как основной отчёт, остальные как подотчёты
        /// </summary>
        /// <param name="reportDatas">Массивы структур для передачи данных к отчету. Каждый из массивов
        /// объявляется источником данных с именем полного типа элемента, в котором точки заменены на '_'</param>
        public virtual bool GenerateReport(TPropertyTag reportFileNamesTag, params object[] reportDatas)
        {
            // Only ApplicationException is caught, which covers the errors raised by
            // OpenReportStreams; an ArgumentException from a non-array argument, or any other
            // exception, reaches the caller.
            try
            {
                using (new SystemWaitCursor())
                {
                    ReportViewer _ReportViewer = ReportViewer;
                    // Reset returns the viewer to its default state, so data sources and
                    // definitions from an earlier call do not carry over into this report.
                    _ReportViewer.Reset();
                    _ReportViewer.ProcessingMode = ProcessingMode.Local;
                    // The handler is optional: the base property returns null, and subreports are
                    // then loaded without a processing hook.
                    if (SubreportProcessingEventHandler != null)
                    {
                        _ReportViewer.LocalReport.SubreportProcessing += SubreportProcessingEventHandler;
                    }
                    for (int i = 0; i < reportDatas.Length; i++)
                    {
                        // Every argument must be an array, because each one becomes a whole data
                        // source; the first non-array argument stops the loop.
                        if (!reportDatas[i].GetType().IsArray)
                        {
                            throw new ArgumentException("reportDatas[" + i + "] must be array");
                        }
                        // The data source name is derived from the array type, for example
                        // Foo.Bar.Row[] becomes Foo_Bar_Row[] and then Foo_Bar_Row; dataset names
                        // in the .rdlc must match this form.
                        string structName = reportDatas[i].GetType().ToString();
                        structName = structName.Replace('.', '_');
                        structName = structName.Replace("[]", string.Empty);
                        _ReportViewer.LocalReport.DataSources.Add(new ReportDataSource(structName, reportDatas[i]));
                    }
                    string[] reportNames; Stream[] reportDefStreams;
                    // May throw ApplicationException when names are unset, a file is missing or a
                    // stream cannot be opened; the caller of this method owns the returned
                    // streams.
                    OpenReportStreams(reportFileNamesTag, out reportNames, out reportDefStreams);
                    if (reportDefStreams.Length == 0)
                    {
                        return false;
                    }
                    try
                    {
                        // Index 0 is the main report; each later stream is registered under its
                        // file name without the extension, which is the name the main definition
                        // uses to refer to the subreport.
                        _ReportViewer.LocalReport.LoadReportDefinition(reportDefStreams[0]);
                        for (int i = 1; i < reportDefStreams.Length; i++)
                        {
                            _ReportViewer.LocalReport.LoadSubreportDefinition(reportNames[i], reportDefStreams[i]);
                        }
                        _ReportViewer.RefreshReport();
                    }
                    finally
                    {
                        // The definition streams are released after the definitions have been
                        // loaded and the report refreshed, or when loading fails.
                        for (int i = 0; i < reportDefStreams.Length; i++)
                        {
                            Disposable.TryDisposeAndClear(ref reportDefStreams[i]);
                        }
                    }
                }
            }
            catch (ApplicationException e)
            {
                // The detail text puts the "extended info" entry first, when present, followed by
                // the full exception text including its stack trace.
                string strMessage = string.Empty;
                if (e.Data.Contains("extended info"))
                {
                    strMessage += e.Data["extended info"];
                }
                strMessage += e.ToString();
                ExceptionForm.ShowException(e.Message, strMessage, DisplayName);
            }
            // True is returned even after an error has been shown; false is returned only when no
            // definition streams came back.
            return true;
        }

        /// <summary>
        /// Returns the first attachment whose PR_ATTACH_FILENAME exists and equals fileName by
        /// exact, case-sensitive comparison, or null when attachments is null or nothing matches.
        /// </summary>
        private IObjectHolder GetAttachFile(IObjectHolder[] attachments, string fileName)
        {
            if (attachments != null)
            {
                for (int i = 0; i < attachments.Length; i++)
                {
                    IObjectPropertyHolder ph = attachments[i][Attachment.PR_ATTACH_FILENAME];
                    if (ph != null && ph.Exists && ph.StringValue == fileName)
                    {
                        return attachments[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Single-report variant of OpenReportStreams: when the tag lists more than one file, it
        /// disposes every opened stream and throws, otherwise it hands the one stream to the
        /// caller, who must dispose it.
        /// </summary>
        protected Stream OpenRDLCStream(TPropertyTag rdlcFileNameTag)
        {
            Stream[] streams;
            string[] reportNames;
            OpenReportStreams(rdlcFileNameTag, out reportNames, out streams);
            if (reportNames.Length > 1)
            {
                for (int i = 0; i < streams.Length; i++)
                {
                    Disposable.TryDisposeAndClear(ref streams[i]);
                }
                throw new ApplicationException("Object contains more than one report file. Use method OpenReportStreams instead OpenRDLCStream to get them");
            }
            return streams[0];
        }

        /// <summary>
        /// Resolves the report file names held in reportFileNamesTag on the report folder object to
        /// attachment streams of the current message. On success, streams[i] and reportNames[i]
        /// refer to the same file; on any exception, no stream opened here is left open.
        /// </summary>
        protected void OpenReportStreams(TPropertyTag reportFileNamesTag, out string[] reportNames, out Stream[] streams)
        {
            streams = new Stream[0];
            reportNames = new string[0];
            // The attachments container is released when this block exits, on success and on
            // failure.
            using (IObjectContainer attachs = ObjectHolder[Message.PR_MESSAGE_ATTACHMENTS].OpenChildrenObjectsContainer())
            {
                ((IFetchedAttributes)attachs).ReSetFetchedAttributes(new TPropertyTag[] { Attachment.PR_ATTACH_LONG_FILENAME });
                IObjectHolder[] attachments = attachs.QueryObjects(0, false);
                // The report folder object is opened by ReportFolderId through the session of the
                // current object, so a subclass must provide that id.
                using (IObjectHolder file = ((ISessionHolder)ObjectHolder).Session.OpenObject(ReportFolderId))
                {
                    IObjectPropertyHolder ph = file[reportFileNamesTag];
                    string[] rdlcFileNames = new string[0];
                    if (ph != null && ph.Exists)
                    {
                        // A multi-string attribute supplies all of its values in order; any other
                        // format is read as one file name.
                        if (ph.Attribute.Format == Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.MultiString)
                        {
                            rdlcFileNames = ph.StringValues;
                        }
                        else
                        {
                            rdlcFileNames = new string[] { ph.StringValue };
                        }
                    }
                    // A missing attribute and an empty value list both lead here; the exception
                    // carries the folder id and the tag in "extended info".
                    if (rdlcFileNames.Length == 0)
                    {
                        throw new ApplicationException(Resource.RdlcFileNotSet)
                                                              {
                                                                  Data = {
                                                                             {
                                                                                 "extended info",
                                                                                 string.Format(Resource.AttrNotSetMessage, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(ReportFolderId),
                                                                                               PropertyTag.ToString(reportFileNamesTag)) + "\t"
                                                                             }
                                                                         }
                                                              };
                    }
                    // Every name is checked before any stream is opened, so a missing file throws
                    // without anything left to release.
                    for (int i = 0; i < rdlcFileNames.Length; i++)
                    {
                        if (GetAttachFile(attachments, rdlcFileNames[i]) == null)
                        {
                            throw new ApplicationException(string.Format(Resource.MsgFileNotFound, rdlcFileNames[i]))
                                                                  {
                                                                      Data = {
                                                                                 {
                                                                                     "extended info",
                                                                                     string.Format(Resource.ExtInfoFileNotFound, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(ReportFolderId),
                                                                                                   PropertyTag.ToString(reportFileNamesTag)) + "\t"
                                                                                 }
                                                                             }
                                                                  };
                        }
                    }
                    streams = new Stream[rdlcFileNames.Length];
                    reportNames = new string[rdlcFileNames.Length];
                    for (int i = 0; i < rdlcFileNames.Length; i++)
                    {
                        IObjectHolder file2 = GetAttachFile(attachments, rdlcFileNames[i]);
                        streams[i] = file2[Attachment.PR_ATTACH_DATA_BIN].OpenStream(BinaryStreamAccessMode.Read, false);
                        // When a stream cannot be opened, the streams already opened for earlier
                        // names are disposed before throwing, so none leak.
                        if (streams[i] == null)
                        {
                            for (int j = 0; j < i; j++)
                            {
                                Disposable.TryDisposeAndClear(ref streams[j]);
                            }
                            throw new ApplicationException(string.Format(Resource.CouldNotLoadFile_Msg, rdlcFileNames[i]))
                                                                  {
                                                                      Data = {
                                                                                 {
                                                                                     "extended info",
                                                                                     string.Format(Resource.ExtInfoFileNotFound, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(ReportFolderId),
                                                                                                   PropertyTag.ToString(reportFileNamesTag)) + "\t"
                                                                                 }
                                                                             }
                                                                  };
                        }
                        reportNames[i] = rdlcFileNames[i];
                        // Only the last extension is stripped, for example Main.rdlc becomes Main
                        // and a.b.rdlc becomes a.b; a name with no dot stays as it is.
                        int ix = reportNames[i].LastIndexOf('.');
                        if (ix != -1)
                        {
                            reportNames[i] = reportNames[i].Remove(ix);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The base getter always throws, so a subclass has to override it before OpenReportStreams
        /// can be used.
        /// </summary>
        public virtual OID ReportFolderId
        {
            get { throw new NullReferenceException("ReportFolderId is unspecified"); }
        }

        /// <summary>
        /// The base getter always throws; a subclass supplies the viewer that GenerateReport resets
        /// and fills.
        /// </summary>
        public virtual ReportViewer ReportViewer
        {
            get { throw new NullReferenceException("ReportViewer is unspecified"); }
        }

        /// <summary>
        /// Returns null by default, and GenerateReport then attaches no subreport handler; a
        /// subclass overrides it to supply data to subreports.
        /// </summary>
        public virtual SubreportProcessingEventHandler SubreportProcessingEventHandler
        {
            get { return null; }
        }
    }
}
