using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using System.Diagnostics;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    /// <summary>
    /// Элемент настроек для совместного использования с "Менеджером маршрутов" для назначения
    /// маршрутам и группам маршругов опций по отображению и разрешению доступа к маршрутам.
    /// </summary>
    public partial class WorflowsDisplayOptionsControl : UserControl, IRouteManagementSettingsControl
    {
        /// <summary>
        /// Исходное значение опции раскрытия активных маршрутов.
        /// </summary>
        private bool _ExpandRunningWorkflows;

        /// <summary>
        /// Сессия редактируемого объекта.
        /// </summary>
        private IJalmeZoSession _Session;

        /// <summary>
        /// Создаем элемент.
        /// </summary>
        public WorflowsDisplayOptionsControl()
        {
            InitializeComponent();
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
            _ExpandRunningWorkflows = false;
            // Only the session is taken from the holder, and the holder must implement
            // ISessionHolder or the cast throws.
            _Session = ((ISessionHolder)objectHolder).Session;
            // The option is read from RoutesRoot, not from the edited object, so every route
            // shares one value.
            IPropertyValueHolder[] properties = _Session.GetObjectProperties(RoutesRoot.OID,
              new DS.TPropertyTag[] { RoutesRoot.Attributes.ExpandActiveWorkflows.Tag });
            // Index 0 is the single requested tag; an absent value keeps false.
            if (properties[0].Exists)
                _ExpandRunningWorkflows = properties[0].Property.GetbVal();
            _CheckBoxAutoExpandActiveWorkflows.Checked = _ExpandRunningWorkflows;
            // The handler is attached after Checked is set, so loading does not mark the control
            // dirty. Shutdown detaches it again.
            _CheckBoxAutoExpandActiveWorkflows.CheckedChanged += _CheckBoxAutoExpandActiveWorkflows_CheckedChanged;
        }

        /// <summary>
        /// Поле установлено, если данный элемент содержит несохраненные данные.
        /// Вызывается самой формой, которая подключает ко всем своим элементам
        /// отслеживание изменения этого поля с последующим включением/выдключением кнопки 
        /// сохранения объекта.
        /// </summary>
        public bool Dirty
        {
            get
            {
                // Compared with the baseline each time, so toggling back to the loaded value
                // clears Dirty.
                return
                    _CheckBoxAutoExpandActiveWorkflows.Checked != _ExpandRunningWorkflows;
            }
        }

        void _CheckBoxAutoExpandActiveWorkflows_CheckedChanged(object sender, EventArgs e)
        {
            // Only tells the host to re-read Dirty; the value itself is written in SaveRoutine.
            HostForm.RaiseDirtyChanged();
        }

        /// <summary>
        /// Используется в качестве ссылки на документацию.
        /// </summary>
        void _LinkLabelRoutesVisibleToALLByDefault_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Any failure while resolving or opening the help link is ignored, and an empty link
            // opens nothing.
            try
            {
                var link = HelpManager.GetHelpUrl("00000000630F6A2E3BC944509479944CCF5146CD", _Session);
                if (!string.IsNullOrEmpty(link))
                    Process.Start(link);
            }
            catch (Exception)
            {
                //NOOP
            }
        }

        /// <summary>
        /// Процедура вызывается когда форма управления переходит в режим редактирования
        /// объекта после вызова успешной операции сохранения - в этом случае элемент должен запомнить
        /// данные редактируемого объекта. Процедура может не вызываться после возникновения ошибки при 
        /// попытке сохранить объект.
        /// </summary>
        public void SaveCompleted()
        {
            // The saved value becomes the baseline, which makes Dirty false again until the next
            // change.
            _ExpandRunningWorkflows = _CheckBoxAutoExpandActiveWorkflows.Checked;
        }

        /// <summary>
        /// Процедура вызывается когда форма управления переходит в режим редактирования
        /// объекта, в этом случае данный элемент должен заполнить редактируемый объект
        /// введенными пользователем данными.
        /// </summary>
        public void SaveRoutine()
        {
            // Writes only when the value differs from the baseline, so an unchanged option costs
            // no server call.
            if (_CheckBoxAutoExpandActiveWorkflows.Checked != _ExpandRunningWorkflows)
            {
                DS.ObjectProperty property = ObjectPropertyBuilder.Create(_CheckBoxAutoExpandActiveWorkflows.Checked,
                    RoutesRoot.Attributes.ExpandActiveWorkflows.Tag);
                // Written straight through the session to RoutesRoot, not into the edited object.
                _Session.ObjectDataManager.SetProperties(RoutesRoot.OID, new DS.ObjectProperty[] { property });
            }
        }

        /// <summary>
        /// Процедура вызывается когда форма управления выходит из режима редактирования
        /// объекта, в том числе после варианта с сохранением объекта. В этом случае
        /// данный элемент должен освободить связанные с редактированием ресурсы.
        /// </summary>
        public void Shutdown()
        {
            _CheckBoxAutoExpandActiveWorkflows.CheckedChanged -= _CheckBoxAutoExpandActiveWorkflows_CheckedChanged;
        }
    }
}
