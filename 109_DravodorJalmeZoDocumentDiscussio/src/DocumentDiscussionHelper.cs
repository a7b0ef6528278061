/*
 * Collects the users linked to a document object, namely its owner and the executors of the child
 * objects under its execution property, and keeps only those whose category is or inherits from
 * the employee category. EmployeesOIDs has both fill helpers add into one shared set, which drops
 * duplicates, then passes the set to the category filter. EmployeesInfos builds on EmployeesOIDs
 * and pairs each OID with its display name. Both properties return null when no user remains.
 */
using DS;
using System.Collections.Generic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Linq;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;

namespace Dravodor.JalmeZo.DocumentDiscussion.Plugin.Data
{
    public class DocumentDiscussionHelper
    {
        private readonly IObjectHolder _ObjectHolder;

        public DocumentDiscussionHelper(IObjectHolder objectHolder)
        {
            this._ObjectHolder = objectHolder;
        }

        public OID[] EmployeesOIDs
        {
            get
            {
                // A set keyed by the OID comparer means an owner who is also an executor is kept
                // only once.
                var usersOIDs = new HashSet<OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

                this._FillOwner(usersOIDs);
                this._FillExecutionExecutors(usersOIDs);

                return this._FilterExecutors(usersOIDs.ToArray());
            }
        }

        private void _FillOwner(HashSet<OID> usersOIDs)
        {
            var objectOwnerPropertyHolder = this._ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID];

            // A missing or empty owner property adds nothing.
            if (objectOwnerPropertyHolder != null && objectOwnerPropertyHolder.Exists)
            {
                usersOIDs.Add(objectOwnerPropertyHolder.OID);
            }
        }
        private void _FillExecutionExecutors(HashSet<OID> usersOIDs)
        {
            // Without the execution property there are no children to read, so only the owner
            // counts.
            if (!this._ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_EXECUTION].Exists)
            {
                return;
            }

            using (var objectContainer = this._ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_EXECUTION].OpenChildrenObjectsContainer())
            {
                // Only the Executor attribute is fetched for each child, since nothing else is
                // read below.
                objectContainer.ReSetFetchedAttributes(new[] { RoutePoint.Attributes.Executor.Tag });
                objectContainer.AutoDisposeQueryObjects = true;
                foreach (var objectHolder in objectContainer.QueryObjects(0, false)) 
                {
                    if (objectHolder[RoutePoint.Attributes.Executor.Tag].Exists)
                    {
                        usersOIDs.Add(objectHolder[RoutePoint.Attributes.Executor.Tag].OID);
                    }
                }
            }
        }
        private OID[] _FilterExecutors(OID[] usersOIDs)
        {
            if (usersOIDs.Length == 0)
            {
                // Empty input yields null rather than an empty array, which EmployeesInfos checks
                // for.
                return null;
            }

            var categoriesOIDs = this._ObjectHolder.Session.CategoriesManager.GetObjectsCategoryOIDs(usersOIDs);
            // The second array repeats the employee category OID once per category, so both arrays
            // pair by index; the flags are then read by user index, so with three users and flags
            // true, false, true, users 0 and 2 are kept.
            var categoriesIsOrInheritedFromEmployee = this._ObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(
                categoriesOIDs,
                categoriesOIDs.Select(item => Employee.Category.OID).ToArray());

            var filteredUsersOIDs = new HashSet<OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            for (var i = 0; i < usersOIDs.Length; i++)
            {
                if (categoriesIsOrInheritedFromEmployee[i])
                {
                    filteredUsersOIDs.Add(usersOIDs[i]);
                }
            }

            return filteredUsersOIDs.ToArray();
        }

        public ObjectDescriptor[] EmployeesInfos
        {
            get
            {
                var usersOIDs = this.EmployeesOIDs;

                if (usersOIDs == null || usersOIDs.Length == 0)
                {
                    return null;
                }

                // Display names are read by index, so they must come back in the same order as the
                // OIDs.
                var usersDisplayNames = this._ObjectHolder.Session.GetObjectsDisplayNames(usersOIDs);

                var objectsDescriptors = new List<ObjectDescriptor>();

                for (var i = 0; i < usersOIDs.Length; i++)
                {
                    objectsDescriptors.Add(new ObjectDescriptor(usersOIDs[i], usersDisplayNames[i]));
                }

                return objectsDescriptors.ToArray();
            }
        }
    }
}
