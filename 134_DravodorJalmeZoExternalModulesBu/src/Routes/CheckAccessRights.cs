/*
 * Finds users who cannot read a document. CanReadDocument looks up each user's category through
 * the categories manager. For users whose category is or inherits from the employee category, it
 * asks the access manager whether that user can read the document, and it returns those who
 * cannot.
 */
using System;
using System.Collections.Generic;

using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    internal class CheckAccessRights
    {
        private ApplicationServer.ObjectDataManagment.Categories.IManager _CategoriesManager;
        private ApplicationServer.ObjectDataManagment.AccessControl.IManager _AccessManager;

        public CheckAccessRights(ApplicationServer.ObjectDataManagment.Categories.IManager categoriesManager, ApplicationServer.ObjectDataManagment.AccessControl.IManager accessManager)
        {
            _CategoriesManager = categoriesManager ?? throw new ArgumentNullException("categoriesManager");
            _AccessManager = accessManager ?? throw new ArgumentNullException("accessManager");
        }

        /// <summary>
        /// Throws for an empty or unspecified document and for a null or empty user array. An empty
        /// result means every checked user can read the document.
        /// </summary>
        public OID[] CanReadDocument(OID document, OID[] users)
        {
            if (document.IsEmptyOrUnspecified())
            {
                throw new ArgumentException("document.IsEmptyOrUnspecified", "document");
            }
            if (users == null)
            {
                throw new ArgumentNullException("users");
            }
            if (users.Length == 0)
            {
                throw new ArgumentException("users.Length == 0", "users");
            }

            List<OID> falseUsers = new List<OID>();

            for (int i = 0; i < users.Length; i++)
            {
                OID objectCategoryOID = _CategoriesManager.GetObjectCategory(users[i]);

                // Users outside the employee category are never checked, so they never appear in
                // the result even if they lack read access.
                if (_CategoriesManager.IsOrInheritedFrom(objectCategoryOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID))
                {
                    // The access check is called once per user with a one-element array, so index
                    // 0 holds that user's result.
                    if (!_AccessManager.CanReadObjects(users[i], new OID[] { document })[0])
                    {
                        falseUsers.Add(users[i]);
                    }
                }
            }

            return falseUsers.ToArray();
        }
    }
}
