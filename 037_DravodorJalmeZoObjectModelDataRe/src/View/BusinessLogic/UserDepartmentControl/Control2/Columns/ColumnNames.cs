/*
 * Builds and caches the column headers shown for each tree node type. GetDisplayNames maps a
 * NodeType to a fixed list of attribute names and picks the MailUser category for contact folders
 * and the Employee category for all other types. It resolves each name to an attribute description
 * of that category and turns it into a ColumnData that pairs the attribute name with its display
 * label. Results are cached per node type under a lock, so later calls return the same array
 * instance. GetUserAttributes resolves any given names against the Employee category and caches
 * nothing.
 */
using DS;
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.Columns
{
using System;
using System.Collections.Generic;

    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;


    class ColumnNames : IColumnNames
    {
        private IJalmeZoSession _Session;
        /// <summary>
        /// Cached label of the Employee category's DisplayName attribute; it stays null until
        /// _DisplayName first reads it.
        /// </summary>
        private string _DisplayNameValue;
        /// <summary>
        /// Guards the per-type cache in GetDisplayNames; _DisplayName is only read inside this
        /// lock.
        /// </summary>
        private object _LockRoot = new object();

        // Одна модель - много видов отображения
        private Dictionary<NodeType, ColumnData[]> _ViewToColumnsNames = new Dictionary<NodeType, ColumnData[]>();

        public ColumnNames(IJalmeZoSession session)
        {
            _Session = session ?? throw new ArgumentNullException("session");
        }

        /// <summary>
        /// Fetches the Employee category once and keeps the label of its DisplayName attribute. A
        /// missing category or attribute throws ApplicationException and leaves the value null, so
        /// the next read tries again.
        /// </summary>
        private string _DisplayName
        {
            get
            {
                if (_DisplayNameValue == null)
                {
                    var tmpEmployeeCategoryID = Employee.Category.OID;
                    var tmpCategories = _Session.CategoriesManager.GetCategories(new DS.OID[] { tmpEmployeeCategoryID });
                    if (tmpCategories == null || tmpCategories.Length == 0 || tmpCategories[0] == null)
                    {
                        throw new ApplicationException("Employee.Category.OID not found " + tmpEmployeeCategoryID.ToStringRepresentation());
                    }
                    var tmpEmployeeCategory = tmpCategories[0];

                    var tmpDispNameAttrib = tmpEmployeeCategory[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName];
                    if (tmpDispNameAttrib == null)
                    {
                        throw new ApplicationException("attribDispName == null");
                    }

                    _DisplayNameValue = tmpDispNameAttrib.DisplayName;
                }

                return _DisplayNameValue;
            }
        }

        public ColumnData[] GetDisplayNames(NodeType nodeType)
        {
            DS.OID tmpContextCategoryOID = Employee.Category.OID;
            // Only contact folders use the MailUser category; every other node type resolves its
            // columns against Employee.
            if(nodeType == NodeType.ContactFolder)
            {
                tmpContextCategoryOID = MailUser.CategoryOID;
            }

            lock (_LockRoot)
            {
                ColumnData[] tmpColumns;
                // A cache hit skips the category request, and the cached array is shared by all
                // callers.
                if (_ViewToColumnsNames.TryGetValue(nodeType, out tmpColumns))
                {
                    return tmpColumns;
                }

                string[] tmpColumnUniqNames;
                // Node types with no entry in _NodeTypeToColumnsUniqNames throw
                // NotSupportedException and are never cached.
                if (!_NodeTypeToColumnsUniqNames.TryGetValue(nodeType, out tmpColumnUniqNames))
                {
                    throw new NotSupportedException($"{nameof(nodeType)}: {nodeType}");
                }

                var tmpCategories = _Session.CategoriesManager.GetCategories(new DS.OID[] { tmpContextCategoryOID });
                if (tmpCategories == null || tmpCategories.Length == 0 || tmpCategories[0] == null)
                {
                    throw new ApplicationException("Employee.Category.OID not found " + tmpContextCategoryOID.ToStringRepresentation());
                }
                var tmpContextCategoryValue = tmpCategories[0];

                // Attributes come back in the same order as the names, so index i below pairs each
                // attribute with its unique name.
                var tmpColumnAttribs = _GetColumnsAttribs(tmpColumnUniqNames, tmpContextCategoryValue);

                // go to display
                tmpColumns = new ColumnData[tmpColumnAttribs.Length];
                for (int i = 0; i < tmpColumnAttribs.Length; i++)
                {
                    var tmpColumnAttr = tmpColumnAttribs[i];

                    string tmpDisplayName = tmpColumnAttr.DisplayName;
                    // An attribute whose tag is the DisplayName property tag takes the Employee
                    // category's label even when the context is MailUser, so contact folder and
                    // employee views share that header text.
                    if (tmpColumnAttr.Tag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
                    {
                        tmpDisplayName = _DisplayName;
                    }

                    var tmpColumn = new ColumnData()
                    {
                        DisplayName = tmpDisplayName,
                        UniqueName = tmpColumnUniqNames[i]
                    };

                    tmpColumns[i] = tmpColumn;
                }

                // An entry is cached only after every attribute has resolved; a throw above leaves
                // no entry, so the next call repeats the lookup.
                _ViewToColumnsNames[nodeType] = tmpColumns;

                return tmpColumns;
            }
        }

        /// <summary>
        /// Looks each name up with the category's string indexer and stops at the first missing one
        /// with KeyNotFoundException, so the result never contains null.
        /// </summary>
        private Data.IAttributeDescriptionHolder[] _GetColumnsAttribs(string[] columnNames, Dravodor.JalmeZo.ObjectModel.Data.ICategoryDescriptionHolder contextCategory)
        {
            var tmpAttributes = new Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder[columnNames.Length];
            for (int i = 0; i < columnNames.Length; i++)
            {
                var tmpAttribute = contextCategory[columnNames[i]];
                if (tmpAttribute == null)
                {
                    throw new KeyNotFoundException("Category " + contextCategory.Name + " - attribute " + columnNames[i] + " not found");
                }

                tmpAttributes[i] = tmpAttribute;
            }

            return tmpAttributes;
        }

        /// <summary>
        /// Unlike GetDisplayNames, this queries the categories manager on every call and takes no
        /// lock.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder[] GetUserAttributes(string[] columnNames)
        {
            var tmpEmployeeCategoryID = Employee.Category.OID;
            var tmpCategories = _Session.CategoriesManager.GetCategories(new DS.OID[] { tmpEmployeeCategoryID });
            if (tmpCategories == null || tmpCategories.Length == 0 || tmpCategories[0] == null)
            {
                throw new ApplicationException("Employee.Category.OID not found " + tmpEmployeeCategoryID.ToStringRepresentation());
            }
            var tmpEmployeeCategory = tmpCategories[0];

            return _GetColumnsAttribs(columnNames, tmpEmployeeCategory);
        }

        private static readonly string[] _COLUMN_NAMES_SEARCH_RESULTS = { Schema.DISPLAY_NAME, Schema.POSITION, 
            Schema.DEPARTMENT, Schema.DESCRIPTION };
        /// <summary>
        /// Refers to the same array as the search results columns, so changing its elements also
        /// changes the columns for SearchResults and Favorites.
        /// </summary>
        public static readonly string[] SEARCH_CONTROL_ATTRIBS = _COLUMN_NAMES_SEARCH_RESULTS;

        private static readonly string[] _COLUMN_NAMES_DISPLAY_POSITION_AND_DESCRIPTION = { Schema.DISPLAY_NAME, Schema.POSITION,
            Schema.DESCRIPTION };
        private static readonly string[] _COLUMN_NAMES_DISPLAY_NAME_ONLY = { Schema.DISPLAY_NAME };

        private static readonly string[] _COLUMN_NAMES_DISPLAY_NAME_AND_EMAILS = { Schema.DISPLAY_NAME, Schema.EMAIL1_ADDRESS };

        private static readonly string[] _COLUMN_NAMES_DISPLAY_AND_DESCRIPTION = { Schema.DISPLAY_NAME, Schema.DESCRIPTION };

        /// <summary>
        /// Sets which columns each node type shows and in what order. SearchResults and Favorites
        /// share one list, and the four dictionary types show name and description. Department adds
        /// position, and ContactFolder shows name and the first email address.
        /// </summary>
        private static Dictionary<NodeType, string[]> _NodeTypeToColumnsUniqNames = new Dictionary<NodeType, string[]>
        {
            { NodeType.SearchResults, _COLUMN_NAMES_SEARCH_RESULTS },
            { NodeType.Favorites, _COLUMN_NAMES_SEARCH_RESULTS },

            { NodeType.Department, _COLUMN_NAMES_DISPLAY_POSITION_AND_DESCRIPTION },
            { NodeType.DepartmentDictionary, _COLUMN_NAMES_DISPLAY_AND_DESCRIPTION },
            { NodeType.SpecialExecutorsDictionary, _COLUMN_NAMES_DISPLAY_AND_DESCRIPTION },
            { NodeType.DepartmentHeadsDictionary, _COLUMN_NAMES_DISPLAY_AND_DESCRIPTION },
            { NodeType.DistributionGroupEDMSDictionary, _COLUMN_NAMES_DISPLAY_AND_DESCRIPTION },

            { NodeType.ContactFolder, _COLUMN_NAMES_DISPLAY_NAME_AND_EMAILS }
        };
    }
}
