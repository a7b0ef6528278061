/*
 * Reads the approval state of one route point for a form. The constructor opens the route point
 * object by the form model's ObjectOID. LinkedDocument reads that object's linked document
 * reference, and DocumentVersions opens the linked document and turns its versions journal into a
 * map from version id text to display name. Dispose releases the opened object, so the helper must
 * be disposed. The static RoutePointImageFileName maps a coordination result to an icon file name
 * and needs no instance.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination;
using System.Runtime.CompilerServices;
using JalmeZo.Web.Models;
using JalmeZo.Web.Routes.Models.RoutePoint;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using System.Dynamic;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.Containers;

namespace JalmeZo.Web.Routes.Models.Approval
{
    public class ResultOfApprovalFormHelper : IDisposable
    {
        /// <summary>
        /// Route point object opened in the constructor and owned by this helper; Dispose releases
        /// it, and both properties return null while it is null.
        /// </summary>
        private IObjectHolder _RoutePointObjectHolder;

        public ResultOfApprovalFormHelper(IJalmeZoSession jalmeZoSession, PartialFormModel partialFormModel)
        {
            _RoutePointObjectHolder = jalmeZoSession.OpenObject(partialFormModel.ObjectOID);
        }

        #region Properties

        public OID? LinkedDocument
        {
            get
            {
                if (_RoutePointObjectHolder == null)
                    return null;

                // Reads the linked document reference; a missing attribute definition and an empty
                // value both give null.
                var routeElement = _RoutePointObjectHolder[Attributes.LinkedDocument.Tag];

                if (routeElement.Attribute == null || !routeElement.Exists)
                    return null;
                else
                    return routeElement.OID;
            }
        }

        public Dictionary<string, string> DocumentVersions
        {
            get
            {
                // LinkedDocument is evaluated twice here, reading the attribute again each time.
                if (_RoutePointObjectHolder == null || LinkedDocument == null)
                    return null;

                // The document and its versions container are closed by the using blocks before
                // the method returns; the dictionary holds only strings, so it stays usable
                // afterwards.
                using (var docHolder = _RoutePointObjectHolder.Session.OpenObject(LinkedDocument.Value))
                {
                    using (var versionsHolder = docHolder[Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.VersionsJournal.Tag].OpenChildrenObjectsContainer())
                    {
                        // Fetches only the display name, the one attribute read from each version
                        // besides its Id.
                        versionsHolder.ReSetFetchedAttributes(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
                        // The queried objects are disposed automatically; the code reads their
                        // Id and DisplayName inside this block.
                        versionsHolder.AutoDisposeQueryObjects = true;

                        var versions = versionsHolder.QueryObjects(0, false);

                        var result = new Dictionary<string, string>();
                        for (int i = 0; i < versions.Length; i++)
                        {
                            // Keys are the version OIDs in string form; a repeated id overwrites
                            // the earlier entry instead of adding a second one.
                            result[versions[i].Id.ToStringRepresentation()] = versions[i].DisplayName;
                        }

                        return result;
                    }
                }
            }
        }
        #endregion

        #region IDisposable

        public void Dispose()
        {
            Disposable.TryDisposeAndClear(ref _RoutePointObjectHolder);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Agree gives Closed.png, not agree gives delete.png, taken off concordance gives
        /// stop_16x16.png; a missing holder, an empty value or any other result falls back to
        /// question_16x16.png.
        /// </summary>
        public static string RoutePointImageFileName(IObjectHolder objectHolder)
        {
            IObjectPropertyHolder agreeResultHolder = objectHolder[PropertyTags.EDMS_Routes_VisePoint.CoordinationResult];

            if (agreeResultHolder != null && agreeResultHolder.Exists)
            {
                OID oid = agreeResultHolder.OID;

                if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(oid, Result.AgreeOID))
                    return "Closed.png";
                else if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(oid, Result.NotAgreeOID))
                    return "delete.png";
                else if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(oid, Result.TakenOffFromConcordanceOID))
                    return "stop_16x16.png";
            }

            return "question_16x16.png";
        }

        #endregion
    }
}
