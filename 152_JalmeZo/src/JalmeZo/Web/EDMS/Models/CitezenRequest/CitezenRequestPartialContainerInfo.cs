/*
 * Declares a partial form for citizen requests that renders the standard document card view.
 * Through OverridenFromsUniqueNames, it lists the document card partial form's full type name as
 * one it overrides. It sits at the top with index 1, has no name, description or icon, and is
 * shown to guests. Its controller is a CitezenRequestPartialViewObjectController, which fills the
 * worker field on new requests.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using System.Web.Mvc;

namespace JalmeZo.Web.EDMS.Models.CitezenRequest
{
    public class CitezenRequestPartialContainerInfo : IPartialFormInfo, IFormInfoOverride
    {
        /// <summary>
        /// унікальне ім'я форми
        /// </summary>
        public static string FormUniqueName = typeof(CitezenRequestPartialContainerInfo).FullName;

        public string URL
        {
            get { return "~/Views/DocumentCard/_Show.cshtml"; }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Top; }
        }

        public int PositionIndex
        {
            get { return 1; }
        }

        public string Name
        {
            get { return string.Empty; }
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
            get { return string.Empty; }
        }

        /// <summary>
        /// шляь до місця картки, де буде відображатись на формі
        /// </summary>
        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.EDMS.Citizens requests.Request" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // The controller receives this object as its form info.
            return new CitezenRequestPartialViewObjectController(this, applicationController, partialFormModel);
        }

        public string[] OverridenFromsUniqueNames
        {
            // The overridden form is named by a literal string equal to the full type name of
            // DocumentCardPartialFormInfo. Renaming or moving that class does not update this
            // value.
            get { return new string[] { "JalmeZo.Web.DocumentCard.Models.DocumentCard.DocumentCardPartialFormInfo" }; }
        }

        public bool HideForGuest
        {
            get { return false; }
        }
    }
}
