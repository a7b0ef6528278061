using JalmeZo.Web.Extenders;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Routes.Models.RoutePoint;
using JalmeZo.Web.SimpleControls.Model;


namespace JalmeZo.Web.Routes.Models.Execution
{

    /// <summary>
    /// Route point form model for the execution step. The agree button reads as a report, the
    /// reject button is never shown, and task type choices are limited to three types.
    /// </summary>
    public class ExecutionRoutePoint : BaseRoutePoint
    {
        /// <summary>
        /// Контрол с видом задания на исполнение
        /// </summary>
        private SimpleControlSettings _ExecutionTaskTypeFieldSettings;
        /// <summary>
        /// Название кнопки подтвержения точки маршрута, используется для вывода на форму
        /// </summary>
        public override string AgreeButtonCustomText
        {
            get { return Resources.Report; }
        }

        /// <summary>
        /// Картинка для кнопки подтвержения точки маршрута, используется для вывода на форму
        /// </summary>
        public override string AgreeButtonCustomImage
        {
            get { return "AcceptTask_16x16.png"; }
        }
        /// <summary>
        /// Получает текст кнопки для сообщения о выполнении.
        /// </summary>
        /// <value>Текст для кнопки сообщения о выполнении.</value>
        public override string CloseButtonCustomText
        {
            // When the report date is empty the close button offers to cancel the point; otherwise
            // it offers to close it.
            get { return _GetPropertyBoolValue("IsEmptyReportDate") ? Resources.CancelPoint : Resources.ClosePoint; }
        }

        /// <summary>
        /// Видимость кнопки отклонения точки маршрута, в точках маршрута 
        /// с изменяемым временем выполнения она всегда скрыта
        /// </summary>
        public override bool IsNotAgreeButtonVisible
        {
            // Always false, so this point never shows a reject button, whatever the base class
            // would decide.
            get { return false; }
        }

        /// <summary>
        /// Контрол с видом задания на исполнение
        /// </summary>
        public override SimpleControlSettings TaskTypeFieldSettings
        {
            get
            {
                // The settings are built once and cached, so the restriction below is applied only
                // on the first read for this instance.
                if (_ExecutionTaskTypeFieldSettings == null)
                {
                    _ExecutionTaskTypeFieldSettings = base.TaskTypeFieldSettings;
                    // The restriction is set only when the base settings are an object reference
                    // editor; any other control type is returned without a restriction.
                    var settings = _ExecutionTaskTypeFieldSettings as ObjectReferenceEditControlSettings;
                    if (settings != null)
                    {
                        // The 1 joins the three equality conditions with OR, and each 4 marks an
                        // equality test. The picker then offers only Examination, Execution and
                        // ExecutionAutoClose task types.
                        var tableRestrictionHelper = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(1, //OR
                          new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(
                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID,
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Examination,
                            4), //EQ
                          new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(
                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID,
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Execution,
                            4),//EQ
                           new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(
                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID,
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.ExecutionAutoClose,
                            4)//EQ
                        );
                        // The restriction is stored as a script string on the settings object,
                        // which is the shared cached instance.
                        settings.Restriction = tableRestrictionHelper.GetTableRestriction().ToJSString(); 
                    }
                }
                // May be null if the base class returns null; the null check above then rebuilds
                // on every read.
                return _ExecutionTaskTypeFieldSettings;
            }
        }
    }
}
