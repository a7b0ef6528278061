#pragma warning disable 1591
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ObjectModel.Data.Views;
    using JalmeZo.Web;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Controllers;
    using JalmeZo.Web.ObjectContainer.Extenders;
    using JalmeZo.Web.ObjectContainer.Models;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer.View;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/View/_Show.cshtml")]
    public class _Views_ObjectContainer_View__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel> {
        public _Views_ObjectContainer_View__Show_cshtml() {
        }
        public override void Execute() {

    Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession documentsSession = this.ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;

    string viewAvalibleCategoriesID = Model.Prefix + "_viewAvalibleCategories";
    string viewAvalibleAttributesID = Model.Prefix + "_viewAvalibleAttributes";
    string columnEditorControlID = Model.Prefix + "_priviewObjectContainer";
    string nameID = Model.Prefix + "_name";
    string labelID = Model.Prefix + "_label";
    string showHiddenAttributesID = Model.Prefix + "_showHiddenAttributes";
    string displayName = string.Empty;
    string defaultViewCheckBoxID = Model.Prefix + "_defaultViewCheckBox";
    string autoSizeCheckBoxID = Model.Prefix + "_autoSizeCheckBox";
    JalmeZo.Web.ObjectContainer.Models.ObjectContainer.View.ViewPartialFormSettings viewPartialFormSettings = null;


    using (JalmeZo.Web.ObjectContainer.Models.ObjectContainer.View.ViewsHelper viewHelper =
            new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.View.ViewsHelper(
                documentsSession,
                Model.ObjectOID.ToOID(),
                CategoryesViewListContent.Current
             )
        )
    {
        displayName = viewHelper.DisplayName;
        viewPartialFormSettings = viewHelper.ViewPartialFormSettings;
    }

    int Width = viewPartialFormSettings.Fields.Sum((WebFieldSettings item) => { return item.RealWidth; });

    
    string attributeTreeID = "attributeTree_" + viewPartialFormSettings.ObjectOID;


    //id tlaitek:
    string tableClearButtonId = Model.Prefix + "clearButton";
    string tableResetSettingsButtonId = Model.Prefix + "resetSettingsButton";
    string tableCategoryFilterButtonId = Model.Prefix + "categoryFilterButton";

WriteLiteral("\n\n<table>\r\n\t<colgroup>\r\n\t\t<col");

WriteLiteral(" style=\"width: 64px;\"");

WriteLiteral(">\r\n\t\t<col");

WriteLiteral(" style=\"width: 200px;\"");

WriteLiteral(">\r\n\t\t<col");

WriteLiteral(" style=\"width: 100%;\"");

WriteLiteral(">\r\n\t</colgroup>\r\n\t<tbody>\r\n\t<tr>\r\n\t\t<td>\r\n\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1798)
, Tuple.Create("\"", 1895)
, Tuple.Create(Tuple.Create("", 1804), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.viewEdit.png")
, 1804), false)
);

WriteLiteral(" />\n\t\t</td>\r\n\t\t<td");

WriteLiteral(" style=\"padding-left:5px;padding-right:3px\"");

WriteLiteral(">\r\n\t\t\t<span");

WriteAttribute("id", Tuple.Create(" id=\"", 1968)
, Tuple.Create("\"", 1981)
, Tuple.Create(Tuple.Create("", 1973), Tuple.Create<System.Object, System.Int32>(labelID
, 1973), false)
);

WriteLiteral(">");

Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Resource.FormNameLabel);

WriteLiteral("</span>\r\n\t\t</td>\r\n\t\t<td>\r\n\t\t\t<input");

WriteAttribute("id", Tuple.Create(" id=\"", 2096)
, Tuple.Create("\"", 2108)
, Tuple.Create(Tuple.Create("", 2101), Tuple.Create<System.Object, System.Int32>(nameID
, 2101), false)
);

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"form-control input-sm\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2151)
, Tuple.Create("\"", 2164)
, Tuple.Create(Tuple.Create("", 2159), Tuple.Create<System.Object, System.Int32>(displayName
, 2159), false)
);

WriteLiteral(" style=\"display:inline;width:100%;\"");

WriteLiteral("/>\n\t\t</td>\r\n\t</tr>\r\n\t</tbody>\r\n</table>\n\n<br/>\n\n<label");

WriteLiteral(" style=\"font-weight: normal;padding-right: 10px;\"");

WriteLiteral("><input");

WriteAttribute("id", Tuple.Create(" id=\"", 2310)
, Tuple.Create("\"", 2334)
, Tuple.Create(Tuple.Create("", 2315), Tuple.Create<System.Object, System.Int32>(autoSizeCheckBoxID
, 2315), false)
);

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" ");

Write(viewPartialFormSettings.AutoSize ? "checked='checked'" : string.Empty);

WriteLiteral(" style='padding-right: 20px;' /><span>");

Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Resource.AutoSizeColumns);

WriteLiteral("</span></label>\r\n\n<label");

WriteLiteral(" style=\"font-weight: normal;\"");

WriteLiteral("><input");

WriteAttribute("id", Tuple.Create(" id=\"", 2602)
, Tuple.Create("\"", 2629)
, Tuple.Create(Tuple.Create("", 2607), Tuple.Create<System.Object, System.Int32>(defaultViewCheckBoxID
, 2607), false)
);

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" ");

Write(viewPartialFormSettings.DefaultView ? "checked='checked'" : string.Empty);

WriteLiteral(" style='padding-right: 20px;' /><span>");

Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Resource.DefaultView);

WriteLiteral("</span></label>\n\n<br/>\n<br/>\n\n<span>");

Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Resource.Preview);

WriteLiteral("</span>\n\n<br/>\n\n<div");

WriteAttribute("id", Tuple.Create(" id=\"", 2962)
, Tuple.Create("\"", 2992)
, Tuple.Create(Tuple.Create("", 2967), Tuple.Create<System.Object, System.Int32>(columnEditorControlID
, 2967), false)
);

WriteLiteral(" class=\"ObjectContainer ObjectContainerPreview\"");

WriteLiteral(" style=\"height: 40px;\"");

WriteLiteral(">\n\t<table");

WriteAttribute("style", Tuple.Create(" style=\"", 3071)
, Tuple.Create("\"", 3123)
, Tuple.Create(Tuple.Create("", 3079), Tuple.Create("width:", 3079), true)
, Tuple.Create(Tuple.Create("", 3085), Tuple.Create<System.Object, System.Int32>(Width == 0 ? "100%" : Width.ToString() + "px"
, 3085), false)
, Tuple.Create(Tuple.Create("", 3122), Tuple.Create(";", 3122), true)
);

WriteLiteral(">\n\t\t<colgroup>\r\n\t\t</colgroup>\n\t\t<thead");

WriteLiteral(" class=\"ObjectContainer-Columns\"");

WriteLiteral(">\r\n\t\t\t<tr>\r\n\t\t\t</tr>\n\t\t</thead>\n\t</table>\n</div>\n\n\n<br/>\n<br/>\n<span>");

Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Resource.FieldSettings);

WriteLiteral("</span>\n\n<br/>\n\n<table");

WriteLiteral(" style=\"width:100%; table-layout: fixed;\"");

WriteLiteral(">\r\n\t<colgroup>\r\n\t\t<col");

WriteLiteral(" style=\"width: 50%;\"");

WriteLiteral(">\r\n\t\t<col");

WriteLiteral(" style=\"width: 10px;\"");

WriteLiteral(">\r\n\t\t<col");

WriteLiteral(" style=\"width: 50%;\"");

WriteLiteral(">\r\n\t</colgroup>\r\n\t<tbody>\r\n\t\t<tr>\r\n\t\t\t<td");

WriteLiteral(" class=\"fieildSettingContainer\"");

WriteLiteral(">\r\n\t\t\t\t<div");

WriteLiteral(" style=\"height:40px;\"");

WriteLiteral(">\r\n\t\t\t\t\t<span>");

Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Resource.Categories);

WriteLiteral("</span>\r\n\t\t\t\r\n\t\t\t\t\t<div");

WriteLiteral(" class=\"btn-group\"");

WriteAttribute("id", Tuple.Create(" id=\"", 3739)
, Tuple.Create("\"", 3780)
, Tuple.Create(Tuple.Create("", 3744), Tuple.Create<System.Object, System.Int32>(tableCategoryFilterButtonId + "-group"
, 3744), false)
);

WriteLiteral(">\r\n\t\t\t\t\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 3797)
, Tuple.Create("\"", 3825)
, Tuple.Create(Tuple.Create("", 3802), Tuple.Create<System.Object, System.Int32>(tableCategoryFilterButtonId
, 3802), false)
);

WriteLiteral(" class=\"btn btn-default dropdown-toggle\"");

WriteLiteral(" type=\"button\"");

WriteLiteral(" data-toggle=\"dropdown\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3903)
, Tuple.Create("\"", 3983)
, Tuple.Create(Tuple.Create("", 3911), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Resource.Current
, 3911), false)
);

WriteAttribute("tag", Tuple.Create(" tag=\"", 3984)
, Tuple.Create("\"", 4024)
, Tuple.Create(Tuple.Create("", 3990), Tuple.Create<System.Object, System.Int32>(CategoryesViewListContent.Current
, 3990), false)
);

WriteLiteral(">\r\n\t\t\t\t\t\t\t<span>");

Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Resource.Current);

WriteLiteral("</span>\r\n\t\t\t\t\t\t\t<span");

WriteLiteral(" class=\"caret\"");

WriteLiteral("></span>\r\n\t\t\t\t\t\t</button>\r\n\t\t\t\t\t\t<ul");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(">\r\n\t\t\t\t\t\t\t<li><a");

WriteLiteral(" href=\"#\"");

WriteAttribute("tag", Tuple.Create(" tag=\"", 4231)
, Tuple.Create("\"", 4271)
, Tuple.Create(Tuple.Create("", 4237), Tuple.Create<System.Object, System.Int32>(CategoryesViewListContent.Current
, 4237), false)
);

WriteLiteral(">");

Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Resource.Current);

WriteLiteral("</a></li>\r\n\t\t\t\t\t\t\t<li><a");

WriteLiteral(" href=\"#\"");

WriteAttribute("tag", Tuple.Create(" tag=\"", 4378)
, Tuple.Create("\"", 4435)
, Tuple.Create(Tuple.Create("", 4384), Tuple.Create<System.Object, System.Int32>(CategoryesViewListContent.DocumentsAndDictionaryes
, 4384), false)
);

WriteLiteral(">");

Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Resource.DocumentsAndDictionaryes);

WriteLiteral("</a></li>\r\n\t\t\t\t\t\t\t<li><a");

WriteLiteral(" href=\"#\"");

WriteAttribute("tag", Tuple.Create(" tag=\"", 4559)
, Tuple.Create("\"", 4601)
, Tuple.Create(Tuple.Create("", 4565), Tuple.Create<System.Object, System.Int32>(CategoryesViewListContent.Documents
, 4565), false)
);

WriteLiteral(">");

Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Resource.Documents);

WriteLiteral("</a></li>\r\n\t\t\t\t\t\t\t<li><a");

WriteLiteral(" href=\"#\"");

WriteAttribute("tag", Tuple.Create(" tag=\"", 4710)
, Tuple.Create("\"", 4755)
, Tuple.Create(Tuple.Create("", 4716), Tuple.Create<System.Object, System.Int32>(CategoryesViewListContent.Dictionaryes
, 4716), false)
);

WriteLiteral(">");

Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Resource.Dictionaryes);

WriteLiteral("</a></li>\r\n\t\t\t\t\t\t\t<li><a");

WriteLiteral(" href=\"#\"");

WriteAttribute("tag", Tuple.Create(" tag=\"", 4867)
, Tuple.Create("\"", 4903)
, Tuple.Create(Tuple.Create("", 4873), Tuple.Create<System.Object, System.Int32>(CategoryesViewListContent.All
, 4873), false)
);

WriteLiteral(">");

Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Resource.All);

WriteLiteral("</a></li>\r\n\t\t\t\t\t\t</ul>\r\n\t\t\t\t\t</div>\r\n\t\t\t\t</div>\n\t\t\t\t<div");

WriteLiteral(" style=\"overflow:scroll;height:400px;\"");

WriteLiteral(">\r\n\t\t\t\t\t<div");

WriteAttribute("id", Tuple.Create(" id=\"", 5079)
, Tuple.Create("\"", 5109)
, Tuple.Create(Tuple.Create("", 5084), Tuple.Create<System.Object, System.Int32>(viewAvalibleCategoriesID
, 5084), false)
);

WriteLiteral("></div>\n\t\t\t\t</div>\n\t\t\t</td>\n\t\t\t<td");

WriteLiteral(" class=\"fieildSettingContainerEmpty\"");

WriteLiteral(">\n\t\t\t</td>\n\t\t\t<td");

WriteLiteral(" class=\"fieildSettingContainer\"");

WriteLiteral(">\n\t\t\t\t<div");

WriteLiteral(" style=\"height:40px;\"");

WriteLiteral(">\r\n\t\t\t\t\t<div>");

Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Resource.Attributes);

WriteLiteral("</div>\r\n\t\t\t\t\t<div><label><input");

WriteLiteral(" type=\"checkbox\"");

WriteAttribute("id", Tuple.Create(" id=\"", 5394)
, Tuple.Create("\"", 5422)
, Tuple.Create(Tuple.Create("", 5399), Tuple.Create<System.Object, System.Int32>(showHiddenAttributesID
, 5399), false)
);

WriteLiteral("/>");

Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Resource.ShowHiddenAttributes);

WriteLiteral("</label></div>\n\t\t\t\t</div>\r\n\t\t\t\t<div");

WriteLiteral(" style=\"overflow:scroll;height:400px;\"");

WriteLiteral(">\r\n\t\t\t\t\t<div");

WriteAttribute("id", Tuple.Create(" id=\"", 5595)
, Tuple.Create("\"", 5625)
, Tuple.Create(Tuple.Create("", 5600), Tuple.Create<System.Object, System.Int32>(viewAvalibleAttributesID
, 5600), false)
);

WriteLiteral("></div>\r\n\t\t\t\t</div>\r\n\t\t\t</td>\r\n\t\t</tr>\r\n\t</tbody>\r\n</table>\n\n\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(function (){\r\n\r\n\t\tvar viewEditiorManager = $.viewEditiorManager({\r\n\t\t\tcolumnEditorControlID: '");

Write(columnEditorControlID);

WriteLiteral("',\r\n\t\t\tviewAvalibleCategoriesID: '");

Write(viewAvalibleCategoriesID);

WriteLiteral("',\r\n\t\t\tviewAvalibleAttributesID: '");

Write(viewAvalibleAttributesID);

WriteLiteral("',\r\n\t\t\tnameID : '");

Write(nameID);

WriteLiteral("',\r\n\t\t\tlabelID: '");

Write(labelID);

WriteLiteral("',\r\n\t\t\tattributeTreeID : '");

Write(attributeTreeID);

WriteLiteral("',\r\n\t\t\tshowHiddenAttributesID : '");

Write(showHiddenAttributesID);

WriteLiteral("',\r\n\t\t\tsaveCompliteMessage: '");

Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Resource.Saved);

WriteLiteral("',\r\n\t\t\tdefaultViewCheckBoxID: '");

Write(defaultViewCheckBoxID);

WriteLiteral("',\r\n\t\t\tautoSizeCheckBoxID: '");

Write(autoSizeCheckBoxID);

WriteLiteral("',\r\n\t\t\tclearButtonID: '");

Write(tableClearButtonId);

WriteLiteral("',\r\n\t\t\tresetSettingsButtonID: '");

Write(tableResetSettingsButtonId);

WriteLiteral("',\r\n\t\t\tcategoryFilterButtonID: '");

Write(tableCategoryFilterButtonId);

WriteLiteral("',\r\n\t\t\tviewEditorData: ");

Write(Html.Raw(viewPartialFormSettings.ToJson()));

WriteLiteral(" });\r\n\r\n\t\tviewEditiorManager.reloadData();\r\n\t});\r\n\r\n</script>\n");

        }
    }
}
#pragma warning restore 1591
