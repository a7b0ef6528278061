/*
 * Reads a user's template OID and entry-point folder OID in one property request to the object
 * data manager, returning Unspecified for any value that is not found.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.DepartmentManagement2.FoldersUpdate
{
    internal class UserProps
    {
        /// <summary>
        /// Order matters: slot 0 is the template tag and slot 1 is the user entry point, and
        /// GetUserTemplateAndHomeFolders reads the result by these indexes.
        /// </summary>
        private static readonly TPropertyTag[] _TAGS_USER_PROPS = new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Template.Tag, PropertyTags.UserEntryPoint };

        IObjectDataManager _Obj;

        public UserProps(IObjectDataManager obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            _Obj = obj;
        }

        /// <summary>
        /// Both outputs start as Unspecified. They stay that way when the request returns null, or
        /// when the tag in a slot differs from the one requested.
        /// </summary>
        public void GetUserTemplateAndHomeFolders(OID userID, out OID templateID, out OID homeFolderID)
        {
            templateID = ApplicationServer.Converters.OID.Unspecified;
            homeFolderID = ApplicationServer.Converters.OID.Unspecified;
            ObjectProperty[] props = _Obj.GetProperties(userID, _TAGS_USER_PROPS);
            if (props == null)
            {
                return;
            }
            if (props[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Template.Tag))
            {
                templateID = props[0].Value.GetoidVal();
            }
            if (props[1].PropertyTag.IsEquals(PropertyTags.UserEntryPoint))
            {
                homeFolderID = props[1].Value.GetoidVal();
            }
        }
    }

}
