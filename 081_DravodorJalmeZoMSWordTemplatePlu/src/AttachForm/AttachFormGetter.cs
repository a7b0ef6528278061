using System;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin.AttachForm
{
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

    /// <summary>
    /// Получатель формы вложений для документа.
    /// </summary>
    internal class AttachFormGetter
    {
        /// <summary>
        /// Признак уже выполнения загрузки формы.
        /// </summary>
        private bool _Loaded = false;

        /// <summary>
        /// Родительска форма на вкладке карточки объекта.
        /// </summary>
        private BasePropertiesControl _ParentFormControl;

        /// <summary>
        /// Форма вложений в редактировании.
        /// </summary>
        private IAttachmentInplaceForm _AttachmentInplaceForm;

        /// <summary>
        /// Форма вложений в редактировании.
        /// </summary>
        private IInplaceFormView _AttachmentInplaceFormView;

        /// <summary>
        /// Контейнер инплейсформ.
        /// </summary>
        private IInplaceFormCollectionContainer _InplaceFormCollectionContainer;

        /// <summary>
        /// Объект синхронизации.
        /// </summary>
        private object _LockRoot = new object();

        /// <summary>
        /// Получатель формы вложений для документа.
        /// </summary>
        /// <param name="parentFormControl">Форма на вкладке карточки объекта.</param>
        public AttachFormGetter(BasePropertiesControl parentFormControl)
        {
            // The parent control is required; its ViewSite is checked only when loading.
            _ParentFormControl = parentFormControl ?? throw new ArgumentNullException(nameof(parentFormControl));
        }

        /// <summary>
        /// Загруженит обрабатывает создает форму вложений.
        /// </summary>
        /// <param name="attachmentInplaceForm">Форма редактирования вложений.</param>
        /// <param name="attachmentInplaceFormView">просмотр формы редактирования вложений, содержит ToolStrip.</param>
        public void Load(out IAttachmentInplaceForm attachmentInplaceForm, out IInplaceFormView attachmentInplaceFormView)
        {
            // The form is resolved once under a lock; later calls return the cached result,
            // including a cached null.
            lock (_LockRoot)
            {
                if (!_Loaded)
                {
                    // Without a view site there is nothing to search, so null is cached and the
                    // search is never retried for this instance.
                    if (_ParentFormControl.ViewSite == null)
                    {
                        _AttachmentInplaceFormView = null;
                        _AttachmentInplaceForm = null;
                        attachmentInplaceForm = null;
                        attachmentInplaceFormView = null;
                        _Loaded = true;
                        return;
                    }
                    // Получим ссылку на форму редактирования вложений
                    _AttachmentInplaceForm = _GetAttachmentsForm(out _AttachmentInplaceFormView);

                    _Loaded = true;
                }
                attachmentInplaceForm = _AttachmentInplaceForm;
                attachmentInplaceFormView = _AttachmentInplaceFormView;
            }
        }

        /// <summary>
        /// Форма редактирования вложений.
        /// </summary>
        public IAttachmentInplaceForm AttachmentForm
        {
            get
            {
                // Each property read goes through Load, so the first access of either property
                // triggers the search.
                this.Load(out var  form, out var view);
                return form;
            }
        }

        /// <summary>
        /// просмотр формы редактирования вложений, содержит ToolStrip.
        /// </summary>
        public IInplaceFormView AttachmentInplaceFormView
        {
            get
            {
                this.Load(out var form, out var view);
                return view;
            }
        }

        /// <summary>
        /// Получает ссылку на форму вложений.
        /// </summary>
        /// <param name="formView">Представление формы.</param>
        /// <returns>Форма вложений.</returns>
        private IAttachmentInplaceForm _GetAttachmentsForm(out IInplaceFormView formView)
        {
            IForm currentForm = _ParentFormControl.ViewSite.ContextForm;

            // Three layouts are tried: the context form is itself a container, a default window
            // holding one, or an object container whose preview form is one.
            var container = currentForm as IInplaceFormCollectionContainer;

            formView = null;
            if (container == null)
            {
                if (currentForm is IDefaultWindowForm defaultWindowForm)
                {
                    container = defaultWindowForm.InplaceFormCollectionContainer;
                }
                else if (currentForm is IObjectContainerInplaceForm objContainer)
                {
                    if (objContainer.FormPreviewSupport.CurrentInplaceForm is IInplaceFormCollectionContainer
                        containerReadOnly)
                    {
                        var tempReadOnlyContainer = containerReadOnly;
                        formView = tempReadOnlyContainer.GetFormView(AttachmentsInplaceForm.UniqName);
                        // In the preview case the stored container is still null here, since
                        // container was null on entry.
                        _InplaceFormCollectionContainer = container;
                        if (formView != null)
                            return (IAttachmentInplaceForm)formView.InplaceForm;
                    }
                }
            }
            if (container != null)
            {
                formView = container.GetFormView(AttachmentsInplaceForm.UniqName);
                _InplaceFormCollectionContainer = container;
                if (formView != null)
                    return (IAttachmentInplaceForm)formView.InplaceForm;
            }
            // Null means no attachments form was found in any of the layouts.
            return null;
        }
    }
}
