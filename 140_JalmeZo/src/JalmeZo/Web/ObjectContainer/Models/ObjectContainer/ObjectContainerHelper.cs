/*
 * Builds one page of an object grid for the web client. The constructor only parses the settings.
 * Initialize opens the owning object, picks which kind of container to open, sets the fetched
 * attributes, sort orders and restriction, then reads the current page of rows and builds the
 * pager items. Rows, PagedItems, the positions and IsVirtualContainer are meaningful only after
 * Initialize. UpdateContainerSettings reruns sorting, restriction and the page steps only when
 * those settings changed. Dispose releases the container and the owning object opened by
 * Initialize. The static helpers format cell values, prefetch linked display names, build sorts
 * and test what a container allows.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Extenders;
using Dravodor.TemplateLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Formatters;
using OID = DS.OID;
using String = System.String;

namespace JalmeZo.Web.ObjectContainer.Models.ObjectContainer
{
    public class ObjectContainerHelper : IDisposable
    {
        #region Private data members

        /// <summary>
        /// The session and both settings objects come from the caller and are never disposed here.
        /// </summary>
        private readonly IJalmeZoSession _JalmeZoSession;
        private readonly ObjectContainerSettings _ObjectContainerSettings;
        private readonly WebClientSettings _WebClientSettings;
        
        /// <summary>
        /// The owning object and its container are opened in _LoadContainer and released in
        /// Dispose, container first.
        /// </summary>
        private IObjectHolder _ObjectHolder;
        private IObjectContainer _ObjectContainer;
        
        /// <summary>
        /// Holds either a fresh instance or the settings' DefaultColumnSettings; sort orders are
        /// written back into it.
        /// </summary>
        private ObjectContainerColumnSettings _ObjectContainerColumnSettings;
        /// <summary>
        /// Null until IsVirtualContainer is first read; the computed answer is then reused.
        /// </summary>
        private bool? _IsVirtualContainer;

        #endregion
        #region Constructor

        public ObjectContainerHelper(IJalmeZoSession jalmeZoSession, ObjectContainerSettings objectContainerSettings, WebClientSettings webClientSettings)
        {
            _JalmeZoSession = jalmeZoSession;
            _ObjectContainerSettings = objectContainerSettings;
            _WebClientSettings = webClientSettings;

            // PageIndex is the requested page, defaulting to 1. CurrentPageIndex is the page
            // actually shown after _CalculatePostion corrects it.
            ObjectOID = objectContainerSettings.ObjectOID.ToOID();
            ContainerTag = objectContainerSettings.Tag.ToPropertyTag();
            PageIndex = objectContainerSettings.CurrentPageIndex ?? 1;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The order matters: every later step needs _ObjectContainer, and the paging steps read
        /// PageCount and CurrentPageIndex set by _GetContainerRowData.
        /// </summary>
        public void Initialize()
        {
            _LoadContainer();

            _InitializeFetchedAttributes();
            _InitializeSortOrders();
            _InitializeRestriction();

            _GetContainerRowData();
            _RecalulatePagedListItems();
            _RecalulatePosition();
        }

        /// <summary>
        /// For a non-OID tag, sorts by the tag itself. For an OID tag, sorts by the display
        /// attribute of the referenced category: Contained, else View, else Parent. If the
        /// container attribute or display attribute is missing, the PropertySort is returned with
        /// no tag set.
        /// </summary>
        public static PropertySort CreatePropertySort(IObjectHolder objectHolder, TPropertyTag containerTag, TPropertyTag sortTag)
        {
            var propertySort = new PropertySort();

            if (sortTag.Type != ptOID.ConstVal)
            {
                propertySort.SetPropertyTag(sortTag);

                return propertySort;
            }

            var attributeDescriptionHolder = objectHolder.Category[containerTag];
            if (attributeDescriptionHolder == null)
                return propertySort;

            var referenceCategoryHolder = attributeDescriptionHolder.ContainedCategory ?? attributeDescriptionHolder.ViewCategory ?? attributeDescriptionHolder.ParentCategory;

            if (referenceCategoryHolder != null && referenceCategoryHolder.DisplayAttribute != null)
                propertySort.SetObjectPropertyTag(new ObjectSortTag { ObjectPropertyTag = sortTag, SimplePropertyTag = referenceCategoryHolder.DisplayAttribute.Tag });

            return propertySort;
        }

        /// <summary>
        /// Keys the dictionary by column tag. A later column with the same tag overwrites an
        /// earlier one. Index is the column's position in the settings list.
        /// </summary>
        public static void FillVisibleTagsDictionary(Dictionary<TPropertyTag, ColumnInfo> visibleTags, ObjectContainerColumnSettings objectContainerColumnSettings)
        {
            if (objectContainerColumnSettings == null || objectContainerColumnSettings.Columns == null)
                return;

            var columns = new List<ColumnSettings>(objectContainerColumnSettings.Columns);

            for (int index = 0; index < columns.Count; index++)
            {
                var tag = columns[index].Tag.ToPropertyTag();

                visibleTags[tag] = new ColumnInfo { Name = columns[index].Title, Tag = tag, Width = columns[index].Width, WidthPx = columns[index].Width + "px", Index = index };
            }
        }

        public static ColumnInfo[] GetColumnInfos(ObjectContainerColumnSettings objectContainerColumnSettings)
        {
            var columns = new List<ColumnSettings>(objectContainerColumnSettings.Columns);
            var columnInfos = new List<ColumnInfo>(columns.Count);
            
            for (int index = 0; index < columns.Count; index++)
            columnInfos.Add(new ColumnInfo
            {
                Name = columns[index].Title,
                Tag = columns[index].Tag.ToPropertyTag(),
                Width = columns[index].Width,
                WidthPx = columns[index].Width + "px",
                Index = index,
                ValueFormat = columns[index].ValueFormat
            });

            return columnInfos.ToArray();
        }

        /// <summary>
        /// Collects every distinct OID held in single and multi OID columns across all given
        /// objects. The dictionary serves only as a set. All OIDs go to one GetObjectsDisplayNames
        /// call through the first object's session, and the returned names are not used here. The
        /// per-cell lookups in GetValue ask for the same OIDs one object at a time.
        /// </summary>
        public static void CachedLinkedDocumentDisplayNames(ObjectContainerColumnSettings objectContainerColumnSettings, params IObjectHolder[] objectHolders)
        {   
            if (objectContainerColumnSettings == null || objectHolders == null || objectHolders.Length == 0)
                return;

            var cachedOIDs = new Dictionary<OID, object>();
            
            foreach (var objectHolder in objectHolders)
            foreach (var tag in objectContainerColumnSettings.Tags)
            {
                if (tag.Type == ptOID.ConstVal)
                {
                    if (objectHolder[tag].Exists)
                        cachedOIDs[objectHolder[tag].OID] = null;
                }
                else
                    if (tag.Type == ptmvOID.ConstVal)
                    {
                        if (objectHolder[tag].Exists)
                            foreach (var oid in objectHolder[tag].OIDs)
                                cachedOIDs[oid] = null;
                    }
            }
            
            objectHolders[0].Session.GetObjectsDisplayNames(cachedOIDs.Keys.ToArray());
        }
        
        /// <summary>
        /// Returns an empty string for a missing property. Booleans and 8-bit strings are read
        /// directly, and OID and multi-OID values become display names. Every other type goes
        /// through ObjectPropertyFormatter, which also gets the attribute's format when an
        /// attribute is known.
        /// </summary>
        public static string GetValue(IObjectHolder objectHolder, TPropertyTag tag, string valueFormat)
        {
            if (!objectHolder[tag].Exists)
                return String.Empty;

            switch (tag.Type)
            {
                case ptBoolean.ConstVal:
                    return objectHolder[tag].BoolValue.ToString();
                
                case ptString8.ConstVal:
                    return objectHolder[tag].StringValue;

                case ptOID.ConstVal:
                    return GetLinkedObjectDisplayName(objectHolder, tag);

                case ptmvOID.ConstVal:
                    return GetLinkedObjectsDisplayName(objectHolder, tag);

                default:
                {
                    if (objectHolder[tag].Attribute == null)
                        return ObjectPropertyFormatter.ToString(objectHolder[tag].Property, valueFormat, null);
                    
                    return ObjectPropertyFormatter.ToString(objectHolder[tag].Property, valueFormat, null, objectHolder[tag].Attribute.Format);
                }
            }
        }
        
        public static string GetLinkedObjectDisplayName(IObjectHolder objectHolder, TPropertyTag tag)
        {
            if (tag.Type != ptOID.ConstVal || !objectHolder[tag].Exists)
                return String.Empty;

            // The object's own OID property is shown as its string form instead of being resolved
            // to a display name.
            if (tag.IsEquals(PropertyTags.ObjectOID))
                return objectHolder[tag].OID.ToStringRepresentation();

            return objectHolder.Session.GetObjectsDisplayNames(new[] { objectHolder[tag].OID })[0];
        }

        public static string GetLinkedObjectsDisplayName(IObjectHolder objectHolder, TPropertyTag tag)
        {
            if (tag.Type != ptmvOID.ConstVal || !objectHolder[tag].Exists)
                return String.Empty;

            var names = objectHolder.Session.GetObjectsDisplayNames(objectHolder[tag].OIDs);

            // Multiple linked names are joined with "; ", so two links give "A; B".
            return String.Join("; ", names);
        }

        /// <summary>
        /// Returns false when the category or its container attribute cannot be found. It also
        /// returns false when the container is virtual and that check reported no error. For
        /// containers not built from object references, the container attribute's own tag is the
        /// source tag for the virtual check; otherwise the tag stays empty.
        /// </summary>
        public static bool CanCreateObjectsInContainer(IObjectHolder objectHolder, OID categoryOID, TPropertyTag containerTag)
        {
            var categoryHolder = objectHolder.Session.CategoriesManager.GetCategories(new[] { categoryOID })[0];
            if (categoryHolder == null)
                return false;

            var containerAttributeHolder = categoryHolder[containerTag];
            if (containerAttributeHolder == null)
                return false;

            var sourcePropertyTag = PropertyTag.Empty;

            if (!Dravodor.JalmeZo.ObjectModel.Data.ObjectContainerHelper.IsContainerByObjectReferences(containerAttributeHolder))
                sourcePropertyTag = containerAttributeHolder.Tag;

            bool error, isFinal;
            OID[] availableOIDs;

            if (Dravodor.JalmeZo.ObjectModel.Data.ObjectContainerHelper.IsVirtualContainer(objectHolder, sourcePropertyTag, out error, out isFinal, out availableOIDs) && !error)
                return false;

            IObjectHolder dictionaryHolder = null;

            // The dictionary object is opened only when the attribute description names a
            // non-empty DictionaryOID. The finally block disposes it whichever way the check ends.
            if (containerAttributeHolder.AttributeDescription != null && !containerAttributeHolder.AttributeDescription.DictionaryOID.IsEmptyOrUnspecified())
                dictionaryHolder = objectHolder.Session.OpenObject(containerAttributeHolder.AttributeDescription.DictionaryOID);

            try
            {
                return Dravodor.JalmeZo.ObjectModel.Data.ObjectContainerHelper.GetAvailableCategoriesForCreate(objectHolder, dictionaryHolder, containerAttributeHolder) != null;
            }
            finally
            {
                Disposable.TryDisposeAndClear(ref dictionaryHolder);
            }
        }

        public static bool IsContainerByObjectReferences(IObjectHolder objectHolder, OID categoryOID, TPropertyTag containerTag)
        {
            var categoryHolder = objectHolder.Session.CategoriesManager.GetCategories(new[] { categoryOID })[0];
            if (categoryHolder == null)
                return false;

            var containerAttributeHolder = categoryHolder[containerTag];
            if (containerAttributeHolder == null)
                return false;

            return Dravodor.JalmeZo.ObjectModel.Data.ObjectContainerHelper.IsContainerByObjectReferences(containerAttributeHolder);
        }

        /// <summary>
        /// Returns true only when the sort data or restriction changed, and in that case the page
        /// rows and pager are rebuilt. The container itself and its fetched attributes are not
        /// reloaded.
        /// </summary>
        public bool UpdateContainerSettings(ObjectContainerSettings objectContainerSettings)
        {
            bool needRecalculate = false;

            if (_ObjectContainerSettings.ChangeSortData(objectContainerSettings))
            {
                _InitializeSortOrders();

                needRecalculate = true;
            }

            if (_ObjectContainerSettings.ChangeRestriction(objectContainerSettings))
            {
                _InitializeRestriction();

                needRecalculate = true;
            }
            
            if (needRecalculate)
            {
                _GetContainerRowData();
                _RecalulatePagedListItems();
                _RecalulatePosition();
            }

            return needRecalculate;
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Disposable.TryDisposeAndClear(ref _ObjectContainer);

            Disposable.TryDisposeAndClear(ref _ObjectHolder);
        }

        #endregion

        #region Public properties

        public OID ObjectOID { get; private set; }

        public TPropertyTag ContainerTag { get; private set; }

        public bool IsNew { get; private set; }
        
        /// <summary>
        /// StartPosition and EndPosition are 1-based, so rows 21 to 23 of 23 give StartPosition 21
        /// and EndPosition 23. An empty container gives 0 and 0.
        /// </summary>
        public int StartPosition { get; private set; }

        public int EndPosition { get; private set; }

        public int PageCount { get; private set; }

        public int PageIndex { get; private set; }

        public int CurrentPageIndex { get; private set; }

        public IObjectContainer ObjectContainer
        {
            get { return _ObjectContainer; }
        }

        public ObjectContainerRowSettings[] Rows { get; private set; }

        public PagedListItem[] PagedItems { get; private set; }

        /// <summary>
        /// On mobile, a non-blank CustomMobileRowPartialUrl replaces the default mobile row view.
        /// Otherwise a non-blank CustomRowPartialUrl replaces the default row view.
        /// </summary>
        public string RowPartialUrl
        {
            get
            {
                if (_ObjectContainerSettings.IsMobile)
                {
                    if (!String.IsNullOrWhiteSpace(_ObjectContainerSettings.CustomMobileRowPartialUrl))
                        return _ObjectContainerSettings.CustomMobileRowPartialUrl;

                    return "~/Views/ObjectContainer/ObjectContainerMobileRow.cshtml";
                }
                else
                {
                    if (!String.IsNullOrWhiteSpace(_ObjectContainerSettings.CustomRowPartialUrl))
                        return _ObjectContainerSettings.CustomRowPartialUrl;

                    return "~/Views/ObjectContainer/ObjectContainerRow.cshtml";
                }
            }
        }

        /// <summary>
        /// Reads _ObjectHolder, so it gives a meaningful answer only after Initialize has opened
        /// it. The error and isFinal outputs are discarded here.
        /// </summary>
        public bool IsVirtualContainer
        {
            get
            {
                if (_IsVirtualContainer.HasValue)
                    return _IsVirtualContainer.Value;

                bool error, isFinal;
                OID[] availableOIDs;
                _IsVirtualContainer = Dravodor.JalmeZo.ObjectModel.Data.ObjectContainerHelper.IsVirtualContainer(_ObjectHolder, ContainerTag, out error, out isFinal, out availableOIDs);
                
                return _IsVirtualContainer.Value;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Steps the requested page back until its first row offset is below count, then returns
        /// that offset and the corrected page. For example, page 5 with 23 objects and 10 rows per
        /// page tries offsets 40, 30 and 20, stopping at 20 and page 3. When count equals rowCount
        /// the result is page 1 at offset 0. When count is below 1, the page is left as given and
        /// the offset is 0.
        /// </summary>
        private int _CalculatePostion(int pageIndex, int count, int rowCount, out int pageIndexCorrect)
        {
            pageIndexCorrect = pageIndex;

            if (count < 1)
                return 0;

            if (count == rowCount)
            {
                pageIndexCorrect = 1;
                return 0;
            }

            int result, previousPageIndex;

            do
            {
                result = (pageIndex - 1) * rowCount;
                previousPageIndex = pageIndex - 1;
                pageIndex = previousPageIndex;
            }
            while (previousPageIndex > 0 && count <= result);

            pageIndexCorrect = pageIndex + 1;

            return result;
        }

        /// <summary>
        /// Container choice, in priority order. First, a links container when the attribute has
        /// links and auto links are not suppressed. Next, a detached container when DetachedOIDs is
        /// set or ContainerTag is the default tag. Next, a multi-parent container for ObjectsOIDs.
        /// Next, a search through sub-objects. Otherwise, the property's own children container.
        /// </summary>
        private void _LoadContainer()
        {
            _ObjectContainerColumnSettings = new ObjectContainerColumnSettings();
            // ShowCheckbox is set only on the fresh instance; a DefaultColumnSettings object
            // replaces it entirely.
            _ObjectContainerColumnSettings.ShowCheckbox = _ObjectContainerSettings.ShowCheckbox;

            var objectContainerColumnSettings = _ObjectContainerSettings.DefaultColumnSettings;
            if (objectContainerColumnSettings != null)
                _ObjectContainerColumnSettings = objectContainerColumnSettings;

            _ObjectHolder = _JalmeZoSession.OpenObject(ObjectOID);

            bool containerByObjectReferences = false;
            
            var containerAttributeHolder = _ObjectHolder.Category[ContainerTag];
            if (containerAttributeHolder != null && !_ObjectContainerSettings.DontShowAutoLinks)
                containerByObjectReferences = _JalmeZoSession.CategoriesManager.GetAttributesDescription2(new[] { containerAttributeHolder })[0].LinksExists;

            if (containerByObjectReferences)
            {
                _ObjectContainer = Dravodor.JalmeZo.ObjectModel.Data.ObjectContainerHelper.LoadLinksContainer(_ObjectHolder, containerAttributeHolder);

                return;
            }
            
            if (_ObjectContainerSettings.DetachedOIDs != null || ContainerTag.IsEquals(default(TPropertyTag)))
            {
                _ObjectContainer = _JalmeZoSession.OpenDetachedObjectsContainer(_ObjectContainerSettings.DetachedOIDs.FromSplitStringToOIDs());

                return;
            }
	        
            if (!string.IsNullOrWhiteSpace(_ObjectContainerSettings.ObjectsOIDs))
			{
                _ObjectContainer = _JalmeZoSession.OpenMultiParentChildrenObjectsContainer(_ObjectContainerSettings.ObjectsOIDs.FromSplitStringToOIDs(), new[] { ContainerTag });

				return;
			} 
            	
            if (_ObjectContainerSettings.SearchInSubObjects || _ObjectContainerColumnSettings.SearchInSubObjects)
            {
                var parentsToSearchInSubObjects = new Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchInSubObjectsHelper(_ObjectHolder, ContainerTag).ParentsToSearchInSubObjects;
                
                _ObjectContainer = _ObjectHolder.Session.OpenMultiParentChildrenObjectsContainer(parentsToSearchInSubObjects, new[] { ContainerTag });

                return;
            }

            _ObjectContainer = _ObjectHolder[ContainerTag].OpenChildrenObjectsContainer();
        }

        private void _InitializeFetchedAttributes()
        {
            if (_ObjectContainer == null)
                return;

            // Besides the visible non-empty column tags, three more tags are fetched. One of them,
            // PR_ATTACH_HIDDEN, is read by the row filter in _GetContainerRowData.
            var attributeTags = new List<TPropertyTag>(_ObjectContainerColumnSettings.Tags.Where(tag => !tag.IsEmpty()))
            {
                PropertyTags.ObjectReaded,
                Message.PR_ICON_INDEX,
                Attachment.PR_ATTACH_HIDDEN
            };

            _ObjectContainer.AutoDisposeQueryObjects = true;

            _ObjectContainer.ReSetFetchedAttributes(attributeTags.ToArray());
        }

        private void _InitializeSortOrders()
        {
            if (_ObjectContainer == null)
                return;

            var initializeAutomatically = true;

            // SortData has the form "tag&direction". Any other number of parts, or a blank tag,
            // falls back to the automatic sort orders.
            if (!String.IsNullOrWhiteSpace(_ObjectContainerSettings.SortData) && _ObjectHolder != null)
            {
                var sameData = _ObjectContainerSettings.SortData.Split('&');
                if (sameData.Length == 2 && !String.IsNullOrWhiteSpace(sameData[0]))
                {
                    var sortTag = PropertyTag.FromString(sameData[0]);

                    // Binary and multi-valued tags clear the sort instead of falling back to the
                    // automatic orders.
                    if (sortTag.Type == ptBinary.ConstVal || sortTag.IsMultiValue())
                    {
                        _ObjectContainerColumnSettings.SortOrder = null;

                        initializeAutomatically = false;
                    }
                    else
                    {
                        int value;
                        // An unparsable direction leaves value at 0.
                        Int32.TryParse(sameData[1], out value);

                        var containerTag = ContainerTag;
                        // With no container tag, the sort tag itself is used when looking up the
                        // referenced category in CreatePropertySort.
                        if (containerTag.IsEmpty())
                            containerTag = sortTag;

                        var propertySort = CreatePropertySort(_ObjectHolder, containerTag, sortTag);

                        var sortOrder = new SortOrder(propertySort, ObjectContainerColumnSettings.ToDSSortOreser(value));

                        _ObjectContainerColumnSettings.SortOrder = new[] { sortOrder };

                        initializeAutomatically = false;
                    }
                }
            }

            if (initializeAutomatically)
                _ObjectContainerColumnSettings.ReloadSortOrders(_ObjectHolder, ContainerTag);

            // The container's sort list is fully replaced, so repeated calls do not accumulate
            // sort orders.
            _ObjectContainer.SortOrders.Clear();

            if (_ObjectContainerColumnSettings.SortOrder == null)
                return;

            foreach (var sortOreder in _ObjectContainerColumnSettings.SortOrder)
                _ObjectContainer.SortOrders.Add(sortOreder);
        }

        private void _InitializeRestriction()
        {
            if (_ObjectContainer == null)
                return;

            // With no column restriction, only FullRestriction applies. Otherwise both
            // restrictions are combined with AND.
            if (String.IsNullOrWhiteSpace(_ObjectContainerColumnSettings.Restriction))
            {
                _ObjectContainer.Restriction = _ObjectContainerSettings.FullRestriction;

                return;
            }
            
            _ObjectContainer.Restriction = new TableRestriction(resAND.ConstVal, new object[] { _ObjectContainerSettings.FullRestriction, _ObjectContainerColumnSettings.Restriction.ToRestriction() });
        }

        private void _GetContainerRowData()
        {
            if (_ObjectContainer == null)
                return;

            var count = _ObjectContainer.Count;
            var rowCount = _WebClientSettings.GridRowCount;

            // PageCount is the rounded-up page count: 23 objects at 10 rows gives 2, plus 1 for
            // the remainder, so 3 pages.
            PageCount = count / rowCount;
            if (count % rowCount != 0)
                PageCount++;

            int position, currentPageIndex;
            position = _CalculatePostion(PageIndex, count, rowCount, out currentPageIndex);
            
            // Before any row is added, StartPosition is the 1-based first row and EndPosition
            // equals the 0-based offset, which reads as an empty range.
            StartPosition = position + 1;
            EndPosition = position;
            CurrentPageIndex = currentPageIndex;

            var rows = new List<ObjectContainerRowSettings>();
            // Rows starts out empty, so it stays empty when no query is made.
            Rows = rows.ToArray();
            // At most one page of rows is requested.
            if (count > rowCount)
                count = rowCount;

            if (count != 0 || _ObjectContainerSettings.ShowAllObjectsOnOnePage)
            {
                // When all objects go on one page, position and count are both reset to 0 before
                // the query.
                if (_ObjectContainerSettings.ShowAllObjectsOnOnePage)
                {
                    position = 0;
                    count = 0;
                }

                _ObjectContainer.Position = position;

                var objectHolders = _ObjectContainer.QueryObjects(count, true);

                CachedLinkedDocumentDisplayNames(_ObjectContainerColumnSettings, objectHolders);

                foreach (var objectHolder in objectHolders)
                {
                    // The hidden and normal filter runs only when there is no custom row view and
                    // IsNew is set. A row with PR_ATTACH_HIDDEN true is kept only if
                    // ShowHiddenObjects is set; any other row is kept only if ShowNormalObjects is
                    // set.
                    if (String.IsNullOrWhiteSpace(_ObjectContainerSettings.CustomRowPartialUrl))
                    if (IsNew)
                    {
                        var attachHiddenPropertyHolder = objectHolder[Attachment.PR_ATTACH_HIDDEN];
                        if (attachHiddenPropertyHolder.Exists && attachHiddenPropertyHolder.BoolValue)
                        {
                            if (!_ObjectContainerSettings.ShowHiddenObjects)
                                continue;
                        }
                        else
                            if (!_ObjectContainerSettings.ShowNormalObjects)
                                continue;
                    }

                    // position advances only for rows that are added, so skipped rows shift the
                    // following indexes down and leave EndPosition at the last added row.
                    rows.Add(new ObjectContainerRowSettings
                    {
                        ObjectHolder = objectHolder,
                        ObjectContainerColumnSettings = _ObjectContainerColumnSettings,
                        ObjectContainerSettings = _ObjectContainerSettings,
                        Index = position++
                    });
                }

                EndPosition = position;

                Rows = rows.ToArray();
            }
        }

        private void _RecalulatePagedListItems()
        {
            if (_ObjectContainer == null)
                return;

            var pagedItems = new List<PagedListItem>();

            // No pager is built for a single page or for the all-on-one-page mode.
            if (PageCount <= 1 || _ObjectContainerSettings.ShowAllObjectsOnOnePage)
            {
                PagedItems = pagedItems.ToArray();
                return;
            }

            // One template item is filled with the client IDs, then mutated and cloned for each
            // entry. Without Clone, every entry would share the last state.
            var pagedListItem = new PagedListItem
            {
                ModelInJSID = _ObjectContainerSettings.ModelInJSID,
                NavigationID = _ObjectContainerSettings.NavigationID,
                ObjectListID = _ObjectContainerSettings.ObjectListID,
                PrefixID = _ObjectContainerSettings.MainDivID
            };

            // Mobile pager entries: first page, Left when past page 2, Current when strictly
            // between first and last, Right when before the second-to-last page, and last page.
            // For 5 pages with page 3 current, this gives 1, Left 2, Current 3, Right 4, 5.
            if (_ObjectContainerSettings.IsMobile) {
                pagedListItem.Type = CurrentPageIndex == 1 ? PagedListItemType.Current : PagedListItemType.Number;
                pagedListItem.PageIndex = 1;

                pagedItems.Add(pagedListItem.Clone());

                if (CurrentPageIndex > 2)
                {
                    pagedListItem.Type = PagedListItemType.Left;
                    pagedListItem.PageIndex = CurrentPageIndex - 1;

                    pagedItems.Add(pagedListItem.Clone());
                }

                if (CurrentPageIndex > 1 && CurrentPageIndex < PageCount)
                {
                    pagedListItem.Type = PagedListItemType.Current;
                    pagedListItem.PageIndex = CurrentPageIndex;

                    pagedItems.Add(pagedListItem.Clone());
                }

                if (CurrentPageIndex < PageCount - 1)
                {
                    pagedListItem.Type = PagedListItemType.Right;
                    pagedListItem.PageIndex = CurrentPageIndex + 1;

                    pagedItems.Add(pagedListItem.Clone());
                }

                pagedListItem.Type = CurrentPageIndex == PageCount ? PagedListItemType.Current : PagedListItemType.Number;
                pagedListItem.PageIndex = PageCount;

                pagedItems.Add(pagedListItem.Clone());
            } else {
                // Desktop pager entries: Left, first page, pages within 2 of the current page,
                // then last page and Right. Each gap in pages 2 to PageCount-1 is marked by one
                // Dots item. For 10 pages with page 6 current, this gives Left 5, 1, Dots, 4 to 8,
                // Dots, 10, Right 7.
                if (CurrentPageIndex != 1)
                {
                    pagedListItem.Type = PagedListItemType.Left;
                    pagedListItem.PageIndex = CurrentPageIndex - 1;

                    pagedItems.Add(pagedListItem.Clone());
                }

                pagedListItem.Type = CurrentPageIndex == 1 ? PagedListItemType.Current : PagedListItemType.Number;
                pagedListItem.PageIndex = 1;

                pagedItems.Add(pagedListItem.Clone());

                if (PageCount >= 3)
                {
                    bool isDot = false;

                    for (int pageIndex = 2; pageIndex < PageCount; pageIndex++)
                    {
                        if (pageIndex >= CurrentPageIndex - 2 && CurrentPageIndex + 2 >= pageIndex)
                        {
                            pagedListItem.Type = CurrentPageIndex == pageIndex ? PagedListItemType.Current : PagedListItemType.Number;
                            pagedListItem.PageIndex = pageIndex;

                            pagedItems.Add(pagedListItem.Clone());

                            isDot = false;
                        }
                        else
                        {
                            if (!isDot)
                            {
                                pagedListItem.Type = PagedListItemType.Dots;
                                pagedListItem.PageIndex = pageIndex;

                                pagedItems.Add(pagedListItem.Clone());

                                isDot = true;
                            }
                        }
                    }
                }

                pagedListItem.Type = CurrentPageIndex == PageCount ? PagedListItemType.Current : PagedListItemType.Number;
                pagedListItem.PageIndex = PageCount;

                pagedItems.Add(pagedListItem.Clone());

                if (CurrentPageIndex != PageCount)
                {
                    pagedListItem.Type = PagedListItemType.Right;
                    pagedListItem.PageIndex = CurrentPageIndex + 1;

                    pagedItems.Add(pagedListItem.Clone());
                }
            }

            PagedItems = pagedItems.ToArray();
        }

        /// <summary>
        /// For an empty container, this turns the 1 and 0 left by _GetContainerRowData into 0 and
        /// 0.
        /// </summary>
        private void _RecalulatePosition()
        {
            if (_ObjectContainer == null || _ObjectContainer.Count != 0)
                return;

            StartPosition = 0;
            EndPosition = 0;
        }

        #endregion
    }
}
