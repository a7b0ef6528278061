/*
 * Resolves the display name of a correspondent's department from an organisation ID and a
 * department ID, using two filtered child lookups through the object data manager. It first
 * searches the correspondents dictionary's contents for organisations whose host ID equals orgID.
 * It then searches the first match's contact persons for one whose mailbox ID equals
 * orgDepartmentID and returns that object's display name. A miss at either stage gives an empty
 * string, not an exception; only null or empty arguments throw.
 */
using System;
using FDOD = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using FDRHR = Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using FDSMS = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using FDSC = BrimeTro.ExternalModule.Schema.CorrespondentOBTELIX;
using FDSD = BrimeTro.ExternalModule.Schema;

namespace BrimeTro.Express.Plugin
{
    /// <summary>
    /// класс для работы с корреспондентом
    /// </summary>
    internal class CorrespondentDepartment : ICorrespondentDepartment
    {
        #region members
        /// <summary>
        /// Required manager through which every lookup goes; the constructor rejects null, so the
        /// method calls it without checks.
        /// </summary>
        private FDOD.IObjectDataManager _Obj;
        #endregion members

        #region .ctor
        public CorrespondentDepartment(FDOD.IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
        }

        #endregion .ctor

        /// <summary>
        /// получить подразделение для передачи по орг.ид и орг.д подразделения
        /// </summary>
        /// <param name="orgID">идентификатор организации</param>
        /// <param name="orgDepartmentID">идентификатор подразделения</param>
        public string GetCorrespondentDepartmentByID(string orgID, string orgDepartmentID)
        {
            // Both null and empty IDs throw ArgumentException before any lookup runs.
            if (string.IsNullOrEmpty(orgID))
                throw new ArgumentException("orgID");

            if (string.IsNullOrEmpty(orgDepartmentID))
                throw new ArgumentException("orgDepartmentID");

            // A single equality condition wrapped in an AND table restriction, so the AND has just
            // this one term to combine.
            var propertyRestriction = new FDRHR.PropertyRestrictionHelper(FDSC.Attributes.IdHost.Tag, orgID,
                DS.relopEQ.ConstVal);
            var tableRestriction = new FDRHR.TableRestrictionHelper(DS.resAND.ConstVal, new FDRHR.IRestrictionHelper[]
            {
                propertyRestriction
            });

            var orgFolder = _Obj.GetChildren(new DS.OID[] { Dictionaries.KorrespondentsDictionary },
                new DS.TPropertyTag[] { FDSMS.MessagesFolder.PR_CONTAINER_CONTENTS }, tableRestriction);

            if (orgFolder != null && orgFolder.Length > 0)
            {
                // If several organisations share the same host ID, only the first one GetChildren
                // returns is searched further.
                var firstOrgItem = orgFolder[0];

                var partyFields = new FDRHR.PropertyRestrictionHelper(FDSD.ContactOBTELIX.Attributes.IdMailbox.Tag, orgDepartmentID,
                    DS.relopEQ.ConstVal);
                var mailFilter = new FDRHR.TableRestrictionHelper(DS.resAND.ConstVal, new FDRHR.IRestrictionHelper[]
                {
                    partyFields
                });

                var objCorrespAttach = _Obj.GetChildren(new DS.OID[] { firstOrgItem },
                    new DS.TPropertyTag[] { PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS }, mailFilter);
                if (objCorrespAttach != null && objCorrespAttach.Length > 0)
                {
                    // Likewise, if several contact persons share the mailbox ID, the first
                    // returned one supplies the name.
                    var objPartyItem = objCorrespAttach[0];
                    return _Obj.GetObjectDisplayName(objPartyItem);
                }
            }
            // Reached when either the organisation or its department is not found.
            return String.Empty;
        }
    }
}
