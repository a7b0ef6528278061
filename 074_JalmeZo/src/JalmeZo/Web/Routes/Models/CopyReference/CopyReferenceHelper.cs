/*
 * Builds read-only field controls for the copy-reference route point form. Private properties read
 * the values the form model keeps under the CopyReferenceRoutePointPartialFormInfo property names,
 * turning missing values into defaults. Each public property creates its control once through
 * DocumentCardHelper, disables it and fills it with the matching value, then returns the cached
 * control on later reads, so the value shown is the one present at first access. Dispose releases
 * nothing, since the session and model are only borrowed.
 */
using System;
using DS;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using JalmeZo.Web.DocumentCard.Helpers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.SimpleControls.Model;

namespace JalmeZo.Web.Routes.Models.CopyReference
{
    public class CopyReferenceHelper : IDisposable
    {
        #region Private properties

        private readonly IJalmeZoSession _JalmeZoSession;
        /// <summary>
        /// Source of every value shown: the property names read here are the same ones the
        /// copy-reference controller passes to _SaveValue during BeforeLoad.
        /// </summary>
        private readonly PartialFormModel _PartialFormModel;
        private readonly DocumentCardHelper _DocumentCardHelper;
        /// <summary>
        /// Cached controls, each null until its public property is first read and then reused for
        /// the life of the helper.
        /// </summary>
        private SimpleControlSettings _ExecutorReference;
        private SimpleControlSettings _FolderReference;
        private SimpleControlSettings _FolderTxt;
        private SimpleControlSettings _ExecutorDept;
        private SimpleControlSettings _ExecutorFolder;

        /// <summary>
        /// Falls back to the Unspecified OID when no executor was stored, so the executor control
        /// always receives an OID value.
        /// </summary>
        private OID ExecutorOID
        {
            get
            {
                var oid = _PartialFormModel.GetPartialPropertyOIDValue(CopyReferenceRoutePointPartialFormInfo.FormUniqueName, CopyReferenceRoutePointPartialFormInfo.ExecutorRefProperyName);
                return oid.HasValue ? oid.Value : Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            }
        }

        /// <summary>
        /// Same fallback as ExecutorOID: no stored folder gives the Unspecified OID.
        /// </summary>
        private OID FolderOID
        {
            get
            {
                var oid = _PartialFormModel.GetPartialPropertyOIDValue(CopyReferenceRoutePointPartialFormInfo.FormUniqueName, CopyReferenceRoutePointPartialFormInfo.FolderRefProperyName);
                return oid.HasValue ? oid.Value : Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            }
        }

        /// <summary>
        /// A missing folder name becomes an empty string, never null.
        /// </summary>
        private string FolderText
        {
            get
            {
                return _PartialFormModel.GetPartialPropertyStringValue(CopyReferenceRoutePointPartialFormInfo.FormUniqueName, CopyReferenceRoutePointPartialFormInfo.FoldertxtProperyName) ?? string.Empty;
            }
        }

        /// <summary>
        /// A missing flag reads as false.
        /// </summary>
        private bool IsExecutorDept
        {
            get
            {
                bool? isdept= _PartialFormModel.GetPartialPropertyBoolValue(CopyReferenceRoutePointPartialFormInfo.FormUniqueName, CopyReferenceRoutePointPartialFormInfo.ExecutorDeptProperyName);
                return isdept.HasValue ? isdept.Value : false;
            }
        }
        /// <summary>
        /// Same rule as IsExecutorDept for the folder-search flag: missing reads as false.
        /// </summary>
        private bool IsExecutorFolder
        {
            get
            {
                bool? isdept = _PartialFormModel.GetPartialPropertyBoolValue(CopyReferenceRoutePointPartialFormInfo.FormUniqueName, CopyReferenceRoutePointPartialFormInfo.ExecutorFolderProperyName);
                return isdept.HasValue ? isdept.Value : false;
            }
        }

        #endregion

        #region Public properties

        public SimpleControlSettings ExecutorReference
        {
            get
            {
                if (_ExecutorReference == null)
                {
                    // Bound to the executor attribute tag; IsDisabled makes the control show the
                    // value without letting it be edited, and the stored executor OID is its
                    // value.
                    _ExecutorReference = _DocumentCardHelper.CreateFieldRowControl(CopyReferenceRoutePointPartialFormInfo.FormUniqueName,
                                                                                            CopyReferenceRoutePointPartialFormInfo.ExecutorRefProperyName,
                                                                                            Attributes.Executor.Tag);                    
                    _ExecutorReference.IsDisabled = true;
                    _ExecutorReference.Property = ExecutorOID;
                }
                return _ExecutorReference;
            }
        }

        public SimpleControlSettings FolderReference
        {
            get
            {
                if (_FolderReference == null)
                {
                    // Bound to the copy-reference folder tag and filled from the stored folder
                    // OID, read-only like the others.
                    _FolderReference = _DocumentCardHelper.CreateFieldRowControl(CopyReferenceRoutePointPartialFormInfo.FormUniqueName,
                                                                                            CopyReferenceRoutePointPartialFormInfo.FolderRefProperyName,
                                                                                            PropertyTags.EDMS_Routes_CopyReferencePoint.Folder);
                    _FolderReference.IsDisabled = true;
                    _FolderReference.Property = FolderOID;
                }
                return _FolderReference;
            }
        }

        public SimpleControlSettings FolderTxt
        {
            get
            {
                if (_FolderTxt == null)
                {
                    // Bound to the folder name tag; its value is the stored text, or an empty
                    // string when none was saved.
                    _FolderTxt = _DocumentCardHelper.CreateFieldRowControl(CopyReferenceRoutePointPartialFormInfo.FormUniqueName,
                                                                                            CopyReferenceRoutePointPartialFormInfo.FoldertxtProperyName,
                                                                                            PropertyTags.EDMS_Routes_CopyReferencePoint.FolderName);
                    _FolderTxt.IsDisabled = true;
                    _FolderTxt.Property = FolderText;
                }
                return _FolderTxt;
            }
        }

        public SimpleControlSettings ExecutorDept
        {
            get
            {
                if (_ExecutorDept == null)
                {
                    // Bound to the search-in-executor-department tag; its value is the stored
                    // flag, false when absent.
                    _ExecutorDept = _DocumentCardHelper.CreateFieldRowControl(CopyReferenceRoutePointPartialFormInfo.FormUniqueName,
                                                                                            CopyReferenceRoutePointPartialFormInfo.ExecutorDeptProperyName,
                                                                                            PropertyTags.EDMS_Routes_CopyReferencePoint.SearchInDepartmentExecutor);
                    _ExecutorDept.IsDisabled = true;
                    _ExecutorDept.Property = IsExecutorDept;         
                }
                return _ExecutorDept;
            }
        }

        public SimpleControlSettings ExecutorFolder
        {
            get
            {
                if (_ExecutorFolder == null)
                {
                    // Bound to the search-in-executor-folder tag; its value is the stored flag,
                    // false when absent.
                    _ExecutorFolder = _DocumentCardHelper.CreateFieldRowControl(CopyReferenceRoutePointPartialFormInfo.FormUniqueName,
                                                                                            CopyReferenceRoutePointPartialFormInfo.ExecutorFolderProperyName,
                                                                                            PropertyTags.EDMS_Routes_CopyReferencePoint.SearchInFolderExecutor);
                    _ExecutorFolder.IsDisabled = true;
                    _ExecutorFolder.Property = IsExecutorFolder;
                }
                return _ExecutorFolder;
            }
        }

        #endregion

        /// <summary>
        /// Only stores the inputs and creates a DocumentCardHelper over the same session and model;
        /// no control is built until its property is read.
        /// </summary>
        public CopyReferenceHelper(IJalmeZoSession jalmeZoSession, PartialFormModel partialFormModel)
        {
            _JalmeZoSession = jalmeZoSession;
            _PartialFormModel = partialFormModel;
            _DocumentCardHelper = new DocumentCardHelper(jalmeZoSession, partialFormModel);
        }

        #region IDisposable Members

        /// <summary>
        /// Empty on purpose in effect: the helper opens nothing of its own to release.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
