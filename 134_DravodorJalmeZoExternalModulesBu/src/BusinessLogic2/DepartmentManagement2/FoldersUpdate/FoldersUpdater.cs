/*
 * Turns row-added and row-deleted notifications into department change events for employees.
 * OnRowsAdded and OnRowsDeleted pass their parallel arrays to _GetAffectedUsers. That method keeps
 * only rows in the Employee Department container whose parent category is or inherits the Employee
 * category, and returns a user-department pair for each. Each pair goes to
 * DepartmentPropertyChangeManager as PropertySet or PropertyRemoved. A QueueTimer built over that
 * same manager is owned here and disposed with this object.
 */
using System.Collections.Generic;
using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.DepartmentManagement2.FoldersUpdate
{
    internal class FoldersUpdater : Disposable
    {
        private readonly ApplicationServer.ObjectDataManagment.Categories.IManager _CatMngr;
        private QueueTimer _Timer;
        private readonly DepartmentPropertyChangeManager _DepartmentPropertyChangeManager;

        public FoldersUpdater(ISession session)
        {
            IObjectDataManager obj = session.ObjectDataManager;
            _CatMngr = obj.CategoriesManager;
            _DepartmentPropertyChangeManager = new DepartmentPropertyChangeManager(obj);
            // The change manager fills both of the timer's manager arguments, so the timer works
            // with the same instance that the handlers feed.
            _Timer = new QueueTimer(_DepartmentPropertyChangeManager, 45, 110, _DepartmentPropertyChangeManager);
        }

        /// <summary>
        /// Returns one holder per department row of a user that changed, or null when no row concerns
        /// an employee department. All arrays are read by the same index, so they must be parallel
        /// and of equal length.
        /// </summary>
        private UserInfoHolder[] _GetAffectedUsers(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
        {
            // Stays null until the first Department row, so a batch with none skips the category
            // lookup entirely. Once filled, it covers every row and is read by index. Example:
            // tags are [Department, Other, Department] and parent categories are [E, X, F], where
            // only E derives from Employee. The lookup runs at row 0, and only row 0 yields a
            // holder.
            bool[] aff_cat_ok = null;
            List<UserInfoHolder> users = null;
            for (int i = 0; i < containerTags.Length; i++)
            {
                if (containerTags[i].IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag)) 
                {
                    //ownerOID = OID, Категория = User, containerTag = JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.(Attributes) - Отдел, objectOid = Depart_ОРГ145, objectCategory = Отдел
                    if (aff_cat_ok == null)
                    {
                        // One batch call compares every parent category with the Employee
                        // category, pairing them through an array of equal length.
                        aff_cat_ok = _CatMngr.IsOrInheritedFrom(parentCategoryOIDs,
                            OIDExtensions.CreateArray(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID, parentCategoryOIDs.Length));
                    }
                    if (aff_cat_ok[i])
                    {
                        UserInfoHolder uih = new UserInfoHolder(parentOIDs[i], objectOIDs[i]);
                        if (users == null)
                        {
                            users = new List<UserInfoHolder>();
                        }
                        // Every row is reported, so a user with several rows in one batch is
                        // reported once per department.
                        users.Add(uih);
                    }
                }
            }
            // Returning null instead of an empty array tells both handlers there is nothing to
            // forward.
            if (users != null)
            {
                return users.ToArray();
            }
            return null;
        }

        public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs,
            OID[] objectCategoryOIDs, _Event[] events)
        {
            UserInfoHolder[] uihs = _GetAffectedUsers(parentOIDs, parentCategoryOIDs, containerTags, objectOIDs, objectCategoryOIDs, events);
            if (uihs != null)
            {
                foreach (UserInfoHolder uih in uihs)
                {
                    _DepartmentPropertyChangeManager.PropertyRemoved(uih);
                }
            }
        }

        public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs,
            OID[] newObjectCategoryOIDs, _Event[] events)
        {
            UserInfoHolder[] uihs = _GetAffectedUsers(parentOIDs, parentCategoryOIDs, containerTags, newObjectOIDs, newObjectCategoryOIDs, events);
            if (uihs != null)
            {
                foreach (UserInfoHolder uih in uihs)
                {
                    _DepartmentPropertyChangeManager.PropertySet(uih);
                }
            }
        }

        /// <summary>
        /// Only the timer is released here, and only when disposing is true. The field is nulled so
        /// that a second call skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _Timer != null)
            {
                _Timer.Dispose();
                _Timer = null;
            }
            base.Dispose(disposing);
        }
    }
}
