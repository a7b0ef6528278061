/*
 * Handles end-of-work notifications by filing the finished document into folders named by its
 * category and stamping its last review time. The category lists folder unique names in a
 * multi-valued string attribute. The folder objects are found among the Folders children of the
 * user's public and private entry points and matched by UniqueName. The review time is written
 * directly, or through a cloned session acting as the lock holder when the document is locked.
 * Begin-work notifications do nothing, and both callbacks trace exceptions instead of passing them
 * on.
 */
using System;
using System.Collections.Generic;

using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using WorkStatisticsDocument = Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics
{
    internal class RecentDocumentManager : IWorkCallback
    {
        private SessionHolder _SessionHolder;

        public RecentDocumentManager(SessionHolder session)
        {
            this._SessionHolder = session;
        }

        /// <summary>
        /// Does nothing; OnBeginWork still wraps it in the same error handling.
        /// </summary>
        private void _OnBeginWork(UserIdentity user, DS.OID parentOID, DS.OID documentOID, DS.OID categoryOID)
        {
        }

        private void _OnEndWork(UserIdentity user, DS.OID documentOID)
        {
            DS.OID categoryOID = _SessionHolder.CategoryManager.GetObjectCategory(documentOID);
            // Only documents whose category belongs to the DocumentType category are processed.
            // Any other document returns without changes.
            if (!_SessionHolder.CategoryManager.IsObjectBelongsToCategory(categoryOID, DocumentType.Category.OID, true))
                return;

            DS.ObjectProperty[] docType = _SessionHolder.ObjectDataManager.GetProperties(categoryOID, new DS.TPropertyTag[]{ DocumentType.Attributes.ReсentFolders.Tag });
            if (docType == null)
                return;
            // A value that is not a multi-valued string means no folders are configured, and the
            // method returns.
            if (docType[0].Value.Discriminator != DS.ptmvString8.ConstVal)
                return;

            string[] unqNames = docType[0].Value.GetMVstrVal();

            // Check the array for null or empty string
            List<string> resList = new List<string>(unqNames.Length);
            // For example, {"Inbox", "", null} is reduced to {"Inbox"}. A list with no usable
            // names returns.
            for (int i = 0; i < unqNames.Length; i++)
            {
                if (!string.IsNullOrEmpty(unqNames[i]))
                    resList.Add(unqNames[i]);
            }
            if (resList.Count == 0)
                return;

            if (unqNames.Length != resList.Count)
                unqNames = resList.ToArray();
            

            DS.ObjectProperty[] userEntries = _SessionHolder.ObjectDataManager.GetProperties(user.UserOID, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint, 
                                                                                             Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint });

            // _GetOIDValue turns a non-OID value into the unspecified OID, so the checks below
            // treat it as absent.
            DS.OID entryPoint = _GetOIDValue(userEntries[0]);
            DS.OID pEntryPoint = _GetOIDValue(userEntries[1]);
            

            DS.OID[] entryPoints;
            // Only specified entry points are searched, and if neither is set the method returns.
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsUnspecified(entryPoint))
            {
                if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsUnspecified(pEntryPoint))
                    return;
                entryPoints = new DS.OID[] { pEntryPoint };
            }
            else if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsUnspecified(pEntryPoint))
                entryPoints = new DS.OID[] { entryPoint };
            else
                entryPoints = new DS.OID[] { entryPoint, pEntryPoint };

            // Candidate folders are the Folders children of the entry points, read without a
            // restriction.
            DS.OID[] folderOIDs = this._SessionHolder.ObjectDataManager.GetChildren(entryPoints, new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag }, default(DS.TableRestriction), false, true);
            if (folderOIDs.Length == 0)
                return;

            // create filter
            TableRestrictionHelper filter = new TableRestrictionHelper(1, unqNames.Length);
            // One UniqueName equality condition is added to the filter per configured name.
            for (int i = 0; i < unqNames.Length; i++)
            {
                filter.Add(new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, unqNames[i], DS.relopEQ.ConstVal));
            }

            

            // RestrictObjects returns positions in folderOIDs, which are mapped back to OIDs
            // below. With no match the method returns without touching the document.
            int[] indexes = this._SessionHolder.ObjectDataManager.RestrictObjects(folderOIDs, filter.GetTableRestriction(), new DS.SortOrderSet());
            if (indexes.Length == 0)
                return;

            DS.OID[] resOIDs = new DS.OID[indexes.Length];
            for (int i = 0; i < indexes.Length; i++)
            {
                resOIDs[i] = folderOIDs[indexes[i]];
            }

            // prepare data for inserting listIncludeDoc
            DS.TPropertyTag[][] subFolderDocumentArray = new DS.TPropertyTag[resOIDs.Length][];
            DS.OID[][][] valuesArray = new DS.OID[resOIDs.Length][][];
            // Every matched folder gets the same single row: its Documents attribute receives
            // documentOID.
            for (int i = 0; i < resOIDs.Length; i++)
            {
                subFolderDocumentArray[i] = new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag };
                valuesArray[i] = new DS.OID[][] { new DS.OID[] { documentOID } };
            }
            // The time is stored as a UTC Windows file time.
            DateTime date = DateTime.UtcNow;
            ObjectProperty lastReviewTime = new ObjectProperty();
            lastReviewTime.PropertyTag = WorkStatisticsDocument.Attributes.LastReviewTime.Tag;
            lastReviewTime.Value.SettVal(date.ToUniversalTime().ToFileTime());

            DS.OID lockUserOID;
            // A locked document is written through a clone acting as the lock holder. EndActAs
            // sits in finally so the act-as ends even when the write fails, and the using block
            // disposes the clone.
            if (_SessionHolder.ObjectDataManager.TryGetLockObjectInfo(documentOID, out lockUserOID))
            {
                 using (ISession session = _SessionHolder.Session.Clone())
                 {
                     session.AccessControlManager.RoleManager.BeginActAs(lockUserOID);
                     try
                     {
                         session.ObjectDataManager.SetProperties(documentOID, new ObjectProperty[] { lastReviewTime });
                     }
                     finally
                     {
                         session.AccessControlManager.RoleManager.EndActAs();
                     }
                 }
            }
            else
                _SessionHolder.ObjectDataManager.SetProperties(documentOID, new ObjectProperty[] { lastReviewTime });

            // Folders are updated only after the review time has been written, so a failure there
            // leaves the folders unchanged.
            _SessionHolder.ObjectDataManager.AddChildren(resOIDs, subFolderDocumentArray, valuesArray);
        }

        #region IWorkCallback members

        public void OnBeginWork(UserIdentity user, DS.OID parentOID, DS.OID documentOID, DS.OID categoryOID)
        {
            try
            {
                this._OnBeginWork(user, parentOID, documentOID, categoryOID);
            }
            catch (Exception ex)
            {
                TraceSources.Main.Instance.TraceError(Resources.AdviseOnBeginWorkError, ex.ToString());
            }
        }

        public void OnEndWork(UserIdentity user, DS.OID documentOID)
        {
            try
            {
                this._OnEndWork(user, documentOID);
            }
            catch (Exception ex)
            {
                // Exceptions are traced here, so the notifying code never sees a failure from this
                // callback.
                TraceSources.Main.Instance.TraceError(Resources.AdviseOnBeginWorkError, ex);
            }
        }

        #endregion IWorkCallback members

        /// <summary>
        /// Returns the unspecified object OID for any value that is not an OID.
        /// </summary>
        private static DS.OID _GetOIDValue(DS.ObjectProperty property)
        {
            if (property.Value.Discriminator != DS.ptOID.ConstVal)
                return Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
            return property.Value.GetoidVal();
        }
    }
}
