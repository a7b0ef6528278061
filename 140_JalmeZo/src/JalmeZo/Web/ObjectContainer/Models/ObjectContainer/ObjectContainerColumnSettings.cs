/*
 * Describes a container's column layout for JavaScriptSerializer output; Tags and SortOrder are
 * marked ScriptIgnore and stay server-side. FromViewInformation builds an instance from a stored
 * view. It turns the view's filter expression into a Restriction string, converts each visible
 * field into a ColumnSettings, and derives the desktop and mobile widths. SortOrder is not set
 * there; it stays empty until ReloadSortOrders is called with the object holder and container tag
 * it needs to build PropertySort entries.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using DS;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Exceptions;
using Dravodor.JalmeZo.ObjectModel.Data.Searching;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.TemplateLibrary;

#endregion

namespace JalmeZo.Web.ObjectContainer.Models.ObjectContainer
{
    public class ObjectContainerColumnSettings
    {
        public string DisplayName
        {
            get; set;
        }

        public IEnumerable<ColumnSettings> Columns
        {
            get; set;
        }

        public IEnumerable<ColumnSettings> MobileColumns
        {
            get;
            set;
        }

        public bool ShowCheckbox
        {
            get; set;
        }

        /// <summary>
        /// Parses each column's Tag string in column order and returns an empty array when there
        /// are no columns.
        /// </summary>
        [ScriptIgnore]
        public TPropertyTag[] Tags
        {
            get
            {
                if (Columns == null || Columns.Count() == 0)
                {
                    return new TPropertyTag[0];
                }

                return new List<ColumnSettings>(this.Columns).Select(column => column.Tag.ToPropertyTag()).ToArray();
            }
        }

        [ScriptIgnore]
        public SortOrder[] SortOrder
        {
            get;
            set;
        }

        /// <summary>
        /// Rebuilds SortOrder from the columns. It first resets SortOrder to null, so with no
        /// columns it stays null rather than becoming an empty array. Entries are keyed by
        /// SortIndex in a SortedDictionary, so a later column with the same SortIndex replaces an
        /// earlier one. For example, a(SortIndex 2, descending) and b(SortIndex 0, ascending) give
        /// [b ascending, a descending].
        /// </summary>
        public void ReloadSortOrders(IObjectHolder objectHolder, TPropertyTag containerTag)
        {
            SortOrder = null;

            if (Columns == null || this.Columns.Count() == 0)
            {
                return;
            }

            var columns = new List<ColumnSettings>(this.Columns);
            var sortOrders = new SortedDictionary<int, SortOrder>();
            foreach (ColumnSettings column in columns)
            {
                // Columns with SortOrder 0, which is None when read as
                // System.Windows.Forms.SortOrder, or with SortIndex -1 are not sorted.
                if (column.SortOrder == 0 || column.SortIndex == -1)
                {
                    continue;
                }

                var tag = column.Tag.ToPropertyTag();
                if (tag.Type == 258 || tag.IsMultiValue())
                {
                    continue;
                }

                PropertySort propertySort = ObjectContainerHelper.CreatePropertySort(objectHolder, containerTag, tag);
                var sortOrder = new SortOrder(propertySort, ToDSSortOreser(column.SortOrder));
                sortOrders[column.SortIndex] = sortOrder;
            }

            this.SortOrder = sortOrders.GetValueArray();
        }

        /// <summary>
        /// Maps System.Windows.Forms.SortOrder values to the codes passed to SortOrder: Ascending
        /// (1) gives 0, Descending (2) gives 1, and anything else, including None (0), gives -1.
        /// </summary>
        public static short ToDSSortOreser(int sortOrderIndex)
        {
            switch((System.Windows.Forms.SortOrder)sortOrderIndex)
            {
                    case System.Windows.Forms.SortOrder.Ascending:
                    {
                        return 0;
                    }
                    case System.Windows.Forms.SortOrder.Descending:
                    {
                        return 1;
                    }
                default:
                    {
                        return -1;
                    }
            }
        }

        /// <summary>
        /// Returns 0 when there are no columns or AutoSize is on; otherwise it sums RealWidth, plus
        /// 24 when a checkbox is shown. For example, widths 100 and 80 with a checkbox give 204.
        /// </summary>
        public int ColumnsWidth
        {
            get
            {
                IEnumerable<ColumnSettings> columns = Columns;
                if (columns == null || AutoSize)
                {
                    return 0;
                }

                int sum = columns.Sum(columnSettings => columnSettings.RealWidth);
                if(ShowCheckbox)
                {
                    sum += 24;
                }

                return sum;
            }
        }

        public string ViewObjectOID
        {
            get;
            set;
        }

        public bool UserView
        {
            get;
            set;
        }

        /// <summary>
        /// The opened view object is disposed when this method returns, after the settings have
        /// been built from it.
        /// </summary>
        public static ObjectContainerColumnSettings LoadView(IJalmeZoSession jalmeZoSession, OID viewOID)
        {
            using (var viewObject = jalmeZoSession.OpenObject(viewOID))
            {
                return LoadView(viewObject);
            }
        }

        /// <summary>
        /// Returns null when the view cannot be loaded or has no desktop columns. Mobile columns
        /// are not checked here; _GetColumnsSettings treats null as empty.
        /// </summary>
        public static ObjectContainerColumnSettings LoadView(IObjectHolder viewObject)
        {
            ViewInformation viewInformation = viewObject.Session.ViewManager.LoadView(viewObject);
            if(viewInformation == null || viewInformation.Columns.Length == 0)
            {
                return null;
            }

            return FromViewInformation(viewObject.Session, viewInformation);
        }

        public static ObjectContainerColumnSettings FromViewInformation(IJalmeZoSession jalmeZoSession, ViewInformation viewInformation)
        {
            // These keep their defaults, false and the empty string, unless the view has a filter
            // expression with content.
            bool seachInSubObjects = false;
            string restriction = string.Empty;
            var expressionTranslatorDefaultSite = new ExpressionTranslatorDefaultSite(jalmeZoSession);
            if(viewInformation.Expression != null && viewInformation.Expression.HasExpression)
            {
                var expressionTranslator = new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.ExpressionTranslator(expressionTranslatorDefaultSite)
                                           {
                                               Expression = viewInformation.Expression.RootExpression
                                           };

                // The translator's SearchInSubObjects flag is set before ToTableRestriction is
                // called, and the same value is kept for the result.
                seachInSubObjects = expressionTranslator.SearchInSubObjects = viewInformation.Expression.SearchInSubObjects;
                restriction = expressionTranslator.ToTableRestriction().ToJSString();
            }

            int containerWidth;
            List<ColumnSettings> columns = _GetColumnsSettings(viewInformation.Columns, out containerWidth);

            int mobileContainerWidth;
            List<ColumnSettings> mobileColumns = _GetColumnsSettings(viewInformation.MobileColumns, out mobileContainerWidth);

            return new ObjectContainerColumnSettings
                   {
                       DisplayName             = viewInformation.ViewDescriptor.Name,
                       Columns                 = columns,
                       MobileColumns           = mobileColumns,
                       ViewObjectOID           = viewInformation.ViewDescriptor.ID.ToStringRepresentation(),
                       ContainerWidth          = containerWidth + 25,
                       MobileContainerWidth    = mobileContainerWidth + 25,
                       UserView                = viewInformation.ViewDescriptor.UserView,
                       Restriction             = restriction,
                       SearchInSubObjects      = seachInSubObjects,
                       AutoSize                = viewInformation.ColumnSizeMode == ColumnSizeMode.Fill,
                   };
        }

        /// <summary>
        /// Hidden fields are skipped and add no width; each visible field adds its Width plus 1 to
        /// containerWidth. A null array yields an empty list and a width of 0.
        /// </summary>
        private static List<ColumnSettings> _GetColumnsSettings(IFieldSettings[] columns, out int containerWidth)
        {
            containerWidth = 0;

            var result = new List<ColumnSettings>();

            if (columns == null)
            {
                return result;
            }

            foreach (IFieldSettings field in columns)
            {
                if(!field.Visible)
                {
                    continue;
                }

                var columnSettings = new ColumnSettings
                                     {
                                         Tag        = field.Attribute.Tag.ToStringRepresentation(),
                                         Width      = field.Width.ToString(),
                                         SortIndex  = field.SortIndex,
                                         SortOrder  = (int)field.SortOrder,
                                         ValueFormat = field.ValueFormat,
                                         Alignment  = (int)field.Alignment
                                     };
                containerWidth += field.Width + 1;

                // A blank field display name falls back to the attribute's display name.
                if (!string.IsNullOrWhiteSpace(field.DisplayName))
                {
                    columnSettings.Title = field.DisplayName;
                }
                else
                {
                    columnSettings.Title = field.Attribute.DisplayName;
                }

                result.Add(columnSettings);
            }

            return result;
        }

        public int ContainerWidth
        {
            get;
            set;
        }

        public int MobileContainerWidth
        {
            get;
            set;
        }

        public string Restriction
        {
            get;
            set;
        }

        public bool SearchInSubObjects
        {
            get;
            set;
        }

        public bool AutoSize
        {
            get;
            set;
        }
    }
}
