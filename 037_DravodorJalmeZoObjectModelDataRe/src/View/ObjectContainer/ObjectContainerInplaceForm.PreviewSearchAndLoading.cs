/*
 * Handles the preview pane, the search panel and the loading of the object container shown by this
 * inplace form. ShowFormPreview saves or deletes the preview orientation and size as properties of
 * the container attribute, then shows or hides the preview and updates the preview toolbar items.
 * Search panel events lead to DoSearch, which queues _LoadObjectContainer on a monitored pool
 * thread, as _InternalLoad and ActionAutoLinkPerform also do. That method runs the before and
 * after events on the UI thread and calls LoadObjectContainer, which picks either the links
 * container or the ordinary children container and applies the current search restriction.
 * ActivateRoutine must run first: it subscribes to control events, sets up the auto-links button
 * and starts the virtual folder panel load, and LoadView builds the grid columns on the UI thread.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Diagnostics;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Threading;
using System.Drawing;

using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.Preview;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Searching;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.TemplateLibrary;
using String = System.String;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// Класс, являющийся отображением открытого контейнерного атрибута объекта.
    /// </summary>
    public partial class ObjectContainerInplaceForm : BasePropertiesControl, IObjectContainerInplaceForm2, ISearchControlSite, IForm2, IObjectContainerInplaceFormExternalActions, IFormSettingsLoaded
    {
        #region FormPreviews
        /// <summary>
        /// Set form preview layout (hide/show).
        /// </summary>
        /// <remarks>
        /// If orientation is null hide preview, otherwise show preview form using prefered orientation.
        /// </remarks>
        /// <param name="orientation">Value of <see cref="Orientation"/> enumeration, specifying requested layout.</param>
        protected virtual void ShowFormPreview(Orientation? orientation)
        {
            // Without an owning object there is no category to read the container attribute from,
            // so nothing is saved, shown or updated.
            if (ObjectHolder == null)
                return;

            // Если передаван ориентация отличается от загруженной, то...
            if (_LoadedPreviewMode != orientation)
            {
                // This block runs only when the requested mode differs from _LoadedPreviewMode, so
                // asking again for the same orientation writes nothing. The visual update further
                // down still runs in that case.
                IAttributeDescriptionHolder containerAttributeHolder = ObjectHolder.Category[ContainerAttribute.Tag];
                // The attribute is looked up by tag in the owner's category. If the category lacks
                // it, nothing is stored and _LoadedPreviewMode is left unchanged, so the next call
                // tries again.
                if (containerAttributeHolder != null)
                {
                    // A null orientation means hide. All three preview properties are deleted in
                    // one call, keyed by the attribute OID.
                    if (orientation == null)
                    {
                        // Удаляем сохраненные параметры предпросмотра.
                        Session.ObjectDataManager.DeleteProperties(
                            new DS.OID[] { containerAttributeHolder.AttributeDescription.AttributeOID },
                            new DS.TPropertyTag[][] { new DS.TPropertyTag[] { PREVIEW_ORIENTATION, PREVIEW_WIDTH, PREVIEW_HEIGHT } });
                        _LoadedPreviewMode = null;
                    }
                    else
                    {
                        // Сохраняем ориентацию и размеры предпросмотра.
                        Size sizeWithPreview = _ObjectContainerControl.ObjectContainerInplaceFormSizeWithPreview;
                        // Three properties are written together: the orientation as its enum
                        // member name, and the width and height of the form with the preview open
                        // as integer values.
                        List<DS.ObjectProperty> previewProperties = new List<DS.ObjectProperty>();

                        DS.ObjectProperty orientationProperty = new DS.ObjectProperty { PropertyTag = PREVIEW_ORIENTATION };
                        // Enum.GetName stores the member name, so Orientation.Horizontal is saved
                        // as the text "Horizontal" and not as its numeric value.
                        orientationProperty.Value.SetstrVal(Enum.GetName(typeof(Orientation), orientation.Value));
                        previewProperties.Add(orientationProperty);

                        DS.ObjectProperty widthProperty = new DS.ObjectProperty { PropertyTag = PREVIEW_WIDTH };
                        widthProperty.Value.SetlVal(sizeWithPreview.Width);
                        previewProperties.Add(widthProperty);

                        DS.ObjectProperty heightProperty = new DS.ObjectProperty { PropertyTag = PREVIEW_HEIGHT };
                        heightProperty.Value.SetlVal(sizeWithPreview.Height);
                        previewProperties.Add(heightProperty);

                        // All three properties go to the attribute OID in a single SetProperties
                        // call. _LoadedPreviewMode is updated only after that call returns, so if
                        // the call throws, the old mode stays recorded and the next call retries.
                        Session.ObjectDataManager.SetProperties(containerAttributeHolder.AttributeDescription.AttributeOID, previewProperties.ToArray());
                        _LoadedPreviewMode = orientation;
                    }
                }
            }

            // Both splitter-moved flags on the control are cleared before the preview is shown or
            // hidden, which discards any earlier record of a splitter move.
            _ObjectContainerControl.IsHorizontalSplitterMoved = false;
            _ObjectContainerControl.IsVerticalSplitterMoved = false;
            if (_ObjectContainerControl != null)
            {
                // The orientation is assigned before ShowFormPreview so the control opens the
                // preview on the requested side.
                if (orientation != null)
                    _ObjectContainerControl.FormPreviewOrientation = (Orientation)orientation;

                if (orientation != null)
                    _ObjectContainerControl.ShowFormPreview();
                else
                {
                    // HideFormPreview can return false to cancel. The method then returns here,
                    // and the toolbar items and action buttons keep their previous state.
                    if (!_ObjectContainerControl.HideFormPreview())
                    {
                        //Cancelled
                        return;
                    }
                }
            }

            // The manage button is needed to sync the toolbar. Without it the method ends before
            // the checked states are set and before UpdateActionsButtons runs.
            IAction manageButton = _FindActionByName(InplaceForm.Actions.PreviewManageButton);
            if (manageButton == null)
                return;

            // These three items work like a radio group. After the switch or the else branch,
            // exactly one of them is checked, as long as each one exists.
            Dravodor.FUIS.Action closeButton = _FindFUISActionByName(InplaceForm.Actions.HidePreview);
            Dravodor.FUIS.Action rightButton = _FindFUISActionByName(InplaceForm.Actions.ShowPreviewRight);
            Dravodor.FUIS.Action bottomButton = _FindFUISActionByName(InplaceForm.Actions.ShowPreviewBottom);
            if (orientation != null)
            {
                // Open preview
                switch ((System.Windows.Forms.Orientation)orientation)
                {
                    // Horizontal orientation means the preview sits at the bottom. The bottom item
                    // is checked, and the manage button takes the bottom text and image.
                    case System.Windows.Forms.Orientation.Horizontal:
                        manageButton.Text = string.Format(Resource.PreveiwButtonText, Resource.ShowPreviewBottomText);
                        manageButton.Image = Resource.ImageShowPreviewBottom;
                        if (rightButton != null)
                            rightButton.Checked = false;
                        if (bottomButton != null)
                            bottomButton.Checked = true;
                        if (closeButton != null)
                            closeButton.Checked = false;
                        break;
                    // Vertical orientation means the preview sits on the right. The right item is
                    // checked, and the manage button takes the right text and image.
                    case System.Windows.Forms.Orientation.Vertical:
                        manageButton.Text = string.Format(Resource.PreveiwButtonText, Resource.ShowPreviewRightText);
                        manageButton.Image = Resource.ImageShowPreviewRight;
                        if (rightButton != null)
                            rightButton.Checked = true;
                        if (bottomButton != null)
                            bottomButton.Checked = false;
                        if (closeButton != null)
                            closeButton.Checked = false;
                        break;
                }
            }
            else
            {
                // Close preview
                manageButton.Text = string.Format(Resource.PreveiwButtonText, Resource.HidePreviewText);
                manageButton.Image = Resource.ImageHidePreview;
                if (rightButton != null)
                    rightButton.Checked = false;
                if (bottomButton != null)
                    bottomButton.Checked = false;
                if (closeButton != null)
                    closeButton.Checked = true;
                // After a successful hide the splitter flags are cleared once more.
                _ObjectContainerControl.IsVerticalSplitterMoved = false;
                _ObjectContainerControl.IsHorizontalSplitterMoved = false;
            }

            // The action buttons are refreshed last, once the preview mode and the toolbar items
            // agree.
            UpdateActionsButtons();
        }
        #endregion

        #region ObjectContainer VirtualFolderStateVisualizationPanel
        /// <summary>
        /// Отображать ли панель <see cref="VirtualFolderStateVisualizationPanel"/>.
        /// </summary>
        public bool VirtualFolderStateVisualizationPanelVisible { get; set; }

        /// <summary>
        /// Проиниализировать <see cref="VirtualFolderStateVisualizationPanel"/>.
        /// </summary>
        private void _InitializeVirtualFolderStateVisualizationPanel()
        {
            // The panel is created at most once, and only when
            // VirtualFolderStateVisualizationPanelVisible is set. Later calls do nothing.
            if (_VirtualFolderStateVisualizationPanel != null
                || !VirtualFolderStateVisualizationPanelVisible)
                return;

            // The panel starts hidden and docked at the top. It is added to the form's controls
            // and registered in _ServiceContainer under its own type, so it can be resolved as a
            // service.
            _VirtualFolderStateVisualizationPanel = new VirtualFolderStateVisualizationPanel();
            _VirtualFolderStateVisualizationPanel.Dock = DockStyle.Top;
            _VirtualFolderStateVisualizationPanel.Visible = false;

            _VirtualFolderStateVisualizationPanel.ChangeButtonClick += _VirtualFolderStateVisualizationPanel_ChangeButtonClick;
            Controls.Add(_VirtualFolderStateVisualizationPanel);
            _ServiceContainer.AddService(typeof(VirtualFolderStateVisualizationPanel), _VirtualFolderStateVisualizationPanel);
        }

        /// <summary>
        /// Изменить/виздать кнопку.
        /// </summary>
        /// <param name="sender">Объект, который вызывает эту функцию.</param>
        /// <param name="e">Параметры</param>
        private void _VirtualFolderStateVisualizationPanel_ChangeButtonClick(object sender, EventArgs e)
        {
            // The change button only sets VirtualityVisible. The panel itself is not changed here.
            VirtualityVisible = true;
        }
        #endregion

        #region OC wi border search panel

        /// <summary>
        /// Действия при запросе скрытия панели поиска.
        /// </summary>
        /// <param name="sender">Объект, который вызывает эту функцию.</param>
        /// <param name="e">Параметры</param>
        private void _SearchControl_OnHideRequested(object sender, EventArgs e)
        {
            _ToggleSearchPanel(false);
        }

        /// <summary>
        /// Действия при очистке результатов поиска.
        /// </summary>
        /// <param name="sender">Объект, который вызывает эту функцию.</param>
        /// <param name="e">Параметры</param>
        private void _SearchControl_OnClearRequested(object sender, EventArgs e)
        {
            ClearSearchRestriction(true);
        }

        /// <summary>
        /// Действия при запросе поиска.
        /// </summary>
        /// <param name="sender">Объект, который вызывает эту функцию.</param>
        /// <param name="e">Параметры</param>
        private void _SearchControl_OnSearchRequested(object sender, EventArgs e)
        {
            // DoSearch returns as soon as the work is queued. So this handler sees only errors
            // from shutting down the preview or from queuing. Loading errors are caught inside the
            // queued work item.
            try
            {
                DoSearch();
            }
            catch (Exception ex)
            {
                // The error form shows the exception message inside the resource text, along with
                // the full exception text.
                ExceptionForm.ShowException(string.Format(Resource.CannotSearchBecauseOf, ex.Message),
                    ex.ToString(), Resource.MSG_BOX_CAPTION_OBJECT_CONTAINER_INPLACE_FORM);
            }
        }

        /// <summary>
        /// Действия при запросе поиска по истечении таймера.
        /// </summary>
        /// <param name="sender">Объект, который вызывает эту функцию.</param>
        /// <param name="e">Параметры</param>
        private void _SearchControl_OnSearchRequestedByTimeout(object sender, EventArgs e)
        {
            try
            {
                // Unlike the explicit search, a failure here shows nothing to the user.
                DoSearch();
            }
            catch
            {
                // Обработано в основной функции. Сделано дополнительно, чтобы таймер в
                // ExtendedSearchControl не проваливался при невыполнении поиска.
            }
        }

        /// <summary>
        /// Синхронизация с <see cref="_SearchControl"/> когда поиск
        /// был изменен.
        /// </summary>
        /// <param name="sender">Объект, который вызывает функцию.</param>
        /// <param name="e">Параметры</param>
        private void _SearchControl_DirtyChanged(object sender, EventArgs e)
        {
            // A change in the search control's dirty state is re-raised as this form's own
            // DirtyChanged, with the same event arguments.
            RaiseDirtyChanged(e);
        }

        /// <summary>
        /// Синхронизация с <see cref="_SearchControl"/> при изменении
        /// размеров.
        /// </summary>
        /// <param name="sender">Объект, который вызывает функцию.</param>
        /// <param name="e">Параметры</param>
        private void _SearchControl_SizeChanged(object sender, EventArgs e)
        {
            // A search panel of zero height counts as collapsed, so its size is resynced only
            // while it is open.
            if (_SearchPanel.Height != 0)
                _ResyncSearchPanelSize();
        }

        /// <summary>
        /// Синхронизация с <see cref="_SearchControl"/> при изменении
        /// цвета фона.
        /// </summary>
        /// <param name="sender">Объект, который вызывает функцию.</param>
        /// <param name="e">Параметры</param>
        private void _SearchControl_BackColorChanged(object sender, EventArgs e)
        {
            // The search panel background follows the search control's background color.
            if (_SearchPanel != null)
                _SearchPanel.BackColor = _SearchControl.BackColor;
        }

        /// <summary>
        /// Осуществить поиск согласно запросу.
        /// </summary>
        protected virtual void DoSearch()
        {
            // The preview form is shut down first, on the calling thread, since the loaded
            // container is about to be replaced.
            _ObjectContainerControl.ShutdownPreviewForm();

            // Loading runs on a monitored pool thread tagged "DoSearch". This call returns at
            // once, and results appear when _LoadObjectContainer hands the new container to the
            // control.
            MonitoredThreadPoolLocalized.QueueUserWorkItem((a) =>
            {
                try
                {
                    _LoadObjectContainer();
                    // The no-results message is set only when the loaded container exists, is
                    // empty and a search restriction is active. For example, an empty container
                    // with no restriction, a null container, or a container with rows all clear
                    // the message.
                    if (_ObjectContainerControl.ObjectContainer != null
                        && _ObjectContainerControl.ObjectContainer.Count == 0)
                    {
                        if (_SearchControl.Restriction != null)
                            _ObjectContainerControl.SearchCompletedMessage = Resource.SearchCompletedAndNoResultsText;
                        else
                            _ObjectContainerControl.SearchCompletedMessage = null;
                    }
                    else
                        _ObjectContainerControl.SearchCompletedMessage = null;
                }
                catch
                {
                    // common code handling
                }
            }, "DoSearch");
        }

        /// <summary>
        /// Определить категорию, котора выбирается для поиска.
        /// </summary>
        /// <returns>Категория для поиска.</returns>
        private ICategoryDescriptionHolder _DetermineSearchContextCategory()
        {
            // The category is chosen by fallback. It starts with the category held by the
            // container. For the documents attribute, the owner's "Document types available to
            // create" property overrides that when it exists. If the result is still null, the
            // view category is used, and last of all the base object category.
            ICategoryDescriptionHolder result = ContainerAttribute.ContainedCategory;
            if (ContainerAttribute == DocumentsAttribute)
            {
                // Only the first OID in that property is used. With several document types listed,
                // the search context is the category of the first one.
                IObjectPropertyHolder optDoctypesAvalaibleToCreate = ObjectHolder["Document types available to create"];
                if (optDoctypesAvalaibleToCreate != null && optDoctypesAvalaibleToCreate.Exists)
                    result = (ObjectHolder as ISessionHolder).Session.CategoriesManager.GetCategories(new DS.OID[] { optDoctypesAvalaibleToCreate.OIDs[0] })[0];
            }
            if (result == null)
                result = ContainerAttribute.ViewCategory;
            // The category with CategoryObjectOID is requested, and the first element returned is
            // used as is.
            if (result == null)
                return (ObjectHolder as ISessionHolder).Session.CategoriesManager.GetCategories(new DS.OID[] { ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryObjectOID })[0];
            return result;
        }

        /// <summary>
        /// Произвести инициализацию поискового механизма.
        /// </summary>
        private void _InitializeSearchControl()
        {
            _CreateSearchComponents();
        }

        /// <summary>
        /// Проверить может ли быть выполнен поиск для определенного атрибута.
        /// </summary>
        /// <param name="attr">Поисковой атрибут.</param>
        /// <returns><b>True</b>, если атрибут может участвоввать в поиске. Иначе <b>false</b>.</returns>
        private bool _AttributeCanBeSearched(IAttributeDescriptionHolder attr)
        {
            // Date-time and object-reference attributes can be searched only when their tag type
            // is 30 or 31. Every other format can always be searched. For example, a date-time
            // attribute with tag type 64 gives false, while a string attribute gives true whatever
            // its tag type.
            if (attr.Format == ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.DateTime || attr.Format == ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectReference)
            {
                if (attr.Tag.Type != 30 && attr.Tag.Type != 31)
                    return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Функция инициализации. Предварительная инициализация <see cref="ObjectContainerInplaceForm"/>
        /// <remarks>
        /// При активации формы запускает соединения с объектным контейнером и столбцами,
        /// производит предварительную инициализацию поискового контроллера и панели визуализации
        /// виртуального хранилища.
        /// </remarks>
        /// </summary>
        protected override void ActivateRoutine()
        {
            // Base activation runs first. The quick-search flag is then reset so that the
            // quick-search field saved in the view is applied again on the next container load.
            base.ActivateRoutine();

            _ApplySearchSelectedAttributeDone = false;

            // The auto-links action and its toolbar button are looked up separately. The button
            // starts checked, and a stored property may override that below.
            IAction actionAutoLinks = _FindActionByName(InplaceForm.Actions.AutoLinks);
            FUIS.Action buttonAutoLinks = _FindFUISActionByName(InplaceForm.Actions.AutoLinks);

            if (buttonAutoLinks != null)
                buttonAutoLinks.Checked = true;

            // Activation expects ObjectHolder to be set and to implement ISessionHolder. A new
            // default expression translator site bound to that session is created on each
            // activation.
            _ExpressionTranslatorSiteDefault = new ExpressionTranslatorDefaultSite((ObjectHolder as ISessionHolder).Session);
            // The parent OID and the subscriptions to container and grid events are set up before
            // any loading is started.
            _ObjectContainerControl.LinkedDocumentParentOID = ObjectHolder.Id;
            _AdviseOnObjectContainerEvents();
            _AdviseOnDataGridViewEvents();

            if (ContainerAttribute != null)
            {
                // The extended description of the container attribute decides the auto-links
                // action. The action is visible only when that description exists and reports that
                // links exist.
                AttributeDescription2 containerAttributeDescription = (ObjectHolder as ISessionHolder).Session.CategoriesManager.GetAttributesDescription2(new IAttributeDescriptionHolder[] { ContainerAttribute })[0];
                if (actionAutoLinks != null)
                {
                    if (containerAttributeDescription != null)
                        actionAutoLinks.Visible = containerAttributeDescription.LinksExists;
                    else
                        actionAutoLinks.Visible = false;
                }

                // The stored auto-links state is read from the property with that name on the
                // object opened from the owner's attribute. When the property exists, its boolean
                // value replaces the default checked state. The opened object is disposed by the
                // using block.
                IAttributeDescriptionHolder previewOrientationAttribute = ObjectHolder.Category[ContainerAttribute.Tag];
                if (previewOrientationAttribute != null)
                {
                    using (IObjectHolder previewOrientationContainer = previewOrientationAttribute.OpenObject())
                    {
                        IObjectPropertyHolder previewOrientationProperty = previewOrientationContainer["0x8B01000B"];
                        if (previewOrientationProperty != null && previewOrientationProperty.Exists)
                        {
                            if (buttonAutoLinks != null)
                                buttonAutoLinks.Checked = previewOrientationProperty.BoolValue;
                        }
                    }
                }
            }
            else if (actionAutoLinks != null)
            {
                actionAutoLinks.Visible = false;
            }

            // Virtuality management is hidden when the container tag is not suitable for virtual
            // folders or virtuality is disabled. Otherwise the virtual container info is loaded
            // instead.
            if ((ContainerAttribute != null && !VirtualFolderEditPanelControl.IsContainerTagFeasible(ContainerAttribute.Tag))
                || !VirtualityEnabled)
            {
                IAction manageVirtulityButton = _FindActionByName(InplaceForm.Actions.ManageVirtuality);
                if (manageVirtulityButton != null)
                    manageVirtulityButton.Visible = false;
            }
            else
            {
                // On the UI thread the load is pushed to a plain pool thread, so activation does
                // not wait, and its exceptions are only traced. Off the UI thread it runs
                // directly. In both cases _LoadVirtualContainerInfo moves itself back onto the UI
                // thread.
                if (InvokeRequired == false)
                {
                    ThreadPool.QueueUserWorkItem((c) =>
                    {
                        try
                        {
                            _LoadVirtualContainerInfo();
                        }
                        catch (Exception exc)
                        {
                            Trace.WriteLine(exc.ToString());
                        }
                    });
                }
                else
                {
                    _LoadVirtualContainerInfo();
                }
            }

            // The search control receives the object, attribute and site last, after the events
            // and the virtuality setup.
            if (_SearchControl != null)
                _SearchControl.LoadObject(ObjectHolder, ContainerAttribute, ObjectSite);
        }

        /// <summary>
        /// Загрузить информацию из панели визуализации.
        /// </summary>
        private void _LoadVirtualContainerInfo()
        {
            if (this.InvokeRequired)
            {
                // The method calls itself again on the UI thread when invoked from another thread,
                // because it creates a control and adds it to the form.
                SynchronizeInvoker.Invoke(this, new SynchronizeInvoker.VoidInvoker(_LoadVirtualContainerInfo));
            }
            else
            {
                // The panel is created only when the visibility flag is on. So whenever the flag
                // check below passes, the panel field is already set.
                _InitializeVirtualFolderStateVisualizationPanel();
                if (VirtualFolderStateVisualizationPanelVisible)
                {
                    _VirtualFolderStateVisualizationPanel.LoadObject(ObjectHolder, ContainerAttribute, ObjectSite);
                }
            }
        }

        /// <summary>
        /// Разрешена ли виртуальность для текущего контейнера.
        /// </summary>
        public virtual bool VirtualityEnabled
        {
            get
            {
                return _VirtualityEnabled;
            }
            set
            {
                _VirtualityEnabled = value;
            }
        }

        /// <summary>
        /// Загрузка состояния элемента управления, после его активации функцией <see cref="ObjectContainerInplaceForm.ActivateRoutine"/>.
        /// </summary>
        protected void _InternalLoad()
        {
            // Without a container attribute there is nothing to load, so no work item is queued.
            if (ContainerAttribute == null)
            {
                return;
            }
            // On a monitored pool thread, columns are loaded before the container.
            // _DontLoadContainerOnActivation can skip the container load, and the action buttons
            // are then refreshed on the UI thread. Any exception skips the remaining steps,
            // including that refresh.
            MonitoredThreadPoolLocalized.QueueUserWorkItem((a) =>
            {
                try
                {
                    LoadView();
                    if (_DontLoadContainerOnActivation == false)
                    {
                        _LoadObjectContainer();
                    }
                    SynchronizeInvoker.Invoke(this, new SynchronizeInvoker.VoidInvoker(UpdateActionsButtons));
                }
                catch
                {
                    // common code handling
                }
            }, "_InternalLoad");
        }

        /// <summary>
        /// Очистить загруженный объектный контейнер.
        /// </summary>
        private void _ClearLoadedObjectContainer()
        {
            // The container is detached from the control and the search message cleared before the
            // old container is disposed. This way the control no longer refers to it at disposal
            // time.
            _ObjectContainerControl.ObjectContainer = null;
            _ObjectContainerControl.SearchCompletedMessage = null;
            // The container is disposed through IDisposable and the field set to null, so clearing
            // a second time does nothing.
            if (_ObjectHolderContainer != null)
            {
                ((IDisposable)_ObjectHolderContainer).Dispose();
                _ObjectHolderContainer = null;
            }
        }

        /// <summary>
        /// Применить апдейт <see cref="_SearchRestriction"/> к <see cref="ObjectContainerControl"/>.
        /// </summary>
        private void _ApplySearchRestrcitionToControl()
        {
            // Without a search control there is no source of restrictions, so the control's
            // restrictions stay as they are.
            if (_SearchControl == null)
            {
                return;
            }
            DS.TableRestriction? currentSearchRestriction = _SearchControl.Restriction;
            // Nothing happens when both the old and the new restriction are null. Otherwise the
            // new one is stored and kept under the single RestrictionUniqName key. For example, an
            // old value with a new null removes the entry, while a new value replaces or adds it.
            if (_SearchRestriction == null && currentSearchRestriction == null)
                return;
            _SearchRestriction = currentSearchRestriction;

            if (_SearchRestriction == null)
            {
                _ObjectContainerControl.Restrictions.Remove(RestrictionUniqName);
                return;
            }
            _ObjectContainerControl.Restrictions[RestrictionUniqName] = _SearchRestriction.Value;
        }

        /// <summary>
        /// Открыть объектный контейнер для объекта.
        /// </summary>
        /// <param name="searchInSubObjects"><b>True</b>, если необходимо производить поиск в подпапках. Иначе <b>false</b>.</param>
        /// <param name="containerAttribute">Атрибут, открытый в нем.</param>
        /// <returns>Контейнер объекта, если таковой имеет место существовать. Иначе <b>null</b>.</returns>
        protected virtual IObjectContainer _GetObjectContainer(bool searchInSubObjects, IAttributeDescriptionHolder containerAttribute)
        {
            IObjectContainer result = null;
            // For sub-object search, SearchInSubObjectsHelper supplies the parent OIDs to include.
            // One container is then opened across all of those parents, limited to the attribute
            // tag passed in.
            if (searchInSubObjects)
            {
                SearchInSubObjectsHelper searchPlan = new SearchInSubObjectsHelper(ObjectHolder, ContainerAttribute.Tag);
                DS.OID[] parentsToSearchInSubObjects = searchPlan.ParentsToSearchInSubObjects;
                result = (ObjectHolder as ISessionHolder).Session.OpenMultiParentChildrenObjectsContainer(
                    parentsToSearchInSubObjects,
                    new DS.TPropertyTag[] { containerAttribute.Tag });
            }
            else
            {
                // Otherwise the owner's property is found by the attribute name and its children
                // container is opened. If the owner has no such property, the result is null.
                IObjectPropertyHolder assProp = ObjectHolder[containerAttribute.Name];
                if (assProp != null)
                {
                    result = assProp.OpenChildrenObjectsContainer();
                }
            }
            return result;
        }

        /// <summary>
        /// Функция загрузки контейнера объекта. Обертка для <see cref="LoadObjectContainer"/>.
        /// </summary>
        private void _LoadObjectContainer()
        {
            if (ContainerAttribute == null)
            {
                return;
            }
            // BeforeLoadObjectContainer runs on the UI thread either way. When it reports a
            // cancel, nothing is cleared or loaded. Off the UI thread, the result leaves the
            // invoked lambda through the captured cancel variable.
            if (this.InvokeRequired)
            {
                bool cancel = false;
                SynchronizeInvoker.Invoke(this, new SynchronizeInvoker.VoidInvoker(() =>
                {
                    cancel = _IsDelegateCanceledAction(BeforeLoadObjectContainer, false);
                }));
                if (cancel)
                    return;
            }
            else
            {
                if (_IsDelegateCanceledAction(BeforeLoadObjectContainer, false))
                    return;
            }

            // The load itself runs on the calling thread. That is a pool thread when the call
            // comes from DoSearch, _InternalLoad or ActionAutoLinkPerform.
            LoadObjectContainer();

            if (InvokeRequired)
            {
                // AfterLoadObjectContainer and the quick-search field run on the UI thread. The
                // field from _ViewInformation is applied only on the first load after activation,
                // guarded by _ApplySearchSelectedAttributeDone, which ActivateRoutine resets.
                SynchronizeInvoker.Invoke(this, (SynchronizeInvoker.VoidInvoker)delegate
                    {
                        if (AfterLoadObjectContainer != null)
                            AfterLoadObjectContainer(this, EventArgs.Empty);

                        if (_ViewInformation != null && !String.IsNullOrWhiteSpace(_ViewInformation.QuickSearchSelectedFieldName) && !_ApplySearchSelectedAttributeDone)
                        {
                            _ApplySearchSelectedAttributeDone = true;

                            _SearchControl.SearchSelectedAttributeName = _ViewInformation.QuickSearchSelectedFieldName;
                            _SearchControl.ApplySearchSelectedAttribute();
                        }
                    });
            }
            else
            {
                // Already on the UI thread, the same after-load steps run directly with the same
                // one-time guard.
                if (AfterLoadObjectContainer != null)
                    AfterLoadObjectContainer(this, EventArgs.Empty);

                if (_ViewInformation != null && !String.IsNullOrWhiteSpace(_ViewInformation.QuickSearchSelectedFieldName) && !_ApplySearchSelectedAttributeDone)
                {
                    _ApplySearchSelectedAttributeDone = true;

                    _SearchControl.SearchSelectedAttributeName = _ViewInformation.QuickSearchSelectedFieldName;
                    _SearchControl.ApplySearchSelectedAttribute();
                }
            }
        }

        /// <summary>
        /// Выполнить событие при нажатии кнопки с автоссылками.
        /// </summary>
        private void ActionAutoLinkPerform()
        {
            // Toggling auto links reloads the container on a monitored pool thread.
            // LoadObjectContainer then reads the button state through _ShowAutoLinks to choose
            // between links and children.
            MonitoredThreadPoolLocalized.QueueUserWorkItem((a) =>
            {
                try
                {
                    _LoadObjectContainer();
                }
                catch
                {
                    // common code handling
                }
            }, "ActionAutoLinkPerform");

        }

        /// <summary>
        /// Показывать ль автоматически ссылки.
        /// </summary>
        private bool _ShowAutoLinks
        {
            get
            {
                IAction actionAutoLinks = _FindActionByName(InplaceForm.Actions.AutoLinks);
                FUIS.Action buttonAutoLinks = _FindFUISActionByName(InplaceForm.Actions.AutoLinks);

                // The conditions short-circuit in order. So the CategoriesManager call is made
                // only when the form is not new, both action objects exist, the action is enabled,
                // the button is checked, and the owner and attribute are set. For example, an
                // unchecked button gives false without that call.
                bool result = !IsNew
                    && actionAutoLinks != null && buttonAutoLinks != null
                    && actionAutoLinks.Enabled
                    && buttonAutoLinks.Checked
                    && ObjectHolder != null
                    && ContainerAttribute != null
                    && (ObjectHolder as ISessionHolder).Session.CategoriesManager.GetAttributesDescription2(new IAttributeDescriptionHolder[] { ContainerAttribute })[0].LinksExists;
                return result;
            }
        }

        /// <summary>
        /// Загрузить объектный контейнер.
        /// </summary>
        public virtual void LoadObjectContainer()
        {
            // The previous container is always cleared first. If no new container can be opened,
            // the control stays empty and only the status strip is updated.
            _ClearLoadedObjectContainer();

            // _ShowAutoLinks selects the links container. Otherwise the ordinary children
            // container is opened, across sub-objects when SearchInSubObjects is set.
            if (_ShowAutoLinks)
                _LoadLinksContainer();
            else
                _ObjectHolderContainer = _GetObjectContainer(SearchInSubObjects, ContainerAttribute);

            if (_ObjectHolderContainer != null)
            {
                ((ICollection<DS.TPropertyTag>)((IFetchedAttributes)_ObjectHolderContainer).FetchedAttributes).Clear();

                _ApplySearchRestrcitionToControl();
                _ObjectContainerControl.ObjectContainer = _ObjectHolderContainer;
            }

            // The status strip is refreshed in every case, including when no container was opened.
            _UpdateStatusStrip();
        }

        /// <summary>
        /// Загрузить контейнер ссылок в соответствии с <see cref="ObjectContainerHelper.LoadLinksContainer"/>.
        /// </summary>
        private void _LoadLinksContainer()
        {
            // Загружаем контейнер в объект _ObjectHolderContainer
            _ObjectHolderContainer = ObjectContainerHelper.LoadLinksContainer(ObjectHolder, ContainerAttribute);

            // When no links container is available, the field stays null and no sort or
            // restriction is set.
            if (_ObjectHolderContainer == null)
                return;

            // Сортируем по имени
            DS.PropertySort sort_order = new DS.PropertySort();
            // The links container is sorted by display name, and an empty TableRestriction is then
            // applied to the control.
            sort_order.SetPropertyTag((DS.TPropertyTag)ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);

            ((ICollection<DS.SortOrder>)_ObjectHolderContainer.SortOrders).Add(new DS.SortOrder(sort_order, 0));
            _ObjectContainerControl.RestrictObjectContainer(new DS.TableRestriction());
        }

        /// <summary>
        /// Происходит после загрузки столбцов объектного контейнера.
        /// </summary>
        public event EventHandler AfterColumnsLoad;

        /// <summary>
        /// Вызывает событие <see cref="AfterColumnsLoad"/>.
        /// </summary>
        /// <param name="e">Параметры события.</param>
        protected virtual void OnAfterColumnsLoad(EventArgs e)
        {
            // Handlers are invoked only when at least one is subscribed.
            if (AfterColumnsLoad != null)
                AfterColumnsLoad(this, e);
        }

        /// <summary>
        /// Загрузить представление: столбцы объектного контейнера.
        /// </summary>
        /// <remarks>
        /// Если столбцы не заданы сохраненным представлением, они строятся по атрибутам категории.
        /// </remarks>
        protected virtual void LoadView()
        {
            try
            {
                // When _LoadViewColumns returns true, the saved view has supplied the columns and
                // the category-based build is skipped. An exception there also ends LoadView, with
                // no columns built.
                if (_LoadViewColumns())
                    return;
            }
            catch
            {
                return;
            }

            // The category falls back from the view category, to the contained category, to the
            // category found by the name "JalmeZo.System.Object". If all of these are null, no
            // columns are built.
            ICategoryDescriptionHolder category = ContainerAttribute.ViewCategory;
            if (category == null)
                category = ContainerAttribute.ContainedCategory;
            if (category == null)
                category = (ObjectHolder as ISessionHolder).Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.System.Object" })[0];
            if (category == null)
                return;

            // Columns are rebuilt on the UI thread. _LoadingColumns is set for that time and reset
            // in finally, even when a handler cancels or an exception occurs.
            SynchronizeInvoker.Invoke(this, new SynchronizeInvoker.VoidInvoker(() =>
            {
                _LoadingColumns = true;
                try
                {
                    // A BeforeLoadObjectContainerColumns handler can cancel, which leaves the
                    // current columns untouched.
                    if (_IsDelegateCanceledAction(BeforeLoadObjectContainerColumns, false))
                        return;

                    _ObjectContainerControl.Columns.Clear();

                    // Each closed attribute becomes a column, except those with tag types 258,
                    // 4354 or 7936 and the seven system tags tested below. Five of those seven are
                    // inserted at fixed positions afterwards.
                    for (int i = 0; i < category.CloseAttributes.Length; i++)
                    {
                        DS.TPropertyTag tag = category.CloseAttributes[i].Tag;
                        switch (tag.Type)
                        {
                            case 258:
                            case 4354:
                            case 7936:
                                continue;
                        }

                        if (!PropertyTag.Equals(ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID, tag)
                            && !PropertyTag.Equals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, tag)
                            && !PropertyTag.Equals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID, tag)
                            && !PropertyTag.Equals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime, tag)
                            && !PropertyTag.Equals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, tag)
                            && !PropertyTag.Equals(JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag, tag)
                            && !PropertyTag.Equals(JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes.PR_HAS_ATTACH.Tag, tag))
                        {
                            _ObjectContainerControl.Columns.Add(category.CloseAttributes[i]);
                        }
                    }

                    // Each insert at index 0 pushes the earlier ones to the right. The final
                    // leading order is category, flag icon, attachment, display name (width 160),
                    // modification time, then the remaining attributes.
                    _ObjectContainerControl.Columns.Insert(0, category[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime]);
                    IDataGridViewFieldSettings displayNameColumn = _ObjectContainerControl.Columns.Insert(0, category[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName]);
                    ((IFieldSettings)displayNameColumn).Width = 160;

                    IAttributeDescriptionHolder flagIconAttribute = category[JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag];
                    IAttributeDescriptionHolder hasAttachAttribute = category[JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes.PR_HAS_ATTACH.Tag];
                    // The flag icon and attachment columns are added only when the category has
                    // those attributes. Like the category column, they are made non-resizable.
                    if (hasAttachAttribute != null)
                        ((IFieldSettings)_ObjectContainerControl.Columns.Insert(0, hasAttachAttribute)).Resizable = false;
                    if (flagIconAttribute != null)
                        ((IFieldSettings)_ObjectContainerControl.Columns.Insert(0, flagIconAttribute)).Resizable = false;

                    ((IFieldSettings)_ObjectContainerControl.Columns.Insert(0, category[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID])).Resizable = false;

                    // The grid is sorted ascending by display name when that column was created.
                    if (displayNameColumn != null)
                    {
                        _ObjectContainerControl.Sort(new IDataGridViewFieldSettings[] { displayNameColumn },
                            new System.Windows.Forms.SortOrder[] { System.Windows.Forms.SortOrder.Ascending });
                    }

                    // AfterColumnsLoad is raised and the view marked clean only after a full
                    // build. A cancel or an exception skips both.
                    OnAfterColumnsLoad(EventArgs.Empty);
                    _ViewDirty = false;
                }
                finally
                {
                    _LoadingColumns = false;
                }
            }));
        }
    }
}
