using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using System.Web.Mvc;

namespace JalmeZo.Web.EDMS.Models.Controllable
{
    /// <summary>
    /// Registers the execution-control panel at the bottom of the document card for objects in the
    /// "Controllable object" category. The static property names are the keys shared by the helper
    /// and the controller.
    /// </summary>
    public class ControllablePartialFormInfo : IPartialFormInfo
    {
        /// <summary>
        /// унікальне ім'я форми
        /// </summary>
        public static string FormUniqueName = typeof(ControllablePartialFormInfo).FullName;
        /// <summary>
        /// унікальне ім'я елемента "Ознака контролю"
        /// </summary>
        public static string ControlProperyName = "Control";
        /// <summary>
        /// унікальне ім'я елемента "Керівник для контролю"
        /// </summary>
        public static string SupervisoryPersonProperyName = "SupervisoryPerson";
        /// <summary>
        /// унікальне ім'я елемента "Планова дата"
        /// </summary>
        public static string PlannedDateOfExecutionProperyName = "PlannedDateOfExecution";
        /// <summary>
        /// унікальне ім'я елемента "Попередня дата"
        /// </summary>
        public static string AdvancedDateOfExecutionProperyName = "AdvancedDateOfExecution";
        /// <summary>
        /// унікальне ім'я елемента "Фактична дата завершення контролю"
        /// </summary>
        public static string ActualDateOfExecutionProperyName = "ActualDateOfExecution";
        /// <summary>
        /// унікальне ім'я елемента "Стан контролю"
        /// </summary>
        public static string StateOfExecutionProperyName = "StateOfExecution";
        /// <summary>
        /// унікальне ім'я елемента "Примітка"
        /// </summary>
        public static string MotionOfExecutionProperyName = "MotionOfExecution";
        /// <summary>
        /// унікальне ім'я елемента "Інформація про переноси термінів виконання"
        /// </summary>
        public static string InformationAboutTransferenceOfTermsProperyName = "InformationAboutTransferenceOfTerms";
        /// <summary>
        /// унікальне ім'я елемента "Підстава зняття"
        /// </summary>
        public static string GroundsForRemovalFromControlProperyName = "GroundsForRemovalFromControl";

        public string URL
        {
            // The view must render the fields under the same property names that are declared
            // above.
            get { return "~/Views/Controllable/_Show.cshtml"; }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Bottom; }
        }

        public int PositionIndex
        {
            get { return 1; }
        }

        public string Name
        {
            get { return Resource.ControllableName; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        public string UniqueName
        {
            get { return FormUniqueName; }
        }

        /// <summary>
        /// шлях до іконки в розділі "Налаштування" -> "Форми" -> "Картка документа"
        /// </summary>
        public string Icon
        {
            // This is the icon shown in the forms settings list. It is not shown on the card
            // itself.
            get { return "/Content/Temp/JalmeZo.Web.EDMS.Content.Images.Controllable_16.png"; }
        }

        /// <summary>
        /// шляь до місця картки, де буде відображатись на формі
        /// </summary>
        public string[] CategoryNames
        {
            // The panel appears only on cards whose object belongs to this category path.
            get { return new string[] { "JalmeZo.Business logic.Controllable object" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return new ControllablePartialObjectController(this, applicationController, partialFormModel);
        }
    }
}
