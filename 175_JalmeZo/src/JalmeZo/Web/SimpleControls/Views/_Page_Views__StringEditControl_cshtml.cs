namespace JalmeZo.Web.SimpleControls.Views
{
	using System.Web;
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.Mvc.Html;
	using System.Web.Routing;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.WebPages;
	using JalmeZo.Web.SimpleControls.Model;
	using Dravodor.JalmeZo.ObjectModel.Data;
	
	using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentsLibrary;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/_StringEditControl.cshtml")]
	public class _Page_Views__StringEditControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.SimpleControls.Model.SimpleControlSettings>
	{
		public _Page_Views__StringEditControl_cshtml()
		{
		}
		protected System.Web.HttpApplication ApplicationInstance
		{
			get
			{
				return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
			}
		}
		public override void Execute()
		{
			
			#line 1 "..\..\Views\_StringEditControl.cshtml"
  
    IJalmeZoSession session = Session["JalmeZoSession"] as IJalmeZoSession;
    if (session == null) return;

    int format = 1000; // Default/standard Text.
    if (Model.AttributeDescription != null)
        format = Model.AttributeDescription.Format;

    AttributeDescription2 ad2 = Model.Hidden ? new AttributeDescription2() : Model.AttributeDescription2 ?? new AttributeDescription2();
    int numberOfLinesInMultiline = DocumentsLibraryHelper.GetNumberOfLinesInMultilineField(session);

#line default
#line hidden
WriteLiteral("\t<div class=\"StringEditControl\" style=\"width: 100%; ");

            
            #line 31 "..\..\Views\_StringEditControl.cshtml"
   Write(Model.Hidden ? "display:none;" : string.Empty);

#line default
#line hidden
WriteLiteral("\">\n");


            
            #line 32 "..\..\Views\_StringEditControl.cshtml"
		if (format == 1000)
		{

#line default
#line hidden
            
            #line 34 "..\..\Views\_StringEditControl.cshtml"
       Write(Html.TextBox(Model.PropertyName, Model.Property, new {
          style = "width: 100%; resize:none;",
          maxlength = ad2.Maximum ?? 450,
          id = Model.EditorControlID,
          @class="form-control input-sm JalmeZoText"
          }));

#line default
#line hidden
			
            
            #line 38 "..\..\Views\_StringEditControl.cshtml"
		}
		else if (format == 1111)
		{
			
            
            #line 40 "..\..\Views\_StringEditControl.cshtml"
       Write(Html.TextArea(Model.PropertyName, Model.Property as string, new { style = "width: 100%; resize:none;height:34px;min-height:34px;", id = Model.EditorControlID, @class="form-control JalmeZoText"}));

#line default
#line hidden
WriteLiteral("\t\t\t\t<button class='btn btn-xs btn-default' style=\"display:none;\"></button>\r\n");
			
            
            #line 41 "..\..\Views\_StringEditControl.cshtml"
		}
		else
		{
			
            
            #line 43 "..\..\Views\_StringEditControl.cshtml"
       Write(Html.TextArea(Model.PropertyName,  Model.Property as string, new { style = "width: 100%; resize:none;height:34px;min-height:34px;", maxlength = ad2.Maximum ?? 450, id = Model.EditorControlID, @class="form-control JalmeZoText"}));

#line default
#line hidden
WriteLiteral("\t\t\t\t<button class='btn btn-xs btn-default' style=\"display:none;\"></button>\r\n");


            
            #line 45 "..\..\Views\_StringEditControl.cshtml"
		}

#line default
#line hidden
WriteLiteral("\t</div>\n\t<script type=\"text/javascript\">\r\n\t\t$(function () {\r\n\t\t\tneedToDisableControlAtStartUp(\'");

            
            #line 50 "..\..\Views\_StringEditControl.cshtml"
                                Write(Model.EditorControlID);

#line default
#line hidden
WriteLiteral("\', \'");

            
            #line 50 "..\..\Views\_StringEditControl.cshtml"
                                                 Write(Model.IsDisabled);

#line default
#line hidden
WriteLiteral("\');\r\n\r\n");


            
            #line 52 "..\..\Views\_StringEditControl.cshtml"
			if (format != 1000)
			{
			
            
            #line 54 "..\..\Views\_StringEditControl.cshtml"
          Write(Html.Raw("var textareaAutosizer = $.textareaAutosizer({DivContainer:$('#" + Model.EditorControlID + "').parent(), RowCount:" + numberOfLinesInMultiline + " });"));

#line default
#line hidden
			
            
            #line 55 "..\..\Views\_StringEditControl.cshtml"
			}

#line default
#line hidden
WriteLiteral("\t\t});\n\t</script>\n");

		}
	}
}
#pragma warning restore 1591
