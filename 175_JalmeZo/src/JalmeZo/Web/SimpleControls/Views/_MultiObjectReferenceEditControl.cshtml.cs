namespace JalmeZo.Web.SimpleControls.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.UI;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.SimpleControls.Helpers;
    using JalmeZo.Web.SimpleControls.Model;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using DS;
    using System.Web;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_MultiObjectReferenceEditControl.cshtml")]
    public class _Page_Views__MultiObjectReferenceEditControl_cshtml : System.Web.Mvc.WebViewPage<ObjectReferenceEditControlSettings>
    {
#line hidden
        #region Constructors and Destructors

        public _Page_Views__MultiObjectReferenceEditControl_cshtml()
        {
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }

        #endregion

        public override void Execute()
        {

WriteLiteral("\n");


            
            Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession session = Session["JalmeZoSession"] as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
            
            if (session == null)
                return;
            
            var webClientSettings = ViewBag.WebClientSettings as Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient.WebClientSettings;
            bool showDocumentInNewWindow = webClientSettings.ShowDocumentInNewWindow;

            
            ObjectReferenceEditControlHelper helper = 
                new ObjectReferenceEditControlHelper(session, Model);
            
            DS.OID[] oids = null;
            
            try
            {
                oids = WebTypeConverter.ToOIDs(Model.Property);
            }
            catch
            {
                throw;
            }

            if (oids == null)
                oids = new DS.OID[0];

            string[] displayNames =
                session.GetObjectsDisplayNames(oids);

            List<SelectListItem> codes = new List<SelectListItem>();
            
            for (int i = 0; i < oids.Length; i++)
                codes.Add(new SelectListItem()
                {
                    Value = oids[i].ToStringRepresentation(),
                    Text = displayNames[i],
                    Selected = true
                });

            codes.Insert(0, new SelectListItem()
            {
                Value = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified.ToStringRepresentation(),
                Text = "",
                Selected = false
            });

            string selectButtonID = Model.EditorControlID + "-selectButtonID",
                selectButtonDisabledID = Model.EditorControlID + "-selectButtonDisabledID",
                hiddenControlIDTextBoxPrefix = "_hidden",
                waitBarID = Model.EditorControlID + "_waitbar",
                restriction = this.Model.Restriction,
                hiddenOIDarray = StringExtender.ToJSArrayString(this.Model.HiddenOIDs),
                hiddenValueControl = Model.EditorControlID + "_hiddden";

WriteLiteral("\t<div class=\"MultiObjectReferenceEditControl\">\n\t\t\n\t\t<span>\n\t\t\t<img src=\"" +
"");


                                          Write(Url.Content("~/Content/Temp/JalmeZo.Web.SimpleControls.Content.Images.smallwaitbar.gif"));

WriteLiteral("\" id=\"");


                                                                                                                Write(waitBarID);

WriteLiteral("\" alt=\"");


                                                                                                                                     Write(Resource.Loading);

WriteLiteral("\" class=\"WaitImage\" style=\"display: none;\"/>\n\t\t\t<select data-placeholder=\"");


                                                   Write(Resource.ClickToSelect);

WriteLiteral("\" class=\"chosen-select\" multiple style=\"width:100%;\" id=\"");


                                                                                                 Write(Model.EditorControlID);

WriteLiteral("\">\n\t\t\t\t<option value=\"\"></option>\n");


                                  
                                    foreach (var element in codes) {

WriteLiteral("\t\t\t\t\t<option value=\"");


                                       Write(element.Value);

WriteLiteral("\" ");


                                                     Write(element.Value != "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF" 
																&& element.Selected ? "selected" : "");

WriteLiteral(">");


                                                                                                                  Write(element.Text);

WriteLiteral("</option>\n");


                                    }
                                

WriteLiteral("\t\t\t</select>\n\t\t</span>\n\t\t<button id=\"");


                      Write(selectButtonID);

WriteLiteral("\" class=\"btn btn-default openDocumentMultiValueButton\" type=\"button\"><img src=\"" +
"");


                                                                                                                Write(Url.Content("~/Content/Temp/JalmeZo.Web.SimpleControls.Content.Images.dots.png"));

WriteLiteral("\" alt=\"");


                                                                                                                                   Write(Resource.Select);

WriteLiteral("\" /></button>\n\t\t<button id=\"");


                      Write(selectButtonDisabledID);

WriteLiteral("\" class=\"btn btn-default openDocumentMultiValueButton\" type=\"button\" disabled=" +
"\"disabled\" style=\"display:none;\"><img src=\"");


                                                                                                                                                                     Write(Url.Content("~/Content/Temp/JalmeZo.Web.SimpleControls.Content.Images.dots.png"));

WriteLiteral("\" alt=\"");


                                                                                                                                                                                        Write(Resource.Select);

WriteLiteral("\"/></button>\n\t\t");


              Write(Html.Hidden("IsSelectLoaded", false, new{ id = Model.EditorControlID + "_hiddenFlag" }));

WriteLiteral("\n\t\t<input type=\"hidden\" id =\"");


                          Write(hiddenValueControl);

WriteLiteral("\" name=\"");


                                               Write(Model.PropertyName);

WriteLiteral("\" />\n\t</div>\n");


WriteLiteral("\t<script type=\"text/javascript\">\n\t\tvar resolvedValues = {\n");


                             for (int i = 0; i < oids.Length; i++) {
                                 Write(Html.Raw(String.Format("\"{0}\" : \"{1}\"{2}", 
                                    oids[i].ToStringRepresentation(), 
                                    HttpUtility.JavaScriptStringEncode(displayNames[i]), 
                                    i == oids.Length - 1 ? string.Empty : ",")));
                             }
                             

WriteLiteral("\t\t};\n\n\t\t$(\'input#\'+\'");


                            Write(Model.EditorControlID);

WriteLiteral("\').change(function() {\n\t\t\tif ($(this).val().length == 0){\n\t\t\t\t$(\'input#\'+\'");


                    Write(Model.EditorControlID);

WriteLiteral("\' + \'");


                                                             Write(hiddenControlIDTextBoxPrefix);

WriteLiteral("\').val(\'\');\n\t\t\t}\n\t\t});\n\n\t\tinitializeMultiObjectReferenceEditor(\n\t\t\t{\n\t" +
"\t\t\tshowInNewWindow : ");


                                          Write(showDocumentInNewWindow.ToString().ToLower());

WriteLiteral(",\n\t\t\t\teditorControlID : \'");


                                Write(Model.EditorControlID);

WriteLiteral("\',\n\t\t\t\thiddenControlIDTextBoxPrefix : \'");


                                            Write(hiddenControlIDTextBoxPrefix);

WriteLiteral("\',\n\t\t\t\tselectButtonID : \'");


                             Write(selectButtonID);

WriteLiteral("\',\n\t\t\t\ttitle : \'");


                    Write(String.IsNullOrWhiteSpace(helper.DialogTitle) ? Resource.ChooseDocument : helper.DialogTitle);

WriteLiteral("\',\n\t\t\t\tdictioanryOID : \'");


                            Write(helper.DictionaryOID.ToStringRepresentation());

WriteLiteral("\',\n\t\t\t\thierarchyTag : \'");


                             Write(helper.DictionaryHierarchyContainerTag.ToStringRepresentation());

WriteLiteral("\',\n\t\t\t\tcontainerTag : \'");


                            Write(helper.DictionaryContainerContentsTag.ToStringRepresentation());

WriteLiteral("\',\n\t\t\t\tcontainerURL : \'");


                            Write(Url.Action("SelectContainer", "ObjectContainer"));

WriteLiteral("\',\n\t\t\t\tnoResultFoundText : \'");


                              Write(Resource.NoResultFound);

WriteLiteral("\',\r\n\t\t\t\tshowSelectDialogFunctionName : \'");


                                Write(helper.ShowSelectDialogFunctionName);

WriteLiteral("\',\r\n\t\t\t\tfieldDisplayName : \'");


                      Write(helper.FieldDisplayName);

WriteLiteral("\',\r\n\t\t\t\tselectContianerControlUrl : \'");


                               Write(helper.SelectContianerControlUrl);

WriteLiteral("\',\r\n\t\t\t\trestriction : \'");


                      Write(restriction);

WriteLiteral("\',\r\n\t\t\t\thiddenOIDs : ");


                       Write(Html.Raw(hiddenOIDarray));

WriteLiteral(",\n\t\t\t\tUserID : \"");


                  Write(HashCodeHelper.GetUserHashCode(session));

WriteLiteral("\",\n\r\n\t\t\t\thiddenControlID: \'");


                              Write(hiddenValueControl);

WriteLiteral("\',\r\n\t\t\t\tprefix : \'");


                     Write(Model.EditorControlID);

WriteLiteral("\'\r\n\t\t\t}\n\t\t);\n\n\t\t$(function () {\n\t\t\tneedToDisableControlAtStartUp(\'");


                                      Write(Model.EditorControlID);

WriteLiteral("\', \'");


                                                              Write(Model.IsDisabled);

WriteLiteral("\');\n\n\t\t\t$(\'div.chosen-container\').addClass(\'form-control input-sm\');\n\n\t\t\tvar " +
"$chosenCombobox = $(\'#");


                       Write(Model.EditorControlID);

WriteLiteral("\');\n\n\t\t\t$chosenCombobox.on(\'chosen:showing_dropdown\', function (evt, params){\r\n\r\n\t\t\t\tvar $hiddenValueControl = $(\'#");


                                      Write(Model.EditorControlID);

WriteLiteral("\' + \'_hiddenFlag\');\n\t\t\t\tvar isDictionaryLoaded = $hiddenValueControl.val().to" +
"LowerCase() == \'true\';\n\t\t\t\tif (isDictionaryLoaded)\n\t\t\t\t{\n\t\t\t\t\treturn;\n\t\t\t\t}\n" +
"\n\t\t\t\t$(\'#");


                           Write(waitBarID);

WriteLiteral("\').show();\n\n\t\t\t\t$.ajax({\n\t\t\t\t\ttype: \"POST\",\n\t\t\t\t\turl: getBaseURL() + " +
"\'SimpleControls/GetContinaerObjects\',\n\t\t\t\t\tdata: { id : \'");


                                                                                                                       Write(helper.DictionaryOID.ToStringRepresentation());

WriteLiteral("\', tag: \'");


                                                                                                                                                          Write(Model.DictionaryContainerContentsTag);

WriteLiteral("\', restriction : \'");


                                                                                                                                                                                       Write(restriction);

WriteLiteral("\' },\n\t\t\t\t\tdataType: \"json\",\n\t\t\t\t\tsuccess: function (data, textStatus) {\n\t\t\t\t\t\t\n\t" +
"\t\t\t\t\tvar values =$(\'#");


                                                                   Write(Model.EditorControlID);

WriteLiteral(" option\').map(function(){ return this.value;}).get();\n\n\t\t\t\t\t\tfor (var index in " +
"data.result) {\r\n\t\t\t\t\t\t\tvar value = data.result[index];\r\n\r\n\t\t\t\t\t\t\tif($.inArray(valu" +
"e.Value, values) != -1)\r\n\t\t\t\t\t\t\t\tcontinue;\r\n\r\n\t\t\t\t\t\t\tif($.inArray(value.Value, ");


                                                                                                                            Write(Html.Raw(hiddenOIDarray));

WriteLiteral(") != -1)\r\n\t\t\t\t\t\t\t\tcontinue;\r\n\r\n\t\t\t\t\t\t\t$(\'#");


                            Write(Model.EditorControlID);

WriteLiteral("\')\r\n\t\t\t\t\t\t\t\t.append($(\"<option></option>\")\r\n\t\t\t\t\t\t\t\t.attr(\"value\",value.Value)\r\n" +
"\t\t\t\t\t\t\t\t.text(value.Text));\r\n\t\t\t\t\t\t}\n\n\t\t\t\t\t\t$hiddenValueControl.val(\'true\');\n\t\t\t\t\t\t$(\'#");


                  Write(waitBarID);

WriteLiteral("\').hide();\n\t\t\t\t\t\t$chosenCombobox.trigger(\"chosen:updated\");\n\t\t\t\t\t},\n\t\t\t\t" +
"\terror: function (xhr, ajaxOptions, thrownError) {\n\t\t\t\t\t}\n\t\t\t\t});\r\n\t\t\t});\n\t\t});" +
"\n\n\n\t\tsubscribeFormEvent(\r\n\t\t\t$(\'#");


                              Write(Model.EditorControlID);

WriteLiteral("\'),\r\n\t\t\t\'endEdit\',\r\n\t\t\tfunction (e, eventInfo) {\r\n\t\t\t\tvar value = $(\'#");


                      Write(Model.EditorControlID);

WriteLiteral("\').val();\r\n\t\t\t\tif (value == null) {\n\t\t\t\t\t$(\'#");


                          Write(hiddenValueControl);

WriteLiteral("\').val(unspecifiedOID);\n\t\t\t\t} else {\n\t\t\t\t\t$(\'#");


                       Write(hiddenValueControl);

WriteLiteral("\').val(value);\n\t\t\t\t}\n\t\t\t});\n\n\t</script>\n");


            
        }
    }
}
