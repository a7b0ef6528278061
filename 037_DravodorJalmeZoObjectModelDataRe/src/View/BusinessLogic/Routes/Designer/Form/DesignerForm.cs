using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.GridHelpers;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Control;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Events;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.HierarchicalObjectChooser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls;
using System.Configuration;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary;
using OID = DS.OID;
using String = System.String;
using Route = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using PointsStateCalculator = Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers.PointsStateCalculator;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form
{
    using Position = SourceGrid.Position;
    /// <summary>
    /// <para>Класс предоставляет пользователю редактор маршрутов в виде таблицы.</para>
    /// <para>Класс наследуется от класса <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BaseControlForm"/>.</para>
    /// <para>Для загрузки и сохранения значений свойств класс использует инструменты мета-информации.</para>
    /// </summary>
    [Browsable(false), ToolboxItem(false)] // Не давать возможность выбрать класс в определенных случаях (в интерфейс конструктора Windows Forms)
	public class DesignerForm : BasePropertiesControl, IDesignerForm, ISelectionContext, IViewSite3, IViewSite2, IViewSite, IPersistComponentSettings, IStateValueProvider
	{
        // Ключ для получения информации о состоянии лицензии (режим персонализации) - Ограничить свободную маршрутизацию по группам
        //
        private const string _RESTRICT_FREE_ROUTING_LICENSE_KEY = "EDMS_Workflows_RestrictFreeRoutingByGroups";


        #region Поля

        // В этом поле хранится экземпляр класса работы с внедренными формами
        //
        private CustomFormsSupport _FormsSupport;

        // Контрол, в котором отображаются подробности ошибки (если она возникла). 
        // Пользователь имеет возможность открыть диалог подробностей ошибки.
        //
        private InplaceForm.EmptyRouteContainerControl _ErrorControl;

        // Контрол, в котором отображается сообщение, что реквизит не выбран
        //
        private InplaceForm.EmptyRouteContainerControl _NoSelectionControl;

        // Контроллер, отвечающий за отображение текста всплывающей подсказки
        //
        private ToolTipController _ToolTipController;

        // Контроллер, отвечающий за всплывающее меню
        //
        private PopupMenuController _PopupMenuController;

        // Поле Название маршрута
        //
        private TextBox _NameTextBox;

        // В этом поле хранится контрол для редактирования порядка выполнения 
        //
        private Control.DesignerControl _DesignerControl;

        // В этом поле хранится компонент для указания информационного сообщения
        //
        private ErrorProvider _ErrorProvider;

        // Это поле необходимо для очистки всех ресурсов, используемых данным компонентом
        //        
        private System.ComponentModel.IContainer components;

        // Это поле необходимо для вывода подписи у поля с именем маршрута
        //
        private Label _LabelName;

        // В этом поле хранятся данные о подписке на события нового формата
        //
		private DesignerEventSubscription _DesignerEventSubscription;

        // В этом поле хранится признак, что форма подписана на события
        //
		private bool _Subscribed = false;

        // В этом поле хранится режим ReadOnly для формы
        //
        private bool _ReadOnly;

        // В этом поле хранится признак того, что разделитель был перемещен. Используется для того чтобы запомнить высоту таблицы операций 
        //
        private bool _IsSplitterMoved;

        // В этом поле хранится признак фокусировки на операциях маршрута.Используется для того чтобы запомнить высоту таблицы операций
        //
        private bool _IsRoutePointsGotFocus;

        // В этом поле хранится сплитер, который служит для изменения размеров кадра с таблицей операций
        //
        private Splitter _Splitter;       
         
        // В этом поле храним состояние, выбирается реквизит или нет
        //
        private bool _IgnoreSelectionChanging;

        // Это поле отвечает за показ сообщения - NoSelection        
        // 
        private bool _ShowNoSelectionControl;
        
        // Это поле хранит класс для работы с маршрутами
        //        
        protected IRouteManager __RouteManager;

        // Это поле хранит признак того, что форма изменена
        //                
        private bool _Dirty;

        // Это поле хранит признак того, что форма изменена
        //
        private bool _FormsDirty;

        // В этом поле хранится ошибка, которая была найдена при загрузки маршрута
        //                        
        private Exception _ErrorException;

        // В этом поле хранится объект, отвечающий за отложенное сохранения объекта
        // 
        private DefferedSaver _DefferedSaver;

        // Холдер маршрута
        //
        private RouteHolder _RouteHolder;

        // Текущее на клиенте время
        //
        private DateTime? _CurrentTime;

        // Последний выбранный элемент
        //
        private SelectedItem _LastSelectedItem;

        // Сохранен ли на сервер объект родителя
        // 
        private bool? _ParentSavedToServer;

        // Это поле влаиет на то режим состояния формы для того чтобы не произошел никакой разработки при удалении точки маршрута, 
        // если будит разработка та мы не сможем удалить точку
        //
        private bool _DeletePointAtProgress;

        // Удаленные точки маршрута и точки предыдущего шага, с которыми они были связаны
        //
        private Dictionary<IObjectHolder, ApplicationServer.Utilities.TemplateLibrary.Set<IObjectHolder>> _DeletedPoints = new Dictionary<IObjectHolder, ApplicationServer.Utilities.TemplateLibrary.Set<IObjectHolder>>();

        // Добавленные точки маршрута
        //
        private Dictionary<IObjectHolder, object> _AddedPoints = new Dictionary<IObjectHolder, object>();

        // Соответствие объектов точек маршрута ячейкам дизайнера
        //
        private Dictionary<IObjectHolder, StepItem> _ObjectsToItems = new Dictionary<IObjectHolder, StepItem>();

        // Первоначальное имя маршрута
        //
        private string _InitialDisplayName = string.Empty;

        // Признак того, что маршрут можно сохранить
        //
        private bool _CanSaveRoute = true;

        #endregion

        #region Конструкторы класса

        /// <summary>
        /// Необходимо для поддержки дизайнера Windows Forms
        /// </summary>
        public DesignerForm()
        {
            // установка режима менеджера ресурса, для возможности локализации
            //
            InitializeComponent();
            // посчитаем, что имеет смысл сразу грузить и важный настройки со всеми размерами и так далее
            SaveSettings = true;
            // The common application font is applied after the designer layout, so it overrides
            // the fonts loaded from resources.
            FontApplier.ApplyFont(this);
        }

        #endregion
                                                            
		/// <summary>
		/// Возникает после того как маршрут был запущен на выполнение
        /// </summary>
		public event AfterRouteStartedEventHandler OnRouteStarted;

        #region Свойства класса

        /// <summary>
        /// Подписчик событий сервера, относящихся к маршруту
        /// </summary>
        internal DesignerEventSubscription DesignerEventSubscription
        {
            get
            {
                // Created on first use. Shutdown unsubscribes it only if it was created.
                if (_DesignerEventSubscription == null)
                    _DesignerEventSubscription = new DesignerEventSubscription(this, ObjectHolder.Session);
                return _DesignerEventSubscription;
            }
        }

        /// <summary>
        /// Контрол, с которым работает форма
        /// </summary>
        internal Control.DesignerControl DesignerControl
        {
            get
            {
                return _DesignerControl;
            }
        }

        /// <summary>
        /// Только для чтения ли
        /// </summary>
        public override bool ReadOnly
        {
            get
            {
                return _ReadOnly;
            }
            set
            {
                // Making the form read-only also locks the name box and rebuilds the popup menu,
                // which is removed while read-only.
                _NameTextBox.ReadOnly = _ReadOnly = value;
                _InitializePopupMenu();
            }
        }

        #endregion


        #region Обработка событий и методов

        /// <summary>
        /// Метод отписывается от события смены грязности
        /// </summary>
        /// <param name="saveChanges">Если True, то сохранит в случае грязности. Иначе не сохранит</param>
        private void _UnadviseDirty(bool saveChanges)
        {
            // определяем форму для сохранения
            // 
            IPersistObject iPersistObject = null;
            if (_FormsSupport != null && _FormsSupport.CurrentInplaceForm != null)
            {
                iPersistObject = _FormsSupport.CurrentInplaceForm as IPersistObject;
            }

            // далее, только если объект поддерживает интерфайс IPersistObject
            //
            if (iPersistObject != null)
            {
                // отмена подписки на события связанные с грязностью
                //
                iPersistObject.DirtyChanged -= this._Persist_DirtyChanged;

                // сохраняем при необходимости
                //
                if (iPersistObject.Dirty && saveChanges)
                {
                    _FormsSupport.SaveObject();  
                }
            }
        }

        /// <summary>
        /// Метод вызывается перед выбором реквизита и сохраняет форму в случае необходимости
        /// </summary>
        private bool _RaiseBeforeSelect()
        {
            try
            {
                // отмена Drty - т.к. сохранили
                //
                _UnadviseDirty(!_IsRouteStarted);

                // вычиcляем, можно ли сохранить форму
                CancelEventArgs cancelEventArgs = new CancelEventArgs();
                // Listeners can cancel leaving the current point, for example when its form is
                // invalid, and the selection then stays where it is.
                RaiseBeforeSelect(cancelEventArgs);
                // если не можно, выходим
                if(cancelEventArgs.Cancel)
                {
                    return false;
                }
            }
            // в случае ошибки
            // 
            catch (Exception error)
            {
                // показываем об этом сообщение
                // 
                ExceptionForm.ShowException(error, MessageBoxCaption);
                return false;
            }
            // Clearing the cached selection makes the indexer rebuild it from the grid on the next
            // read.
            _LastSelectedItem = null;
            return true;
        }

		private void _Splitter_SplitterMoving(object sender, SplitterEventArgs e)
		{
			_SplitterMoved = true;
		}

        /// <summary>
        /// Переместили ли сплиттер
        /// <remarks>
        /// Этот метод определяет, что сплитер был перемещен для того чтобы запомнить размер области к которой относятся таблица маршрутов.
        /// </remarks>
        /// </summary>
        private bool _SplitterMoved
        {
            get
            {
                return _IsSplitterMoved;
            }
            set
            {
                _IsSplitterMoved = value;
            }
        }

        /// <summary>
        /// Был фокус на операциях маршрута
        /// <remarks>
        /// Этот метод определяет, что таблицы операций имеет фокус
        /// </remarks>
        /// </summary>        
        private bool _RoutePointsGotFocus
        {
            get
            {
                return _IsRoutePointsGotFocus;
            }
            set
            {
                _IsRoutePointsGotFocus = value;
            }
        }

        /// <summary>
        /// Высота таблицы маршрутов
        /// </summary>        
        private int _DesignerControlHeight
        {
            get
            {
                // если сплиттер был перемещен - то относительно размер таблицы
                // иначе отображаемый размер
                //
                if (_SplitterMoved)
                    return _DesignerControl.Height;
                return _DesignerControl.VisibleHeight;
            }
            set
            {
                _DesignerControl.Height = value;
            }
        }

        /// <summary>
        /// Вызывает событие AfterSelect
        /// </summary>
        private void _RaiseAfterSelect()
        {
            // Выбрали реквизит
            //
            RaiseAfterSelect(EventArgs.Empty);

            // определяем форму для сохранения
            // 
            IPersistObject iPersistObject = null;
            if (_FormsSupport != null && _FormsSupport.CurrentInplaceForm != null)
            {
                iPersistObject = _FormsSupport.CurrentInplaceForm as IPersistObject;
            }

            // далее, только если объект поддерживает интерфайс IPersistObject
            //
            if (iPersistObject != null)
            {
                // подписываем на события связанные с грязностью
                //
                iPersistObject.DirtyChanged += this._Persist_DirtyChanged;
            }

            // Описано в методе _RoutePointsGotFocus
            //            
            _RoutePointsGotFocus = true;
        }

        /// <summary>
        /// Обработчик события DirtyChanged
        /// </summary>        
        private void _Persist_DirtyChanged(object sender, EventArgs e)
        {
            // определяем форму для сохранения
            // 
            if (_FormsSupport != null && _FormsSupport.CurrentInplaceForm != null)
            {
                IPersistObject iPersistObject = _FormsSupport.CurrentInplaceForm as IPersistObject;

                // далее, только если объект поддерживает интерфайс IPersistObject
                //
                if (iPersistObject != null)
                {
                    // Only a transition to dirty is passed on. Becoming clean is reported by
                    // _FormsSupport_AfterSave.
                    _FormsDirty = iPersistObject.Dirty;
                    if (_FormsDirty)
                        RaiseDirtyChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Обработчик события BeforeSelectionChange.
        /// Предотвращает изменение выделения в дизайнере в случае невозможности сохранения данных реквизита.
        /// </summary>        
        private void _DesignerControl_BeforeSelectionChange(object sender, BeforeSelectionChangeEventArgs e)
        {
            // Если выбор ячейки не обрабатывается, то выходим
            //            
            if (_IgnoreSelectionChanging)
                return;


            // если вкладка не может сохраняться, то выходим
            if (!CanSave)
            {
                e.Cancel = true;
                return;
            }

            // В противном случае, вычислим, можно ли сохранить форму
            //            
            if (!_RaiseBeforeSelect())
            {
                e.Cancel = true;
                return;
            }              
        }

        /// <summary>
        /// Обработчик события AfterSelectionChange.
        /// Вызывает событие AfterSelect.
        /// </summary>        
        private void _DesignerControl_AfterSelectionChange(object sender, AfterSelectionChangeEventArgs e)
        {
            // Если выбор ячейки не обрабатывается, то выходим
            //            
            if (_IgnoreSelectionChanging)
                return;

            // восстанавливаем состояние указателя мыши
            // 
            using (new SystemWaitCursor())
            {
                // No item means an empty grid or nothing focusable, so the property form is hidden
                // behind the message.
                if (e.StepItem == null)
                {
                    _ShowNoSelection(Resources.NoSelection);
                }
                // если разрешен просмотр всех маршрутов, автор или показ всем, то
				else if (_CanViewAllRoutes || RouteShowRouteForAllUsers || _CheckAuthor()) //При показе для всех: всем автор и диспетчер, при запуске: автору и исполнителю
				{
					_RaiseAfterSelect();
					_ShowNoSelection(null);
				}
				// если автор или исполнитель 
				else if (!_CheckExecutor())
					_ShowNoSelection(Resources.NotAuthorNotExecutor);
				// смотрим на начальную точку маршрута - если точка не начата, то показываем сообщение.
				// Иначе - показываем, но редактировать форму не даем.
				else if (!_IsBeginPoint())
					_ShowNoSelection(Resources.RoutePointWasNotStartedText);
                else
                {
                    _RaiseAfterSelect();
                    _ShowNoSelection(null);
                }

                // обновляем состояние всех кнопок формы
                // 
                UpdateActionsButtons();
            }
        }              

        /// <summary>
        /// Определяет, может ли текущий пользователь просматривать все маршруты
        /// </summary>        
        private bool _CanViewAllRoutes
        {
            get
            {
                if (ObjectHolder == null || ObjectHolder.Session == null)
                    return false;

                return new RoutePointHolder(ObjectHolder).CanViewAllRoutes;
            }
        }

        /// <summary>
        /// Метод, который возвращает: текущий пользователь - является автором точки или маршрута, 
        /// то есть автор может просмотреть маршрут, по которому был запущен маршрут любым пользователем.
        /// <remarks>
        /// Не проверяем права Администраторов и свойство "CanViewAllRoutes" потому что эти проверки выполняются выше(в методе _DesignerControl_AfterSelectionChange)
        /// </remarks>
        /// </summary>       
        private bool _CheckAuthor()
        {
            // Если маршрут не запущен выходим
            //
            if (!_IsRouteStarted)
                return true;

            RoutePointHolder routePoint = new RoutePointHolder(_DesignerControl.SelectedItem.Tag as IObjectHolder);
            if (routePoint.IsCurrentUserAuthor)
                return true;            
            return false;
        }

		/// <summary>
		/// Метод проверяет, является ли текущий пользователь исполнителем текущей точки 
		/// </summary>
		private bool _CheckExecutor()
		{
			// если запуска еще не было - все равно, кто вызвал форму
			if (!_IsRouteStarted)
				return true;

			var routePointHolder = new RoutePointHolder(_DesignerControl.SelectedItem.Tag as IObjectHolder);
			// A point executed by a department is treated as open to the current user.
			return routePointHolder.IsCurrentUserExecutor || routePointHolder.IsExecutionToDepartment;
		}
		        
        private bool _IsBeginPoint()
        {
            // Если маршрут не запущен выходим
            //
            if (!_IsRouteStarted)
                return true;

            RoutePointHolder routePoint = new RoutePointHolder(_DesignerControl.SelectedItem.Tag as IObjectHolder);
            return routePoint.IsPointWasStarted;
        }

        /// <summary>
        /// Делает видимым то, что реквизит не выбран
        /// </summary>
        /// <param name="text">текст подписи</param>
        private void _ShowNoSelection(string text)
        {
            // A null or empty text hides the message and shows the property form. Any other text
            // shows the message in place of the form.
            _ShowNoSelectionControl = !String.IsNullOrEmpty(text);
            _FormsSupport.CurrentInplaceForm.Control.Visible = !_ShowNoSelectionControl;

            // Если нужно показать данное окно и _NoSelectionControl = null 
            // 
            if (!_ShowNoSelectionControl && _NoSelectionControl == null)
                return;

            // то создаем контрол, содержимое которого используем для отображения данной информации
            //
            if (_NoSelectionControl == null)
            {
                _NoSelectionControl = new InplaceForm.EmptyRouteContainerControl();
                this.Controls.Add(_NoSelectionControl);
                _NoSelectionControl.PictureBox.Image = InplaceForm.Resource.ImageInformation;
                _NoSelectionControl.LabelMessage.Text = text;
                // The information message is plain text, so the link area of the label is cleared.
                _NoSelectionControl.LabelMessage.Links.Clear();
            }
            else
            {
                _NoSelectionControl.LabelMessage.Text = text;
            }

            _NoSelectionControl.Visible = _ShowNoSelectionControl;
        }

        /// <summary>
        /// Метод, который изменяет состояния редактируемой галочки "Запустить маршрут немедленно"
        /// </summary>
        private void _ActionImmediatelyRunRouteTemplate_Perform()
        {
            FUIS.Action fuisAction = _FindFUISActionByName(ActionNames.ActionImmediatelyRunRouteTemplate);
            if (fuisAction != null)
                ImmediatelyRunRouteTemplate = !fuisAction.Checked;
            _UpdateActionImmediatelyRunRouteTemplate();
        }

        /// <summary>
        /// Метод обновляет состояние действия по отгрузке или по запуску в зависимости от состояния маршрута - запущен или нет
        /// </summary>
        private void _UpdateActionImmediatelyRunRouteTemplate()
        {
            FUIS.Action fuisAction = _FindFUISActionByName(ActionNames.ActionImmediatelyRunRouteTemplate);
            if (fuisAction == null)
                return;

            fuisAction.Checked = ImmediatelyRunRouteTemplate;
            if (fuisAction.Checked)
            {
                fuisAction.Image = Resources.ImageImmediatelyRunRouteTemplate;
                fuisAction.Description = Resources.RunRouteImmediatelyDescription;
            }
            else
            {
                fuisAction.Image = Resources.ImageNotImmediatelyRunRouteTemplate;
                fuisAction.Description = Resources.NotRunRouteImmediatelyDescription;
            }
        }

        /// <summary>
        /// Запустить маршрут немедленно
        /// </summary>
        [Browsable(false)]
        public virtual bool ImmediatelyRunRouteTemplate
        {
            get
            {
                object value = null;

                // если есть новое значение реквизита
                //
                if (ModifiedProperties.TryGetValue("Immediately run the route template", out value))
                {
                    if (value == null)
                        return false;
                    return (bool)value;
                }
                    // иначе значение реквизита из базы
                    //
                else {
                    return RealImmediatelyRunRouteTemplate;
                }
            }
            set
            {           
                // Запускать маршрут немедленно
                if (!value)
                    ProcessValueDeleted("Immediately run the route template");
                else
                    ProcessValueChanged("Immediately run the route template",
                                        RealImmediatelyRunRouteTemplate, value);

                // обновляем состояние действия по запуску маршрута/по отгрузке
                _UpdateActionImmediatelyRunRouteTemplate();
            }
                   
        }

        /// <summary>
        /// Запустить маршрут немедленно (реальное значение)
        /// </summary>
        private bool RealImmediatelyRunRouteTemplate
        {
            get
            {
                // читаем свойство путем
                //
                IObjectPropertyHolder property = ObjectHolder[Route.Attributes.ImmediatelyRunRouteTemplate.Tag];
                
                // если его нет, то вернем false
                // 
                if (property == null || !property.Exists)
                    return false;

                // иначе вернем значение
                //
                return property.BoolValue;
            }
        }

        /// <summary>
        /// Метод, который вызывает действие для экспортирования всех элементов шаблона маршрута
        /// </summary>
        private void _ActionExportTemplateRoute_Perform()
        {
            string fileName;
            using (var saveFileDialog = new SaveFileDialog { 
                Filter = Resources.XmlFilesMask,
                FileName = ObjectHolder.DisplayName
            })
            {
                // Nothing is exported when the dialog is cancelled.
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                    return;
                fileName = saveFileDialog.FileName;
            }
            // The export module is disposed after use. The stream is rewound to the start before
            // copying, so the whole template is written.
            using (var templateRouteManager = (ITemplateRouteManager)ObjectHolder.Session.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(ITemplateRouteManager).FullName))
            {
                using (new SystemWaitCursor())
                {
                    using (var stream = templateRouteManager.Export(ObjectHolder.Id).WrapStream())
                    {
                        if (stream == null)
                            throw new ApplicationException("stream == null");

                        // сохраняем поток в файл

                        using (var fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Create))
                        {
                            stream.Position = 0;
                            Dravodor.TemplateLibrary.StreamCopy.Copy(stream, fileStream);                            
                            fileStream.Flush();
                            fileStream.Close();
                        }
                    }
                }
            }  
        }

        /// <summary>
        /// Метод, который вызывает действие для настройки прав на маршрут и его свойства
        /// </summary>
        private void _ActionSettingUpSecurity_Perform()
        {
            // читаем свойство путем
            //
            IObjectPropertyHolder property = ObjectHolder[ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag];

            string[] value = null;

            // если есть новое значение 
            if (property != null && property.Exists)
                value = property.StringValues;

            List<RouteProtectorInfo> routeProtectorInfos = new List<RouteProtectorInfo>();
            RouteProtectorInfo routeProtectorInfo = new RouteProtectorInfo();
            routeProtectorInfo.AttributeDisplayName = Resources.ChangesInTheStructureOfTheRouteText;
            routeProtectorInfo.AttributeUniqueName = RouteProtectorVariables.ChangesInTheStructureOfTheRoute;

            // Structure changes count as allowed unless the protected list names them. An empty or
            // missing list therefore means allowed.
            if (value != null && value.Length != 0)
                routeProtectorInfo.DefaultValue = !value.Contains(RouteProtectorVariables.ChangesInTheStructureOfTheRoute);
            else 
                routeProtectorInfo.DefaultValue = true;            
            routeProtectorInfo.InvertMode = false;

            routeProtectorInfos.Add(routeProtectorInfo);          

            RouteProtectorHolder routeProtectorHolder = new RouteProtectorHolder(routeProtectorInfos.ToArray(), _GetReadOnlyStateForSettingSecurityForRouteAndPointForm);

			using (SettingSecurityForRouteAndPointForm.SettingSecurityForRouteAndPointForm settingSecurityForm = new SettingSecurityForRouteAndPointForm.SettingSecurityForRouteAndPointForm(routeProtectorHolder))
            {
                // устанавливаем состояние 
                settingSecurityForm.Text = Resources.SettingUpSecurityForRouteText;

                // если согласился
                if (settingSecurityForm.ShowDialog() == DialogResult.OK)
                {
                    string[] routeValue = routeProtectorHolder.AttributesForbiddenForModification;

                    // запоминаем значения редатируемого реквизита "Атрибуты, запрещенные для изменения"
                    //                    
                    if (routeValue != null)
                    {
                        ProcessValueChanged(ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.
                                                Tag, value, routeValue);

                    }
                    else
                        ProcessValueDeleted(ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag);
                }
            }
        }

        /// <summary>
        /// Метод отдает состояние для свойства ReadOnly в SettingSecurityForRouteAndPointForm
        /// </summary>
        /// <value>Истина, если нет прав на выполнения действия</value>
        private bool _GetReadOnlyStateForSettingSecurityForRouteAndPointForm
        {
            get
            {
				// Проверяем, может ли текущий пользователь выполнять процесс настройки делегирования 
                bool[] checkFistResult = ObjectHolder.Session.IsUserInGroups(new OID[] { ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Groups.Objects.GroupSettingOfProtectionOfRoute });
                // The result indexes follow the order of the OIDs passed. Membership in either
                // group makes the security dialog editable.
                if (checkFistResult[0] || checkFistResult[1])
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Метод, который вызывает действие для задания того, что точки маршрута объединяются либо с помощью "И" либо с помощью "ИЛИ"
        /// </summary>
        private void _ActionORStepInRoutePoint_Perform()
        {
            FUIS.Action fuisAction = _FindFUISActionByName(ActionNames.ActionORStepInRoutePoint);
            if (fuisAction != null)
                StepORInRoutes = fuisAction.Checked;

            _UpdateActionORStepInRoutePoint();
        }

        /// <summary>
        /// Новое состояние ограничения по группам
        /// </summary>
        [Browsable(false)]
        public virtual bool StepORInRoutes
        {
            get
            {
                // если в следующем шаге есть хотя бы одна операция, проверяем ей на то нужно выделения или нет
                if (_DesignerControl.SelectedItem != null && _DesignerControl.SelectedItem.Step != null && _DesignerControl.SelectedItem.Step.Items != null && _DesignerControl.SelectedItem.Step.Items.Count > 0)
                {
                    // проверяем в конце этого цикла в следующем шаге есть операции у которых стоит галочка "OR". Если есть, то каждая из них
                    // у которых стоит галочка - нужно будет выделить.
                    // Если нет, то все операции нужно сдвинуть
                    //                    
                    for (int i = 0; i < _DesignerControl.SelectedItem.Step.Items.Count; i++)
                    {
                        IObjectHolder routePointHolder = (IObjectHolder)_DesignerControl.SelectedItem.Step.Items[i].Tag;
                        // The OR flag is read from the server for each point of the step, one call
                        // per point. The getter is true as soon as any point has it.
                        ObjectProperty[] property = ObjectHolder.Session.ObjectDataManager.GetProperties(routePointHolder.Id, new TPropertyTag[] { RoutePoint.Attributes.ORStepInRoutePoints.Tag });
                        if (property != null)
                        {
                            ObjectProperty objectProperty = property[0];
                            if (PropertyTag.Equals(objectProperty.PropertyTag, RoutePoint.Attributes.ORStepInRoutePoints.Tag))
                            {
                                bool boolResult = objectProperty.Value.GetbVal();
                                if (boolResult)
                                    return boolResult;
                            }
                        }
                    }
                }

                return false;
            }
            set
            {
                // The route is saved first. The OR flag is then written straight to every point of
                // the selected step on the server, bypassing the form's modified properties.
                if (ObjectSite != null && ObjectSite.SaveObject() == ActionStatus.Failed)
                    return;         
                   
                if (_DesignerControl.SelectedItem != null && _DesignerControl.SelectedItem.Step != null && _DesignerControl.SelectedItem.Step.Items != null && _DesignerControl.SelectedItem.Step.Items.Count > 0)
                {
                    // проверяем в конце этого цикла в следующем шаге есть операции у которых стоит галочка "OR". Если есть, то каждая из них
                    // у которых стоит галочка - нужно будет выделить.
                    // Если нет, то все операции нужно сдвинуть
                    //                    
                    List<OID> routePointOIDs = new List<OID>();
                    for (int i = 0; i < _DesignerControl.SelectedItem.Step.Items.Count; i++)
                    {
                        IObjectHolder routePointHolder = (IObjectHolder)_DesignerControl.SelectedItem.Step.Items[i].Tag;
                        routePointOIDs.Add(routePointHolder.Id);
                    }
                    ObjectHolder.Session.ObjectDataManager.SetProperties(routePointOIDs.ToArray(), new ObjectProperty[] { ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(value, RoutePoint.Attributes.ORStepInRoutePoints.Tag) });             
                }                             

                UpdateActionsButtons();
            }
        }

        /// <summary>
        /// Метод обновляет состояние действия
        /// </summary>
        private void _UpdateActionORStepInRoutePoint()
        {
            FUIS.Action fuisAction = _FindFUISActionByName(ActionNames.ActionORStepInRoutePoint);
            if (fuisAction == null)
                return;

            // определяем новое отображение
            fuisAction.Checked = !StepORInRoutes;
            fuisAction.Enabled = !_IsRouteStarted;
            // The action is hidden unless the selected point's step holds more than one point,
            // since AND or OR only matters between several points.
            fuisAction.Visible = false;
            if (fuisAction.Checked)
            {
                fuisAction.Image = Resources.ImageActionAnd;
                fuisAction.Description = Resources.AndDescription;                 
            }
            else
            {
                fuisAction.Image = Resources.ImageActionOr;
                fuisAction.Description = Resources.OrDescription;
            }

            // Сразу же делаем доступным действие, если на шаге, который идет после выделенного, не 1 исполнитель.
            // Либо не выбрана точка.
            if (_DesignerControl.SelectedItem != null)
            {
                Step step = _DesignerControl.SelectedItem.Step;
                if (step != null && step.Items != null && step.Items.Count > 1)
                {                    
                    fuisAction.Visible = true;                    
                }
            }
        }

        /// <summary>
        /// Метод, который вызывает действие для отображения маршрута всем или только тем, кто был в исполнителях
        /// </summary>
        private void ActionShowRouteForAllUsers_Perform()
        {
            FUIS.Action fuisAction = _FindFUISActionByName(ActionNames.ActionShowRouteForAllUsers);
            if (fuisAction != null)
                RouteShowRouteForAllUsers = !fuisAction.Checked;

            _UpdateActionShowRouteForAllUsers();
        }

        /// <summary>
        /// Метод обновляет состояние действия
        /// </summary>
        private void _UpdateActionShowRouteForAllUsers()
        {
            FUIS.Action fuisAction = _FindFUISActionByName(ActionNames.ActionShowRouteForAllUsers);
            if (fuisAction == null)
                return;

            // определяем новое отображение
            fuisAction.Checked = RouteShowRouteForAllUsers;
            // The action starts disabled and is enabled only for members of the view-all-routes
            // group, administrators, or the route's author.
            fuisAction.Enabled = false;
            if (fuisAction.Checked)
            {
                fuisAction.Image = Resources.ImageActionShowRouteForAllUsersOn;
                fuisAction.Text = Resources.ActionShowRouteForAllUsersTextOn;
                fuisAction.Description = Resources.ActionShowRouteForAllUsersTextOn;
            }
            else
            {
                fuisAction.Image = Resources.ImageActionShowRouteForAllUsers;
                fuisAction.Text = Resources.ActionShowRouteForAllUsersTextOff;
                fuisAction.Description = Resources.ActionShowRouteForAllUsersTextOff;
            }

            // Сразу же делаем доступным действие, доступ: автору или группе диспетчеров или администраторам
            OID actAsUserOID = ObjectHolder.Session.ActAsUserOID;
            // IsUserInGroups returns one flag for each OID passed, in the same order, so [0] is
            // the single group asked about.
            if (ObjectHolder.Session.IsUserInGroups(new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Groups.Objects.GroupRouteViewAllRoutesOID })[0] ||
					ObjectHolder.Session.IsUserInGroups(new OID[] { ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0] ||
                        (Author != null && ((OID)Author).IsEquals(actAsUserOID)))
            {
                fuisAction.Enabled = true;
            }            
        }

        /// <summary>
        /// Режим показа маршрута всем пользователям
        /// </summary>
        [Browsable(false)]
        public virtual bool RouteShowRouteForAllUsers
        {
            get
            {
                object value = null;

                // если в списке ограничений есть
                //
                if (ModifiedProperties.TryGetValue("Show route for all users", out value))
                {
                    if (value == null)
                        return false;
                    return (bool)value;
                }
                    // иначе значение из базы
                    //
                else                
                {
                    return RealRouteShowRouteForAllUsers;
                }
            }

            set
            {          
                // Показывать маршрут всем по группам
                if (!value)
                    ProcessValueDeleted("Show route for all users");
                else
                    ProcessValueChanged("Show route for all users",
                                        RealRouteShowRouteForAllUsers, value);

                // обновляем состояние действия по показу маршрута всем по группам
                _UpdateActionShowRouteForAllUsers();                
            }
        }

        /// <summary>
        /// Режим показа маршрута всем по группам (реальное значение)
        /// </summary>
        private bool RealRouteShowRouteForAllUsers
        {
            get
            {
                // читаем свойство путем
                //
                IObjectPropertyHolder property = ObjectHolder[Route.Attributes.ShowRouteForAllUsers.Tag];
                
                // если его нет, то вернем false
                // 
                if (property == null || !property.Exists)
                    return false;

                // иначе вернем значение
                //
                return property.BoolValue;
            }
        }

        /// <summary>
        /// Вызывает действие запуска исполнения процесса
        /// </summary>
        private void _ActionRouteStart_Perform()
        {
            try
            {
                // восстановливаем состояние указателя мыши на время вызова. 
                // После вызова процедуры, состояние восстанавливается
                using (new SystemWaitCursor())
                {
                    // если маршрут был запущен
                    if (!_UpdateRouteState())
                        return;

                    // запускаем маршрут
                    //
                    StartRoute();                     
                }
				
				// When hosted in a route form (RouteInplaceForm3 in the original; no part holds it), the
				// stop action of that form becomes available right after a start.
				BasePropertiesControl routeInplaceForm3 = ViewSite.ContextForm as BasePropertiesControl;

				if (routeInplaceForm3 != null)
				{
					IAction actionStopRoute = routeInplaceForm3.ActionManager.FindAction("ActionStopRoute");

					if(actionStopRoute != null)
						actionStopRoute.Enabled = true;
				}                
            }
                // Если произошли ошибки, показываем их
                //
            catch (Exception ex)
            {
                // показываем Exception form            																																																																																		
                ExceptionForm.ShowException(ex, MessageBoxCaption);
            }
        }

        /// <summary>
        /// Запустить маршрут
        /// </summary>
        protected virtual void StartRoute()
        {
            // The route is saved before it is started. A failed save leaves it unstarted.
            if (((IObjectSite)InplaceFormCollectionContainer).SaveObject() == ActionStatus.Failed)
                return;
          
            // запускаем маршрут
            //
            OID routeOID = ObjectHolder.Id;
            _RouteManager.StartRoutes(routeOID);

            // Cached properties of the route are reset, so StartDate and the other values set at
            // start are read fresh from the server.
            ObjectHolder.Session.CacheManager.ResetProperties(routeOID);

			if(OnRouteStarted != null)
				OnRouteStarted(this, new AfterRouteStartedEventArgs(routeOID));

            // Если форма была создана, то сообщаем ей, чтобы она перезагрузилась 
            //
            if (_FormsSupport != null && _FormsSupport.CurrentInplaceForm != null)
                _FormsSupport.CurrentInplaceForm.ReloadForms();

            // переводим форму в только для чтения
            //
            ReadOnly = true;
            // обновляем состояние действий
            //
            UpdateActionsButtons();
        }

        /// <summary>
        /// Метод возвращает/создает JalmeZo менеджер маршрутов
        /// </summary>        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private IRouteManager _RouteManager
        {
            get
            {
                // Created once and wrapped in a reactivator. It is disposed in Shutdown.
                if (__RouteManager == null)
                {                                        
                    IJalmeZoSession jalmeZoSession = ObjectHolder.Session;
                    IRouteManager routeManager = (IRouteManager)jalmeZoSession.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName);
					__RouteManager = new Data.BusinessLogic.Routes.RouteManagerReactivator(jalmeZoSession, routeManager);
                }
                return __RouteManager;
            }
        }

        /// <summary>
        /// Метод переносит выбранный операции на один шаг назад
        /// </summary>
        private void _ActionMovePointLeft_Perform()
        {
            using (new SystemWaitCursor())
            {
                // если маршрут был запущен
                //
                if (!_UpdateRouteState())
                    return;
                try
                {

                    // не обрабатываем программный выбор ячеек
                    //
                    _IgnoreSelectionChanging = true;

                    StepItem stepItem = _DesignerControl.SelectedItem;
                    if (stepItem == null)
                        return;
                    Step step = stepItem.Step;
                    // A point on the first step cannot move left. The action is also disabled for
                    // that case in UpdateActionsButtons.
                    if (step.Index == 0)
                        return;

                    // The previous step is looked up before removal. If the item was alone in its
                    // step, that step is deleted and the indexes shift, but the Step object held
                    // here stays valid.
                    Step dstStep = _GetPrevStep(step);
                    _RemoveStepItem(stepItem,true);
                    _AddStepItem(dstStep, stepItem,true);

                    _Dirty = true;
                    RaiseDirtyChanged(EventArgs.Empty);
                    UpdateActionsButtons();
                }
                finally
                {
                    // обрабатываем программный выбор ячеек
                    //
                    _IgnoreSelectionChanging = false;
                }

            }
        }

        /// <summary>
        /// Метод переносит выбранный операции на один шаг вперед
        /// </summary>
        private void _ActionMovePointRight_Perform()
        {
            using (new SystemWaitCursor())
            {
                // если маршрут был запущен
                if (!_UpdateRouteState())
                    return;

                // не обрабатываем программный выбор ячеек
                _IgnoreSelectionChanging = true;

                try
                {

                    StepItem stepItem = _DesignerControl.SelectedItem;
                    if (stepItem == null)
                        return;
                    Step step = stepItem.Step;
                    Step dstStep = null;
                    // если остались одни пустые ячейки - добавляем шаг
                    if (step.Index == _DesignerControl.Steps.Count - 1)
                    {
                        dstStep = new Step();
                        _DesignerControl.Steps.Add(dstStep);
                    }
                    else
                    {
                        dstStep = _DesignerControl.Steps[step.Index + 1];
                    }

                    // The item is removed before it is added, so it never sits in two steps at
                    // once. If its old step becomes empty, that step is removed and the new step's
                    // index drops by one.
                    _RemoveStepItem(stepItem,true);
                    _AddStepItem(dstStep, stepItem,true);

                    _Dirty = true;
                    RaiseDirtyChanged(EventArgs.Empty);
                    UpdateActionsButtons();
                }
                finally
                {
                    // обрабатываем программный выбор ячеек
                    //
                    _IgnoreSelectionChanging = false;
                }
            }
        }

        private OID _LinkedDocument
        {
            get {
                OID linkedDocumentOID = ApplicationServer.Converters.OID.Unspecified;
                if (ObjectHolder != null)
                {
                    IObjectPropertyHolder linkedDocument = ObjectHolder[Route.Attributes.LinkedDocument.Tag];
                    // A linked document that is not set yields Unspecified, which hides the Start
                    // action.
                    if (linkedDocument.Exists)
                    {
                        linkedDocumentOID = linkedDocument.OID;
                    }
                }
                return linkedDocumentOID;
            }
        }

        /// <summary>
        /// Обновить состояния кнопок
        /// </summary>        
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            StepItem stepItem = _DesignerControl.SelectedItem;


            // обновляем состояние действия показа маршрута всем по группам            
            //            
            _UpdateActionShowRouteForAllUsers();

            // обновляем состояние действия по запуску маршрута/по отгрузке
            _UpdateActionImmediatelyRunRouteTemplate();

            _UpdateActionORStepInRoutePoint();

            // если это режим редактирования, то отображаем, иначе не отображаем
            // 
            IAction addAction = _FindActionByName(ActionNames.ActionAddPoint);
            if (addAction != null)
            {
                addAction.Visible = !ReadOnly;
            }

            IAction addRemoveAction = _FindActionByName(ActionNames.ActionRemovePoint);
            if (addRemoveAction != null)
            {
                addRemoveAction.Visible = !ReadOnly;
            }

            IAction moveLeftAction = _FindActionByName(ActionNames.ActionMovePointLeft);
            if (moveLeftAction != null)
            {
                moveLeftAction.Visible = !ReadOnly;
            }

            IAction moveRightACtion = _FindActionByName(ActionNames.ActionMovePointRight);
            if (moveRightACtion != null)
            {
                moveRightACtion.Visible = !ReadOnly;
            }

			IAction routeGroupsSetupSecurity = _FindActionByName(ActionNames.ActionSettingUpSecurity);
			if (routeGroupsSetupSecurity != null)
			{
				routeGroupsSetupSecurity.Visible = !ReadOnly;
			}
			
			// отображаем действия об экспортировании шаблона маршрута и редактировании атрибута "Запускать маршрут немедленно"
			// только администраторам

			bool isAdministratorsGroup = ObjectHolder.Session.IsUserInGroups(new OID[] { ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0];

			IAction immediatelyRunRouteTemplateAction = _FindActionByName(ActionNames.ActionImmediatelyRunRouteTemplate);
			if (immediatelyRunRouteTemplateAction != null)
			{
				immediatelyRunRouteTemplateAction.Visible = isAdministratorsGroup;
			}


			IAction exportTemplateRouteAction = _FindActionByName(ActionNames.ActionExportTemplateRoute);
			if (exportTemplateRouteAction != null)
			{
				exportTemplateRouteAction.Visible = isAdministratorsGroup;
				// Export needs the route to exist on the server, because it exports by
				// ObjectHolder.Id.
				exportTemplateRouteAction.Enabled = !IsNew;
			}
			
                        IAction addRouteStartAction = _FindActionByName(ActionNames.ActionRouteStart);
                        if (addRouteStartAction != null)
                        {
                            // Starting a route is offered only when it is linked to a document,
                            // since the linked document OID must be neither empty nor unspecified.
                            addRouteStartAction.Visible = !ReadOnly && !ApplicationServer.Converters.OID.IsEmptyOrUnspecified(_LinkedDocument);
                        }

            // если форма ReadOnly
            //
            if ( ReadOnly )
            {
                // управляющие кнопки делаем недоступными
                //      
                if (addRouteStartAction != null)
                {
                    addRouteStartAction.Visible = false;
                }
                if (addAction != null)
                {
                    addAction.Enabled = false;
                }

                if (addRemoveAction != null)
                {
                    addRemoveAction.Enabled = false;
                }

                if (moveLeftAction != null)
                {
                    moveLeftAction.Enabled = false;
                }

                if (moveRightACtion != null)
                {
                    moveRightACtion.Enabled = false;
                }
            }
            else
            {
                if (addAction != null)
                {
                    addAction.Enabled = _CanIModifyRouteField;
                }

                // кнопка удаления "разрешена" только тогда, 
                // если текущий реквизит не равен NULL
                //              
                if (addRemoveAction != null)
                {
                    // Removal needs both a selected point and the right to delete it.
                    // _CanIDeleteRoutePoint reads the selected item's tag, so it must only be
                    // evaluated while stepItem is not null, which the && order ensures.
                    addRemoveAction.Enabled = stepItem != null && _CanIDeleteRoutePoint;
                }

                // если нет операций
                //
                if (_DesignerControl.Steps.Count == 0)
                {
                    // With no steps there is nothing to select, so adding is allowed only when the
                    // route is not new. An empty new route keeps the Enabled value set just above.
                    if (!IsNew && addAction != null)
                    {
                        addAction.Enabled = _CanIModifyRouteField;
                    }

                    if (addRouteStartAction != null)
                    {
                        // A route with no steps cannot be started.
                        addRouteStartAction.Enabled = false;
                    }
                }
                else if (addRouteStartAction != null)
                {
                    addRouteStartAction.Enabled = true;
                }
                
                // Переместить справа
                if (moveRightACtion != null)
                {
                    moveRightACtion.Enabled = false;
                }

                if (moveLeftAction != null)
                {
                    moveLeftAction.Enabled = false;
                }

                if (stepItem != null && stepItem.Step != null)
                {                    
                    if (moveRightACtion != null)
                    {
                        // Right is allowed from any step except the last. On the last step it is
                        // allowed only when the step has other points, because moving the only
                        // point would just create a new empty column.
                        moveRightACtion.Enabled = (stepItem.Step.Index < _DesignerControl.Steps.Count - 1 || stepItem.Step.Items.Count != 1) && _CanIModifyRouteField;
                    }
                    
                    // Переместить слева
                    if (moveLeftAction != null)
                    {                        
                        // Left is disabled on step 0, because _GetPrevStep returns null there.
                        moveLeftAction.Enabled = stepItem != null && stepItem.Step.Index != 0 && _CanIModifyRouteField;
                    }                               
                }
            }
        }

        /// <summary>
        /// Метод возвращает признак того - текущий пользователь является автором или нет
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCurrentUserAuthor
        {
            get
            {
                // если объект новый - значит автор - это мы
                if (IsNew)
                    return true;

                OID? author = Author;
                // IsNew is already handled above, so this returns false for a saved route without
                // an author.
                if (author == null)
                    return IsNew;
                return ((OID)author).IsEquals(ObjectHolder.Session.ActAsUserOID);
            }
        }

        /// <summary>
        /// Возвращает значение свойства ObjectRoutePoint.Attributes.Author
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual OID? Author
        {
            get
            {
                if (ObjectHolder == null)
                    throw new InvalidOperationException();
                                
                // читаем реквизит пути
                //
                IObjectPropertyHolder author = ObjectHolder[Route.Attributes.Author.Tag];
                
                // если его нет, то вернем пустое значение
                // 
                if (author == null || author.Attribute == null || !author.Exists)
                    return null;
                
                // иначе вернем значение
                //
                return author.OID;
            }
            set
            {   
                // если стоит признак -> to do all для каждого объекта 
                if (value != null)
                    ModifiedProperties[TagToName(Route.Attributes.Author.Tag)] = value;
                else
                    ProcessValueDeleted(RoutePoint.Attributes.Author.Tag);
            }
        }

        /// <summary>
        /// Метод удаляет точку маршрута
        /// </summary>
        private void _ActionRemovePoint_Perform()
        {
            using (new SystemWaitCursor())
            {
                // если маршрут был запущен
                if (!_UpdateRouteState())
                    return;
                try
                {
                    // Set for the whole deletion so that CanSave skips the property form's checks.
                    // It is reset in finally, so a failed deletion does not leave later saves
                    // unchecked.
                    _DeletePointAtProgress = true;

                    // отписываемся от комментирования содержимого внедренной формы
                    _UnadviseDirty(false); 

                    // The property form is forced down before the point is removed, so it does not
                    // keep editing an object that is leaving the route.
                    _FormsSupport.ShutdownInplaceForm(ShutdownMode.SaveChanges);

                    // сбросываем последний выбранный элемент
                    _LastSelectedItem = null;

                    StepItem stepItem = _DesignerControl.SelectedItem;

                    // получаем холдер точки
                    //
                    IObjectHolder routePointHolder = stepItem.Tag as IObjectHolder;
                        // удаляем точку из маршрута
                        //
                    if (_RouteHolder != null)
                        _RouteHolder.RoutePoints.Remove(routePointHolder.Id);

                    _RemoveStepItem(stepItem,true);


                    _Dirty = true;

                    UpdateActionsButtons();
                    RaiseDirtyChanged(EventArgs.Empty);
                   
                }
                finally
                {
                    _DeletePointAtProgress = false;
                }
            }
        }
        
        /// <summary>
        /// Метод удаляет StepItem из грида Designer
        /// </summary>
        /// <param name="stepItem"></param>
        private void _RemoveStepItem(StepItem stepItem, bool needSetSelection)
        {
            if (stepItem == null)
                return;

            Step currStep = stepItem.Step;
            // получим предыдущий шаг
            Step prevStep = _GetPrevStep(currStep);
            
            var pointHolder = (IObjectHolder)stepItem.Tag;
            // запоминаем удаляемые точки
            // 

            // сохраняем ссылки
            if (prevStep == null)
            {
                // A point on the first step has no predecessors, so it is recorded with a null set
                // rather than an empty one.
                _DeletedPoints[pointHolder] = null;
            }
            else
            {
                // Records every point of the previous step that could have led to the removed
                // point. The old links stay known until _ClearState empties _DeletedPoints after a
                // save or at shutdown.
                var holderSet = new ApplicationServer.Utilities.TemplateLibrary.Set<IObjectHolder>();
                for (int i = 0; i < prevStep.Items.Count; i++)
                {
                    holderSet.Add(prevStep.Items[i].Tag as IObjectHolder);
                }
                _DeletedPoints[pointHolder] = holderSet;
            }

            // A point added and then removed in the same session no longer counts as added.
            _AddedPoints.Remove(pointHolder);



            // удаляем непосредственно ячейку StepItem из грида
            //         
            DesignerControl.NeedSetSelection = needSetSelection;
            // NeedSetSelection is lowered only for this removal, so the grid does not move the
            // selection while the item leaves its step. It is restored to true straight after, so
            // every later removal selects again by default.
            currStep.Items.Remove(stepItem);
            DesignerControl.NeedSetSelection = true;

            // если ячейка была последней - значит нужно удалить шаг
            //
            if (currStep.Items.Count == 0)
            {                
                // The column index is read before _RemoveStep, because removing the step shifts
                // the columns that follow it.
                int deletedColumnIndex = currStep.ColumnIndex;
                // Selection is cleared before the step is removed, so the grid is never left
                // pointing at a cell of a column that no longer exists.
                DesignerControl.SelectedItem = null;
                _RemoveStep(currStep);
                
                // так же нужно выбрать новый шаг,
                // в настоящем выборы там нет ничего,а при перезагрузки выделится автоматически 0-я ячейка
                // 
                int miniIndex = -1;
                // First looks to the right of the removed column for a cell that can take focus.
                // Row 0 is checked because every non-empty step has an item there. For example,
                // removing column 2 of 4 checks columns 2 and 3, which after the shift hold the
                // old columns 3 and 4.
                for (int i = deletedColumnIndex; i < DesignerControl.Grid.ColumnsCount; i++)
                {
                    if (DesignerControl.Grid.Selection.CanReceiveFocus(new Position(0, i)))
                    {
                        miniIndex = i;
                        break;
                    }
                }
                
                // если небыло ни одной ячейки с какого нибудь конца
                // то данный если случится такой маршрут который имеет
                // одну точку с NextPoint == Unspecified(нету следующего шага), 
                // проходит утилиту-проверки нet а в клиенте её не видно, 
                // тоесть такое быть не должно.
                //                                                    
                if (miniIndex == -1)
                    for (int i = deletedColumnIndex; i > 0; i--)
                    {
                        // The bounds check is needed because deletedColumnIndex can equal
                        // ColumnsCount once the last column has been removed.
                        if (i < DesignerControl.Grid.ColumnsCount)
                        {
                            if (DesignerControl.Grid.Selection.CanReceiveFocus(new Position(0, i)))
                            {
                                miniIndex = i;
                                break;
                            }
                        }
                    }

                // если требуется, выбираем ячейку StepItem в гриде Designer и отображаем свойства 
                //
                if (needSetSelection)
                {
                    // miniIndex stays -1 only when neither scan found a focusable cell. In that
                    // case the no-selection message is shown instead of selecting anything.
                    if (miniIndex != -1)
                    {
                        _ShowNoSelection(null);
                        StepItem newStepItem = DesignerControl.Grid[0, miniIndex].Tag as StepItem;
                        DesignerControl.SelectedItem = newStepItem;
                    }
                    else
                    {
                        _ShowNoSelection(Resources.NoSelection);
                    }
                }                
            }

            UpdateActionsButtons();
        }

        /// <summary>
        /// Метод удаляет шаг из грида Designer
        /// </summary>
        /// <param name="step"></param>
        private void _RemoveStep(Step step)
        {
            // получим следующий шаг
            Step nextStep = _GetNextStep(step);

            // отмечаем точки следующего шага как добавленные
            // 
            if (nextStep != null)
            {                
                // When a step disappears, the points of the next step now follow a different
                // predecessor. They are marked as added so their links are treated as changed.
                for (int i = 0; i < nextStep.Items.Count; i++)
                {
                    _AddedPoints[nextStep.Items[i].Tag as IObjectHolder] = null;
                }
            }

            // удаляем непосредственно шаг из грида
            //                         
            DesignerControl.Steps.Remove(step);
        }
        
        /// <summary>
        /// Метод для получения признака того, что маршрут был запущен. И если маршрут запущен, 
        /// то поля не редактируемые
        /// </summary>
        /// <returns>true - успешно, false - маршрута был запущен</returns>
        private bool _UpdateRouteState()
        {
            // проверяем запущен ли маршрут
            // 
            bool success = !_IsRouteStarted;

            // если маршрут запущен не редактируемые средства
            //
            if (!success)
            {
                // переводим форму в только для чтения
                //
                ReadOnly = true;
                // обновляем состояние действий
                //
                UpdateActionsButtons();
            }

            return success;
        }

        /// <summary>
        /// Метод, который определяет, могут ли добавляться и удаляться точки маршрута и устаналивает начальные значения
        /// </summary>
        /// <returns></returns>
        private bool _CanAddRemovePoints()
        {
            bool canRemoveAdd = false;

            // если был признак изменения - то может
            if (ObjectSite != null)
            {
                // сохраняем объект, если не получилось - может быть найден объект на сервере
                //
                if (ObjectSite.SaveObject() == ActionStatus.Failed)
                {
                    return canRemoveAdd;
                }

                canRemoveAdd = true;
            }
            return canRemoveAdd;
        }

        /// <summary>
        /// Метод определяет права на перемещение, редактирование точек маршрута для переделки маршрута
        /// </summary>        
        private bool _CanIModifyRouteField
        {
            get
            {
                // если объект администрируемый, то может менять все, что хочет
                //
                if (ObjectHolder.Session.IsUserInGroups(new OID[] { ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0])
                    return true;

                // иначе читаем информацию по реквизиту и возвращаем соответствующие значение. 
                // Проверка второго реквизита не требуется, потому что если нельзя менять структуру маршрута - то и одну точку нельзя будет удалить
                // 
                IObjectPropertyHolder attributesForbiddenForModification = ObjectHolder[ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag];
                if (attributesForbiddenForModification == null || !attributesForbiddenForModification.Exists)
                    return true;

                // Without the property, changing the structure is allowed. Administrators are
                // allowed regardless.
                return !attributesForbiddenForModification.StringValues.Contains(RouteProtectorVariables.ChangesInTheStructureOfTheRoute);                
            }
        }

        private bool _CanIDeleteRoutePoint
        {
            get
            {
                if (ObjectHolder.Session.IsUserInGroups(new OID[] { ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0])
                    return true;

                // Deletion is protected per point, so the property is read from the selected point
                // and not from the route.
                IObjectPropertyHolder attributesForbiddenForModification = (_DesignerControl.SelectedItem.Tag as IObjectHolder)[ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag];
                
                if (!attributesForbiddenForModification.Exists)
                    return true;

                return !attributesForbiddenForModification.StringValues.Contains(RouteProtectorVariables.DeletingRoutePoint);
            }
        }

        /// <summary>
        /// Метод вызывает действие для добавления точки маршрута
        /// </summary>
        private void _ActionAddPoint_Perform()
        {
            // если пользователь не только для чтения
            // и если в состоянии перейти на другой объект
            //           
            if (!_CanAddRemovePoints())
                return;

            using (new SystemWaitCursor())
            {
                // если не удалось сохранить текущую форму точки
                if (!_RaiseBeforeSelect())
                    return;

                // если маршрут был запущен
                if (!_UpdateRouteState())
                    return;

                // получаем категории точек доступных для выбора
                IAttributeDescriptionHolder attributeDescription = ObjectHolder.Category["Route points"];
                if (attributeDescription == null)
                    return;

                // открываем форму с документов
                //
                OIDSet forbiddenCategories = null;

                IObjectPropertyHolder linkedDocument = ObjectHolder[Route.Attributes.LinkedDocument.Tag];

                // Category restrictions apply only to a route linked to a document. They depend on
                // that document's category.
                if (linkedDocument != null && linkedDocument.Exists)
                {
                    OID linkedDocumentOID = linkedDocument.OID;
                    using (IObjectHolder document = this.Session.OpenObject(linkedDocumentOID))
                    {
                        ICategoryDescriptionHolder category = document.Category;

                        if (category != null)
                        {
                            forbiddenCategories = new AllowedPointCategories().GetForbiddenPointsCategories(category);

                            string restrictionValue = this.Session.GetLicenseValue(_RESTRICT_FREE_ROUTING_LICENSE_KEY);
                            bool restrictionEnabled = false;

                            // The license value is parsed only when present. An empty or
                            // unparsable value leaves the restriction off.
                            if (!String.IsNullOrEmpty(restrictionValue))
                            {
                                Boolean.TryParse(restrictionValue, out restrictionEnabled);
                            }
							// Если включена настройка ПЗ, категория вложенна в "ПЗ для ограничения свободной маршрутизации" и текущий пользователь 
							// не в группе доступа к исполнению маршрутов, то ограничиваем магазины точек маршрута
                            if (restrictionEnabled && category.IsOrInheritedFrom(RestrictFreeRoutingCategoryOID))
                            {
                                // Users outside AccessToRoutingExecutionGroupOID get the three
                                // categories below hidden from the choice.
                                if (!this.Session.IsUserInGroups(new OID[] { AccessToRoutingExecutionGroupOID })[0])
                                {
                                    if (forbiddenCategories == null)
                                    {
                                        forbiddenCategories = new OIDSet();
                                    }
                                    forbiddenCategories.Add(ApplicationServer.Converters.OID.FromString("00000004A4CF4A93228A47D29D23C465DBF3F023")); // Магазин 'Входящие' 
                                    forbiddenCategories.Add(ApplicationServer.Converters.OID.FromString("00000004D854F9E627424BACB08AA434B17F7885")); // Магазин 'Исходящие'
                                    forbiddenCategories.Add(ApplicationServer.Converters.OID.FromString("00000004A072E60AE1D147A084A3FF55AD5EF599")); // Магазин 'Подписываемые документы'
                                }

								// Проверяем в какой группе мы имеем права на создание и согласование маршрутов, 
								//  если не состоим в группах прав, то включаем все действия точек(создание и согласование)
								// 
								if (!this.Session.IsUserInGroups(new OID[] { AccessToRoutingApprovalGroupOID })[0])
								{
									if (forbiddenCategories == null)
									{
										forbiddenCategories = new OIDSet();
									}
									forbiddenCategories.Add(ApplicationServer.Converters.OID.FromString("0000000467DC336C6EBA4C2CA117D1DDDE55EE61")); // Действие 'Согласовать'
                                    forbiddenCategories.Add(ApplicationServer.Converters.OID.FromString("0000000426B2FECE05B249B99E6709CAEFA5F88D")); // Действие 'Утвердить'
                                }
                            }
                        }
                    }
                }

                ChildCategoriesForm childCategoriesForm = new ChildCategoriesForm();
                childCategoriesForm.Text = Resources.Send;
                // An empty set is not passed on, so the chooser keeps its own default.
                if (forbiddenCategories != null && forbiddenCategories.Count > 0)
                {
                    childCategoriesForm.HideCategories = forbiddenCategories.ToArray();
                }

                ICategoryDescriptionHolder childCategoryDescriptionHolder = childCategoriesForm.ChooseCategoryToCreate(
                    ObjectHolder, attributeDescription, new IWin32Window[] { this });

                // если ничего не выбрали
                //
                if (childCategoryDescriptionHolder == null)
                {
                    // обнуляем состояние последнего выбраного элемента                    
                    _LastSelectedItem = null;
                    _RaiseAfterSelect();
                    return;
                }

                // создаем объект
                //
                IObjectHolder newRoutePoint = ObjectHolder.CreateObject(attributeDescription, childCategoryDescriptionHolder);

                FillNewRoutePoint(newRoutePoint);

                // запоминаем текущие выбранные
                //
                StepItem selectedStepItem = _DesignerControl.SelectedItem;

                Step stepToInsertTo = null;

                // если на пустом маршруте, то создаем нужный шаг
                if (_DesignerControl.SelectedStep == null && _DesignerControl.Steps.Count == 0)
                {
                    Step newStep = new Step();
                    _DesignerControl.Steps.Add(newStep);
                    stepToInsertTo = newStep;
                }
                else
                    stepToInsertTo = _DesignerControl.SelectedStep;
                if (stepToInsertTo == null)
                    stepToInsertTo = _DesignerControl.Steps[0];

                // The new point is added to the route data and selected. Its links to other points
                // are built only when the route is saved.
                _AddPointsFromObjects(stepToInsertTo, true, newRoutePoint);
                _Dirty = true;
            }
        }

        protected virtual void FillNewRoutePoint(IObjectHolder newRoutePoint)
        {
            IJalmeZoSession session = ObjectHolder.Session;

            OID actAsUserOID = session.ActAsUserOID;
            // получаем все категории текущего пользователя
            ICategoryDescriptionHolder[] categoryDescriptionHolder = session.CategoriesManager.GetObjectsCategories(new OID[] { actAsUserOID });
            // если категории нашлись и первая из категория - категория "Сотрудники" - устанавливаем автора точки на себя
            if (categoryDescriptionHolder != null && categoryDescriptionHolder.Length != 0 && categoryDescriptionHolder[0].IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID))
            {
                newRoutePoint[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Author.Tag].OID = ObjectHolder.Session.ActAsUserOID;
            }
        }

        /// <summary>
        /// Метод добавляет новые точки на схему
        /// </summary>
        /// <param name="stepToInsertTo">Шаг, с которым ассоциированы объекты</param>
        /// <param name="objects">Добавляемые объекты</param>
        private void _AddPointsFromObjects(Step stepToInsertTo, bool setDirty, params IObjectHolder[] objects)
        {
            // Nothing is added before the route holder has been loaded.
            if (objects == null || _RouteHolder == null)
                return;

            // проходим по всем объектам
            //
            for (int i = 0; i < objects.Length; i++)
            {
                // сохраняем объект в данные маршрута
                //
                _RouteHolder.RoutePoints[objects[i].Id] = objects[i];
               
                // добавляем в грид точку маршрута
                StepItem stepItem = _CreateStepItem(objects[i]);
                _AddStepItem(stepToInsertTo, stepItem, setDirty);       
            }
            
            // определяем ссылки на другие объекты,
            //            
            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Метод добавляет StepItem в грид
        /// </summary>
        /// <param name="step"></param>
        /// <param name="stepItem"></param>
        private void _AddStepItem(Step step, StepItem stepItem, bool setDirty)
        {
            if (stepItem == null)
                return;

            var pointHolder = (IObjectHolder)stepItem.Tag;
            // запоминаем добавленные точки
            // 
            _AddedPoints[pointHolder] = null;
            
            // удаляем ИЛИ из удаленных объектов для точек в настоящем шаге
            //           
            if (pointHolder.IsNew)
            {
                // A new, unsaved point keeps the flag on its holder. A saved point has the
                // property deleted on the server straight away, which happens even if the form is
                // never saved.
                IObjectPropertyHolder ORStepInRoutePoints = pointHolder[RoutePoint.Attributes.ORStepInRoutePoints.Tag];
                if (ORStepInRoutePoints != null && ORStepInRoutePoints.Exists)
                    ORStepInRoutePoints.DeleteValue();
            }
            else
            {
                ObjectHolder.Session.ObjectDataManager.DeleteProperties(new OID[] { pointHolder.Id }, new TPropertyTag[][] { new TPropertyTag[] { RoutePoint.Attributes.ORStepInRoutePoints.Tag } });
            }

            // A new point takes the AND/OR setting of the first point already in the step, so
            // every point in a step shares one setting. The flag was cleared above, so when the
            // step is empty the new point keeps no OR setting.
            if (step.Items.Count > 0)
            {
                IObjectHolder oriObj = step.Items[0].Tag as IObjectHolder;

                if (oriObj != null)
                {
                    IObjectPropertyHolder property = oriObj[RoutePoint.Attributes.ORStepInRoutePoints.Tag];
                    if (property != null && property.Exists)
                    {
                        bool value = property.BoolValue;

                        if (pointHolder.IsNew)
                        {
                                IObjectPropertyHolder propertyHolder = pointHolder[RoutePoint.Attributes.ORStepInRoutePoints.Tag];
                                if (propertyHolder != null)
                                    propertyHolder.BoolValue = value;
                        }
                        else
                            ObjectHolder.Session.ObjectDataManager.SetProperties(pointHolder.Id, new ObjectProperty[] { ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(value, RoutePoint.Attributes.ORStepInRoutePoints.Tag) });                        
                    }
                }
            }
            // добавляем точку в грид
            step.Items.Add(stepItem);
            // setDirty is false when the points come from server notifications. Those only reflect
            // changes already stored, so they must neither mark the form dirty nor move the
            // selection.
            if (setDirty)
            {
                _DesignerControl.SelectedItem = stepItem;
                _Dirty = true;          
            }
            
            // определяем ссылки на другие объекты,
            //            
            RaiseDirtyChanged(EventArgs.Empty);

            UpdateActionsButtons();
        }

        /// <summary>
        /// Признак того, что форма изменена
        /// </summary>
        public override bool Dirty
        {
            get
            {

                // The form counts as dirty when the base properties, the grid layout or the
                // property form of the selected point have changed.
                return base.Dirty || _Dirty || _FormsDirty;
            }
        }

        /// <summary>
        /// Метод добавляет ссылки до точек, которые непосредственно до и после выбранного StepItem
        /// </summary>
        /// <param name="stepItem">StepItem, вокруг которого добавляем ссылки</param>
        private void _AddNearestRoutePointLinks(StepItem stepItem, IList<IObjectHolder> affectedObjects)
        {
            // получаем следующий шаг
            Step nextStep = _GetNextStep(stepItem.Step);

            // получаем предыдущий 
            Step prevStep = _GetPrevStep(stepItem.Step);

            // добавляем ссылки относительно двух шагов
            _AddPoint(stepItem, nextStep, prevStep, affectedObjects);
        }

        /// <summary>
        /// Метод добавляет в опозиции, определенные шагами, ссылки относительно объекта, заданного ячейкой
        /// </summary>
        /// <param name="stepItem">Ячейка задающая объект, который новые ссылки должен содержать</param>
        /// <param name="nextStep">Шаг, ячейки которого должны содержать ссылку на новый объект</param>
        /// <param name="prevStep">Шаг, на объекты которого должна ссылаться новая ячейка</param>
        private void _AddPoint(StepItem stepItem, Step nextStep, Step prevStep, IList<IObjectHolder> affectedObjects)
        {
            // даем ссылки на текущую точку
            if (nextStep != null)
            {
                _AddRefs(affectedObjects, new StepItem[] { stepItem }, nextStep.Items.ToArray());
            }

            // ссылка из предыдущих шагов на текущую точку
            if (prevStep != null)
            {
                _AddRefs(affectedObjects, prevStep.Items.ToArray(), stepItem);             
            }
        }

        /// <summary>
        /// Метод возвращает шаг, следующий за переданным шагом
        /// </summary>
        /// <param name="currentStep">Ссылка на текущую ячейку</param>
        /// <returns>Ссылка на следующий </returns>
        private Step _GetNextStep(Step currentStep)
        {
            // получаем следующий шаг
            int indx = currentStep.Index;
            Step dstStep = null;
            // The last step has no next step, so null is returned.
            if (indx < _DesignerControl.Steps.Count - 1)
            {
                dstStep = _DesignerControl.Steps[indx + 1];
            }
            return dstStep;
        }

        /// <summary>
        /// Метод возвращает шаг, предшествующий переданному
        /// </summary>
        /// <param name="currentStep">Ссылка на текущую ячейку</param>
        /// <returns>Ссылка на переданный шаг</returns>
        private Step _GetPrevStep(Step currentStep)
        {
            int indx = currentStep.Index;
            Step step = null;
            // Step 0 has no previous step, so null is returned.
            if (indx != 0 && _DesignerControl.Steps.Count != 0)
            {
                step = _DesignerControl.Steps[indx - 1];
            }
            return step;
        }


        /// <summary>
        /// Метод добавляет ссылки до объектов шага dstStep до объекта, описанного stepItem
        /// </summary>
        /// <param name="srcItems"></param>
        /// <param name="dstItems">ячейки, свойства которых необходимо запомнить</param>
        private void _AddRefs(IList<IObjectHolder> affectedObjects, StepItem[] dstItems, params StepItem[] srcItems)
        {
            // получаем объекты на которые должны быть ссылки 
            // 
            var srcObjs = new IObjectHolder[srcItems.Length];
            for (int i = 0; i < srcItems.Length; i++)
            {
                srcObjs[i] = (IObjectHolder)srcItems[i].Tag;
            }


            // выставляем ссылки до указанных объектов с dstItem
            //
            for (int i = 0; i < dstItems.Length; i++)
            {
                // получаем объект,
                IObjectHolder dstObj = (IObjectHolder)dstItems[i].Tag;

                // если объектов нет
                // то выходим
                //                                        
                if (srcObjs.Length == 0)
                    return;
                
                affectedObjects.Add(dstObj);
                dstObj.AddObjects(dstObj.Category["Next route points"], srcObjs);
            }                    
        }

        /// <summary>
        /// Метод, очищает объект
        /// </summary>
        /// <param name="dstObj">Объект</param>
        private void _ClearObject(IObjectHolder dstObj)
        {
            // Removes all existing NextRoutePoints links, so the caller can add the current ones
            // again.
            IObjectPropertyHolder property = dstObj[RoutePoint.Attributes.NextRoutePoints.Tag];
            // если свойство есть - удаляем
            // 
            if (property.Exists)
                dstObj.RemoveObjects(dstObj.Category["Next route points"], property.OIDs);
        }
        #endregion                

        /// <summary>
        /// Unique имя формы
        /// </summary>
        protected override string FormUniqueName
        {
            get
            {
                return FormsNames.DesignerForm.UniqueName;
            }
        }

        /// <summary>
        /// Метод загружает и устанавливает значения в элементы управления
        /// </summary>
        protected override void ActivateRoutine()
        {
            // Если маршрут только что создался, то его параметры "Запустить маршрут немедленно" и 
            // "Ограничение свободы по группам" устанавливаются исходя из значений этих реквизитов в объекте 
            // RoutesRoot
            //
            if (IsNew)
            {    
                // считаем значения ограничений
                //
                var attributesValues = ObjectHolder.Session.GetObjectsProperties(new OID[]
				                                                                 	{Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutesRoot.OID},
				                                                                 new TPropertyTag[]
				                                                                 	{
				                                                                 		Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.
				                                                                 			RoutesRoot.Attributes.
				                                                                 			RoutesVisibleToAllDefaultState.Tag
				                                                                 	});
                
                // Операция устанавливает значение в не равное по умолчанию
                //
                if (attributesValues[0] != null && attributesValues[0].Length != 0 && attributesValues[0][0] != null && attributesValues[0][0].Exists)
                {
                    // считываем свойство - исходя из него устанавливаем значение по умолчанию
                    bool routeVisibleToAllValue = attributesValues[0][0].Property.GetbVal();
                    RouteShowRouteForAllUsers = routeVisibleToAllValue;                    
                }
            }

            // if not new - subscribe for changes
            if (!ObjectHolder.IsNew)
            {
                // A route that already exists on the server subscribes to server events at once. A
                // new route waits for ObjectHolder_AfterSave, because events cannot arrive for an
                // object the server does not yet have.
                ObjectHolder.Session.EventManager.AddSubscriber(DesignerEventSubscription);
                _Subscribed = true;
            }
            else
            {
                _Subscribed = false;
                // This handler removes itself after the first save to the server, so the
                // subscription is added only once.
                ObjectHolder.AfterSave += new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
            }

            base.ActivateRoutine();
           
            // устанавливаем списки картинок
            //
            try
            {
                ImageManager.GetImageIndex(ObjectHolder.Session, ObjectHolder.Category, IconManager.IconTypes.CategoryObject);

                // вывод имени на форму
                _NameTextBox.Text = ObjectHolder.DisplayName;                
                // запоминаем исходное имя, для нового маршрута сразу отмечаем имя как измененное
                if (!IsNew)
                    _InitialDisplayName = _NameTextBox.Text;
                else
                    _NameTextBox_TextChanged(_NameTextBox, EventArgs.Empty);
                // The handler is attached only after the text is set, so filling the box from the
                // object does not count as a user edit.
                _NameTextBox.TextChanged += new EventHandler(_NameTextBox_TextChanged);
                // делаем видимым designer control
                //
                _DesignerControl.Visible = true;


                // установка контроллера события(отображение имени ячейки маршрута в виде подсказки)
                _ToolTipController = new ToolTipController(ObjectHolder.Session, null, this);
                _DesignerControl.Grid.Controller.AddController(_ToolTipController);

                _InitializePopupMenu();

                _FormsSupport = new CustomFormsSupport(this, this, null, null);
                // The property form of the selected point is hosted inside this form, below the
                // splitter; see DesignerFormLayoutEngine.
                this.Controls.Add(_FormsSupport.CurrentInplaceForm.Control);

                // подписываемся на события для сохранения DefferedSave для реквизита после сохранения 
                //
                _FormsSupport.AfterSave += new EventHandler(this._FormsSupport_AfterSave);
                       
                // подписываемся на события от контрола, Начало/конец выбора ячейки
                _DesignerControl.AfterSelectionChange += new AfterSelectionChangeEventHandler(_DesignerControl_AfterSelectionChange);
                _DesignerControl.BeforeSelectionChange += new BeforeSelectionChangeEventHandler(_DesignerControl_BeforeSelectionChange);

                // A route counts as started once StartDate exists. Such a route is shown read-only
                // and without the name field.
                ReadOnly = _IsRouteStarted;

                _NameTextBox.Visible = _LabelName.Visible = !_IsRouteStarted;
                // The grid is loaded last, after the selection handlers are attached, so the
                // initial selection opens the point's property form.
                LoadDesignerControl();

                // финально показываем что все ok
                // 
                _ShowError(null);
            }
            // показываем ошибку на форме
            // 
            catch (Exception ex)
            {
                // показываем ошибку на форме
                // 
                _ShowError(ex);
            }
        }

        private void ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            // Отработать только в случае сохранения объекта на сервере
            //
            if (!e.SavingToServer)
                return;

            ObjectHolder.AfterSave -= new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
            // _Subscribed guards against adding the same subscriber twice when ActivateRoutine has
            // already subscribed.
            if (!_Subscribed)
            {
                ObjectHolder.Session.EventManager.AddSubscriber(DesignerEventSubscription);
                _Subscribed = true;
            }            
        }

        /// <summary>
        /// Обработчик события, изменилось имя
        /// </summary>
        private void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            // визуально устанавливаем, что значение изменилось
            UpdateErrorProvider(_NameTextBox.Text);   
            // определяем для режима Explorer
            //            
            ProcessValueChanged(PropertyTags.DisplayName, _InitialDisplayName, _NameTextBox.Text);
        }

        /// <summary>
        /// Метод изменятся состояние ErrorProvider
        /// </summary>
        /// <param name="text">Текст который анализируется</param>
        private void UpdateErrorProvider(string text)
        {
			if (ReadOnly)
			{
				_ErrorProvider.SetError(_NameTextBox, string.Empty);
				return;
			}
			
			// установка отступа для компонента errorProvider
			// 
			_ErrorProvider.SetIconPadding(_NameTextBox, -20);

			// устанавливаем компоненту ErrorProvider сообщение об ошибке
			// 
			_ErrorProvider.SetError(_NameTextBox, String.IsNullOrEmpty(text) ? Resources.NameIsEmpry : String.Empty);
		}

        /// <summary>
        /// После сохранения сбрасываем состояние грязности внедреннной формы
        /// </summary>
        private void _FormsSupport_AfterSave(object sender, EventArgs e)
        {
            // сбрасываем поле грязности частей
            //
            _FormsDirty = false;
            RaiseDirtyChanged(EventArgs.Empty);

            // The grid cell shows the point's new name, and its state when the route has started,
            // after the property form saves.
            _UpdateCurrentObjectData();
        }

        /// <summary>
        /// Метод инициализирует всплывающее меню
        /// </summary>
        private void _InitializePopupMenu()
        {
            // если Read Only - убираем всплывающее меню
            //
            if (ReadOnly)
            {
                // In read-only mode the popup menu controller is detached. It is kept, so turning
                // read-only off later adds it back.
                _DesignerControl.Grid.Controller.RemoveController(_PopupMenuController);
            }
            // иначе полняем строку меню
            //
            else
            {
                // The controller is created only once. Later calls while editable attach the
                // existing controller again.
                if (_PopupMenuController == null)
                {
                    _PopupMenuController = new PopupMenuController(this);

                    FUIS.Action fuis_action = _FindFUISActionByName(ActionNames.ActionAddPoint);
                    if (fuis_action != null)
                    {
                        _PopupMenuController.AppendAction(fuis_action);
                    }

                    fuis_action = _FindFUISActionByName(ActionNames.ActionRemovePoint);
                    if (fuis_action != null)
                    {
                        _PopupMenuController.AppendAction(fuis_action);
                    }

                    fuis_action = _FindFUISActionByName(ActionNames.ActionMovePointLeft);
                    if (fuis_action != null)
                    {
                        _PopupMenuController.AppendAction(fuis_action);
                    }

                    fuis_action = _FindFUISActionByName(ActionNames.ActionMovePointRight);
                    if (fuis_action != null)
                    {
                        _PopupMenuController.AppendAction(fuis_action);
                    }
                    
                    _DesignerControl.Grid.Controller.AddController(_PopupMenuController);
                }
                else
                {
                    _DesignerControl.Grid.Controller.RemoveController(_PopupMenuController);
                    _DesignerControl.Grid.Controller.AddController(_PopupMenuController);
                }
            }
        }

        /// <summary>
        /// Метод изменяет состояние формы при ошибке загрузки маршрута
        /// </summary>
        /// <param name="ex">Объект, который возвратился при ошибке загрузки маршрута</param>
        private void _ShowError(Exception ex)
        {
            // сохраняем ошибку
            _ErrorException = ex;            

            // определяем видимость 
            // 
            bool showError = ex != null;

            // если грид контрол - показываем Контрол ошибки иначе - адрес ошибки - невозможен
            //            
            _DesignerControl.Visible = !showError;

            // The error panel is created on the first error only. A later successful load just
            // hides it.
            if (_ErrorControl != null)
                _ErrorControl.Visible = showError;

            // если _FormsSupport создан то обрабатываем также и его,
            // если нужно показываем сообщение об ошибки
            // иначе вставляем пустое сообщение
            //
            if (_FormsSupport != null && _FormsSupport.IsInplaceFormInstanceCreated)
            {
                // деактивируем
                //
                if (showError) _FormsSupport.DeactivateCurrentInplaceForm();

                // Внедренная форма видима только тогда, 
                // когда произошла ошибка или реквизит выбран
                
                if (_ShowNoSelectionControl && !showError)
                {
                    _FormsSupport.CurrentInplaceForm.Control.Visible = !_ShowNoSelectionControl;
                }
                else
                {
                    _FormsSupport.CurrentInplaceForm.Control.Visible = !showError;
                }
            }

            // если не нужно не показывать информацию об ошибки - выходим
            //
            if (!showError && _ErrorControl == null)
                return;

            // проверяем создан ли объект контрол для отображения информации об ошибки, если него еще нет - создаем
            //
            if (_ErrorControl == null)
            {
                _ErrorControl = new InplaceForm.EmptyRouteContainerControl();
                _ErrorControl.LabelMessage.LinkClicked += new LinkLabelLinkClickedEventHandler(LabelMessage_LinkClicked);
                _ErrorControl.PictureBox.Image = InplaceForm.Resource.ImageError;
                _ErrorControl.LabelMessage.Text = Resources.ErrorWhileLoading;
                // The whole message text is made a link that opens the stored error.
                _ErrorControl.LabelMessage.LinkArea = new LinkArea(0, Resources.ErrorWhileLoading.Length);
                this.Controls.Add(_ErrorControl);
            }
        }

        /// <summary>
        /// Метод вызывает сообщение, описывающее возникшую ошибку
        /// </summary>
        /// <param name="sender">Параметр, в котором передается службная информация, в данном методе не используется</param>
        /// <param name="e">Параметр, в котором передается службная информация, в данном методе не используется</param>
        private void LabelMessage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ExceptionForm.ShowException(_ErrorException, MessageBoxCaption);
        }

        /// <summary>
        /// Признак выполнения процесса по маршруту.
        /// </summary>
        private bool _IsRouteStarted
        {
            get
            {
                // A route is considered started exactly when its StartDate property exists.
                return ObjectHolder[Route.Attributes.StartDate.Tag].Exists;
            }
        }

        /// <summary>
        /// Запрашивает остановку внедренной формы
        /// </summary>
        /// <param name="shutdownMode">передаваемый режим</param>
        /// <returns>результат, можно ли выгружать</returns>
        public override ShutdownStatus QueryShutdown(ShutdownMode shutdownMode)
        {
            // The base decides the status. Here only the hosted property form of the selected
            // point is added to that decision.
            ShutdownStatus shutdownStatus = base.QueryShutdown(shutdownMode);

            if (_FormsSupport != null)
            {
                switch (shutdownStatus)
                {
                    // нужно сохранить
                    //
                    case ShutdownStatus.UserWantSaveChanges:
                        // отписываемся что если - грязная - мы все сохраним, эта процедура может запустить
                        // processing так что мы должны подзаняться и сохранением внедренной формы и плохой грязностью
                        //
                        _UnadviseDirty(false);

                        if (_LastSelectedItem != null)
                        {
                            _FormsSupport.ShutdownInplaceForm(ShutdownMode.SaveChanges);
                        }
                    break;

                    // можно ли сохранить форму или нет - запрошено системой
                    //
                    case ShutdownStatus.Done:
                        // если форма для сохранения была выбрана - форма может быть сохранена - сохраняем        
                        if (_LastSelectedItem != null && _FormsSupport.SaveObject() == ActionStatus.Failed)
                        {
                            return ShutdownStatus.UserCancel;
                        }
                        _LastSelectedItem = null;
                        break;
                }
            }

            return shutdownStatus;
        }

        /// <summary>
        /// Метод сохраняет значения элементов в базу
        /// </summary>
        protected override void SaveRoutine()
        {
            // сохраняем (если дочернии не сохранились - ошибка!)
            //
            if(_LastSelectedItem != null && _FormsSupport.SaveObject() == ActionStatus.Failed)
                throw new InvalidOperationException(Resources.CannotSaveObject);

            // отсоединяем ссылки от объектов которые будут удалены
            //
            if (ObjectHolder.IsNew)
            {
                OIDSet _removedObjects = new OIDSet();
                OIDSet _addedObjects = new OIDSet();                

                // проходим по всем элементам маршрута
                //                                
                for ( int i = 0; i < _DesignerControl.Steps.Count; i++ )
                {                    
                    Step step = _DesignerControl.Steps[i];

                    // проходим по всем блокам шага
                    //
                    for ( int j = 0; j < _DesignerControl.Steps[i].Items.Count; j++ )
                    {
                        // The next step is the same for every item of a step. Within a column,
                        // every point leads to all points of the following column.
                        Step nextStep = _GetNextStep(step);

                        // получаем объект
                        //
                        IObjectHolder objectHolder = step.Items[j].Tag as IObjectHolder;
                        // запоминаем добавленные точки
                        _addedObjects.Add(objectHolder.Id);

                        // по нему очищаем ссылки
                        //
                        _ClearObject(objectHolder);

                        // а затем добавляем ссылки с его предыдущего шага
                        //
                        if (nextStep != null)
                        {
                            // формируем данные по следующим точкам маршрута для записи в метаинформацию объекта.
                            //
                            List<OID> nextStepRoutePointOIDs = new List<OID>();
                            for (int k = 0; k < nextStep.Items.Count; k++)
                            {
                                IObjectHolder nextStepRoutePointHolder = nextStep.Items[k].Tag as IObjectHolder;

                                // Если следующая точка маршрута еще не сохранялась на сервере, то перед сохранением 
                                // метаинформации её необходимо сохранить.
                                //
                                if (nextStepRoutePointHolder.IsNew)
                                    nextStepRoutePointHolder.SaveChanges();

                                nextStepRoutePointOIDs.Add(nextStepRoutePointHolder.Id);
                            }

                            // Записываем информацию по следующим точкам маршрута в метаинформацию текущего объекта.
                            //
                            objectHolder.SetMetadataValue("nextPointsOIDs", nextStepRoutePointOIDs.ToArray());
                            objectHolder.SaveChanges();
                        }
                    }
                }

                // удаляем из маршрута точки, которые больше не используются
                //
                OID[] removedOIDs = Dravodor.TemplateLibrary.Sets.Subtract(_removedObjects.GetKeyArray(), _addedObjects.GetKeyArray(), ApplicationServer.Converters.OID.EqualityComparer.Instance);
                if (removedOIDs.Length != 0)
                    ObjectHolder.RemoveObjects(ObjectHolder.Category[Route.Attributes.RoutePoints.Tag], removedOIDs);
            }

            // Создаем объект отложенного сохранения, Проходим по всем объектам
            //
            if (_DefferedSaver == null)
                _DefferedSaver = new DefferedSaver(ObjectHolder);

            // записываем данные для объекта
            //
            IObjectPropertyHolder objectHolder1 = ObjectHolder[Route.Attributes.RoutePoints.Tag];
            // The stored route points are handed to the deferred saver as the previous state. The
            // saver receives the new relations below, so it can work out what changed.
            if (objectHolder1.Exists)
                _DefferedSaver.PreviousData = objectHolder1.OIDs;

            // The relations are rebuilt from the grid on every save, so points removed since the
            // last save do not keep stale entries.
            _DefferedSaver.RelationData.Clear();

            for (int i = 0; i < _DesignerControl.Steps.Count; i++)
            {
                Step step = _DesignerControl.Steps[i];

                // проходим по всем блокам шага
                for (int j = 0; j < _DesignerControl.Steps[i].Items.Count; j++)
                {
                    Step nextStep = _GetNextStep(step);
                    
                    // получаем объект
                    IObjectHolder objectHolder = step.Items[j].Tag as IObjectHolder;

                    // При несохраненных на сервере объектах - сохраняем их, собираем информацию об объектах
                    //
                    if (objectHolder.IsNew)
                        objectHolder.SaveChanges();

                    if (nextStep == null)
                        _DefferedSaver.RelationData[objectHolder.Id] = null;
                    else
                    {
                        OIDSet relationData = new OIDSet();

                        for (int k = 0; k < nextStep.Items.Count; k++)
                        {
                            IObjectHolder objectHolder2 = nextStep.Items[k].Tag as IObjectHolder;
                            relationData.Add(objectHolder2.Id);
                        }

                        _DefferedSaver.RelationData[objectHolder.Id] = relationData;
                    }
                }
            }            

            // The base save runs last, after the relation data is ready for the deferred saver.
            base.SaveRoutine();
        }

        public override void SaveCompleted()
        {
            // The cached RoutePoints list is reset because the server-side list changes after
            // save, and the next read must come from the server.
            ObjectHolder.Session.CacheManager.ResetProperties(ObjectHolder.Id, new TPropertyTag[] { Route.Attributes.RoutePoints.Tag });
            UpdateErrorProvider(_NameTextBox.Text);
            // Change tracking is reset only after a completed save, so a failed save keeps the
            // pending point changes.
            _ClearState();
            base.SaveCompleted();
        }

        /// <summary>
        /// Очистка состояния изменений
        /// </summary>
        private void _ClearState()
        {
            // сбрасываем признаки изменений
            //
            _Dirty = false;
            _FormsDirty = false;

            // очищаем данные все удаленные ссылки на точки маршрута
            _DeletedPoints.Clear();         

            // очищаем списки добавленных и удаленных точек маршрута
            _AddedPoints.Clear();   
        }
        
        /// <summary>
        /// Выгрузить форму
        /// </summary>
        public override void Shutdown()
        {
            if (ObjectHolder != null)
            {
                // Detaching AfterSave is harmless when the handler was never attached or has
                // already removed itself.
                ObjectHolder.AfterSave -= new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
                // отписываемся от событий сервера
                //
                if (_DesignerEventSubscription != null)
                {
                    ObjectHolder.Session.EventManager.RemoveSubscriber(_DesignerEventSubscription);
                }

                _Subscribed = false;
            }

            if (_DefferedSaver != null)
                _DefferedSaver.CanDie = true;

            // сбрасываем состояние презаписанного родителя с сервера
            //
            _ParentSavedToServer = null;

            // Очистка признака удаления точки маршрута. Делаем это сразу же во чтобы устоновить признак малоли об этом забудим при редактировании
            //
            _DeletePointAtProgress = false;

            _DefferedSaver = null;

            // отписываемся от комментирования содержимого внедренной формы
            //
            _UnadviseDirty(false);

            // отписываемся от событий    
            //
            _NameTextBox.TextChanged -= new EventHandler(_NameTextBox_TextChanged);
            if (_ToolTipController != null)
            {
                _DesignerControl.Grid.Controller.RemoveController(_ToolTipController);
            }
            if (_PopupMenuController != null)
            {
                _DesignerControl.Grid.Controller.RemoveController(_PopupMenuController);
            }         
                       
          
            _PopupMenuController = null;
            _ToolTipController = null;

            // обнуляем состояние последнего селекта и грязности
            //           
            _LastSelectedItem = null;

            _ClearState();

            // отписываемся от событий дизайнера
            _DesignerControl.AfterSelectionChange -= new AfterSelectionChangeEventHandler(_DesignerControl_AfterSelectionChange);
            _DesignerControl.BeforeSelectionChange -= new BeforeSelectionChangeEventHandler(_DesignerControl_BeforeSelectionChange);

            // The designer is shut down only after its selection handlers are detached, so
            // shutting it down cannot trigger the save logic in those handlers.
            _DesignerControl.Shutdown();

            if (_FormsSupport != null)
                _FormsSupport.AfterSave -= new EventHandler(_FormsSupport_AfterSave);

            // Disposing the property form can throw ObjectNotExists when its object is already
            // gone from the server. That case is ignored so the rest of shutdown still runs.
            try
            {
                // очищаем ресурсы                
                Disposable.TryDisposeAndClear(ref _FormsSupport);
            }
            catch (ObjectNotExists)
            { }            
            
            // закрываем соединение
            Disposable.TryDisposeAndClear(ref __RouteManager);
            Disposable.TryDisposeAndClear(ref _RouteHolder);

            base.Shutdown();
        }
              
        /// <summary>
        /// Загрузка данных designer control
        /// </summary>
        private void LoadDesignerControl()
        {
            try
            {
                _DesignerControl.Initialize();
                _RouteHolder = new RouteHolder(ObjectHolder);
                // получаем список обозреваемых точек маршрута
                //
                _RouteHolder.LoadPoints();

                // инициализируем Control
                //                
                foreach (KeyValuePair<Int32, OIDSet> parentStep in _RouteHolder.ArrangedRoutePoints)
                {
                    // создаем step
                    //
                    Step step = new Step();

                    // добавляем в него ячейки
                    //
                    _FillStep(parentStep.Value, step);

                    // добавляем в грид
                    //
                    _DesignerControl.Steps.Add(step);

                    // выставляем стили
                    //
                    _ApplyStyle(step);

                }
                                
                // The initial selection is chosen only when the first step has at least one item.
                if (_DesignerControl.Steps.Count != 0 && _DesignerControl.Steps[0].Items.Count != 0)
                {
                    // запоминаем берремнную для выбранного объекта и активного объекта
                    StepItem selectedTemp = null;
                    StepItem activeTemp = null;
                    bool isBreak = false;
                    // проходим по всем точкам маршрута
                    for (int i = 0; i < _DesignerControl.Steps.Count; i++)
                    {
                        // Если точка позиционирована на выбранный пользователя - выходим
                        if (isBreak)
                            break;

                        // проходим по всем ячейкам
                        for (int j = 0; j < _DesignerControl.Steps[i].Items.Count; j++)
                        {
                            bool isExecutor = false;
                            // получаем ячейку, холдер по операции маршрта
                            StepItem stepItem = _DesignerControl.Steps[i].Items[j];                                                                                                
                            IObjectHolder objectHolder = stepItem.Tag as IObjectHolder;
                            
                            if (objectHolder != null)
                            {
                                // получаем ячейку, холдер по операции маршрута
                                // 
                                IObjectPropertyHolder executor = objectHolder[RoutePoint.Attributes.Executor.Tag];
                                
                                // если свойство "Исполнитель" существует
                                //
                                if (executor.Exists)
                                {
                                    // проверяем, не является ли текущий пользователь исполнителем операции
                                    //
                                    if ((executor.OID).IsEquals(ObjectHolder.Session.ActAsUserOID))
                                    {
                                        selectedTemp = stepItem;
                                        isExecutor = true;
                                    }                                        

                                    // проверяем, установлен ли признак "Точка Активна". Если да, то выделяем операцию маршрута жирным шрифтом
                                    //
                                    IObjectPropertyHolder active = objectHolder[RoutePoint.Attributes.Active.Tag];
                                    // Preference order: an active point whose executor is the
                                    // current user stops the search at once. An active point found
                                    // after a point of the user has been seen also stops it.
                                    // Otherwise the last match found is kept.
                                    if (active.Exists && active.BoolValue == true)
                                    {
                                        activeTemp = stepItem;
                                        // если точка активная и принадлежит текущему пользователю - ничего его больше дергать не нужно
                                        // 
                                        if (isExecutor == true)
                                        {
                                            isBreak = true;
                                            break;
                                        }
                                        
                                        if (selectedTemp != null)
                                        {
                                            isBreak = true;
                                            break;
                                        }                                                                               
                                    }
                                }                                
                            }                                                                                                                                     
                        }                        
                    }

                    // Если нашли ячейку для выделения - позиционируем ее относительно выделенного пользователя
                    //
                    if (selectedTemp == null && activeTemp == null)
                    {
                        //если ничего не нашли, то выделяем первый объект
                        //
                        selectedTemp = _DesignerControl.Steps[0].Items[0];
                    }

                    // если нашли ячейку для выделения - позиционируем ее относительно выделенного пользователя
                    //
                    if (selectedTemp != null)
                    {
                        // A point of the user wins over the active point, which is used only when
                        // no such point was found.
                        _DesignerControl.SelectedItem = selectedTemp;                        
                        return;
                    }
                    // если не нашли, то позиционируемся на активный объект
                    //
                    if (activeTemp != null)
                    {
                        _DesignerControl.SelectedItem = activeTemp;
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions while building the grid are passed on to ActivateRoutine, which shows
                // the error panel. The finally block still shows the no-selection message whenever
                // nothing ended up selected.
                throw;
            }
            finally
            {
                // если ничего не выделили, то показываем сообщение об отсутствии выбора
                //
                if (_DesignerControl.SelectedItem == null)
                {
                    _ShowNoSelection(Resources.NoSelection);                
                }
            }
        }

        /// <summary>
        /// Метод устанавливает стили для шага
        /// </summary>
        /// <param name="step"></param>
        private void _ApplyStyle(Step step)
        {
            // копируем чтобы не нарваться на foreach(modified exception)
            //                        
            StepItem[] stepItems = step.Items.ToArray();
            for (int j = 0; j < stepItems.Length; j++)
            {
                _ApplyStyleToStepItem(stepItems[j]);
            }
        }

        /// <summary>
        /// Текущее на клиенте время
        /// </summary>
        private DateTime CurrentTime
        {
            get
            {
                // The server time is fetched once and cached as local time for all state
                // calculations.
                if (_CurrentTime == null && ObjectHolder != null)
                    _CurrentTime = ObjectHolder.Session.UTCTime.ToLocalTime();
				else if (_CurrentTime == null)
					return DateTime.Now;

                return (DateTime)_CurrentTime;
            }
        }

        private void _ApplyStyleToStepItem(StepItem stepItem)
        {
            // считываем значения реквизитов из базы, чтобы вытащить из них статусы
            
            PointStateInfo pointStateInfo = null;
            // Point states are read from the server only for a started route. A route that has not
            // started shows every point in the Initial state and without a state icon.
            if(_IsRouteStarted)
            {
                IObjectHolder routePointObjectHolder = stepItem.Tag as IObjectHolder;
                if(routePointObjectHolder == null)
                    return;

                PointStateInfo[] pointsStates = PointsStateCalculator.GetPointsState(ObjectHolder.Session, 
                    new OID[]{ routePointObjectHolder.Id}, this, CurrentTime);
                if(pointsStates != null && pointsStates.Length != 0)
                    pointStateInfo = pointsStates[0];
            }

            // выбираем мой вид, в соответствии с состоянием  
            PointState pointState = pointStateInfo != null ? pointStateInfo.State : PointState.None;
            // проходим по всем ячейкам шага
            //                                

            // если есть возможность задать внешний вид - делаем это
            //
            SourceGrid.Cells.Cell cellInformation = _DesignerControl.Grid[stepItem.RowIndex, stepItem.Step.ColumnIndex] as SourceGrid.Cells.Cell;
            IView pointView = ViewsHolder.GetPointCellView(pointState);
            // The word-wrap setting of the current view is carried over, so replacing the state
            // view does not change how the text wraps.
            if (cellInformation.View != null)
                pointView.WordWrap = cellInformation.View.WordWrap;
            cellInformation.View = pointView;

            // если установлены статусы на маршруте - устанавливаем и иконку
            //
            if (_IsRouteStarted)
            {
                // The state icon is looked up by the enum's numeric value, so the image list order
                // has to follow the PointState order.
                cellInformation.Image = ImageManager.ImageList.Images[(int)pointState];
            }
        }

        /// <summary>
        /// Метод заполняет одну ячейку грида
        /// </summary>
        /// <param name="item">Ячейка маршрута</param>
        /// <param name="step">Шаг</param>
        private void _FillStep(OIDSet item, Step step)
        {
            if (_RouteHolder == null)
                return;

            // проходим по всем объектов, которые содержаться в панели
            //
            foreach (KeyValuePair<OID, object> keyValuePair in item)
            {
                // получаем объект
                //
                StepItem stepItem = _CreateStepItem(_RouteHolder.RoutePoints[keyValuePair.Key]);

                // добавляем StepItem в Step
                //                
                step.Items.Add(stepItem);
            }
        }

        /// <summary>
        /// Метод создает StepItem из объекта
        /// </summary>
        /// <param name="obj">Объект, с которого создается StepItem</param>
        /// <returns>Новый StepItem</returns>
        private StepItem _CreateStepItem(IObjectHolder obj)
        {
            StepItem stepItem = new StepItem();
            IObjectHolder holder = obj as IObjectHolder;

            // задаем имя ячейки
            //
            stepItem.Text = holder.DisplayName;

            // задаем иконку ячейки
            //
            stepItem.Image = IconManager.ImageList.Images[IconManager.GetIconIndex(ObjectHolder.Session, holder.Category, IconManager.IconTypes.CategoryObject)];
            stepItem.Tag = holder;
            return stepItem;
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesignerForm));
            this._DesignerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Control.DesignerControl();
            this._NameTextBox = new System.Windows.Forms.TextBox();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._LabelName = new System.Windows.Forms.Label();
            this._Splitter = new System.Windows.Forms.Splitter();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _DesignerControl
            // 
            resources.ApplyResources(this._DesignerControl, "_DesignerControl");
            this._DesignerControl.Name = "_DesignerControl";
            this._DesignerControl.SelectedItem = null;
            // 
            // _NameTextBox
            // 
            resources.ApplyResources(this._NameTextBox, "_NameTextBox");
            this._NameTextBox.Name = "_NameTextBox";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // _LabelName
            // 
            resources.ApplyResources(this._LabelName, "_LabelName");
            this._LabelName.Name = "_LabelName";
            // 
            // _Splitter
            // 
            resources.ApplyResources(this._Splitter, "_Splitter");
            this._Splitter.Name = "_Splitter";
            this._Splitter.TabStop = false;
            this._Splitter.SplitterMoving += new System.Windows.Forms.SplitterEventHandler(this._Splitter_SplitterMoving);          
			this._Splitter.MinExtra = 50;
            // 			
            // DesignerForm
            // 
            this.Controls.Add(this._Splitter);
            this.Controls.Add(this._DesignerControl);
            this.Controls.Add(this._LabelName);
            this.Controls.Add(this._NameTextBox);
            this.Name = "DesignerForm";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion

        #region CommandContext Context

        /// <summary>
        /// Определяет, можно ли обрабатывать Command Context или нет.
        /// </summary>
        public override bool IsContextActive
        {
            get
            {
                return _DesignerControl.SelectedItem != null;
            }
        }

        /// <summary>
        /// Количество выбранных объектов
        /// </summary>
        public override int Count
        {
            get
            {
                if (_DesignerControl.SelectedItem != null)
                    return 1;

                return 0;
            }
        }
       
        /// <summary>
        /// Индексатор, возвращает выбранный объект.
        /// </summary>
        public override ISelectedItem this[int index]
        {
            get
            {
                // если до этого элемент не выбирался, 
                // то он берется из выбранной операции маршрута
                //

                if (_LastSelectedItem == null && _DesignerControl.SelectedItem != null)
                {
                    // The selection for commands is built from the grid on first read and cached
                    // until a selection change clears it.
                    _LastSelectedItem = new SelectedItem(_DesignerControl.SelectedItem.Tag as IObjectHolder, null);
                }
                return _LastSelectedItem;
            }
        }

        /// <summary>
        /// Выделение объекта.
        /// </summary>
        /// <param name="items"></param>
        public override void SelectItems(params ISelectedItem [] items)
        {
        }

        /// <summary>
        /// Выделить все.
        /// </summary>
        public override void SelectAll()
        {
        }

        /// <summary>
        /// Перезагрузка грида.
        /// </summary>
        public override void Reload()
        {
            if (_DesignerControl == null || _DesignerControl.Steps == null)
                return;

            for (int i = 0; i < _DesignerControl.Steps.Count; i++)
            {
                Step step = _DesignerControl.Steps[i];
                if (step == null || step.Items == null || step.Items.Count == 0)
                    continue;

                for (int j = 0; j < step.Items.Count; j++)
                {
                    StepItem stepItem = step.Items[j];
                    if (stepItem == null)
                        continue;

                    IObjectHolder objectHolder = stepItem.Tag as IObjectHolder;

                    if (objectHolder != null)
                    {
                        // сообщаем, что в резулбтате рассылки нам был нотифицирован один из реквизитов данной точки маршрута
                        // Задача - перезагрузить данные точки маршрута. перезагружаем реквизит
                        //                        
                        stepItem.Text = objectHolder.DisplayName;
                        _ApplyStyleToStepItem(stepItem);                        
                    }
                }
            }
        }

        /// <summary>
		/// Удаляет точку маршрута непосредственно из VIEW (GridForm)
		/// </summary>
        /// <param name="pointOID">OID точки</param>
        public void RemovePointIntoDesignerControl(OID pointOID)
        {            
            // грид не создан выходим
            if (_DesignerControl == null || _DesignerControl.Steps == null)
                return;

            // признак выхода из всех циклов
            bool isBreak = false;

            // видно или нет если единственный(недо)исполнитель который удалил себя().
            //
            bool isVisible = false;

            // проходим по всем шагам
            for (int i = 0; i < _DesignerControl.Steps.Count; i++)
            {
                // если нужно выйти - выходим
                //
                if (isBreak)
                    break;

                // получаем очередной шаг
                Step step = _DesignerControl.Steps[i];
                if (step == null)
                    continue;

                // инциализируем найдена ли точка маршрута в гриде
                //
                bool isFound = false;

                // получаем ссылку на удаленного исполнителя
                //
                StepItem simpleStepPoint = null;

                // если пустой - то выходим
                if (step.Items == null || step.Items.Count <= 0)
                    continue;

                // проверяем есть ли на данном шаге удаляемая точка маршрута
                //
                for (int j = 0; j < step.Items.Count; j++)
                {
                    StepItem stepItem = step.Items[j];
                    if (stepItem == null)
                        continue;

                    IObjectHolder objectHolder = stepItem.Tag as IObjectHolder;
                    if (objectHolder != null)
                    {
                        // Only the first matching point is removed. When it was alone in its step,
                        // isVisible lets the removal pick a new selection, because the whole step
                        // disappears.
                        if (objectHolder.Id.IsEquals(pointOID))
                        {
                            // запоминаем точки
                            //
                            isFound = true;
                            simpleStepPoint = stepItem;

                            // установили на шаге
                            //
                            isBreak = true;

                            // если на шаге один исполнитель не нужно удалять исполнителей а нужно только удалить шаг
                            isVisible = step.Items.Count == 1 ? true : false;
                            break;
                        }
                    }
                }

                // если точка удалена, то запускаем процедуру обновления грида
                //
                if (isFound)
                {                    
                    // удаляем ячейку из грида
                    _RemoveStepItem(simpleStepPoint, isVisible);
                    // обновляем грид
                    Reload();
                }
            }

        }

        /// <summary>
        /// Добавление исполнителя в грид
        /// </summary>
        /// <param name="parentPointOID">Родительский исполнитель кому добалвяется подпороцес</param>
        /// <param name="pointOnStepOIDs">Массив OID-ов исполнителей, которые могут быть родителями</param>
        /// <param name="pointOID">OID добавляемого объекта как подпроцесс</param>
        public void AddPointIntoDesignerControl(OID parentPointOID, OID[] pointOnStepOIDs, OID pointOID)
        {
            // грид не создан выходим
            if (_DesignerControl == null || _DesignerControl.Steps == null)
                return;

            // признак выхода из всех циклов
            bool isBreak = false;

            // если родительский шаг не обнаружен га вообше(регистрация в маршрут?) - то создаем новую ячейку в конце шага
            bool isCreateCell = true;

            // запоминаем родительский шаг с родительской точкой - это надо для того
            // чтобы сравнивая объекты установить правильный родительский шаг
            StepItem parentStep = null;

            // обрабатываем все шаги
            for (int i = 0; i < _DesignerControl.Steps.Count; i++)
            {
                if (isBreak)
                    break;

                // получаем текущий шаг
                Step step = _DesignerControl.Steps[i];

                if (step == null)
                    continue;

                // признак того что на этом шаге нашелся родительский шаг, по которому мы будем вставлять
                //
                bool isParentStep = false;

                if (step.Items == null || step.Items.Count <= 0)
                    continue;

                // поиск есть ли выбранная точка с установленным состоянием
                //
                for (int j = 0; j < step.Items.Count; j++)
                {
                    StepItem stepItem = step.Items[j];
                    if (stepItem == null)
                        continue;

                    IObjectHolder objectHolder = stepItem.Tag as IObjectHolder;
                    if (objectHolder != null)
                    {
                        // проверяем является ли текущая точка начальной для добавления точек маршрута
                        //
                        if (objectHolder.Id.IsEquals(parentPointOID))
                        {
                            // запоминаем родительский шаг для вставки
                            //
                            parentStep = stepItem;
                        }

                        // проверяем содержит ли данна точка какую-то из точек OID
                        // проверка:
                        // устанавливаем новое значение для родительского исполнителя isParentStep
                        //
                        if (pointOnStepOIDs.Contains(objectHolder.Id))
                        {
                            isParentStep = true;
                            isBreak = true;
                            isCreateCell = false;
                        }

                        // If the point is already in the grid, nothing is added. This keeps
                        // repeated notifications from creating duplicates.
                        if (objectHolder.Id.IsEquals(pointOID))
                        {
                            // раз штамп уже вставлялся нужно прервать вставку, без создания новой ячейки
                            // а просто выйдем из циклов. Это значит что штамп уже вставлялся.
                            // если вставленный объект - подотчетый то его нужно докинуть... (но потом)
                            //
                            isParentStep = false;
                            isBreak = true;
                            isCreateCell = false;
                            break;
                        }
                    }
                }

                // если нужно добавить объект
                //
                if (isParentStep)
                {
                    // получаем холдер объекта и вставляем его в текущий шаг
                    // пусть будет грязью - в затылок добавленный объект будет грязью
                    //
                    IObjectHolder objectHolder = ObjectHolder.Session.OpenObject(pointOID);
                    _AddPointsFromObjects(step, false, objectHolder);

                    // обновляем грид
                    Reload();
                }
            }

            // нужно создать новую ячейку в конце таблицы
            //
            if (isCreateCell && parentStep != null && parentStep.Step != null)
            {
                // создаем новый шаг
                //
                Step step = new Step();
                // вставляем после него
                //
                int stepIndex = parentStep.Step.Index + 1;
                _DesignerControl.Steps.Insert(stepIndex, step);

                // холдер
                //
                IObjectHolder objectHolder = ObjectHolder.Session.OpenObject(pointOID);

                // грязью
                // добавляем в шаг объект
                //
                _AddPointsFromObjects(step, false, objectHolder);

                // обновляем грид
                Reload();
            }
        }

        /// <summary>
        /// Метод обновляет поля в гриде из базы
        /// </summary>
        private void _UpdateCurrentObjectData()
        {            
            // если не выбран элемент - выходим            
            StepItem stepItem = _DesignerControl.SelectedItem;
            if (stepItem == null)
                return;
            
            // получаем холдер
            IObjectHolder objectHolder = stepItem.Tag as IObjectHolder;
            if (objectHolder == null)
                return;

            // обновляем данные в гриде
            //
            stepItem.Text = objectHolder.DisplayName;
            
            if (_IsRouteStarted)
            {                
                _ApplyStyleToStepItem(stepItem);
            }
        }

        /// <summary>
        /// Метод возвращает реквизит по предварительно сформированным запросам реквизитов мета-информации реквизитов маршрута 
        /// </summary>
        /// <param name="oid">OID'ы объекта реквизита </param>
        /// <param name="tag">Тег реквизита</param>
        public PropertyValue? GetPropertyValue(OID oid, TPropertyTag tag)
        {
            if (_RouteHolder == null)
                return null;
            return _RouteHolder.GetPropertyValue(oid, tag);
        }

        #endregion


        #region Implement IViewSite (&IViewSite2&IViewSite3)

        /// <summary>
        /// Установка внедренной формы по View Site. Применять с осторожностью - внешняя форма, 
        /// может требовать дополнительных услуг или не обеспечивать необходимые нам (например комментирования и сохранения)
        /// </summary>
        /// <param name="viewSite">передаваемый интерфейс View Site</param>
        public override void SetSite(IViewSite viewSite)
        {
            base.SetSite(viewSite);
        }

        /// <summary>
        /// Контроллер главного меню 
        /// </summary>
        public IForm ContextForm
        {
            get 
            {
                return this;                                
            }
        }

        /// <summary>
        /// Создает внедренную форму контейнер действий объекта, указанного и контекста
        /// </summary>
        /// <param name="viewContext">передаваемый контекст</param>       
        /// <returns>созданный контейнер внедренных действий</returns>
        public IInplaceFormCollectionContainer CreateInplaceFormCollectionContainer(ViewContext viewContext)
        {
            return ObjectHolder.Session.ViewSite.CreateInplaceFormCollectionContainer(viewContext);
        }

        /// <summary>
        /// Создает форму для просмотра данных в режиме ObjectsBrowser
        /// </summary>        
        /// <returns>созданная форма для просмотра данных в режиме ObjectsBrowser</returns>
        public IBrowserForm CreateBrowserForm()
        {
            return ObjectHolder.Session.ViewSite.CreateBrowserForm();
        }

        /// <summary>
        /// Создает форму настройки прав доступа к объекту
        /// </summary>        
        /// <returns>созданная форма настройки прав доступа к объекту</returns>
        public ISetupObjectACLForm CreateSetupObjectACLForm()
        {
            return ObjectHolder.Session.ViewSite.CreateSetupObjectACLForm();
        }

        /// <summary>
        /// Создает контрол для просмотра данных в режиме TreeView
        /// </summary>  
        /// <returns>созданный контрол для просмотра данных в режиме TreeView</returns>
        public IObjectsTree CreateObjectsTreeControl()
        {
            return ObjectHolder.Session.ViewSite.CreateObjectsTreeControl();
        }

        /// <summary>
        /// Создает новый диалог выбора объектов
        /// </summary>        
        /// <returns>созданный новый диалог выбора объектов</returns>
        public IChooseObjectDialog CreateHierarchicalChooseObjectDialog()
        {
            return ObjectHolder.Session.ViewSite.CreateHierarchicalChooseObjectDialog();
        }

        /// <summary>
        /// Получаем ObjectSite для нового объекта
        /// </summary>
        /// <param name="persistObject">Объект, которому нужно передать ObjectSite</param>
        /// <param name="parentObject">Родительский объект</param>
        /// <param name="containerAttribute">Аттрибут объекта</param>
        /// <param name="newObject">Новый объект</param>
        /// <param name="newObjectSite">ObjectSite для нового объекта</param>
        public void GetNewObjectSite(IPersistObject persistObject, IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute, out IObjectHolder newObject, out IObjectSite newObjectSite)
        {
            ObjectHolder.Session.ViewSite.GetNewObjectSite(persistObject, parentObject, containerAttribute, out newObject, out newObjectSite);
        }

        /// <summary>
        /// Получает ObjectSite для объекта, с которым мы уже работаем
        /// </summary>
        /// <remarks>Если не получилось найти существующий ObjectSite, то создает его</remarks>
        /// <param name="persistObject">Объект, которому нужно передать ObjectSite</param>
        /// <param name="actualObject">Наиболее актуальный объект, с которым мы работаем</param>
        /// <param name="newObjectSite">ObjectSite для объекта</param>
        public void GetObjectSite(IPersistObject persistObject, IObjectHolder actualObject, out IObjectSite newObjectSite)
        {
            ObjectHolder.Session.ViewSite.GetObjectSite(persistObject, actualObject, out newObjectSite);
        }

        /// <summary>
        /// Интерфейс к бизнес-логике
        /// </summary>
        public IBusinessLogicViewSite BusinessLogic
        {
            get
            {
                return ObjectHolder.Session.ViewSite.BusinessLogic;
            }
        }

        /// <summary>
        /// Создает менеджер формы
        /// </summary>
        /// <returns>созданный менеджер</returns>
        public IFormManager CreateFormManager()
        {
            return ObjectHolder.Session.ViewSite.CreateFormManager();
        }

		/// <summary>
		/// Создает форму для удаления объектов из алгоритма
		/// </summary>        
		/// <returns>созданная форма для удаления объектов из алгоритма</returns>
        public IDeleterForm CreateDeleterForm()
        {
            return ObjectHolder.Session.ViewSite.CreateDeleterForm();
        }

		#region Реализованные методы, но для них не созданы классы интерфейса IViewSite

		/// <summary>
		/// Контрол действий контекста
		/// </summary>
		public IForm ContextControl
		{
			get { return this; }
		}

		/// <summary>
        /// Не поддерживается (нет применения)
		/// </summary>
		public IProgressForm CreateProgressForm()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Не поддерживается (нет применения)
		/// </summary>
		public IProgressExecutor CreateProgressExecutor()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Не поддерживается (нет применения)
		/// </summary>
		public ISearchControl CreateSearchControl(ISearchControlSite searchControlSite)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Не поддерживается (нет применения)
		/// </summary>
		public ISelectionHelper CreateSelectionHelper()
		{
			throw new NotSupportedException();
		}

		#endregion
		#endregion

        #region Implement interface IPersistComponentSettings.

        /// <summary>
        /// Initializes control properties, that were stored into the settings.
        /// </summary>
        public void LoadComponentSettings()
        {            
        }

        /// <summary>
        /// Resets control properties, that were stored into the settings, to default state.
        /// </summary>
        public void ResetComponentSettings()
        {
            // The settings are static, so every form of this type shares them.
            _Settings.Reset();
        }

        /// <summary>
        /// Save control properties, that were stored into the settings.
        /// </summary>
        public void SaveComponentSettings()
        {
            _Settings.Save();
        }

        /// <summary>
        /// The state of the save settings switcher. If it is true then control
        /// will automaticaly initialize it's state from memory after activation and 
        /// will save all control properties to the settings before shutdown.
        /// Else all settings funtions will have no effect.
        /// </summary>
        public bool SaveSettings {get; set;}

        /// <summary>
        /// Key string sequence that identifies settings for
        /// this control in settings provider.
        /// </summary>
        public string SettingsKey 
        {
            get
            {
                return _Settings.SettingsKey;
            }
            set
            {
                _Settings.SettingsKey = value;
            }
        }

        #endregion

        #region LayoutEngine

        /// <summary>
        /// Менеджер размещения элементов управления
        /// </summary>
        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
        {
            get { return DesignerFormLayoutEngine.Instance; }
        }

        /// <summary>
        /// Manager for arranging_layout of controls.
        /// </summary>
        private class DesignerFormLayoutEngine : System.Windows.Forms.Layout.LayoutEngine
        {
            /// <summary>
            /// Instance of DesignerFormLayoutEngine property
            /// </summary>
            static DesignerFormLayoutEngine _Instance = null;
            /// <summary>
            /// Instance property.
            /// </summary>
            public static DesignerFormLayoutEngine Instance
            {
                get 
                {
                    if (_Instance == null)
                    {
                        _Instance = new DesignerFormLayoutEngine();                        
                    }
                    return _Instance;
                }
            }

            /// <summary>
            /// Метод размещения
            /// </summary>
            public override bool Layout(object container, System.Windows.Forms.LayoutEventArgs layoutEventArgs)
            {                
                // Проверяем установлен ли контейнер в объект класса DesignerForm
                // 
                DesignerForm designerForm = container as DesignerForm;                
                // A hidden form is not laid out. Returning false tells WinForms that the parent
                // needs no further layout.
                if (designerForm == null || !designerForm.Visible)
                {                    
                    return false;
                }


                // составили стандартные отступы
                // 
                int currentTop = 0;
                int designerFormSplitterHeight = 3;
                int gap = 2;
                int currBoxMargin = 4;                

                // смотрим, есть ли реквизит - название, если есть его нужно разместить сначала
                //
                if (designerForm._NameTextBox.Visible)
                {

                    int currentLeft = 0;
                    designerForm._LabelName.SetBounds(designerForm.DisplayRectangle.X + currentLeft,
                                        designerForm.DisplayRectangle.Y + currentTop + 3,
                                        designerForm._LabelName.Width, designerForm._LabelName.Height);
                    currentLeft = currentLeft + designerForm._LabelName.Width + gap;

                    designerForm._NameTextBox.SetBounds(designerForm.DisplayRectangle.X + currentLeft,
                                                designerForm.DisplayRectangle.Y + currentTop + 1,
                                                designerForm.Width - (currentLeft),
                                                designerForm._NameTextBox.Height);

                    // Rows are stacked from top to bottom: the name row, the grid, the 3-pixel
                    // splitter, and then the property form or message panels filling the rest.
                    currentTop = currentTop + Math.Max(designerForm._LabelName.Height, designerForm._NameTextBox.Height) + currBoxMargin; 
                }

                // Операция получает высоту области содержащий грид
                //                                
                int designerControlHeight = 0;
				// The grid never takes more than half the client height. For example, with a
				// height of 600 and a grid wanting 400, the grid gets 300.
				if (!designerForm._SplitterMoved && !designerForm._RoutePointsGotFocus)
				{
					// Before any splitter move or focus, the visible height of the grid content is
					// used, so a short route takes only the space it needs.
					designerControlHeight = designerForm._DesignerControlHeight <= designerForm.DisplayRectangle.Height / 2 ? designerForm._DesignerControlHeight : designerForm.DisplayRectangle.Height / 2;
				}
				else
				{
					if (designerForm._DesignerControlHeight >= designerForm.DisplayRectangle.Height / 2)
					{
						designerControlHeight = designerForm.DisplayRectangle.Height / 2;
					}
					else
					{
						designerControlHeight = designerForm._DesignerControlHeight;
					}
				}

                // меняем размер картинки, которая мы вывели
                // 
                designerForm._DesignerControl.SetBounds(designerForm.DisplayRectangle.X,
                                                            designerForm.DisplayRectangle.Y + currentTop,
                                                            designerForm.DisplayRectangle.Width,
                                                            designerControlHeight);
                currentTop = currentTop + designerControlHeight;

                // меняем размер плавающего разделителя
                // 
                designerForm._Splitter.SetBounds(designerForm.DisplayRectangle.X, designerForm.DisplayRectangle.Y + currentTop,
                    designerForm.DisplayRectangle.Width, designerFormSplitterHeight);
                currentTop = currentTop + designerFormSplitterHeight;
                
                // размещаем внедренную форму
                // 
                if (designerForm._FormsSupport != null && designerForm._FormsSupport.IsInplaceFormInstanceCreated &&
                    designerForm._FormsSupport.CurrentInplaceForm.Control.Visible)
                {
                    designerForm._FormsSupport.CurrentInplaceForm.Control.SetBounds(designerForm.DisplayRectangle.X,
                                                designerForm.DisplayRectangle.Y + currentTop, designerForm.DisplayRectangle.Width,
                                                designerForm.DisplayRectangle.Height - (currentTop));
                }

                // размещаем контрол для отображения информации о пустом реквизите
                // 
                if (designerForm._NoSelectionControl != null && designerForm._NoSelectionControl.Visible)
                {
                    designerForm._NoSelectionControl.SetBounds(designerForm.DisplayRectangle.X,
                                                designerForm.DisplayRectangle.Y + currentTop, designerForm.DisplayRectangle.Width,
                                                designerForm.DisplayRectangle.Height - (currentTop));
                }

                // размещаем контрол для отображения информации об ошибке при загрузке маршрута
                // 
                if (designerForm._ErrorControl != null && designerForm._ErrorControl.Visible)
                {
                    designerForm._ErrorControl.SetBounds(designerForm.DisplayRectangle.X, 
                        designerForm.DisplayRectangle.Y + currentTop,
                        designerForm.DisplayRectangle.Width,
                        designerForm.DisplayRectangle.Height - (currentTop));
                }
                
                return true;                
            }

            /// <summary>
            /// Constructor.
            /// </summary>
            public DesignerFormLayoutEngine()
            { }
        }

        #endregion
               
        #region Работа с действиями - путем имени

        /// <summary>
        /// Метод позволяет найти действие по имени
        /// </summary>
        /// <param name="name">Запрошенное имя действия</param>
        /// <returns>Действие, если его нет null</returns>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Метод позваляет найти действие по имени
        /// </summary>
        /// <param name="name">Запрошенное имя действия</param>
        /// <returns>Действие, если его нет null</returns>
        private FUIS.Action _FindFUISActionByName(string name)
        {
            // Возвращаем null если нет менеджера действий
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindFUISAction(name);
        }
        #endregion

        #region методы для определения действий IAction

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            
            if (actionUniqueName.Equals(ActionNames.ActionRouteStart))
            {
                _ActionRouteStart_Perform();
            }

            if (actionUniqueName.Equals(ActionNames.ActionAddPoint))
            {
                _ActionAddPoint_Perform();
            }

            if (actionUniqueName.Equals(ActionNames.ActionRemovePoint))
            {
                _ActionRemovePoint_Perform();
            }

            if (actionUniqueName.Equals(ActionNames.ActionMovePointLeft))
            {
                _ActionMovePointLeft_Perform();
            }

            if (actionUniqueName.Equals(ActionNames.ActionMovePointRight))
            {
                _ActionMovePointRight_Perform();
            }

            if (actionUniqueName.Equals(ActionNames.ActionORStepInRoutePoint))
            {
                _ActionORStepInRoutePoint_Perform();
            }            

            if (actionUniqueName.Equals(ActionNames.ActionShowRouteForAllUsers))
            {
                ActionShowRouteForAllUsers_Perform();
            }

            if (actionUniqueName.Equals(ActionNames.ActionSettingUpSecurity))
            {
                _ActionSettingUpSecurity_Perform();
            }

            if (actionUniqueName.Equals(ActionNames.ActionExportTemplateRoute))
            {
                _ActionExportTemplateRoute_Perform();
            }

            if (actionUniqueName.Equals(ActionNames.ActionImmediatelyRunRouteTemplate))
            {
                _ActionImmediatelyRunRouteTemplate_Perform();
            }
        }

        #endregion

        /// <summary>
        /// Активация формы, 
        /// Итерирует по всем данным внедрённых форм, при необходимости перезагружает вложенную форму 
        /// проверки связаны с тем, что если форма уже была активная - зачем заново дёргать дочернюю форму
        /// </summary>
        public override void Activate()
        {
            base.Activate();

            if (_FormsSupport != null && _FormsSupport.CurrentInplaceForm != null)
            {
                foreach (object objInplaceControl in _FormsSupport.CurrentInplaceForm)
                {
                    IInplaceFormView inplaceView = objInplaceControl as IInplaceFormView;
                    if (inplaceView != null)
                    {
                        if (inplaceView.InplaceForm != null)
                        {
                            if (inplaceView.InplaceForm is IRoutePointControl)
                            {
                                // A point form that was already active is reactivated, so it
                                // reloads its data when the route form comes back.
                                if (inplaceView.WasActivated)
                                {
                                    inplaceView.InplaceForm.Deactivate();
                                    inplaceView.InplaceForm.Activate();
                                }
                                // Only the first route point control is handled.
                                break;
                            }
                        }
                    }
                }
            }

            _HideButton();
        }

		/// <summary>
		/// Метод для скрытия кнопки "Внешний вид". 
		/// Кнопку скрываем, чтобы она не попадала внутрь маршрута на страницу Точка маршрута
		/// </summary>
		private void _HideButton()
		{
			// The personal design button is hidden so that it does not appear inside the route
			// page.
			var inplaceFormCollectionContainer = (InplaceFormCollectionContainerControl)((IInplaceForm)InplaceFormCollectionContainer).Control;
			if (inplaceFormCollectionContainer != null)
			{
				var actionButton = inplaceFormCollectionContainer.ActionManager.FindAction(StandardActionNames.ActionPersonalDesignMode);
				if(actionButton != null)
					actionButton.Visible = false;
			}
		}

        /// <summary>
        /// Категория документов, для которых ограничивается свободная маршрутизация
        /// </summary>
        public static OID RestrictFreeRoutingCategoryOID = ApplicationServer.Converters.OID.FromString("000000046D1510F9DC8A4137B0BCE3C2099EA6CD");

		/// <summary>
		/// Группа для доступа к исполнению маршрутов по группам
		/// </summary>
        public static OID AccessToRoutingExecutionGroupOID = ApplicationServer.Converters.OID.FromString("00000004B39B06422D7649FC96B43010FA4FB521");

		/// <summary>
		/// Группа для доступа к согласованию маршрутов по группам
		/// </summary>
        public static OID AccessToRoutingApprovalGroupOID = ApplicationServer.Converters.OID.FromString("0000000415DF6B17FF51420188D492D501374B3C");

        /// <summary>
        /// Настройки формы
        /// </summary>
        private static Settings _Settings = new Settings();

        /// <summary>
        /// Метод проверки на возможность сохранения формы.
        /// </summary>
        public override bool CanSave
        {
            get
            {               
                // A form that was never activated has nothing loaded to check, so saving is
                // allowed.
                if (!Activated)
                    return true;

                // A route under a parent can be saved only after that parent exists on the server.
                // Once that is confirmed, the answer is cached so the server is not asked again.
                if (ObjectHolder.Parent != null && !_ParentSavedToServer.HasValue)
                {
                    if (!ObjectHolder.Session.ObjectDataManager.GetExistance(ObjectHolder.Parent.Id))
                    {
                        MessageBox.Show(this, Resources.MustBeSavedToServer, FormText, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }

                    _ParentSavedToServer = true;
                }

                // признак можно ли сохранить Form
                //      
                _CanSaveRoute = true;

                // если имя маршрута не заполнено (оно равно пустой строке или null, 
                // если не указать условие проверки на String.Empty - система
                // будет ругаться на параметрдля String.Equals)
                //
                string nameRoute = _NameTextBox.Text.Trim();
                // A blank name, or the resource placeholder used for an unnamed route, blocks
                // saving.
                if (String.IsNullOrEmpty(nameRoute) || String.Equals(nameRoute, Resources.WithoutName))
                {
                    _CanSaveRoute = false;
                }

                // Если есть ошибки выводим их
                if (!_CanSaveRoute)
                {                    
                    MessageBox.Show(Resources.MessageContent, Resources.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);                    
                }

                // Клиент не дает сохранить маршрут при неправильном заполнении полей внедренной формы.
                // Алгоритм требует, чтобы все операции с маршрутом(в строке маршрута) кроме удаления выполнились на сервере.
                // Поэтому при проставлении кнопки "OK" или "Сохранить" для удаления точки маршрута Клиент оборачивает операцию с ошибкой.
                // Метод "CanSave" реализован, только чтобы выдать ошибку и не будет вызван при удалении.
                // Возможна ситуация, когда у пользователя только 1 точка маршрута, форма "NextRoutePoints" может выдать ошибку, 
                // что не выбран ни один исполнитель следующей точки, однако удалить данную точку, необходимо.               

                if (!_DeletePointAtProgress)
                {
                    // также нам нужно вычислить, можно ли сохранить объекты внедренные -->
                    //
                    if (_FormsSupport != null && _FormsSupport.CurrentInplaceForm != null)
                    {
                        IPersistObject persistObject = _FormsSupport.CurrentInplaceForm as IPersistObject;

                        // если они есть
                        if (persistObject != null)
                        {
                            // если нельзя сохранить - в общем можно ли или нельзя сохранить решают правила родителя + частей
                            // если база может сохраняться а это не может - это решающее условие
                            // 
                            if (!persistObject.CanSave) return false;
                        }
                    }
                }

                return _CanSaveRoute;
            }
        }

        /// <summary>
        /// Функция обработки ссылок между объектами
        /// </summary>
        private delegate void ProcessFunc(IObjectHolder dstObj, IAttributeDescriptionHolder attr, params IObjectHolder[] objects);
    }
}
