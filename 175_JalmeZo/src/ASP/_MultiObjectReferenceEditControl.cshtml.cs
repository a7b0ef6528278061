#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using DS;
    using JalmeZo.Web.Extenders;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_MultiObjectReferenceEditControl.cshtml")]
    public class _Views__MultiObjectReferenceEditControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.SimpleControls.Model.ObjectReferenceEditControlSettings>
    {
        public _Views__MultiObjectReferenceEditControl_cshtml()
        {
        }

        public override void Execute()
        {
WriteLiteral("\n");


    Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession authentication = Session["JalmeZoSession"] as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
    if (authentication == null)
    {
        return;
    }

    var showDocumentInNewWindow = (ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings).ShowDocumentInNewWindow;

    var helper = new JalmeZo.Web.SimpleControls.Helpers.ObjectReferenceEditControlHelper(authentication, Model);

    DS.OID[] oids = null;
    try
    {
        oids = JalmeZo.Web.Helpers.WebTypeConverter.ToOIDs(Model.Property);
    }
    catch
    {
        throw;
    }
    if (oids == null) oids = new DS.OID[0];

    string[] displayNames = authentication.GetObjectsDisplayNames(oids);
    List<SelectListItem> items = new List<SelectListItem>();

    for (int i=0; i<oids.Length; i++)
    {
        SelectListItem selectListItem = new SelectListItem()
        {
            Value = oids[i].ToStringRepresentation(),
            Text = displayNames[i],
            Selected = true
        };

        items.Add(selectListItem);
    }

    items.Insert(0, new SelectListItem()
    {
        Value = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified.ToStringRepresentation(),
        Text = "",
        Selected = false
    });
    
    var selectButtonID = Model.EditorControlID + "-selectButtonID";
    var disabledSelectButtonID = Model.EditorControlID + "-selectButtonDisabledID";
    var hiddenOIDTextBoxPrefix = "_hidden";
    var waitbarID = Model.EditorControlID + "_waitbar";
    var restriction = Model.Restriction;
    var hiddenOIDsJSArray = Model.HiddenOIDs.ToJSArrayString();
    var hiddenControlID =Model.EditorControlID + "_hiddden";
    var textControlId = Model.EditorControlID + "-textID";
WriteLiteral("<div");

WriteLiteral(" class=\"MultiObjectReferenceEditControl\"");

WriteLiteral(">\n\t\t\n\t\t<span>\n            <input");

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(" class=\"form-control input-sm JalmeZoText JalmeZoReadonly\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" readonly=\"readonly\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2281), Tuple.Create("\"", 2293)
            
            #line 65 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
, Tuple.Create(Tuple.Create("", 2286), Tuple.Create<System.Object, System.Int32>(textControlId
            
            #line default
            #line hidden
, 2286), false)
);

WriteLiteral(" />\r\n\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 2306), Tuple.Create("\"", 2406)
, Tuple.Create(Tuple.Create("", 2312), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.SimpleControls.Content.Images.smallwaitbar.gif")
            
            #line 66 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
, 2312), false)
);

WriteAttribute("id", Tuple.Create(" id=\"", 2407), Tuple.Create("\"", 2424)
            
            #line 66 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
, Tuple.Create(Tuple.Create("", 2412), Tuple.Create<System.Object, System.Int32>(waitbarID
            
            #line default
            #line hidden
, 2412), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 2425), Tuple.Create("\"", 2481)
            
            #line 66 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
, Tuple.Create(Tuple.Create("", 2431), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.SimpleControls.Views.Resource.Loading
            
            #line default
            #line hidden
, 2431), false)
);

WriteLiteral(" class=\"WaitImage\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral("/>\n");

WriteLiteral("\t\t\t<select");

WriteLiteral(" data-placeholder=\"");

            
            #line 70 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                      Write(JalmeZo.Web.SimpleControls.Views.Resource.ClickToSelect);

WriteLiteral("\"");

WriteLiteral(" class=\"chosen-select\"");

WriteLiteral(" multiple");

WriteLiteral(" style=\"width:100%;\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2663), Tuple.Create("\"", 2690)
            
            #line 70 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
, Tuple.Create(Tuple.Create("", 2668), Tuple.Create<System.Object, System.Int32>(Model.EditorControlID
            
            #line default
            #line hidden
, 2668), false)
);

WriteLiteral(">\n\t\t\t\t<option");

WriteLiteral(" value=\"\"");

WriteLiteral("></option>\n");


            
            #line 72 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                 foreach (SelectListItem item in items)
                { 
                
            
WriteLiteral("\t\t\t\t\t<option");

WriteAttribute("value", Tuple.Create(" value=\"", 2780), Tuple.Create("\"", 2799)
            
            #line 74 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
, Tuple.Create(Tuple.Create("", 2788), Tuple.Create<System.Object, System.Int32>(item.Value
            
            #line default
            #line hidden
, 2788), false)
);

WriteLiteral(" ");

            
            #line 74 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                     Write(item.Value != "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF" && item.Selected ? "selected" : "");

WriteLiteral(">");

            
            #line 74 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                                                                                                                                            Write(item.Text);

WriteLiteral("</option>\n");


            
            #line 75 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                }
                 
            
WriteLiteral("\t\t\t</select>\n\t\t</span>\n\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 2954), Tuple.Create("\"", 2974)
            
            #line 78 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
, Tuple.Create(Tuple.Create("", 2959), Tuple.Create<System.Object, System.Int32>(selectButtonID
            
            #line default
            #line hidden
, 2959), false)
);

WriteLiteral(" class=\"btn btn-default openDocumentMultiValueButton\"");

WriteLiteral(" type=\"button\"");

WriteLiteral("><img");

WriteAttribute("src", Tuple.Create(" src=\"", 3047), Tuple.Create("\"", 3139)
, Tuple.Create(Tuple.Create("", 3053), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.SimpleControls.Content.Images.dots.png")
            
            #line 78 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
, 3053), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 3140), Tuple.Create("\"", 3195)
            
            #line 78 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
, Tuple.Create(Tuple.Create("", 3146), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.SimpleControls.Views.Resource.Select
            
            #line default
            #line hidden
, 3146), false)
);

WriteLiteral(" /></button>\n\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 3218), Tuple.Create("\"", 3246)
            
            #line 79 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
, Tuple.Create(Tuple.Create("", 3223), Tuple.Create<System.Object, System.Int32>(disabledSelectButtonID
            
            #line default
            #line hidden
, 3223), false)
);

WriteLiteral(" class=\"btn btn-default openDocumentMultiValueButton\"");

WriteLiteral(" type=\"button\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(" style=\"display:none;\"");

WriteLiteral("><img");

WriteAttribute("src", Tuple.Create(" src=\"", 3361), Tuple.Create("\"", 3453)
, Tuple.Create(Tuple.Create("", 3367), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.SimpleControls.Content.Images.dots.png")
            
            #line 79 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
, 3367), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 3454), Tuple.Create("\"", 3509)
            
            #line 79 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
, Tuple.Create(Tuple.Create("", 3460), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.SimpleControls.Views.Resource.Select
            
            #line default
            #line hidden
, 3460), false)
);

WriteLiteral("/></button>\n");

WriteLiteral("\t\t");

            
            #line 80 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
   Write(Html.Hidden("IsSelectLoaded", false, new { id = Model.EditorControlID + "_hiddenFlag" }));

            
            #line default
            #line hidden
WriteLiteral("\n");

WriteLiteral("\t\t<input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id =\"");

            
            #line 81 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                Write(hiddenControlID);

WriteLiteral("\" name=\"");

            
            #line 81 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                      Write(Model.PropertyName);

WriteLiteral("\" />\n\t</div>\n");


WriteLiteral("\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\n\t\tvar resolvedValues = {\n");


            
            #line 86 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
     for(int i = 0; i!=oids.Length; ++i)
    { 
        
            
            #line default
            #line hidden
            
            #line 88 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
   Write(Html.Raw(string.Format("\"{0}\" : \"{1}\"{2}", System.Web.HttpUtility.JavaScriptStringEncode(oids[i].ToStringRepresentation()), System.Web.HttpUtility.JavaScriptStringEncode(displayNames[i].Replace('"', '\'')), i == oids.Length - 1 ? string.Empty : ",")));

            
            #line default
            #line hidden
            
            #line 88 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                                                                                                                                            
    }
            
            #line default
            #line hidden
WriteLiteral("\n\t\t};\n\n\t\t$(\'input#\'+\'");

            
            #line 92 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
    Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\').change(function() {\n\t\t\tif ($(this).val().length == 0){\n\t\t\t\t$(\'input#\'+\'");

            
            #line 94 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
        Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\' + \'");

            
            #line 94 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                          Write(hiddenOIDTextBoxPrefix);

            
            #line default
            #line hidden
WriteLiteral("\').val(\'\');\n\t\t\t}\n\t\t});\n\n\t\tinitializeMultiObjectReferenceEditor(\n\t\t\t{\n\t\t\t\tshowInNewW" +
"indow : ");

            
            #line 99 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
              Write(showDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\n\t\t\t\teditorControlID : \'");

            
            #line 100 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                              Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\thiddenControlIDTextBoxPrefix : \'");

            
            #line 101 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                          Write(hiddenOIDTextBoxPrefix);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\tselectButtonID : \'");

            
            #line 102 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                             Write(selectButtonID);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\ttitle : \'");

            
            #line 103 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                   Write(string.IsNullOrWhiteSpace(helper.DialogTitle)? JalmeZo.Web.SimpleControls.Views.Resource.ChooseDocument: helper.DialogTitle);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\tdictioanryOID : \'");

            
            #line 104 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                           Write(helper.DictionaryOID.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\thierarchyTag : \'");

            
            #line 105 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                            Write(helper.DictionaryHierarchyContainerTag.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\tcontainerTag : \'");

            
            #line 106 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                           Write(helper.DictionaryContainerContentsTag.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\tcontainerURL : \'");

            
            #line 107 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                           Write(Url.Action("SelectContainer", "ObjectContainer"));

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\tnoResultFoundText : \'");

            
            #line 108 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                        Write(JalmeZo.Web.SimpleControls.Views.Resource.NoResultFound);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\tshowSelectDialogFunctionName : \'");

            
            #line 109 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                         Write(helper.ShowSelectDialogFunctionName);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\tfieldDisplayName : \'");

            
            #line 110 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                 Write(helper.FieldDisplayName);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\tselectContianerControlUrl : \'");

            
            #line 111 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                        Write(helper.SelectContianerControlUrl);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\trestriction : \'");

            
            #line 112 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                           Write(restriction);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\thiddenOIDs : ");

            
            #line 113 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                          Write(Html.Raw(hiddenOIDsJSArray));

            
            #line default
            #line hidden
WriteLiteral(",\n\t\t\t\tUserID : \"");

            
            #line 114 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                     Write(JalmeZo.Web.Helpers.HashCodeHelper.GetUserHashCode(authentication));

            
            #line default
            #line hidden
WriteLiteral("\",\n\r\n\t\t\t\thiddenControlID: \'");

            
            #line 116 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                             Write(hiddenControlID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\tPrefix : \'");

            
            #line 117 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                     Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\'\r\n\t\t\t}\n\t\t);\n\n\t\t$(function () {\n\t\t\tneedToDisableControlAtStartUp(\'");

            
            #line 122 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                      Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 122 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                                                     Write(Model.IsDisabled);

            
            #line default
            #line hidden
WriteLiteral("\');\n\n\t\t\tvar $chosenCombobox = $(\'#");

            
            #line 124 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                             Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\');\n\n\t\t    if(is_mobile_device())\r\n\t\t\t{\r\n\t\t\t\t$chosenCombobox.parent().find(\'div.chosen-container\').hide();\r\n\t\t        $chosenCombobox.hide();\r\n\t\t        var $text = $(\'#");

            
            #line 129 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                         Write(textControlId);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t        $text.show();\r\n\t\t        function reload_text(){\r\n\t\t            var items = $chosenCombobox.find(\"option:selected\").map(function() {\r\n\t\t                return $(this).text();\r\n\t\t            }).get();\r\n\r\n\t\t            $text.val(items.join(\', \'));\r\n\t\t        }\r\n\r\n\t\t        reload_text();\r\n\r\n\t\t        $chosenCombobox.on(\'change\', function (evt, params) {\r\n\t\t            reload_text();\r\n\t\t        });\r\n\t\t    }\r\n\t\t    else {\r\n\t\t\t\t$chosenCombobox.parent().find(\'div.chosen-container\').addClass(\'form-control input-sm\');\r\n\r\n\t\t        $chosenCombobox.on(\'chosen:showing_dropdown\', function (evt, params){\r\n\r\n\t\t            var $hiddenValueControl = $(\'#");

            
            #line 159 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                         Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\' + \'_hiddenFlag\');\n\t\t            var isDictionaryLoaded = $hiddenValueControl.val().toLowerCase() == \'true\';\n\t\t            if (isDictionaryLoaded)\n\t\t            {\n\t\t                return;\n\t\t            }\n\n\t\t            $(\'#");

            
            #line 170 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                         Write(waitbarID);

            
            #line default
            #line hidden
WriteLiteral("\').show();\n\n\t\t            $.ajax({\n\t\t                type: \"POST\",\n\t\t                url: getBaseURL() + \'SimpleControls/GetContinaerObjects\',\n\t\t                data: { id : \'");

            
            #line 173 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                         Write(helper.DictionaryOID.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\', tag: \'");

            
            #line 173 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                                                       Write(Model.DictionaryContainerContentsTag);

            
            #line default
            #line hidden
WriteLiteral("\', restriction : \'");

            
            #line 173 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                                                                                                               Write(restriction);

            
            #line default
            #line hidden
WriteLiteral("\' },\n\t\t                dataType: \"json\",\n\t\t                success: function (data, textStatus) {\n\t\t\t\t\t\t\n\t\t                    var values =$(\'#");

            
            #line 176 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                             Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral(" option\').map(function(){ return this.value;}).get();\r\n\r\n\t\t                    for (var index in data.result) {\r\n\t\t                        var value = data.result[index];\r\n\r\n\t\t                        if($.inArray(value.Value, values) != -1)\r\n\t\t                            continue;\r\n\r\n\t\t                        if($.inArray(value.Value, ");

            
            #line 184 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                             Write(Html.Raw(hiddenOIDsJSArray));

            
            #line default
            #line hidden
WriteLiteral(") != -1)\r\n\t\t                            continue;\r\n\r\n\t\t                        $(\'#");

            
            #line 187 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                 Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\')\r\n                                    .append($(\"<option></option>\")\r\n                                    .attr(\"value\",value.Value)\r\n                                    .text(value.Text));\r\n\t\t                    }\r\n\r\n\t\t                    $hiddenValueControl.val(\'true\');\r\n\t\t                    $(\'#");

            
            #line 193 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                 Write(waitbarID);

            
            #line default
            #line hidden
WriteLiteral("\').hide();\r\n\t\t                    $chosenCombobox.trigger(\"chosen:updated\");\r\n\t\t                },\r\n\t\t                error: function (xhr, ajaxOptions, thrownError) {\r\n\t\t                }\r\n\t\t            });\r\n\t\t        });\r\n\t\t    }\r\n\t\t});\r\n\r\n\t\tsubscribeFormEvent(\r\n\t\t\t$(\'#");

            
            #line 201 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                        Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\'),\r\n\t\t\t\'endEdit\',\r\n\t\t\tfunction (e, eventInfo) {\r\n\t\t\t\tvar value = $(\'#");

            
            #line 203 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                                   Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\').val();\r\n\t\t\t\tif (value == null) {\n\t\t\t\t\t$(\'#");

            
            #line 204 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                   Write(hiddenControlID);

            
            #line default
            #line hidden
WriteLiteral("\').val(unspecifiedOID);\n\t\t\t\t} else {\n\t\t\t\t\t$(\'#");

            
            #line 206 "..\..\Views\_MultiObjectReferenceEditControl.cshtml"
                   Write(hiddenControlID);

            
            #line default
            #line hidden
WriteLiteral("\').val(value);\n\t\t\t\t}\n\t\t\t});\n\n\t</script>\n");

        }
    }
}
#pragma warning restore 1591
