/*
 * Resolves a task's main executor and co-executors into separate sets of employee and department
 * IDs, reading each ID's category through the object data manager. GetExecutors reads the main
 * executor's display name and category, then merges the executor with the co-executors. The
 * GetCoExecutors overloads return co-executors only. OIDSet collapses duplicates, so an executor
 * also listed as a co-executor appears once.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Department = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    internal class TaskExecutors 
    {
        private IObjectDataManager _Obj;
        private ITaskExecutors _TaskExecutors;

        public TaskExecutors(IObjectDataManager obj, ITaskExecutors taskProperties)
        {
            _Obj = obj ?? throw new System.ArgumentNullException("obj");
            _TaskExecutors = taskProperties ?? throw new System.ArgumentNullException("taskProperties");
        }

        public void GetCoExecutors(
            OIDSet users,
            OIDSet departmens)
        {
            var coex = _TaskExecutors.CoExecutors;
            if(coex==null || coex.Length == 0) return;
            // Categories come back in one batched call, indexed the same way as coex.
            var categoryOIDs = _Obj.CategoriesManager.GetObjectsCategory(coex);
            for(int i = 0; i< coex.Length; i++)
            {
                // The guest user is never treated as an executor, and IDs whose category is
                // neither department nor employee are dropped.
                var exec = coex[i]; if(exec.IsEquals(GuestUser.GuestUserID)) continue;
                if(categoryOIDs[i].IsEquals(Department.Category.OID))
                    departmens.Add(exec);
                else
                if(categoryOIDs[i].IsEquals(Employee.Category.OID))
                    users.Add(exec);
            }
        }

        /// <summary>
        /// In this array form each output is null, not empty, when no ID of that kind exists.
        /// </summary>
        public void GetCoExecutors(
            out OID[] executorsUsers, out OID[] executorsDepartments)
        {
            executorsUsers = null;
            executorsDepartments = null;
            var users = new OIDSet();
            var departmens = new OIDSet();
            GetCoExecutors(users, departmens);
            if(users.Count > 0)
                executorsUsers = users.ToArray();
            if(departmens.Count > 0)
                executorsDepartments = departmens.ToArray();
        }

        public void GetExecutors(
            out OID[] executorsUsers, out OID[] executorsDepartments,
            out OID executor, 
            out OID executorCategory, 
            out string executorName)
        {
            executorsUsers = null;
            executorsDepartments = null;

            executor = _TaskExecutors.Executor;
            // The name and category fall back to the ID's string form and Unspecified when the
            // returned tags do not match the requested ones.
            executorName = executor.ToStringRepresentation();
            executorCategory = Converters.OID.Unspecified;

            ObjectProperty[] ret = _Obj.GetProperties(executor,
                PropertyTags.DisplayName, PropertyTags.ObjectCategoryOID);
            // A null result means the executor object does not exist.
            if(ret == null)
                throw new DS.ObjectNotExist();
            if(ret[0].PropertyTag.IsEquals(PropertyTags.DisplayName))
                executorName = ret[0].Value.GetstrVal();
            if(ret[1].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
                executorCategory = ret[1].Value.GetoidVal();

            var users = new OIDSet();
            var departmens = new OIDSet();
            GetCoExecutors(users, departmens);
            // The indexer assignment adds the executor to the set that matches its category; any
            // other category leaves it out.
            if(executorCategory.IsEquals(Employee.Category.OID))
                users[executor] = null;
            else
            if(executorCategory.IsEquals(Department.Category.OID))
                departmens[executor] = null;
            if(users.Count > 0)
                executorsUsers = users.ToArray();
            if(departmens.Count > 0)
                executorsDepartments = departmens.ToArray();
        }
    }
}
