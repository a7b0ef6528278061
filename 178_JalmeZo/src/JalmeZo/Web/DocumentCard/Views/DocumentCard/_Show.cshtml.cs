namespace JalmeZo.Web.DocumentCard.Views.DocumentCard
{
    #line 1 "..\..\Views\DocumentCard\_Show.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\DocumentCard\_Show.cshtml"
    using System.Collections.Generic;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\DocumentCard\_Show.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\DocumentCard\_Show.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\DocumentCard\_Show.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\DocumentCard\_Show.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\DocumentCard\_Show.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\DocumentCard\_Show.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\DocumentCard\_Show.cshtml"
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\DocumentCard\_Show.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\DocumentCard\_Show.cshtml"
    using System.Resources;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\DocumentCard\_Show.cshtml"
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\DocumentCard\_Show.cshtml"
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\DocumentCard\_Show.cshtml"
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\DocumentCard\_Show.cshtml"
    using JalmeZo.Web.DocumentCard.Helpers;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\DocumentCard\_Show.cshtml"
    using JalmeZo.Web.DocumentCard.Models.DocumentCard;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\DocumentCard\_Show.cshtml"
    using JalmeZo.Web.Models;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\DocumentCard\_Show.cshtml"
    using JalmeZo.Web.Modules.DocumentCard;
    
    #line default
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    #line 2 "..\..\Views\DocumentCard\_Show.cshtml"
    
    #line default
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web.DocumentCard.Helpers;
    using JalmeZo.Web.DocumentCard.Models.DocumentCard;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Modules.DocumentCard;
    using JalmeZo.Web.Modules.Forms;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DocumentCard/_Show.cshtml")]
    public class _Page_Views_DocumentCard__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_DocumentCard__Show_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.WebPages.WebPageBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 19 "..\..\Views\DocumentCard\_Show.cshtml"
  
    var webClient = ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings;
    var ObjectDocumentCardHelper = new DocumentCardHelper(Model.JalmeZoSession, Model);
    var visibleInOrderTags = ObjectDocumentCardHelper.VisibleTagsInOrder;
    var documentCardID = "documentCard" + Model.Prefix;

            
            #line default
            #line hidden
            
            #line 24 "..\..\Views\DocumentCard\_Show.cshtml"
     if (webClient.LiteModePosition == Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.LiteModePositionEnum.BeforeCard)
    {
        foreach (var partial in ObjectDocumentCardHelper.LiteViewPartials)
        {
            
            #line default
            #line hidden
            
            #line 27 "..\..\Views\DocumentCard\_Show.cshtml"
       Html.RenderPartial(partial.URL, Model);

            
            #line default
            #line hidden
            
            #line 27 "..\..\Views\DocumentCard\_Show.cshtml"
                                                    
        }

            
            #line default
            #line hidden
WriteLiteral("\t\t<div class=\"form-part-title\">\r\n\t\t\t<img src=\"/Content/Temp/JalmeZo.Web.DocumentCar" +
"d.Content.Images.DocumentCard.png\" width=\"16px\" height=\"16px\">\r\n\t\t\t");

            
            #line 33 "..\..\Views\DocumentCard\_Show.cshtml"
       Write(JalmeZo.Web.DocumentCard.Models.DocumentCard.Resource.DocumentCardName);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t</div>\r\n");

            
            #line 35 "..\..\Views\DocumentCard\_Show.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\t<div id=\"");

            
            #line 36 "..\..\Views\DocumentCard\_Show.cshtml"
      Write(documentCardID);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t<div id=\"documentCard-top\">\r\n");

            
            #line 38 "..\..\Views\DocumentCard\_Show.cshtml"
             foreach (var partial in ObjectDocumentCardHelper.TopPartials)
            {
            
            #line default
            #line hidden
            
            #line 39 "..\..\Views\DocumentCard\_Show.cshtml"
           Html.RenderPartial(partial.URL, Model);

            
            #line default
            #line hidden
            
            #line 39 "..\..\Views\DocumentCard\_Show.cshtml"
                                                        
            }

            
            #line default
            #line hidden
WriteLiteral("\t\t</div>\r\n\t\t<div id=\"documentCardCenter\">\r\n");

            
            #line 44 "..\..\Views\DocumentCard\_Show.cshtml"
             foreach (var tag in visibleInOrderTags)
            {
                var attr = ObjectDocumentCardHelper.GetAttributeDescription(tag);
                var simpleControlSettings = ObjectDocumentCardHelper.CreateFieldRowControl(tag);

                if (attr != null && simpleControlSettings != null)
                {
                    
            
            #line default
            #line hidden
            
            #line 50 "..\..\Views\DocumentCard\_Show.cshtml"
               Html.DocumentCardRowControl(
                        new DocumentCardRowSettings
                        {  
                            SimpleControlSettings = simpleControlSettings,
                            Title = attr.DisplayName + ":",
                            ValidationName = attr.Name
                        }
                    );

            
            #line default
            #line hidden
            
            #line 57 "..\..\Views\DocumentCard\_Show.cshtml"
                    
                }
            }

            
            #line default
            #line hidden
            
            #line 58 "..\..\Views\DocumentCard\_Show.cshtml"
             foreach (var partial in ObjectDocumentCardHelper.CenterPartials)
            {
            
            #line default
            #line hidden
            
            #line 59 "..\..\Views\DocumentCard\_Show.cshtml"
           Html.RenderPartial(partial.URL, Model);

            
            #line default
            #line hidden
            
            #line 59 "..\..\Views\DocumentCard\_Show.cshtml"
                                                        
            }

            
            #line default
            #line hidden
WriteLiteral("\t\t</div>\r\n\t\t<div id=\"documentCard-bottom\">\r\n");

            
            #line 63 "..\..\Views\DocumentCard\_Show.cshtml"
             foreach (var partial in ObjectDocumentCardHelper.BottomPartials)
            {
            
            #line default
            #line hidden
            
            #line 64 "..\..\Views\DocumentCard\_Show.cshtml"
           Html.RenderPartial(partial.URL, Model);

            
            #line default
            #line hidden
            
            #line 64 "..\..\Views\DocumentCard\_Show.cshtml"
                                                        
            }

            
            #line default
            #line hidden
WriteLiteral("\t\t</div>\r\n\t</div>\r\n");

            
            #line 67 "..\..\Views\DocumentCard\_Show.cshtml"
     if (webClient.LiteModePosition == Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.LiteModePositionEnum.AfterCard)
    {
        foreach (var partial in ObjectDocumentCardHelper.LiteViewPartials)
        {
            
            #line default
            #line hidden
            
            #line 70 "..\..\Views\DocumentCard\_Show.cshtml"
       Html.RenderPartial(partial.URL, Model);

            
            #line default
            #line hidden
            
            #line 70 "..\..\Views\DocumentCard\_Show.cshtml"
                                                    
        }
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n<script type=\"text/javascript\">\r\n\r\n\tfunction _UpdateDocumentCardFieldState(all" +
"FieldReadonly) {\r\n");

            
            #line 76 "..\..\Views\DocumentCard\_Show.cshtml"
                        
                    var emptyRequiredControls = new List<String>();

                    foreach (var tag in visibleInOrderTags)
                    {
                        var fieldRowControl = ObjectDocumentCardHelper.GetFieldRowControl(tag);

                        if (fieldRowControl != null)
                        {
                            if (ObjectDocumentCardHelper.IsHiddenTag(tag))
                            {
                    
            
            #line default
            #line hidden
            
            #line 87 "..\..\Views\DocumentCard\_Show.cshtml"
               Write(Html.Raw("hideField('" + DocumentCardHelper.CreateRowID(fieldRowControl.EditorControlID) + "');"));

            
            #line default
            #line hidden
            
            #line 87 "..\..\Views\DocumentCard\_Show.cshtml"
                                                                                                                         
                            }
                            else if (ObjectDocumentCardHelper.IsReadonlyTag(tag))
                            {
                    
            
            #line default
            #line hidden
            
            #line 90 "..\..\Views\DocumentCard\_Show.cshtml"
               Write(Html.Raw("changeControlReadOnlyState('" + fieldRowControl.EditorControlID + "', true);"));

            
            #line default
            #line hidden
            
            #line 90 "..\..\Views\DocumentCard\_Show.cshtml"
                                                                                                    
                            }
                            else
                            {
                    
            
            #line default
            #line hidden
            
            #line 93 "..\..\Views\DocumentCard\_Show.cshtml"
               Write(Html.Raw("changeControlReadOnlyState('" + fieldRowControl.EditorControlID + "', allFieldReadonly);"));

            
            #line default
            #line hidden
            
            #line 93 "..\..\Views\DocumentCard\_Show.cshtml"
                                                                                                                         

                                if (ObjectDocumentCardHelper.IsValueRequiredTag(tag))
                                {
                                    var controlID = fieldRowControl.EditorControlID;
                                    var labelID = DocumentCardHelper.CreateLabelID(controlID);
                    
            
            #line default
            #line hidden
            
            #line 98 "..\..\Views\DocumentCard\_Show.cshtml"
                Write(Html.Raw("$('#" + controlID + "').attr('labelID', '" + labelID + "'); "));

            
            #line default
            #line hidden
            
            #line 98 "..\..\Views\DocumentCard\_Show.cshtml"
                                                                                           
                                    
            
            #line default
            #line hidden
            
            #line 99 "..\..\Views\DocumentCard\_Show.cshtml"
               Write(Html.Raw("subscribeValueChange('" + controlID + "');"));

            
            #line default
            #line hidden
            
            #line 99 "..\..\Views\DocumentCard\_Show.cshtml"
                                                                   
                                    
            
            #line default
            #line hidden
            
            #line 100 "..\..\Views\DocumentCard\_Show.cshtml"
               Write(Html.Raw("updateValueRequiredState('" + controlID + "');"));

            
            #line default
            #line hidden
            
            #line 100 "..\..\Views\DocumentCard\_Show.cshtml"
                                                                        
                                    emptyRequiredControls.Add(controlID);
                                }
                            }
                        }
                    }
                    
            
            #line default
            #line hidden
WriteLiteral("\t};\r\n\r\n\r\n\tsubscribeDocumentCardsEvents();\r\n\r\n\tfunction subscribeDocumentCardsEven" +
"ts(){\r\n\r\n\t\tsubscribeFormEvent(\r\n\t\t\t$(\'#");

            
            #line 110 "..\..\Views\DocumentCard\_Show.cshtml"
                 Write(documentCardID);

            
            #line default
            #line hidden
WriteLiteral("\'),\r\n\t\t\t\'beginEdit\',\r\n\t\t\tfunction (e, eventInfo) {\r\n\t\t\t\t_UpdateDocumentCardFieldS" +
"tate(false);\n\t\t\t});\r\n\r\n\t\tsubscribeFormEvent(\r\n\t\t\t$(\'#");

            
            #line 114 "..\..\Views\DocumentCard\_Show.cshtml"
                 Write(documentCardID);

            
            #line default
            #line hidden
WriteLiteral("\'),\r\n\t\t\t\'endEdit\',\r\n\t\t\tfunction (e, eventInfo) {\r\n\t\t\t\tif(!validateDocumentCardsFi" +
"elds()){\r\n\t\t\t\t\tshowAlertErrorMessage($(\'#");

            
            #line 116 "..\..\Views\DocumentCard\_Show.cshtml"
                                                         Write(documentCardID);

            
            #line default
            #line hidden
WriteLiteral("\'), ObjectFormLocalizationText.NeedFillRequiredFields);\r\n\t\t\t\t\te.preventDefault();\r\n\t" +
"\t\t\t}\r\n\t\t\t});\r\n\t}\r\n\r\n\tfunction validateDocumentCardsFields(){\r\n\r\n\t\tvar emptyFieldsE" +
"xists = false;\r\n\r\n");

            
            #line 123 "..\..\Views\DocumentCard\_Show.cshtml"
             foreach (var controlID in emptyRequiredControls)
            {
            
            #line default
            #line hidden
            
            #line 124 "..\..\Views\DocumentCard\_Show.cshtml"
           Write(Html.Raw(String.Format("\t\temptyFieldsExists |= documentCardFieldIsValueEmpty(\'{0}\');{1}", controlID, Environment.NewLine)));

            
            #line default
            #line hidden
            
            #line 124 "..\..\Views\DocumentCard\_Show.cshtml"
                                                                                                      
            }

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\treturn !emptyFieldsExists;\r\n\t}\r\n\r\n\t_UpdateDocumentCardFieldState(");

            
            #line 128 "..\..\Views\DocumentCard\_Show.cshtml"
                                       Write((!Model.IsNew).ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(");\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
