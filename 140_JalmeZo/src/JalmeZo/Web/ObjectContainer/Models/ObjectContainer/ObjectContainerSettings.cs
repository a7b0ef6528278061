/*
 * Holds the state of an object-container grid: which object, container tag and category it shows,
 * display switches, and the current view, sort and filter. Derived element IDs, all built from
 * MainDivID, let the page's markup and scripts address the grid's parts. LoadColumnSettings must
 * run before ColumnSettings, DefaultColumnSettings or ViewsData are useful, because it fills the
 * view list and ViewObjectOID from the session. FullRestriction joins the simple-search term, the
 * restriction text and the hidden-OID exclusion into one AND restriction, and ChangeRestriction
 * and ChangeSortData copy incoming values and report whether anything differed. PagedListItem
 * describes one pager entry, and SimpleSearchRestrictionBuilder turns an
 * "attribute-format-display" string plus a typed value into a restriction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeZo.Web.Extenders;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls;
using System.Web.Script.Serialization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views;
using JalmeZo.Web.Models;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ObjectModel.Data.Restriction;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using JalmeZo.Web.Helpers;
using Dravodor.TemplateLibrary;
using System.ComponentModel;
using System.Threading;
using System.Text.RegularExpressions;
using Dravodor.JalmeZo.ObjectModel.Data.Searching;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer.View;
using System.Text;
using System.Web;
using OID = DS.OID;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using String = System.String;

namespace JalmeZo.Web.ObjectContainer.Models.ObjectContainer
{
    public class ObjectContainerSettings
    {
        public bool HideMainConatianer { get; set; }

        /// <summary>
        /// Every other bool starts false, so a new instance shows normal objects only, with no
        /// header, buttons, search panel or checkbox.
        /// </summary>
        public ObjectContainerSettings() { ShowNormalObjects = true; }

        public string ObjectOID { get; set; }
        public string ObjectsOIDs { get; set; }
        public string CheckedOIDs { get; set; }

        public string Tag { get; set; }
        public string CategoryOID { get; set; }

        public string ParentObjectOID { get; set; }
        public string ParentContainerTag { get; set; }

        public bool ShowHeader { get; set; }
        public bool ShowButtons { get; set; }
        public bool ShowSearchPanel { get; set; }
        public bool SingleSelect { get; set; }

        public int? CurrentPageIndex { get; set; }

        public string PrefixID { get; set; }

        public IEnumerable<ObjectContainerColumnSettings> ColumnSettings { get; set; }
        /// <summary>
        /// Builds a JavaScript array literal of the available views, one object per column setting
        /// with name, id and userView, for example [{ name:'A', id:'x', userView: … }].
        /// </summary>
        public string ViewsData
        {
            get
            {
                // With no views the result is the JavaScript expression "new Array()" rather than
                // "[]"; both give an empty array in script.
                if (ColumnSettings == null || ColumnSettings.Count() == 0) return "new Array()";
                var sb = new StringBuilder();
                sb.Append("[");
                var cs = new List<ObjectContainerColumnSettings>();
                foreach (var columnSetting in ColumnSettings)
                    cs.Add(columnSetting);
                var orderedArray = cs.ToArray();
                var order = from item in orderedArray select item.DisplayName;
                // Sorts the copied settings array in place using the display names as keys, so the
                // output is in name order and the default view need not come first.
                Array.Sort(order.ToArray(), orderedArray);
                var i = 0;
                foreach (var columnSetting in orderedArray)
                {
                    if (i != 0) sb.Append(", ");
                    sb.Append("{ ");
                    // The display name is HTML-encoded and then JavaScript-string-encoded so that
                    // quotes and markup cannot end the single-quoted literal; the view OID is
                    // inserted as it stands.
                    sb.AppendFormat("name:'{0}', id:'{1}', userView: {2}",
                        HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(columnSetting.DisplayName)),
                        columnSetting.ViewObjectOID,
                        columnSetting.UserView.ToJSBoolean());
                    sb.Append(" }");
                    i++;
                }
                sb.Append("]");
                return sb.ToString();
            }
        }
        public int ContainerWidth { get; set; }

        public string RowClickJSFunction { get; set; }
        public bool OpenOnlyInNewTab { get; set; }

        public bool DontPushState { get; set; }

        #region calculated fields

        /// <summary>
        /// ScriptIgnore keeps these derived IDs out of JavaScriptSerializer output. With PrefixID
        /// "p", ObjectOID "o" and Tag "t", MainDivID is "p_o_t"; a null prefix gives "o_t", while
        /// an empty prefix gives "_o_t".
        /// </summary>
        [ScriptIgnore]
        public string MainDivID { get { return (PrefixID == null ? String.Empty : PrefixID + "_") + ContainerID; } }
        /// <summary>
        /// Uses a hash of MainDivID rather than the ID itself as the prefix of the hidden-field ID.
        /// </summary>
        [ScriptIgnore]
        public string ViewOIDHiddenID { get { return HashCodeHelper.GetStringHashCode(MainDivID) + "ViewOIDHidden"; } }
        [ScriptIgnore]
        public string UserViewHiddenID { get { return HashCodeHelper.GetStringHashCode(MainDivID) + "UserViewHidden"; } }
        [ScriptIgnore]
        public string CurrentPageIndexID { get { return MainDivID + "-CurrentPageIndex"; } }
        /// <summary>
        /// Pairs the owning object with the container tag, so two containers of one object on a
        /// page get distinct IDs as long as their prefixes or tags differ.
        /// </summary>
        [ScriptIgnore]
        public string ContainerID { get { return ObjectOID + "_" + Tag; } }
        [ScriptIgnore]
        public string ObjectListID { get { return MainDivID + "-ObjectList"; } }
        /// <summary>
        /// Row element IDs extend ObjectListID with the row's OID string, so a script can find a
        /// row from its OID and the container's IDs.
        /// </summary>
        public string GetRowID(OID rowOID)
        {
            return ObjectListID + "-" + rowOID.ToStringRepresentation();
        }
        [ScriptIgnore]
        public string HeaderID { get { return MainDivID + "-Header"; } }
        [ScriptIgnore]
        public string FooterID { get { return MainDivID + "-Footer"; } }
        [ScriptIgnore]
        public string NavigationID { get { return MainDivID + "-Navigation"; } }
        [ScriptIgnore]
        public string ModelInJSID { get { return "modelInJS" + MainDivID; } }
        [ScriptIgnore]
        public string SelectesOIDs { get { return "selectedOIDs" + MainDivID; } }
        [ScriptIgnore]
        public string ButtonNewID { get { return MainDivID + "-ButtonNew"; } }
        [ScriptIgnore]
        public string ButtonAddID { get { return MainDivID + "-ButtonAdd"; } }
        [ScriptIgnore]
        public string ButtonMoveID { get { return MainDivID + "-ButtonMove"; } }
        [ScriptIgnore]
        public string ButtonMarkID { get { return MainDivID + "-ButtonMark"; } }
        [ScriptIgnore]
        public string ButtonDeleteID { get { return MainDivID + "-ButtonDelete"; } }
        [ScriptIgnore]
        public string ButtonAttachmentID { get { return MainDivID + "-ButtonAttachment"; } }
        [ScriptIgnore]
        public string ButtonRefreshID { get { return MainDivID + "-ButtonRefresh"; } }
        [ScriptIgnore]
        public string MainDivInternalContainerID { get { return "z-" + MainDivID + "-internalContainer"; } }

        public AttributeFormat AttributeFormat { get; set; }

        public string CustomRowPartialUrl { get; set; }
        public string CustomMobileRowPartialUrl { get; set; }

        public bool ShowCheckbox { get; set; }

        public string Restriction { get; set; }

        /// <summary>
        /// The OIDs are stored as strings so they serialize; HiddenOIDs converts both ways on each
        /// access.
        /// </summary>
        public string[] HiddenOIDsText { get; set; }
        [ScriptIgnore]
        public OID[] HiddenOIDs
        {
            get { return HiddenOIDsText.ToOIDs(); }
            set
            {
                HiddenOIDsText = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(value);
            }
        }

        #endregion

        /// <summary>
        /// Finds the owning object and the container attribute, then makes the view stored for that
        /// attribute (or a generated default view) the first entry in ColumnSettings, followed by
        /// every other view the user may choose. If the parent container or the attribute cannot be
        /// found it returns early and leaves ColumnSettings, ViewObjectOID and ContainerWidth
        /// untouched.
        /// </summary>
        public void LoadColumnSettings(IJalmeZoSession jalmeZoSession)
        {
            IObjectHolder objectModel; OID objectOID = ObjectOID.ToOID();
            // Without an object OID the grid belongs to an object not yet opened, so an object is
            // made in the parent's container with the container's contained category, just to load
            // views against.
            if (objectOID.IsUnspecified())
            {
                var parentObjectModel = jalmeZoSession.OpenObject(ParentObjectOID.ToOID());
                var parentModelContainer = parentObjectModel.Category[ParentContainerTag.ToPropertyTag()];
                if (parentModelContainer == null)
                {
                    return;
                }
                // Takes the first category returned for the single contained-category OID that is
                // requested.
                var childCategory = jalmeZoSession.CategoriesManager.GetCategories(new[] { parentModelContainer.AttributeDescription.ContainedCategoryOID })[0];
                objectModel = parentObjectModel.CreateObject(parentModelContainer, childCategory);
            }
            else
                objectModel = jalmeZoSession.OpenObject(objectOID);

            // The container attribute is looked up in the category named by CategoryOID, not in
            // the category of the object opened above.
            var categoryDescription = jalmeZoSession.CategoriesManager.GetCategories(new[] { CategoryOID.ToOID() })[0];
            var tag = Tag.ToPropertyTag();
            var attribute = categoryDescription[tag];
            if (attribute == null)
                return;
            AttributeFormat = attribute.Format;
            var defaultView = jalmeZoSession.ViewManager.LoadView(objectModel, attribute);
            // A missing view or one without columns falls back to a view built from the object and
            // tag.
            if (defaultView == null || defaultView.Columns.Length == 0)
            {
                defaultView = ViewsHelper.CreateDefaultView(objectModel, tag);
            }

            var defaultColumnSettings = ObjectContainerColumnSettings.FromViewInformation(jalmeZoSession, defaultView);
            defaultColumnSettings.ShowCheckbox = ShowCheckbox;
            // A width of 0 is used on mobile and for auto-sized views; otherwise the view's own
            // width is taken.
            ContainerWidth = IsMobile || defaultColumnSettings.AutoSize ? 0 : defaultColumnSettings.ContainerWidth;
            var columnSettingsList = new List<ObjectContainerColumnSettings>();
            columnSettingsList.Add(defaultColumnSettings);

            var views = jalmeZoSession.ObjectDataManager.ViewsManager.GetAvailableViewsForUserChoose(objectModel.Id, attribute.Tag);
            // Records the default view's OID so DefaultColumnSettings can match it later.
            ViewObjectOID = defaultView.ViewDescriptor.ID.ToStringRepresentation();
            foreach (var viewDescriptor in views)
            {
                // Skips the default view so it is not listed twice; the other entries carry only
                // name, OID and the user-view flag.
                if (defaultView.ViewDescriptor.ID.IsEquals(viewDescriptor.ID))
                {
                    continue;
                }
                columnSettingsList.Add(new ObjectContainerColumnSettings
                {
                    DisplayName = viewDescriptor.Name,
                    ViewObjectOID = viewDescriptor.ID.ToStringRepresentation(),
                    UserView = viewDescriptor.UserView,
                });
            }

            ColumnSettings = columnSettingsList.ToArray();
        }

        /// <summary>
        /// Returns the setting whose view OID equals ViewObjectOID by ordinal comparison, or the
        /// first setting when none matches, or null when there are none.
        /// </summary>
        public ObjectContainerColumnSettings DefaultColumnSettings
        {
            get
            {
                if (ColumnSettings == null || !ColumnSettings.Any())
                    return null;
                var retVal = ColumnSettings.FirstOrDefault(item => string.CompareOrdinal(item.ViewObjectOID, ViewObjectOID) == 0);
                if (retVal != null)
                    return retVal;
                return ColumnSettings.FirstOrDefault();
            }
        }

        public string ViewObjectOID { get; set; }
        public string PriorityTag { get; set; }
        public bool DontOpenObjects { get; set; }

        public string DetachedOIDs { get; set; }

        public string SimpleAttributeInformation { get; set; }
        public string SimpleSearchValue { get; set; }

        public bool SearchInSubObjects { get; set; }

        /// <summary>
        /// Built anew on every read. A simple search that yields a restriction, a restriction text
        /// that parses to a table, and a non-empty hidden-OID list each add one operand under AND.
        /// </summary>
        public TableRestriction FullRestriction
        {
            get
            {
                var restrictionsList = new List<object>();
                var searchRestrictionBuilder = new SimpleSearchRestrictionBuilder(SimpleAttributeInformation, SimpleSearchValue);
                if (searchRestrictionBuilder.IsRestrictionExist)
                    restrictionsList.Add(searchRestrictionBuilder.Restriction);
                var userEnteredRestriction = Restriction.ToRestriction();
                var table = userEnteredRestriction.Restriction;
                // The parsed wrapper object is added, not its inner table; the inner table is only
                // checked for null.
                if (table != null)
                    restrictionsList.Add(userEnteredRestriction);
                var hiddenOIDs = HiddenOIDs;
                if (hiddenOIDs.Length > 0)
                    restrictionsList.Add(Basic.IgnoreOIDsRestriction(hiddenOIDs.ToArray()));
                // With no filters, one empty TableRestriction is used so the AND always has an
                // operand.
                if (!restrictionsList.Any())
                {
                    restrictionsList.Add(new TableRestriction());
                }
                return new TableRestriction(resAND.ConstVal, restrictionsList.ToArray());
            }
        }

        /// <summary>
        /// Copies the simple-search attribute, the restriction text and the hidden OIDs from the
        /// other settings wherever they differ, and returns true if at least one was copied. Every
        /// check runs, so all differences are copied even after the first. SimpleSearchValue is not
        /// compared or copied here.
        /// </summary>
        public bool ChangeRestriction(ObjectContainerSettings objectContainerSettings)
        {
            var retVal = false;
            if (string.CompareOrdinal(SimpleAttributeInformation, objectContainerSettings.SimpleAttributeInformation) != 0)
            {
                SimpleAttributeInformation = objectContainerSettings.SimpleAttributeInformation;
                retVal = true;
            }
            if (string.CompareOrdinal(Restriction, objectContainerSettings.Restriction) != 0)
            {
                Restriction = objectContainerSettings.Restriction;
                retVal = true;
            }
            if (_IsHiddenOIDsChanged(objectContainerSettings.HiddenOIDs))
            {
                HiddenOIDs = objectContainerSettings.HiddenOIDs;
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Treats the lists as sets and ignores order. Lists of different lengths always differ;
        /// otherwise every incoming OID must be among the current ones. So current {A, B} and
        /// incoming {B, A} count as unchanged, and so do current {A, B} and incoming {A, A}.
        /// </summary>
        private bool _IsHiddenOIDsChanged(OID[] hiddenOIDs)
        {
            if (HiddenOIDs.Length != hiddenOIDs.Length)
                return true;

            // ToDictionary throws ArgumentException if the current list holds the same OID twice
            // under this comparer.
            Dictionary<OID, OID> dictionary = HiddenOIDs.ToDictionary(item => item, Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            foreach (var oid in hiddenOIDs)
            {
                if (!dictionary.ContainsKey(oid))
                {
                    return true;
                }
            }
            return false;
        }


        public string SortData { get; set; }

        /// <summary>
        /// Copies SortData when it differs by ordinal comparison and reports whether it did; a null
        /// and an empty string count as different.
        /// </summary>
        public bool ChangeSortData(ObjectContainerSettings objectContainerSettings)
        {
            var retVal = false;
            if (string.CompareOrdinal(SortData, objectContainerSettings.SortData) != 0)
            {
                SortData = objectContainerSettings.SortData;
                retVal = true;
            }
            return retVal;
        }

        public EditMode EditMode { get; set; }

        /// <summary>
        /// Makes settings for a container shown inside an object form, with header, buttons and row
        /// checkboxes turned on and the edit mode, render mode and mobile flag taken from the
        /// partial model.
        /// </summary>
        public static ObjectContainerSettings FromPartialContainerModel(IJalmeZoSession jalmeZoSession, PartialContainerModel partialContainerModel)
        {
            // Asks for the category of the owning object itself, and takes the first entry for the
            // single OID requested.
            var containedCategoryOID = jalmeZoSession.CategoriesManager.GetObjectsCategoryOIDs(new[] {partialContainerModel.ObjectModel.ObjectOID.ToOID()})[0];
            var result = new ObjectContainerSettings
            {
                ObjectOID = partialContainerModel.ObjectModel.ObjectOID,
                Tag = partialContainerModel.ContainerTag,
                CategoryOID = containedCategoryOID.ToStringRepresentation(),
                ShowHeader = true,
                ShowButtons = true,
                ShowCheckbox = true,
                EditMode = partialContainerModel.EditMode,
                RenderMode = partialContainerModel.RenderMode,
                IsMobile = partialContainerModel.ObjectModel.IsMobile
            };
            return result;
        }

        public bool DontUseReaded { get; set; }
        public RenderMode RenderMode { get; set; }

        public bool ShowHiddenObjects { get; set; }
        public bool ShowNormalObjects { get; set; }

        public bool ReadOnlyContainer { get; set; }

        public bool ShowAllObjectsOnOnePage { get; set; }
        public bool DisableAutoUpdateGrid { get; set; }
        public bool DisableSorting { get; set; }
        public bool DontShowAutoLinks { get; set; }
        public bool DontSaveView { get; set; }
        public string RowAdditionalData { get; set; }

        public bool IsMobile { get; set; }

        public string SearchTags { get; set; }
    }

    /// <summary>
    /// Serializable, and Clone makes a shallow copy, so clones share the same UrlHelper.
    /// </summary>
    [Serializable]
    public class PagedListItem
    {
        public PagedListItemType Type { get; set; }

        public int PageIndex { get; set; }

        public string PrefixID { get; set; }
        public string NavigationID { get; set; }
        public string ModelInJSID { get; set; }

        public string ObjectListID { get; set; }
        public string ObjectOID { get; set; }

        public string Tag { get; set; }

        /// <summary>
        /// IDs come from PrefixID, not from NavigationID. Number, Current and Dots entries are told
        /// apart only by PageIndex: with PrefixID "p" and PageIndex 3 the ID is "p-Navigation-3".
        /// </summary>
        public string ElementID
        {
            get
            {
                switch (Type)
                {
                    case PagedListItemType.Left:
                        return PrefixID + "-Navigation-Left";
                    case PagedListItemType.Right:
                        return PrefixID + "-Navigation-Right";
                    case PagedListItemType.Number:
                    case PagedListItemType.Current:
                    case PagedListItemType.Dots:
                        return PrefixID + "-Navigation-" + PageIndex;
                    default:
                        return String.Empty;
                }
            }
        }

        /// <summary>
        /// Only the current page gets the "active" class; every other type gets an empty string.
        /// </summary>
        public string ActiveElementClassName
        {
            get
            {
                if (Type == PagedListItemType.Current)
                    return "active";
                return "";
            }
        }
        
        public string CssClassName
        {
            get
            {
                switch (Type)
                {
                    case PagedListItemType.Left:
                    case PagedListItemType.Right:
                        return "NavigationButton";
                    case PagedListItemType.Number:
                        return "NumberPageIndexItem";
                    case PagedListItemType.Current:
                        return "CurrentPageIndexItem";
                    case PagedListItemType.Dots:
                        return "DotsPageIndexItem";
                    default:
                        return String.Empty;
                }
            }
        }

        public System.Web.Mvc.UrlHelper UrlHelper { get; set; }

        /// <summary>
        /// Arrows are returned as HTML entities, so the text must be written to markup without
        /// encoding again to show as « and ».
        /// </summary>
        public string Content
        {
            get
            {
                switch (Type)
                {
                    case PagedListItemType.Left:
                        return "&laquo;";
                    case PagedListItemType.Right:
                        return "&raquo;";
                    case PagedListItemType.Number:
                    case PagedListItemType.Current:
                        return PageIndex.ToString();
                    case PagedListItemType.Dots:
                        return "...";
                    default:
                        return String.Empty;
                }
            }
        }

        /// <summary>
        /// With no UrlHelper the path is returned unchanged; otherwise it is resolved from the
        /// application root through "~/".
        /// </summary>
        private string _GetUrl(string url)
        {
            if (UrlHelper == null)
                return url;
            return UrlHelper.Content("~/" + url);
        }

        public PagedListItem Clone()
        {
            return (PagedListItem)MemberwiseClone();
        }
    }

    /// <summary>
    /// Holds the options of an object-selection grid. Unlike ObjectContainerSettings, its
    /// HiddenOIDs setter turns null into an empty array.
    /// </summary>
    public class SelectContainerSettings
    {
        public string ObjectOID { get; set; }
        public string Tag { get; set; }

        public string PrefixID { get; set; }

        public bool SingleSelect { get; set; }

        public bool ShowButtons { get; set; }

        public bool ShowAllTabs { get; set; }

        public string Restriction { get; set; }

        public string[] HiddenOIDsText { get; set; }
        [ScriptIgnore]
        public OID[] HiddenOIDs
        {
            get { return HiddenOIDsText.ToOIDs(); }
            set { HiddenOIDsText = value == null ? new string[] {} : Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(value); }
        }

        public bool DontUseReaded { get; set; }

        public bool ShowSearchPanel { get; set; }

        public bool DontOpenObjects { get; set; }

        public ObjectContainerColumnSettings[] ColumnSettings { get; set; }

    }

    /// <summary>
    /// Turns one simple-search field into a restriction. The attribute string is split on '-' into
    /// tag, format name and an optional display tag; the value is then parsed according to the
    /// format.
    /// </summary>
    public class SimpleSearchRestrictionBuilder
    {
        private readonly string _Value;
        private TPropertyTag _Tag;
        private TPropertyTag _DisplayTag;
        private AttributeFormat _AttributeFormat;

        /// <summary>
        /// Only the keys are used, as a set of formats that simple search supports.
        /// The other version's AF_ formats stand here as this build's AttributeFormat: AF_STRING_32 (searched
        /// through its display attribute, format 1002 in the search panel) is ObjectReference, AF_DATE Date,
        /// AF_DATE_GENERATED DateTime, AF_DATE_SIMPLE (time of day only) Time, AF_INT Int32,
        /// AF_STRING_GENERATED StringMultiLine and AF_PERSONALDATA Text.
        /// </summary>
        public static readonly Dictionary<AttributeFormat, object> AvailableAttributesFormats = new Dictionary<AttributeFormat, object>
        {
            { AttributeFormat.ObjectReference, null },
            { AttributeFormat.String, null },
            { AttributeFormat.Int32, null },
            { AttributeFormat.Date, null },
            { AttributeFormat.DateTime, null },
            { AttributeFormat.Time, null },
            { AttributeFormat.Double, null },
            { AttributeFormat.Currency, null },
            { AttributeFormat.Boolean, null },
            { AttributeFormat.StringMultiLine, null },
            { AttributeFormat.Text, null },
        };

        /// <summary>
        /// The value is kept unparsed; it is parsed only when Restriction is read.
        /// </summary>
        public SimpleSearchRestrictionBuilder(string attributeInformation, string value)
        {
            _Value = value;
            _Initialize(attributeInformation);
        }

        private void _Initialize(string attributeInformation)
        {
            if (string.IsNullOrWhiteSpace(attributeInformation))
                return;
            // "tag" alone sets only the tag, "tag-format" adds the format and
            // "tag-format-displaytag" adds the display tag; any parts past the third are ignored.
            var split = attributeInformation.Split(new[] { '-' });
            if (split.Length < 1)
                return;
            _Tag = PropertyTag.FromString(split[0]);
            if (split.Length < 2)
                return;
            AttributeFormat attrFormat;
            // An unknown format name leaves the enum at its default value, and the result of
            // TryParse is not checked.
            Enum.TryParse(split[1], out attrFormat);
            _AttributeFormat = attrFormat;
            if (split.Length < 3)
                return;
            _DisplayTag = PropertyTag.FromString(split[2]);
        }

        /// <summary>
        /// A blank value never gives a restriction. With a tag, the format must be one of the
        /// AvailableAttributesFormats keys; with an empty tag any non-blank value counts.
        /// </summary>
        public bool IsRestrictionExist
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_Value))
                    return false;
                if (PropertyTag.IsEmpty(_Tag))
                    return true;
                if (AvailableAttributesFormats.ContainsKey(_AttributeFormat))
                    return true;
                return false;                
            }
        }

        /// <summary>
        /// Every value that does not parse gives an empty TableRestriction rather than an
        /// exception.
        /// </summary>
        public TableRestriction Restriction
        {
            get
            {
                if (!IsRestrictionExist)
                    return new TableRestriction();
                // A false result from bool.TryParse is not checked, so text other than "true" or
                // "false" searches for false.
                switch (_AttributeFormat)
                {
                    case AttributeFormat.Boolean:
                        var boolValue = false;
                        bool.TryParse(_Value, out boolValue);
                        return SearchLineRestrictionBuilder.BuildBoolRestrict(boolValue, _Tag);
                    case AttributeFormat.Int32:
                        var intValue = 0;
                        if (!int.TryParse(_Value, out intValue))
                            return new TableRestriction();
                        return SearchLineRestrictionBuilder.BuildGeneralRestrict(ObjectPropertyBuilder.Create(intValue, _Tag), _Tag);                        
                    case AttributeFormat.Double:
                        var doubleValue = 0d;
                        // A dot is swapped for the current culture's currency decimal separator
                        // before parsing, so "3.5" reads as 3.5 where the separator is a comma.
                        // The same swap is used for Double and Currency.
                        if (!double.TryParse(_Value.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator), out doubleValue))
                            return new TableRestriction();
                        return SearchLineRestrictionBuilder.BuildGeneralRestrict(ObjectPropertyBuilder.Create(doubleValue, _Tag), _Tag);
                    case AttributeFormat.Currency:
                        var decimalValue = 0M;
                        if (!decimal.TryParse(_Value.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator), out decimalValue))
                            return new TableRestriction();
                        return SearchLineRestrictionBuilder.BuildGeneralRestrict(ObjectPropertyBuilder.Create(decimalValue, _Tag), _Tag);                        
                    case AttributeFormat.String:
                    case AttributeFormat.Text:
                        // Splits the value on single spaces, so "red car" passes the two words
                        // "red" and "car".
                        return SearchLineRestrictionBuilder.BuildStringRestrict(_Value.Split(' '), _Tag, null);
                    case AttributeFormat.ObjectReference:
                        // References are searched by their display text, passed as the display tag
                        // together with the reference tag.
                        return SearchRestrictionBuilder.BuildStringRestriction(new[] { _Value }, _DisplayTag, _Tag);
                    case AttributeFormat.Date:
                        // Date ranges arrive as "from@to". A single date with no '@' gives an
                        // empty restriction, because both bounds are needed.
                        var values = _Value.Split(new[] { '@' });
                        if (values.Length == 0)
                            return new TableRestriction();
                        DateTime from;
                        if (!DateTime.TryParse(values[0], out from))
                            return new TableRestriction();
                        DateTime to;
                        if (values.Length == 2 && DateTime.TryParse(values[1], out to))
                        {
                            // The end date is moved to 23:59:59.999 of the same day, so objects
                            // dated on the end day are included.
                            to = to.AddDays(1);
                            to = to.Subtract(new TimeSpan(0,0,0,0,1));
                            return SearchLineRestrictionBuilder.BuildSimpleDateRestrict(from, to, _Tag, false);
                        }
                        return new TableRestriction();
                    case AttributeFormat.DateTime:
                        var dateGenValues = _Value.Split(new[] {'@' });
                        if (dateGenValues.Length == 0)
                            return new TableRestriction();
                        DateTime dateGenFrom;
                        if (!DateTime.TryParse(dateGenValues[0], out dateGenFrom))
                            return new TableRestriction();
                        DateTime dateGenTo;
                        // Unlike Date, the end value is used as typed, with its own time of day.
                        if  (dateGenValues.Length == 2 && DateTime.TryParse(dateGenValues[1], out dateGenTo))
                        {
                            return SearchLineRestrictionBuilder.BuildSimpleDateRestrict(dateGenFrom, dateGenTo, _Tag, false);
                        }
                        return new TableRestriction();
                    case AttributeFormat.Time:
                        var splitSimpleDate = _Value.Split(new[] { '@' });
                        if (splitSimpleDate.Length == 0)
                            return new TableRestriction();
                        DateTime fromSimpleDate;
                        if (!DateTime.TryParse(splitSimpleDate[0], out fromSimpleDate))
                            return new TableRestriction();
                        DateTime toSimpleDate;
                        if (splitSimpleDate.Length == 2 && DateTime.TryParse(splitSimpleDate[1], out toSimpleDate))
                        {                            
                            // Keeps only the hour, minute and second of each bound, so any date
                            // part typed in is dropped before the range is built.
                            fromSimpleDate = DravodorDateTime.CreateMinDateTime(fromSimpleDate.Hour, fromSimpleDate.Minute, fromSimpleDate.Second);
                            toSimpleDate = DravodorDateTime.CreateMinDateTime(toSimpleDate.Hour, toSimpleDate.Minute, toSimpleDate.Second);
                            return SearchLineRestrictionBuilder.BuildSimpleDateRestrict(fromSimpleDate, toSimpleDate, _Tag, false);
                        }
                        return new TableRestriction();
                    default:
                        // Any other format splits the value on runs of non-word characters, so "a,
                        // b" gives "a" and "b", and searches fixed property tags instead of _Tag.
                        return SearchLineRestrictionBuilder.BuildStringRestrict(Regex.Split(_Value, @"\W+"), new TPropertyTag(30, 0), new TPropertyTag(3840, 0));                        
                }                
            }
        }
    }
}
