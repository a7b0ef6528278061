/*
 * Two helpers for a users-and-departments list. ContainerListView2ItemComparer orders ListView
 * items by the category of the ObjectData in each item's Tag, with departments first, then
 * employees, then everything else, and breaks ties with the text of one chosen column.
 * DepartmentCache looks up the department category's icon index once at construction. It also
 * fetches the business-logic users-and-departments manager from the session the first time it is
 * asked for, under a lock that Dispose shares, so that loading and disposal cannot interleave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.ObjectDatas;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2;
using Dravodor.TemplateLibrary;
using DS;
using SortOrder = System.Windows.Forms.SortOrder;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2
{
    /// <summary>
    /// ListViewItemComparer2
    /// </summary>
    class ContainerListView2ItemComparer : IComparer
    {
        #region _Col variable

        /// <summary>
        /// Col
        /// </summary>
        private int _Col;

        #endregion


        #region SortOrder

        /// <summary>
        /// SortOrder
        /// </summary>
        public SortOrder _SortOrder;

        #endregion


        #region Constructors

        /// <summary>
        /// ContainerListView2ItemComparer
        /// </summary>
        private ContainerListView2ItemComparer() { }


        /// <summary>
        /// ContainerListView2ItemComparer
        /// </summary>
        /// <param name="column">int</param>
        /// <param name="sortOrder">SortOrder</param>
        public ContainerListView2ItemComparer(int column, SortOrder sortOrder)
        {
            // The column index chooses which SubItems entry breaks ties, so it must be valid for
            // every item that gets compared.
            _Col = column; 
            _SortOrder = sortOrder;
        }

        #endregion


        #region Methods

        /// <summary>
        /// Compare
        /// </summary>
        /// <param name="x">object</param>
        /// <param name="y">object</param>
        /// <returns>int</returns>
        public int Compare(object x, object y)
        {
            ListViewItem iX = x as ListViewItem;
            ListViewItem iY = y as ListViewItem;
            // An item with no Tag compares equal to anything, so it keeps no particular place
            // relative to tagged items.
            if (iX.Tag == null || iY.Tag == null) return 0;

            int xCategoryGroup = _GetSortValue((iX.Tag as ObjectData).CategoryID);
            int yCategoryGroup = _GetSortValue((iY.Tag as ObjectData).CategoryID);

            // Group values only run from 1 to 3, so this subtraction cannot overflow. For a
            // department and an employee it gives 1 - 2 = -1, which puts the department first.
            int iRetVal = xCategoryGroup - yCategoryGroup;
            if (iRetVal == 0)
                iRetVal = string.Compare(iX.SubItems[_Col].Text, iY.SubItems[_Col].Text);

            // Any order other than Ascending negates the result, and that includes None. A
            // descending sort therefore also reverses the groups: the department-versus-employee
            // result of -1 becomes 1, and departments move to the end.
            iRetVal = _SortOrder == SortOrder.Ascending ? iRetVal : -iRetVal;
            return iRetVal;
        }


        /// <summary>
        /// _GetSortValue
        /// </summary>
        /// <param name="categoryOID">OID</param>
        /// <returns>int</returns>
        private int _GetSortValue(DS.OID categoryOID)
        {
            // Departments are always first
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID, categoryOID)) return 1;

            // Then comes employees
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID, categoryOID)) return 2;

            // Other users are last
            return 3;
        }

        #endregion
    }
}

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2
{
    /// <summary>
    /// DepartmentCache
    /// </summary>
    class DepartmentCache : Disposable, IDepartmentCache
    {
        #region Fields

        /// <summary>
        /// _Session
        /// </summary>
        private IJalmeZoSession _Session;

        /// <summary>
        /// __UsersAndDepartmentsManager
        /// </summary>
        private IUsersAndDepartmentsManager2 __UsersAndDepartmentsManager;
        
        /// <summary>
        /// _Disposed
        /// </summary>
        private bool _Disposed;

        /// <summary>
        /// _LockRoot
        /// </summary>
        private object _LockRoot = new object();

        #endregion


        #region Properties

        /// <summary>
        /// IconIndexDepartment
        /// </summary>
        public int IconIndexDepartment
        {
            get;
            private set;
        }
        

        /// <summary>
        /// UsersAndDepartmentsManager
        /// </summary>
        public IUsersAndDepartmentsManager2 UsersAndDepartmentsManager
        {
            get
            {
                // This unlocked check lets every call after the first return at once, without
                // taking the lock.
                if (__UsersAndDepartmentsManager == null)
                {
                    lock (_LockRoot)
                    {
                        // The check sits inside the same lock that Dispose uses to set the flag. A
                        // load therefore cannot begin once disposal has been recorded.
                        if (_Disposed) throw new ObjectDisposedException("DepartmentControl");

                        // The second check stops two threads that both passed the outer test from
                        // each fetching their own instance. The one that enters the lock second
                        // reuses the first one's result.
                        if (__UsersAndDepartmentsManager == null)
                        {
                            // The module is requested from the session's external module manager
                            // by the module name and the interface's full type name, and the
                            // result is cast to the manager interface.
                            __UsersAndDepartmentsManager = (IUsersAndDepartmentsManager2)_Session.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(IUsersAndDepartmentsManager2).FullName);
                        }
                    }
                }
                return __UsersAndDepartmentsManager;
            }
        }
        
        #endregion


        #region Constructors

        /// <summary>
        /// DepartmentCache
        /// </summary>
        /// <param name="session">IJalmeZoSession</param>
        public DepartmentCache(IJalmeZoSession session)
        {
            if (session == null) throw new ArgumentNullException("session");
            _Session = session;

            // The icon index starts at -1 and is only replaced once the department category has
            // been found.
            IconIndexDepartment = -1;
            ICategoryDescriptionHolder[] categories =
                session.CategoriesManager.GetCategories(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID });
            // A null result, an empty array or a null first entry all mean the department category
            // is missing, and construction fails with the category's string representation in the
            // message.
            if (categories == null || categories.Length == 0 || categories[0] == null) throw new ApplicationException("Category not found: " + Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID.ToStringRepresentation());
            IconIndexDepartment = IconManager.GetIconIndex(session, categories[0],
                                                           IconManager.IconTypes.CategoryObject);
        }

        #endregion


        #region Methods

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">bool</param>
        protected override void Dispose(bool disposing)
        {
            // The manager is released only on an explicit dispose, under the lock that also sets
            // the disposed flag. The base class is disposed in both cases.
            if (disposing)
            {
                lock (_LockRoot)
                {
                    TryDisposeAndClear<IUsersAndDepartmentsManager2>(ref __UsersAndDepartmentsManager);

                    _Disposed = true;
                }
            }
            base.Dispose(disposing);
        }
        
        #endregion
    }
}
