/*
 * Decides whether the current user may create personal workflow templates, using one flag property
 * on the routes root and the user's group membership.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SelectForm
{
    class PersonalWorkflowsHelper
    {
        public static bool CanCreatePersonalWorkflowsTemplates(IJalmeZoSession session)
        {
            IPropertyValueHolder[] values = session.GetObjectProperties(RoutesRoot.OID, new TPropertyTag[] { RoutesRoot.Attributes.PersonalWorkflowsOperators.Tag });
            // A null result is treated as the routes root object being missing.
            if (values == null)
                throw new ObjectNotExists("RoutesRoot.OID");
            bool canCreatePersonalWorkflowsTemplates = true;
            // A missing property or a false flag leaves creation open to everyone. A true flag
            // limits it to members of the personal workflows operators group, checked through the
            // first entry that IsUserInGroups returns for that single group.
            if (values[0].Exists)
            {
                if (values[0].Property.GetbVal())
                    if (!session.IsUserInGroups(new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Groups.Objects.GroupPersonalWorkflowsOperators })[0])
                        canCreatePersonalWorkflowsTemplates = false;
            }
            return canCreatePersonalWorkflowsTemplates;
        }
    }
}
