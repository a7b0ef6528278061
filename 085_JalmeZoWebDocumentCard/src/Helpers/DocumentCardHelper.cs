/*
 * Builds the layout state for one document card from a partial-form model and a session. The
 * constructor resolves the object's category, then fills the per-tag attribute descriptions and
 * the ordered list of visible tags, using personal field settings, then public ones, then the
 * category's own attributes. It removes tags that form infos ask to hide and sorts partial card
 * infos into top, center, bottom and lite-view groups. Views then ask for each tag's hidden,
 * readonly and required state, and build control settings per tag, which are cached for later
 * lookup. OnEndWorkWeb renews the user's activity status and, for document categories, records a
 * begin, activate and end work cycle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using JalmeZo.Web.DocumentCard.Helpers;
using JalmeZo.Web.DocumentCard.Models.DocumentCard;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.DocumentCard;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.SimpleControls.Helpers;
using JalmeZo.Web.SimpleControls.Model;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.BusinessLogic.WorkStatistics;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Attachments;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document;
using Dravodor.JalmeZo.ExternalModules.WebXsp;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using OID = DS.OID;
using String = System.String;

namespace JalmeZo.Web.DocumentCard.Helpers
{
    public class DocumentCardHelper
    {
        private readonly IJalmeZoSession                                                                 _JalmeZoSession;
        private readonly PartialFormModel                                                                _PartialFormModel;
        private readonly ICategoryDescriptionHolder                                                      _CategoryDescriptionHolder;
        /// <summary>
        /// Set once in the constructor from the model's ObjectOID. OnEndWorkWeb uses it as the
        /// document being worked on and to find its parent room.
        /// </summary>
        private OID                                                                                      DocumentOID;

        public DocumentCardHelper(IJalmeZoSession jalmeZoSession, PartialFormModel partialFormModel)
        {
            _JalmeZoSession            = jalmeZoSession;
            _PartialFormModel          = partialFormModel;
            // Only one OID is requested, so element 0 is the category holder of this card's
            // object.
            _CategoryDescriptionHolder = jalmeZoSession.CategoriesManager.GetObjectsCategories(new OID[] { partialFormModel.ObjectOID.ToOID() })[0];
            DocumentOID                = partialFormModel.ObjectOID.ToOID();

            // The order matters: _Initialize reads _CategoryDescriptionHolder and
            // _PartialFormModel, so both must be assigned first. _InitializeAdditionalPartials
            // depends only on the form infos.
            _Initialize();
            _InitializeAdditionalPartials();
        }

        public ICategoryDescriptionHolder                                                                Category
        {
            get
            {
                return _CategoryDescriptionHolder;
            }
        }

        /// <summary>
        /// Assigned by _Initialize after the hide lists of the form infos have been applied; it may
        /// be empty, and it is null only if a tag builder returned null.
        /// </summary>
        public TPropertyTag[]                                                                            VisibleTagsInOrder { get; private set; }

        /// <summary>
        /// Both maps are cleared and refilled by whichever tag builder runs. In the field-settings
        /// case they cover every attribute in the settings, not just the visible ones.
        /// </summary>
        private readonly Dictionary<TPropertyTag, AttributeDescription>                                  _TagsToAttributeDescription  = new Dictionary<TPropertyTag, AttributeDescription>(PropertyTag.EqualityComparer.Instance);
        private readonly Dictionary<TPropertyTag, AttributeDescription2>                                 _TagsToAttributeDescription2 = new Dictionary<TPropertyTag, AttributeDescription2>(PropertyTag.EqualityComparer.Instance);

        /// <summary>
        /// TryGetValue leaves the out value at its default, so an unknown tag yields null rather
        /// than an exception.
        /// </summary>
        public AttributeDescription                                                                      GetAttributeDescription (TPropertyTag tag) 
        {
            AttributeDescription retVal;
            _TagsToAttributeDescription.TryGetValue(tag, out retVal);
            return retVal;
        }

        public AttributeDescription2                                                                     GetAttributeDescription2(TPropertyTag tag) 
        {
            AttributeDescription2 retVal;
            _TagsToAttributeDescription2.TryGetValue(tag, out retVal);
            return retVal;
        }

        /// <summary>
        /// Personal settings take precedence over public ones. ShowPersonalSettings is set to the
        /// matching choice before FieldSettings is read. The category's default attributes are used
        /// only when neither kind of setting exists. The extra tag sets are filled first so the
        /// Is…Tag queries work as soon as construction ends.
        /// </summary>
        private void                                                                                     _Initialize               ()
        {
            _InitializeTags();

            TPropertyTag[] visibleTagsInOrder;
            FormDesignSettings formSettings = new FormDesignSettings(_CategoryDescriptionHolder.Session, _CategoryDescriptionHolder);
            if (formSettings.IsPersonalSettingsExist)
            {
                formSettings.ShowPersonalSettings = true;
                visibleTagsInOrder = _GetVisibleTagsInOrderFromFieldSettings(_JalmeZoSession, formSettings.FieldSettings);
            }
            else if (formSettings.IsPublicSettingsExist)
            {
                formSettings.ShowPersonalSettings = false;
                visibleTagsInOrder = _GetVisibleTagsInOrderFromFieldSettings(_JalmeZoSession, formSettings.FieldSettings);
            }
            else
                visibleTagsInOrder = _GetDefaultVisibleTagsInOrder(_CategoryDescriptionHolder);
            VisibleTagsInOrder = _FiltrByActions(visibleTagsInOrder);
        }

        /// <summary>
        /// Gathers the PropertyTagsToHide of each form info that implements
        /// IDocumentCardFormInfoTagsOverride into one set, then drops those tags while keeping the
        /// remaining order. Null or empty input is returned unchanged, and duplicate hide entries
        /// are harmless.
        /// </summary>
        private TPropertyTag[]                                                                           _FiltrByActions           (TPropertyTag[] visibleTagsInOrder) 
        {
            if (visibleTagsInOrder == null || visibleTagsInOrder.Length == 0)
                return visibleTagsInOrder;

            var dicActionsTags = new Dictionary<TPropertyTag, Object>(PropertyTag.EqualityComparer.Instance);

            foreach (IDocumentCardFormInfoTagsOverride partialFormInfoTagsOverride in _PartialFormModel.FormInfos.OfType<IDocumentCardFormInfoTagsOverride>())
            {
                if (partialFormInfoTagsOverride.PropertyTagsToHide != null)
                    foreach (String tagString in partialFormInfoTagsOverride.PropertyTagsToHide)
                        dicActionsTags[tagString.ToPropertyTag()] = null;
            }

            // Example: visible [A, B, C] with B listed by any form info gives [A, C].
            return visibleTagsInOrder.Where(propertyTag => dicActionsTags.ContainsKey(propertyTag) == false).ToArray();
        }

        /// <summary>
        /// These dictionaries serve as sets, and the stored value is always null. They are filled
        /// by _InitializeTags from the card's partial properties and are not cleared afterwards.
        /// </summary>
        private readonly Dictionary<TPropertyTag, object>                                                _HiddenTags               = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
        private readonly Dictionary<TPropertyTag, object>                                                _ReadonlyTags             = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
        private readonly Dictionary<TPropertyTag, object>                                                _RequiredTags             = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
        private readonly Dictionary<TPropertyTag, object>                                                _NotRequiredTags          = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
        private readonly Dictionary<TPropertyTag, SimpleControlSettings>                                 _ControlsSettings         = new Dictionary<TPropertyTag, SimpleControlSettings>(PropertyTag.EqualityComparer.Instance);

        /// <summary>
        /// Keys looked up in the card's partial-property dictionary. Each one is expected to map to
        /// a String[] of tag strings.
        /// </summary>
        public static string                                                                             HiddenTagsName            = "hidden tags";
        public static string                                                                             ReadonlyTagsName          = "readonly tags";
        public static string                                                                             RequiredTagsName          = "required tags";
        public static string                                                                             NotRequiredTagsName       = "not required tags";

        /// <summary>
        /// When the model has no property dictionary under
        /// DocumentCardPartialFormInfo.FormUniqueName, all four tag sets stay empty.
        /// </summary>
        private void                                                                                     _InitializeTags           ()
        {
            Dictionary<String, Object> tags;
            if (_PartialFormModel.PartialProperties.TryGetValue(DocumentCardPartialFormInfo.FormUniqueName, out tags) == false)
                return;
            _FillAdditionalTags(tags, HiddenTagsName, (tag) => _HiddenTags[tag.ToPropertyTag()] = null);
            _FillAdditionalTags(tags, ReadonlyTagsName, (tag) => _ReadonlyTags[tag.ToPropertyTag()] = null);
            _FillAdditionalTags(tags, RequiredTagsName, (tag) => _RequiredTags[tag.ToPropertyTag()] = null);
            _FillAdditionalTags(tags, NotRequiredTagsName, (tag) => _NotRequiredTags[tag.ToPropertyTag()] = null);
        }

        /// <summary>
        /// Only a String[] value is used. A missing key or a value of any other type is skipped
        /// without error.
        /// </summary>
        private void                                                                                     _FillAdditionalTags       (Dictionary<String, Object> additionalData, String uniqueName, Action<String> fillItem)
        {
            Object property;
            if (additionalData.TryGetValue(uniqueName, out property) && property is String[])
                foreach (String propertyItem in property as String[])
                    fillItem.Invoke(propertyItem);
        }

        public bool                                                                                      IsHiddenTag               (TPropertyTag tag)
        {
            return _HiddenTags.ContainsKey(tag);
        }

        /// <summary>
        /// The readonly list only applies to tags that have an AttributeDescription2. A tag with
        /// none is reported as not readonly, even when it is listed.
        /// </summary>
        public bool                                                                                      IsReadonlyTag             (TPropertyTag tag)
        {
            var attributeDescription2 = GetAttributeDescription2(tag);
            if (attributeDescription2 == null)
                return false;
            return attributeDescription2.ReadOnly || _ReadonlyTags.ContainsKey(tag);
        }

        /// <summary>
        /// Precedence is the required list, then the not-required list, then the attribute's own
        /// ValueRequired, and an unknown tag gives false. Example: a tag in both lists is required,
        /// because the required list is checked first.
        /// </summary>
        public bool                                                                                      IsValueRequiredTag        (TPropertyTag tag)
        {
            if (_RequiredTags.ContainsKey(tag))
                return true;
            if (_NotRequiredTags.ContainsKey(tag))
                return false;
            var attributeDescription2 = GetAttributeDescription2(tag);
            if (attributeDescription2 == null)
                return false;
            return attributeDescription2.ValueRequired;
        }

        /// <summary>
        /// Attributes of type AttributeDescriptionHolderSimple and null attributes are skipped.
        /// Every remaining attribute gets descriptions, but only visible ones are placed by
        /// DisplayIndex. Groups come out in ascending index order, and tags sharing an index keep
        /// the order of the settings.
        /// </summary>
        private TPropertyTag[]                                                                           _GetVisibleTagsInOrderFromFieldSettings(IJalmeZoSession session, IFieldSettingsCollection fieldSettings)
        {
            _TagsToAttributeDescription.Clear();
            _TagsToAttributeDescription2.Clear();

            var tagsByPosition = new SortedDictionary<Int32, List<TPropertyTag>>();

            var visibleTags = new List<IAttributeDescriptionHolder>();

            foreach (IFieldSettings settings in fieldSettings)
            {
                if (settings.Attribute is AttributeDescriptionHolderSimple)
                    continue;

                if (settings.Attribute == null)
                    continue;
                visibleTags.Add(settings.Attribute);
                if (settings.Visible == false)
                    continue;
                List<TPropertyTag> tags;
                if (tagsByPosition.TryGetValue(settings.DisplayIndex, out tags) == false)
                {
                    tags = new List<TPropertyTag>();
                    tagsByPosition[settings.DisplayIndex] = tags;
                }
                tags.Add(settings.Attribute.Tag);
            }

            // The server call is skipped when nothing qualified. The returned array is read by the
            // same index as visibleTags.
            if (visibleTags.Count > 0)
            {
                AttributeDescription2[] attributeDescription2s = session.CategoriesManager.GetAttributesDescription2(visibleTags.ToArray());
                for (int i = 0; i < visibleTags.Count; i++)
                {
                    _TagsToAttributeDescription[visibleTags[i].Tag]  = visibleTags[i].AttributeDescription;
                    _TagsToAttributeDescription2[visibleTags[i].Tag] = attributeDescription2s[i];
                }
            }

            var sortedTags   = new List<TPropertyTag>();
            var indefTags    = new List<TPropertyTag>();

            // SortedDictionary puts -1 ahead of 0, so that group is set aside and appended last.
            // Example: indexes 2, -1 and 0 come out as 0, 2, then -1. Only -1 is moved this way;
            // any other negative index stays in front.
            foreach (KeyValuePair<Int32, List<TPropertyTag>> pair in tagsByPosition)
            {
                if(pair.Key == -1)//indef
                    indefTags.AddRange(pair.Value);
                else
                    sortedTags.AddRange(pair.Value);
            }
            if(indefTags.Count > 0)
                sortedTags.AddRange(indefTags);
            return sortedTags.ToArray();
        }

        /// <summary>
        /// Every category attribute gets its descriptions, but hidden ones are left out of the
        /// result. Required attributes come first and the rest follow, each group ordered by
        /// display name. A repeated tag keeps its last display name.
        /// </summary>
        private TPropertyTag[]                                                                           _GetDefaultVisibleTagsInOrder   (ICategoryDescriptionHolder category) 
        {
            _TagsToAttributeDescription.Clear();
            _TagsToAttributeDescription2.Clear();

            var tagInfos = new Dictionary<TPropertyTag, String>(PropertyTag.EqualityComparer.Instance);
            var tagInfosReq = new Dictionary<TPropertyTag, String>(PropertyTag.EqualityComparer.Instance);

            IAttributeDescriptionHolder[] attributeDescriptionHolders = category.Attributes;
            AttributeDescription2[] attributeDescription2s = category.Session.CategoriesManager.GetAttributesDescription2(attributeDescriptionHolders);

            for(int i = 0; i < attributeDescriptionHolders.Length; i++)
            {
                IAttributeDescriptionHolder attributeDescriptionHolder = attributeDescriptionHolders[i];
                _TagsToAttributeDescription[attributeDescriptionHolder.Tag] = attributeDescriptionHolder.AttributeDescription;
                _TagsToAttributeDescription2[attributeDescriptionHolder.Tag] = attributeDescription2s[i];

                // Hidden attributes are still mapped above, so GetAttributeDescription and the
                // Is…Tag queries still answer for them.
                if (attributeDescription2s[i].Hidden)
                    continue;
                if (attributeDescription2s[i].ValueRequired)
                    tagInfosReq[attributeDescriptionHolder.Tag] = attributeDescriptionHolder.DisplayName;
                else
                    tagInfos[attributeDescriptionHolder.Tag] = attributeDescriptionHolder.DisplayName;
            }

            var result = new List<TPropertyTag>();
            result.AddRange(_SortedTags(tagInfosReq));
            result.AddRange(_SortedTags(tagInfos));

            return result.ToArray();
        }

        /// <summary>
        /// Groups tags by display name in a SortedDictionary with the default string comparer, then
        /// flattens the groups in name order. Tags with the same display name stay together in the
        /// order the input dictionary enumerates them. A null display name cannot be a
        /// SortedDictionary key and throws.
        /// </summary>
        private TPropertyTag[]                                                                           _SortedTags               (Dictionary<TPropertyTag, String> tagInfos)
        {
            var tagsByDisplayName = new SortedDictionary<String, List<TPropertyTag>>();
            foreach (KeyValuePair<TPropertyTag, String> pair in tagInfos)
            {
                List<TPropertyTag> tags;
                if (tagsByDisplayName.TryGetValue(pair.Value, out tags) == false)
                {
                    tags = new List<TPropertyTag>();
                    tagsByDisplayName[pair.Value] = tags;
                }
                tags.Add(pair.Key);
            }

            var sortedTags   = new List<TPropertyTag>();
            foreach (KeyValuePair<String, List<TPropertyTag>> pair in tagsByDisplayName)
                sortedTags.AddRange(pair.Value);
            return sortedTags.ToArray();
        }

        /// <summary>
        /// Example: "title" gives "title_labelID".
        /// </summary>
        public static String                                                                             CreateLabelID             (String editorControlId)
        {
            return editorControlId + "_labelID";
        }

        public static String                                                                             CreateRowID               (String editorControlId)
        {
            // Example: "title" gives "title_RowID".
            return editorControlId + "_RowID";
        }

        public SimpleControlSettings                                                                     CreateFieldRowControl     (TPropertyTag tag)
        {
            // Empty names send the call to the builder overload that takes no form info name or
            // property name.
            return CreateFieldRowControl(String.Empty, String.Empty, tag);
        }

        /// <summary>
        /// Returns null when the tag has no AttributeDescription or its type is unsupported. A
        /// missing AttributeDescription2 is passed to the builder as null. The named builder
        /// overload is used only when both names are non-blank.
        /// </summary>
        public SimpleControlSettings                                                                     CreateFieldRowControl     (String formInfoUniqueName,String propertyName, TPropertyTag tag)
        {
            AttributeDescription attributeDescription = GetAttributeDescription(tag);
            AttributeDescription2 attributeDescription2 = GetAttributeDescription2(tag);
            if (attributeDescription == null)
                return null;

            if(SimpleControlSettings.TypeIsSupport(attributeDescription) == false)
                return null;

            SimpleControlSettings simpleControlSetting = string.IsNullOrWhiteSpace(formInfoUniqueName) || string.IsNullOrWhiteSpace(propertyName)
                                                        ? SimpleControlSettingsBuilder.Create(_PartialFormModel, attributeDescription, attributeDescription2)
                                                        : SimpleControlSettingsBuilder.Create(_PartialFormModel, formInfoUniqueName,propertyName, attributeDescription, attributeDescription2);

            // A repeated call for the same tag replaces the cached settings, and
            // GetFieldRowControl returns the latest ones.
            _ControlsSettings[tag] = simpleControlSetting;
            return simpleControlSetting;
        }

        public SimpleControlSettings                                                                     GetFieldRowControl        (TPropertyTag tag)
        {
            // Null until CreateFieldRowControl has produced settings for this tag.
            SimpleControlSettings retVal;
            _ControlsSettings.TryGetValue(tag, out retVal);
            return retVal;
        }

        /// <summary>
        /// Sorts partial infos into top, center and bottom lists. Lite-view infos are kept out of
        /// these lists and collected only in LiteViewPartials. Before/TopLeft/TopRight go with
        /// top, Right with center, Hide (a card's hidden part, as ViewManager places it) with bottom.
        /// </summary>
        private void                                                                                     _InitializeAdditionalPartials()
        {
            // Dictionaries keyed by the info serve as sets, so an info that appears twice in
            // FormInfos is placed once.
            var topPartials = new Dictionary<IPartialDocumentCardInfo, Object>();
            var centerPartials = new Dictionary<IPartialDocumentCardInfo, Object>();
            var bottomPartials = new Dictionary<IPartialDocumentCardInfo, Object>();

            foreach (IPartialDocumentCardInfo partialInfo in _PartialFormModel.FormInfos.OfType<IPartialDocumentCardInfo>())
            {
                if (partialInfo is ILiteViewPartialDocumentCardInfo)
                    continue;

                // A Position not listed in these cases matches no branch, so the info ends up in
                // none of the three lists.
                switch (partialInfo.Position)
                {
                    case PositionEnum.Top:
                    case PositionEnum.Before:
                    case PositionEnum.TopLeft:
                    case PositionEnum.TopRight:
                        topPartials[partialInfo] = null;
                        break;
                    case PositionEnum.Center:
                    case PositionEnum.Right:
                        centerPartials[partialInfo] = null;
                        break;
                    case PositionEnum.Bottom:
                    case PositionEnum.Hide:
                        bottomPartials[partialInfo] = null;
                        break;
                }
            }

            TopPartials    = Dravodor.TemplateLibrary.Sets.GetKeyArray(topPartials);
            CenterPartials = Dravodor.TemplateLibrary.Sets.GetKeyArray(centerPartials);
            BottomPartials = Dravodor.TemplateLibrary.Sets.GetKeyArray(bottomPartials);
            // Taken straight from FormInfos without the set step above, so repeats are kept here.
            LiteViewPartials = _PartialFormModel.FormInfos.OfType<ILiteViewPartialDocumentCardInfo>().ToArray();
        }

        public IPartialDocumentCardInfo[]                                                                TopPartials { get; private set; }
        public IPartialDocumentCardInfo[]                                                                CenterPartials { get; private set; }
        public IPartialDocumentCardInfo[]                                                                BottomPartials { get; private set; }
        public ILiteViewPartialDocumentCardInfo[]                                                        LiteViewPartials { get; private set; }

        /// <summary>
        /// True only when the CategoryAttachedFilesAreRequired object exists and this card's
        /// category is that category or inherits from it. The existence check runs first.
        /// </summary>
        public bool                                                                                      AttachedFilesAreRequiredForThisCategory
        {
            get
            {
                if (_JalmeZoSession.ObjectDataManager.GetExistance(CategoryAttachedFilesAreRequired.OID) == false)
                    return false;
                if (_CategoryDescriptionHolder.IsOrInheritedFrom(CategoryAttachedFilesAreRequired.OID) == false)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Any exception from renewing the activity status is swallowed, so the work-statistics
        /// step still runs. Exceptions from the statistics step are not caught and reach the
        /// caller.
        /// </summary>
        public void                                                                                      OnEndWorkWeb              ()
        {
            try
            {
                // Both module interfaces are disposed by their using blocks once the calls finish.
                using (var xspInterface = (IWebLockManager)_JalmeZoSession.ExternalModuleManager.GetExternalModuleInterface("WebXsp", typeof (IWebLockManager).FullName))
                {
                    xspInterface.RenewUserActivityStatus(_JalmeZoSession.ActingUserOID);
                }
            }
            catch
            {
            }
            // Work statistics are recorded only for categories that are the document category or
            // inherit from it.
            if (Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Category.OID) == false)
                return;
					
            using (var logicInterface = (IWorkStatistics)_JalmeZoSession.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(IWorkStatistics).FullName))
            {
                // The room passed to BeginWork is the document's parent in access control.
                OID room = _JalmeZoSession.ObjectDataManager.AccessControlManager.GetParent(DocumentOID);
                // The calls run in a fixed order: BeginWork, then Activate, then EndWork, all in
                // one pass.
                logicInterface.BeginWork(room, DocumentOID, Category.Id);
                logicInterface.Activate(DocumentOID);
                logicInterface.EndWork(DocumentOID);
            }
        }
    }
}
