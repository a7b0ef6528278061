namespace JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View
{
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web.Extenders;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/View/_Show.cshtml")]
    public class _Page_Views_ObjectContainer_View__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_ObjectContainer_View__Show_cshtml()
        {
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }

        public override void Execute()
        {
WriteLiteral("\n");


            
            #line 3 "..\..\Views\ObjectContainer\View\_Show.cshtml"
  
    IJalmeZoSession jalmeZoSession = ViewBag.JalmeZoSession as IJalmeZoSession;
    string viewAvalibleCategoriesID = this.Model.Prefix + "_viewAvalibleCategories";
    string viewAvalibleAttributesID = this.Model.Prefix + "_viewAvalibleAttributes";
    string priviewObjectContainerID = this.Model.Prefix + "_priviewObjectContainer";
    string nameID = this.Model.Prefix + "_name";
    string labelID = this.Model.Prefix + "_label";
    string showHiddenAttributesID = this.Model.Prefix + "_showHiddenAttributes";

    string viewName = string.Empty;
    string attributeTreeID = string.Empty;
    string defaultViewCheckBoxID = this.Model.Prefix + "_defaultViewCheckBox";
    
    JalmeZo.Web.ObjectContainer.Models.ObjectContainer.View.ViewPartialFormSettings viewPartialFormSettings = null;
    using(var viewHelper = new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.View.ViewsHelper( jalmeZoSession, this.Model.ObjectOID.ToOID(), Dravodor.JalmeZo.ObjectModel.Data.Views.CategoryesViewListContent.Document))
    {
        viewName = viewHelper.DisplayName;
        viewPartialFormSettings = viewHelper.ViewPartialFormSettings;
    }
    
    int previousFieldSum = viewPartialFormSettings.Fields.Sum(item => item.RealWidth);

    
	attributeTreeID = "attributeTree_" + viewPartialFormSettings.ObjectOID;
    string clearButtonID = this.Model.Prefix + "clearButton";
    string resetSettingsButtonID = this.Model.Prefix + "resetSettingsButton";
    
    string categoryFilterButtonID = this.Model.Prefix + "categoryFilterButton";

            
            #line default
            #line hidden
WriteLiteral("\n");

WriteLiteral("<table>\r\n\t<colgroup>\r\n\t\t<col style=\"width: 64px;\">\r\n\t\t<col style=\"width: 200p" +
"x;\">\r\n\t\t<col style=\"width: 100%;\">\r\n\t</colgroup>\r\n\t<tbody>\r\n\t<tr>\r\n\t\t" +
"<td>\r\n\t\t\t<img src=\"");


           Write( Url.Content( "~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.viewEdit.png" ) );

WriteLiteral("\" />\n\t\t</td>\r\n\t\t<td style=\"padding-left:5px;padding-right:3px\">\r\n\t\t\t<span id=\"" +
"");


       Write( labelID );

WriteLiteral("\">");


                Write( Resource.FormNameLabel );

WriteLiteral("</span>\r\n\t\t</td>\r\n\t\t<td>\r\n\t\t\t<input id=\"");


       Write( nameID );

WriteLiteral("\" type=\"text\" class=\"form-control input-sm\" value=\"");


                                                                      Write( viewName );

WriteLiteral("\" style=\"display:inline;width:100%;\"/>\n\t\t</td>\r\n\t</tr>\r\n\t</tbody>\r\n</table>\n\n<br" +
"/>\n\n<label style=\"font-weight: normal;\"><input id=\"");


                                         Write( defaultViewCheckBoxID );

WriteLiteral("\" type=\"checkbox\" ");


                                                                      Write( viewPartialFormSettings.DefaultView ? "checked='checked'" : string.Empty );

WriteLiteral(" style='padding-right: 20px;' /><span>");


                                                                                                                                                           Write( Resource.DefaultView );

WriteLiteral("</span></label>\n\n<br/>\n<br/>\n\n<span>");


  Write( Resource.Preview );

WriteLiteral("</span>\n\n<br/>\n\n<div id=\"");


Write( priviewObjectContainerID );

WriteLiteral("\" class=\"ObjectContainer ObjectContainerPreview\" style=\"height: 40px;\">\n\t<table sty" +
"le=\"width:");


            Write( previousFieldSum == 0 ? "100%" : previousFieldSum + "px" );

WriteLiteral(";\">\n\t\t<colgroup>\r\n\t\t</colgroup>\n\t\t<thead class=\"ObjectContainer-Columns\">\r\n\t" +
"\t\t<tr>\r\n\t\t\t</tr>\n\t\t</thead>\n\t</table>\n</div>\n\n\n<br/>\n<br/>\n<span>");


     Write( Resource.FieldSettings );

WriteLiteral("</span>\n\n<br/>\n\n<table style=\"width:100%; table-layout: fixed;\">\r\n\t<colgroup>\r\n\t\t<col" +
" style=\"width: 50%;\">\r\n\t\t<col style=\"width: 10px;\">\r\n\t\t<col style=\"width: 50%;\">\r\n\t</" +
"colgroup>\r\n\t<tbody>\r\n\t\t<tr>\r\n\t\t\t<td class=\"fieildSettingContainer\">\r\n\t\t\t\t<div styl" +
"e=\"height:40px;\">\r\n\t\t\t\t\t<span>");


    Write( Resource.Categories );

WriteLiteral("</span>\r\n\t\t\t\r\n\t\t\t\t\t<div class=\"btn-group\" id=\"");


                            Write( categoryFilterButtonID + "-group" );

WriteLiteral("\">\r\n\t\t\t\t\t\t<button id=\"");


                 Write( categoryFilterButtonID );

WriteLiteral("\" class=\"btn btn-default dropdown-toggle\" type=\"button\" data-toggle=\"dropdown\" t" +
"itle=\"");


                                                                                                           Write( Resource.Current );

WriteLiteral("\" tag=\"");


                                                                                                                               Write( Dravodor.JalmeZo.ObjectModel.Data.Views.CategoryesViewListContent.Document );

WriteLiteral("\">\r\n\t\t\t\t\t\t\t<span>");


                    Write( Resource.Current );

WriteLiteral("</span>\r\n\t\t\t\t\t\t\t<span class=\"caret\"></span>\r\n\t\t\t\t\t\t</button>\r\n\t\t\t\t\t\t<ul" +
" class=\"dropdown-menu\">\r\n\t\t\t\t\t\t\t<li><a href=\"#\" tag=\"");


                                    Write( Dravodor.JalmeZo.ObjectModel.Data.Views.CategoryesViewListContent.Document );

WriteLiteral("\">");


                                                                                                                 Write( Resource.Current );

WriteLiteral("</a></li>\r\n\t\t\t\t\t\t\t<li><a href=\"#\" tag=\"");


                                    Write( Dravodor.JalmeZo.ObjectModel.Data.Views.CategoryesViewListContent.DocumentsAndDcitonaryes );

WriteLiteral("\">");


                                                                                                                                                         Write( Resource.DocumentsAndDictionaryes );

WriteLiteral("</a></li>\r\n\t\t\t\t\t\t\t<li><a href=\"#\" tag=\"");


                                    Write( Dravodor.JalmeZo.ObjectModel.Data.Views.CategoryesViewListContent.Documents );

WriteLiteral("\">");


                                                                                                                                           Write( Resource.Documents );

WriteLiteral("</a></li>\r\n\t\t\t\t\t\t\t<li><a href=\"#\" tag=\"");


                                    Write( Dravodor.JalmeZo.ObjectModel.Data.Views.CategoryesViewListContent.Dictionaries );

WriteLiteral("\">");


                                                                                                                                              Write( Resource.Dictionaryes );

WriteLiteral("</a></li>\r\n\t\t\t\t\t\t\t<li><a href=\"#\" tag=\"");


                                    Write( Dravodor.JalmeZo.ObjectModel.Data.Views.CategoryesViewListContent.CategoryFilterEmpty );

WriteLiteral("\">");


                                                                                                                                               Write( Resource.All );

WriteLiteral("</a></li>\r\n\t\t\t\t\t\t</ul>\r\n\t\t\t\t\t</div>\r\n\t\t\t\t</div>\n\t\t\t\t<div style=\"overflow" +
":scroll;height:400px;\">\r\n\t\t\t\t\t<div id=\"");


                      Write( viewAvalibleCategoriesID );

WriteLiteral("\"></div>\n\t\t\t\t</div>\n\t\t\t</td>\n\t\t\t<td class=\"fieildSettingContainerEmpty\">\n\t\t\t" +
"</td>\n\t\t\t<td class=\"fieildSettingContainer\">\n\t\t\t\t<div style=\"height:40px;\">\r\n\t\t\t\t\t<d" +
"iv>");


    Write( Resource.Attributes );

WriteLiteral("</div>\r\n\t\t\t\t\t<div><label><input type=\"checkbox\" id=\"");


                                       Write( showHiddenAttributesID );

WriteLiteral("\"/>");


                                                                     Write( Resource.ShowHiddenAttributes );

WriteLiteral("</label></div>\n\t\t\t\t</div>\r\n\t\t\t\t<div style=\"overflow:scroll;height:400px;\">\r\n\t\t\t" +
"\t\t<div id=\"");


        Write( viewAvalibleAttributesID );

WriteLiteral("\"></div>\r\n\t\t\t\t</div>\r\n\t\t\t</td>\r\n\t\t</tr>\r\n\t</tbody>\r\n</table>\n\n\n<script t" +
"ype=\"text/javascript\">\r\n\n\t$(function (){\n\n\t\tvar viewEditiorManager = $.viewEditiorMana" +
"ger({ \r\n\t\t\tcolumnEditorControlID: \'");


                                              Write( priviewObjectContainerID );

WriteLiteral("\', \r\n\t\t\tviewAvalibleCategoriesID: \'");


                                          Write( viewAvalibleCategoriesID );

WriteLiteral("\',\r\n\t\t\tviewAvalibleAttributesID: \'");


                                          Write( viewAvalibleAttributesID );

WriteLiteral("\',\r\n\t\t\tnameID : \'");


                     Write( nameID );

WriteLiteral("\',\r\n\t\t\tlabelID: \'");


                    Write( labelID );

WriteLiteral("\',\r\n\t\t\tattributeTreeID : \'");


                           Write( attributeTreeID );

WriteLiteral("\',\r\n\t\t\tshowHiddenAttributesID : \'");


                                Write( showHiddenAttributesID );

WriteLiteral("\',\r\n\t\t\tsaveCompliteMessage: \'");


                        Write( Resource.Saved );

WriteLiteral("\',\r\n\t\t\tdefaultViewCheckBoxID: \'");


                             Write( defaultViewCheckBoxID );

WriteLiteral("\',\r\n\t\t\tclearButtonID: \'");


                       Write( clearButtonID );

WriteLiteral("\',\r\n\t\t\tresetSettingsButtonID: \'");


                             Write( resetSettingsButtonID );

WriteLiteral("\',\r\n\t\t\tcategoryFilterButtonID: \'");


                              Write( categoryFilterButtonID );

WriteLiteral("\',\r\n\t\t\tviewEditorData: ");


                         Write( Html.Raw( viewPartialFormSettings.ToJson() ) );

WriteLiteral(" });\r\n\r\n\t\tviewEditiorManager.reloadData();\r\n\t});\r\n\r\n</script>\n");


        }
    }
}
