using System;

using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.DocumentCard.Models.DocumentCard;

namespace JalmeZo.Web.EDMS.Models.Properties
{
    /// <summary>
    /// Класс представляет реализацию метаинформации формы контрола карточки документа
    /// </summary>
    public class HomeFolderFinderFormInfo: IPartialFormInfo, IFormInfoOverride, IGuestFormInfo
    {        
        #region Override Object Card

        /// <summary>
        /// <see cref="IPartialFormInfo.URL"/>
        /// </summary>
        public string URL
        {
            get { return "~/Views/Properties/_ShowHomeFolderFinder.cshtml"; }
        }

        /// <summary>
        /// Форма добавляется справа от формы карточки объекта
        /// </summary>
        public JalmeZo.Web.Modules.Forms.PositionEnum Position
        {
            get { return JalmeZo.Web.Modules.Forms.PositionEnum.Right; }
        }
        /// <summary>
        /// Форма поиска адреса папок назначения документа отображается после формы карточки объекта 
        /// </summary>
        public int PositionIndex
        {
            // Index 1 among the right-side forms.
            get { return 1; }
        }
        /// <summary>
        /// формат отображения данных в карточке документа
        /// </summary>
        public string Name
        {
            // The form title is localized, so it follows the resource culture.
            get { return Resource.SearchByIdentifierName; }
        }

        /// <summary>
        /// <see cref="IPartialFormInfo.Description"/>
        /// </summary>
        public string Description
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// <see cref="IPartialFormInfo.UniqueName"/>
        /// </summary>
        public string UniqueName
        {
            get { return FormUniqueName; }
        }

        /// <summary>
        /// <see cref="IPartialFormInfo.Icon"/>
        /// </summary>
        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.EDMS.Content.Images.view.png"; }
        }

        /// <summary>
        /// <see cref="IPartialFormInfo.CategoryNames"/>
        /// </summary>
        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.Business logic.Home.Folder" }; }
        }

        /// <summary>
        /// <see cref="IPartialFormInfo.CreateObjectController"/>
        /// </summary>
        public JalmeZo.Web.Modules.Forms.IPartialViewObjectController CreateObjectController(JalmeZo.Web.Controllers.ApplicationController applicationController, JalmeZo.Web.Models.PartialFormModel partialFormModel)
        {
            // A fresh controller per card, bound to this form info and the card's model.
            return new HomeFolderFinderObjectController(this, applicationController, partialFormModel);
        }

        /// <summary>
        /// Список уникальных имен перекрываемых форм
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            // Replaces the folder document card form, so folders in this category show the finder
            // in its place.
            get { return new string[] {FolderDocumentCardPartialFormInfo.FormUniqueName};}
        }
        /// <summary>
        /// hide for guest
        /// </summary>
        public bool HideForGuest
        {
            // Guests do not get this form.
            get { return true; }
        }
        #endregion

        /// <summary>
        /// Уникальное имя формы
        /// </summary>
        public static string FormUniqueName = typeof(HomeFolderFinderFormInfo).FullName;
    }
}
