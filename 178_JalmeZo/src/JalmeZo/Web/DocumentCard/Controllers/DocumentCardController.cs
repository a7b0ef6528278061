/*
 * Renders the "_Show" partial view with the given partial form model, after the inherited view-bag
 * setup runs.
 */
using System.Web;
using System.Web.Mvc;


namespace JalmeZo.Web.DocumentCard.Controllers
{
    public class DocumentCardController : Web.Controllers.ApplicationController
    {
        public ActionResult Show(Web.Models.PartialFormModel partialFormModel)
        {
            _InitializeViewBag();
            return PartialView("_Show", partialFormModel);
        }
    }
}
