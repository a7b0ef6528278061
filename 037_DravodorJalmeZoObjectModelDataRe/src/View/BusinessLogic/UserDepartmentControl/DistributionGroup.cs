/*
 * Creates a new distribution group under an address book or an employee through the platform's
 * new-object form. AddNewGroup uses the owner object's category to pick the attribute that will
 * hold the new record and the category of that record. _AddNewDistributionGroup then shows a modal
 * creation form under a wait cursor and reports whether the object was actually saved. Form layout
 * is loaded from and saved to settings keyed by this class's full name.
 */
using System;
using DS;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.TemplateLibrary;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl
{

    internal class DistributionGroup
    {
        /// <summary>
        /// Fixed identifiers, parsed once when the type is initialised.
        /// </summary>
        public static readonly OID DISTRIBUTION_LIST_EDMS_CATEGORY_ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004965CE00B9254467DA7CD989FE6875E15");
        public static readonly OID DISTRIBUTION_GROUPS_DICTIONARY_ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000199785523565B4B11988024B491C46C36");
        public static readonly OID DISTRIBUTION_GROUPS_DICTIONARY_CATEGORY_ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004523EC8D8EED84E579B804233A8D03602");
        public static readonly OID USER_GROUP_DISTRIBUTION_LIST_OPERATORS = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000043DDD368199314B64925BD2BE4FFFA8FE");
        /// <summary>
        /// Category names that AddNewGroup either compares against or looks up by name.
        /// </summary>
        public const string ADDRES_BOOK_EDMS = "JalmeZo.System.Messaging.Address book.EDMS";
        public const string DISTRIBUTION_LIST_EDMS = "JalmeZo.System.Messaging.Distribution list.EDMS";
        /// <summary>
        /// Name of the employee attribute under which new distribution lists are created.
        /// </summary>
        public const string EDMS_FIELD_EXECUTORS = "PersonalWorkersList";

        private IJalmeZoSession _Session;
        public DistributionGroup(IJalmeZoSession session)
        {
            if (session == null)
                throw new ArgumentNullException("session");
            _Session = session;
        }

        /// <summary>
        /// Returns false when the owner's category is neither the address book nor the Employee
        /// category. It also returns false when an employee lacks the executors attribute or when
        /// no distribution list category is found by name. Otherwise it returns whether a group was
        /// created.
        /// </summary>
        public bool AddNewGroup(IObjectHolder oh)
        {
            ICategoryDescriptionHolder categoryHolder = oh.Category;
            if (categoryHolder.Name == ADDRES_BOOK_EDMS)
            {
                // For an address book, the new record's category is the one the Records attribute
                // declares as contained.
                IAttributeDescriptionHolder definition = categoryHolder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookFolder.Attributes.Records.Tag];
                ICategoryDescriptionHolder categoryDistributionList = definition.ContainedCategory;
                return _AddNewDistributionGroup(definition, oh, categoryDistributionList);
            }
            else 
                if (OIDExtensions.IsEquals(categoryHolder.Id, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID))
                {
                    IAttributeDescriptionHolder definition = oh.Category[EDMS_FIELD_EXECUTORS];
                    if (definition != null)
                    {
                        // For an employee, the category is looked up by name, and only the first
                        // match is used.
                        ICategoryDescriptionHolder[] categoriesArray = oh.Session.CategoriesManager.FindCategories(new string[] { DISTRIBUTION_LIST_EDMS });
                        if (categoriesArray != null && categoriesArray.Length > 0 && categoriesArray[0] != null)
                        {
                            ICategoryDescriptionHolder categoryDistributionList = categoriesArray[0];
                            return _AddNewDistributionGroup(definition, oh, categoryDistributionList);
                        }
                    }
                }
            return false;
        }

        /// <summary>
        /// Returns true only if the object created by the form is no longer new after the form
        /// closes, meaning the user saved it; closing without saving gives false.
        /// </summary>
        private bool _AddNewDistributionGroup(IAttributeDescriptionHolder attr, IObjectHolder oh, ICategoryDescriptionHolder categoryDistributionList)
        {
            bool resultState = false;
            using (SystemWaitCursor w = new SystemWaitCursor())
            {

                IFormManager _formManager = _Session.ViewSite.CreateFormManager();

                if (attr == null)
                {
                    return resultState;
                }

                IObjectHolder newobjectHolder = null;
                try
                {
                    // CreateNewForm hands back newobjectHolder, which the finally block disposes
                    // even if showing the form throws.
                    using (IWindowForm windowForm = _formManager.CreateNewForm(oh, attr, categoryDistributionList, null, false, out newobjectHolder))
                    {
                        System.Configuration.IPersistComponentSettings persistFormSettings = windowForm as System.Configuration.IPersistComponentSettings;
                        if (persistFormSettings != null)
                        {
                            // The settings key is this class's full name, so every form opened
                            // here shares one stored layout.
                            persistFormSettings.SettingsKey = this.GetType().FullName;
                            persistFormSettings.LoadComponentSettings();
                        }
                        windowForm.ShowModal();
                        if (!newobjectHolder.IsNew)
                        {
                            resultState = true;
                        }
                        if (persistFormSettings != null)
                        {
                            persistFormSettings.SaveComponentSettings();
                        }
                    }
                }
                finally
                {
                    Disposable.TryDisposeAndClear<IObjectHolder>(ref newobjectHolder);
                }
            }
            return resultState;
        }
    }
}
