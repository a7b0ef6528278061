// Written for this build: the view "~/Views/ChoiceCategory/_ChoiceCategoryContainer.cshtml" that ObjectContainerController.ChoiceCategoryContainer
// returns and no part holds: the container of the categories to choose from (its rows _ChoiceCategoryContainerRow), in the
// dialog of Scripts.ObjectContainer.js's choiceCategory.
namespace ASP
{
    using System.Web.Mvc.Html;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ChoiceCategory/_ChoiceCategoryContainer.cshtml")]
    public class _Views_ChoiceCategory__ChoiceCategoryContainer_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public override void Execute()
        {
            Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model);
        }
    }
}
