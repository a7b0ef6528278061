namespace JalmeZo.Web.ObjectForm.Models.ObjectForm
{
    using JalmeZo.Web.Controllers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Modules;
    using JalmeZo.Web.Modules.Forms;
    using JalmeZo.Web.Modules.Actions;

    /// <summary>Module form info.</summary>
    internal class EditButtonActionFormInfo : IPartialActionInfo
    {
        #region Properties

        /// <summary> Имя модуля формы. </summary>
        public string Name
        {
            get { return string.Empty; }
        }

        /// <summary> Описание. </summary>
        public string Description
        {
            get { return string.Empty; }
        }

        /// <summary> Сигнатура модуля формы. </summary>
        public string UniqueName
        {
            // Computed from the type's full name, so renaming or moving the class changes it.
            get { return typeof(EditButtonActionFormInfo).FullName; }
        }

        /// <summary> Путь к иконке результата команды. </summary>
        public string Icon
        {
            get { return string.Empty; }
        }

        /// <summary> Имена категорий. </summary>
        public string[] CategoryNames
        {
            // Same category as the object properties panel, so both appear on the same object
            // pages.
            get { return new string[] { "JalmeZo.System.Object" }; }
        }
        #endregion Properties

        #region method
        /// <summary> Создать контроллер. </summary>
        /// <returns> Контроллер объекта. </returns>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
        {
            // The button is rendered from its view alone, with no controller.
            return null;
        }
        #endregion method

        #region Properties
        /// <summary> URL. </summary>
        public string URL
        {
            // Virtual path to the button view embedded in the plugin assembly.
            get { return @"~/Plugin/JalmeZo.Web.ObjectForm.dll/JalmeZo.Web.ObjectForm.Views.Buttons._EditButton.cshtml"; }
        }

        /// <summary> Положение команды. </summary>
        public PositionEnum Position
        {
            // Placed top left; the object properties panel is in the center.
            get { return PositionEnum.TopLeft; }
        }

        /// <summary> Положение команды. </summary>
        public int PositionIndex
        {
            get { return 1; }
        }

        /// <summary> Форму скриваем для гостей. </summary>
        public bool HideForGuest
        {
            // Always true, so guests never see the edit button.
            get { return true; }
        }

        #endregion Properties
    }

}
