using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.EDMS.Models.Reminders;
using JalmeZo.Web.SimpleControls.Helpers;
using JalmeZo.Web.SimpleControls.Model;
using System;
using System.Globalization;
using System.Web.Mvc.Html;
using ReminderResources = JalmeZo.Web.EDMS.Views.Reminders.Resources;

namespace ASP
{
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPath("~/Views/Reminders/_ReminderControl.cshtml")]
    public class _Views_Reminders__ReminderControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_Reminders__ReminderControl_cshtml()
        {
        }

        public override void Execute()
        {
            ReminderControlHelper reminderControlHelper = new ReminderControlHelper(Model);

            string typeOfRecurrentDivID         = Model.Prefix + "_typeOfRecurrent";
            string onceDivID                    = Model.Prefix + "_onceDiv";
            string dailyDivID                   = Model.Prefix + "_dailyDiv";
            string dayOfWeekDivID               = Model.Prefix + "_dayOfWeek";
            string weeklyDivID                  = Model.Prefix + "_weeklyDiv";
            string monthlyDivID                 = Model.Prefix + "_monthlyDiv";
            string dayDivID                     = Model.Prefix + "_day";
            string quarterDayDivID              = Model.Prefix + "_quarterDayDiv";
            string quarterMonthDivID            = Model.Prefix + "_quarterMonthDiv";
            string dayQuarterDivID              = Model.Prefix + "_dayQuarter";
            string monthQuarterDivID            = Model.Prefix + "_monthQuarter";
            string yearlyDayDivID               = Model.Prefix + "_yearlyDayDiv";
            string yearlyMonthDivID             = Model.Prefix + "_yearlyMonthDiv";
            string dayYearlyDivID               = Model.Prefix + "_dayYearly";
            string monthYearlyDivID             = Model.Prefix + "_monthYearly";
            string periodInDaysDivID            = Model.Prefix + "_periodInDaysDiv";
            string periodInDaysDivIDID          = Model.Prefix + "_periodInDays";
            string nextStartTimeDivID           = Model.Prefix + "_nextStartTimeDiv";
            string finishTimeDivID              = Model.Prefix + "_finishTimeDiv";
            string typeOfTaskDivID              = Model.Prefix + "_typeOfTask";

            SimpleControlSettings typeOfRecurrentSettings = reminderControlHelper.TypeOfRecurrentSettings;
            SimpleControlHelper.SimpleControl(Html, typeOfRecurrentSettings);

            SimpleControlSettings dayOfWeekSettings = reminderControlHelper.DayOfWeekSettings;
            SimpleControlHelper.SimpleControl(Html, dayOfWeekSettings);

            SimpleControlSettings monthSettings = reminderControlHelper.MonthSettings;
            SimpleControlHelper.SimpleControl(Html, monthSettings);

            SimpleControlSettings typeOfTaskSettings = reminderControlHelper.TypeOfTaskSettings;
            SimpleControlHelper.SimpleControl(Html, typeOfTaskSettings);

            string buttonSaveID = Model.Prefix + "button-save";
            bool isLicense = false;
            string EDMS_Reminders = (ViewBag.JalmeZoSession as IJalmeZoSession).GetLicenseValue("EDMS_Reminders");
            bool isToBool = false;
            if (bool.TryParse(EDMS_Reminders, out isToBool) && (isToBool == true))
            {
                isLicense = true;
            }

            WriteLiteral("\t<div class=\"ReminderForm\">\r\n\t\t<div style=\"display: table; width: 100%;\">\r\n");

            WriteRowStart(null, false, ReminderResources.TypeOfReccurentText);
            WriteSelectStart(typeOfRecurrentDivID);
            if (reminderControlHelper.IsNew)
            {
                bool isFirst = true;
                foreach (var typeOfRecurrent in reminderControlHelper.TypeOfRecurrents)
                {
                    if (isFirst)
                    {
                        isFirst = false;
                        WriteOption(typeOfRecurrent.Key, typeOfRecurrent.Value, true);
                    }
                    else
                    {
                        WriteOption(typeOfRecurrent.Key, typeOfRecurrent.Value, false);
                    }
                }
            }
            else
            {
                foreach (var typeOfRecurrent in reminderControlHelper.TypeOfRecurrents)
                {
                    WriteOption(typeOfRecurrent.Key, typeOfRecurrent.Value, typeOfRecurrent.Key.CompareTo(reminderControlHelper.TypeOfRecurrent) == 0);
                }
            }
            WriteSelectEnd();

            WriteControlRow(onceDivID, true, ReminderResources.ReccurentDailyText, reminderControlHelper.OnceDatetimeControlSettings);

            WriteControlRow(dailyDivID, true, ReminderResources.ReccurentDailyText, reminderControlHelper.DailyDatetimeControlSettings);

            WriteRowStart(weeklyDivID, true, ReminderResources.DayOfweekText);
            WriteSelectStart(dayOfWeekDivID);
            WriteOption("1", ReminderResources.MondayText, reminderControlHelper.DayOfWeek == "1");
            WriteOption("2", ReminderResources.TuesdayText, reminderControlHelper.DayOfWeek == "2");
            WriteOption("3", ReminderResources.WednesdayText, reminderControlHelper.DayOfWeek == "3");
            WriteOption("4", ReminderResources.ThursdayText, reminderControlHelper.DayOfWeek == "4");
            WriteOption("5", ReminderResources.FridayText, reminderControlHelper.DayOfWeek == "5");
            WriteOption("6", ReminderResources.SaturdayText, reminderControlHelper.DayOfWeek == "6");
            WriteOption("0", ReminderResources.SundayText, reminderControlHelper.DayOfWeek == "0");
            WriteSelectEnd();

            WriteRowStart(monthlyDivID, true, ReminderResources.DayText);
            WriteSelectStart(dayDivID);
            WriteDayOptions(reminderControlHelper.DayOfWeek);
            WriteSelectEnd();

            WriteRowStart(quarterDayDivID, true, ReminderResources.DayText);
            WriteSelectStart(dayQuarterDivID);
            WriteDayOptions(reminderControlHelper.DayOfWeek);
            WriteSelectEnd();

            WriteRowStart(quarterMonthDivID, true, ReminderResources.MonthText);
            WriteSelectStart(monthQuarterDivID);
            WriteOption("1", "1", reminderControlHelper.Month == "1");
            WriteOption("2", "2", reminderControlHelper.Month == "2");
            WriteOption("3", "3", reminderControlHelper.Month == "3");
            WriteSelectEnd();

            WriteRowStart(yearlyDayDivID, true, ReminderResources.DayText);
            WriteSelectStart(dayYearlyDivID);
            WriteDayOptions(reminderControlHelper.DayOfWeek);
            WriteSelectEnd();

            WriteRowStart(yearlyMonthDivID, true, ReminderResources.MonthText);
            WriteSelectStart(monthYearlyDivID);
            WriteOption("1", ReminderResources.JanuaryText, reminderControlHelper.Month == "1");
            WriteOption("2", ReminderResources.FebruaryText, reminderControlHelper.Month == "2");
            WriteOption("3", ReminderResources.MarchText, reminderControlHelper.Month == "3");
            WriteOption("4", ReminderResources.AprilText, reminderControlHelper.Month == "4");
            WriteOption("5", ReminderResources.MayText, reminderControlHelper.Month == "5");
            WriteOption("6", ReminderResources.JuneText, reminderControlHelper.Month == "6");
            WriteOption("7", ReminderResources.JulyText, reminderControlHelper.Month == "7");
            WriteOption("8", ReminderResources.AugustText, reminderControlHelper.Month == "8");
            WriteOption("9", ReminderResources.SeptemberText, reminderControlHelper.Month == "9");
            WriteOption("10", ReminderResources.OctoberText, reminderControlHelper.Month == "10");
            WriteOption("11", ReminderResources.NovemberText, reminderControlHelper.Month == "11");
            WriteOption("12", ReminderResources.DecemberText, reminderControlHelper.Month == "12");
            WriteSelectEnd();

            WriteRowStart(periodInDaysDivID, true, ReminderResources.PeriodInDaysText);
            WriteLiteral("\t\t\t\t\t");
            Write(Html.TextBox("periodInDays", reminderControlHelper.DayOfWeek, new { @class = "JalmeZoShort form-control input-sm", id = periodInDaysDivIDID, type = "number", Min = 1, Max = (short)32767, Step = 1 }));
            WriteLiteral("\r\n\t\t\t\t\t<script type=\"text/javascript\">\r\n\t\t\t\t\t\t\t$(function () {\r\n\t\t\t\t\t\t\t\tvar $textBox = $(\"#");
            Write(periodInDaysDivIDID);
            WriteLiteral("\");\r\n\t\t\t\t\t\t\t\t$textBox.data('jalmeZoType', 'JalmeZoShort');\r\n\t\t\t\t\t\t\t\t$(\"#");
            Write(periodInDaysDivIDID);
            WriteLiteral("\").css(\"width\", \"100%\").each(function () { this.style.setProperty(\"text-align\", \"left\", \"important\"); this.style.setProperty(\"margin-right\", \"0px\", \"important\"); });\r\n\r\n\t\t\t\t\t\t\t\tdisableScrollOnNonFocusedInput($textBox);\r\n\r\n\t\t\t\t\t\t\t\treplaceNumericValue($textBox);\r\n\t\t\t\t\t\t\t});\r\n\t\t\t\t\t</script>");
            WriteRowEnd();

            WriteControlRow(nextStartTimeDivID, false, ReminderResources.StartNextTimeText, reminderControlHelper.NextStartTimeSettings);

            WriteControlRow(finishTimeDivID, false, ReminderResources.FinishTimeText, reminderControlHelper.FinishTimeSettings);

            WriteControlRow(null, false, ReminderResources.ActiveText, reminderControlHelper.ActiveSettings);

            WriteControlRow(null, false, ReminderResources.LinkedDocumentText, reminderControlHelper.LinkedDocumentSettings);

            WriteControlRow(null, false, ReminderResources.AuthorText, reminderControlHelper.AuthorFieldSettings);

            WriteControlRow(null, false, ReminderResources.SendToAuthorText, reminderControlHelper.SendToAuthorSettings);

            WriteControlRow(null, false, ReminderResources.RecipientsText, reminderControlHelper.RecipientsSettings);

            WriteRowStart(null, false, ReminderResources.TypeText);
            WriteSelectStart(typeOfTaskDivID);
            if (reminderControlHelper.IsNew)
            {
                bool isFirst = true;
                foreach (var typeOfTask in reminderControlHelper.TypeOfTasks)
                {
                    if (isFirst)
                    {
                        isFirst = false;
                        WriteOption(typeOfTask.Key, typeOfTask.Value, true);
                    }
                    else
                    {
                        WriteOption(typeOfTask.Key, typeOfTask.Value, false);
                    }
                }
            }
            else
            {
                foreach (var typeOfTask in reminderControlHelper.TypeOfTasks)
                {
                    WriteOption(typeOfTask.Key, typeOfTask.Value, typeOfTask.Key.CompareTo(reminderControlHelper.TypeOfTask) == 0);
                }
            }
            WriteSelectEnd();

            WriteControlRow(null, false, ReminderResources.DueDateText, reminderControlHelper.TermInDaysFieldSettings);

            WriteControlRow(null, false, ReminderResources.ContentText, reminderControlHelper.ContentFieldSettings);

            WriteLiteral("\t\t</div>\r\n\t</div>\r\n");

            WriteLiteral("\t<script type=\"text/javascript\">\r\n\t\t$(function () {\r\n\r\n\t\t\tif ('");
            Write(isLicense.ToString().ToLower());
            WriteLiteral("' === \"false\")\r\n\t\t\t\t$('#");
            Write(buttonSaveID);
            WriteLiteral("').hide();\r\n\r\n");

            WriteTypeCheckStart(reminderControlHelper.IsOnceType);
            WriteDisplay("\t\t\t\t", onceDivID, true);
            WriteDisplay("\t\t\t\t", nextStartTimeDivID, false);
            WriteDisplay("\t\t\t\t", finishTimeDivID, false);
            WriteLiteral("\t\t\t}\r\n");

            WriteTypeCheckStart(reminderControlHelper.IsDailyType);
            WriteDisplay("\t\t\t\t", dailyDivID, true);
            WriteLiteral("\t\t\t}\r\n");

            WriteTypeCheckStart(reminderControlHelper.IsWeeklyType);
            WriteDisplay("\t\t\t\t", weeklyDivID, true);
            WriteLiteral("\t\t\t}\r\n");

            WriteTypeCheckStart(reminderControlHelper.IsMonthlyType);
            WriteDisplay("\t\t\t\t", monthlyDivID, true);
            WriteLiteral("\t\t\t}\r\n");

            WriteTypeCheckStart(reminderControlHelper.IsQuarterType);
            WriteDisplay("\t\t\t\t", quarterDayDivID, true);
            WriteDisplay("\t\t\t\t", quarterMonthDivID, true);
            WriteLiteral("\t\t\t}\r\n");

            WriteTypeCheckStart(reminderControlHelper.IsYearlyType);
            WriteDisplay("\t\t\t\t", yearlyDayDivID, true);
            WriteDisplay("\t\t\t\t", yearlyMonthDivID, true);
            WriteLiteral("\t\t\t}\r\n");

            WriteTypeCheckStart(reminderControlHelper.IsPeriodInDaysType);
            WriteDisplay("\t\t\t\t", periodInDaysDivID, true);
            WriteLiteral("\t\t\t}\r\n\r\n");

            WriteLiteral("\t\t\t$('#");
            Write(typeOfRecurrentDivID);
            WriteLiteral("').change(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tvar oid = $(this).val();\r\n\r\n\t\t\t\t$('#informationMessage.alert-danger').hide();\r\n\t\t\t\t$('#");
            Write(buttonSaveID);
            WriteLiteral("').attr(\"disabled\", false);\r\n\r\n\t\t\t\tvar $typeOfRecurrentEditor = $('#");
            Write(typeOfRecurrentSettings.EditorControlID);
            WriteLiteral("');\r\n\r\n\t\t\t\t$typeOfRecurrentEditor.val(oid);\r\n\r\n\t\t\t\tconst index = document.getElementById(\"");
            Write(typeOfRecurrentDivID);
            WriteLiteral("\").selectedIndex;\r\n\t\t\t\tswitch (index) {\r\n");

            const string caseIndent = "\t\t\t\t\t\t";

            WriteLiteral("\t\t\t\t\tcase 0: {\r\n");
            WriteDisplay(caseIndent, onceDivID, true);
            WriteDisplay(caseIndent, dailyDivID, false);
            WriteDisplay(caseIndent, weeklyDivID, false);
            WriteDisplay(caseIndent, monthlyDivID, false);
            WriteDisplay(caseIndent, quarterDayDivID, false);
            WriteDisplay(caseIndent, quarterMonthDivID, false);
            WriteDisplay(caseIndent, yearlyDayDivID, false);
            WriteDisplay(caseIndent, yearlyMonthDivID, false);
            WriteDisplay(caseIndent, periodInDaysDivID, false);
            WriteDisplay(caseIndent, nextStartTimeDivID, false);
            WriteDisplay(caseIndent, finishTimeDivID, false);
            WriteLiteral("\t\t\t\t\t} break;\r\n");

            WriteLiteral("\t\t\t\t\tcase 1: {\r\n");
            WriteDisplay(caseIndent, onceDivID, false);
            WriteDisplay(caseIndent, dailyDivID, true);
            WriteDisplay(caseIndent, weeklyDivID, false);
            WriteDisplay(caseIndent, monthlyDivID, false);
            WriteDisplay(caseIndent, quarterDayDivID, false);
            WriteDisplay(caseIndent, quarterMonthDivID, false);
            WriteDisplay(caseIndent, yearlyDayDivID, false);
            WriteDisplay(caseIndent, yearlyMonthDivID, false);
            WriteDisplay(caseIndent, periodInDaysDivID, false);
            WriteDisplay(caseIndent, nextStartTimeDivID, true);
            WriteDisplay(caseIndent, finishTimeDivID, true);
            WriteLiteral("\t\t\t\t\t} break;\r\n");

            WriteLiteral("\t\t\t\t\tcase 2: {\r\n");
            WriteDisplay(caseIndent, onceDivID, false);
            WriteDisplay(caseIndent, dailyDivID, false);
            WriteDisplay(caseIndent, weeklyDivID, true);
            WriteDisplay(caseIndent, monthlyDivID, false);
            WriteDisplay(caseIndent, quarterDayDivID, false);
            WriteDisplay(caseIndent, quarterMonthDivID, false);
            WriteDisplay(caseIndent, yearlyDayDivID, false);
            WriteDisplay(caseIndent, yearlyMonthDivID, false);
            WriteDisplay(caseIndent, periodInDaysDivID, false);
            WriteDisplay(caseIndent, nextStartTimeDivID, true);
            WriteDisplay(caseIndent, finishTimeDivID, true);
            WriteLiteral("\t\t\t\t\t} break;\r\n");

            WriteLiteral("\t\t\t\t\tcase 3: {\r\n");
            WriteDisplay(caseIndent, onceDivID, false);
            WriteDisplay(caseIndent, dailyDivID, false);
            WriteDisplay(caseIndent, weeklyDivID, false);
            WriteDisplay(caseIndent, monthlyDivID, true);
            WriteDisplay(caseIndent, quarterDayDivID, false);
            WriteDisplay(caseIndent, quarterMonthDivID, false);
            WriteDisplay(caseIndent, yearlyDayDivID, false);
            WriteDisplay(caseIndent, yearlyMonthDivID, false);
            WriteDisplay(caseIndent, periodInDaysDivID, false);
            WriteDisplay(caseIndent, nextStartTimeDivID, true);
            WriteDisplay(caseIndent, finishTimeDivID, true);
            WriteLiteral("\t\t\t\t\t} break;\r\n");

            WriteLiteral("\t\t\t\t\tcase 4: {\r\n");
            WriteDisplay(caseIndent, onceDivID, false);
            WriteDisplay(caseIndent, dailyDivID, false);
            WriteDisplay(caseIndent, weeklyDivID, false);
            WriteDisplay(caseIndent, monthlyDivID, false);
            WriteDisplay(caseIndent, quarterDayDivID, true);
            WriteDisplay(caseIndent, quarterMonthDivID, true);
            WriteDisplay(caseIndent, yearlyDayDivID, false);
            WriteDisplay(caseIndent, yearlyMonthDivID, false);
            WriteDisplay(caseIndent, periodInDaysDivID, false);
            WriteDisplay(caseIndent, nextStartTimeDivID, true);
            WriteDisplay(caseIndent, finishTimeDivID, true);
            WriteLiteral("\t\t\t\t\t} break;\r\n");

            WriteLiteral("\t\t\t\t\tcase 5: {\r\n");
            WriteDisplay(caseIndent, onceDivID, false);
            WriteDisplay(caseIndent, dailyDivID, false);
            WriteDisplay(caseIndent, weeklyDivID, false);
            WriteDisplay(caseIndent, monthlyDivID, false);
            WriteDisplay(caseIndent, quarterDayDivID, false);
            WriteDisplay(caseIndent, quarterMonthDivID, false);
            WriteDisplay(caseIndent, yearlyDayDivID, true);
            WriteDisplay(caseIndent, yearlyMonthDivID, true);
            WriteDisplay(caseIndent, periodInDaysDivID, false);
            WriteDisplay(caseIndent, nextStartTimeDivID, true);
            WriteDisplay(caseIndent, finishTimeDivID, true);
            WriteLiteral("\t\t\t\t\t} break;\r\n");

            WriteLiteral("\t\t\t\t\tcase 6: {\r\n");
            WriteDisplay(caseIndent, onceDivID, false);
            WriteDisplay(caseIndent, dailyDivID, false);
            WriteDisplay(caseIndent, weeklyDivID, false);
            WriteDisplay(caseIndent, monthlyDivID, false);
            WriteDisplay(caseIndent, quarterDayDivID, false);
            WriteDisplay(caseIndent, quarterMonthDivID, false);
            WriteDisplay(caseIndent, yearlyDayDivID, false);
            WriteDisplay(caseIndent, yearlyMonthDivID, false);
            WriteDisplay(caseIndent, periodInDaysDivID, true);
            WriteDisplay(caseIndent, nextStartTimeDivID, true);
            WriteDisplay(caseIndent, finishTimeDivID, true);
            WriteLiteral("\t\t\t\t\t} break;\r\n");

            WriteLiteral("\t\t\t\t}\r\n\t\t\t});\r\n\r\n");

            WriteSelectSync(dayOfWeekDivID, "dayOfWeek", "dayOfWeekEditor", dayOfWeekSettings.EditorControlID);

            WriteSelectSync(dayDivID, "dayOfWeek", "dayOfWeekEditor", dayOfWeekSettings.EditorControlID);

            WriteSelectSync(dayQuarterDivID, "dayOfWeek", "dayOfWeekEditor", dayOfWeekSettings.EditorControlID);

            WriteSelectSync(monthQuarterDivID, "month", "monthEditor", monthSettings.EditorControlID);

            WriteSelectSync(dayYearlyDivID, "dayOfWeek", "dayOfWeekEditor", dayOfWeekSettings.EditorControlID);

            WriteSelectSync(monthYearlyDivID, "month", "monthEditor", monthSettings.EditorControlID);

            WriteLiteral("\t\t\t$('#");
            Write(periodInDaysDivIDID);
            WriteLiteral("').bind('keyup mouseup', function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tvar day = $(this).val();\r\n\t\t\t\t\r\n\t\t\t\tvar $dayOfWeekEditor = $('#");
            Write(dayOfWeekSettings.EditorControlID);
            WriteLiteral("');\r\n\r\n\t\t\t\t$dayOfWeekEditor.val(day);\r\n\t\t\t});\r\n\r\n");

            WriteSelectSync(typeOfTaskDivID, "oid", "typeOfTaskEditor", typeOfTaskSettings.EditorControlID);

            WriteResetMessage(reminderControlHelper.ContentFieldSettings.EditorControlID, "').on('input', function () {", buttonSaveID);

            WriteResetMessage(reminderControlHelper.OnceDatetimeControlSettings.EditorControlID, "').change(function (){", buttonSaveID);

            WriteResetMessage(reminderControlHelper.NextStartTimeSettings.EditorControlID, "').change(function (){", buttonSaveID);

            WriteResetMessage(reminderControlHelper.DailyDatetimeControlSettings.EditorControlID, "').change(function (){", buttonSaveID);

            WriteResetMessage(reminderControlHelper.FinishTimeSettings.EditorControlID, "').change(function (){", buttonSaveID);

            WriteResetMessage(reminderControlHelper.RecipientsSettings.EditorControlID, "').change(function (){", buttonSaveID);

            WriteResetMessage(reminderControlHelper.AuthorFieldSettings.EditorControlID, "').change(function (){", buttonSaveID);

            WriteLiteral("\t\t});\r\n\t</script>\r\n");
        }

        private void WriteOption(string value, string text, bool selected)
        {
            if (selected)
            {
                Write(Html.Raw("<option value='" + value + "' selected>" + text + "</option>"));
            }
            else
            {
                Write(Html.Raw("<option value='" + value + "'>" + text + "</option>"));
            }
        }

        private void WriteDayOptions(string selectedDay)
        {
            for (int day = 1; day <= 31; day++)
            {
                string value = day.ToString(CultureInfo.InvariantCulture);
                bool selected = selectedDay == value || (day == 1 && selectedDay == "0");
                WriteOption(value, value, selected);
            }
        }

        private void WriteRowStart(string rowID, bool hidden, string label)
        {
            WriteLiteral("\t\t\t<div class=\"documentCard-row\"");
            if (rowID != null)
            {
                WriteLiteral(" id=\"");
                Write(rowID);
                WriteLiteral("\"");
            }
            if (hidden)
            {
                WriteLiteral(" style=\"display: none\"");
            }
            WriteLiteral(">\r\n\t\t\t\t<div class=\"documentCard-cell-label\"> ");
            Write(label);
            WriteLiteral(": </div>\r\n\t\t\t\t<div class=\"documentCard-cell-edit\">\r\n");
        }

        private void WriteRowEnd()
        {
            WriteLiteral("\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\r\n");
        }

        private void WriteSelectStart(string selectID)
        {
            WriteLiteral("\t\t\t\t\t<select id=\"");
            Write(selectID);
            WriteLiteral("\" class=\"form-control\">\r\n");
        }

        private void WriteSelectEnd()
        {
            WriteLiteral("\r\n\t\t\t\t\t</select>");
            WriteRowEnd();
        }

        private void WriteControlRow(string rowID, bool hidden, string label, SimpleControlSettings settings)
        {
            WriteRowStart(rowID, hidden, label);
            SimpleControlHelper.SimpleControl(Html, settings);
            WriteRowEnd();
        }

        private void WriteTypeCheckStart(bool isType)
        {
            WriteLiteral("\t\t\tif ('");
            Write(isType.ToString().ToLower());
            WriteLiteral("' === \"true\")\r\n\t\t\t{\r\n");
        }

        private void WriteDisplay(string indent, string elementID, bool visible)
        {
            WriteLiteral(indent + "document.getElementById(\"");
            Write(elementID);
            if (visible)
            {
                WriteLiteral("\").style.removeProperty(\"display\");\r\n");
            }
            else
            {
                WriteLiteral("\").style.display = \"none\";\r\n");
            }
        }

        private void WriteSelectSync(string selectID, string valueName, string editorName, string editorControlID)
        {
            WriteLiteral("\t\t\t$('#");
            Write(selectID);
            WriteLiteral("').change(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tvar " + valueName + " = $(this).val();\r\n\r\n\t\t\t\tvar $" + editorName + " = $('#");
            Write(editorControlID);
            WriteLiteral("');\r\n\r\n\t\t\t\t$" + editorName + ".val(" + valueName + ");\r\n\t\t\t});\r\n\r\n");
        }

        private void WriteResetMessage(string editorControlID, string binding, string buttonSaveID)
        {
            WriteLiteral("\t\t\t$('#");
            Write(editorControlID);
            WriteLiteral(binding + "\r\n\t\t\t\t$('#informationMessage.alert-danger').hide();\r\n\t\t\t\t$('#");
            Write(buttonSaveID);
            WriteLiteral("').attr(\"disabled\", false);\r\n\t\t\t});\r\n\r\n");
        }
    }
}
