/*
 * Runs a report from a template object. Callers set the template OID, the source data and the mode
 * through properties, then call DoReport. DoReport opens the template, rejects the old report
 * category, opens the template's window form and copies the settings into each IReportSupport view
 * until one ends the run. In SaveToFile mode the file is written under ReportTempPath and its path
 * is kept in ReportFiles; otherwise a report form is shown, or the window itself if no view
 * handled the report.
 */
using System;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Reporting;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Reporting
{
	internal class ReportViewerHelper : IReportViewerHelper
	{
		private IJalmeZoSession _JalmeZoSession;
		private string _ReportTempPath;
		private string[] _ReportFiles;
		private string[] _SourceReportFiles;

		public ReportViewerHelper(IJalmeZoSession jalmeZoSession)
		{
			ReportMode = ReportModeEnum.Preview;
			_JalmeZoSession = jalmeZoSession;
		}

		public ReportModeEnum ReportMode { get; set; }

		public DS.OID ReportTemplateOID { get; set; }

		public IObjectHolder SourceDataObject { get; set; }

		public IObjectContainer SourceDataObjectContainer { get; set; }

		public IAttributeDescriptionHolder SourceDataContainerAttribute { get; set; }

		private void _OpenOldReport()
		{
			throw new NotImplementedException(Resource.NotSupportedReportOrTemplate);
		}

		public IForm ParentForm { get; set; }

		public string ReportTempPath
		{
			get
			{
				// Creates a temp folder on the first read when no path was set or the path is
				// empty. A path that was set is used as given.
				if (string.IsNullOrEmpty(_ReportTempPath))
				{
					_ReportTempPath = TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", "REPORT");
				}

				return _ReportTempPath;
			}

			set
			{
				_ReportTempPath = value;
			}
		}

		public string[] ReportFiles
		{
			get
			{
				return _ReportFiles;
			}
		}

		public string[] SourceReportFiles
		{
			get
			{
				return _SourceReportFiles;
			}
			set
			{
				_SourceReportFiles = value;
			}
		}

		public IProgressInfo ProgressInfo { get; set; }

		public void DoReport()
		{
			using (IObjectHolder holder = _JalmeZoSession.OpenObject(ReportTemplateOID))
			{
				DS.OID oldReportCategoryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000044F7E993CED8E489988C765B64BCFABD3");
				// Templates whose category Id equals this fixed OID take the old-report path. That
				// path throws before the try block, so its NotImplementedException reaches the
				// caller rather than the handler below.
				if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(holder.Category.Id, oldReportCategoryOID))
				{
					_OpenOldReport();
					return;
				}

				IFormManager formManager = ((ISessionHolder)holder).Session.ViewSite.CreateFormManager();

				bool disposeWindow = false;
				IWindowForm window = formManager.OpenForm(_JalmeZoSession, null, holder.Id, ParentForm, false);

				try
				{
					IDefaultWindowForm defaultForm = window as IDefaultWindowForm;
					// A window that is not an IDefaultWindowForm, including null, raises
					// NotSupportedException. The last catch handles it by disposing the window and
					// rethrowing.
					if (!(window is IDefaultWindowForm))
					{
						throw new NotSupportedException();
					}

					foreach (IInplaceFormView view in defaultForm.InplaceFormCollectionContainer)
					{
						IReportSupport reportSupport = view.InplaceForm as IReportSupport;
						// Views without report support are skipped. If no view ends the run, the
						// loop finishes and the window is shown as it is.
						if (reportSupport != null)
						{
							reportSupport.Report.ReportMode = ReportMode;
							reportSupport.Report.SourceDataObject = SourceDataObject;
							reportSupport.Report.SourceDataObjectContainer = SourceDataObjectContainer;
							reportSupport.Report.SourceContainerAttribute = SourceDataContainerAttribute;
							reportSupport.Report.SourceReportFiles = SourceReportFiles;
							reportSupport.Report.ContainerTag = ContainerTag;
							reportSupport.Report.ContentsRestriction = ContentsRestriction;
							reportSupport.Report.FileReportOID = FileReportOID;

							if (ReportMode == ReportModeEnum.SaveToFile)
							{
								// The saved file is the only result, so the window is disposed at
								// once. Reading ReportTempPath here may create the temp folder.
								_ReportFiles = new string[] { reportSupport.Report.SaveToFile(ReportTempPath, null, ProgressInfo) };
								window.Dispose();
								return;
							}

							IReportForm reportForm = reportSupport.Report as IReportForm;
							if (reportForm != null)
							{
								reportForm.ShowReport();
								return;
							}
						}
					}

					window.Show();
				}
				catch (NotImplementedException)
				{
					// An unsupported report is reported to the user with a message, and the window
					// is then disposed below. A cancel, in the next handler, disposes it without a
					// message.
					System.Windows.Forms.MessageBox.Show(Resource.InformationNotSupportText, Resource.InformationNotSupportCaption,
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

					disposeWindow = true;
				}
				catch (OperationCanceledException)
				{
					disposeWindow = true;
				}
				catch
				{
					if (window != null)
						window.Dispose();
					throw;
				}

				// Dispose window
				if (disposeWindow && (window != null))
					window.Dispose();
			}
		}

		public DS.TPropertyTag ContainerTag { get; set; }

		public DS.TableRestriction ContentsRestriction { get; set; }

		public DS.OID FileReportOID { get; set; }
	}
}
