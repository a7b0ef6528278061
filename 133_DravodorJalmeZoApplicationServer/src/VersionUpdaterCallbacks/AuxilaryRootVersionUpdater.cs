/*
 * Upgrades the users' auxiliary folders storage object to version 2, with Update choosing the
 * stage by the current version: 0 runs stage one, 1 runs stage two, and any other value does
 * nothing. Stage one reads each user's auxiliary point, adds the found points as FoldersContainer
 * children of the storage object, warns about users without one and moves points whose parent is
 * another object under the storage object. Stage two sets PR_HAS_ATTACH to true on the parent
 * objects returned for the attachment containers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Dravodor.TemplateLibrary;
using FUAC_ODMS_PT = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using FUAC_P_ODMS_O = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects;
using FUAVC = Dravodor.JalmeZo.ApplicationServer.VersionControl;
using FUAVC_S_PT = Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags;
using FUAMS = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using FUAC = Dravodor.JalmeZo.ApplicationServer.Converters;
using FUAACL_S = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.VersionUpdaterCallbacks
{
    internal class AuxilaryRootVersionUpdater : FUAVC.IVersionUpdaterCallback
    {
        const int FINAL_VERSION = 2;

        void _StageOne(ISession session)
        {
            Trace.WriteLine(string.Format(Resource.AuxilaryFoldersStart, 1));
            Trace.WriteLine(Resource.AuxilaryParentVerify);

            // Results of GetProperties run parallel to oids, and [i][0] is the one requested
            // property for user i.
            var oids = session.AccessControlManager.UserManagment.Users;
            var userAuxilaryPoint =
                session.ObjectDataManager.GetProperties(oids, FUAACL_S.PropertyTags.UserAuxilaryPoint);

            List<DS.OID> noErrorTypes = new List<DS.OID>();

            for (int i = 0; i < userAuxilaryPoint.Length; i++)
            {
                // A property of type ptError means the user has no auxiliary point; such users are
                // skipped here and warned about below.
                if (userAuxilaryPoint[i][0].PropertyTag.Type != DS.ptError.ConstVal)
                    noErrorTypes.Add(userAuxilaryPoint[i][0].Value.GetoidVal());
            }
            // All found points are attached in one call, before the reparenting pass below.
            session.ObjectDataManager.AddChildren(
                //root
                ObjectOIDWithVersion,
                //tag
                FUAC_ODMS_PT.FoldersContainer,
                //oids
                noErrorTypes.ToArray());

            var displayNameProperty = session.ObjectDataManager.GetProperties(oids,
                FUAC_ODMS_PT.DisplayName);

            for (int i = 0; i < userAuxilaryPoint.Length; i++)
            {
                if (userAuxilaryPoint[i][0].PropertyTag.Type == DS.ptError.ConstVal)
                {
                    // The user is named by display name, or by the OID string when the display
                    // name is an error or empty.
                    string uidDisplayName = (displayNameProperty[i][0].PropertyTag.Type == DS.ptError.ConstVal)
                        ? FUAC.OID.ToString(oids[i])
                        : (string.IsNullOrEmpty(displayNameProperty[i][0].Value.GetstrVal())) ?
                    FUAC.OID.ToString(oids[i]) : displayNameProperty[i][0].Value.GetstrVal();
                    Trace.TraceWarning(string.Format(Resource.AuxilaryWarning, uidDisplayName));
                }
                else
                {
                    var userAuxilvalue = userAuxilaryPoint[i][0].Value.GetoidVal();
                    // Only points whose current parent differs from the storage object are
                    // reported and moved.
                    if (!FUAC.OID.Equals(session.ObjectDataManager.AccessControlManager.GetParent(userAuxilvalue),
                        ObjectOIDWithVersion))
                    {
                        string uidDisplayName = (displayNameProperty[i][0].PropertyTag.Type == DS.ptError.ConstVal)
                            ? FUAC.OID.ToString(oids[i])
                            : (string.IsNullOrEmpty(displayNameProperty[i][0].Value.GetstrVal())) ?
                        FUAC.OID.ToString(oids[i]) : displayNameProperty[i][0].Value.GetstrVal();
                        Trace.WriteLine(string.Format(Resource.AuxilaryFoldersParentChanged, uidDisplayName));
                        session.ObjectDataManager.AccessControlManager.SetParent(userAuxilvalue, ObjectOIDWithVersion);
                    }

                }
            }

            Trace.WriteLine(string.Format(Resource.AuxilaryFoldersEnd, 1));

        }

        void _StageTwo(ISession session)
        {
            Trace.WriteLine(string.Format(Resource.AuxilaryFoldersStart, 2));
            try
            {
                var containers = session.ObjectDataManager.GetObjectsInContainers(new[] { FUAMS.Message.PR_MESSAGE_ATTACHMENTS }, default(DS.TableRestriction), default(DS.SortOrderSet));
                // Returning here still runs the finally block, so the end message is written even
                // when nothing is found.
                if (containers == null || containers.Length == 0)
                    return;
                // Duplicates are removed with the OID comparer before and after the parent lookup,
                // so each parent is updated once.
                var uniquedContainers = Arrays.Uniquize(containers, FUAC.OID.EqualityComparer.Instance);

                var parentOids = session.ObjectDataManager.GetParents(uniquedContainers, new[] { FUAMS.Message.PR_MESSAGE_ATTACHMENTS }, default(DS.TableRestriction), true, true);

                var uniquedParentOids = Arrays.Uniquize(parentOids, FUAC.OID.EqualityComparer.Instance);

                // One property object, PR_HAS_ATTACH set to true, is applied to all unique parents
                // in a single call.
                session.ObjectDataManager.SetProperties(uniquedParentOids, new DS.ObjectProperty[] { FUAC.Properties.ObjectPropertyBuilder.Create(true, FUAMS.Message.PR_HAS_ATTACH) });
            }
            catch (Exception excp)
            {
                Trace.TraceError(excp.ToString());
                // The error is traced and rethrown wrapped in DefferedExecutionExeception, with
                // the original as its inner exception.
                throw new FUAVC.DefferedExecutionExeception(excp.Message, excp);
            }
            finally
            {
                Trace.WriteLine(string.Format(Resource.AuxilaryFoldersEnd, 2));
            }
        }

        public void Update(FUAVC.IVersionUpdaterContext versionUpdater)
        {
            switch (versionUpdater.CurrentVersion)
            {
                case 0:
                    _StageOne(versionUpdater.Session);
                    break;
                case 1:
                    _StageTwo(versionUpdater.Session);
                    break;
            }
        }

        public DS.OID ObjectOIDWithVersion
        {
            get { return FUAC_P_ODMS_O.UsersAuxilaryFoldersStorageOID; }
        }

        public int FinalVersion { get { return FINAL_VERSION; } }

        public DS.TPropertyTag VersionTag { get { return FUAVC_S_PT.Version; } }

        public DS.TPropertyTag VersionOldTag { get { return FUAC.PropertyTag.Empty; } }

        DS.OID _AuxilaryFoldersRoot = FUAC.OID.Empty;
    }
}
