using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Attributes = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema.Library.Attributes;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    /// <summary>
    /// Элемент настроек для совместного использования с "Менеджером маршрутов" для назначения
    /// маршрутам параметра, определяющего действия, следующие после принятия отрицательного результата
    /// во всех запусках маршрутов - требуется отмена текущего или нет.
    /// </summary>
    internal partial class WorkflowCancelOnNegativeApprovalControl : UserControl, IRouteManagementSettingsControl
    {
        /// <summary>
        /// Создаем объект.
        /// </summary>
        public WorkflowCancelOnNegativeApprovalControl()
        {
            InitializeComponent();
            _LinkLabelCancelWorkflows.Visible = false;
        }

        /// <summary>
        /// Форма управления, в которой находится данный элемент.
        /// </summary>
        public IRouteManagementHostForm HostForm { get; set; }

        /// <summary>
        /// Поле установлено, если данный элемент содержит несохраненные данные.
        /// Вызывается самой формой, которая подключает ко всем своим элементам
        /// отслеживание изменения этого поля с последующим включением/выдключением кнопки 
        /// сохранения объекта.
        /// </summary>
        public bool Dirty
        {
            // Always false: this control reports changes through ProcessValueChanged, not through
            // this flag.
            get { return false; }
        }

        /// <summary>
        /// Процедура вызывается когда форма управления переходит в режим редактирования
        /// объекта - в этом случае элемент должен отобразить информацию об этом объекте.
        /// </summary>
        /// <param name="objectHolder"></param>
        public void ActivateRoutine(IObjectHolder objectHolder)
        {
            // A missing holder or an absent attribute means the cancellation demand stays on, so
            // the check box starts unchecked.
            _DoNotDemandCancelRoute = false;
            IObjectPropertyHolder prop = objectHolder[Attributes.DoNotDemandCancelRouteWithNegativeResultApproval.Tag];
            if (prop != null && prop.Exists)
                _DoNotDemandCancelRoute = prop.BoolValue;
            // The value is set before the handler is attached, so showing the stored value sends
            // nothing to the host.
            _DoNotDemandCancelRouteCheckBox.Checked = _DoNotDemandCancelRoute;
            // This subscription is undone in Shutdown; a second activation without Shutdown would
            // attach it twice.
            _DoNotDemandCancelRouteCheckBox.CheckedChanged += _DoNotDemandCancelRouteCheckBox_CheckedChanged;
        }

        /// <summary>
        /// Значение флага.
        /// </summary>
        bool _DoNotDemandCancelRoute;

        /// <summary>
        /// Значение флага c CheckBox-а.
        /// </summary>
        void _DoNotDemandCancelRouteCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The host receives the value as last saved next to the current check state; the saved
            // value changes only in SaveCompleted.
            HostForm.ProcessValueChanged(Attributes.DoNotDemandCancelRouteWithNegativeResultApproval.Tag,
                _DoNotDemandCancelRoute, _DoNotDemandCancelRouteCheckBox.Checked);
        }

        /// <summary>
        /// Процедура вызывается когда форма управления переходит в режим редактирования
        /// объекта после вызова успешной операции сохранения - в этом случае элемент должен запомнить
        /// данные редактируемого объекта. Процедура может не вызываться после возникновения ошибки при 
        /// попытке сохранить объект.
        /// </summary>
        public void SaveCompleted()
        {
            // Becomes the new baseline only after a successful save; after a failed save the
            // previous value remains the one passed to the host.
            _DoNotDemandCancelRoute = _DoNotDemandCancelRouteCheckBox.Checked;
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
            _DoNotDemandCancelRouteCheckBox.CheckedChanged -= new EventHandler(_DoNotDemandCancelRouteCheckBox_CheckedChanged);
        }

        /// <summary>
        /// Отменяем работающие маршруты по документу - больше не
        /// используем эту фишку.
        /// </summary>
        void _LinkLabelCancelWorkflows_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }
    }
}
