#pragma warning disable 1591

namespace JalmeZo.Web.ObjectContainer.Views.ObjectContainer
{
    #line 1 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
    using JalmeZo.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
    using JalmeZo.Web.Extenders;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    #line default
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using DS;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/SearchPanel.cshtml")]
    public class _Page_Views_ObjectContainer_SearchPanel_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Page_Views_ObjectContainer_SearchPanel_cshtml()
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
WriteLiteral("\n");

    
    #line 5 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
      
        string modelID = Model.MainDivID + "-searchButton";
        string searchInSubfolderCheckBoxID = Model.MainDivID + "-searchInSubfolderCheckBox";
        string typeSelectControlID = Model.MainDivID + "-typeSelectControl";
        string typeSelectControlulID = typeSelectControlID + "-button";
        string textBoxSearchValueID = Model.MainDivID + "-textBoxSearchValue";
        string textBoxNumberSearchValueID = Model.MainDivID + "-textBoxNumberSearchValue";
        string checkBoxDataID = Model.MainDivID + "-checkBoxData";
        string checkBoxTextID = Model.MainDivID + "-checkBoxText";
        string checkBoxDataEnableID = Model.MainDivID + "-checkBoxDateEnable";
        string textBoxDataFromID = Model.MainDivID + "-textBoxDateFrom";
        string textBoxDataToID = Model.MainDivID + "-textBoxDateTo";
        string divDataID = Model.MainDivID + "-divDate";
        string divCheckBoxID = Model.MainDivID + "-divCheckBox";

        string checkBoxDataTimeEnableID = Model.MainDivID + "-checkBoxDateTimeEnable";
        string textBoxDataTimeFromID = Model.MainDivID + "-textBoxDateTimeFrom";
        string textBoxDataTimeToID = Model.MainDivID + "-textBoxDateTimeTo";
        string divDataTimeID = Model.MainDivID + "-divDateTime";

        string checkBoxTimeEnableID = Model.MainDivID + "-checkBoxTimeEnable";
        string textBoxTimeFromID = Model.MainDivID + "-textBoxTimeFrom";
        string textBoxTimeToID = Model.MainDivID + "-textBoxTimeTo";
        string divTimeID = Model.MainDivID + "-divTime";

        string toolBarId = Model.MainDivID + "-toolbar";

        var userCultureInfo = ((Session["Culture"]) as System.Globalization.CultureInfo);
        bool amPmEnable = !userCultureInfo.Is24HourTime();

        #line default
        #line hidden
        
        #line 47 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
   
        Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession jalmeZoSession = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
        List<Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder> searchableAttributes = new List<Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder>();

        DS.TPropertyTag tag = Model.Tag.ToPropertyTag();
        DS.OID id = Model.ObjectOID.ToOID();

        using (Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder objectHolder = jalmeZoSession.OpenObject(id))
        {
            if (objectHolder[tag].Attribute != null)
            {
                if (objectHolder[tag].Attribute.ContainedCategory != null)
                {
                    Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder[] attributes = objectHolder[tag].Attribute.ContainedCategory.Attributes;

                    if (attributes != null && attributes.Length != 0)
                    {
                        Dravodor.JalmeZo.ObjectModel.Data.AttributeDescription2[] attributesDescription = jalmeZoSession.CategoriesManager.GetAttributesDescription2(attributes);

                        for (int i = 0;
                            i < attributes.Length;
                            i++)
                        {
                            if (attributesDescription == null || attributesDescription[i] == null || attributesDescription[i].Hidden == false)
                            {
                                if (SimpleSearchRestrictionBuilder.AvailableAttributesFormats.ContainsKey(attributes[i].Format))
                                {
                                    searchableAttributes.Add(attributes[i]);
                                }
                            }
                        }

                        searchableAttributes.Sort(new Dravodor.JalmeZo.ObjectModel.Data.AttributeDescriptionHolderComparer());
                    }
                }
            }
        }

        #line default
        #line hidden
WriteLiteral("\n<div id=\"");

            
            #line 86 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
   Write(toolBarId);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"ui-widget-header ui-corner-all searchToolBar\">\n\t<div class=\"input-group\">\r\n\t\t<div class=\"input-group-btn\">\r\n\t\t\t<button type=\"button\" id=\"");

            
            #line 89 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                       Write(typeSelectControlID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"btn btn-default dropdown-toggle\" data-toggle=\"dropdown\">Action <span class=\"" +
"caret\"></span></button>\r\n\t\t\t<ul class=\"dropdown-menu simpleSearch\" id=\"");

            
            #line 90 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                Write(typeSelectControlulID);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t\t\t<li><a href=\"#\" data-value=\"");

            
            #line 91 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                          Write(Html.Raw(new DS.TPropertyTag(0, 0).ToStringRepresentation()));

            
            #line default
            #line hidden
WriteLiteral("\">");

            
            #line 91 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                                                                                 Write(Resource.AllFields);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

            
            #line 92 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                
                
            
            #line default
            #line hidden
            
            #line 93 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                 foreach (Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder attributesDescription in searchableAttributes)
                {
                    string option = attributesDescription.Tag.ToStringRepresentation() + "-" + attributesDescription.Format;

                    if ((int)attributesDescription.Format == 1002)
                    {
                        DS.TPropertyTag displayPropertyTag = Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchRestrictionBuilder.GetDispayPropertyTag(attributesDescription);
                        option = option + "-" + displayPropertyTag.ToStringRepresentation();
                    }
                    #line default
                    #line hidden

            
            #line 100 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
           Write(Html.Raw("<li><a href='#' data-value='" + HttpUtility.HtmlAttributeEncode(option) + "'>" + HttpUtility.HtmlEncode(attributesDescription.DisplayName) + "</a></li>"));

            
            #line default
            #line hidden
            
            #line 100 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                                                                                                                                                       
                }
            
            #line default
            #line hidden
WriteLiteral("\t\t\t</ul>\r\n\t\t</div>\r\n\r\n\t\t<input type=\"text\" id=\"");

            
            #line 104 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                       Write(textBoxSearchValueID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"form-control searchTextEditControl\"/>\r\n\t\t<input type=\"number\" id=\"");

            
            #line 105 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                         Write(textBoxNumberSearchValueID);

            
            #line default
            #line hidden
WriteLiteral("\" step=\"any\" class=\"form-control searchTextEditControl\" style=\"display:none;\"/>\r\n\t\t<div" +
" id=\"");

            
            #line 106 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                      Write(divCheckBoxID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"form-control\" style=\"padding:0; display: none;\">\r\n\t\t\t<label style=\"padding:0" +
";margin:0;\">\r\n\t\t\t\t<input type=\"checkbox\" id=\"");

            
            #line 108 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                        Write(checkBoxDataID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"searchCheckControl\" style=\"display:none;\"/><span id=\"");

            
            #line 108 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                                           Write(checkBoxTextID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"searchCheckLabelControl\"></span>\r\n\t\t\t</label>\r\n\t\t</div>\r\n\r\n\t\t<div id=\"");

            
            #line 111 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                      Write(divDataID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"searchDivEditorContainer\" style=\"display: none;width:100%;\">\r\n\t\t\t<div style" +
"=\"display: table;width:100%;\">\r\n\t\t\t\t<div class=\"form-control\" style=\"width:25px;bor" +
"der-radius:0;display:table-cell;\">\r\n\t\t\t\t\t<input type=\"checkbox\" id=\"");

            
            #line 114 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                        Write(checkBoxDataEnableID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"searchCheckDateEnableControl\"/>\r\n\t\t\t\t</div>\r\n\t\t\t\t<div style=\"display:ta" +
"ble-cell;\">\r\n\t\t\t\t\t<input type=\"text\" id=\"");

            
            #line 116 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                       Write(textBoxDataFromID);

            
            #line default
            #line hidden
WriteLiteral("\" placeholder=\"");

            
            #line 116 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                                               Write(Resource.From);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"form-control searchDateTextEditControl\" style=\"display: inline;width:50%;bord" +
"er-radius:0;\"/>\r\n\t\t\t\t\t<input type=\"text\" id=\"");

            
            #line 117 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                       Write(textBoxDataToID);

            
            #line default
            #line hidden
WriteLiteral("\" placeholder=\"");

            
            #line 117 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                                             Write(Resource.To);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"form-control searchDateTextEditControl\" style=\"display: inline;width:48%;bord" +
"er-radius:0;\"/>\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t\t\r\n\t\t<div id=\"");

            
            #line 121 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                      Write(divDataTimeID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"searchDivEditorContainer\" style=\"display: none;width:100%;\">\r\n\t\t\t<div style" +
"=\"display: table;width:100%;\">\r\n\t\t\t\t<div class=\"form-control\" style=\"width:25px;bor" +
"der-radius:0;display:table-cell;\">\r\n\t\t\t\t\t<input type=\"checkbox\" id=\"");

            
            #line 124 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                        Write(checkBoxDataTimeEnableID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"searchCheckDateEnableControl\"/>\r\n\t\t\t\t</div>\r\n\t\t\t\t<div style=\"display:ta" +
"ble-cell;\">\r\n\t\t\t\t\t<input type=\"text\" id=\"");

            
            #line 126 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                       Write(textBoxDataTimeFromID);

            
            #line default
            #line hidden
WriteLiteral("\" placeholder=\"");

            
            #line 126 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                                                   Write(Resource.From);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"form-control searchDateTextEditControl\" style=\"display: inline;width:50%;bord" +
"er-radius:0;\"/>\r\n\t\t\t\t\t<input type=\"text\" id=\"");

            
            #line 127 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                       Write(textBoxDataTimeToID);

            
            #line default
            #line hidden
WriteLiteral("\" placeholder=\"");

            
            #line 127 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                                                 Write(Resource.To);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"form-control searchDateTextEditControl\" style=\"display: inline;width:48%;bord" +
"er-radius:0;\"/>\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t\t\r\n\t\t<div id=\"");

            
            #line 131 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                      Write(divTimeID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"searchDivEditorContainer\" style=\"display: none;width:100%;box-shadow: none;" +
"\">\r\n\t\t\t<div style=\"display: table;width:100%;\">\r\n\t\t\t\t<div class=\"form-control\" sty" +
"le=\"width:25px;border-radius:0;display:table-cell;\">\r\n\t\t\t\t\t<input type=\"checkbox\" id=\"");

            
            #line 134 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                        Write(checkBoxTimeEnableID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"searchCheckDateEnableControl\"/>\r\n\t\t\t\t</div>\r\n\t\t\t\t<div style=\"display:ta" +
"ble-cell;\">\r\n\t\t\t\t\t<input type=\"text\" id=\"");

            
            #line 136 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                       Write(textBoxTimeFromID);

            
            #line default
            #line hidden
WriteLiteral("\" placeholder=\"");

            
            #line 136 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                                               Write(Resource.From);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"form-control searchDateTextEditControl\" style=\"display: inline;width:50%;bord" +
"er-radius:0;\"/>\r\n\t\t\t\t\t<input type=\"text\" id=\"");

            
            #line 137 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                       Write(textBoxTimeToID);

            
            #line default
            #line hidden
WriteLiteral("\" placeholder=\"");

            
            #line 137 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                                             Write(Resource.To);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"form-control searchDateTextEditControl\" style=\"display: inline;width:48%;bord" +
"er-radius:0;\"/>\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t\t\r\n\t\t<div class=\"input-group-bt" +
"n\">\r\n\t\t\t<button id=\"");

            
            #line 141 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                        Write(modelID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"btn btn-default\">\r\n\t\t\t\t<img src=\"");

            
            #line 142 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                      Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.search.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 142 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                                                                     Write(Resource.Search);

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 142 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                                                                                                     Write(Resource.Search);

            
            #line default
            #line hidden
WriteLiteral("\"/>\r\n\t\t\t</button>\r\n\t\t</div>\r\n\t\t\r\n\t\t<div class=\"form-control searchTextEdi" +
"tControl searchInSubFolderControl\" style=\"width:60px;border:0px;\" title=\"");

            
            #line 145 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                                   Write(Resource.SearchInSubfolder);

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 145 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                                                                 Write(Resource.SearchInSubfolder);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t\t<input id=\"");

            
            #line 146 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
              Write(searchInSubfolderCheckBoxID);

            
            #line default
            #line hidden
WriteLiteral("\" type=\"checkbox\" style=\"margin-top:10px;\">\r\n\t\t\t<img src=\"");

            
            #line 147 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                      Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.index_view_16x16.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 147 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                                                                                      Write(Resource.SearchInSubfolder);

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 147 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                                                                                                                     Write(Resource.SearchInSubfolder);

            
            #line default
            #line hidden
WriteLiteral("\"/>\r\n\t\t</div>\r\n\t</div>\n</div>\n\n<script type=\"text/javascript\">\n");

WriteLiteral("\n\t$(function () {\n\t\tif (window.navigator.msPointerEnabled) {\n\t\t\t$(\'.searchChec" +
"kDateEnableControl\').each(function( index ) {\r\n\t\t\t\t$(this).addClass(\'searchCheckDat" +
"eEnableControl-IE\');\r\n\t\t\t});\n\t\t}\n\n\t\tvar $selectSearchType = $(\'#");

            
            #line 162 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                          Write(typeSelectControlID);

            
            #line default
            #line hidden
WriteLiteral("\');\n\t\tvar $typeList = $(\'#");
Write(typeSelectControlulID);
WriteLiteral("\');\n\t\tvar $firstLi = $typeList.find(\'li\').first();\n\t\t$selectSearchType.data(\'value\', $firstLi.data(\'value\'));\n" +
"\t\t$selectSearchType.text($firstLi.text());\n\t\t$selectSearchType.append(\' <span class=\"caret\"></span>\');\n\n" +
"\t\t$typeList.find(\'li\').click(function(event){\n\t\t\tevent.preventDefault();\n\t\t\t$selectSearchType.text($(this).text());\n" +
"\t\t\t$selectSearchType.append(\' <span class=\"caret\"></span>\');\n\t\t});\n\t});\n\n\t$.simpleSearchManager({\n\t\tSearchButtonID: \'#");

            
            #line 176 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                   Write(modelID);

            
            #line default
            #line hidden
WriteLiteral("',\n\t\tSearchInSubfolderCheckBoxID: \'#");

            
            #line 177 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                          Write(searchInSubfolderCheckBoxID);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\tSearchButtonSettings: {\n\t\t\ttext: false,\n\t\t\ticons: {\n\t\t\t\tprimary" +
": \"searchButton\"\n\t\t\t}\n\t\t},\n\t\tTypeSelectControlID: \'#");

            
            #line 182 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                           Write(typeSelectControlID);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\tTypeSelectControlulID: \'#");

            
            #line 183 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                           Write(typeSelectControlulID);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\tModelInJS: ");

            
            #line 184 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
              Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(",\n\t\tTextBoxSearchValueID : \'#");

            
            #line 185 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                            Write(textBoxSearchValueID);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\tTextBoxNumberSearchValueID : \'#");

            
            #line 186 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                  Write(textBoxNumberSearchValueID);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\tCheckBoxDivID: \'#");

            
            #line 187 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                      Write(divCheckBoxID);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\tCheckBoxDataID : \'#");

            
            #line 188 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                       Write(checkBoxDataID);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\tCheckBoxTextID : \'#");

            
            #line 189 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                       Write(checkBoxTextID);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\tDivDataID : \"#");

            
            #line 190 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                Write(divDataID);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\tCheckBoxDataEnableID: \"#");

            
            #line 191 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                          Write(checkBoxDataEnableID);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\tTextBoxDataFromID: \"#");

            
            #line 192 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                         Write(textBoxDataFromID);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\tTextBoxDataToID: \"#");

            
            #line 193 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                       Write(textBoxDataToID);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\tDivDataTimeID : \"#");

            
            #line 194 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                    Write(divDataTimeID);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\tCheckBoxDataTimeEnableID: \"#");

            
            #line 195 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                              Write(checkBoxDataTimeEnableID);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\tTextBoxDataTimeFromID: \"#");

            
            #line 196 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                             Write(textBoxDataTimeFromID);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\tTextBoxDataTimeToID: \"#");

            
            #line 197 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                           Write(textBoxDataTimeToID);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\tDivTimeID : \"#");

            
            #line 198 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                Write(divTimeID);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\tCheckBoxTimeEnableID: \"#");

            
            #line 199 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                            Write(checkBoxTimeEnableID);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\tTextBoxTimeFromID: \"#");

            
            #line 200 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                           Write(textBoxTimeFromID);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\tTextBoxTimeToID: \"#");

            
            #line 201 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                         Write(textBoxTimeToID);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\tShortDatePattern : \"");

            
            #line 202 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                       Write(JalmeZo.Web.Helpers.JQueryUIDatePickerHelper.ConvertDateFormat(Html, userCultureInfo.DateTimeFormat.ShortDatePattern));

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\tLongTimePattern : \"");

            
            #line 203 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                       Write(JalmeZo.Web.Helpers.JQueryUIDatePickerHelper.ConvertDateFormat(Html, userCultureInfo.DateTimeFormat.LongTimePattern));

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\tAmPmEnable : ");

            
            #line 204 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
             Write(amPmEnable.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\n\t\tOnSearchClick : function () {\n\t\t\tReloadGrid2(\'1\', ");

            
            #line 206 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                       Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(", \'");

            
            #line 206 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                    Write(Model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 206 "..\..\Views\ObjectContainer\SearchPanel.cshtml"
                                                                                 Write(Model.NavigationID);

            
            #line default
            #line hidden
WriteLiteral("\');\n\t\t}\n\t});\n\n</script>\n");

        }
    }
}
#pragma warning restore 1591
