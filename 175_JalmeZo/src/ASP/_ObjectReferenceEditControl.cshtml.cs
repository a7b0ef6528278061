#pragma warning disable 1591

#line hidden
namespace ASP
{
    using System;
    using System.Collections.Generic;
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
    using AjaxHelper = System.Web.Mvc.AjaxHelper;
    
    #line 2 "..\..\Views\_ObjectReferenceEditControl.cshtml"
    using DS;
    
    #line default
    #line hidden
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.SimpleControls.Helpers;
    using JalmeZo.Web.SimpleControls.Views;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_ObjectReferenceEditControl.cshtml")]
    public class _Views__ObjectReferenceEditControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.SimpleControls.Model.ObjectReferenceEditControlSettings>
    {
        public _Views__ObjectReferenceEditControl_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\n");

#line 6 "..\..\Views\_ObjectReferenceEditControl.cshtml"
  
	Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession fsession = Session["JalmeZoSession"] as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
	if (fsession == null) return;
	Dictionary<OID, SelectListItem> items = new Dictionary<OID, SelectListItem>();
	ObjectReferenceEditControlHelper helper = new ObjectReferenceEditControlHelper(fsession, Model);
	bool isValueSelected = false;
	OID? currentOID = WebTypeConverter.ToOID(Model.Property);

	if (currentOID != null && !currentOID.Value.IsEmptyOrUnspecified())
	{
		OID current = (OID)currentOID;
		string displayName = fsession.GetObjectsDisplayNames(new OID[] { current }).First();
		items[current] = new SelectListItem { Selected = true, Text = displayName, Value = current.ToStringRepresentation() };
		isValueSelected = true;
	}

	var itemValues = new List<SelectListItem>(Dravodor.TemplateLibrary.Sets.GetValueArray(items));
	itemValues.Insert(0, new SelectListItem() { Value = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified.ToStringRepresentation(), Text = "", Selected = !isValueSelected });

	var selectButtonId = Model.EditorControlID + "-selectButtonID";
	var openButtonId = Model.EditorControlID + "-openButtonID";
	var dontOpenButtonId = Model.EditorControlID + "-dontOpenButtonID";
	var deleteButtonId = Model.EditorControlID + "-deleteButtonID";
	var textbox = Model.EditorControlID + "-textID";
	var showInNewWindow = (ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings).ShowDocumentInNewWindow;
	var editorWaitBar = Model.EditorControlID + "_waitbar";
	var restriction = Model.Restriction;
	var hiddenOIDs = Model.HiddenOIDs.ToJSArrayString();
	var hdnDropDownValueHolder = Model.EditorControlID + "_hiddden";
    
    #line default
    #line hidden
WriteLiteral("<div");

WriteLiteral(" class=\"ObjectReferenceEditControl\"");

WriteLiteral(">\n\t\t<span>\n            <input");

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(" class=\"form-control input-sm JalmeZoText JalmeZoReadonly\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" readonly=\"readonly\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2408), Tuple.Create("\"", 2420)
            
            #line 39 "..\..\Views\_ObjectReferenceEditControl.cshtml"
, Tuple.Create(Tuple.Create("", 2413), Tuple.Create<System.Object, System.Int32>(textbox
            
            #line default
            #line hidden
, 2413), false)
);

WriteLiteral(" />\r\n\t\t    <img");

WriteAttribute("src", Tuple.Create(" src=\"", 2436), Tuple.Create("\"", 2536)
            
            #line 40 "..\..\Views\_ObjectReferenceEditControl.cshtml"
   , Tuple.Create(Tuple.Create("", 2442), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.SimpleControls.Content.Images.smallwaitbar.gif")
            
            #line default
            #line hidden
, 2442), false)
);

WriteAttribute("id", Tuple.Create(" id=\"", 2537), Tuple.Create("\"", 2554)
            
            #line 40 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                                                                                                                                                                     , Tuple.Create(Tuple.Create("", 2542), Tuple.Create<System.Object, System.Int32>(editorWaitBar
            
            #line default
            #line hidden
, 2542), false)
);

WriteLiteral(" class=\"WaitImage\"");

WriteAttribute("alt", Tuple.Create(" alt=\"", 2573), Tuple.Create("\"", 2629)
            
            #line 40 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                                                                                                                                                        , Tuple.Create(Tuple.Create("", 2579), Tuple.Create<System.Object, System.Int32>(Resource.Loading
            
            #line default
            #line hidden
, 2579), false)
);

WriteLiteral(" style=\"display: none;\"");

WriteLiteral("/>\n\t\t\t<select");

WriteLiteral(" data-placeholder=\"");

            
            #line 41 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                Write(Resource.ClickToSelect);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" class=\"chosen-select\"");

WriteLiteral(" multiple");

WriteLiteral(" style=\"width:100%;\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2793), Tuple.Create("\"", 2820)
            
            #line 41 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                                                                                                                                                , Tuple.Create(Tuple.Create("", 2798), Tuple.Create<System.Object, System.Int32>(Model.EditorControlID
            
            #line default
            #line hidden
, 2798), false)
);

WriteLiteral(">\n\t\t\t\t<option");

WriteLiteral(" value=\"\"");

WriteLiteral("></option>\n");

            
            #line 42 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                 foreach (var item in itemValues)
				{

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t<option");

WriteAttribute("value", Tuple.Create(" value=\"", 2912), Tuple.Create("\"", 2931)
            
            #line 44 "..\..\Views\_ObjectReferenceEditControl.cshtml"
 , Tuple.Create(Tuple.Create("", 2920), Tuple.Create<System.Object, System.Int32>(item.Value
            
            #line default
            #line hidden
, 2920), false)
);

WriteLiteral(" ");

            
            #line 44 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                     Write(item.Selected && item.Value != "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF" ? "selected" : "");

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 44 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                                                                                                                                                   Write(item.Text);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 45 "..\..\Views\_ObjectReferenceEditControl.cshtml"
				}

            
            #line default
            #line hidden
WriteLiteral("\t\t\t</select>\n\t\t</span>\n\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 3087), Tuple.Create("\"", 3107)
            
            #line 48 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                          , Tuple.Create(Tuple.Create("", 3092), Tuple.Create<System.Object, System.Int32>(selectButtonId
            
            #line default
            #line hidden
, 3092), false)
);

WriteLiteral(" class=\"btn btn-default editButton\"");

WriteLiteral(" type=\"button\"");

WriteLiteral("><img");

WriteAttribute("src", Tuple.Create(" src=\"", 3162), Tuple.Create("\"", 3253)
            
            #line 48 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                                                                             , Tuple.Create(Tuple.Create("", 3168), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.SimpleControls.Content.Images.pen.png")
            
            #line default
            #line hidden
, 3168), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 3254), Tuple.Create("\"", 3309)
            
            #line 48 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                                                                                                                                         , Tuple.Create(Tuple.Create("", 3260), Tuple.Create<System.Object, System.Int32>(Resource.Select
            
            #line default
            #line hidden
, 3260), false)
);

WriteLiteral(" /></button>\n\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 3332), Tuple.Create("\"", 3350)
            
            #line 49 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                              , Tuple.Create(Tuple.Create("", 3337), Tuple.Create<System.Object, System.Int32>(openButtonId
            
            #line default
            #line hidden
, 3337), false)
);

WriteLiteral(" class=\"btn btn-default openDocumentButton\"");

WriteLiteral(" type=\"button\"");

WriteLiteral("><img");

WriteAttribute("src", Tuple.Create(" src=\"", 3413), Tuple.Create("\"", 3513)
            
            #line 49 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                                                                                      , Tuple.Create(Tuple.Create("", 3419), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.SimpleControls.Content.Images.openDocument.png")
            
            #line default
            #line hidden
, 3419), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 3514), Tuple.Create("\"", 3567)
            
            #line 49 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                                                                                                                                                                       , Tuple.Create(Tuple.Create("", 3520), Tuple.Create<System.Object, System.Int32>(Resource.Open
            
            #line default
            #line hidden
, 3520), false)
);

WriteLiteral(" /></button>\n\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 3590), Tuple.Create("\"", 3612)
            
            #line 50 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                                    , Tuple.Create(Tuple.Create("", 3595), Tuple.Create<System.Object, System.Int32>(dontOpenButtonId
            
            #line default
            #line hidden
, 3595), false)
);

WriteLiteral(" class=\"btn btn-default dontOpenDocumentButton\"");

WriteLiteral(" type=\"button\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral("><img");

WriteAttribute("src", Tuple.Create(" src=\"", 3699), Tuple.Create("\"", 3804)
            
            #line 50 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                                                                                                                                                                                                                  , Tuple.Create(Tuple.Create("", 3705), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.SimpleControls.Content.Images.openDocument_gray.png")
            
            #line default
            #line hidden
, 3705), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 3805), Tuple.Create("\"", 3858)
            
            #line 50 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                                                                                                                                                                                                                                                           , Tuple.Create(Tuple.Create("", 3811), Tuple.Create<System.Object, System.Int32>(Resource.Open
            
            #line default
            #line hidden
, 3811), false)
);

WriteLiteral(" /></button>\n        <button");

WriteAttribute("id", Tuple.Create(" id=\"", 3887), Tuple.Create("\"", 3907)
            
            #line 51 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                              , Tuple.Create(Tuple.Create("", 3892), Tuple.Create<System.Object, System.Int32>(deleteButtonId
            
            #line default
            #line hidden
, 3892), false)
);

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" type=\"button\"");

WriteLiteral("><img");

WriteAttribute("src", Tuple.Create(" src=\"", 3973), Tuple.Create("\"", 4075)
            
            #line 51 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                                                                                         , Tuple.Create(Tuple.Create("", 3979), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.SimpleControls.Content.Images.deleteDocument.png")
            
            #line default
            #line hidden
, 3979), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 4076), Tuple.Create("\"", 4129)
            
            #line 51 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                                                                                                                                                                            , Tuple.Create(Tuple.Create("", 4082), Tuple.Create<System.Object, System.Int32>(Resource.Open
            
            #line default
            #line hidden
, 4082), false)
);

WriteLiteral(" /></button>\n\n");

WriteLiteral("\t\t");

            
            #line 54 "..\..\Views\_ObjectReferenceEditControl.cshtml"
   Write(Html.Hidden("IsSelectLoaded", false, new {id = Model.EditorControlID + "_hiddenFlag"}));

            
            #line default
            #line hidden
WriteLiteral("\n");

WriteLiteral("\t\t<input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id =\"");

            
            #line 55 "..\..\Views\_ObjectReferenceEditControl.cshtml"
              Write(hdnDropDownValueHolder);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" name=\"");

            
            #line 55 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                                             Write(Model.PropertyName);

            
            #line default
            #line hidden
WriteLiteral("\" />\n\t</div>\n");

WriteLiteral("\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n        initializeObjectReferenceEditor(\r\n\t\t\t{\r\n\t\t\t    showInNewWindow : ");

            
            #line 60 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                             Write(showInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\t    editorControlID : \'");

            
            #line 61 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                          Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    selectButtonID : \'");

            
            #line 62 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                         Write(selectButtonId);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    openButtonID : \'");

            
            #line 63 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                        Write(openButtonId);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    deleteButtonID : \'");

            
            #line 64 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                          Write(deleteButtonId);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    dontOpenButtonID : \'");

            
            #line 65 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                             Write(dontOpenButtonId);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    textID: \'");

            
            #line 66 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                Write(textbox);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    title : \'");

            
            #line 67 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                Write(string.IsNullOrWhiteSpace(helper.DialogTitle) ? Resource.ChooseDocument : helper.DialogTitle);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    dictioanryOID : \'");

            
            #line 68 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                        Write(helper.DictionaryOID.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    hierarchyTag : \'");

            
            #line 69 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                        Write(helper.DictionaryHierarchyContainerTag.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    containerTag : \'");

            
            #line 70 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                       Write(helper.DictionaryContainerContentsTag.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    containerURL : \'");

            
            #line 71 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                       Write(Url.Action("SelectContainer", "ObjectContainer"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    noResultFoundText : \'");

            
            #line 72 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                        Write(Resource.NoResultFound);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    showSelectDialogFunctionName : \'");

            
            #line 73 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                              Write(helper.ShowSelectDialogFunctionName);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    fieldDisplayName : \'");

            
            #line 74 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                      Write(helper.FieldDisplayName);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    selectContianerControlUrl : \'");

            
            #line 75 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                               Write(helper.SelectContianerControlUrl);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    restriction : \'");

            
            #line 76 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                      Write(restriction);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    hiddenOIDs : ");

            
            #line 77 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                    Write(Html.Raw(hiddenOIDs));

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\t    UserID : \"");

            
            #line 78 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                Write(HashCodeHelper.GetUserHashCode(fsession));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\r\n\t\t\t    hiddenControlID: \'");

            
            #line 80 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                          Write(hdnDropDownValueHolder);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    prefix : \'");

            
            #line 81 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                 Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\'\r\n\t\t\t}\r\n\t\t);\r\n\r\n        $(function () {\r\n            needToDisableControlAtStartUp(\'");

            
            #line 86 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                       Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 86 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                                          Write(Model.IsDisabled);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\r\n            var $chosenCombobox = $(\'#");

            
            #line 88 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                 Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\r\n            if(is_mobile_device())\r\n\t\t\t{\r\n\t\t\t\t$chosenCombobox.parent().find(\'div.chosen-container\').hide();\r\n                $chosenCombobox.hide();\r\n                var $text = $(\'#");

            
            #line 94 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                          Write(textbox);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n                $text.show();\r\n                $text.val($chosenCombobox.find(\"option:selected\").text());\r\n\r\n                $chosenCombobox.on(\'change\', function (evt, params) {\r\n                    $text.val($chosenCombobox.find(\"option:selected\").text());\r\n                });\r\n            }\r\n            else {\r\n                $(\'div.chosen-container\').addClass(\'form-control input-sm\');\r\n\r\n                if ($chosenCombobox.val() != null && $chosenCombobox.val().length != 0){\r\n                    $(\'#");

            
            #line 102 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                     Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\' + \'_chosen li.search-field\').hide();\r\n                }\r\n\r\n                $chosenCombobox.on(\'change\', function (evt, params) {\r\n                    if (params != null) {\r\n                        if (params.selected != undefined) {\r\n                            $chosenCombobox.val(params.selected);\r\n\r\n                            if ($chosenCombobox.find(\"option[value=\'\" + params.selected + \"\']\").length !== 0) {\r\n                                $chosenCombobox.val(params.selected).change();\r\n\r\n                                $(\'#");

            
            #line 111 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                 Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\' + \'_chosen li.search-field\').hide();\r\n                            }\r\n                        }\r\n\r\n                        if (params.deselected != undefined) {\r\n                            $(\'#");

            
            #line 116 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                             Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\' + \'_chosen li.search-field\').show();\r\n                        }\r\n\r\n                        $chosenCombobox.trigger(\"chosen:updated\");\r\n                        $chosenCombobox.trigger(\"chosen:changed\");\r\n                    }\r\n                });\r\n\r\n                $chosenCombobox.trigger(\"chosen:updated\");\r\n\r\n                $chosenCombobox.on(\'chosen:showing_dropdown\', function (evt, params){\r\n                    var $hiddenValueControl = $(\'#");

            
            #line 125 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                            Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\' + \'_hiddenFlag\');\r\n                    var isDictionaryLoaded = $hiddenValueControl.val().toLowerCase() == \'true\';\r\n                    if (isDictionaryLoaded)\r\n                    {\r\n                        return;\r\n                    }\r\n\r\n                    $(\'#");

            
            #line 131 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                     Write(editorWaitBar);

            
            #line default
            #line hidden
WriteLiteral("\').show();\r\n\r\n                    var $editorControlText = $(\'#");

            
            #line 133 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                                         Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n                    var editorControlValue = $editorControlText.val();\r\n\r\n                    reloadObjectReferenceEditorValues(\r\n                        $editorControlText,\r\n                        \'");

            
            #line 137 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                   Write(helper.DictionaryOID.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\r\n                        \'");

            
            #line 138 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                   Write(Model.DictionaryContainerContentsTag);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n                        \'");

            
            #line 139 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                   Write(restriction);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n");

WriteLiteral("                        ");

            
            #line 141 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                   Write(Html.Raw(hiddenOIDs));

            
            #line default
            #line hidden
WriteLiteral(",\r\n                        \"\", function () {\r\n\r\n                            if (editorControlValue != null && editorControlValue.length != 0)\r\n                                $editorControlText.val(editorControlValue).change();\r\n\r\n                            $(\'#");

            
            #line 147 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                             Write(editorWaitBar);

            
            #line default
            #line hidden
WriteLiteral("\').hide();\r\n                            $editorControlText.trigger(\"chosen:updated\");\r\n                        });\r\n                });\r\n            }\r\n        });\r\n\r\n        subscribeFormEvent(\r\n\t\t\t$(\'#");

            
            #line 155 "..\..\Views\_ObjectReferenceEditControl.cshtml"
             Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\'),\r\n\t\t\t\'endEdit\',\r\n\t\t\tfunction (e, eventInfo) {\r\n\t\t\t    var value = $(\'#");

            
            #line 157 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                            Write(Model.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\').val();\r\n\t\t\t    if (value == null) {\r\n\t\t\t        $(\'#");

            
            #line 159 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                        Write(hdnDropDownValueHolder);

            
            #line default
            #line hidden
WriteLiteral("\').val(unspecifiedOID);\r\n\t\t\t    } else {\r\n\t\t\t        $(\'#");

            
            #line 161 "..\..\Views\_ObjectReferenceEditControl.cshtml"
                        Write(hdnDropDownValueHolder);

            
            #line default
            #line hidden
WriteLiteral("\').val(value);\r\n\t\t\t    }\r\n\t\t\t});\r\n\r\n\t</script>\n");

        }
    }
}
#pragma warning restore 1591
