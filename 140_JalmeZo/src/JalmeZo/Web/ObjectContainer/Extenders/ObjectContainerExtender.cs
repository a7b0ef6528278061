/*
 * Turns the objects shown in an object container into HTML table cells for Razor views, through
 * HtmlHelper extension methods that each return one finished td element.
 * ObjectContainerCellControl picks the renderer for a column by its property tag: category,
 * attachment, flag, importance and main-attachment columns get icons, boolean columns get a
 * read-only checkbox, and every other column gets encoded text. The private append helpers write
 * the opening and closing td tags, so every renderer brackets its content the same way. The
 * mobile-cell methods build one combined cell per row from the container settings: a selection
 * input, an optional category icon and the joined column values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Collections;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
using System.IO;
using JalmeZo.Web.Helpers;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using DS;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using ObjectContainerHelper = JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHelper;
using MessageImportance = Dravodor.JalmeZo.ApplicationServer.Messaging.MessageImportance;
namespace JalmeZo.Web.ObjectContainer.Extenders
{
    public static class ObjectContainerExtender
    {
        #region Public Methods


        /// <summary>
        /// Returns an empty string when the holder or column is null or the tag is empty. Otherwise
        /// it dispatches on the tag. The special tags are tested before the boolean type test, so a
        /// boolean property such as the main-attachment flag still gets its icon rather than a
        /// checkbox. Any exception thrown by a renderer is swallowed, and the cell then comes back
        /// empty instead of breaking the whole view.
        /// </summary>
        public static MvcHtmlString ObjectContainerCellControl(this HtmlHelper htmlHelper, ColumnInfo columnInfo, IObjectHolder objectHolder)
        {
            if (objectHolder == null || columnInfo == null || columnInfo.Tag.IsEmpty())
            {
                return MvcHtmlString.Empty;
            }

            try
            {
                if (columnInfo.Tag.IsEquals(PropertyTags.ObjectCategoryOID))
                {
                    return ObjectContainerCategoryIconCellControl(htmlHelper, objectHolder);
                }

                if (columnInfo.Tag.IsEquals(Message.PR_HAS_ATTACH))
                {
                    return ObjectContainerAttachmentIconCellControl(htmlHelper, objectHolder);
                }

                if (columnInfo.Tag.IsEquals(StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag))
                {
                    return ObjectContainerFlagIconCellControl(htmlHelper, objectHolder);
                }

                if (columnInfo.Tag.IsEquals(Message.PR_IMPORTANCE))
                {
                    return ObjectContainerImportanceIconCellControl(htmlHelper, objectHolder);
                }

                if (columnInfo.Tag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Attachments.AttachedFileExtender.Attributes.MainAttachment.Tag))
                {
                    return ObjectContainerMainAttachmentIconCellControl(htmlHelper, objectHolder);
                }

                // Only tags that matched none of the special cases above reach this type test;
                // everything else falls through to the text renderer.
                if (columnInfo.Tag.Type == PropertyTag.PT_BOOLEAN)
                {
                    return ObjectContainerBoolCellControl(htmlHelper, columnInfo, objectHolder);
                }

                return ObjectContainerTextCellControl(htmlHelper, columnInfo, objectHolder);
            }
            catch
            {
                // DO NOTHING
            }
            // Reached only when a renderer threw, because every path inside the try returns.
            return MvcHtmlString.Empty;
        }

        /// <summary>
        /// Shows the ok icon only when the main-attachment property both exists and is true;
        /// otherwise the URL stays empty and the cell holds just the placeholder span. The icon is
        /// emitted without the 16px inline size.
        /// </summary>
        private static MvcHtmlString ObjectContainerMainAttachmentIconCellControl(HtmlHelper htmlHelper, IObjectHolder objectHolder)
        {
            if (objectHolder == null)
            {
                return MvcHtmlString.Empty;
            }

            string imageUrl = string.Empty;
            if (objectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Attachments.AttachedFileExtender.Attributes.MainAttachment.Tag].Exists
                && objectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Attachments.AttachedFileExtender.Attributes.MainAttachment.Tag].BoolValue)
            {
                imageUrl = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.button_ok.png");
            }

            return ObjectContainerIconCellControl(htmlHelper, imageUrl, false);
        }

        private static MvcHtmlString ObjectContainerImportanceIconCellControl(HtmlHelper htmlHelper, IObjectHolder objectHolder)
        {
            if (objectHolder == null)
            {
                return MvcHtmlString.Empty;
            }

            string imageUrl = string.Empty;

            // An absent importance property and any value other than Low or High (for example a
            // normal importance) leave the URL empty, so only the placeholder span is rendered.
            if (objectHolder[Message.PR_IMPORTANCE].Exists)
            {
                switch (objectHolder[Message.PR_IMPORTANCE].IntValue)
                {
                    case (int)MessageImportance.Low:
                        imageUrl = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.importaceArrowDown.png");
                        break;
                    case (int)MessageImportance.High:
                        imageUrl = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.importaceRed.png");
                        break;
                    default:
                        break;
                }
            }

            return ObjectContainerIconCellControl(htmlHelper, imageUrl, false);
        }


        /// <summary>
        /// Reads the flag property and passes -1 when it is absent, so the int overload can tell a
        /// missing flag apart from a real flag value.
        /// </summary>
        public static MvcHtmlString ObjectContainerFlagIconCellControl(this HtmlHelper htmlHelper, IObjectHolder objectHolder)
        {
            if (objectHolder == null)
            {
                return MvcHtmlString.Empty;
            }

            int flagValue = -1;

            if (objectHolder[StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag].Exists)
            {
                flagValue = objectHolder[StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag].IntValue;
            }

            return ObjectContainerFlagIconCellControl(htmlHelper, flagValue);
        }

        public static MvcHtmlString ObjectContainerAttachmentIconCellControl(this HtmlHelper htmlHelper, IObjectHolder objectHolder)
        {
            if (objectHolder == null)
            {
                return MvcHtmlString.Empty;
            }

            string imageUrl = string.Empty;

            // The property only has to exist; its value is not read. Whether the icon shows is
            // decided by looking at the attached files themselves.
            if (objectHolder[Message.PR_HAS_ATTACH].Exists && _CheckIfNeedShowAttachIcon(objectHolder))
            {
                imageUrl = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.Attachment.png");
            }

            return ObjectContainerIconCellControl(htmlHelper, imageUrl);
        }

        /// <summary>
        /// Returns true as soon as one attached file is not hidden. A file counts as visible when
        /// it lacks the hidden property or that property is false. It returns false when the
        /// attached-files property is null, when the child container has no objects, or when
        /// opening or querying the container throws.
        /// </summary>
        private static bool _CheckIfNeedShowAttachIcon(IObjectHolder objectHolder)
        {
            IObjectPropertyHolder attachedFilesProperty = objectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Attributes.AttachedFiles.Tag];
            bool needShow = false;
            if (attachedFilesProperty == null)
            {
                return needShow;
            }

            try
            {
                // The using block disposes the child container even when the loop exits early
                // through break.
                using (IObjectContainer oc = attachedFilesProperty.OpenChildrenObjectsContainer())
                {
                    // Limits the fetch to the hidden attribute, because the loop below reads
                    // nothing else from each attachment.
                    oc.ReSetFetchedAttributes(new[] { Attachment.PR_ATTACH_HIDDEN });
                    foreach (IObjectHolder att in oc.QueryObjects(0, false))
                    {
                        IObjectPropertyHolder hiddenProperty = att[Attachment.PR_ATTACH_HIDDEN];

                        if (hiddenProperty == null || !hiddenProperty.Exists || !hiddenProperty.BoolValue)
                        {
                            needShow = true;
                            break;
                        }
                    }
                }
            }
            catch
            {
                // DO NOTHING
            }

            return needShow;
        }


        /// <summary>
        /// Uses the holder's own session and category, so the icon matches the object's category.
        /// </summary>
        public static MvcHtmlString ObjectContainerCategoryIconCellControl(this HtmlHelper htmlHelper, IObjectHolder objectHolder)
        {
            return ObjectContainerCategoryIconCellControl(htmlHelper, objectHolder.Session, objectHolder.CategoryId);
        }

        /// <summary>
        /// Resolves the 16px category image URL through UrlHelper.Content, so an
        /// application-relative path becomes a URL the browser can load. The mobile view uses the
        /// 32px variant instead.
        /// </summary>
        public static MvcHtmlString ObjectContainerCategoryIconCellControl(this HtmlHelper htmlHelper, IJalmeZoSession jalmeZoSession, DS.OID categoryOID)
        {
            UrlHelper urlHelper = new UrlHelper(htmlHelper.ViewContext.RequestContext, htmlHelper.RouteCollection);
            return ObjectContainerIconCellControl(htmlHelper, urlHelper.Content(ImageManagerHelper.GetCategoryImageURL16(jalmeZoSession, categoryOID, IconManager.IconTypes.CategoryObject)));
        }
        #region Flags

        /// <summary>
        /// Maps the flag value to an image. -1, which means no flag property, shows the empty
        /// image, and any unrecognised value shows no image at all. The anchor is emitted in every
        /// case with the raw value in data-flag, for example data-flag='-1' for a missing flag, so
        /// client script can read the current flag even when no image is drawn.
        /// </summary>
        public static MvcHtmlString ObjectContainerFlagIconCellControl(this HtmlHelper htmlHelper, int flagValue)
        {
            string imageUrl = string.Empty;
            if (flagValue == -1)
            {
                imageUrl = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.empty.png");
            }
            else
            {
                switch (flagValue)
                {
                    case (int)DravodorFlag.None:
                        imageUrl = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.button_ok.png");
                        break;
                    case (int)DravodorFlag.Purple:
                        imageUrl = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.Purple.png");
                        break;
                    case (int)DravodorFlag.Orange:
                        imageUrl = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.Orange.png");
                        break;
                    case (int)DravodorFlag.Green:
                        imageUrl = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.Green.png");
                        break;
                    case (int)DravodorFlag.Yellow:
                        imageUrl = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.Yellow.png");
                        break;
                    case (int)DravodorFlag.Blue:
                        imageUrl = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.Blue.png");
                        break;
                    case (int)DravodorFlag.Red:
                        imageUrl = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.Red.png");
                        break;
                    case (int)DravodorFlag.MandatoryPerformance:
                        imageUrl = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.warning_mark_red.png");
                        break;
                    case (int)DravodorFlag.MandatoryApproval:
                        imageUrl = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.question_mark_blue.png");
                        break;
                    default:
                        break;
                }
            }

            StringBuilder stringBuilder = new StringBuilder();
            _AppendObjectContainerCellDivStart(stringBuilder);
            stringBuilder.AppendFormat("<a href='#' class='flag' style='z-index: 100;' data-flag='{0}'>", flagValue);
            if (!string.IsNullOrEmpty(imageUrl))
            {
                stringBuilder.AppendFormat("<img src='{0}' style='width:16px; height:16px;' />", imageUrl);
            }
            stringBuilder.Append("</a>");

            // The DontOpen class sits next to the one on the bool cell's span and is absent from
            // the plain icon and text cells, which separates the flag and checkbox cells from the
            // others.
            stringBuilder.Append("<span class='FakeSpan DontOpen'/>");
            _AppendObjectContainerCellDivEnd(stringBuilder);

            return MvcHtmlString.Create(stringBuilder.ToString());
        }
        #endregion

        /// <summary>
        /// Opens the cell with a title attribute only when the title is not blank, and reuses the
        /// same title as the image alt text. With an empty URL the cell holds only the placeholder
        /// span. setImageSize adds the inline 16px size; the importance and main-attachment cells
        /// pass false to leave it out.
        /// </summary>
        public static MvcHtmlString ObjectContainerIconCellControl(this HtmlHelper htmlHelper, string imageUrl, bool setImageSize = true, string title = "")
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (string.IsNullOrWhiteSpace(title))
            {
                _AppendObjectContainerCellDivStart(stringBuilder);
            }
            else
            {
                _AppendObjectContainerCellDivStartWithTitle(stringBuilder, title);
            }
            if (!string.IsNullOrEmpty(imageUrl))
            {
                stringBuilder.AppendFormat("<img src='{0}' {1} alt='{2}' />", imageUrl, setImageSize ? "style='width:16px; height:16px;'" : string.Empty, title);
            }
            stringBuilder.Append("<span class='FakeSpan'/>");
            _AppendObjectContainerCellDivEnd(stringBuilder);

            return MvcHtmlString.Create(stringBuilder.ToString());
        }

        /// <summary>
        /// The value counts as true only when the property exists and is true, so an absent
        /// property renders as unchecked.
        /// </summary>
        public static MvcHtmlString ObjectContainerBoolCellControl(this HtmlHelper htmlHelper, ColumnInfo columnInfo, IObjectHolder objectHolder, bool readed = true)
        {
            if (objectHolder == null || columnInfo == null)
            {
                return MvcHtmlString.Empty;
            }

            bool boolValue = objectHolder[columnInfo.Tag].Exists && objectHolder[columnInfo.Tag].BoolValue;

            return ObjectContainerBoolCellControl(htmlHelper, columnInfo, boolValue, readed);
        }

        /// <summary>
        /// Formats the value with the column's ValueFormat through ObjectContainerHelper before
        /// handing the string to the text overload.
        /// </summary>
        public static MvcHtmlString ObjectContainerTextCellControl(this HtmlHelper htmlHelper, ColumnInfo columnInfo, IObjectHolder objectHolder)
        {
            if (objectHolder == null)
            {
                return MvcHtmlString.Empty;
            }

            string value = ObjectContainerHelper.GetValue(objectHolder, columnInfo.Tag, columnInfo.ValueFormat);

            return ObjectContainerTextCellControl(htmlHelper, columnInfo, value);
        }

        /// <summary>
        /// The checkbox returns false from its click and keydown handlers, so the user cannot
        /// toggle it and it only displays the stored value.
        /// </summary>
        public static MvcHtmlString ObjectContainerBoolCellControl(this HtmlHelper htmlHelper, ColumnInfo columnInfo, bool value, bool readed = true)
        {
            if (columnInfo == null)
            {
                return MvcHtmlString.Empty;
            }

            StringBuilder stringBuilder = new StringBuilder();
            _AppendObjectContainerCellDynamicDivStart(stringBuilder, columnInfo);
            stringBuilder.AppendFormat("<input type='checkbox' {0} onclick='return false' onkeydown='return false'/>", value ? "checked='checked'" : string.Empty);

            stringBuilder.Append("<span class='FakeSpan DontOpen'/>");

            _AppendObjectContainerCellDivEnd(stringBuilder);

            return MvcHtmlString.Create(stringBuilder.ToString());
        }

        /// <summary>
        /// The value is HTML-encoded once and placed both in the title and in the span body through
        /// the same {0}, so the tooltip shows the full text even if the column is cut off visually.
        /// A null or whitespace value produces only the placeholder span.
        /// </summary>
        public static MvcHtmlString ObjectContainerTextCellControl(this HtmlHelper htmlHelper, ColumnInfo columnInfo, string value)
        {
            if (columnInfo == null)
            {
                return MvcHtmlString.Empty;
            }

            StringBuilder stringBuilder = new StringBuilder();
            _AppendObjectContainerCellDynamicDivStart(stringBuilder, columnInfo);
            if (!string.IsNullOrWhiteSpace(value))
            {
                stringBuilder.AppendFormat("<span title='{0}'>{0}</span>", HttpUtility.HtmlEncode(value));
            }
            else
            {
                stringBuilder.Append("<span class='FakeSpan'/>");
            }
            _AppendObjectContainerCellDivEnd(stringBuilder);

            return MvcHtmlString.Create(stringBuilder.ToString());
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Ignores columnInfo and writes the same plain td as the parameterless helper.
        /// </summary>
        private static void _AppendObjectContainerCellDynamicDivStart(StringBuilder stringBuilder, ColumnInfo columnInfo)
        {
            _AppendObjectContainerCellDivStart(stringBuilder);
        }

        private static void _AppendObjectContainerCellDivStart(StringBuilder stringBuilder)
        {
            stringBuilder.Append("<td>");
        }

        private static void _AppendObjectContainerCellDivStartWithTitle(StringBuilder stringBuilder, string title)
        {
            stringBuilder.AppendFormat("<td title='{0}'>", title);
        }

        /// <summary>
        /// Overload that writes a td carrying a CSS class; the checkbox cell and the mobile cell
        /// use it.
        /// </summary>
        private static void _AppendObjectContainerCellDivStart(StringBuilder stringBuilder, string className)
        {
            stringBuilder.AppendFormat("<td class='{0}'>", className);
        }

        private static void _AppendObjectContainerCellDivEnd(StringBuilder stringBuilder)
        {
            stringBuilder.Append("</td>");
        }

        /// <summary>
        /// Renders nothing unless ShowCheckbox is set. The group name joins ObjectOID and Tag, for
        /// example "A-T", and the id appends the row's object id, giving "A-T-&lt;id&gt;". The
        /// input name is the hash of the group name alone, so all rows rendered with the same
        /// settings share one name. With SingleSelect on, those rows form one radio group and only
        /// one can be chosen.
        /// </summary>
        public static MvcHtmlString ObjectContainerSelectRowInput(this HtmlHelper htmlHelper, ObjectContainerSettings objectContainerSettings, IObjectHolder objectHolder)
        {
            if (objectHolder == null || objectContainerSettings == null || !objectContainerSettings.ShowCheckbox)
            {
                return MvcHtmlString.Empty;
            }

            string checkBoxGroupName = objectContainerSettings.ObjectOID + "-" + objectContainerSettings.Tag;
            string checkBoxId = checkBoxGroupName + "-" + objectHolder.Id.ToStringRepresentation();

            StringBuilder stringBuilder = new StringBuilder();
            _AppendObjectContainerCellDivStart(stringBuilder, "CheckBoxCell");
            stringBuilder.AppendFormat("<input class='SelectedRowCheckBox' name='{1}' type='{0}' id='{2}' />",
                    objectContainerSettings.SingleSelect ? "radio" : "checkbox",
                    HashCodeHelper.GetStringHashCode(checkBoxGroupName),
                    checkBoxId);

            stringBuilder.Append("<span class='FakeSpan'/>");
            _AppendObjectContainerCellDivEnd(stringBuilder);
            return MvcHtmlString.Create(stringBuilder.ToString());
        }

        /// <summary>
        /// Builds one cell for a mobile row in this order: the selection input, then the icon, then
        /// the value text. A non-blank imageUrl is always shown, and it skips the column-based
        /// decision about whether to show the category icon at all.
        /// </summary>
        public static MvcHtmlString ObjectContainerMobileCellControl(this HtmlHelper htmlHelper, ObjectContainerSettings objectContainerSettings, IObjectHolder objectHolder, string imageUrl = "")
        {
            StringBuilder stringBuilder = new StringBuilder();
            _AppendObjectContainerCellDivStart(stringBuilder, "mobile-row-td");
            _AppendObjectContainerMobileCellCheckBox(stringBuilder, objectHolder, objectContainerSettings);

            if (string.IsNullOrWhiteSpace(imageUrl))
            {
                _AppendObjectContainerMobileCellIcon(htmlHelper, objectHolder, objectContainerSettings, stringBuilder);
            }
            else
            {
                _AppendObjectContainerMobileCellIcon(stringBuilder, imageUrl);
            }

            _AppendObjectContainerMobileCellValue(htmlHelper, objectHolder, objectContainerSettings, stringBuilder);
            _AppendObjectContainerCellDivEnd(stringBuilder);
            return MvcHtmlString.Create(stringBuilder.ToString());
        }

        /// <summary>
        /// Writes nothing when the holder or settings are null. The combined value is encoded once
        /// and used both as the tooltip and as the visible text.
        /// </summary>
        private static void _AppendObjectContainerMobileCellValue(HtmlHelper htmlHelper, IObjectHolder objectHolder, ObjectContainerSettings objectContainerSettings, StringBuilder stringBuilder)
        {
            if (objectHolder == null || objectContainerSettings == null)
            {
                return;
            }

            string value = _GetMobileCellValue(objectContainerSettings, objectHolder);

            stringBuilder.AppendFormat("<span class='mobile-row-span' title='{0}'>{0}</span>", HttpUtility.HtmlEncode(value));
        }

        /// <summary>
        /// Produces the same input markup and naming as ObjectContainerSelectRowInput, wrapped in a
        /// div instead of a separate td, so selection works the same way in the mobile layout.
        /// </summary>
        private static void _AppendObjectContainerMobileCellCheckBox(StringBuilder stringBuilder, IObjectHolder objectHolder, ObjectContainerSettings objectContainerSettings)
        {
            if (objectHolder == null || objectContainerSettings == null || !objectContainerSettings.ShowCheckbox)
            {
                return;
            }

            stringBuilder.Append("<div class='SelectedRowDiv'>");

            string checkBoxGroupName = objectContainerSettings.ObjectOID + "-" + objectContainerSettings.Tag;
            string checkBoxId = checkBoxGroupName + "-" + objectHolder.Id.ToStringRepresentation();
            stringBuilder.AppendFormat("<input class='SelectedRowCheckBox' name='{1}' type='{0}' id='{2}' />",
                    objectContainerSettings.SingleSelect ? "radio" : "checkbox",
                    HashCodeHelper.GetStringHashCode(checkBoxGroupName),
                    checkBoxId);

            stringBuilder.Append("</div>");
        }

        /// <summary>
        /// Shows the category icon only when the first mobile column is the category column. The
        /// loop breaks on a category first column and returns on any other first column. Example:
        /// columns [category, subject] show the icon, and columns [subject, category] show none.
        /// When DefaultColumnSettings is null or the column list is empty, the loop is skipped and
        /// the icon is shown.
        /// </summary>
        private static void _AppendObjectContainerMobileCellIcon(HtmlHelper htmlHelper, IObjectHolder objectHolder, ObjectContainerSettings objectContainerSettings,
            StringBuilder stringBuilder)
        {
            if (objectContainerSettings.DefaultColumnSettings != null)
            {
                bool showOnlyImage = false;
                foreach (ColumnSettings cs in _GetMobileColumns(objectHolder, objectContainerSettings))
                {
                    if (cs.Tag.ToPropertyTag().IsEquals(PropertyTags.ObjectCategoryOID))
                    {
                        showOnlyImage = true;
                        break;
                    }
                    else if (!showOnlyImage)
                    {
                        return;
                    }
                }
            }

            string imageUrl = _GetIconUrl(htmlHelper, objectHolder);
            _AppendObjectContainerMobileCellIcon(stringBuilder, imageUrl);
        }

        private static void _AppendObjectContainerMobileCellIcon(StringBuilder stringBuilder, string imageUrl)
        {
            stringBuilder.AppendFormat("<img src='{0}' class='mobile-row-img' />", imageUrl);
        }

        /// <summary>
        /// Resolves the 32px category image for the holder's category through UrlHelper.Content.
        /// </summary>
        private static string _GetIconUrl(HtmlHelper htmlHelper, IObjectHolder objectHolder)
        {
            UrlHelper urlHelper = new UrlHelper(htmlHelper.ViewContext.RequestContext, htmlHelper.RouteCollection);
            return urlHelper.Content(ImageManagerHelper.GetCategoryImageURL32(objectHolder.Session, objectHolder.CategoryId, IconManager.IconTypes.CategoryObject));
        }


        /// <summary>
        /// Joins the formatted, non-blank values of the mobile columns with single spaces.
        /// Category, attachment, flag and importance columns are skipped because the mobile layout
        /// does not show those icons as text. For example, a sender "Smith" and a subject "Report"
        /// give "Smith Report". When no column yields text, a message falls back to sender name and
        /// subject, and anything else falls back to the display name. Null DefaultColumnSettings
        /// returns an empty string at once.
        /// </summary>
        private static string _GetMobileCellValue(ObjectContainerSettings objectContainerSettings, IObjectHolder objectHolder)
        {
            string cellValue = string.Empty;
            if (objectContainerSettings.DefaultColumnSettings == null)
            {
                return cellValue;
            }

            List<string> values = new List<string>();
            foreach (ColumnSettings cs in _GetMobileColumns(objectHolder, objectContainerSettings))
            {
                DS.TPropertyTag tag = cs.Tag.ToPropertyTag();
                if (tag.IsEquals(PropertyTags.ObjectCategoryOID))
                {
                    continue;
                }

                if (tag.IsEquals(Message.PR_HAS_ATTACH))
                {
                    continue;
                }

                if (tag.IsEquals(StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag))
                {
                    continue;
                }

                if (tag.IsEquals(Message.PR_IMPORTANCE))
                {
                    continue;
                }

                // The tag string is converted again here rather than reusing tag, and the
                // conversion yields the same tag either way.
                string value = ObjectContainerHelper.GetValue(objectHolder, cs.Tag.ToPropertyTag(), cs.ValueFormat);
                if (!string.IsNullOrWhiteSpace(value))
                {
                    values.Add(value);
                }
            }

            if (values.Count > 0)
            {
                return string.Join(" ", values);
            }

            // This fallback runs only when the columns produced no text. A message whose sender
            // and subject are both missing goes on to the display name.
            if (objectHolder.Category.IsOrInheritedFrom(Message.CategoryOID))
            {
                values = new List<string>();
                IObjectPropertyHolder senderNameProp = objectHolder[Message.PR_SENDER_NAME];
                if (senderNameProp != null && senderNameProp.Exists)
                {
                    values.Add(senderNameProp.StringValue);
                }
                IObjectPropertyHolder subjectProp = objectHolder[Message.PR_SUBJECT];
                if (subjectProp != null && subjectProp.Exists)
                {
                    values.Add(subjectProp.StringValue);
                }

                if (values.Count > 0)
                {
                    return string.Join(" ", values);
                }
            }

            return ObjectContainerHelper.GetValue(objectHolder, PropertyTags.DisplayName, string.Empty);
        }

        /// <summary>
        /// Requires DefaultColumnSettings to be non-null; both callers check it first. Explicit
        /// MobileColumns win when the list is non-empty. Otherwise messages get category, sender
        /// name and subject, which puts the icon first. Other objects get the regular Columns, or
        /// an empty list when Columns is null.
        /// </summary>
        private static IEnumerable<ColumnSettings> _GetMobileColumns(IObjectHolder objectHolder, ObjectContainerSettings objectContainerSettings)
        {
            if (objectContainerSettings.DefaultColumnSettings.MobileColumns != null && objectContainerSettings.DefaultColumnSettings.MobileColumns.Count() > 0)
            {
                return objectContainerSettings.DefaultColumnSettings.MobileColumns;
            }

            if (objectHolder.Category.IsOrInheritedFrom(Message.CategoryOID))
            {
                return new List<ColumnSettings>()
                {
                    new ColumnSettings()
                    {
                        Tag = TPropertyTagExtensions.ToStringRepresentation(PropertyTags.ObjectCategoryOID)
                    },
                    new ColumnSettings()
                    {
                        Tag = TPropertyTagExtensions.ToStringRepresentation(Message.PR_SENDER_NAME)
                    },
                    new ColumnSettings()
                    {
                        Tag = TPropertyTagExtensions.ToStringRepresentation(Message.PR_SUBJECT)
                    }
                };
            }
            // The empty list lets callers loop without a null check; an empty list then means the
            // icon is shown and the value falls back to the display name.
            return objectContainerSettings.DefaultColumnSettings.Columns  ?? new List<ColumnSettings>();
        }

        #endregion Private Methods
    }
}
