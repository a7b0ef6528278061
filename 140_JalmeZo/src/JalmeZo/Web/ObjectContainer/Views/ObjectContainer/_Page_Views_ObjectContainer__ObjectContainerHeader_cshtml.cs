namespace JalmeZo.Web.ObjectContainer.Views.ObjectContainer
{
    #line 3 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    using DS;
    
    #line default
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    #line 1 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    using JalmeZo.Web.Extenders;
    
    #line default
    #line hidden
    
    
    #line 2 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    using JalmeZo.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 1 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    #line default
    #line hidden
    
    #line 3 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    
    #line default
    #line hidden
    
    #line 4 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings;
    
    #line default
    #line hidden
    
    #line 5 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/_ObjectContainerHeader.cshtml")]
    public class _Page_Views_ObjectContainer__ObjectContainerHeader_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHeaderSettings>
    {



        #line hidden

        public _Page_Views_ObjectContainer__ObjectContainerHeader_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
            
            #line 8 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
 
            var objectContainerSettings = Model.ObjectContainerSettings;
            bool isUserGuest = (ViewBag.IsCurrentUserGuest is bool) ? ViewBag.IsCurrentUserGuest : false ;
            var checkBoxID = objectContainerSettings.MainDivID + "checkboxID";
            var tableID = "x" + HashCodeHelper.GetStringHashCode(objectContainerSettings.MainDivID) + "ObjectContainer-Columns";

            
            #line default
            #line hidden
WriteLiteral("\n<input type=\"hidden\" id =\"");


            
            #line 17 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
       Write(Model.ObjectContainerSettings.ViewOIDHiddenID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"ViewOIDHidden\" value=\"");


            
            #line 17 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                                                                                                                    Write(Model.ObjectContainerColumnSettings.ViewObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\"/>\n<input type=\"hidden\" id =\"");


            
            #line 18 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
       Write(Model.ObjectContainerSettings.UserViewHiddenID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"UserViewHidden\" value=\"");


            
            #line 18 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                                                                                                                Write(Model.ObjectContainerColumnSettings.UserView.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral("\"/>\n<input type=\"hidden\" class=\"ShowCheckBoxHidden\" value=\"");


            
            #line 19 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                                                                       Write(Model.ObjectContainerColumnSettings.ShowCheckbox.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral("\"/>\n\n<colgroup>\r\n");


            
            #line 22 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    
    if (Model.ObjectContainerColumnSettings.ShowCheckbox)
    {
        
            
            #line default
            #line hidden
WriteLiteral("\t\t<col style=\"width: 24px;\" />\r\n");


            
            #line 25 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\t\r\n");


            
            #line 27 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    if (Model != null && Model.ObjectContainerColumnSettings.Columns != null)
    {
        List<ColumnSettings> objectsColumns = new List<ColumnSettings>(Model.ObjectContainerColumnSettings.Columns);
        
        for (int i = 0; i < objectsColumns.Count; i++)
        {
            
            
            #line default
            #line hidden
WriteLiteral("\t\t\t<col style=\"width: ");


            
            #line 31 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
             Write(objectsColumns[i].RealWidth);

            
            #line default
            #line hidden
WriteLiteral("px;\" />\n");


            
            #line 32 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
        }
    }

            
            #line default
            #line hidden
WriteLiteral("</colgroup>\n\n<thead class=\"ObjectContainer-Columns\" id=\"");


            
            #line 35 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                                                    Write(tableID);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t<tr>\n");


            
            #line 37 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    
    if (Model.ObjectContainerColumnSettings.ShowCheckbox)
    {

        
            
            #line default
            #line hidden
WriteLiteral("\t\t<th class=\"CheckBoxCell\">\n\t\t\t<input type=\"checkbox\" id=\"");


            
            #line 40 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                                     Write(checkBoxID);

            
            #line default
            #line hidden
WriteLiteral("\" />\n\t\t\t<span class='FakeSpan'/>\n\t\t</th>\n");


            
            #line 42 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"


        
            
            #line default
            #line hidden
WriteLiteral("\t\t<script type=\"text/javascript\">\n\t\t\t\n\t\t\tsubscribeColumnCheckBoxClick(\n\t\t\t\t");


            
            #line 45 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
           Write((!objectContainerSettings.SingleSelect).ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\n\t\t\t\t\'");


            
            #line 46 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
            Write(checkBoxID);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\t");


            
            #line 47 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
           Write(objectContainerSettings.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral(",\n\t\t\t\t\'");


            
            #line 48 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
            Write(objectContainerSettings.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\t\'");


            
            #line 49 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
            Write(objectContainerSettings.Tag);

            
            #line default
            #line hidden
WriteLiteral("\'\n\t\t\t);\n\t\t\t\n\t\t</script>\n");


            
            #line 52 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    }

            
            #line default
            #line hidden
            
            #line 54 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    if (Model != null && Model.ObjectContainerColumnSettings.Columns != null)
    {
        List<ColumnSettings> objectsColumns = new List<ColumnSettings>(Model.ObjectContainerColumnSettings.Columns);
        
        for (int i = 0; i < objectsColumns.Count; i++)
        {
            string columnTag = objectsColumns[i].Tag;
            TPropertyTag tag = columnTag.ToPropertyTag();
            
            
            #line default
            #line hidden
            
            #line 58 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
           
            
    if (tag.IsEquals(PropertyTags.ObjectCategoryOID))
    {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t<th>\n\t\t\t\t\t\t<img src=\'");


            
            #line 62 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                         Write(AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.ImageCategoryIcon.png"));

            
            #line default
            #line hidden
WriteLiteral("\'/>\n\t\t\t\t\t\t<span class=\'FakeSpan\'/>\n\t\t\t\t\t</th>\n");


            
            #line 65 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    }
    else if (tag.IsEquals(Message.PR_IMPORTANCE))
    {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t<th JalmeZoTag=\"");


            
            #line 68 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                              Write(columnTag);

            
            #line default
            #line hidden
WriteLiteral("\">\n\t\t\t\t\t\t<img src=\'");


            
            #line 69 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                         Write(AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.importace16x16.png"));

            
            #line default
            #line hidden
WriteLiteral("\'/>\n\t\t\t\t\t\t<span class=\'FakeSpan\'/>\n\t\t\t\t\t</th>\n");


            
            #line 72 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    }
    else if (tag.IsEquals(Message.PR_HAS_ATTACH))
    {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t<th JalmeZoTag=\"");


            
            #line 75 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                              Write(columnTag);

            
            #line default
            #line hidden
WriteLiteral("\">\n\t\t\t\t\t\t<img src=\'");


            
            #line 76 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                         Write(AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.Attachment.png"));

            
            #line default
            #line hidden
WriteLiteral("\'/>\n\t\t\t\t\t\t<span class=\'FakeSpan\'/>\n\t\t\t\t\t</th>\n");


            
            #line 79 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    }
    else if (tag.IsEquals(Attributes.PR_FLAG_ICON.Tag))
    {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t<th JalmeZoTag=\"");


            
            #line 82 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                              Write(columnTag);

            
            #line default
            #line hidden
WriteLiteral("\">\n\t\t\t\t\t\t<img src=\'");


            
            #line 83 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                         Write(AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.flag_empty.png"));

            
            #line default
            #line hidden
WriteLiteral("\' />\n\t\t\t\t\t\t<span class=\'FakeSpan\'/>\n\t\t\t\t\t</th>\n");


            
            #line 86 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    }
    else
    {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t<th JalmeZoTag=\"");


            
            #line 88 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                              Write(columnTag);

            
            #line default
            #line hidden
WriteLiteral("\" SortOrder=\"");


            
            #line 88 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                                                           Write(objectsColumns[i].SortOrder);

            
            #line default
            #line hidden
WriteLiteral("\">\n\t\t\t\t\t<span title=\"");


            
            #line 89 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                             Write(objectsColumns[i].Title);

            
            #line default
            #line hidden
WriteLiteral("\">");


            
            #line 89 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                                                           Write(objectsColumns[i].Title);

            
            #line default
            #line hidden
WriteLiteral("</span>\n");


            
            #line 90 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"

                    if (objectsColumns[i].SortIndex != -1)
                    {
                        if (objectsColumns[i].SortOrder == 1)
 {
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t\t<span class=\"CellSort CellSort-Ascending CellSort-Opera pull-right\" />\r\n");


            
            #line 92 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                        }
                        else if (objectsColumns[i].SortOrder == 2)
 {
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t\t<span class=\"CellSort CellSort-Descending CellSort-Opera pull-right\" />" +
"\r\n");


            
            #line 94 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                        }
                    }

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t</th>\n");


            
            #line 96 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    }

            
            #line default
            #line hidden
            
            #line 97 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                  
        }
    }

            
            #line default
            #line hidden
WriteLiteral("\t</tr>\n</thead>\n\n");


            
            #line 102 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"


if (!Model.ObjectContainerSettings.DisableSorting)
{
        
        #line default
        #line hidden
WriteLiteral("\t<script type=\"text/javascript\">\r\n\r\n\t\t$(function () {\r\n\t\t\tsubs" +
"cribeObjectContainerColumnsEvents($.objectContainerAccessor({ elementInTabl" +
"e: $(\"#");


        
        #line 109 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
              Write(Model.ObjectContainerSettings.MainDivInternalContainerID);

        
        #line default
        #line hidden
WriteLiteral("\") }), ");


        
        #line 109 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                                                                                                                                                                                                                      Write(isUserGuest.ToJSBoolean());

        
        #line default
        #line hidden
WriteLiteral(");\r\n\t\t});\r\n\n\t</script>\r\n");


        
        #line 113 "..\..\..\FossDoc.Web.ObjectContainer\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
}

        #line default
        #line hidden
        }
    }
}
