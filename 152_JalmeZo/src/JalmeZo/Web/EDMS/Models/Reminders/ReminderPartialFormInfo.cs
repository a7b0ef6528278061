/*
 * Describes the reminder partial form to the form framework: its view path, placement and order,
 * display name, icon, the category it applies to, and the controller created for it. It also holds
 * the property names under which ReminderControlHelper reads reminder values from the partial form
 * model, all keyed by this type's full name. It also names the document card partial form that
 * this form overrides.
 */
using System;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.EDMS.Models.Resolution;
using JalmeZo.Web.Controllers;

namespace JalmeZo.Web.EDMS.Models.Reminders
{
    public class ReminderPartialFormInfo : IPartialFormInfo, IFormInfoOverride
    {
        #region Properties

        /// <summary>
        /// The type's full name serves as the form key. UniqueName returns it, and the helper
        /// passes it with every property lookup.
        /// </summary>
        public static string FormUniqueName = typeof(ReminderPartialFormInfo).FullName;


        /*Reccurens Property*/
        public static string TypeOfRecurrentPropertyName = "TypeOfRecurrent";
        public static string IsOnceTypePropertyName = "IsOnceType";
        public static string IsDailyTypePropertyName = "IsDailyType";
        public static string IsWeeklyTypePropertyName = "IsWeeklyType";
        public static string IsMonthlyTypePropertyName = "IsMonthlyType";
        public static string IsQuarterTypePropertyName = "IsQuarterType";
        public static string IsYearlyTypePropertyName = "IsYearlyType";
        public static string IsPeriodInDaysTypePropertyName = "IsPeriodInDaysType";
        public static string StartTimePropertyName = "StartTime";
        public static string OnceStartDateProperyName = "OnceStartDate";
        public static string DailyStartDateProperyName = "DailyStartDate";
        public static string DayOfWeekPropertyName = "DayOfWeek";
        public static string MonthOfYearPropertyName = "MonthOfYear";
        public static string NextStartTimePropertyName = "NextStartTime";
        
        public static string FinishTimePropertyName = "FinishTime";
        /// <summary>
        /// Name the finish-time control is bound to, kept separate from FinishTime, which holds the
        /// stored value used for the control's initial display.
        /// </summary>
        public static string FinishTimeControlPropertyName = "FinishTimeControl";

        public static string ActivePropertyName = "Active";
        public static string LinkedDocumentPropertyName = "LinkedDocument";

        public static string GroupSendBehalfExistsPropertyName = "GroupSendBehalfExists";
        public static string ViseExistsPropertyName = "ViseExists";
        public static string RecipientsPropertyName = "Recipients";

        public static string TypeOfTaskPropertyName = "TypeOfTask";

        public static string TermInDaysPropertyName = "TermInDays";
        public static string ContentPropertyName = "Content";

        #endregion

        #region IPartialFormInfo (Members)

        public string URL { get { return "~/Views/Reminders/_ReminderControl.cshtml"; } }

        public PositionEnum Position { get { return PositionEnum.Top; } }

        public int PositionIndex { get { return 1; } }

        public string Name
        {
            get { return Models.Reminders.Resources.ReminderPartialFormName; }
        }

        public string Description { get { return String.Empty; } }

        public string UniqueName { get { return FormUniqueName; } }

        public string Icon
        {
            get
            {
                return "/Content/Temp/JalmeZo.Web.EDMS.Content.Images.Reminder_16x16.png";
            }
        }

        /// <summary>
        /// Same category name that ReminderControlHelper looks up to build the recipients control.
        /// </summary>
        public string[] CategoryNames { get { return new[] { "JalmeZo.EDMS.Reminder" }; } }

        /// <summary>
        /// Returns a new controller on each call, handing it this info, the application controller
        /// and the form model.
        /// </summary>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, JalmeZo.Web.Models.PartialFormModel partialFormModel)
        {
            return new ReminderPartialObjectController(this, applicationController, partialFormModel);
        }

        #endregion

        #region IFormInfoOverride (Members)
        public string[] OverridenFromsUniqueNames
        {
            // Full type name of the document card partial form that this reminder form is declared
            // to override.
            get { return new[] { "JalmeZo.Web.DocumentCard.Models.DocumentCard.DocumentCardPartialFormInfo" }; }
        }

        #endregion
    }
}
