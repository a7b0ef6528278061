namespace ASP
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.Models;
    using System.Web.WebPages;
    using JalmeZo.Web.View;
    using JalmeZo.Web.ObjectForm;
    using JalmeZo.Web.ObjectForm.Views.ObjectForm;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectForm/_Show.cshtml")]
    public class _Views_ObjectForm__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public System.Web.WebPages.HelperResult _RenderToolBarPartial(JalmeZo.Web.View.RenderFormInfo[] renderFormInfos, string className) {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {

                if(renderFormInfos == null || renderFormInfos.Length == 0)
                {
                    return;
                }

                __razor_helper_writer.Write("\t<div");

WriteAttributeTo(__razor_helper_writer, "class", Tuple.Create(" class=\"", 648), Tuple.Create("\"", 666)
            , Tuple.Create(Tuple.Create("", 656), Tuple.Create<System.Object, System.Int32>(className
            , 656), false)
);

__razor_helper_writer.Write(">\r\n");



                foreach (RenderFormInfo currentRef in renderFormInfos)
                {
                    if (!String.IsNullOrWhiteSpace(currentRef.ToolBarUrl))
                    {
                        Html.RenderPartial(currentRef.ToolBarUrl, currentRef.Model);
                    }
                    else if (!String.IsNullOrWhiteSpace(currentRef.ControllerName) && !String.IsNullOrWhiteSpace(currentRef.ActionName))
                    {
                        

                        var ancorId = HashCodeHelper.GetStringHashCode(currentRef.FormUniqueName + Model.Prefix + "toolbar") + "-content";

                        __razor_helper_writer.Write("\t\t\t\t\t<span");

WriteAttributeTo(__razor_helper_writer, "id", Tuple.Create(" id=\"", 1203), Tuple.Create("\"", 1218)
            , Tuple.Create(Tuple.Create("", 1208), Tuple.Create<System.Object, System.Int32>(ancorId
            , 1208), false)
);

__razor_helper_writer.Write(">");


                        Html.RenderAction(currentRef.ActionName, currentRef.ControllerName, currentRef.Model);

                        __razor_helper_writer.Write("</span>\r\n");
                        
                    }
                }

                __razor_helper_writer.Write("\r\n\t</div>\r\n");
                      __razor_helper_writer.Write("\t<div");

WriteLiteralTo(__razor_helper_writer," style=\"clear: both;\"");

__razor_helper_writer.Write("></div>\r\n");
            }
            );

        }



        public System.Web.WebPages.HelperResult _RenderBodyPartial(JalmeZo.Web.View.RenderFormInfo[] renderFormInfos, string className , bool showFirstCaption) {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {

                for(int index = 0; index < renderFormInfos.Length; index++)
                {
                    RenderFormInfo currentRef = renderFormInfos[index];

                    var ancorId = HashCodeHelper.GetStringHashCode(currentRef.FormUniqueName + Model.Prefix);
                    var ancorIdCaption = ancorId + "-caption";
                    var ancorIdContent = ancorId + "-content";
                    var ancorIdContainer = ancorId + "-container";
                    var functionName = "loadContainer" + ancorId;
                
                    
                    
                    __razor_helper_writer.Write("\t\t<div");

WriteLiteralTo(__razor_helper_writer," class=\"form-part-container anchor-header-navigation\"");

WriteAttributeTo(__razor_helper_writer, "id", Tuple.Create(" id=\"", 1939), Tuple.Create("\"", 1960)
            , Tuple.Create(Tuple.Create("", 1944), Tuple.Create<System.Object, System.Int32>(ancorIdContainer
            , 1944), false)
);

WriteLiteralTo(__razor_helper_writer," data-containername=\"");

WriteTo(__razor_helper_writer, currentRef.Name);

__razor_helper_writer.Write("\"");

WriteLiteralTo(__razor_helper_writer," data-functionname=\"");

WriteTo(__razor_helper_writer, functionName);

__razor_helper_writer.Write("\"");

WriteLiteralTo(__razor_helper_writer,">\r\n\r\n");


                if( index!=0 | showFirstCaption)
                    {

      
                   __razor_helper_writer.Write("\t\t\t\t<div");

WriteAttributeTo(__razor_helper_writer, "id", Tuple.Create(" id=\"", 2093), Tuple.Create("\"", 2108)
            , Tuple.Create(Tuple.Create("", 2098), Tuple.Create<System.Object, System.Int32>(ancorIdCaption
            , 2098), false)
);

WriteLiteralTo(__razor_helper_writer," class=\"form-part-title\"");

WriteLiteralTo(__razor_helper_writer,">\r\n\r\n");



                        if(!String.IsNullOrEmpty(currentRef.Icon))
                        {
                       
                    __razor_helper_writer.Write("\t\t\t\t\t\t<img");

WriteAttributeTo(__razor_helper_writer, "src", Tuple.Create(" src=\"", 2211), Tuple.Create("\"", 2237)
            , Tuple.Create(Tuple.Create("", 2217), Tuple.Create<System.Object, System.Int32>(currentRef.Icon
            , 2217), false)
);

WriteLiteralTo(__razor_helper_writer," width=\"16px\"");

WriteLiteralTo(__razor_helper_writer," height=\"16px\"");

WriteLiteralTo(__razor_helper_writer," />\r\n");


                        }
;

                    __razor_helper_writer.Write("\t\t\t\t\t");

WriteTo(__razor_helper_writer, currentRef.Name);

__razor_helper_writer.Write("\r\n\t\t\t\t</div>\r\n");

                        ViewBag.HideTitle = true;
                    }
                    else
                    {
                        ViewBag.HideTitle = false;
                    }


__razor_helper_writer.Write("\r\n");

                    


                    if(!String.IsNullOrWhiteSpace(currentRef.Url))
                    {

                        if(!String.IsNullOrWhiteSpace(currentRef.ToolBarUrl))
                        {
                        Html.RenderPartial(currentRef.ToolBarUrl, currentRef.Model);
                        }
                        
                    
                    __razor_helper_writer.Write("\t\t\t\t<div");

WriteLiteralTo(__razor_helper_writer," class=\"form-part-content\"");

WriteLiteralTo(__razor_helper_writer,">\r\n");

Html.RenderPartial(currentRef.Url, currentRef.Model);


__razor_helper_writer.Write("\r\n\t\t\t\t</div>\r\n");


                    }
                    else
                    {
                    
                    __razor_helper_writer.Write("\t\t\t\t<div");

WriteAttributeTo(__razor_helper_writer, "id", Tuple.Create(" id=\"", 2780), Tuple.Create("\"", 2795)
            , Tuple.Create(Tuple.Create("", 2785), Tuple.Create<System.Object, System.Int32>(ancorIdContent
            , 2785), false)
);

WriteLiteralTo(__razor_helper_writer," class=\"form-part-content\"");

WriteLiteralTo(__razor_helper_writer," ");

if(!currentRef.ShowInLoad)
                        {

__razor_helper_writer.Write(Html.Raw( "style=\"display: none;\""));

}

WriteLiteralTo(__razor_helper_writer,">\r\n");

                        if(currentRef.ShowInLoad)
                        {
                        
                        Html.RenderAction(currentRef.ActionName, currentRef.ControllerName, currentRef.Model);

                        }
                        
                        
                        
                    __razor_helper_writer.Write("\r\n\t\t\t\t</div>\r\n");

                    __razor_helper_writer.Write("\t\t\t\t<script");

WriteLiteralTo(__razor_helper_writer," type=\"text/javascript\"");

WriteLiteralTo(__razor_helper_writer,">\r\n\r\n\t\t\t\t\t\t$('#");

WriteTo(__razor_helper_writer, ancorIdCaption);

__razor_helper_writer.Write("').css('cursor', 'pointer').click(function() {\r\n\r\n");

__razor_helper_writer.Write("\t\t\t\t\t\t\t");

__razor_helper_writer.Write(Html.Raw(functionName + "(true);"));

__razor_helper_writer.Write("\r\n\r\n\t\t\t\t\t\t});\r\n\r\n\t\t\t\t\t\tfunction ");

WriteTo(__razor_helper_writer, functionName);

__razor_helper_writer.Write(" (changeState){\r\n\t\t\t\t\t\t\tvar $panel = $('#");

WriteTo(__razor_helper_writer, ancorIdContent);

__razor_helper_writer.Write("');\r\n\r\n\t\t\t\t\t\t\tif ($panel.children().length == 0) {\r\n\t\t\t\t\t\t\t\t$.ajax({\r\n\t\t\t\t\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\t\t\t\t\turl: '");

WriteTo(__razor_helper_writer, Url.Action(currentRef.ActionName, currentRef.ControllerName));

__razor_helper_writer.Write("',\r\n\t\t\t\t\t\t\t\t\tdata: $.postify(");

__razor_helper_writer.Write(Html.Raw(currentRef.Model.ToJson()));

__razor_helper_writer.Write("),\r\n\t\t\t\t\t\t\t\t\t//dataType: \"json\",\r\n\t\t\t\t\t\t\t\t\tsuccess: function (data, textStatus) {\r\n\t\t\t\t\t\t\t\t\t\t$('#");

WriteTo(__razor_helper_writer, ancorIdContent);

__razor_helper_writer.Write("').replaceWith('<div id=\"");

WriteTo(__razor_helper_writer, ancorIdContent);

__razor_helper_writer.Write("\" class = \"form-part-content\" > ' + data + ' </div > ');\r\n\t\t\t\t\t\t\t\t\t\t$panel.show();\r\n\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t\t, error: function (xhr, ajaxOptions, thrownError) {\r\n\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t});\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\telse\r\n\t\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\t\tif ($panel.is(\":visible\") && changeState) {\r\n\t\t\t\t\t\t\t\t\t$panel.hide();\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\t\t\t$panel.show();\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t};\r\n\r\n\t\t\t\t</script>\r\n");

                    }
                    
                    __razor_helper_writer.Write("\t\t</div>\r\n");


                }
              }
            );

        }
        
        public _Views_ObjectForm__Show_cshtml()
        {
        }

        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("\r\n");

#line 7 "../../Views/ObjectForm/_Show.cshtml"
 
    string refreshButtonName = "refresh" + Model.Prefix;

#line default
#line hidden
WriteLiteral("\r\n");

#line 9 "../../Views/ObjectForm/_Show.cshtml"
 using (Ajax.BeginForm(( Model.IsNew )?"Create":"Show" , "ObjectForm" , null, new AjaxOptions{ UpdateTargetId = refreshButtonName , InsertionMode = InsertionMode.ReplaceWith  , HttpMethod="POST" }, new {ClientId=refreshButtonName , ActionName="ObjectForm" , Navigation = "true" , ObjectOID = Model.ObjectOID}))
{
    Html.RenderPartial("_Error", refreshButtonName);

    if(ViewBag.NeedPushState is bool && (bool)ViewBag.NeedPushState)
    {
        
#line default
#line hidden
WriteLiteral("\t\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t\t\t$(function () {\r\n\t\t\t\tvar stateUrl = \'");
            Write(Url.Action("ShowPartial", "ObjectForm"));

WriteLiteral("\';\r\n\t\t\t\tvar oid = \'");
            Write(Model.ObjectOID);

WriteLiteral("\';\r\n\r\n\t\t\t\twebClientPushState(oid, stateUrl);\r\n\t\t\t});\r\n\t\t</script>\r\n");

    }
    
#line 23 "../../Views/ObjectForm/_Show.cshtml"
    
WriteLiteral("\t<div");

WriteLiteral(" class=\"bs-sidebar navigation-color hidden-print affix sidemenucontainer bs-si" +
"debar-documentcard-navigation\"");

WriteLiteral(" role=\"complementary\"");

WriteAttribute("id", Tuple.Create(" id=\"", 4987), Tuple.Create("\"", 5030)
            , Tuple.Create(Tuple.Create("", 4992), Tuple.Create<System.Object, System.Int32>(Model.ObjectOID + "-navigationMenu"
            , 4992), false)
);

WriteLiteral(">\r\n\t\t<p");

WriteLiteral(" class=\"NavigationMenu-P\"");

WriteLiteral(">");

#line 26 "../../Views/ObjectForm/_Show.cshtml"
                                    Write(Resource.NavigationMenu);

#line default
#line hidden
WriteLiteral("</p>\r\n\t\t<ul");

WriteLiteral(" class=\"nav bs-sidenav sidemenudropdown\"");

WriteLiteral("></ul>\r\n\t</div>\r\n");

#line default
#line hidden
WriteLiteral("\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        $(function () {\r\n\r\n\t\t\tinitializeNavigation(\'");
#line 32 "../../Views/ObjectForm/_Show.cshtml"
                              Write(refreshButtonName);

#line default
#line hidden
WriteLiteral("\');\r\n\r\n");

#line 34 "../../Views/ObjectForm/_Show.cshtml"
         if (!(String.IsNullOrWhiteSpace(ViewBag.FunctionJSOnLoadPage)))
        {

#line 35 "../../Views/ObjectForm/_Show.cshtml"
       Write(Html.Raw("window['" + ViewBag.FunctionJSOnLoadPage + "'](" + ViewBag.FunctionJSArguments + ")"));

#line 36 "../../Views/ObjectForm/_Show.cshtml"
        }

#line default
#line hidden
WriteLiteral("\t\t});\r\n\t</script>\r\n");

#line 38 "../../Views/ObjectForm/_Show.cshtml"

#line default
#line hidden
#line 38 "../../Views/ObjectForm/_Show.cshtml"
Write(Html.Hidden("ObjectOID", Model.ObjectOID, new { @ClientId=string.Empty }));

#line default
#line hidden
#line 39 "../../Views/ObjectForm/_Show.cshtml"
Write(Html.Hidden("OpeningOID", Model.OpeningOID, new { @ClientId=string.Empty }));

#line default
#line hidden
#line 40 "../../Views/ObjectForm/_Show.cshtml"
Write(Html.Hidden("IsNew", Model.IsNew, new { @ClientId=string.Empty }));

#line default
#line hidden
#line 41 "../../Views/ObjectForm/_Show.cshtml"
Write(Html.Hidden("ViewMode", Model.ViewMode, new { @ClientId=string.Empty }));

#line default
#line hidden
#line 42 "../../Views/ObjectForm/_Show.cshtml"
Write(Html.Hidden("SaveToMemory", Model.SaveToMemory, new { @ClientId=string.Empty }));

#line default
#line hidden
#line 43 "../../Views/ObjectForm/_Show.cshtml"
Write(Html.Hidden("AdditionalPrefix", Model.AdditionalPrefix, new { @ClientId=string.Empty }));

#line default
#line hidden
#line 44 "../../Views/ObjectForm/_Show.cshtml"
Write(Html.Hidden("FunctionJSOnLoadPage", string.Empty, new { @ClientId=string.Empty }));

#line default
#line hidden
#line 45 "../../Views/ObjectForm/_Show.cshtml"
Write(Html.Hidden("FunctionJSArguments", string.Empty, new { @ClientId=string.Empty }));

#line default
#line hidden
#line 47 "../../Views/ObjectForm/_Show.cshtml"


    if(Model.JalmeZoSession == null)
    {
        return;
    }

    ViewManager viewManager = new ViewManager(Model);

    viewManager.Initialize();

#line default
#line hidden
#line 58 "../../Views/ObjectForm/_Show.cshtml"
Write(_RenderToolBarPartial(viewManager.TopActions, "toolbar-top"));

#line default
#line hidden
#line 58 "../../Views/ObjectForm/_Show.cshtml"
                                                                 
#line 59 "../../Views/ObjectForm/_Show.cshtml"
Write(_RenderToolBarPartial(viewManager.MiddleActions, "toolbar-middle"));

#line default
#line hidden
#line 59 "../../Views/ObjectForm/_Show.cshtml"
                                                                       
#line 60 "../../Views/ObjectForm/_Show.cshtml"
Write(_RenderToolBarPartial(viewManager.BottomActions, "toolbar-bottom"));

#line default
#line hidden
#line 60 "../../Views/ObjectForm/_Show.cshtml"
                                                                       

#line 61 "../../Views/ObjectForm/_Show.cshtml"
     if (viewManager.ActionsExist) 
    {
      
#line default
#line hidden
WriteLiteral("\t\t<div");

WriteLiteral(" style=\"clear: both;\"");

WriteLiteral("></div>\r\n");

#line 63 "../../Views/ObjectForm/_Show.cshtml"
    }

#line default
#line hidden
#line 64 "../../Views/ObjectForm/_Show.cshtml"
Write(_RenderBodyPartial(viewManager.TopForms,"form-part-container-top" , false));

#line default
#line hidden
#line 64 "../../Views/ObjectForm/_Show.cshtml"
                                                                             

#line default
#line hidden
#line 65 "../../Views/ObjectForm/_Show.cshtml"
Write( _RenderBodyPartial(viewManager.MiddleForms,"form-part-container-middle" , viewManager.TopForms.Length != 0 ));

#line default
#line hidden
#line 65 "../../Views/ObjectForm/_Show.cshtml"
                                                                                                                    

#line default
#line hidden
#line 66 "../../Views/ObjectForm/_Show.cshtml"
Write( _RenderBodyPartial(viewManager.BottomForms,"form-part-container-center" , viewManager.MiddleForms.Length + viewManager.TopForms.Length != 0  ));

#line default
#line hidden
#line 66 "../../Views/ObjectForm/_Show.cshtml"
                                                                                                                                    

#line default
#line hidden
WriteLiteral("\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t\tchangeTitle(htmlDecode(\'");
#line 68 "../../Views/ObjectForm/_Show.cshtml"
                          Write(Model.DisplayName);

#line default
#line hidden
WriteLiteral("\'));\r\n\r\n\t\tsubscribeFormValidation(\'#");
#line 70 "../../Views/ObjectForm/_Show.cshtml"
                              Write(refreshButtonName);

#line default
#line hidden
WriteLiteral("\');\r\n\r\n");

#line 72 "../../Views/ObjectForm/_Show.cshtml"
         var formId = Model.ObjectOID + "button-beginEdit";

#line default
#line hidden
WriteLiteral("\r\n\r\n\t$(function () {\r\n\t\tif ($(\'.validation-summary-errors\').length != 0) {\r\n\t\t\t$(\'#" +
"");
#line 76 "../../Views/ObjectForm/_Show.cshtml"
               Write(formId);

#line default
#line hidden
WriteLiteral(" \').click();\r\n\t\t\t$(\'.validation-summary-errors\').addClass(\'alert\');\r\n\t\t}\r\n\t});" +
"\r\n\r\n\t</script>\r\n");

#line 80 "../../Views/ObjectForm/_Show.cshtml"
}

#line default
#line hidden
        }
        #pragma warning restore 1591
    }
}
