using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Routes.Models.RoutePoint;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.Routes.Models.Execution
{

  /// <summary>
  /// Класс для инициализации формы "Точка маршрута - Исполнение" 
  /// </summary>
  public class ExecutionRoutePointPartialObjectController : BaseRoutePointPartialObjectController
    {

        /// <summary>
        /// Создать объект PartialFormController 
        /// </summary>
        /// <param name="formInfo"></param>
        /// <param name="ApplicationController"></param>
        /// <param name="partialFormModel"></param>
        public ExecutionRoutePointPartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo,ApplicationController,partialFormModel)
        {
            // Marks this controller as the execution variant for the base class logic.
            _IsExecution = true;
        }

        /// <summary>
        /// Инициализирует форму
        /// </summary>
        /// <param name="routeHelper">Класс, содержащий информацию о текущей точке маршрута</param>
        protected override void _InitializeForm(WebRoutePointHelper routeHelper)
        {
            //Если это точка маршрута с текущей датой выполнения, то кнопку "Не согласен" скрываем
            //в точках с изменяемой датой данная кнопка на экране отсутствует,
            //соответственно данный код ни на что не влияет для точек с изменяемой датой
            routeHelper.IsNotAgreeButtonVisible = false;		
            
            //поскольку задание создается из бизнес-процесса, то в нем не заполняется дата выполнения, 
            //соотвественно для него используется текущая дата
            if (_PartialFormModel.JalmeZoSession.CategoriesManager.IsOrInheritedFrom(_PartialFormModel.ObjectHolder.CategoryId, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.ExaminationPoint.Category.OID) && !_PartialFormModel.IsNew && routeHelper.IsPointActive && routeHelper.IsCurrentUserExcutor && routeHelper.IsEmptyReportDate)
            {
                // Despite the variable name, the session's UTC time is converted to local time
                // before it is stored as the report date.
                DateTime utcCurrentTime = _PartialFormModel.ObjectHolder.Session.Session.UTCTime.ToLocalTime();
                // The report date is filled here because a task created by a business process has
                // no date set. This branch runs only for an existing, active examination point (or
                // a subcategory) when the current user is the executor and the date is still
                // empty.
                _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_REPORT_DATE].DateValue = utcCurrentTime;
                // The change is saved right away, so simply opening the form changes the object.
                _PartialFormModel.ObjectHolder.SaveChanges();

                // Tells the form to reload the routes grid so it shows the new report date.
                _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, "NeedReloadRoutesGrid", true);
            }
            else
            {
                // The base initialisation runs only when the report date was not stamped; the
                // stamping branch skips it.
                base._InitializeForm(routeHelper);
            }
        }
    }
}
