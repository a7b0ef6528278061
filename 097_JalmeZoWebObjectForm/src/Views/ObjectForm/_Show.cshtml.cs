namespace JalmeZo.Web.ObjectForm.Views.ObjectForm {
    #line 1 "..\..\Views\ObjectForm\_Show.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\ObjectForm\_Show.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\ObjectForm\_Show.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\ObjectForm\_Show.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\ObjectForm\_Show.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\ObjectForm\_Show.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\ObjectForm\_Show.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\ObjectForm\_Show.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\ObjectForm\_Show.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\ObjectForm\_Show.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\ObjectForm\_Show.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\ObjectForm\_Show.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\ObjectForm\_Show.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\ObjectForm\_Show.cshtml"
    using JalmeZo.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\ObjectForm\_Show.cshtml"
    using JalmeZo.Web.Models;
    
    #line default
    #line hidden
    
    #line 27 "..\..\Views\ObjectForm\_Show.cshtml"
    using JalmeZo.Web.Extenders;
    
    #line default
    #line hidden
    
    #line 25 "..\..\Views\ObjectForm\_Show.cshtml"
    using JalmeZo.Web.View;
    
    #line default
    #line hidden
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectForm/_Show.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views_ObjectForm__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel> {

        #line 153 "..\..\Views\ObjectForm\_Show.cshtml"
        public System.Web.WebPages.HelperResult _RenderToolBarPartial(RenderFormInfo[] renderFormInfos, string className) {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {

    
            WriteLiteralTo(__razor_helper_writer, "\t<div class=\"");

            
            #line 155 "..\..\Views\ObjectForm\_Show.cshtml"
            WriteTo(__razor_helper_writer, className);

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\">\n");

            
            #line 156 "..\..\Views\ObjectForm\_Show.cshtml"
  
        foreach (var renderFormInfo in renderFormInfos)
        {
            if (!String.IsNullOrWhiteSpace(renderFormInfo.ToolBarUrl))
            {

                
            
            #line default
            #line hidden
            
            #line 161 "..\..\Views\ObjectForm\_Show.cshtml"
           Html.RenderPartial(renderFormInfo.ToolBarUrl, renderFormInfo.Model);

            
            #line default
            #line hidden
            
            #line 161 "..\..\Views\ObjectForm\_Show.cshtml"
                                                                                     
            }
            else if (!String.IsNullOrWhiteSpace(renderFormInfo.ControllerName) && !String.IsNullOrWhiteSpace(renderFormInfo.ActionName))
            {
                var unique = HashCodeHelper.GetStringHashCode(renderFormInfo.FormUniqueName + Model.Prefix + "toolbar");
                var containerId = unique + "-content";

    
            WriteLiteralTo(__razor_helper_writer, "\t\t\t\t\t<span id=\"");

            
            #line 165 "..\..\Views\ObjectForm\_Show.cshtml"
          WriteTo(__razor_helper_writer, containerId);

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\">");

            
            #line 165 "..\..\Views\ObjectForm\_Show.cshtml"
                                                 Html.RenderAction(renderFormInfo.ActionName, renderFormInfo.ControllerName, renderFormInfo.Model);

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "</span>\r\n");

            
            #line 166 "..\..\Views\ObjectForm\_Show.cshtml"
            }
        }

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\t</div>\n");

            WriteLiteralTo(__razor_helper_writer, "\t<div style=\"clear: both;\"></div>\r\n");


            });

        }
        
        #line 170 "..\..\Views\ObjectForm\_Show.cshtml"
 
        public System.Web.WebPages.HelperResult _RenderBodyPartial(RenderFormInfo[] renderFormInfos, string className, bool showFirstCaption)
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {

	for (int i = 0; i < renderFormInfos.Length; i++)
	{
		var renderFormInfo = renderFormInfos[i];
		var unique = HashCodeHelper.GetStringHashCode(renderFormInfo.FormUniqueName + Model.Prefix);
		var captionId = unique + "-caption";
		var containerId = unique + "-content";
		var containerDiv = unique + "-container";
		var functionName = "loadContainer" + unique;

    
            WriteLiteralTo(__razor_helper_writer, "\t<div class=\"form-part-container anchor-header-navigation\" id=\"");

            
            #line 181 "..\..\Views\ObjectForm\_Show.cshtml"
            WriteTo(__razor_helper_writer, containerDiv);

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\" data-containername=\"");

            
            #line 181 "..\..\Views\ObjectForm\_Show.cshtml"
                                                         WriteTo(__razor_helper_writer, renderFormInfo.Name);

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\" data-functionname=\"");

            
            #line 181 "..\..\Views\ObjectForm\_Show.cshtml"
                                                                                                   WriteTo(__razor_helper_writer, functionName);

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\">\r\n\t\t\t\r\n");

            
            #line 182 "..\..\Views\ObjectForm\_Show.cshtml"
             
			if (i != 0 || showFirstCaption)
			{
			
            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\t\t\t<div id=\"");

            
            #line 185 "..\..\Views\ObjectForm\_Show.cshtml"
            WriteTo(__razor_helper_writer, captionId);

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\" class=\"form-part-title\">\n\t\t\t\n");

            
            #line 186 "..\..\Views\ObjectForm\_Show.cshtml"
            if (!string.IsNullOrEmpty(renderFormInfo.Icon)) {
            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\t\t\t\t<img src=\"");

            
            #line 187 "..\..\Views\ObjectForm\_Show.cshtml"
                       WriteTo(__razor_helper_writer, renderFormInfo.Icon);

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\" width=\"16px\" height=\"16px\"/>\r\n");

            
            #line 188 "..\..\Views\ObjectForm\_Show.cshtml"
            }
            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\t\t\t");

            
            #line 189 "..\..\Views\ObjectForm\_Show.cshtml"
            WriteTo(__razor_helper_writer, renderFormInfo.Name);

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\n\t\t\t</div>\r\n");

            
            #line 191 "..\..\Views\ObjectForm\_Show.cshtml"
			}
			
            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\r\n");

            
            #line 192 "..\..\Views\ObjectForm\_Show.cshtml"
             

			/* partial view url load in the page, by default */
            if (!String.IsNullOrWhiteSpace(renderFormInfo.Url))
			{
				
            
            #line default
            #line hidden
            
            #line 196 "..\..\Views\ObjectForm\_Show.cshtml"
				 if(!String.IsNullOrWhiteSpace(renderFormInfo.ToolBarUrl)) {
				this.Html.RenderPartial(renderFormInfo.ToolBarUrl, renderFormInfo.Model);
				}
            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\t\t\t\t<div class=\"form-part-content\">\r\n");

            
            #line 198 "..\..\Views\ObjectForm\_Show.cshtml"
				Html.RenderPartial(renderFormInfo.Url, renderFormInfo.Model);
				
            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\t\t\t\t</div>\r\n");

            
            #line 200 "..\..\Views\ObjectForm\_Show.cshtml"
			}
			else
			{
			
            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\t\t\t\t<div id=\"");

            
            #line 203 "..\..\Views\ObjectForm\_Show.cshtml"
				WriteTo(__razor_helper_writer, containerId);

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\" class=\"form-part-content\" ");

            
            #line 203 "..\..\Views\ObjectForm\_Show.cshtml"
                                                 if (!renderFormInfo.ShowInLoad) { WriteTo(__razor_helper_writer, Html.Raw("style=\"display: none;\"")); }

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, ">\n\n");

            
            #line 205 "..\..\Views\ObjectForm\_Show.cshtml"
				if (renderFormInfo.ShowInLoad){ 
            
            #line default
            #line hidden
            
            #line 206 "..\..\Views\ObjectForm\_Show.cshtml"
				Html.RenderAction(renderFormInfo.ActionName, renderFormInfo.ControllerName, renderFormInfo.Model);
				}
				
            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\t\t\t\t\t\n\t\t\t\t</div>\n");

            WriteLiteralTo(__razor_helper_writer, "\t\t\t\t\t<script type=\"text/javascript\">\n\n\t\t\t\t\t\t$('#");

            
            #line 211 "..\..\Views\ObjectForm\_Show.cshtml"
                                       WriteTo(__razor_helper_writer, captionId);

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "').css('cursor', 'pointer').click(function() {\n\n\t\t\t\t\t\t\t");

            
            #line 213 "..\..\Views\ObjectForm\_Show.cshtml"
                         WriteTo(__razor_helper_writer, Html.Raw(functionName + "(true);"));

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\n\t\t\t\t\t\t\n\t\t\t\t\t\t});\n\n\t\t\t\t\t\tfunction ");

            
            #line 216 "..\..\Views\ObjectForm\_Show.cshtml"
                        WriteTo(__razor_helper_writer, functionName);

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, " (changeState){\n\t\t\t\t\t\t\tvar $panel = $('#");

            
            #line 217 "..\..\Views\ObjectForm\_Show.cshtml"
                                     WriteTo(__razor_helper_writer, containerId);

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "');\n\n\t\t\t\t\t\t\tif ($panel.children().length == 0) {\n\t\t\t\t\t\t\t\t$.ajax({\n\t\t\t\t\t\t\t\t\ttype: \"POST\",\n\t\t\t\t\t\t\t\t\turl: \'");

            
            #line 221 "..\..\Views\ObjectForm\_Show.cshtml"
                                   WriteTo(__razor_helper_writer, Url.Action(renderFormInfo.ActionName, renderFormInfo.ControllerName));

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\',\n\t\t\t\t\t\t\t\t\tdata: $.postify(");

            
            #line 222 "..\..\Views\ObjectForm\_Show.cshtml"
                                       WriteTo(__razor_helper_writer, Html.Raw(@renderFormInfo.Model.ToJson()));

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "),\n\t\t\t\t\t\t\t\t\t//dataType: \"json\",\n\t\t\t\t\t\t\t\t\tsuccess: function (data, textStatus) {\n\t\t\t\t\t\t\t\t\t\t$(\'#");

            
            #line 224 "..\..\Views\ObjectForm\_Show.cshtml"
                                             WriteTo(__razor_helper_writer, containerId);

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\').replaceWith(\'<div id=\"");

            
            #line 224 "..\..\Views\ObjectForm\_Show.cshtml"
                                                                              WriteTo(__razor_helper_writer, containerId);

            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\" class = \"form-part-content\" > \' + data + \' </div > \');\n\t\t\t\t\t\t\t\t\t\t$panel.show();\n" +
"\t\t\t\t\t\t\t\t\t}\n\t\t\t\t\t\t\t\t\t, error: function (xhr, ajaxOptions, thrownError) {\n\t\t\t\t\t\t\t\t\t" +
"}\n\t\t\t\t\t\t\t\t});\n\t\t\t\t\t\t\t}\n\t\t\t\t\t\t\telse\n\t\t\t\t\t\t\t{\n\t\t\t\t\t\t\t\tif ($panel.is(\":visi" +
"ble\") && changeState) {\n\t\t\t\t\t\t\t\t\t$panel.hide();\n\t\t\t\t\t\t\t\t} \n\t\t\t\t\t\t\t\telse {\n\t\t\t\t\t\t" +
"\t\t\t$panel.show();\n\t\t\t\t\t\t\t\t}\n\t\t\t\t\t\t\t}\n\t\t\t\t\t\t};\n\n\t\t\t\t\t</script>\r\n");

            
            #line 236 "..\..\Views\ObjectForm\_Show.cshtml"
			}
            
            #line default
            #line hidden
            WriteLiteralTo(__razor_helper_writer, "\t</div>\r\n");

            
            #line 238 "..\..\Views\ObjectForm\_Show.cshtml"
	}
	
    

            
            #line default
            #line hidden
            });

        }

        public _Page_Views_ObjectForm__Show_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }

        public override void Execute() {
            WriteLiteral("\t\t\t  \n");

            
            #line 258 "..\..\Views\ObjectForm\_Show.cshtml"
   
	var refreshId = "refresh" + Model.Prefix;

	var refreshOpts = new AjaxOptions
	{
		UpdateTargetId = refreshId,
		InsertionMode = InsertionMode.Replace,
		HttpMethod = "POST"
	};

    
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n\n");

            WriteLiteral("\n");

            
            #line 273 "..\..\Views\ObjectForm\_Show.cshtml"
 			using (Ajax.BeginForm(Model.IsNew ? "Create" : "Show", "ObjectForm", new { Area = "ObjectForm", BackState = "true", OID = (Model as ObjectModel).ObjectOID }, refreshOpts, 
																		 new { Id = refreshId })) {
				
            
            #line default
            #line hidden
            
            #line 275 "..\..\Views\ObjectForm\_Show.cshtml"
           Html.RenderPartial("_Error", refreshId);

            
            #line default
            #line hidden
            
            #line 302 "..\..\Views\ObjectForm\_Show.cshtml"
            

	if (ViewBag.NeedPushState is bool && (bool)ViewBag.NeedPushState)
	{
    
            
            #line default
            #line hidden
WriteLiteral("\t\t<script type=\"text/javascript\">\r\n\t\t\t$(function () {\r\n\t\t\t\tvar stateUrl = \'");

            
            #line 306 "..\..\Views\ObjectForm\_Show.cshtml"
                          Write(Url.Action("ShowPartial", "ObjectForm"));

            
            #line default
            #line hidden
WriteLiteral("\';\r\n\t\t\t\tvar oid = \'");

            
            #line 307 "..\..\Views\ObjectForm\_Show.cshtml"
                  Write((Model as ObjectModel).ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\';\r\n\r\n\t\t\t\twebClientPushState(oid, stateUrl);\r\n\t\t\t});\n\t\t</script>\r\n");

            
            #line 311 "..\..\Views\ObjectForm\_Show.cshtml"
	}

            
            #line default
            #line hidden
WriteLiteral("\t<div class=\"bs-sidebar navigation-color hidden-print affix sidemenucontainer bs-sidebar-" +
"documentcard-navigation\" role=\"complementary\" id=\"");

            
            #line 313 "..\..\Views\ObjectForm\_Show.cshtml"
                                                                                                                                       Write((Model as ObjectModel).ObjectOID + "-navigationMenu");

            
            #line default
            #line hidden
WriteLiteral("\">\n\t\t<p class=\"NavigationMenu-P\">");

            
            #line 314 "..\..\Views\ObjectForm\_Show.cshtml"
                              Write(Resource.NavigationMenu);

            
            #line default
            #line hidden
WriteLiteral("</p>\n\t\t<ul class=\"nav bs-sidenav sidemenudropdown\">\n\t\t</ul>\n\t</div>\n");

WriteLiteral("\t<script type=\"text/javascript\">\r\n\t\t$(function () {\r\n\t\t\tinitializeNavigation(\'" +
"");

            
            #line 320 "..\..\Views\ObjectForm\_Show.cshtml"
                       Write(refreshId);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\r\n");

            
            #line 321 "..\..\Views\ObjectForm\_Show.cshtml"
			if (!String.IsNullOrWhiteSpace(ViewBag.FunctionJSOnLoadPage))
			{
				
            
            #line default
            #line hidden
            
            #line 323 "..\..\Views\ObjectForm\_Show.cshtml"
                   Write(Html.Raw("window['" + HttpUtility.JavaScriptStringEncode((string)ViewBag.FunctionJSOnLoadPage) + "'](" + @ViewBag.FunctionJSArguments + ")"));

            
            #line default
            #line hidden
            
            #line 323 "..\..\Views\ObjectForm\_Show.cshtml"
                                                                                                                                  
            }
		
            
            #line default
            #line hidden
WriteLiteral("\t\t});\n\t</script>\n");

            
            #line 326 "..\..\Views\ObjectForm\_Show.cshtml"
			
            
            #line default
            #line hidden
            
            #line 326 "..\..\Views\ObjectForm\_Show.cshtml"
       Write(Html.Hidden("ObjectOID", (Model as ObjectModel).ObjectOID));

            
            #line default
            #line hidden
            
            #line 327 "..\..\Views\ObjectForm\_Show.cshtml"
       Write(Html.Hidden("OpeningOID", Model.OpeningOID));

            
            #line default
            #line hidden
            
            #line 328 "..\..\Views\ObjectForm\_Show.cshtml"
       Write(Html.Hidden("IsNew", Model.IsNew));

            
            #line default
            #line hidden
            
            #line 329 "..\..\Views\ObjectForm\_Show.cshtml"
       Write(Html.Hidden("ViewMode", Model.ViewMode));

            
            #line default
            #line hidden
            
            #line 330 "..\..\Views\ObjectForm\_Show.cshtml"
       Write(Html.Hidden("SaveToMemory", Model.SaveToMemory));

            
            #line default
            #line hidden
            
            #line 331 "..\..\Views\ObjectForm\_Show.cshtml"
       Write(Html.Hidden("AdditionalPrefix", Model.AdditionalPrefix));

            
            #line default
            #line hidden
            
            #line 332 "..\..\Views\ObjectForm\_Show.cshtml"
       Write(Html.Hidden("FunctionJSOnLoadPage", string.Empty));

            
            #line default
            #line hidden
            
            #line 333 "..\..\Views\ObjectForm\_Show.cshtml"
       Write(Html.Hidden("FunctionJSArguments", string.Empty));

            
            #line default
            #line hidden
            
            #line 335 "..\..\Views\ObjectForm\_Show.cshtml"
         

			if (Model.JalmeZoSession == null) return;

			var manager = new ViewManager(Model);

			manager.Initialize();

    
            
            #line default
            #line hidden
            
            #line 342 "..\..\Views\ObjectForm\_Show.cshtml"
Write(_RenderToolBarPartial(manager.TopActions, "toolbar-top"));

            
            #line default
            #line hidden
            
            #line 343 "..\..\Views\ObjectForm\_Show.cshtml"
Write(_RenderToolBarPartial(manager.MiddleActions, "toolbar-middle"));

            
            #line default
            #line hidden
            
            #line 344 "..\..\Views\ObjectForm\_Show.cshtml"
Write(_RenderToolBarPartial(manager.BottomActions, "toolbar-bottom"));

            
            #line default
            #line hidden
            WriteLiteral("\t<div style=\"clear: both;\"></div>\r\n");

            
            #line 346 "..\..\Views\ObjectForm\_Show.cshtml"
Write(_RenderBodyPartial(manager.TopForms, "form-part-container-top", false));

            
            #line default
            #line hidden
            
            #line 347 "..\..\Views\ObjectForm\_Show.cshtml"
Write(_RenderBodyPartial(manager.MiddleForms, "form-part-container-middle", manager.TopForms.Length != 0));

            
            #line default
            #line hidden
            
            #line 348 "..\..\Views\ObjectForm\_Show.cshtml"
Write(_RenderBodyPartial(manager.BottomForms, "form-part-container-center", manager.MiddleForms.Length + manager.TopForms.Length != 0));

            
            #line default
            #line hidden
            WriteLiteral("\t<script type=\"text/javascript\">\n\n\tif(self==top) // Проверяем что мы не в фрейме" +
"\n\t\tdocument.title = htmlDecode(\'");

            
            #line 352 "..\..\Views\ObjectForm\_Show.cshtml"
                              Write(Model.DisplayName);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\n\t$(\'#");

            
            #line 353 "..\..\Views\ObjectForm\_Show.cshtml"
      Write(refreshId);

            
            #line default
            #line hidden
WriteLiteral("\').validate({\n\t\terrorPlacement: function (error, element) {\n\t\t\treturn true;\n\t\t}\n\t" +
"});\n\n\t$(\'.input-validation-error\').change(function () {\n\t\t_hideError($(this));\n\t});\n\n\t$(\'." +
"input-validation-error\').keydown(function () {\n\t\t_hideError($(this));\n\t});\n\n\tfunction _hideErr" +
"or($editor) {\n\t\t$editor.parents(\'.documentCard-cell-edit\').find(\'.field-validation-error\').hide(" +
");\n\t\t$editor.removeClass(\'input-validation-error\');\n\n\t\tif ($(\'.input-validation-error\')." +
"length == 0)\n\t\t\t$(\'.validation-summary-errors\').hide();\n\t}\n\n");

WriteLiteral("\n\t$(function () {\n\t\tif ($(\'.validation-summary-errors\').length != 0) {\r\n\t\t\t$(\'#");

            
            #line 382 "..\..\Views\ObjectForm\_Show.cshtml"
Write((Model as ObjectModel).ObjectOID + "button-beginEdit");

            
            #line default
            #line hidden
WriteLiteral(" \').click();\r\n\t\t\t$(\'.validation-summary-errors\').addClass(\'alert\');" +
"\n\t\t}\n\t});\n\n</script>\r\n");

            
            #line 387 "..\..\Views\ObjectForm\_Show.cshtml"
}

        }
    }
}
#pragma warning restore 1591
