using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Attributes = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema.Library.Attributes;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    /// <summary>
    /// Элемент настроек для совместного использования с "Менеджером маршрутов" для назначения
    /// маршрутам опций по отображению содержимого документов в заданиях.
    /// </summary>
    internal partial class TaskContentFromDocumentControl : UserControl, IRouteManagementSettingsControl
    {
        /// <summary>
        /// Создаем элемент.
        /// </summary>
        public TaskContentFromDocumentControl()
        {
            InitializeComponent();
            _LinkLabelDontSubtTaskContent.Visible = false;
        }

        /// <summary>
        /// Форма управления, в которой находится данный элемент.
        /// </summary>
        public IRouteManagementHostForm HostForm { get; set; }

        /// <summary>
        /// Процедура вызывается когда форма управления переходит в режим редактирования
        /// объекта - в этом случае элемент должен отобразить информацию об этом объекте.
        /// </summary>
        /// <param name="objectHolder"></param>
        public void ActivateRoutine(IObjectHolder objectHolder)
        {
            // A missing holder or an absent attribute counts as false, so the check box starts
            // unchecked.
            _ContentTask = false;
            IObjectPropertyHolder prop = objectHolder[Attributes.DoNotSubstituteTheContentOfTheDocumentForTask.Tag];
            if (prop != null && prop.Exists)
                _ContentTask = prop.BoolValue;
            // Checked is set before the handler is attached, so loading the value does not report
            // a change to the host.
            _ContentTaskCheckBox.Checked = _ContentTask;
            // Shutdown removes this subscription; activating again without Shutdown in between
            // would attach the handler twice.
            _ContentTaskCheckBox.CheckedChanged += _ContentTaskCheckBox_CheckedChanged;
        }

        /// <summary>
        /// Поле установлено, если данный элемент содержит несохраненные данные.
        /// Вызывается самой формой, которая подключает ко всем своим элементам
        /// отслеживание изменения этого поля с последующим включением/выдключением кнопки 
        /// сохранения объекта.
        /// </summary>
        public bool Dirty
        {
            // Always false: changes reach the host through ProcessValueChanged instead of this
            // flag.
            get { return false; }
        }

        /// <summary>
        /// Значение флага.
        /// </summary>
        private bool _ContentTask;

        /// <summary>
        /// Значение флага изменено.
        /// </summary>
        void _ContentTaskCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Passes the last saved value together with the new one; the saved value moves only in
            // SaveCompleted.
            HostForm.ProcessValueChanged(Attributes.DoNotSubstituteTheContentOfTheDocumentForTask.Tag, _ContentTask,
              _ContentTaskCheckBox.Checked);
        }

        /// <summary>
        /// Процедура вызывается когда форма управления переходит в режим редактирования
        /// объекта после вызова успешной операции сохранения - в этом случае элемент должен запомнить
        /// данные редактируемого объекта. Процедура может не вызываться после возникновения ошибки при 
        /// попытке сохранить объект.
        /// </summary>
        public void SaveCompleted()
        {
            // Makes the value just saved the new baseline. After a failed save this may not run,
            // so the earlier value stays the reference.
            _ContentTask = _ContentTaskCheckBox.Checked;
        }

        /// <summary>
        /// Процедура вызывается когда форма управления переходит в режим редактирования
        /// объекта, в этом случае данный элемент должен заполнить редактируемый объект
        /// введенными пользователем данными.
        /// </summary>
        public void SaveRoutine()
        {
        }

        /// <summary>
        /// Процедура вызывается когда форма управления выходит из режима редактирования
        /// объекта, в том числе после варианта с сохранением объекта. В этом случае
        /// данный элемент должен освободить связанные с редактированием ресурсы.
        /// </summary>
        public void Shutdown()
        {
            _ContentTaskCheckBox.CheckedChanged -= new EventHandler(_ContentTaskCheckBox_CheckedChanged);
        }
    }
}
