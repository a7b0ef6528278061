/*
 * Loads report definitions stored as attachments and renders them in a local ReportViewer fed by
 * array data sources. GenerateReport resets the viewer and registers each array as a data source
 * named after its element type. It then calls OpenReportStreams, loading the first stream as the
 * main report and the rest as subreports. OpenReportStreams reads file names from a property of
 * the object identified by ReportFolderId and matches them to attachments through GetAttachFile.
 * Its failures are ApplicationExceptions with an "extended info" entry, which GenerateReport shows
 * in an error form. Derived controls must override ReportFolderId and ReportViewer, whose base
 * getters throw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Reporting.WinForms;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.TemplateLibrary;

using DS;

using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;

namespace Dravodor.JalmeZo.EDMS.Reporting
{
    public partial class BaseReportingControl : BasePropertiesControl
    {
        /// <summary>
        /// Linear, case-sensitive search by name; returns the first parameter whose Name matches,
        /// or null when none does or the collection is empty.
        /// </summary>
        public static ReportParameterInfo FindReportParameter(string parameterName, ReportParameterInfoCollection parameters)
        {
            ReportParameterInfo result = null;
            int i;
            // The empty loop body is intended: the loop only advances i until a match or the end,
            // so i == Count afterwards means not found.
            for (i = 0; (i < parameters.Count) && (parameters[i].Name != parameterName); i++)
                ;
            if (i < parameters.Count)
            {
                result = parameters[i];
            }
            return result;
        }

        /// <summary>
        /// Each element of reportDatas must itself be an array; it becomes one report data source.
        /// Only ApplicationException is caught and shown to the user; other exceptions propagate to
        /// the caller.
        /// </summary>
        public virtual Boolean GenerateReport(TPropertyTag reportFileNamesTag, params object[] reportDatas)
        {
            try
            {
                using (SystemWaitCursor waitCursor = new SystemWaitCursor())
                {
                    ReportViewer viewer = ReportViewer;
                    // Reset clears any report and data sources left from an earlier call, so
                    // repeated calls do not accumulate data sources.
                    viewer.Reset();
                    viewer.ProcessingMode = ProcessingMode.Local;
                    if (SubreportProcessingEventHandler != null)
                        viewer.LocalReport.SubreportProcessing +=
                            SubreportProcessingEventHandler;

                    // Every element is checked before any stream is opened, so a non-array
                    // argument fails with ArgumentException, which is not caught here.
                    for (int i = 0; i < reportDatas.Length; i++)
                    {
                        Type type = reportDatas[i].GetType();
                        if (!type.IsArray)
                            throw new ArgumentException("reportDatas[" + i.ToString() + "] must be array");
                        // The name comes from the array's runtime type, e.g. "Acme.Data.Row[]"
                        // becomes "Acme_Data_Row", which must equal the dataset name in the RDLC.
                        string dataSourceName = reportDatas[i].GetType().ToString();
                        dataSourceName = dataSourceName.Replace('.', '_');
                        dataSourceName = dataSourceName.Replace("[]", String.Empty);
                        viewer.LocalReport.DataSources.Add(
                            new ReportDataSource(dataSourceName, reportDatas[i]));
                    }

                    //open streams
                    string[] reportNames;
                    Stream[] strms;
                    // Opening streams can throw ApplicationException, which lands in the catch
                    // below with its extended info.
                    OpenReportStreams(reportFileNamesTag, out reportNames, out strms);
                    if (strms.Length == 0)
                        return false;

                    try
                    {
                        // Order matters: streams[0] is the main definition, and each later stream
                        // is registered as a subreport under its extension-less name.
                        viewer.LocalReport.LoadReportDefinition(strms[0]);
                        for (int i = 1; i < strms.Length; i++)
                        {
                            viewer.LocalReport.LoadSubreportDefinition(reportNames[i], strms[i]);
                        }

                        viewer.RefreshReport();
                    }
                    finally
                    {
                        // Streams are disposed after RefreshReport, or when loading fails.
                        for (int i = 0; i < strms.Length; i++)
                            Disposable.TryDisposeAndClear(ref strms[i]);
                    }
                }
            }
            catch (ApplicationException ex)
            {
                // The "extended info" text, set by OpenReportStreams, is placed ahead of the full
                // exception text in the details shown by ExceptionForm.
                string sInfo = String.Empty;
                if (ex.Data.Contains("extended info"))
                    sInfo += (String)ex.Data["extended info"];
                sInfo += ex.ToString();
                ExceptionForm.ShowException(ex.Message, sInfo, DisplayName);                
            }

            return true;
        }

        /// <summary>
        /// Returns the first attachment whose PR_ATTACH_FILENAME equals fileName exactly (ordinal,
        /// case-sensitive), or null when attachments is null or nothing matches.
        /// </summary>
        private IObjectHolder GetAttachFile(IObjectHolder[] attachments, String fileName)
        {
            if (attachments != null)
            {
                for (int i = 0; i < attachments.Length; i++)
                {
                    IObjectPropertyHolder propHolder = attachments[i][Attachment.PR_ATTACH_FILENAME];
                    if (propHolder != null && propHolder.Exists && propHolder.StringValue == fileName)
                        return attachments[i];
                }
            }
            return null;
        }

        /// <summary>
        /// For callers that expect exactly one definition; the returned stream is owned by the
        /// caller and must be disposed there.
        /// </summary>
        protected Stream OpenRDLCStream(TPropertyTag rdlcFileNameTag)
        {
            Stream[] strms;
            String[] strReportNames;
            OpenReportStreams(rdlcFileNameTag, out strReportNames, out strms);
            // With several files every opened stream is disposed before throwing, so none leaks;
            // an empty list cannot reach here because OpenReportStreams throws first.
            if (strReportNames.Length > 1)
            {
                for (int i = 0; i < strms.Length; i++)
                    Disposable.TryDisposeAndClear(ref strms[i]);
                throw new ApplicationException("Object contains more than one report file. Use method OpenReportStreams instead OpenRDLCStream to get them");
            }
            return strms[0];
        }

        /// <summary>
        /// The out arrays start empty so they are never null, even if an exception is thrown before
        /// they are filled.
        /// </summary>
        protected void OpenReportStreams(TPropertyTag reportFileNamesTag, out String[] reportNames, out Stream[] streams)
        {
            streams = new Stream[0];
            reportNames = new String[0];
            // Attachments are read from the control's own object holder, while the list of file
            // names comes from the separate report folder object.
            using (IObjectContainer attachmentsContainer = ObjectHolder[Message.PR_MESSAGE_ATTACHMENTS].OpenChildrenObjectsContainer())
            {
                attachmentsContainer.ReSetFetchedAttributes(new TPropertyTag[] { Attachment.PR_ATTACH_LONG_FILENAME });
                IObjectHolder[] attachments = attachmentsContainer.QueryObjects(0, false);
                using (IObjectHolder reportFolder = ObjectHolder.Session.OpenObject(ReportFolderId, null))
                {
                    IObjectPropertyHolder propHolder = reportFolder[reportFileNamesTag];
                    String[] reports = new String[0];
                    if (propHolder != null && propHolder.Exists)
                    {
                        // A multi-valued Unicode property yields several file names; any other
                        // format is treated as one name.
                        if (propHolder.Attribute.Format == PropertyTags.PT_MV_UNICODE)
                            reports = propHolder.StringValues;
                        else
                            reports = new String[]{propHolder.StringValue};
                    }

                    // A missing or empty property is an error, not an empty result.
                    if (reports.Length == 0)
                    {
                        ApplicationException ex = new ApplicationException(Resource.RdlcFileNotSet);
                        ex.Data["extended info"] = String.Format(Resource.AttrNotSetMessage,
                                    OIDConverter.ToString(ReportFolderId), PropertyTag.ToString(reportFileNamesTag)) + "\t";
                        throw ex;
                    }


                    //check exist report files
                    for (int i = 0; i < reports.Length; i++)
                    {
                        // All names are checked before any stream is opened, so a missing file
                        // throws without leaving open streams behind.
                        if (GetAttachFile(attachments, reports[i]) == null)
                        {
                            ApplicationException ex = new ApplicationException(String.Format(Resource.MsgFileNotFound, reports[i]));
                            ex.Data["extended info"] = String.Format(
                                Resource.ExtInfoFileNotFound,
                                OIDConverter.ToString(ReportFolderId), PropertyTag.ToString(
                                reportFileNamesTag)) + "\t";
                            throw ex;
                        }
                    }

                    // Both arrays are parallel: reportNames[i] names the definition in streams[i].
                    streams = new Stream[reports.Length];
                    reportNames = new String[reports.Length];
                    //open streams
                    for (int i = 0; i < reports.Length; i++)
                    {
                        IObjectHolder attach = GetAttachFile(attachments, reports[i]);
                        streams[i] = attach[Attachment.PR_ATTACH_DATA_BIN].OpenStream(
                            BinaryStreamAccessMode.Read, false);
                        // Streams opened before index i are disposed so a failed open does not
                        // leak them.
                        if (streams[i] == null)
                        {
                            for (int j = 0; j < i; j++)
                                Disposable.TryDisposeAndClear(ref streams[j]);
                            ApplicationException ex = new ApplicationException(
                                String.Format(Resource.CouldNotLoadFile_Msg, reports[i]));
                            ex.Data["extended info"] = String.Format(
                                Resource.ExtInfoFileNotFound,
                                OIDConverter.ToString(ReportFolderId), PropertyTag.ToString(reportFileNamesTag)) + "\t";
                            throw ex;
                        }
                        reportNames[i] = reports[i];
                        // Only the last extension is removed: "Main.rdlc" becomes "Main" and
                        // "Sub.v2.rdlc" becomes "Sub.v2"; a name without a dot is kept whole.
                        int iPos = reportNames[i].LastIndexOf('.');
                        if (iPos != -1)
                            reportNames[i] = reportNames[i].Remove(iPos);
                    }
                }
            }
        }

        /// <summary>
        /// Identifies the object whose property lists the report file names; derived classes must
        /// override it.
        /// </summary>
        public virtual OID ReportFolderId
        {
            get { throw new NullReferenceException("ReportFolderId is unspecified"); }
        }
        /// <summary>
        /// The viewer that GenerateReport configures and refreshes; it must be supplied by a
        /// derived class.
        /// </summary>
        public virtual ReportViewer ReportViewer
        {
            get
            {
                throw new NullReferenceException("ReportViewer is unspecified");
            }
        }
        /// <summary>
        /// Null by default, in which case GenerateReport attaches no subreport processing handler.
        /// </summary>
        public virtual SubreportProcessingEventHandler SubreportProcessingEventHandler
        {
            get { return null; }
        }

        public BaseReportingControl()
        {
            InitializeComponent();

            
        }
    }
}
