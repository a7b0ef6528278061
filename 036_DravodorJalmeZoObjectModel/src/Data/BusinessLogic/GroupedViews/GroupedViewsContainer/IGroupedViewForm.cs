/*
 * Defines contracts for grouped views over an object's container. A view control reloads for an
 * add, delete or modify action and exposes its restriction, grouping tags, caption, image and
 * current selection. A container form holds several such controls, tracks the selected one and
 * offers report commands keyed by OID. A separate form carries the source OIDs and the container
 * tag.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.GroupedViews.GroupedViewsContainer {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Passed to IGroupedViewControl.Reload to tell which kind of container change caused the
    /// reload.
    /// </summary>
    public enum ContainerAction { Add, Delete, Modify }

    public interface IGroupedViewControl {
        void Reload(ContainerAction containerAction);

        Data.IObjectHolder Object { get; }

        DS.TPropertyTag ContainerTag { get; }

        DS.TableRestriction TableRestriction { get; set; }

        List<DS.TPropertyTag> GroupByTags { get; }

        System.Drawing.Image Image { get; set; }

        string Caption { get; set; }

        object SelectedRow { get; }

        List<DS.OID> SourceOIDs { get; }

        event EventHandler SelectedRowChanged;

        event EventHandler CaptionMouseLeftButtonDown;

        bool Freez { get; set; }

        int SelectedRowIndex { get; set; }

        bool Reloading { get; set; }
    }

    public interface IGroupedViewsContainerForm {

        IGroupedViewControl[] GroupedViews { get; }

        IGroupedViewControl SelectedGroupedView { get; }

        void CreateNewReport();

        void DeleteReport(DS.OID selectedOID);

        void EditReport(DS.OID selectedOID);
    }

    public interface IGroupedViewForm {

        DS.OID[] SourceOIDs { get; set; }

        DS.OID[] SourceWithProcessChildrenOIDs { get; set; }

        DS.TPropertyTag ContainerTag { get; set; }
    }
}
