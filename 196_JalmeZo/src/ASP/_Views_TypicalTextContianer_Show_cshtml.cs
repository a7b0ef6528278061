#pragma warning disable 1591

namespace ASP
{
    using JalmeZo.Web.Dictionaries.Views.TypicalTextContianer;
    using JalmeZo.Web.SimpleControls.Helpers;
    using JalmeZo.Web.DocumentCard.Helpers;
    using JalmeZo.Web.SimpleControls.Model;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using DS;
    using System;
    
    
    using System.Web;
    
    using System.Web.Mvc;
    
    using System.Web.Mvc.Ajax;
    
    using System.Web.Mvc.Html;
    
    using System.Web.Routing;
    
    using System.Web.Security;
    
    using System.Web.UI;
    
    using System.Web.WebPages;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/TypicalTextContianer/Show.cshtml")]
    public class _Views_TypicalTextContianer_Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {

		public System.Web.WebPages.HelperResult _RenderToolBar()
		{
			
			return new	HelperResult(	
					__razor_helper_writer =>
					{
						if ( !(ViewBag.IsCurrentUserGuest is bool && (bool)ViewBag.IsCurrentUserGuest) )
						{
							Html.RenderPartial("~/Views/ObjectContainer/Buttons/_CreateButton.cshtml", Model);
							Html.RenderPartial("~/Views/ObjectContainer/Buttons/_DeleteButton.cshtml", Model);
						}

						Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", Model);
					}
			);
		}

        public _Views_TypicalTextContianer_Show_cshtml()
        {
        }

        public override void Execute()
        {
WriteLiteral("\r\n");

		if (Model.RenderMode == JalmeZo.Web.Models.RenderMode.ToolbarOnly)
		{
			Write(_RenderToolBar() );
			return;
		}

WriteLiteral("\r\n");

			if (Model.RenderMode != JalmeZo.Web.Models.RenderMode.BodyOnly)
			{
				Write(_RenderToolBar() );
				WriteLiteral("\t<div");

WriteLiteral(" style=\"clear: both;\"");

WriteLiteral("></div>\r\n");

			}

WriteLiteral("\r\n\r\n");

			var category = (this.ViewBag.JalmeZoSession as IJalmeZoSession).CategoriesManager.FindCategories(new string[] { "JalmeZo.Business-logic.Typical text.Text" })[0] as ICategoryDescriptionHolder;
			
			ObjectReferenceEditControlSettings settings = new ObjectReferenceEditControlSettings();
			IAttributeDescriptionHolder groupAttribute = category[Text.Attributes.Group.Tag];
			settings.CategoryOID = groupAttribute.AttributeDescription.ContainedCategoryOID.ToStringRepresentation();
			settings.AttributeDescription = groupAttribute.AttributeDescription;
			settings.DictionaryOID = Objects.TextGroupsDictionary.ToStringRepresentation();

			SimpleControlSettings searchSettings = SimpleControlSettingsBuilder.CreateMultiStringEditorSettings("search");
			string searchRowID = DocumentCardHelper.CreateRowID(searchSettings.EditorControlID);
			string searchLabelID = DocumentCardHelper.CreateLabelID(searchSettings.EditorControlID);
			string searchButtonID = searchSettings.EditorControlID + "-buttonSearch";
			string groupRowID = DocumentCardHelper.CreateRowID(settings.EditorControlID);
			string groupLabelID = DocumentCardHelper.CreateLabelID(settings.EditorControlID);

WriteLiteral("\t<div");

WriteLiteral(" class=\"documentCard-table\"");

WriteLiteral(">\r\n\t\t<div");

WriteLiteral(" class=\"documentCard-row2\"");

WriteLiteral(">\r\n\t\t\t<div");

WriteLiteral(" class=\"col-xs-12 col-sm-6 documentCardInnerCell\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2321), Tuple.Create("\"", 2336)
, Tuple.Create(Tuple.Create("", 2326), Tuple.Create<System.Object, System.Int32>(searchRowID, 2326), false)
);

WriteLiteral(">\r\n\t\t\t\t<div");

WriteLiteral(" class=\"documentCard-cell-label2\"");

WriteLiteral(" style=\"min-width: 60px;padding-top:10px;\"");

WriteLiteral(">");

                                                              Write(JalmeZo.Web.Dictionaries.Views.TypicalTextContianer.Resources.SearchLabel);

WriteLiteral("</div>\r\n\t\t\t\t<div");

WriteLiteral(" class=\"documentCard-cell-edit2\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2546), Tuple.Create("\"", 2560)
, Tuple.Create(Tuple.Create("", 2551), Tuple.Create<System.Object, System.Int32>(searchLabelID, 2551), false)
);

WriteLiteral(">\r\n\t\t\t\t\t<div");

WriteLiteral(" style=\"display: table; width: 100%;\"");

WriteLiteral(">\r\n\t\t\t\t\t\t<span");

WriteLiteral(" style=\"display: table-cell; width: 100%; vertical-align: middle; padding: 0; padding" +
"-right: 5px;\"");

WriteLiteral(">\r\n\t\t\t\t\t\t\t<input");

WriteLiteral(" class=\"form-control input-sm JalmeZoText\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2780), Tuple.Create("\"", 2808)
, Tuple.Create(Tuple.Create("", 2785), Tuple.Create<System.Object, System.Int32>(searchSettings.EditorControlID, 2785), false)
);

WriteLiteral(" maxlength=\"450\"");

WriteLiteral(" style=\"width: 100%;height: 34px;\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(">\r\n\t\t\t\t\t\t</span>\r\n\t\t\t\t\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 2902), Tuple.Create("\"", 2922)
, Tuple.Create(Tuple.Create("", 2907), Tuple.Create<System.Object, System.Int32>(searchButtonID, 2907), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" type=\"button\"");

WriteLiteral(" style=\"display: table-cell; vertical-align: top; top: 0;\"");

WriteLiteral(">\r\n\t\t\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 3033), Tuple.Create("\"", 3128)
, Tuple.Create(Tuple.Create("", 3039), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.search.png"), 3039), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 3129), Tuple.Create("\"", 3204)
, Tuple.Create(Tuple.Create("", 3135), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Dictionaries.Views.TypicalTextContianer.Resources.Search, 3135), false)
);

WriteLiteral(">\r\n\t\t\t\t\t\t</button>\r\n\t\t\t\t\t</div>\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\t\t\t<div");

WriteLiteral(" class=\"col-xs-12 col-sm-6 documentCardInnerCell\"");

WriteAttribute("id", Tuple.Create(" id=\"", 3317), Tuple.Create("\"", 3332)
, Tuple.Create(Tuple.Create("", 3322), Tuple.Create<System.Object, System.Int32>(groupRowID, 3322), false)
);

WriteLiteral(">\r\n\t\t\t\t<div");

WriteLiteral(" class=\"documentCard-cell-label2\"");

WriteLiteral("style=\"min-width: 120px;padding-top:10px;\"");

WriteLiteral(">");

                                                  Write(JalmeZo.Web.Dictionaries.Views.TypicalTextContianer.Resources.SnippetGroup);

WriteLiteral("</div>\r\n\t\t\t\t<div");

WriteLiteral(" class=\"documentCard-cell-edit2\"");

WriteAttribute("id", Tuple.Create(" id=\"", 3543), Tuple.Create("\"", 3557)
, Tuple.Create(Tuple.Create("", 3548), Tuple.Create<System.Object, System.Int32>(groupLabelID, 3548), false)
);

WriteLiteral(">\r\n");

SimpleControlHelper.SimpleControl( Html, settings);

WriteLiteral("\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t</div>\r\n");

WriteLiteral("\r\n\r\n");

Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model);

WriteLiteral("\r\n\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(function () {\r\n\t\t$(\"#");

Write(searchButtonID);

WriteLiteral("\").click(function () {\r\n\t\t\tsearch();\r\n\t\t});\r\n\r\n\t\t$(\"#");

Write(groupRowID);

WriteLiteral("\").on('chosen:changed', function (evt, params) {\r\n\t\t\tsearch();\r\n\t\t});\r\n\r\n\r\n\t\t$(\"#");

Write(searchSettings.EditorControlID);

WriteLiteral("\").keydown(function (event) {\r\n\t\t\tif (event.keyCode != 13)\r\n\t\t\t\treturn;\r\n\r\n\t\t\tdebugger;\r\n\t\t\tevent.preventDefault();\r\n\t\t\tevent.stopPropagation();\r\n\r\n\t\t\tsearch();\r\n\t\t});\r\n\t});\r\n\r\n\tfunction search() {\r\n\r\n\t\tvar textVal = $(\"#");

Write(searchSettings.EditorControlID);

WriteLiteral("\").val();\r\n\t\tvar groupVal = '';\r\n\r\n\t\tvar objectOIDs = $(\"#");

Write(settings.EditorControlID);

WriteLiteral("\").val();\r\n\t\tif (objectOIDs != null && objectOIDs.length != 0) {\r\n\t\t\tgroupVal = obj" +
"ectOIDs[0];\r\n\t\t}\r\n\r\n\t\tsendSimplePostRequest(\r\n\t\t\t\"Dictionaries/CreateTypicalText" +
"SelectContianerRestriction\",\r\n\t\t\t{\r\n\t\t\t\ttext: textVal,\r\n\t\t\t\tgroupOID: groupVal" +
"\r\n\t\t\t},\r\n\t\t\t\"");

Write(JalmeZo.Web.Dictionaries.Views.TypicalTextContianer.Resources.Search);

WriteLiteral("\",\r\n\t\t\tfunction (data) {\r\n\t\t\t\tvar objectContainerAccessor = $.objectContaine" +
"rAccessor({ objectContainer: $(\"#");

Write(Model.MainDivID);

WriteLiteral("\") });\r\n\t\t\t\tobjectContainerAccessor.getModelInJS().Restriction = data.result;\r\n" +
"\t\t\t\tReloadGrid3(objectContainerAccessor);\r\n\t\t\t});\r\n\t}\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
