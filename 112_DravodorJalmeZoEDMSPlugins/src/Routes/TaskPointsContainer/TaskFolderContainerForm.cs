/*
 * Shows a task folder as a container form with preview. Its items are the folder's Documents
 * attribute. The preview manage action is hidden, and forced preview turned off, when the folder's
 * category is not, and does not inherit from, TaskFolderWithPreview. Virtuality is turned off for
 * folders whose UniqueName is in a fixed set of task inbox and outbox names.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.TaskPointsContainer
{
    using System;
    using System.Collections.Generic;

    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
    using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;

    /// <summary>
    /// Контейнер с задачами.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    internal
        class TaskFolderContainerForm : PreviewInplaceContainerForm

    {
        /// <summary>
        /// Уникальное имя виджета.
        /// </summary>
        public static readonly String UniqueName = typeof (TaskFolderContainerForm).ToString();

        /// <summary>
        /// Only the keys are used, as a set of folder unique names. The null values are never read.
        /// </summary>
        private static readonly Dictionary<string, Object> _FolderUniqueNames
            = new Dictionary<string, Object>()
              {
                  { "TaskInbox", null },
                  { "TaskInboxFinished", null },
                  { "FOLDER_NAME_TASK_FOR_TODAY_INBOX", null },
                  { "FOLDER_NAME_TASK_EXPIRED_INBOX", null },
                  { "FOLDER_NAME_TASK_DEADLINE_COMING_INBOX", null },
                  { "FOLDER_NAME_TASK_FOR_APPROVAL", null },
                  { "TaskOutBox", null },
                  { "FOLDER_NAME_TASK_REPORTED_OUTBOX", null },
                  { "TaskOutBoxFinished", null },
                  { "FOLDER_NAME_TASK_IN_PROGRESS_OUTBOX", null },
                  { "FOLDER_NAME_TASK_FOR_TODAY_OUTBOX", null },
                  { "FOLDER_NAME_TASK_EXPIRED_OUTBOX", null },
                  { "FOLDER_NAME_TASK_DEADLINE_COMING_OUTBOX", null },
              };

        /// <summary>
        /// Инициализация нового экземпляра <see cref="TaskFolderContainerForm"/>.
        /// </summary>
        public
            TaskFolderContainerForm()
        {
        }

        public override
            IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                // Gives no attribute while no object is bound.
                if (this.ObjectHolder == null)
                {
                    return null;
                }
                // The container lists the Documents attribute of the bound object's category.
                return this.ObjectHolder.Category[Folder.Attributes.Documents.Tag];
            }
        }

        #region ObjectContainerForm Overrides

        /// <summary>
        /// Код формы.
        /// </summary>
        protected
            override
            String FormUniqueName
        {
            get
            {
                return TaskFolderContainerForm.UniqueName;
            }
        }

        protected override
            void UpdateActionsButtons()
        {
            // The base buttons are built first, and this override can only hide one of them
            // afterwards.
            base.UpdateActionsButtons();
            // When the object or its category is missing, the base button state is left as it is.
            if (this.ObjectHolder == null)
            {
                return;
            }
            if (this.ObjectHolder.Category == null)
            {
                return;
            }
            // Categories that support preview keep the manage button and the preview settings.
            if (this.ObjectHolder.Category.IsOrInheritedFrom(TaskFolderWithPreview.Category.ID))
            {
                return;
            }
            IAction manageAction = this._FindActionByName(Actions.PreviewManageButton);
            if (manageAction != null)
            {
                manageAction.Visible = false; // Объект не поддерживает работы с предпросмотром.
            }
            // Forced preview is turned off even when no manage action was found.
            this.ForceShowFormPreview = false;
        }

        private
            IAction _FindActionByName(String name)
        {
            // With no action manager nothing can be found, so callers get null and skip the
            // change.
            if (this._ActionManager == null)
            {
                return null;
            }
            return this._ActionManager.FindAction(name);
        }

        public override
            bool VirtualityEnabled
        {
            get
            {
                // Virtuality is turned off only when the UniqueName property exists and matches a
                // listed name. A missing object, a missing property or any other name leaves it
                // on.
                if (this.ObjectHolder != null && 
                    this.ObjectHolder[PropertyTags.UniqueName].Exists )
                {
                    string uniqueName = this.ObjectHolder[PropertyTags.UniqueName].StringValue;
                    if (_FolderUniqueNames.ContainsKey(uniqueName))
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        #endregion
    }
}
