/*
 * Describes the columns of the route grid and keeps their layout in a view object's Body
 * attribute. CreateDefaultSettings defines seventeen columns whose array position equals their
 * Index. LoadColumnsSettings reads saved field settings through LoadView, either from a route view
 * object or from the view a document has for its Routes attribute, and overlays them on the
 * defaults. SaveColumnsSettings serializes settings back into a view's Body, and
 * OpenRouteViewObject supplies that view, reusing the document's user view or creating a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Attrs = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes;
using Sch = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using ViewSch = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;
using CONV = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.Views
{
    public class RouteGridFieldSettingsManager
    {
        /// <summary>
        /// Tags for the first three grid columns; they get empty headers and are the tags
        /// IsIgnoredTag reports.
        /// </summary>
        public static DS.TPropertyTag Column1Tag;
        public static DS.TPropertyTag Column2Tag;
        public static DS.TPropertyTag Column3Tag;
        public static readonly DS.TPropertyTag StepTag;
        public static readonly DS.TPropertyTag ControlTag;
        public static readonly DS.TPropertyTag ActingExecutorTag;

        /// <summary>
        /// Only the keys matter; every value is null.
        /// </summary>
        private static Dictionary<DS.TPropertyTag, object> _IgnoredTags;

        /// <summary>
        /// Tags for the columns headed by ReportDateColumnHeader, ReportColumnHeader and
        /// TypeColumnHeader, set once in the static constructor.
        /// </summary>
        public static DS.TPropertyTag EDMS_FIELD_REPORT_DATE;
        public static DS.TPropertyTag EDMS_FIELD_EXECUTOR_REPORT;
        public static DS.TPropertyTag EDMS_FIELD_DOC_TYPE;

        static RouteGridFieldSettingsManager()
        {
            Column1Tag = CONV.PropertyTag.FromUInt32(1);
            Column2Tag = CONV.PropertyTag.FromUInt32(2);
            Column3Tag = CONV.PropertyTag.FromUInt32(3);
            StepTag = CONV.PropertyTag.FromString("0x80340002");
            ControlTag = CONV.PropertyTag.FromString("0x507A0F00");
            ActingExecutorTag = CONV.PropertyTag.FromUInt32(0x4F8A0F00);

            _IgnoredTags = new Dictionary<DS.TPropertyTag, object>(CONV.PropertyTag.EqualityComparer.Instance);

            EDMS_FIELD_REPORT_DATE = CONV.PropertyTag.FromUInt32(0x50A50040);
            EDMS_FIELD_EXECUTOR_REPORT = CONV.PropertyTag.FromUInt32(0x50A9001E);
            EDMS_FIELD_DOC_TYPE = CONV.PropertyTag.FromUInt32(0x50AC0F00);

            // The chained assignment stores all three column tags with a null value, so
            // ContainsKey alone decides membership.
            _IgnoredTags[Column1Tag] =
                _IgnoredTags[Column2Tag] =
                _IgnoredTags[Column3Tag] = null;
        }

        public static bool IsIgnoredTag(DS.TPropertyTag tag)
        {
            return _IgnoredTags.ContainsKey(tag);
        }

        /// <summary>
        /// This is the highest Index in the default layout, and CreateDefaultSettings checks that
        /// exactly LAST_COLUMN_INDEX + 1 columns were added.
        /// </summary>
        public const int LAST_COLUMN_INDEX = 16;

        public static RouteGridFieldSettings[] CreateDefaultSettings()
        {
            var list = new List<RouteGridFieldSettings>();
            var index = 0;

            list.Add(new RouteGridFieldSettings(Column1Tag, "", index++, true));
            list.Add(new RouteGridFieldSettings(Column2Tag, "", index++, true));
            list.Add(new RouteGridFieldSettings(Column3Tag, "", index++, true));

            // index++ gives each column its position in order, so each setting's array slot equals
            // its Index, which the swap in _FieldSettingsToRouteGridFieldSettings relies on;
            // columns passed false start hidden.
            list.Add(new RouteGridFieldSettings(Attrs.Author.Tag, Resources.ColumnPointAuthor, index++, true));
            list.Add(new RouteGridFieldSettings(Attrs.Executor.Tag, Resources.ColumnPointExecutor, index++, true));
            list.Add(new RouteGridFieldSettings(ActingExecutorTag, Resources.ColumnPointExecutorActing, index++, false));
            list.Add(new RouteGridFieldSettings(Attrs.Content.Tag, Resources.TaskTextColumnHeader, index++, true));
            list.Add(new RouteGridFieldSettings(Attrs.EstimatedFinishDate.Tag, Resources.TermColumnHeader, index++, true));
            list.Add(new RouteGridFieldSettings(ControlTag, Resources.ControlColumnHeaderText, index++, false));
            list.Add(new RouteGridFieldSettings(Attrs.ExecutorExaminationDate.Tag, Resources.ColumnExecutorExaminationDate, index++, true));
            list.Add(new RouteGridFieldSettings(EDMS_FIELD_EXECUTOR_REPORT, Resources.ReportColumnHeader, index++, true));
            list.Add(new RouteGridFieldSettings(EDMS_FIELD_REPORT_DATE, Resources.ReportDateColumnHeader, index++, true));
            list.Add(new RouteGridFieldSettings(Sch.PropertyTags.ObjectCreationTime, Resources.ColumnPointCreationTime, index++, false));
            list.Add(new RouteGridFieldSettings(Attrs.StartDate.Tag, Resources.ColumnPointStartDate, index++, false));
            list.Add(new RouteGridFieldSettings(Attrs.FinishDate.Tag, Resources.ColumnPointFinishDate, index++, false));
            list.Add(new RouteGridFieldSettings(EDMS_FIELD_DOC_TYPE, Resources.TypeColumnHeader, index++, false));
            list.Add(new RouteGridFieldSettings(StepTag, Resources.StepColumnHeaderText, index++, true));

            // With seventeen Add calls, index ends at 17 = 16 + 1; adding or removing a column
            // without updating LAST_COLUMN_INDEX throws ApplicationException here.
            if (index != LAST_COLUMN_INDEX + 1)
            {
                throw new ApplicationException(String.Format("index={0}, LAST_COLUMN_INDEX={1}", index, LAST_COLUMN_INDEX));
            }

            return list.ToArray();
        }


        public static RouteGridFieldSettings[] LoadColumnsSettings(IObjectHolder documentObject)
        {
            // A null holder, no saved settings, or any exception while loading gives null here,
            // and the default layout is returned instead.
            var fieldSettings = LoadView(documentObject);

            if (fieldSettings != null)
            {
                return _FieldSettingsToRouteGridFieldSettings(fieldSettings);
            }

            return CreateDefaultSettings();
        }


        private static RouteGridFieldSettings[] _FieldSettingsToRouteGridFieldSettings(IFieldSettings[] fieldSettings)
        {
            // Saved settings are overlaid on a fresh default layout, so columns absent from the
            // saved data keep their defaults, and saved tags with no default column are skipped.
            var result = CreateDefaultSettings();

            var tag2RouteGridFieldSettings = result.ToDictionary(it => it.Tag, CONV.PropertyTag.EqualityComparer.Instance);

            foreach (var x in fieldSettings)
            {
                RouteGridFieldSettings rgs;
                if (tag2RouteGridFieldSettings.TryGetValue(x.Attribute.Tag, out rgs))
                {
                    // Moving a column swaps it with the one at the target slot, which keeps slot
                    // and Index equal. For example, Author at 3 saved with DisplayIndex 5 swaps
                    // with the column at slot 5; that column takes Index 3 and Author takes Index
                    // 5. A DisplayIndex of 0, or one at or past Length, leaves the position
                    // unchanged.
                    if (rgs.Index != x.DisplayIndex)
                    {
                        if (x.DisplayIndex > 0 && x.DisplayIndex < result.Length)
                        {
                            var tmp = result[x.DisplayIndex];
                            tmp.Index = rgs.Index;
                            result[x.DisplayIndex] = result[rgs.Index];
                            result[rgs.Index] = tmp;

                            rgs.Index = x.DisplayIndex;
                        }
                    }
                    // Visibility comes from the saved setting, while a saved width of zero or less
                    // keeps the current width.
                    rgs.Visible = x.Visible;
                    if (x.Width > 0)
                    {
                        rgs.Width = x.Width;
                    }
                }
            }

            return result;
        }


        public static void SaveColumnsSettings(IObjectHolder viewObject, RouteGridFieldSettings[] routeGridFieldSettings)
        {
            // The collection is built without a category. Each setting becomes one entry carrying
            // its tag, header, visibility, Index as DisplayIndex, and width, which is what
            // LoadColumnsSettings reads back.
            var fieldSettings = new DocumentFieldSettingsCollection(null);
            foreach (var x in routeGridFieldSettings)
            {
                var fs = fieldSettings.Add(new AttributeDescriptionHolderSimple(x.DisplayName, x.Tag));
                fs.Visible = x.Visible;
                fs.DisplayIndex = x.Index;
                fs.DisplayName = x.DisplayName;
                fs.Width = x.Width;
            }
            // The serialized collection replaces the whole Body value, and the view's display name
            // is set to the ViewName resource text.
            var stream = new System.IO.MemoryStream();
            fieldSettings.Save(stream);
            viewObject[ViewSch.View.Attributes.Body.Tag].BinaryValue = stream.ToArray();
            viewObject[Sch.PropertyTags.DisplayName].StringValue = Resources.ViewName;
        }


        public static IFieldSettings[] LoadView(IObjectHolder objectHolder)
        {
            if (objectHolder == null) { return null; }

            IFieldSettings[] fieldSettings = null;
            try
            {
                // An object whose category is or inherits from the route view category is read as
                // the view itself; any other object is treated as a document whose Routes view is
                // looked up.
                if (objectHolder.Session.CategoriesManager.IsOrInheritedFrom(objectHolder.CategoryId, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RouteView.Category.OID))
                {
                    fieldSettings = _LoadFieldSettingsFromObject(objectHolder);
                }
                else
                {
                    fieldSettings = _LoadFieldSettingsFromView(objectHolder);
                }
            }
            catch
            {
            }
            // Exceptions from either path are discarded, and null is returned, as when no settings
            // exist.
            return fieldSettings;
        }


        private static IFieldSettings[] _LoadFieldSettingsFromObject(IObjectHolder objectHolder)
        {
            // No Body value means nothing was saved, and the null makes callers fall back to
            // defaults.
            if (!objectHolder[ViewSch.View.Attributes.Body.Tag].Exists)
            {
                return null;
            }

            using (var bodyStream = objectHolder[ViewSch.View.Attributes.Body.Tag].OpenStream(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read, true))
            {
                // LoadSimple reads the Body stream opened for reading, and the using block closes
                // it once the array is built.
                var blob = new DocumentFieldSettingsCollection(objectHolder.Category);
                blob.LoadSimple(bodyStream);
                return blob.ToArray();
            }
        }


        private static IFieldSettings[] _LoadFieldSettingsFromView(IObjectHolder objectHolder)
        {
            var session = objectHolder.Session;
            var viewsManager = objectHolder.Session.ViewsManager;

            IFieldSettings[] fieldSettings = null;

            ViewDescriptor view;
            // An unsaved object is resolved through its category's view for the Routes attribute,
            // and a saved one through its own id.
            if (objectHolder.IsNew)
            {
                view = viewsManager.GetViewFromCategory(objectHolder.Category.Id, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag);
            }
            else
            {
                view = viewsManager.GetView(objectHolder.Id, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag);
            }

            if (view != null)
            {
                // The view object is opened only to read its Body, and it is disposed before the
                // settings are returned.
                using (var viewObject = session.OpenObject(view.ID))
                {
                    fieldSettings = _LoadFieldSettingsFromObject(viewObject);
                }
            }

            return fieldSettings;
        }

        public static IObjectHolder OpenRouteViewObject(IJalmeZoSession jalmeZoSession, DS.OID documentOID)
        {
            var view = jalmeZoSession.ViewsManager.GetView(
                documentOID,
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag);

            // A view found for the document's Routes attribute is reused only if it is a user
            // view; otherwise a new user view is created below.
            if (view != null)
            {
                if (!view.UserView)
                {
                    view = null;
                }
            }

            if (view == null)
            {
                var documentDepOID = jalmeZoSession.ViewsManager.GetParentForNewUserView(
                    documentOID,
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag);
                // Without a parent for a new user view, or when the parent's category lacks a
                // UserViews attribute, no view object is returned.
                if (CONV.OID.IsEmptyOrUnspecified(documentDepOID))
                {
                    return null;
                }

                using (var parentObject = jalmeZoSession.OpenObject(documentDepOID))
                {
                    var userViewsAttributeDescriptor = parentObject.Category[ViewSch.ObjectWithViews.Attributes.UserViews.Tag];

                    if (userViewsAttributeDescriptor == null)
                    {
                        return null;
                    }

                    // The new object is created in the parent's UserViews attribute with the route
                    // view category, and its User attribute, when present, is set to the acting
                    // user.
                    var routeViewCategoryDescriptor = jalmeZoSession.CategoriesManager.GetCategories(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RouteView.Category.OID })[0];

                    var result = parentObject.CreateObject(userViewsAttributeDescriptor, routeViewCategoryDescriptor);

                    var viewUserAttr = result[ViewSch.UserView.Attributes.User.Tag];
                    if (viewUserAttr != null)
                    {
                        viewUserAttr.OID = jalmeZoSession.ActAsUserOID;
                    }

                    return result;
                }
            }

            return jalmeZoSession.OpenObject(view.ID);
        }
    }
}
