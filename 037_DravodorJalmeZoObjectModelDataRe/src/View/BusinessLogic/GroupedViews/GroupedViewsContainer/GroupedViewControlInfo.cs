namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.Searching;
    using DS;
    using GropedViewAttributes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme.GropedView.Attributes;
    using VirtualContainerTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.PropertyTags;
    using OID = DS.OID;

    /// <summary>
    /// The settings of one grouped view (report) read from its object: caption, image, the
    /// attributes to group by, the source objects (with and without their sub-objects), the
    /// container whose objects are counted (documents of a folder unless the view names another),
    /// the filter restriction and whether unread objects are counted.
    /// </summary>
    public class GroupedViewControlInfo
    {
        public GroupedViewControlInfo(IObjectHolder groupedView)
        {
            if (groupedView == null)
                throw new ArgumentNullException("groupedView");
            Object = groupedView;
            Caption = groupedView.DisplayName;

            IObjectPropertyHolder holder = groupedView[GropedViewAttributes.GroupByTags.Tag];
            GroupByTags = new List<TPropertyTag>();
            if (holder != null && holder.Exists && holder.LongValues != null)
            {
                foreach (long tag in holder.LongValues)
                    GroupByTags.Add(PropertyTag.FromInt32((int)tag));
            }

            SourceOIDs = _OIDs(groupedView, GropedViewAttributes.SourceObjectsWithoutChildrenProcessing.Tag);
            SourceWithChildrenOIDs = _OIDs(groupedView, GropedViewAttributes.SourceObjectsWithChildrenProcessing.Tag);

            ContainerTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag;
            holder = groupedView[GropedViewAttributes.VirtualContainerTag.Tag];
            if (holder == null || !holder.Exists)
                holder = groupedView[VirtualContainerTags.FilterContainerTag];
            if (holder != null && holder.Exists && holder.IntValue != 0)
                ContainerTag = PropertyTag.FromInt32(holder.IntValue);

            holder = groupedView[GropedViewAttributes.ShowUnreaded.Tag];
            ShowUnreaded = holder != null && holder.Exists && holder.BoolValue;

            holder = groupedView[GropedViewAttributes.Image.Tag];
            if (holder != null && holder.Exists)
            {
                try
                {
                    using (Stream stream = holder.OpenStream(BinaryStreamAccessMode.Read, true))
                    {
                        stream.Position = 0;
                        Image = new Bitmap(Image.FromStream(stream));
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
            }

            try
            {
                Expression expression = ExpressionLoader.Load(groupedView);
                if (expression != null)
                {
                    var translator = new ExpressionTranslator(new ExpressionTranslatorDefaultSite(groupedView.Session)) { Expression = expression };
                    Restriction = translator.ToNullableTableRestriction();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>The grouped view object.</summary>
        public IObjectHolder Object { get; private set; }

        public string Caption { get; set; }

        /// <summary>The view's icon; null when it has none.</summary>
        public Image Image { get; set; }

        /// <summary>Attributes to group by, outermost first.</summary>
        public List<TPropertyTag> GroupByTags { get; private set; }

        /// <summary>Sources searched one level deep.</summary>
        public OID[] SourceOIDs { get; private set; }

        /// <summary>Sources searched with all their sub-objects.</summary>
        public OID[] SourceWithChildrenOIDs { get; private set; }

        /// <summary>The container attribute whose objects are counted.</summary>
        public TPropertyTag ContainerTag { get; private set; }

        /// <summary>The view's filter; null when it has none.</summary>
        public TableRestriction? Restriction { get; set; }

        /// <summary>Whether unread objects are counted and shown.</summary>
        public bool ShowUnreaded { get; private set; }

        private static OID[] _OIDs(IObjectHolder objectHolder, TPropertyTag tag)
        {
            IObjectPropertyHolder holder = objectHolder[tag];
            if (holder == null || !holder.Exists || holder.OIDs == null)
                return new OID[0];
            return holder.OIDs;
        }
    }
}
