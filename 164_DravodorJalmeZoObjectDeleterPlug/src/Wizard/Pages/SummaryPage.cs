/*
 * Builds the text lines for the wizard's confirmation page and, as a side effect of reading them,
 * fills the wizard's category-to-objects map. For each selected category it looks up the display
 * name, queries every object whose category OID equals that category, stores those OIDs in the map
 * and adds a line with the name and object count. Each read re-runs the queries and replaces the
 * map entries.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using DS;
using OID = DS.OID;
using SortOrderSet = DS.SortOrderSet;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.Wizard.Pages {
    class SummaryPage : ActionsConfirmationPage, IActionsConfirmationPageSupplier {
        #region IActionsConfirmationPageSupplier Members

        public string[] ActionConfirmationDescriptions {
            get {
                // The page must be hosted by an ObjectDeleterWizard: otherwise the as cast yields
                // null and the wizard accesses below throw.
                ObjectDeleterWizard wizard = Master as ObjectDeleterWizard;

                List<string> summaryPageStrings = new List<string>();
                // The header comes first, then one line per category, so two selected categories
                // produce three strings.
                summaryPageStrings.Add(Resources.Summary);

                #region store objects
                IDictionary<OID, List<OID>> categoriesToObjectsMap = wizard.Category2ObjectsMap;
                OID[] categories = wizard.SelectedCategories;

                //get category names
                IPropertyValueHolder[][] categoryProperties = wizard.Session.GetObjectsProperties(categories, new TPropertyTag[] { PropertyTags.DisplayName });

                // categoryProperties is indexed in parallel with categories, and only DisplayName
                // was requested, so it sits at position 0 of each row.
                for (int categoryIndex = 0; categoryIndex < categories.Length; categoryIndex++) {
                    //init category objects list
                    List<OID> objects = new List<OID>();
                    // The indexer replaces any list from an earlier read instead of appending. A
                    // category selected twice gets a fresh list but still yields two summary
                    // lines.
                    categoriesToObjectsMap[categories[categoryIndex]] = objects;

                    //get objects in category
                    IRestrictionHelper[] restrictions = new IRestrictionHelper[] { 
            new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, categories[categoryIndex], DS.relopEQ.ConstVal),
          };

                    // The AND combination wraps a single restriction, so the filter is just
                    // ObjectCategoryOID equal to the current category.
                    TableRestrictionHelper restrHelper = new TableRestrictionHelper(DS.resAND.ConstVal, restrictions);

                    OID[] objectsInCategory = wizard.Session.ObjectDataManager.GetObjectsInContainers(null,
                                                                                                        restrHelper.GetTableRestriction(),
                                                                                                        new SortOrderSet());

                    //store category objects
                    objects.AddRange(objectsInCategory);

                    // A category named "Docs" with 5 objects gives "Docs(5)". Without a display
                    // name it gives Resources.NoName followed by "(5)", with no space before the
                    // parenthesis.
                    string categoryName = (categoryProperties[categoryIndex][0].Exists ? //try get category name
                                           categoryProperties[categoryIndex][0].Property.GetstrVal() :
                                           Resources.NoName) +
                                         "(" + objectsInCategory.Length.ToString() + ")";
                    summaryPageStrings.Add(categoryName);
                }
                #endregion

                return summaryPageStrings.ToArray();
            }
        }
        #endregion

        /// <summary>
        /// Only the control's Name is set. ResumeLayout(false) ends the suspended block without
        /// forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // SummaryPage
            // 
            this.Name = "SummaryPage";
            this.ResumeLayout(false);

        }
    }
}
