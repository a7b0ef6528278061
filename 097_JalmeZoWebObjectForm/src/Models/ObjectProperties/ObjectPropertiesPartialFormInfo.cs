namespace JalmeZo.Web.ObjectForm.Models.ObjectProperties
{
    using JalmeZo.Web.Controllers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Modules.Forms;

    /// <summary>Module form info.</summary>
    public class ObjectPropertiesPartialFormInfo : IPartialFormInfo
    {
        #region Properties
        
        /// <summary>URL.</summary>
        public string URL
        {
            // Virtual path to the view embedded in the plugin assembly; the last segment is the
            // view's resource name and must match the assembly and namespace.
            get { return @"~/Plugin/JalmeZo.Web.ObjectForm.dll/JalmeZo.Web.ObjectForm.Views.ObjectProperties._ObjectProperties.cshtml"; }
        }

        /// <summary>Сommand window's position.</summary>
        public PositionEnum Position
        {
            get { return PositionEnum.Center; }
        }
        /// <summary>Signature of form.</summary>
        public static string FormUniqueName = typeof(ObjectPropertiesPartialFormInfo).FullName;

        /// <summary>Индекс в списке модулей формы, для вывода на страницу.</summary>
        public int PositionIndex
        {
            get { return 1; }
        }

        /// <summary>Name of module form.</summary>
        public string Name
        {
            get { return Resource.ObjectPropertiesName; }
        }

        /// <summary> Описание. </summary>
        public string Description
        {
            get { return Resource.ObjectPropertiesDescription; }
        }

        /// <summary> Сигнатура модуля формы. </summary>
        public string UniqueName
        {
           get { return FormUniqueName; }
        }

        /// <summary> Путь к иконке результата команды. </summary>
        public string Icon
        {
            // Points at the copy extracted to the temp content folder under the assembly-prefixed
            // name of the image registered by the module.
            get { return @"/Content/Temp/JalmeZo.Web.ObjectForm.Content.Images.otheroptions.png"; }
        }

        /// <summary> Имена категорий. </summary>
        public string[] CategoryNames
        {
            // Shown for the same object category as the edit button.
            get { return new string[] { "JalmeZo.System.Object" }; }
        }

        #endregion Properties

        #region method
        /// <summary> Создать контроллер. </summary>
        /// <returns> Контроллер объекта. </returns>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // A new controller is created for each call, bound to this form info.
            return new ObjectPropertiesPartialViewObjectController(this, applicationController, partialFormModel);
        }
        
        #endregion method
    }
}
