using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary>
    /// Signals that a child form was installed in a container.
    /// </summary>
    public delegate void InstallFormInContanerEventHandler(object sender, InstallFormInContanerEventArgs e);

    /// <summary>
    /// Hosts a set of inplace form views for one object, usually shown as tabs, and enumerates
    /// them. Forms are installed for a category and context and removed by unique name.
    /// </summary>
    public interface IInplaceFormCollectionContainer : IInplaceForm, System.Collections.IEnumerable
    {
        void InstallFormInfos(Data.ICategoryDescriptionHolder category, IFormInfo[] forms, FormContext formContext, Data.IJalmeZoSession session);
        FormContext FormContext { get; }
        /// <summary>
        /// Forms are removed by the same unique names their IFormInfo carries, the keys used by
        /// GetFormView.
        /// </summary>
        void UnInstallFormInfos(string[] formUniqueNames);
        IInplaceFormView MainFormView { get; }
        IInplaceFormView[] ActiveFormViews { get; }
        /// <summary>
        /// Looks up one view by its exact unique name.
        /// </summary>
        IInplaceFormView GetFormView(string formUniqueName);
        /// <summary>
        /// Matches by prefix, so it can return several views, or none.
        /// </summary>
        IInplaceFormView[] FindFormView(string formUniqueNamePrefix);
        ISelectionProvider ActiveSelectionProvider { get; }
        event EventHandler ActiveFormChanged;
        /// <summary>
        /// Visibility is kept by unique name in VisibleFormsUniqueNames, so these calls take the
        /// same names as GetFormView.
        /// </summary>
        void RemoveVisibleFromUniqueName(params string[] formUniqueNames);
        void AppendVisibleFromUniqueName(params string[] formUniqueNames);
        /// <summary>
        /// Contains all inplace forms which are visible for current object.
        /// </summary>
        Dictionary<string, object> VisibleFormsUniqueNames { get; }
        /// <summary>
        /// Visibility of the save, delete and design mode actions on the container's toolbar.
        /// </summary>
        bool ActionSaveVisibility { get; set; }
        bool ActionDeleteVisibility { get; set; }
        /// <summary>
        /// Tries to reload inplace forms (for example after customer's changes). This is not supported in Release mode.
        /// </summary>
        void ReloadForms();
        /// <summary>
        /// Answers by unique name, the same key as the visibility list.
        /// </summary>
        bool IsFormHidden(string uniqueName);
        /// <summary>
        /// Nullable because the container may hold no embedded link object.
        /// </summary>
        Nullable<DS.OID> EmbbededLinkObjectOID { get; set; }
        bool PreviewVisible { get; }
        bool ToolStripVisible { get; set; }
        void ReloadAttachmentsPreview();
        Commands.ICommandsExtSupport CommandsExtSupport { get; }
        bool ShowAttachmentsBar { get; set; }
        /// <summary>
        /// Raised after each child form has been installed in this container.
        /// </summary>
        event InstallFormInContanerEventHandler InstallChildFormInContainerComplette;
        /// <summary>
        /// CancelEventHandler, so a handler can stop the menu that picks visible inplace forms from
        /// appearing.
        /// </summary>
        event System.ComponentModel.CancelEventHandler SelectVisibleInplaceFormContextMenuShowing;
        IObjectSite ObjectSite { get; }
        /// <summary>
        /// Raised once the container has finished setting up.
        /// </summary>
        event EventHandler InitializationCompleted;
        IFormDesignSettings FormDesignSettings { get; }
        bool ActionDesignModeVisibility { get; set; }

        /// <summary>
        /// Inplace forms shold be activated only on mouse click or using key-based activation
        /// (and only if this property is set to true).
        /// </summary>
        bool InplaceFormActivationAllowed { get; set; }

        IFormInfo ActiveFormInfo { get; }
        bool FormDesignMode { get; }
        void ShowDesignMode();
        event EventHandler DesignModeChanged;
        /// <summary>
        /// Actions are addressed by unique name, not by reference.
        /// </summary>
        void ActionPerform(string actionUniqueName);
        bool IgnoreHiddenAttach { get; set;}
    }
}
