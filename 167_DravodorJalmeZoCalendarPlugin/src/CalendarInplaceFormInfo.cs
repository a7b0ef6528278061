/*
 * Describes the calendar form to the plugin framework: it reports the inplace context, a low
 * priority, a localized name and description, one category and a help identifier, and it creates
 * CalendarInplaceForm instances on request. Its command list joins the framework's default form
 * actions with four calendar commands for computing holidays and for adding, editing and deleting
 * events. Each property is computed on every read. The class has no fields, so all instances give
 * the same answers and share no state.
 */
namespace Dravodor.JalmeZo.Calendar.Plugin
{
    /// <summary>
    /// Интерфейс (надстройка) формы, которая может работать в двух режимах: inplace или внешняя форма
    /// </summary>
    public class CalendarInplaceFormInfo : Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo,
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo,
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ICommandsInfo,
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfoOnlineHelp
    {
        #region IFormInfo Members

        /// <summary>
        /// Получает категорию плагина 
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext Context
        {
            get
            {
                // The form is offered in the inplace context.
                return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext.Inplace;
            }
        }

        /// <summary>
        /// Приоритет интерфейса формы
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            get
            {
                // A constant value that depends on no calendar data or instance state.
                return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.Low;
            }
        }

        /// <summary>
        /// Создает экземпляр интерфейса формы
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm CreateInstance()
        {
            // Every call builds a new, separate form and nothing is cached, so each caller owns
            // the instance it receives.
            return new CalendarInplaceForm();
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo Clone()
        {
            throw new System.Exception("not expected");
        }

        #endregion

        #region IPropertiesPlugin Members

        /// <summary>
        /// Иконка формы
        /// </summary>
        public System.Drawing.Image Icon
        {
            // No icon is supplied; the property always yields null.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Уникальное имя интерфейса формы
        /// </summary>
        public string UniqueName
        {
            get
            {
                // Taken from the form class's own UniqueName member, so this description and the
                // form it creates report the same identifier.
                return CalendarInplaceForm.UniqueName;
            }
        }

        /// <summary>
        /// Человекопонятное имя интерфейса формы
        /// </summary>
        public string Name
        {
            get
            {
                // Name and Description both come from the localized resources rather than from
                // literals.
                return Resources.ActingCalendarFormName;
            }
        }

        /// <summary>
        /// Описание интерфейса формы
        /// </summary>
        public string Description
        {
            get
            {
                return Resources.ActingCalendarDescription;
            }
        }

        /// <summary>
        /// Категории плагина
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                // A fresh one-element array on each read, so a caller that changes it cannot alter
                // what later callers see.
                return new string[1] { "JalmeZo.Business logic.Calendar" };
            }
        }

        /// <summary>
        /// Возвращает атрибуты для категории плагина
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null, not an empty array, for any category name, including the one listed in
            // CategoryNames.
            return null;
        }

        /// <summary>
        /// Получает URL справки
        /// </summary>
        public string URL
        {
            get
            {
                // A fixed help identifier, returned exactly as written; nothing in the class
                // builds or checks it.
                return "0000000424E203F28520446CB1AFBC8C7C6C46C3";
            }
        }

        #endregion

        #region ICommandsInfo Members

        /// <summary>
        /// Информация о командах, которые поддерживает интерфейс формы
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            // Built anew on every read. The default actions come first, followed by the holidays,
            // add, edit and delete commands in that order.
            get
            {
                ///Добавим команды на созддание события, редактирование события и удаление события
                System.Collections.Generic.List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo> actionInfos = new System.Collections.Generic.List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();

                //добавляем дефолтные команды формы
                actionInfos.AddRange(ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);

                //Команда автоматического расчета праздничных дней на основе вычисления выходных дней
                Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo calculateHolidaysAction = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo(CalendarInplaceForm.ActionCalculateHolidaysName,
                        Resources.CalculateHolidaysButtonName,
                        Resources.CalculateHolidaysButtonName,
                        Resources.CalendarAction,
                        3,
                        System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                        true,
                        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                        null,
                        true,
                        System.Windows.Forms.Shortcut.None,
                        -1);
                // The first argument is the command key declared on CalendarInplaceForm, and both
                // text arguments repeat one resource string. The remaining arguments show the
                // command with image and text under the standard File menu, with no keyboard
                // shortcut.
                actionInfos.Add(calculateHolidaysAction);

                // The add, edit and delete commands below use the same argument layout. Only the
                // key, the text, the image resource and the numeric argument change; that number
                // runs 4, 5 and 6 after the holidays command's 3.
                Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo addEventInCalendarAction = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo(CalendarInplaceForm.ActionAddEventInCalendarName,
                    Resources.CreateEvent,
                    Resources.CreateEvent,
                    Resources.CalendarActionAddEvent,
                    4,
                    System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    System.Windows.Forms.Shortcut.None,
                    -1);
                actionInfos.Add(addEventInCalendarAction);

                Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo editEventInCalendarAction = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo(CalendarInplaceForm.ActionEditEventInCalendarName,
                    Resources.EditEvent,
                    Resources.EditEvent,
                    Resources.CalendarActionEditEvent,
                    5,
                    System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    System.Windows.Forms.Shortcut.None,
                    -1);
                actionInfos.Add(editEventInCalendarAction);

                Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo deleteEventAction = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo(CalendarInplaceForm.ActionDeleteEventInCalendarName,
                    Resources.DeleteEvent,
                    Resources.DeleteEvent,
                    Resources.CalendarActionDeleteEvent,
                    6,
                    System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    System.Windows.Forms.Shortcut.None,
                    -1);
                actionInfos.Add(deleteEventAction);

                // ToArray copies the list, so each caller gets its own array.
                return actionInfos.ToArray();
            }
        }

        #endregion
    }
}
