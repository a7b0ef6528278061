/*
 * Builds the data for an approval sheet of one document. Generate reads the source document's
 * header properties into one ApprovalDocument, then walks the document's routes and their route
 * points, and turns each point of an accepted category into an ApprovalDocumentTable row. Two
 * boolean properties on the report holder narrow the result: one swaps in a smaller category set,
 * the other keeps only routes visible to the current user. SourceDataObject must be set before
 * Generate, because the document ID comes from it while the session comes from the report holder.
 * The rows are finally ordered by start date, and both lists stay on the instance after Generate
 * returns.
 */
using System;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using Route = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route;
using Document = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document;
using SortOrderSet = DS.SortOrderSet;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReport2;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
using Signature = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.Signature;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Reporting;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using DS;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ApprovalReport
{
    // undocumented
    internal class ApprovalDocumentLocalReport : IReport, IPersistReport
    {
        /// <summary>
        /// Boolean property looked up on the report holder. When it exists and is true, Generate
        /// keeps only the two approval categories instead of the default seven.
        /// </summary>
        public static readonly TPropertyTag USE_ONLY_APPROVAL_POINTS = PropertyTag.FromUInt32(0x6824000B);

        /// <summary>
        /// Boolean property on the report holder. When it exists and is true, the routes pass
        /// through RoutesFilter.FilterVisibleToMeRoutes before their points are read.
        /// </summary>
        public static readonly TPropertyTag BUILD_REPORT_ONLY_FOR_VISIBLE_POINTS = PropertyTag.FromUInt32(0x6825000B);

        /// <summary>
        /// Both the SourceDataObject setter and Generate assign this. Generate takes it from the
        /// report holder, so its queries run in the report holder's session.
        /// </summary>
        private IJalmeZoSession _Session;
        
        /// <summary>
        /// The document being reported on. Generate reads its Id, so it must be set through
        /// SourceDataObject beforehand, or Generate throws a NullReferenceException.
        /// </summary>
        protected IObjectHolder _SourceDataObjectHolder;

        /// <summary>
        /// Header records. Generate appends one per call and never clears the list, so repeated
        /// calls accumulate entries.
        /// </summary>
        protected List<ApprovalDocument> _Documents = new List<ApprovalDocument>();

        /// <summary>
        /// Approval rows. Like _Documents, every Generate call appends to it, and when routes exist
        /// the whole list, including rows from earlier calls, is re-sorted by start date.
        /// </summary>
        protected List<ApprovalDocumentTable> _DocumentsTable = new List<ApprovalDocumentTable>();

        public List<ApprovalDocument> Documents
        {
            get
            {
                return this._Documents;
            }
            set
            {
                this._Documents = value;
            }
        }

        public List<ApprovalDocumentTable> DocumentsTable
        {
            get
            {
                return this._DocumentsTable;
            }
            set
            {
                this._DocumentsTable = value;
            }
        }

        /// <summary>
        /// Fills _Documents and _DocumentsTable for the current source document and returns
        /// bthreateningFlag, which is never changed from true. The report holder must implement
        /// ISessionHolder, otherwise the cast throws InvalidCastException.
        /// </summary>
        public bool Generate(IObjectHolder reportHolder)
        {
            IJalmeZoSession sess = ((ISessionHolder)reportHolder).Session;
            _Session = sess;
            IObjectDataManager dm = sess.ObjectDataManager;
            // Categories whose route points become rows: a point's ObjectCategoryOID must be in
            // this set.
            OIDSet objCategoryOIDsUseInCalculatingApproval = new OIDSet();
            objCategoryOIDsUseInCalculatingApproval.Add(new DS.OID[]{Signature.Category.OID,
                                                                     ApprovalWithAddOthers.Category.ID,
                                                                     EDMS_Approval.Category.OID,
                                                                     CA_Task.CategoryId,
                                                                     ExecutionAutoClosePoint.Category.OID,
                                                                     ExecutionPoint.Category.OID,
                                                                     ExaminationPoint.Category.OID});
            // если установлен - формирую отчет только по точкам простого и сложного визирования на конкретном объекте
            IObjectPropertyHolder usePropertyHolder = reportHolder[ApprovalDocumentLocalReport.USE_ONLY_APPROVAL_POINTS];
            if ((usePropertyHolder != null) && (usePropertyHolder.Exists) && (usePropertyHolder.BoolValue))
            {
                // A fresh set replaces the default, so the two categories are not merged with the
                // seven.
                objCategoryOIDsUseInCalculatingApproval = new OIDSet();
                objCategoryOIDsUseInCalculatingApproval.Add(new DS.OID[]{ApprovalWithAddOthers.Category.ID,
                                                                         EDMS_Approval.Category.OID});
            }

            bool reportOnlyAvaliableObjects = false;
            IObjectPropertyHolder holder = reportHolder[ApprovalDocumentLocalReport.BUILD_REPORT_ONLY_FOR_VISIBLE_POINTS];
            // The property is read only when it exists; otherwise the routes stay unfiltered.
            if (holder != null && holder.Exists)
            {
                reportOnlyAvaliableObjects = holder.BoolValue;
            }

            bool bthreateningFlag = true;
            // Sort order for the route-point query, ascending by the creation-date property. The
            // rows are re-sorted by start date later, and because OrderBy is stable, this query
            // order decides ties between equal start dates.
            DS.PropertySort sortDocCreationDate = new DS.PropertySort();
            sortDocCreationDate.SetPropertyTag(PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DATE_CREATION);
            SortOrderSet sortOrderCreationDate = new SortOrderSet();
            sortOrderCreationDate.SortOrders = new DS.SortOrder[1];
            sortOrderCreationDate.SortOrders[0].SortProperty = sortDocCreationDate;
            sortOrderCreationDate.SortOrders[0].Order = DS.TABLE_SORT_ASCEND.ConstVal;
            // Returns one row of six values for the single source document. DocProperty[0][i]
            // matches the i-th tag in this array, so reordering the tags means updating every
            // index below.
            IPropertyValueHolder[][] DocProperty = _Session.GetObjectsProperties(
                                                                new[] { _SourceDataObjectHolder.Id }
                                                                , new[]{PropertyTags.CA_OutgoingLetter.PR_DISPLAY_NAME
                                                                        ,PropertyTags.CA_OutgoingLetter.PR_REGNUMBER
                                                                        ,PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DATE_CREATION
                                                                        ,PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DOCUMENT_CONTENT
                                                                        ,PropertyTags.CA_OutgoingLetter.EDMS_FIELD_RESPONSIBLE_EXECUTOR
                                                                        ,PropertyTags.CA_OutgoingLetter.EDMS_FIELD_WORKER});

            ApprovalDocument newapprovDoc = new ApprovalDocument();
            // Every header field is assigned in both branches, and an absent property gives empty
            // text.
            if (DocProperty[0][0].Exists)
            {
                string catname = DocProperty[0][0].Property.GetstrVal();
                newapprovDoc.DocumentCategory = catname;
            }
            else
                newapprovDoc.DocumentCategory = string.Empty;
            // The '№ ' prefix is written even when the number is missing, which leaves just the
            // sign and a space.
            if (DocProperty[0][1].Exists)
                newapprovDoc.PR_REGNUMBER = string.Format("№ {0}", DocProperty[0][1].Property.GetstrVal());
            else
                newapprovDoc.PR_REGNUMBER = string.Format("№ {0}", string.Empty);
            // The stored value is a Windows file time. FromFileTime turns it into local time, and
            // only the text before the first space of its current-culture string is kept, which
            // drops the time part in cultures that put a space between date and time.
            if (DocProperty[0][2].Exists)
            {
                var val = DateTime.FromFileTime(DocProperty[0][2].Property.GettVal()).ToString();
                string[] ds = val.Split(new char[] { ' ' });
                newapprovDoc.EDMS_FIELD_DATE_CREATION = ds[0];
            }
            else
                newapprovDoc.EDMS_FIELD_DATE_CREATION = string.Empty;
            if (DocProperty[0][3].Exists)
                newapprovDoc.EDMS_FIELD_DOCUMENT_CONTENT = DocProperty[0][3].Property.GetstrVal();
            else
                newapprovDoc.EDMS_FIELD_DOCUMENT_CONTENT = string.Empty;
            // Index 4 fills EDMS_DOCUMENT_PREPARED and index 5 fills EDMS_DOCUMENT_REGISTERED.
            // Both hold object IDs, shown through GetObjectDisplayName.
            if (DocProperty[0][4].Exists)
                newapprovDoc.EDMS_DOCUMENT_PREPARED = sess.GetObjectDisplayName((DS.OID)DocProperty[0][4].Property.GetoidVal());
            else
                newapprovDoc.EDMS_DOCUMENT_PREPARED = string.Empty;
            if (DocProperty[0][5].Exists)
                newapprovDoc.EDMS_DOCUMENT_REGISTERED = sess.GetObjectDisplayName((DS.OID)DocProperty[0][5].Property.GetoidVal());
            else
                newapprovDoc.EDMS_DOCUMENT_REGISTERED = string.Empty;
            this._Documents.Add(newapprovDoc);
            // Routes linked to the source document through its Routes attribute.
            DS.OID[] routes = dm.GetChildren(new DS.OID[] { _SourceDataObjectHolder.Id },
                                             new[] { Document.Attributes.Routes.Tag },
                                             new DS.TableRestriction(),
                                             true,
                                             true);
            // Filtering is applied to routes, so the points of hidden routes are never queried.
            if (reportOnlyAvaliableObjects)
            {
                RoutesFilter filter = new RoutesFilter(sess);
                routes = filter.FilterVisibleToMeRoutes(routes);
            }
            // With no routes left (none linked, or all filtered out), the else branch adds a
            // single placeholder row. With routes but no matching points, this call adds no rows
            // at all.
            if (routes.Length > 0)
            {
                // Fetches the points of all remaining routes in one query, in the sort order built
                // above.
                DS.OID[] points = dm.GetChildren(routes, new[] { Route.Attributes.RoutePoints.Tag }, new DS.TableRestriction(), sortOrderCreationDate, true);
                if (points.Length > 0)
                {
                    // Each result row holds the seven values in the order of this tag array. Index
                    // 6 is the point's category, and it is checked before any other value is read.
                    foreach (IPropertyValueHolder[] holderList in sess.GetObjectsProperties(points
                                                                                           , new[] { PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR
                                                                                                     , RoutePoint.Attributes.StartDate.Tag
                                                                                                     , RoutePoint.Attributes.ExecutorExaminationDate.Tag
                                                                                                     , PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE
                                                                                                     , PropertyTags.CA_Agreement.EDMS_FIELD_AGREEMENT_RESULT
                                                                                                     , PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT
                                                                                                     , ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID}))
                    {
                        // Null rows and points without a category property are skipped without a
                        // row.
                        if (holderList != null)
                        {
                            if (holderList[6].Exists)
                            {
                                DS.OID CategoryOID = holderList[6].Property.GetoidVal();

                                if (objCategoryOIDsUseInCalculatingApproval.ContainsKey(CategoryOID))
                                {
                                    ApprovalDocumentTable newApprovDocTable = new ApprovalDocumentTable();
                                    if (holderList[0].Exists)
                                        newApprovDocTable.Name = sess.ObjectDataManager.GetObjectDisplayName((DS.OID)holderList[0].Property.GetoidVal());
                                    else
                                        newApprovDocTable.Name = string.Empty;
                                    // A missing start date becomes DateTime.MaxValue, so such rows
                                    // sort after all dated ones. DateStart keeps the shown text
                                    // and DateStartValue keeps the sort key.
                                    if (holderList[1].Exists)
                                    {
                                        newApprovDocTable.DateStart = DateTime.FromFileTime(holderList[1].Property.GettVal()).ToString();
                                        newApprovDocTable.DateStartValue = DateTime.FromFileTime(holderList[1].Property.GettVal());
                                    }
                                    else
                                    {
                                        newApprovDocTable.DateStart = string.Empty;
                                        newApprovDocTable.DateStartValue = DateTime.MaxValue;
                                    }

                                    // Index 2 is the executor's examination date (DateView) and
                                    // index 3 is the report date (DateViz). Both are formatted as
                                    // the current culture's full date and time.
                                    if (holderList[2].Exists)
                                        newApprovDocTable.DateView = DateTime.FromFileTime(holderList[2].Property.GettVal()).ToString();
                                    else
                                        newApprovDocTable.DateView = string.Empty;
                                    if (holderList[3].Exists)
                                        newApprovDocTable.DateViz = DateTime.FromFileTime(holderList[3].Property.GettVal()).ToString(); 
                                    else
                                        newApprovDocTable.DateViz = string.Empty;             
                                    // The agreement result is an object ID, and its display name
                                    // becomes the shown result.
                                    if (holderList[4].Exists)
                                        newApprovDocTable.Result = _Session.ObjectDataManager.GetObjectDisplayName((DS.OID)holderList[4].Property.GetoidVal());
                                    else
                                        newApprovDocTable.Result = string.Empty;
                                    // The executor's report text becomes the row's comment.
                                    if (holderList[5].Exists)
                                        newApprovDocTable.Comments = (string)holderList[5].Property.GetstrVal();
                                    else
                                        newApprovDocTable.Comments = string.Empty;
                                    this._DocumentsTable.Add(newApprovDocTable);
                                }
                            }
                        }
			        }
                }
                // Сортировка таблицы по дате начала
                var sortedTable = _DocumentsTable.ToArray().OrderBy(rec => rec.DateStartValue);
                // The ToArray snapshot makes this Clear harmless. OrderBy is lazy and enumerates
                // its source only when AddRange reads it, so sorting the list itself would find it
                // already empty.
                this._DocumentsTable.Clear();
                this._DocumentsTable.AddRange(sortedTable);
		    }
		    else
		    {
                // Placeholder row for a document without routes; only the five text columns are
                // set, each to an empty string.
                ApprovalDocumentTable newApprovDocTable = new ApprovalDocumentTable();
                newApprovDocTable.Name = string.Empty;
                newApprovDocTable.DateView = string.Empty;
				newApprovDocTable.DateViz = string.Empty;				
                newApprovDocTable.Result = string.Empty;
                newApprovDocTable.Comments = string.Empty;
                this.DocumentsTable.Add(newApprovDocTable);
		    }                                
            return bthreateningFlag;
        }

        #region IReport Members
        public ReportModeEnum ReportMode { get; set; }

        /// <summary>
        /// Setting the source also takes the session from it, so the value must implement
        /// ISessionHolder. Setting null clears the session.
        /// </summary>
        public virtual IObjectHolder SourceDataObject
        {
            get 
            {
                return _SourceDataObjectHolder;
            }
            set
            {
                _SourceDataObjectHolder = value;
                if (value != null)
                    _Session = ((ISessionHolder)SourceDataObject).Session;
                else
                    _Session = null;
            }
        }

        public virtual IObjectContainer SourceDataObjectContainer { get; set; }

        public virtual IAttributeDescriptionHolder SourceContainerAttribute { get; set; }

        public virtual string[] SourceReportFiles { get; set; }

        /// <summary>
        /// Saving to a file is not offered by this report: every call throws NotSupportedException.
        /// </summary>
        public virtual string SaveToFile(string path, string fileType, IProgressInfo progressInfo)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IPersistReport Members

        public TPropertyTag ContainerTag
        {
            get;
            set;
        }

        public TableRestriction ContentsRestriction
        {
            get;
            set;
        }

        public DS.OID FileReportOID
        {
            get;
            set;
        }

        #endregion
    }

    // undocumented
    internal class ApprovalDocument
    {
        /// <summary>
        /// Generate fills this from the document's display-name property.
        /// </summary>
        public string DocumentCategory { get; set; }

        public string PR_REGNUMBER { get; set; }

        public string EDMS_FIELD_DATE_CREATION { get; set; }

        public string EDMS_FIELD_DOCUMENT_CONTENT { get; set; }

        public string EDMS_DOCUMENT_PREPARED { get; set; }

        public string EDMS_DOCUMENT_REGISTERED { get; set; }

        /// <summary>
        /// Column caption from the localized resources, the same for every record.
        /// </summary>
        public string Headerfrom
        {
            get
            {
                return Resource.HeaderFrom;
            }
        }
    }

    // undocumented
    internal class ApprovalDocumentTable
    {
        /// <summary>
        /// Display name of the route point's executor.
        /// </summary>
        public string Name { get; set; }

        public string DateView { get; set; }

        public string DateViz { get; set; }

        public string Result { get; set; }

        public string Comments { get; set; }

        /// <summary>
        /// The shown start text. DateStartValue holds the matching sort key, which is MaxValue when
        /// the point has no start date.
        /// </summary>
        public string DateStart { get; set; }

        public DateTime DateStartValue { get; set; }

        /// <summary>
        /// The Header* properties return localized captions, so each row carries the column titles
        /// alongside its values.
        /// </summary>
        public string HeaderEmployee
        {
            get
            {
                return Resource.HeaderEmployee;
            }
        }

        public string HeaderDateView
        {
            get
            {
                return Resource.HeaderDateView;
            }
        }

        public string HeaderDateVising
        {
            get
            {
                return Resource.HeaderDateVising;
            }
        }

        public string HeaderResult
        {
            get
            {
                return Resource.HeaderResult;
            }
        }

        public string HeaderComments
        {
            get
            {
                return Resource.HeaderComments;
            }
        }
        
        public string HeaderStartDate
        {
            get
            {
                return Resource.HeaderStartDate;
            }
        }
    }
}
